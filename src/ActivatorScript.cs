using UnityEngine;

public class ActivatorScript : MonoBehaviour 
{
	public PlayerMoveScript playerMoveScript;
	public AutoMoveScript behaviour;
	public float destroyTime;
	
	void Awake()
	{
		//Calculamos la posición en función al destroyzone del meteorito que va a irrumpir
		float xSize = GetXColliderSize();
		SphereCollider playerCollider = playerMoveScript.collider as SphereCollider;
		float playerColliderSize = playerCollider.radius;
		//velocidad del jugador
		float velocityX = playerMoveScript.speed;
		// initTime is negative: the lead time needed to cross the trigger box width plus the
		// player radius at player speed. For example, width 4, radius 1 and speed 5 give -1. Zero
		// speed divides by zero.
		float initTime = - (xSize + playerColliderSize)/velocityX;
		//Inicializamos meteorito
		behaviour.SetInitTime(initTime);
		//seteamos la posición 
		transform.position = behaviour.GetInitPosition();
	}
	
	private float GetXColliderSize()
	{
		BoxCollider box = collider as BoxCollider;
		float xSize = box.size.x * transform.lossyScale.x;
		
		return xSize;
	}
	
	void OnTriggerEnter(Collider other)
	{
		if(other.CompareTag("Player"))
		{	
			behaviour.enabled = true;
			// The meteor lives for twice the lead time, so initTime -1 gives 2 seconds.
			Destroy(behaviour.gameObject, Mathf.Abs(behaviour.GetInitTime() * 2));
			Destroy(gameObject);
		}
	}
	
}
