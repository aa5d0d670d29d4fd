/*
 * Keeps the score label in a static field so updateScore can refresh it from anywhere once Awake
 * has run.
 */
using UnityEngine;

public class ScoreHUDScript : MonoBehaviour
{
	static GUIText score;
	public PlayerStateScript playerStateScript;
	
	void Awake()
	{
		score = GetComponent<GUIText>();
	}
	
	void Start()
	{
		//Sets text's size and position based on the screensize
		score.fontSize = (int)(Screen.height * 0.05 * Camera.main.rect.height);
		score.text = "SCORE " + GlobalScript.score;
		// Offsets are fractions of the camera's pixel height.
		Vector2 v = score.pixelOffset;
		v.x *= Screen.height * Camera.main.rect.height;
		v.y *= Screen.height * Camera.main.rect.height;
		score.pixelOffset = v;
		// After layout the text changes only through updateScore.
		enabled = false;
	}
	
	public static void updateScore()
	{
		//Sets score
		score.text = "SCORE " + GlobalScript.score;
	}
}
