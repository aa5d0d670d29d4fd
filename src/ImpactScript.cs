/*
 * When the assigned collider enters this trigger, plays the hit particles and sound and shows the
 * post-effect renderers. The parent is destroyed two seconds later.
 */
using UnityEngine;

public class ImpactScript : MonoBehaviour 
{
	public Collider target;
	public GameObject parent;
	public ParticleSystem onHitEffect;
	public GameObject postEffect;
	public AudioClip onHitAudio;
	
	private void doHit()
	{
		Destroy(parent, 2.0f);
		onHitEffect.Play();
		//Reproducimos sonido (no hay source)
		AudioSource.PlayClipAtPoint(onHitAudio, Vector3.zero, GlobalScript.FXvolume);
		
		Renderer[] renderers = postEffect.GetComponentsInChildren<Renderer>();
		foreach(Renderer o_renderer in renderers)
		{
			o_renderer.enabled = true;
		}
	}
	
	void OnTriggerEnter(Collider other)
	{
		// Colliders other than target are ignored.
		if(other.gameObject.collider == target)
			doHit();
	}
}
