using UnityEngine;

public class EnergyDisableVolumeScript : MonoBehaviour {
	public float timeMultiplier;
	
	float onEnterValue;
	
	void OnTriggerEnter(Collider other)
	{
		if(other.CompareTag("Player"))
		{
			PlayerStateScript pss = other.gameObject.GetComponent<PlayerStateScript>();
			// The player's previous multiplier is saved and restored on exit, so overlapping
			// volumes restore in the order they were left.
			onEnterValue = pss.energyTimeMult;
			pss.energyTimeMult = timeMultiplier;
		}
	}
	
	void OnTriggerExit(Collider other)
	{
		if(other.CompareTag("Player"))
		{
			PlayerStateScript pss = other.gameObject.GetComponent<PlayerStateScript>();
			pss.energyTimeMult = onEnterValue;
		}
	}
	
	void OnDrawGizmos()
	{
		Gizmos.color = Color.grey;
		Gizmos.DrawWireCube(transform.position, this.gameObject.collider.bounds.size);
	}
}
