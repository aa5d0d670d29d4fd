/*
 * Handles a bonus pickup: a player who is not recovering gets a bonus power-up, a sound picked by
 * the new multiplier, and the pickup is removed.
 */
using UnityEngine;

public class BonusScript : MonoBehaviour
{
	public AudioClip bonusx2PickUpClip;
	public AudioClip bonusx4PickUpClip;
	
	private void OnTriggerEnter (Collider other)
	{
		if (other.CompareTag("Player")){
			PlayerStateScript playerState = other.GetComponent<PlayerStateScript>();
			// A recovering player leaves the pickup in place, so it can be taken later.
			if (!playerState.recovering){
				playerState.BonusPowerUp();
				// This is read after BonusPowerUp, so it sees the updated bonus; any value other
				// than 2 plays the x4 clip.
				if (playerState.bonus == 2){
					AudioSource.PlayClipAtPoint(bonusx2PickUpClip, Vector3.zero, GlobalScript.FXvolume);
				}else{
					AudioSource.PlayClipAtPoint(bonusx4PickUpClip, Vector3.zero, GlobalScript.FXvolume);
				}
				Destroy(gameObject);
			}
		}
	}
}
