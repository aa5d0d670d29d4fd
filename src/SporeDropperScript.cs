/*
 * Spawns a timed series of spore copies: it can stay inactive until a delay passes, then Start
 * schedules each drop and destroys this object ten seconds later.
 */
using UnityEngine;

public class SporeDropperScript : MonoBehaviour
{
	public float m_ActivationTime;
	public GameObject m_SporeObject;

	public int m_NumberOfSpores = 1;
	public float m_SporeDropInterval = 0.25f;
	public float m_BeginDroppingTime = 3.0f;
	public AudioClip m_GenerationSound;


	void Awake()
	{
		if(m_ActivationTime > 0.0f)
		{
			this.gameObject.SetActive(false);

			Invoke("Activate", m_ActivationTime);
		}
	}

	// Use this for initialization
	void Start ()
	{
		float dropTime = m_BeginDroppingTime;
		// Drop times run on from the first, so 3 spores starting at 3.0 with interval 0.25 fire at
		// 3.0, 3.25 and 3.5 seconds.
		for(int i = 0; i < m_NumberOfSpores; i++)
		{
			Invoke("DropSpore", dropTime);
			dropTime += m_SporeDropInterval;
		}

		Destroy(this.gameObject, 10.0f);
	}

	void Activate()
	{
		this.gameObject.SetActive(true);
	}

	void DropSpore()
	{
		GameObject spore =(GameObject) (Instantiate (m_SporeObject, Vector3.zero, Quaternion.identity));
		spore.transform.parent = this.transform.parent;
		spore.SetActive(true);
		// Sets the copy's local scale to the template's world scale.
		spore.transform.localScale = m_SporeObject.transform.lossyScale;
		AudioSource.PlayClipAtPoint(m_GenerationSound, Vector3.zero, GlobalScript.FXvolume);
		Destroy (spore, 3.0f);
	}
}
