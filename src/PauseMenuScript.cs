/*
 * Draws the three-button pause menu (resume, restart, exit) with immediate-mode GUI and lets the
 * arrow keys, Enter or the mouse choose a button. Update tracks the highlighted and pressed
 * buttons, and OnGUI records hover and clicks. CheckUserAction carries out the pressed choice
 * through LevelManagerScript's static flags and methods.
 */
using UnityEngine;

public class PauseMenuScript : MonoBehaviour {
	public GUISkin guiSkin;
	private int currButton;
	private int currMouseOver;
	private int lastMouseOver;
	private int maxButton;
	private int buttonPressed;
	private int height, width;
	private int menuHeight, menuWidth;
	// Use this for initialization
	void Start () {
		// Sizes are authored for a 1080-pixel-tall screen; at 1920x1080 the factor is 1, giving a
		// 300x300 area at x 810 and y 490, with its centre 100 pixels below the screen centre.
		float rfactor = Screen.height/1080.0F;
		int initMenuHeight = 100;
		height = 300;
		width = 300;
		maxButton = 2;
		height = (int)(height*rfactor);
		width = (int)(width*rfactor);
		initMenuHeight = (int)(initMenuHeight*rfactor);
		menuHeight = Screen.height/2 + initMenuHeight-height/2;
		menuWidth = Screen.width/2 - width/2;
	}
	
	/// <summary>
	/// Runs each time the menu is activated, so it reopens with the first button highlighted and
	/// nothing pressed; -1 means no choice.
	/// </summary>
	void OnEnable(){
		currButton = 0;
		currMouseOver = 0;
		lastMouseOver = 0;
		buttonPressed = -1;
		}
	void Update () {
		bool change = false;
		if(Input.GetKeyDown(KeyCode.DownArrow)){
			if(currButton < maxButton){
				currButton++;
				change = true;
				}
			}
		if(Input.GetKeyDown(KeyCode.UpArrow)){
			if(currButton > 0){
				currButton--;
				change = true;
				}
			}
		// Mouse hover moves the highlight only when the hovered button changed and no arrow key
		// moved it this frame, so a resting mouse does not override the keyboard.
		if(!change){
			if(currMouseOver != lastMouseOver){
				currButton = currMouseOver;
				lastMouseOver = currMouseOver;
				change = true;
				}
			}
		
		//Select option
		if(Input.GetKeyDown(KeyCode.Return) || Input.GetKeyDown(KeyCode.KeypadEnter)){
			buttonPressed = currButton;
			}
			
		CheckUserAction();
		}
	void OnGUI(){
		GUILayout.BeginArea(new Rect(menuWidth,menuHeight,width,height));
		GUI.skin = guiSkin;
		if (GUILayout.Button ("RESUME GAME",(currButton == 0) ? guiSkin.customStyles[1] : guiSkin.customStyles[0]))
			{buttonPressed = 0;}
		// Hover is tested only during Repaint, when GetLastRect holds the button just laid out.
		if(Event.current.type == EventType.Repaint)
			{if(GUILayoutUtility.GetLastRect().Contains(Event.current.mousePosition))
				{currMouseOver = 0;}}
			
		if (GUILayout.Button ("RESTART LEVEL",(currButton == 1) ? guiSkin.customStyles[1] : guiSkin.customStyles[0]))
			{buttonPressed = 1;}
		if(Event.current.type == EventType.Repaint)
			{if(GUILayoutUtility.GetLastRect().Contains(Event.current.mousePosition))
				{currMouseOver = 1;}}
			
		if (GUILayout.Button ("EXIT LEVEL",(currButton == 2) ? guiSkin.customStyles[1] : guiSkin.customStyles[0]))
			{buttonPressed = 2;}
		if(Event.current.type == EventType.Repaint)
			{if(GUILayoutUtility.GetLastRect().Contains(Event.current.mousePosition))
				{currMouseOver = 2;}}
			
		GUILayout.EndArea();
		}
	void CheckUserAction(){
		switch(buttonPressed){
			case 0:
				Time.timeScale = 1.0F;
				LevelManagerScript.paused = false;
				// Setting resume lets LevelManagerScript undo the rest of the pause: audio, menu,
				// cursor and camera.
				LevelManagerScript.resume = true;
				break;
			case 1:
				AudioListener.pause = false;
				LevelManagerScript.RestartLevel();
				break;
			case 2:
				// Snapshots the session for upload before loading scene 0.
				GlobalScript.SetPendingUpload();
				AudioListener.pause = false;
				LevelManagerScript.paused = false;
				LevelManagerScript.resume = false;
				Time.timeScale = 1.0F;
				Application.LoadLevel(0);
				break;
			}
		}
}
