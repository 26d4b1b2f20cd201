using UnityEngine;

// Size and offset of the building bars drawn over towers.
public static class OverlayManager {
	public static float f_width_modifier = 1f;
	public static float f_height_modifier = 1f;
	public static Vector3 v3_offset;
	
	public static void SetModifier(float f_width, float f_height){
		f_width_modifier = f_width;
		f_height_modifier = f_height;
	}
	
	public static void SetOffset(Vector3 v3){
		v3_offset = v3;
	}
}
