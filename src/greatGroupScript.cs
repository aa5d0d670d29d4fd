/*
 * Gives a one-time bonus when the player clears most of a group. Touching the group, or one of its
 * collectables that routes the call upward, leads to a count at end of frame of the remaining
 * Collectable-tagged descendants. If that count is at most maxRestingEnergyPoints, the score,
 * message and sound are given once.
 */
using UnityEngine;
using System.Collections;

public class greatGroupScript : MonoBehaviour {

	public int maxRestingEnergyPoints;
	public AudioClip greatFX;
	public int extraScore;
	public string message;
	/// <summary>
	/// Stops the same group from paying out more than once.
	/// </summary>
	private bool done = false;
	
	void OnTriggerEnter (Collider other){
		if(other.CompareTag("Player")) {
			if(!gameObject.CompareTag("Collectable")){
				StartCoroutine("CheckGreatGroup", other.gameObject);
			}else{
				// On a collectable, the message goes up to CheckGreatGroup on this object and its
				// ancestors; the group above does the check.
				SendMessageUpwards("CheckGreatGroup", other.gameObject);
			}
		}
	}
	
	IEnumerator CheckGreatGroup (GameObject other) {
		// Collectables skip the check; only a group object counts its children.
		if(!gameObject.CompareTag("Collectable")) {
			//Delays the check 'til the end of the frame so the last collectable
			//can change its status
			yield return new WaitForEndOfFrame();
			Transform myTrans = transform;
			int resting = checkRestingEnergyPoints(myTrans);
			// With maxRestingEnergyPoints 1 and one collectable left, the bonus is given.
			if(resting <= maxRestingEnergyPoints && !done){
				GlobalScript.score += extraScore;
				ScoreHUDScript.updateScore();
				// Sent to the player and all its children; any with a ShowText method display the
				// message.
				other.BroadcastMessage("ShowText", message);
				AudioSource.PlayClipAtPoint(greatFX, Vector3.zero, GlobalScript.FXvolume);
				done = true;
			}
		}
	}
	
	private int checkRestingEnergyPoints(Transform trans){
		int resting = 0;
		for(int i=0; i<trans.childCount; i++){
			// A Collectable child counts once and is not searched further; other children are
			// searched only if they have children of their own.
			if(trans.GetChild(i).CompareTag("Collectable")){
				resting++;
			}else if(trans.GetChild(i).childCount > 0) {
				resting += checkRestingEnergyPoints(trans.GetChild(i));
			}
		}
		return resting;
	}
}
