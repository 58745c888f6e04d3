using UnityEngine;

/// <summary>
/// This class is used to switch a texture depending on the language
/// Is is attached to PSD layers
/// </summary>
public class SwitchLogo : MonoBehaviour
{		
		public string   baseName;
		public string   frName;
		public Texture  baseTexture;
		public Texture  frTexture;

    /// <summary>
    /// A PSD_Layer takes priority; a UITexture is required only when no PSD_Layer is attached.
    /// </summary>
    private bool isPSD_Layer 
    {
        get { return GetComponent<PSD_Layer>() != null; }
    }

		// At start, set the texture to the corresponding language
		void Awake()
		{
			// Only French gets the alternative image; every other system language falls back to
			// the base name or texture.
			SystemLanguage sys = Application.systemLanguage;

			if(sys == SystemLanguage.French)
			{
					// Update image filename
					if (isPSD_Layer)
							 GetComponent<PSD_Layer>().image = frName;
					// Update UITexture texture
					else
							GetComponent<UITexture>().mainTexture = frTexture;
			}
			else
			{
					// Update image filename
					if (isPSD_Layer)
							GetComponent<PSD_Layer>().image = baseName;
					// Update UITexture texture
					else
							GetComponent<UITexture>().mainTexture = baseTexture;
			}
		}
}
