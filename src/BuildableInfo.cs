/*
 * Serializable description of one build spot: whether towers may be built there, its platform, the
 * accepted tower types and special IDs, and its position and rotation.
 */
using UnityEngine;

[System.Serializable]
public class BuildableInfo {
	
	public bool buildable;
	public Platform platform;
	
	public _TowerType[] buildableType;
	public int[] specialBuildableID;
	
	public Vector3 position;
	public Quaternion rotation;
	
	/// <summary>
	/// Starts at the origin with no rotation; each BuildSpotInto overload overwrites only the
	/// fields it takes.
	/// </summary>
	public BuildableInfo() {
		position = Vector3.zero;
		rotation = Quaternion.identity;
	}
	
	public void BuildSpotInto() {
	}
	
	public void BuildSpotInto(Vector3 pos) {
		position = pos;
	}
	
	public void BuildSpotInto(Vector3 pos, _TowerType[] bT) {
		position = pos;
		buildableType = bT;
	}
}
