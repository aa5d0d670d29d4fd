/*
 * At wake, this moves the parent ahead of the player. Each frame it then slides the parent left
 * and spins this object.
 */
using UnityEngine;

public class TriangleMoveScript : MonoBehaviour 
{
	public PlayerMoveScript playerMoveScript;
	
	private Transform myTrans;
	private Transform parent;	
	
	public float transSpeed = -5.0f;
	public float rotSpeed = 90.0f;
	
	
	// Use this for initialization
	void Awake () 
	{
		myTrans = transform;
		parent = myTrans.parent;
		
		//calcular posicion inicial
		GameObject camera = GameObject.FindGameObjectWithTag("MainCamera");
		Camera cam = camera.GetComponent<Camera>();
		CameraMoveScript camScript = camera.GetComponent<CameraMoveScript>();
		
		float radius = (collider as SphereCollider).radius;
		
		// The closing speed is playerMoveScript.speed - transSpeed. With a speed of 5 and
		// transSpeed -5 the factor is 5/10 = 0.5, so the shift is half the screen term plus the
		// radius.
		float distX = (2.0f * cam.orthographicSize * cam.aspect - cam.orthographicSize * (cam.aspect - camScript.cameraXOffset)) * -transSpeed / (playerMoveScript.speed - transSpeed) + radius;
		
		parent.Translate(distX, 0.0f, 0.0f);
	}
	
	// Update is called once per frame
	void Update () 
	{
		// World space keeps the parent's path straight.
		parent.Translate(transSpeed * Time.deltaTime, 0.0f, 0.0f, Space.World);
		// Only this object spins, not the parent.
		myTrans.Rotate(0.0f, rotSpeed * Time.deltaTime, 0.0f, Space.World);
	}
}
