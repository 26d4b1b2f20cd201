/*
 * Holds an integer ID on a game object, -1 until SetID.
 */
using UnityEngine;
using System;

[Serializable]
public class ObjectID : MonoBehaviour {

	// public variables
	public int ID = -1;

	public void SetID(int id){
		ID = id;
	}

	public int GetID(){
		return ID;
	}
} // EOF ObjectID
