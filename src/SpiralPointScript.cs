/*
 * Moves a point in a spiral: each frame it orbits its parent around the z axis at angularSpeed
 * degrees per second and moves along its own up axis at translationSpeed.
 */
using System;
using UnityEngine;

public class SpiralPointScript : MonoBehaviour {
	[NonSerialized]
	public float angularSpeed;
	[NonSerialized]
	public float translationSpeed;
	
	private Transform myTrans;
	private Transform parent;
	
	// Use this for initialization
	void Start () {
		myTrans = transform;
		// The parent is cached once, so the point must be parented before Start, as the spiral
		// creator does.
		parent = myTrans.parent;
	}
	
	// Update is called once per frame
	void Update () {
		// RotateAround also turns the point, so its local up axis turns with the orbit.
		myTrans.RotateAround(parent.position, Vector3.forward, angularSpeed*Time.deltaTime);
		myTrans.Translate(0, translationSpeed*Time.deltaTime, 0, Space.Self);
	}
}
