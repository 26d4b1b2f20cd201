using UnityEngine;

// The level's message object; Init creates it when the scene has none.
public class GameMessage : MonoBehaviour {
	public static void Init(){
		GameObject obj = new GameObject("GameMessage");
		obj.AddComponent<GameMessage>();
	}
}
