/*
 * Controls a level's pause state, restarts and music through static flags shared with the player,
 * goal and pause menu scripts. Escape pauses directly and unpauses by setting resume, which Update
 * then applies. Music starts once the player first lands.
 */
using UnityEngine;

public class LevelManagerScript : MonoBehaviour {
	
	public AudioClip levelStartClip;
	public static bool paused = false;
	public static bool started;
	public static bool resume;
	public static bool complete;
	public AudioSource alertFX;
	public GameObject menu;
	public GameObject mainCamera;
	
	private bool musicStarted;
	private static int initialScore = 0;

	/// <summary>
	/// Static fields keep their values across scene loads, so each level resets the flags here.
	/// </summary>
	void Awake(){
		Time.timeScale = 1.0F;
		paused = false;
		started = false;
		complete = false;
		//Adjust sound volume to match current settings
		alertFX.volume = alertFX.volume * GlobalScript.FXvolume;
		audio.volume = audio.volume * GlobalScript.soundMusicVolume;
		//Adjust graphical effects to current settings
		float ambientLightColorCorrection = 0.6862745F;
		float alternativeCorrection = 1-ambientLightColorCorrection;
		float fcolor = ambientLightColorCorrection + alternativeCorrection*GlobalScript.graphicsGamma;
		RenderSettings.ambientLight = new Color(fcolor, fcolor,fcolor,1.0F);
		}
	// Use this for initialization
	void Start () {
		// Score at the start of the level, which RestartLevel restores.
		initialScore = GlobalScript.score;
		AudioSource.PlayClipAtPoint(levelStartClip,Vector3.zero,0.7F*GlobalScript.FXvolume);
		Screen.showCursor = false;
		}
	
	// Update is called once per frame
	void Update () {
		if(Input.GetKeyDown(KeyCode.Escape) && !complete){
			if(paused){
				resume = true;
				}
			else{
				Time.timeScale = 0.0F;
				paused = true;
				AudioListener.pause = true;
				menu.SetActive(true);
				Screen.showCursor = true;
				mainCamera.camera.enabled = false;
				}
			}
		
		if(Input.GetButtonDown("Reset") && !complete){
			RestartLevel();
			}
		
		// Handled after the key check, so an Escape press while paused resumes in the same frame.
		if(resume){
			resume = false;
			Time.timeScale = 1.0F;
			paused = false;
			AudioListener.pause = false;
			menu.SetActive(false);
			Screen.showCursor = false;
			mainCamera.camera.enabled = true;
			}
		if(!musicStarted && started){
			audio.Play();
			musicStarted = true;
			}
		}
	public static void RestartLevel(){
		// Static so the player and the pause menu can call it. It undoes points scored during the
		// attempt and reloads the scene named by the level number, for example "level2".
		GlobalScript.score = initialScore;
		GlobalScript.game.levelRestarts ++;
		Application.LoadLevel("level"+GlobalScript.currentLevel);
		paused = false;
		resume = false;
		AudioListener.pause = false;
		}
}
