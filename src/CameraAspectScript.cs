/*
 * Letterboxes the camera to a 16:9 viewport centred vertically.
 */
using UnityEngine;

public class CameraAspectScript : MonoBehaviour {

	void Awake () {		
		float factor = (float)camera.aspect/(16f/9f);
		// On a 4:3 screen factor is 1.333 / 1.778 = 0.75, so the viewport starts at y 0.125 with
		// height 0.75.
		camera.rect = new Rect(0, 0.5f - factor/2f, 1, factor);
	}
}
