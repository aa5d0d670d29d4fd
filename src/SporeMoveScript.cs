using UnityEngine;

public class SporeMoveScript : AutoMoveScript 
{	
	// Movimiento en seno ----------
	public float amplitude;
	public float frequency;
	// -----------------------------

	// Acciones asociadas ----------
	public float m_LurkingTime;
	
	public float m_PulseDuration;
	public float m_PulseScale;
	
	public float m_PhaseOffset;
	
	public AudioClip onPulseSound;
	public AudioClip onAttackSound;
	// -----------------------------
	
	// Variables -------------------
	private Vector3 mv_InitScale;
	private Transform mo_ModelTrans;
	
	private float m_fInitPhase;
	// -----------------------------
	
	protected void Awake () 
	{
		// Se llama al padre (hace cosas ya)
		base.Awake();
		
		// Buscamos el modelo una sola vez en Awake
		mo_ModelTrans = transform.FindChild("Model");
		
		// Recogemos los parámetros iniciales del modelo
		Vector3 v_ModelScale = mo_ModelTrans.localScale;
		mv_InitScale = new Vector3(v_ModelScale.x, v_ModelScale.y, v_ModelScale.z);
		
		// cálculo de variables
		m_fInitPhase = Mathf.Deg2Rad * m_PhaseOffset;
	}
	
	void execSound()
	{
		// This is the elapsed time on the mover's own clock since mf_InitTime.
		float deltaTime = mf_CurrTime - mf_InitTime;
		
		if(deltaTime < m_LurkingTime)
		{
			AudioSource.PlayClipAtPoint(onPulseSound, Vector3.zero, GlobalScript.FXvolume);
			// The pulse sound plays now and the attack sound plays when lurking ends. The string
			// must match executeAttackSound.
			Invoke("executeAttackSound", m_LurkingTime - deltaTime);
		}
		else
		{
			executeAttackSound();
		}
	}
	
	public void executeAttackSound()
	{
		AudioSource.PlayClipAtPoint(onAttackSound, Vector3.zero, GlobalScript.FXvolume);
	}
	
	/* (non-Javadoc)
	 * @see AutoMoveScript#GetTDeltaPosition(float)
	 */
	public override Vector3 GetTDeltaPosition (float af_DeltaTime)
	{
		// This is the displacement between the positions at now minus af_DeltaTime and now.
		Vector3 v_FinalPos = GetTPostion(mf_CurrTime - af_DeltaTime);
		Vector3 v_CurrPos = GetTPostion(mf_CurrTime);
		
		return (v_CurrPos - v_FinalPos);
	}

	/* (non-Javadoc)
	 * @see AutoMoveScript#GetTPostion(float)
	 */
	public override Vector3 GetTPostion (float af_Time)
	{
		Vector3 v_CurrPos;
		float f_Time;
		
		// Caso en el que estamos agachados al principio
		if(af_Time - mf_InitTime < m_LurkingTime)
		{
			f_Time = mf_InitTime + m_LurkingTime;
			ExecuteTLurking(af_Time);
		}
		else
		{
			f_Time = af_Time;
			
			// cambiamos la escala para que no esté agachado
			mo_ModelTrans.localScale = mv_InitScale;
		}
		
		// Calculamos la posición
		v_CurrPos = mv_InitialPosition + mv_Speed * f_Time;
		
		// Le aplicamos también la componente sinusoidal en Y
		v_CurrPos.y += Mathf.Sin(f_Time * 2 * Mathf.PI * frequency + m_fInitPhase) * amplitude;
		
		return v_CurrPos;
	}
	
	
	/**
	 * Si está agachada, calculamos el periodo entre 0 y 1 en el que está
	 * tambien con tiempo negativo para que comience agachada
	 */
	 private void ExecuteTLurking(float af_Time)
	 {
		// Salimos si no hay tiempo de agachar
		if(m_LurkingTime <= 0.0f)
			return;
		
		// Calculamos el delta, pero que siempre vaya a darnos negativo
		float v_Delta = (mf_InitTime - af_Time);
		
		// Calculamos el seno (sinusoidal)
		float u = Mathf.Sin((v_Delta * (2 * Mathf.PI) / m_PulseDuration));
		
		// The scale factor ranges over 1 ± m_PulseScale, so 0.2 gives 0.8 to 1.2.
		float v_FinalScale =  m_PulseScale * u;

		// Y lo aplicamos a la escala
		mo_ModelTrans.localScale = mv_InitScale * (1.0f + v_FinalScale);
	 }
}
