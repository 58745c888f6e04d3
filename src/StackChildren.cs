/*
 * When refresh is set, stacks the child widgets vertically with a fixed gap. It then resizes the
 * box collider to cover them and keeps the drag within its panel.
 */
using UnityEngine;


public class StackChildren : MonoBehaviour
{
	private BoxCollider box;
	public bool refresh;
	public float space = 10f;
	public UIDragObject drag;


	void Start()
	{
		box = SuckLess.Get<BoxCollider>(gameObject);
	}

	void Update()
	{
		if(!refresh)return;
		refresh = false;
		Refresh();
	}

	public void Refresh()
	{
		int index = 0;
		// minX starts very high so the first child's left edge replaces it. Children without a UI
		// size are skipped and not counted.
		float curY = 0,minX=100000f;
		float maxX = 0;

		foreach(Transform t in transform)
		{
			GameObject go = t.gameObject;
			
			Vector2? tl = go.TopLeft();
			Vector2? usize = go.UISize(false);
			if(usize == null) continue;
			
			Vector2 size = (Vector2)usize;
			if(index!=0)t.localPosition = t.localPosition.WithY(curY);
			curY -= size.y + space;
			index++;
			
			float x = (tl == null)?0:((Vector2)tl).x;
			if(x<minX) minX = x;
			
			if(size.x>maxX)maxX = size.x;
		}

		Vector3 bsize = box.size;
		Vector3 bcenter = box.center;
		
		bsize.x = maxX;
		// curY is negative here, for example two 50-high rows with a gap of 10 give -120; the
		// height is its size, 120.
		bsize.y = -curY;
		
		bcenter.x = minX + maxX/2;
		bcenter.y = curY/2;
		
		box.size = bsize;
		box.center = bcenter;
		drag.restrictWithinPanel = true;
		
	}

}
