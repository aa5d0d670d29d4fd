/*
 * Shows a one-time splash before the main menu. On the first Start in a run, it disables the menu
 * and background, fades the GUI texture in from black, holds it for LORVIVIOTime, and fades it
 * back to black. It then deactivates itself and restores the background and menu. On any later
 * Start it only deactivates itself.
 */
using UnityEngine;
using System.Collections;

public class LORVIVIOScreenScript : MonoBehaviour {
	public float fadeInTime;
	public float LORVIVIOTime;
	public float fadeOutTime;
	public MainMenuScript mainMenuScript;
	public GameObject background;
	
	/// <summary>
	/// Static, so it survives scene reloads and the splash plays only once per run.
	/// </summary>
	public static bool firstTime = true;
	
	// Use this for initialization
	void Start () {
		if(firstTime)
		{
			//play animation
			StartCoroutine("DisplayLORVIVIO");
			firstTime = false;
		}
		else
		{
			gameObject.SetActive(false);
		}
	}
	
	private IEnumerator DisplayLORVIVIO()
	{
		//fade in
		Color initialColor = guiTexture.color;
		
		float timeWindow = 0f;
		mainMenuScript.enabled = false;
		background.SetActive(false);
		while(timeWindow < fadeInTime)
		{
			guiTexture.color = Color.Lerp(Color.black, initialColor, timeWindow/fadeInTime);
			timeWindow += Time.deltaTime;
			yield return 0;
		}
		
		yield return new WaitForSeconds(LORVIVIOTime);
		
		//fade out
		timeWindow = 0f;
		while(timeWindow < fadeOutTime)
		{
			guiTexture.color = Color.Lerp(initialColor, Color.black, timeWindow/fadeOutTime);
			timeWindow += Time.deltaTime;
			yield return 0;
		}
		
		//disable and enable main menu
		gameObject.SetActive(false);
		background.SetActive(true);
		mainMenuScript.enabled = true;
	}
}
