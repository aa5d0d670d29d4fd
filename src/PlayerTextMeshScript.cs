/*
 * Shows short text with an animation. Text arriving mid-animation waits, and one second after a
 * show, the latest waiting text restarts the animation.
 */
using UnityEngine;
using System.Collections;

public class PlayerTextMeshScript : MonoBehaviour {
	private string pendingText;
	
	public void ShowText(string text)
	{
		if(animation.isPlaying)
		{
			// Only the latest pending text is kept.
			pendingText = text;
		}
		else
		{
			GetComponent<TextMesh>().text = text;
			animation.Play();
			Invoke("CheckPending", 1f);
		}
	}
	
	private void CheckPending()
	{
		if(pendingText != null)
		{
			animation.Stop();
			ShowText(pendingText);
			pendingText = null;
		}
	}
	
	private IEnumerator Blink()
	{
		Debug.Log("Blink!");
		
		for(int i=0; i<20; i++)
		{
			renderer.enabled = !renderer.enabled;
			yield return new WaitForSeconds(0.05f);
		}
		
		renderer.enabled = true;
		
		yield return new WaitForSeconds(0.5f);
		
		renderer.enabled = false;
	}
}
