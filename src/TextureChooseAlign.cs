/*
 * Shifts a texture's UV rectangle to follow the Choose selection: index 0 gives x 1/3, index 1
 * gives 0 and index 2 gives -1/3.
 */
using UnityEngine;

public class TextureChooseAlign : MonoBehaviour
{
	public UITexture texture;
	int prevIndex = -1;

	void Start()
	{
	}

	void Update()
	{
		Choose choose = SuckLess.Get<Choose>(gameObject);
		Select(choose.selection);
	}

	void Select(int index)
	{
		if(prevIndex == index)return;
		prevIndex = index;
		var rect = texture.uvRect;
		rect.x = (1-index)/ 3f;
		texture.uvRect = rect;
	}
}
