using UnityEngine;

public partial class EmptyScript : MonoBehaviour {

	// The layout math TouchControl uses (percent of the parent rect).
	void wndCoord(Rect parent, out Rect r, float x1, float y1, float x2, float y2, bool flag) {
		TouchControl.RectInParent(parent, out r, x1, y1, x2, y2, flag);
	}
}
