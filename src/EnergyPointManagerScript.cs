/*
 * Manages one collectable energy point: collection or damage on player contact, score scaled by
 * bonus, a pickup effect, and recoloring done by swapping itself for the other color's prefab.
 */
using System;
using UnityEngine;

public class EnergyPointManagerScript : MonoBehaviour {
	
	public int score;
	public float energy;
	public GameObject prefabW;
	public GameObject prefabB;
	public GameObject pickUpEffect;
	public DestroyerScript destroyerScript;
	public AudioClip collectedClip;
	
	/// <summary>
	/// Reached through ColorStateScript's message or directly from EnergyGroupState; any non-White
	/// state picks prefabB.
	/// </summary>
	public void ToggleColorReceiver(ColorState colorState){
		GameObject energyPointInstance;
		if (colorState == ColorState.White){
			energyPointInstance = Instantiate(prefabW, transform.position, transform.rotation) as GameObject;
		}else{
			energyPointInstance = Instantiate(prefabB, transform.position, transform.rotation) as GameObject;
		}
		// The new point takes this point's position, rotation and parent.
		energyPointInstance.transform.parent = transform.parent;
		// Removed at once rather than at frame end, so a caller walking the parent's children sees
		// only the new point; references to this component are dead afterwards.
		DestroyImmediate(gameObject);
	}
	
	public void Awake () {
		// The first child must have an Animation; a random start time on "EnergyPointAnim" keeps
		// points from bobbing in step.
		AnimationState animationState = transform.GetChild(0).animation["EnergyPointAnim"];
		if (animationState){
			animationState.time = UnityEngine.Random.Range(0.01f, 2);
		}
	}
	
	void OnTriggerEnter (Collider other) {
		if(other.CompareTag("Player")) {
			PlayerStateScript playerState = other.GetComponent(typeof(PlayerStateScript)) as PlayerStateScript;
			// A dead or recovering player is ignored and the point stays.
			if (playerState.health > 0 && !playerState.recovering){
				ColorState myColorState = GetComponent<ColorStateScript>().colorState;
				// A matching color or active yingyang collects the point; otherwise the player is
				// damaged and the point remains.
				if (myColorState == playerState.colorStateScript.colorState || playerState.yingyang){
					UpdateScore(playerState.bonus);
					playerState.AddEnergy(energy, GetComponent<ColorStateScript>().colorState);
					// Plays at 70% of the global effects volume.
					AudioSource.PlayClipAtPoint(collectedClip, Vector3.zero, 0.7f*GlobalScript.FXvolume);
					PlayPickUpEffect(playerState.transform, myColorState);
					Destroy(gameObject);
				}else{
					playerState.Damage();
				}
			}
		}
	}
	
	private void UpdateScore(int bonus){
		// With score 5 and bonus 4 this adds 20.
		GlobalScript.score += score*bonus;
		ScoreHUDScript.updateScore();
	}
	
	private void PlayPickUpEffect (Transform playerTrans, ColorState myColorState){
		// Fields are set right after Instantiate, so the effect's Start already sees the color.
		GameObject pickUpEffectInstance = Instantiate(pickUpEffect, transform.position, Quaternion.identity) as GameObject;
		pickUpEffectInstance.GetComponent<EnergyPickUpEffectScript>().player =  playerTrans;
		pickUpEffectInstance.GetComponent<EnergyPickUpEffectScript>().colorState =  myColorState;
	}
}
