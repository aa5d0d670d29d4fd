/*
 * Fast-forwards the game when futureTime exceeds 1. Time runs futureTime/travellingTime times
 * faster until futureTime game seconds pass. The player is then placed at x futureTime*speed, y
 * 10, and set moving forward.
 */
using UnityEngine;

public class TimeTravellerScript : MonoBehaviour {
	public float futureTime;
	public float travellingTime;
	
	GameObject player;
	
	void Awake()
	{
		if(futureTime > 1f)
		{
			Time.timeScale = futureTime/travellingTime; 
			Invoke("ResetTimeScale", futureTime);
		}
	}
	
	void ResetTimeScale()
	{
		Time.timeScale = 1;
		enabled = false;
		
		player = GameObject.Find("Player");
		float playerSpeed = player.GetComponent<PlayerMoveScript>().speed;
		player.transform.position = new Vector3(futureTime*playerSpeed, 10, 0);
		player.GetComponent<PlayerMoveScript>().moveDirection = new Vector3(playerSpeed, 0, 0);
	}
}
