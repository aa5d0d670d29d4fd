/*
 * Moves an object in a straight line at constant speed and spins it every frame, optionally hiding
 * it until activationTime passes. The start position and velocity captured in Awake let
 * GetTPostion compute the position at any time, which SetInitTime uses to jump the object ahead.
 */
using UnityEngine;

public class AutoMoveScript : MonoBehaviour {
	
	public float activationTime;
	
	public Vector3 	rotateSpeed;
	public bool 	rotationSpaceSelf;
	public Vector2 	translationSpeed;
	public float	translationSpeedFactor = 1f;
	
	[HideInInspector] public float timeOffset;		/* Extra delay added to the initial time passed to SetInitTime */
	
	protected Transform myTrans;	/* Cached reference to the component's transform, avoids GameObject garbage generation */
	protected float finalXSpeed, finalYSpeed;
	
	protected Vector3 mv_InitialPosition;
	protected Vector3 mv_Speed;
	
	protected float mf_InitTime;
	protected float mf_CurrTime;
	
	protected void Awake () {
		myTrans = transform;
		Vector3 lv_Pos = myTrans.position;
		
		// Move parameters are set for we need to calculate T position, regardless it could move not.
		mv_InitialPosition = new Vector3 (lv_Pos.x, lv_Pos.y, lv_Pos.z);
		// Speed is fixed here from translationSpeed times the factor, with z left at zero, so
		// later edits to either field do not change motion.
		Vector2 lv_Speed = translationSpeed * translationSpeedFactor;
		mv_Speed = new Vector3 (lv_Speed.x, lv_Speed.y);
	}
		
	protected void Start () {
		if (activationTime > 0) {
			Invoke ("Activate", activationTime);
			gameObject.SetActive (false);
		}

		mf_CurrTime = mf_InitTime;
		
		if (transform.name == "EsporaPrefab"){
			Debug.Log ("Starting spore: ");
		}
	}		
	
	protected void Update () {

		mf_CurrTime += Time.deltaTime;
		
		// Rotation
		if (rotationSpaceSelf == true) {
			myTrans.Rotate (rotateSpeed * Time.deltaTime, Space.Self);
		}
		else {
			myTrans.Rotate (rotateSpeed * Time.deltaTime, Space.World);
		}
		
		// Translation
		if (mv_Speed.magnitude != 0) {
			// Translation is always in world space, so spinning never bends the path.
			myTrans.Translate (GetTDeltaPosition (Time.deltaTime), Space.World);
		}		
	}
	
	public virtual Vector3 GetTDeltaPosition (float af_DeltaTime)
	{
		return mv_Speed * af_DeltaTime;
	}
	
	public virtual Vector3 GetTPostion (float af_Time)
	{
		return mv_InitialPosition + (mv_Speed * af_Time);
	}
	
	public Vector3 GetInitPosition ()
	{
		return mv_InitialPosition;
	}
	
	public float GetInitTime ()
	{
		return mf_InitTime;
	}
	
	public void SetInitTime (float af_InitTime)
	{
		// Needs Awake to have run first. For example, time 3 with speed (2,0) places the object 6
		// units along x from its start.
		mf_InitTime = af_InitTime + timeOffset;

		if (mv_Speed.magnitude != 0)
		{
			myTrans.position = GetTPostion (mf_InitTime);
		}
	}
	
	private void Activate(){
		gameObject.SetActive(true);
	}
}
