using UnityEngine;

public class ExecuteOnVisible : MonoBehaviour 
{
	// Script y método que se ejecutan cuando el objeto se hace visible
	public MonoBehaviour behaviour;
	public string methodName;
	
	void OnBecameVisible()
	{
		//Activamos con retardo para darle tiempo a preparar el meteorito si fuera necesario
		behaviour.Invoke(methodName, 0.0f);
	}
}
