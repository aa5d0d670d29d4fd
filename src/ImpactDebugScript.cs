using UnityEngine;

public class ImpactDebugScript : MonoBehaviour 
{
	// Use this for initialization
	void Start () 
	{
	
	}
	
	// Update is called once per frame
	void Update () 
	{
	
	}
	
	void OnDrawGizmos()
	{
		// This requires a DamageArea child with a collider. MeteoritoImpact is optional, but if it
		// is present it needs a HitDetector child.
		Transform trigger = transform.Find("DamageArea");
		Transform collision = transform.Find("MeteoritoImpact");
		
		Gizmos.color = Color.red;
		
		//Debug trigger
		Gizmos.DrawWireCube(trigger.position, trigger.gameObject.collider.bounds.size);
		
		//Debug impactar meteorito
		if(collision != null)
		{
			Transform hit = collision.Find("HitDetector");
		
			Gizmos.DrawLine(transform.position, hit.position);
		}
	}
}
