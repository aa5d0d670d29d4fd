using UnityEngine;
using System.Collections;

public class DestroyerScript : MonoBehaviour 
{
	//GameObject que destruirá este
	public GameObject target;
	//tiempo que tardará en destruir el GameObject asociado
	public float destroyTime;
	
	/// <summary>
	/// This runs as a coroutine each time the object leaves every camera. Becoming visible again
	/// does not cancel the pending destruction.
	/// </summary>
	IEnumerator OnBecameInvisible()
	{
		yield return new WaitForSeconds(destroyTime);
		//Comprobamos que target esté definido antes de destruirlo (como está serializado, a veces nos podemos olvidar)
		if(target) 
			Destroy(target);
		else         //sino destruimos el objeto actual
			Destroy(gameObject);
	}
}
