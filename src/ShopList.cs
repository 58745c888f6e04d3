using UnityEngine;

/// <summary>
/// Fills its object with one texture per picture whose owned state matches private_zone: owned
/// pictures for the private gallery, unowned for the shop.
/// </summary>
public class ShopList : MonoBehaviour
{
	public Texture[] textures;

	public bool private_zone;

	public bool should_refresh = true;

	private void Start()
	{
		Refresh();
	}

	private void Update()
	{
		ForceRefresh();
	}

	public void Refresh()
	{
		should_refresh = true;
	}

	/// <summary>
	/// Runs at most once per Refresh request; Update calls it each frame so a rebuild happens on
	/// the next frame.
	/// </summary>
	public void ForceRefresh()
	{
		if (!should_refresh)
		{
			return;
		}
		should_refresh = false;
		int num = 0;
		foreach (Transform item in base.transform)
		{
			// Destroy is deferred to end of frame, so old and new children coexist until then.
			Object.Destroy(item.gameObject);
			num++;
		}
		Load();
		Slideshow component = base.gameObject.GetComponent<Slideshow>();
		if (component != null)
		{
			component.Refresh();
		}
	}

	public int Count
	{
		get
		{
			return textures.Length;
		}
	}

	private void Load()
	{
		int num = 0;
		Picture[] items = Pictures.Items;
		foreach (Picture picture in items)
		{
			if (picture.available.Value == private_zone)
			{
				num++;
			}
		}
		int num2 = 0;
		textures = new Texture[num];
		num2 = 0;
		Picture[] items2 = Pictures.Items;
		foreach (Picture picture2 in items2)
		{
			if (picture2.available.Value == private_zone)
			{
				textures[num2] = picture2.background;
				num2++;
			}
		}
		num2 = 0;
		int num3 = 0;
		Slideshow component = base.gameObject.GetComponent<Slideshow>();
		Shop shop = null;
		if (base.name == "Slideshow" && Main.shop != null)
		{
			shop = Main.shop.GetComponent<Shop>();
		}
		Texture[] array = textures;
		foreach (Texture texture in array)
		{
			UITexture uITexture = new GameObject("Image " + num2).Add<UITexture>();
			uITexture.gameObject.layer = base.gameObject.layer;
			uITexture.mainTexture = texture;
			uITexture.uvRect = new Rect(0f, 0.35f, 1f, 0.5f);
			// Crop height follows the slideshow target's aspect, e.g. 600 by 1200 gives 0.5;
			// without a Slideshow 0.5 is used.
			Vector2 size = ((!(component != null)) ? new Vector2(1f, 0.5f) : new Vector2(1f, (float)component.target.widg.height / (float)component.target.widg.width));
			if (shop != null)
			{
				shop.planches.Add(uITexture);
			}
			// Advances to the next picture matching the filter so each child gets the index of the
			// picture whose texture it shows; textures and this scan share the same order.
			while (Pictures.Items[num3].available.Value != private_zone)
			{
				num3++;
			}
			// Vertical crop offset is per picture, capped at 1 - height so the crop stays inside
			// the texture; pictures from index 10 keep the default rect.
			switch (num3)
			{
			case 0:
				uITexture.uvRect = new Rect(0f, (!(0.22f >= 1f - size.y)) ? 0.22f : (1f - size.y), size.x, size.y);
				break;
			case 1:
				uITexture.uvRect = new Rect(0f, (!(0.26f >= 1f - size.y)) ? 0.26f : (1f - size.y), size.x, size.y);
				break;
			case 2:
				uITexture.uvRect = new Rect(0f, (!(0.41f >= 1f - size.y)) ? 0.41f : (1f - size.y), size.x, size.y);
				break;
			case 3:
				uITexture.uvRect = new Rect(0f, (!(0.15f >= 1f - size.y)) ? 0.15f : (1f - size.y), size.x, size.y);
				break;
			case 4:
				uITexture.uvRect = new Rect(0f, (!(0.11f >= 1f - size.y)) ? 0.11f : (1f - size.y), size.x, size.y);
				break;
			case 5:
				uITexture.uvRect = new Rect(0f, (!(0.15f >= 1f - size.y)) ? 0.15f : (1f - size.y), size.x, size.y);
				break;
			case 6:
				uITexture.uvRect = new Rect(0f, (!(0f >= 1f - size.y)) ? 0f : (1f - size.y), size.x, size.y);
				break;
			case 7:
				uITexture.uvRect = new Rect(0f, (!(0.13f >= 1f - size.y)) ? 0.13f : (1f - size.y), size.x, size.y);
				break;
			case 8:
				uITexture.uvRect = new Rect(0f, (!(0.14f >= 1f - size.y)) ? 0.14f : (1f - size.y), size.x, size.y);
				break;
			case 9:
				uITexture.uvRect = new Rect(0f, (!(0.35f >= 1f - size.y)) ? 0.35f : (1f - size.y), size.x, size.y);
				break;
			}
			uITexture.pivot = UIWidget.Pivot.TopLeft;
			HasIndex hasIndex = uITexture.gameObject.Add<HasIndex>();
			Picture picture3 = Pictures.Items[num3];
			hasIndex.index = picture3.index;
			num3++;
			uITexture.transform.parent = base.transform;
			num2++;
		}
	}
}
