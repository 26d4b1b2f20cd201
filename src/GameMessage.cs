using UnityEngine;

// The level's message object; Init creates it when the scene has none.
public class GameMessage : MonoBehaviour {
	public static void Init(){
		GameObject go_message = new GameObject("GameMessage");
		go_message.AddComponent<GameMessage>();
	}
}
