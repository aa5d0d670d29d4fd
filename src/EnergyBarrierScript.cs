/*
 * Makes one barrier piece act as energy: a player with health who is not recovering collects
 * energy and score if colors match or yingyang is active, and otherwise takes damage. Unlike a
 * single energy point, the barrier is not destroyed on collection, and its hit animation plays on
 * every player touch.
 */
using System;
using UnityEngine;

public class EnergyBarrierScript : MonoBehaviour {
	
	public GameObject parent;
	public float energy;
	public int score;
	public AudioClip collectedClip;
	public GameObject pickUpEffect;
	public GameObject playOnHit;
	
	public void Awake () {
		// The object three levels up must have an Animation; without a "Floating" state the offset
		// is skipped. The random start time keeps barriers from floating in step.
		AnimationState animationState = transform.parent.parent.parent.animation["Floating"];
		if (animationState){
			animationState.time = UnityEngine.Random.Range(0.01f, 2);
		}
	}
	
	void OnTriggerEnter(Collider other) {
		if (other.CompareTag("Player")){
			PlayerStateScript playerState = other.GetComponent<PlayerStateScript>();
			// The color comes from the parent object's ColorStateScript, not from this object.
			ColorStateScript colorState = parent.GetComponent<ColorStateScript>();
			if (playerState.health > 0 && !playerState.recovering){
				ColorState myColorState = colorState.colorState;
				if (myColorState == playerState.colorStateScript.colorState || playerState.yingyang){
					UpdateScore(playerState.bonus);
					playerState.AddEnergy(energy, colorState.colorState);
					AudioSource.PlayClipAtPoint(collectedClip, Vector3.zero, GlobalScript.FXvolume);
					PlayPickUpEffect(playerState.transform, myColorState);
				}else{
					// Damage is dealt on every entry with a mismatched color, since the barrier
					// stays.
					playerState.Damage();
				}
			}
			// Plays for any player contact, including a dead or recovering player.
			playOnHit.animation.Play();
		}
	
	}
	
	private void UpdateScore(int bonus){
		// With score 10 and bonus 2 this adds 20.
		GlobalScript.score += score*bonus;
		ScoreHUDScript.updateScore();
	}
	
	private void PlayPickUpEffect (Transform playerTrans, ColorState myColorState){
		// The effect spawns at the barrier and gets the player to fly toward and the color for its
		// material; both are set before the effect's Start runs.
		GameObject pickUpEffectInstance = Instantiate(pickUpEffect, transform.position, Quaternion.identity) as GameObject;
		pickUpEffectInstance.GetComponent<EnergyPickUpEffectScript>().player =  playerTrans;
		pickUpEffectInstance.GetComponent<EnergyPickUpEffectScript>().colorState =  myColorState;
	}
}
