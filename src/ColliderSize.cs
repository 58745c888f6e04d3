/*
 * Each frame, sizes the attached BoxCollider to the UIWidget's width and height at a fixed depth
 * and shifts its center by the widget's pivot, so the box covers the drawn area at z.
 */
using UnityEngine;

[RequireComponent (typeof (BoxCollider))]
public class ColliderSize : MonoBehaviour {

        public float depth = 100f;
        public float z = -50f;

        void Update()
        {
                var widget = SuckLess.Get<UIWidget>(gameObject);
                var collider = SuckLess.Get<BoxCollider>(gameObject);

                var pivot_x = widget.pivotOffset.x;
                var pivot_y = 1f - widget.pivotOffset.y;
                var v_ratio = 0.5f;

                collider.size = new Vector3(widget.width, widget.height, depth);
                // A centre pivot (0.5, 0.5) gives center (0, 0, z); a top-left pivot (0, 1) gives
                // (width/2, -height/2, z).
                collider.center = new Vector3(widget.width * (-v_ratio + 1 - pivot_x), -widget.height * (-v_ratio + 1 - pivot_y), z);
        }
}
