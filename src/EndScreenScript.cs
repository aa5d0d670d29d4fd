/*
 * Returns to the first scene when Jump is pressed, but only after five seconds on this screen.
 */
using UnityEngine;

public class EndScreenScript : MonoBehaviour {
	
	
	void Update () {
		if (Input.GetButtonDown("Jump") && Time.timeSinceLevelLoad > 5.0f){
			Application.LoadLevel(0);
		}
	}
}
