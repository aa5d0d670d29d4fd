using UnityEngine;

public class BackgroundMoveScript : MonoBehaviour {
	
	public Vector3 speed;
	private Transform myTrans;

	// Use this for initialization
	void  Awake (){
		myTrans = transform;
	}
	
	// Update is called once per frame
	public void Update (){
		// Speed is in units per second; Translate moves in local space.
		myTrans.Translate(speed*Time.deltaTime);
	}
}
