using UnityEngine;

// Size and offset of the building bars drawn over towers; nothing here draws those bars, so the values are not kept.
public static class OverlayManager {
	public static void SetModifier(float f_width, float f_height){
	}
	
	public static void SetOffset(Vector3 v3){
	}
}
