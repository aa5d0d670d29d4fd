using UnityEngine;
using System.Collections.Generic;

public class EnergyDisableVolumeScript : MonoBehaviour {
	public float timeMultiplier;
	
	float onEnterValue;
	static List<EnergyDisableVolumeScript> entered = new List<EnergyDisableVolumeScript>();
	
	void OnTriggerEnter(Collider other)
	{
		if(other.CompareTag("Player"))
		{
			PlayerStateScript pss = other.gameObject.GetComponent<PlayerStateScript>();
			// The player's previous multiplier is saved and restored on exit; a volume left while
			// a later one still holds the player hands its saved value on to that one instead.
			onEnterValue = pss.energyTimeMult;
			pss.energyTimeMult = timeMultiplier;
			entered.Add(this);
		}
	}
	
	void OnTriggerExit(Collider other)
	{
		if(other.CompareTag("Player"))
		{
			PlayerStateScript pss = other.gameObject.GetComponent<PlayerStateScript>();
			int i = entered.IndexOf(this);
			entered.Remove(this);
			if(i >= 0 && i < entered.Count)
				{entered[i].onEnterValue = onEnterValue;}
			else
				{pss.energyTimeMult = onEnterValue;}
		}
	}
	
	void OnDrawGizmos()
	{
		Gizmos.color = Color.grey;
		Gizmos.DrawWireCube(transform.position, this.gameObject.collider.bounds.size);
	}
}
