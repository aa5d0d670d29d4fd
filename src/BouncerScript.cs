/*
 * Bounces the player on contact: it turns vertical movement around at bounceSpeed, refills jumps,
 * flips the player's color, updates the sprite, then plays the optional lightning animation.
 */
using UnityEngine;

public class BouncerScript : MonoBehaviour {
	
	public float bounceSpeed;
	public Animation lightningBounce;
	
	void OnTriggerEnter(Collider other) {
		if (other.CompareTag("Player")){
			PlayerMoveScript playerMoveScript = other.GetComponent<PlayerMoveScript>();
			Vector3 moveDir = playerMoveScript.moveDirection;
			// A player with no health is still bounced if moving upward; a falling dead player
			// passes through.
			if (other.GetComponent<PlayerStateScript>().health > 0 || moveDir.y > 0){
				// Falling gives +bounceSpeed upward; rising or zero y gives -bounceSpeed, pushing
				// the player down.
				moveDir.y = moveDir.y < 0f ? bounceSpeed : -bounceSpeed;
				playerMoveScript.moveDirection = moveDir;
				playerMoveScript.currJumps = 4;
				playerMoveScript.colorStateScript.ToggleColor();
				playerMoveScript.playerSpriteScript.UpdatePlayer();
				playerMoveScript.playerSpriteScript.Jump(4);
			}
			// Plays on every player contact, even when no bounce took place.
			if (lightningBounce != null){
				lightningBounce.Play();	
			}
		}
	}
	
	void OnDrawGizmos () {
		Gizmos.DrawWireCube(transform.position, collider.bounds.size);
	}
}
