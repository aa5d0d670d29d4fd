/*
 * When the player enters the goal trigger, plays the goal animation and sound and flags the level
 * complete. It removes the player a second later and shows the end menu 2.5 seconds after that.
 */
using UnityEngine;
using System.Collections;

public class GoalScript : MonoBehaviour {
	
	public GameObject endLevelMenu;
	public AudioClip goalReachedClip;
	public AudioClip levelCompleteClip;
	
	IEnumerator OnTriggerEnter(Collider other){
		if(other.CompareTag("Player")){
			transform.GetChild(0).animation.Play();
			AudioSource.PlayClipAtPoint(goalReachedClip,Vector3.zero,GlobalScript.FXvolume);
			// Setting complete stops LevelManagerScript from handling pause and reset while this
			// sequence runs.
			LevelManagerScript.complete = true;
			yield return new WaitForSeconds(1.0F);
			Destroy(other.gameObject);
			yield return new WaitForSeconds(2.5F);
			AudioSource.PlayClipAtPoint(levelCompleteClip,Vector3.zero,0.7F*GlobalScript.soundMusicVolume);
			endLevelMenu.SetActive(true);
			Screen.showCursor = true;
			}
		}
}
