/*
 * Animates a bouncer's light source: two rays spin in opposite directions, an energy part spins,
 * and a halo's size flickers randomly. The spin speeds are static and shared by all instances,
 * redrawn only in the frame when an instance has just started; the halo scale is per instance and
 * redrawn every physics step.
 */
using System;
using UnityEngine;

public class BouncerSourceScript : MonoBehaviour {
	public Transform ray1;
	public Transform ray2;
	public Transform energy;
	public Transform energyPoints;
	public Transform halo;
	
	/// <summary>
	/// Raised by any Start and cleared in LateUpdate, so the shared speeds stay fixed until another
	/// instance starts.
	/// </summary>
	private static bool resetValues;
	private static float rayRotation;
	private static float energyRotation;
	
	private float lightScale;
	private Vector3 rotation;
	private Vector3 scale;
	
	void Start () {
		resetValues = true;
		rotation = new Vector3();
		scale = new Vector3();
	}
	
	void FixedUpdate () {
		if (resetValues){
			rayRotation = UnityEngine.Random.Range(-360f, 360f);
			energyRotation = UnityEngine.Random.Range(-360f, 360f);
		}
		// Picked per physics step, so the halo flickers at the fixed-update rate, between 1.5 and
		// 3.
		lightScale = UnityEngine.Random.Range(1.5f, 3);
	}
	
	void Update () {
		rotation.z = rayRotation;
		// Rotate adds these degrees each frame; ray2 receives the negated angle, so it turns the
		// other way.
		ray1.Rotate(rotation);
		rotation.z = -rayRotation;
		ray2.Rotate(rotation);
		rotation.z = energyRotation;
		energy.Rotate(rotation);
		scale.x = lightScale;
		scale.y = lightScale;
		halo.localScale = scale;
	}
	
	void LateUpdate () {
		resetValues = false;
	}
}
