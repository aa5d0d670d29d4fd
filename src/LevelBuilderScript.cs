/*
 * Drops trail markers along this object's path. A repeating timer spawns a white or black marker
 * every trailFreq seconds, matching the current colour state. Touching Ground spawns a ground
 * marker 0.45 units below. All markers go under one PathTrails parent and are tagged NotSaved and
 * flagged DontSave, so they are not kept with the scene.
 */
using UnityEngine;

public class LevelBuilderScript : MonoBehaviour {
	public Transform pathTrailWObj;
	public Transform pathTrailBObj;
	public Transform pathTrailGObj;
	public ColorStateScript colorStateScript;
	public float trailFreq;
	
	private GameObject pathTrails;
	
	private bool pathActive;
	
	void Start()
	{
		pathTrails = new GameObject();
		pathTrails.name = "PathTrails";
		pathTrails.hideFlags = HideFlags.DontSave;
		pathTrails.tag = "NotSaved";
		InvokeRepeating("LeaveTrail", 0.0f, trailFreq);
		// Disabling the component does not cancel InvokeRepeating, so trails keep being laid.
		enabled = false;
		pathActive = true;
	}
	
	void LeaveTrail()
	{
		Transform newTrail;
		
		if(colorStateScript.colorState == ColorState.White)
		{
			newTrail = Instantiate(pathTrailWObj, transform.position, Quaternion.identity) as Transform;
		}
		else
		{
			newTrail = Instantiate(pathTrailBObj, transform.position, Quaternion.identity) as Transform;
		}
		
		newTrail.parent = pathTrails.transform;		
		newTrail.tag = "NotSaved";
		newTrail.gameObject.hideFlags = HideFlags.DontSave;
	}
	
	void OnTriggerEnter(Collider other)
	{
		if(pathActive && other.CompareTag("Ground"))
		{
			Transform newTrail = Instantiate(pathTrailGObj, transform.position - new Vector3(0, 0.45f, 0), Quaternion.identity) as Transform;
			newTrail.parent = pathTrails.transform;
			newTrail.tag = "NotSaved";
			newTrail.gameObject.hideFlags = HideFlags.DontSave;
		}
	}
}
