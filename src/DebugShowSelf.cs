using UnityEngine;

public class DebugShowSelf : MonoBehaviour {
	
	public DebugShowSelf () {
	
	}
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	/// <summary>
	/// Draws a wire sphere of radius 0.5 at the object only while it is selected in the editor.
	/// </summary>
	void OnDrawGizmosSelected() {
    	Gizmos.DrawWireSphere( transform.position, 0.5f );
	}
}
