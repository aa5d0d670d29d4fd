using UnityEngine;

/**
 * Se encarga de reproducir un sonido cuando entras en el trigger.
 */
public class TriggerSoundScript : MonoBehaviour 
{
	// Sonidos
	public AudioClip audioClip;
	
	void OnTriggerEnter (Collider other)
	{
		// Solo reacciona al jugador
		if (!other.CompareTag("Player"))
			return;
			
		// Ejecutamos sonido
		AudioSource.PlayClipAtPoint(audioClip, Vector3.zero, GlobalScript.FXvolume);
	}

}
