// Replaces NGUI (UI library): UIWidget, the base of every drawn element; it holds its size, depth, colour and pivot
using UnityEngine;

public class UIWidget : MonoBehaviour {
	public enum Pivot { TopLeft, Top, TopRight, Left, Center, Right, BottomLeft, Bottom, BottomRight }
	public enum AspectRatioSource { Free, BasedOnWidth, BasedOnHeight }

	public int depth;
	public Color color = Color.white;
	public Pivot pivot = Pivot.Center;
	public AspectRatioSource keepAspectRatio = AspectRatioSource.Free;
	[SerializeField] int mWidth = 100, mHeight = 100;
	[SerializeField] float mAspect = 1f;

	public float alpha { get { return color.a; } set { color.a = value; } }

	/// <summary>Setting it while width (or height) is kept derives the other side from it.</summary>
	public float aspectRatio {
		get { return mAspect; }
		set { mAspect = value; if (keepAspectRatio != AspectRatioSource.Free) Fit(keepAspectRatio); }
	}
	public int width { get { return mWidth; } set { mWidth = value; Fit(AspectRatioSource.BasedOnWidth); } }
	public int height { get { return mHeight; } set { mHeight = value; Fit(AspectRatioSource.BasedOnHeight); } }
	public Vector2 localSize { get { return new Vector2(mWidth, mHeight); } }

	/// <summary>Where the pivot lies in the widget: (0,1) top left, (.5,.5) centre, (1,0) bottom right.</summary>
	public Vector2 pivotOffset {
		get { int p = (int)pivot; return new Vector2(p % 3 * 0.5f, 1f - p / 3 * 0.5f); }
	}

	// A side just set drives the other when it is the kept one; a free widget's ratio follows its size.
	void Fit(AspectRatioSource changed) {
		if (keepAspectRatio == AspectRatioSource.Free) mAspect = (float)mWidth / mHeight;
		else if (changed == AspectRatioSource.BasedOnWidth && keepAspectRatio == changed) mHeight = Mathf.RoundToInt(mWidth / mAspect);
		else if (changed == AspectRatioSource.BasedOnHeight && keepAspectRatio == changed) mWidth = Mathf.RoundToInt(mHeight * mAspect);
	}
}
