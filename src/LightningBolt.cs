/*
 * Gives each bolt its own material instance with a random _StartSeed from 0 to 1000, so bolts
 * differ.
 */
using System;
using UnityEngine;

public class LightningBolt : MonoBehaviour {
	void Awake () {
		Material material = renderer.material;
		material.SetFloat ("_StartSeed", UnityEngine.Random.value*1000);
		renderer.material = material;
	}
}
