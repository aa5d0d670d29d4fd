/*
 * Moves the object right at a fixed speed while bobbing it on a sine wave around its starting
 * height.
 */
using UnityEngine;

public class EsporaMoveScript : AutoMoveScript 
{	
	
	public float amplitude;
	public float frequency;
	public float period;
	private float startY;
	
	[System.NonSerialized]
	public float startTime;

	// Use this for initialization
	void Start () 
	{
		myTrans = transform;
		finalXSpeed = translationSpeed.x;
		startY = myTrans.position.y;
		// Any startTime set beforehand shifts the wave as if it had begun that many seconds
		// earlier.
		startTime = Time.time - startTime;
	}
	
	// Update is called once per frame
	void Update () 
	{	
		Vector3 pos = myTrans.position;
		pos.x += finalXSpeed * Time.deltaTime;
		pos.y = startY + Mathf.Sin((Time.time - startTime) * 2 * Mathf.PI * frequency) * amplitude;
		
		myTrans.position = pos;
	}
}
