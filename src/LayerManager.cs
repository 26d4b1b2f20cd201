/*
 * Keeps the level's layer numbers, set in the Inspector, and serves them through static getters
 * that read the instance Awake registers.
 */
using UnityEngine;

// The layer numbers of the level, reached through statics.
public class LayerManager : MonoBehaviour {
	public int n_layer_creep = 8;
	public int n_layer_creep_f = 9;
	public int n_layer_tower = 10;
	public int n_layer_platform = 11;
	public int n_layer_overlay = 12;
	public int n_layer_misc_ui_overlay = 13;
	
	static LayerManager layerManager;
	
	void Awake(){
		layerManager = this;
	}
	
	/// <summary>
	/// Each getter reads the instance Awake stored, so callers need that Awake to have run; a later
	/// LayerManager replaces the earlier one.
	/// </summary>
	public static int LayerCreep(){ return layerManager.n_layer_creep; }
	public static int LayerCreepF(){ return layerManager.n_layer_creep_f; }
	public static int LayerTower(){ return layerManager.n_layer_tower; }
	public static int LayerPlatform(){ return layerManager.n_layer_platform; }
	public static int LayerOverlay(){ return layerManager.n_layer_overlay; }
	public static int LayerMiscUIOverlay(){ return layerManager.n_layer_misc_ui_overlay; }
}
