/*
 * Builds the slides of a panel from Pictures, keeping either the owned pictures (private_zone
 * true) or the locked ones. Refresh only sets a dirty flag. The next Update then destroys the
 * current children, runs Load to create one cropped UITexture with a HasIndex per matching
 * picture, and tells the Slideshow on the same object to refresh.
 */
using UnityEngine;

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

	public void ForceRefresh()
	{
		if (!should_refresh)
		{
			return;
		}
		should_refresh = false;
		foreach (Transform item in base.transform)
		{
			// Destroy takes effect at the end of the frame, so the old children still exist while
			// Load adds the new ones.
			Object.Destroy(item.gameObject);
		}
		Load();
		Slideshow slideshow = base.gameObject.GetComponent<Slideshow>();
		if (slideshow != null)
		{
			slideshow.Refresh();
		}
	}

	/// <summary>
	/// Gives the texture count from the most recent Load.
	/// </summary>
	public int Count
	{
		get
		{
			return textures.Length;
		}
	}

	private void Load()
	{
		// A first pass counts the matching pictures so the texture array is sized exactly before
		// the second pass fills it.
		int count = 0;
		foreach (Picture picture in Pictures.Items)
		{
			if (picture.available.Value == private_zone)
			{
				count++;
			}
		}
		int i = 0;
		textures = new Texture[count];
		foreach (Picture picture in Pictures.Items)
		{
			if (picture.available.Value == private_zone)
			{
				textures[i] = picture.background;
				i++;
			}
		}
		i = 0;
		int pictureIndex = 0;
		Slideshow slideshow = base.gameObject.GetComponent<Slideshow>();
		Shop shop = null;
		// Only the object named "Slideshow" adds its images to Shop.planches, where the tutorial
		// shifts their depths.
		if (base.name == "Slideshow" && Main.shop != null)
		{
			shop = Main.shop.GetComponent<Shop>();
		}
		foreach (Texture texture in textures)
		{
			UITexture image = new GameObject("Image " + i).Add<UITexture>();
			image.gameObject.layer = base.gameObject.layer;
			image.mainTexture = texture;
			image.uvRect = new Rect(0f, 0.35f, 1f, 0.5f);
			// The crop height equals the slideshow target's height/width ratio, so 400 by 800
			// gives 0.5; without a Slideshow the crop is 1 by 0.5.
			Vector2 size = ((slideshow == null) ? new Vector2(1f, 0.5f) : new Vector2(1f, (float)slideshow.target.widg.height / (float)slideshow.target.widg.width));
			if (shop != null)
			{
				shop.planches.Add(image);
			}
			// Walks Pictures.Items with the same filter as the fill loop, so pictureIndex lands on
			// the picture that supplied texture i.
			while (Pictures.Items[pictureIndex].available.Value != private_zone)
			{
				pictureIndex++;
			}
			// Vertical crop offset is per picture, capped at 1 - height so the crop stays inside
			// the texture; pictures from index 10 keep the default rect.
			switch (pictureIndex)
			{
			// For example, with size.y 0.8 the cap is 0.2, so this picture's 0.22 offset becomes
			// 0.2.
			case 0:
				image.uvRect = new Rect(0f, (!(0.22f >= 1f - size.y)) ? 0.22f : (1f - size.y), size.x, size.y);
				break;
			case 1:
				image.uvRect = new Rect(0f, (!(0.26f >= 1f - size.y)) ? 0.26f : (1f - size.y), size.x, size.y);
				break;
			case 2:
				image.uvRect = new Rect(0f, (!(0.41f >= 1f - size.y)) ? 0.41f : (1f - size.y), size.x, size.y);
				break;
			case 3:
				image.uvRect = new Rect(0f, (!(0.15f >= 1f - size.y)) ? 0.15f : (1f - size.y), size.x, size.y);
				break;
			case 4:
				image.uvRect = new Rect(0f, (!(0.11f >= 1f - size.y)) ? 0.11f : (1f - size.y), size.x, size.y);
				break;
			case 5:
				image.uvRect = new Rect(0f, (!(0.15f >= 1f - size.y)) ? 0.15f : (1f - size.y), size.x, size.y);
				break;
			case 6:
				image.uvRect = new Rect(0f, (!(0f >= 1f - size.y)) ? 0f : (1f - size.y), size.x, size.y);
				break;
			case 7:
				image.uvRect = new Rect(0f, (!(0.13f >= 1f - size.y)) ? 0.13f : (1f - size.y), size.x, size.y);
				break;
			case 8:
				image.uvRect = new Rect(0f, (!(0.14f >= 1f - size.y)) ? 0.14f : (1f - size.y), size.x, size.y);
				break;
			case 9:
				image.uvRect = new Rect(0f, (!(0.35f >= 1f - size.y)) ? 0.35f : (1f - size.y), size.x, size.y);
				break;
			}
			image.pivot = UIWidget.Pivot.TopLeft;
			HasIndex hasIndex = image.gameObject.Add<HasIndex>();
			// The picture's index is read back by Shop for buying, store prices and the
			// new-picture check.
			hasIndex.index = Pictures.Items[pictureIndex].index;
			pictureIndex++;
			image.transform.parent = base.transform;
			i++;
		}
	}
}
