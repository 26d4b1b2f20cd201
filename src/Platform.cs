using UnityEngine;

// A build spot: a tower stands at its position (collider on LayerManager.LayerPlatform(), tag "Grid").
public class Platform : MonoBehaviour {
}
