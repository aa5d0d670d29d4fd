/*
 * Drives a pickup particle burst toward the player. Start picks a random final speed, a blend time
 * and a material by color; each frame Update bends particle velocities toward the player and drops
 * particles that reach it. The object destroys itself after five seconds, and player must be set
 * before the first Update.
 */
using System;
using UnityEngine;

public class EnergyPickUpEffectScript : MonoBehaviour {
	[NonSerialized]
	public Transform player;
	public Material whiteMat;
	public Material blackMat;
	public ColorState colorState;
	
	private float fraction;
	private float lerpTime;
	private float finalSpeed;
	
	// Use this for initialization
	void Start () {
		finalSpeed = UnityEngine.Random.Range(10f, 18f);
		lerpTime = UnityEngine.Random.Range(0.5f, 2);
		fraction = 0;
		// Spawners set colorState right after Instantiate, which is before Start, so this reads
		// the pickup's color.
		if (colorState == ColorState.White){
			particleSystem.renderer.material = whiteMat;
		}else{
			particleSystem.renderer.material = blackMat;
		}
		Destroy(gameObject, 5); 
	}
	
	void Update () {
		ParticleSystem.Particle[] particles = new ParticleSystem.Particle[particleSystem.particleCount+1];
		int count = particleSystem.GetParticles(particles);
		int alive = count;
		int k = 0;
		for (int i = 0; i < count; i++){
			Vector3 direction = player.position-particles[i].position;
			// Particles within 0.4 units are dropped only once fraction passes 0.3, so fresh
			// particles near the player are not removed at once.
			if (direction.magnitude<0.4 && fraction>0.3){
				alive--;
			}else{
				// Survivors are packed toward the front so the first alive entries are the ones
				// kept.
				particles[k] = particles[i];
				// Vector3.Slerp clamps fraction to 1; with lerpTime 1, velocity is halfway to the
				// player-bound speed after 0.5 s.
				particles[k].velocity = Vector3.Slerp(particles[i].velocity, direction.normalized*finalSpeed, fraction);
				k++;
			}
		}
		particleSystem.SetParticles(particles, alive);
		// Grows by 1 / lerpTime per second; with lerpTime 0.5, fraction reaches 1 after 0.5 s.
		fraction += Time.deltaTime/lerpTime;
	}
}
