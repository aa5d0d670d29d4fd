/*
 * Scrolls a lightning texture sideways on each instance's own material copy. All instances share
 * one random per-frame step, which is redrawn only in the frame when some instance has just
 * started.
 */
using System;
using UnityEngine;

public class BouncerLightningScript : MonoBehaviour {
	
	private Vector2 mainTextureOffset;
	private Renderer myRenderer;
	
	/// <summary>
	/// Set by any instance's Start and cleared in LateUpdate, so FixedUpdate redraws the shared
	/// step only between an instance starting and that frame's LateUpdate.
	/// </summary>
	private static bool resetValues;
	private static float textureOffset;
	
	void Start () {
		resetValues = true;
		myRenderer = renderer;
		// The offset is read before the material copy is made; the random start makes each bolt's
		// phase differ.
		mainTextureOffset = myRenderer.sharedMaterial.mainTextureOffset;
		mainTextureOffset.x += UnityEngine.Random.Range(0f, 1f);
		// Copying the material keeps this instance's scale and offset from changing other
		// renderers that shared it.
		renderer.sharedMaterial = new Material(renderer.sharedMaterial);
		Vector2 scale = myRenderer.sharedMaterial.mainTextureScale;
		// Ties tiling to the parent's world x scale, so a bouncer twice as wide repeats the
		// texture twice as often.
		scale.x = 0.05f*transform.parent.lossyScale.x;
		myRenderer.sharedMaterial.mainTextureScale = scale;
	}
	
	void FixedUpdate () {
		if (resetValues){
			textureOffset = UnityEngine.Random.Range(0f, 1f);
		}
	}
	
	void Update () {
		if (!LevelManagerScript.paused){
			mainTextureOffset.x += textureOffset;
			// Wraps the offset back to 0 past 10 so the value stays small.
			if (mainTextureOffset.x > 10){
				mainTextureOffset.x = 0;
			}
			myRenderer.sharedMaterial.mainTextureOffset = mainTextureOffset;
		}
	}
	
	void LateUpdate () {
		resetValues = false;
	}
}
