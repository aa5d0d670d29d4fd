using UnityEngine;

public class SporeRandMoveScript : AutoMoveScript
{
	public float m_Frecuency = 0.5f;
	public float m_Amplitude = 1;
		
	protected void Awake()
	{
		base.Awake();
		rotateSpeed.z = Random.Range(-5f, 5f);
	}
	
	public override Vector3 GetTDeltaPosition(float af_DeltaTime)
	{
		// The displacement is the difference of two absolute positions, so movement cannot drift
		// over time.
		Vector3 v3_PreviusPos = GetTPostion(mf_CurrTime - af_DeltaTime);
		Vector3 v3_CurrPos = GetTPostion(mf_CurrTime);
		return v3_CurrPos - v3_PreviusPos;
	}
	
	public override Vector3 GetTPostion(float af_Time)
	{
		Vector3 v3_ReturnPos = new Vector3(mv_InitialPosition.x, mv_InitialPosition.y, mv_InitialPosition.z);
		// x and y use the same sine, so the motion runs along a diagonal line with amplitude m_Amplitude.
		v3_ReturnPos.x += m_Amplitude*Mathf.Sin(2*Mathf.PI*m_Frecuency*af_Time);
		v3_ReturnPos.y += m_Amplitude*Mathf.Sin(2*Mathf.PI*m_Frecuency*af_Time);
		
		return v3_ReturnPos;
	}
}
