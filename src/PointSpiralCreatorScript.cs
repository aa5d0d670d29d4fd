/*
 * Spawns energy points at this position on a timer and sets each one to spiral outward around this
 * creator. Each point gets a SpiralPointScript, a kinematic rigidbody, a replacement animation,
 * and this creator as its parent, which is the centre it orbits. Every sixth point also carries a
 * trail.
 */
using UnityEngine;

public class PointSpiralCreatorScript : MonoBehaviour {
	public float frequency;
	public float angularSpeed;
	public float translationSpeed;
	public Transform spiralTrail;
	public Transform effects;

	/// <summary>
	/// A trail is attached to one point in every trailCount.
	/// </summary>
	private int trailCount = 6;
	private Vector3 trailOffset = new Vector3 (0, 0, 1);

	private int pointCount;
	public GameObject point;
	public GameObject point2;
	public AnimationClip anim;
	public ParticleSystem generationParticles;
	private bool pointToggler;
	
	void  Start () {
		// The first point appears after 1 second, then one every frequency seconds.
		InvokeRepeating("NewPoint", 1, frequency);
		if(effects){
			effects.gameObject.SetActive(true);
		}
	}
	
	private void NewPoint (){
		GameObject pointInstance;
		// Alternates between point and point2 when point2 is set; the toggle flips anyway, so
		// without point2 every spawn uses point.
		if(point2 != null && pointToggler){
			pointInstance = Instantiate(point2, transform.position, Quaternion.identity) as GameObject;
		}else{
			pointInstance = Instantiate(point, transform.position, Quaternion.identity) as GameObject;
		}
		pointToggler = !pointToggler;
		// Speeds are copied at spawn, so later changes on the creator do not affect points already
		// out.
		SpiralPointScript pointSpiralPointScript = pointInstance.AddComponent<SpiralPointScript>();
		pointSpiralPointScript.angularSpeed = angularSpeed;
		pointSpiralPointScript.translationSpeed = translationSpeed;
		pointInstance.AddComponent<Rigidbody>();
		pointInstance.rigidbody.isKinematic = true;
		pointInstance.rigidbody.useGravity = false;
		// Replaces the floating clip on the point's first child with anim; that child must have an
		// Animation.
		pointInstance.transform.GetChild(0).animation.RemoveClip("EnergyPointAnim");
		pointInstance.transform.GetChild(0).animation.clip = anim;
		// Parenting happens before the point's Start runs, so SpiralPointScript caches this
		// creator as its centre.
		pointInstance.transform.parent = transform;
		
		// pointCount starts at 0, so points 0, 6, 12 and so on get a trail, placed one unit
		// further along z.
		if(spiralTrail != null && pointCount%trailCount == 0) {
			Transform spiralTrailInstance = Instantiate(spiralTrail, pointInstance.transform.position + trailOffset, pointInstance.transform.rotation) as Transform;
			// Activated so the copy shows even if the trail template is inactive.
			spiralTrailInstance.gameObject.SetActive(true);
			spiralTrailInstance.parent = pointInstance.transform;
		}

		if(generationParticles != null) {
			generationParticles.Play();
		}
		
		pointCount += 1;
	}
	
	void OnDrawGizmos () {
		Gizmos.DrawIcon(transform.position, "ico-spiral.png");
	}
}
