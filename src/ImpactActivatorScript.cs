/*
 * When the player enters, this enables the behaviour, destroys its object after destroyTime and
 * removes this trigger.
 */
using UnityEngine;

public class ImpactActivatorScript : MonoBehaviour {
	
	public Behaviour behaviour;
	public float destroyTime;
	
	void OnTriggerEnter(Collider other)
	{
		if(other.CompareTag("Player"))
		{	
			behaviour.enabled = true;
			Destroy(behaviour.gameObject, destroyTime);
			Destroy(gameObject);
		}
	}
}
