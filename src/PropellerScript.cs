/*
 * Pushes the player along the propeller's facing direction on contact, adding to current velocity,
 * then sets jumps to 3 and plays the jump sprite.
 */
using UnityEngine;

public class PropellerScript : MonoBehaviour {
	public float speed;
	
	void OnTriggerEnter (Collider other) {
		if(other.CompareTag("Player")){
			PlayerMoveScript playerMoveScript = other.GetComponent<PlayerMoveScript>();
			Vector3 moveDir = playerMoveScript.moveDirection;
			// Adding 90 degrees points along the local up axis: z rotation 0 adds (0, speed),
			// straight up; z rotation 90 adds (-speed, 0), to the left.
			moveDir.x += speed*Mathf.Cos(Mathf.Deg2Rad*(transform.rotation.eulerAngles.z+90));
			moveDir.y += speed*Mathf.Sin(Mathf.Deg2Rad*(transform.rotation.eulerAngles.z+90));
			playerMoveScript.moveDirection = moveDir;
			playerMoveScript.currJumps = 3;
			playerMoveScript.playerSpriteScript.Jump(4);
		}
	}
}
