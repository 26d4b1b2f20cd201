/*
 * Draws a fixed version caption near the bottom of the screen and keeps it across scene loads.
 */
using UnityEngine;
 
public class VersionLabel : MonoBehaviour
{
    void Start()
    {
        DontDestroyOnLoad(gameObject);
    }
 
    void Update()
    {
    }
 
    void OnGUI()
    {
		GUI.Label(new Rect(Screen.width / 2 - 105, Screen.height - 24, 450, 25), "TDTK Free version1.0 Demo by J.Doe");
    }
}
