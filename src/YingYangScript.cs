/*
 * On player contact, starts the player's YingyangPowerUp coroutine, plays the pickup sound and
 * removes itself.
 */
using UnityEngine;

public class YingYangScript : MonoBehaviour {

	public AudioClip yingYangPickUpClip;
	
	void OnTriggerEnter (Collider other) {
		if(other.CompareTag("Player")){
			// Started on the player's component, so the power-up keeps running after this pickup
			// is destroyed.
			other.GetComponent<PlayerStateScript>().StartCoroutine("YingyangPowerUp");
			AudioSource.PlayClipAtPoint(yingYangPickUpClip, Vector3.zero, GlobalScript.FXvolume);
			Destroy(gameObject);
		}
	}
}
