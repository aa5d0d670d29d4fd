using UnityEngine;

public class KillerScript : MonoBehaviour 
{
	void OnTriggerEnter(Collider other)
	{
		if(other.CompareTag("Player"))
		{
			PlayerStateScript playerStateScript = other.GetComponent<PlayerStateScript>();
			//Si es del mismo yingyang, muere el meteorito
			if(!playerStateScript.yingyang)
			{
				playerStateScript.Damage();
			}
			else
				Destroy(transform.parent.gameObject);
		}
	}
}
