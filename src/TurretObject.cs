/*
 * Holds the transform array a turret fires from, set per instance.
 */
using UnityEngine;

public class TurretObject : MonoBehaviour {
    public Transform[] shootPoint;
}
