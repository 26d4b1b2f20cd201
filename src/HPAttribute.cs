using UnityEngine;

// A unit's hit points and magic shield (percent of magic damage blocked).
[System.Serializable]
public class HPAttribute {
	public float HP = 10f;
	public float MagickShield = 0f;
}
