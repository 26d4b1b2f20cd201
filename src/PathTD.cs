using UnityEngine;

// A creep path: the waypoints a creep walks, first to last.
public class PathTD : MonoBehaviour {
	public Transform[] waypoints = new Transform[0];
}
