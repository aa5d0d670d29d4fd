/*
 * Letterboxes the camera to 16:9 and, after each frame's movement, keeps it at a fixed x offset
 * from the player.
 */
using System;
using UnityEngine;

public class CameraMoveScript : MonoBehaviour {
	[NonSerialized]
	public float initialX;
	public float cameraXOffset;
	public Transform player;

	Transform myTrans;
	
	void Awake () {
		myTrans = transform;
		
		float factor = (float)camera.aspect/(16f/9f);
		camera.rect = new Rect(0, 0.5f - factor/2f, 1, factor);
		
		// orthographicSize times aspect is half the view width, so the player ends up
		// cameraXOffset times orthographicSize in from the left edge.
		initialX = camera.orthographicSize * (camera.aspect-cameraXOffset);
	}
	
	/// <summary>
	/// Runs in LateUpdate so it reads the player's position after that frame's movement.
	/// </summary>
	public void LateUpdate(){
		if (player != null){
			Vector3 position = myTrans.localPosition;
			position.x = initialX + player.position.x;
			myTrans.localPosition = position;
		}
	}
}
