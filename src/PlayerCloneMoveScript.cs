/*
 * Moves a player clone left at a constant speed under global gravity; touching any non-player
 * trigger makes it jump and flip its color.
 */
using UnityEngine;

public class PlayerCloneMoveScript : MonoBehaviour
{

	public float speed = 6.0f;
	public float jumpSpeed = 8.0f;
	
	private Vector3 moveDirection = Vector3.zero;
	
	Transform myTrans;
	ColorStateScript colorStateScript;
	
	void  Start (){
		myTrans = transform;
		colorStateScript = GetComponent<ColorStateScript>();
	}
	
	void Update() {
		moveDirection.x = -speed;
		// Gravity builds up in the vertical velocity until a trigger resets it with a jump.
		moveDirection.y -= GlobalScript.gravity * Time.deltaTime;
		
		myTrans.Translate(moveDirection * Time.deltaTime);
	}
	
	void OnTriggerEnter (Collider other){
		// Unity still sends trigger events to disabled scripts, so enabled is checked to keep a
		// disabled clone from jumping or recoloring.
		if (enabled && !other.CompareTag("Player")){
				moveDirection.y = jumpSpeed;
				colorStateScript.ToggleColor();
		}
	}
}
