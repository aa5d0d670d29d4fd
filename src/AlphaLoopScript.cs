/*
 * Fades the shared material's alpha up and down on a sine wave every frame.
 */
using UnityEngine;

public class AlphaLoopScript : MonoBehaviour {
	
	public float speed;
	public float maxAlpha;
	
	void Update () {
		Color color = renderer.sharedMaterial.color;
		// Sin + 1 spans 0 to 2, so halving it gives alpha from 0 up to maxAlpha.
		color.a = (Mathf.Sin(speed*Time.time)+1)*maxAlpha*0.5f;
		renderer.sharedMaterial.color = color;
	}
}
