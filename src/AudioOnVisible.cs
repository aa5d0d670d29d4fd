/*
 * Plays a one-shot clip, scaled by the global effects volume and a multiplier, whenever this
 * renderer becomes visible to a camera.
 */
using UnityEngine;

public class AudioOnVisible : MonoBehaviour {
	
	public AudioClip audioClip;
	public float m_VolumeMultiplier = 1;
	void OnBecameVisible() {
		AudioSource.PlayClipAtPoint(audioClip, Vector3.zero, GlobalScript.FXvolume * m_VolumeMultiplier);
	}
}
