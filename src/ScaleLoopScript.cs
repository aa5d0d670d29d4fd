/*
 * Pulses scale between minScale and 1 times the start scale; minScale 0.5 gives factor 0.25 and
 * range 0.5 to 1.
 */
using UnityEngine;

public class ScaleLoopScript : MonoBehaviour {
	public float speed;
	public float minScale;
	
	Transform myTrans;
	Vector3 startScale;
	float normalizeFactor;
	
	void Start()
	{
		myTrans = transform;
		startScale = myTrans.localScale;
		normalizeFactor = (1f-minScale)*0.5f;
	}
	
	void Update()
	{
		float currScale = (Mathf.Sin(speed * Time.time)+1f)*normalizeFactor + minScale;
		myTrans.localScale = startScale * currScale;
	}
}
