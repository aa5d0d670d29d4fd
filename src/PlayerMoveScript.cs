/*
 * Moves the player at a constant horizontal speed with manually integrated gravity and allows a
 * limited number of jumps in the air. Each ground contact either bounces the player automatically,
 * which counts as the first jump, or starts the death sequence when health or either energy is
 * used up. Every jump toggles the color state and updates the sprite.
 */
using UnityEngine;
using System.Collections;

public class PlayerMoveScript : MonoBehaviour {
	
	public float speed = 6.0f;
	public float jumpSpeed = 8.0f;
	public int maxJumps = 4;
	public PlayerStateScript playerStateScript;
	public PlayerSpriteScript playerSpriteScript;
	public ColorStateScript colorStateScript;
	public GameObject lightningEffect;
	public AudioClip deadMoveClip;
	
	[System.NonSerialized]
	public Vector3 moveDirection = Vector3.zero;
	[System.NonSerialized]
	public int currJumps;
	
	private Transform myTrans;
	private float lastJumpTime;

	// Use this for initialization
	void Awake(){
		// Store the transform for performance
		myTrans = transform;
		moveDirection.x = speed;
		}
	
	// Update is called once per frame
	void Update () {
		
		if(Input.GetButtonDown("Jump") || (Input.touchCount > 0 &&
											Input.GetTouch(0).phase == TouchPhase.Began)){
			// A jump needs the level started and not paused, health left, and fewer than maxJumps
			// already used.
			if(currJumps < maxJumps && LevelManagerScript.started && (!LevelManagerScript.paused) && playerStateScript.health > 0){
				// A press within 0.2 seconds of the previous one still counts and toggles the
				// color, but does not reset vertical speed.
				if(Time.time - lastJumpTime > 0.2F)
					{moveDirection.y = jumpSpeed;}
				lastJumpTime = Time.time;
				
				currJumps ++;
				colorStateScript.ToggleColor();
				playerSpriteScript.UpdatePlayer();
				playerSpriteScript.Jump(currJumps);
				}
			}
		
		// Vertical speed loses gravity times frame time each frame, which is 9.81 over one second.
		moveDirection.y -= GlobalScript.gravity * Time.deltaTime;
		
		myTrans.Translate(moveDirection*Time.deltaTime, Space.World);
		
		// Falling below a height of -5 restarts the level.
		if(myTrans.position.y < -5.0F)
			{LevelManagerScript.RestartLevel();}
		}
	
	void OnTriggerEnter(Collider other){
		if(other.CompareTag("Ground")){
			LevelManagerScript.started = true;
			
			if(playerStateScript.whiteEnergy > 0.0F && playerStateScript.blackEnergy > 0.0F && playerStateScript.health > 0){
				lastJumpTime = Time.time;
				currJumps = 1;
				Vector3 pos = myTrans.position;
				// Snaps the height to 0.5 so every bounce starts from the same level.
				pos.y = 0.5F;
				myTrans.position = pos;
				moveDirection.y = jumpSpeed;
				if(moveDirection.x != speed){
					moveDirection.x = speed;
					}
				colorStateScript.ToggleColor();
				playerSpriteScript.UpdatePlayer();
				playerSpriteScript.Jump(currJumps);
				lightningEffect.animation.Play("LightningEffectBounce");
				}
			else{
				// 4 matches the default maxJumps, so no further jumps are allowed while dying.
				currJumps = 4;
				StartCoroutine(playerStateScript.Die());
				StartCoroutine(DeadMove());
				}
			}
		}
		
	IEnumerator DeadMove(){
		yield return new WaitForSeconds(0.03F);
		// After a short delay the dead player gets a small upward speed before gravity pulls it
		// down.
		moveDirection.y = 1.0F;
		lightningEffect.animation.Play("LightningEffectDead");
		AudioSource.PlayClipAtPoint(deadMoveClip,Vector3.zero,GlobalScript.FXvolume);
		}
}
