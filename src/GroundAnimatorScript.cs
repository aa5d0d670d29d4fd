/*
 * Shifts the shared ground material's horizontal texture offset by a random step on each unpaused
 * frame, wrapping back to zero once it passes 10.
 */
using UnityEngine;

public class GroundAnimatorScript : MonoBehaviour {
	Renderer myRenderer;
	Vector2 mainTextureOffset;
	// Use this for initialization
	void Start () {
		myRenderer = renderer;
		mainTextureOffset = myRenderer.sharedMaterial.mainTextureOffset;
		}
	
	// Update is called once per frame
	void Update () {
		if(!LevelManagerScript.paused){
			mainTextureOffset.x +=  Random.Range(0.0F,1.0F);
			if(mainTextureOffset.x > 10.0F)
				{mainTextureOffset.x = 0.0F;}
		// Writes to sharedMaterial, so every renderer using that material moves together.
		myRenderer.sharedMaterial.mainTextureOffset = mainTextureOffset;
			}
		}
}
