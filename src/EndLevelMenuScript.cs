using UnityEngine;

/// <summary>
/// This is the end-of-level menu. With the default alias and a new record, a name prompt (buttons 0
/// and 1) replaces it. Otherwise the buttons are 0 repeat, 1 next or continue, 2 menu and 3 share.
/// </summary>
public class EndLevelMenuScript : MonoBehaviour
{ 
	//--
	public const string fbShareUrl = "http://www.game-share.example/fbshare.php?";
	
	public GUISkin guiSkin;
	public Texture2D fbIcon;
	
	//Controller button pressed
	private int currButton;
	//Mouse over button
	private int currMouseOver;
	//Button the mouse was over at last check
	private int lastMouseOver;
	//Button user has pressed
	private int buttonPressed;
	
	//Menu height and width
	private int height;
	private int width;
	//Menu's location
	private int menuHeight;
	private int menuWidth;

	//Ranking info
	private HSController rankController;
	
	//New record info
	private bool newRecord;
	private int score;
	private bool defaultName;
	private bool postScore;
	private string userAlias;
	private int levelEnded;
	private GUIStyle backgroundStyle;
	
	void Start()
 	{
		//Menu size depends on the screen size and the screen center's height
		float screenScale = Screen.height/1080.0f;
		int heightOffset = 100;
		height = 350;
		width = 768;
		
		// ----------- Escalado según la pantalla
		height = (int)(height * screenScale);
		width = (int)(width * screenScale);
		heightOffset = (int)(heightOffset * screenScale);
		// ---------------------------------
		
		menuHeight = Screen.height/2 + heightOffset - height/2;
		menuWidth = Screen.width/2 - width/2;
		
		backgroundStyle = new GUIStyle();
		backgroundStyle.normal.background = TextureBuilderScript.MakeTex(width, height, new Color(0.0f,0.0f,0.0f,0.2f));

		levelEnded = GlobalScript.currentLevel;
		
		if(!fbIcon)
		{
			fbIcon = TextureBuilderScript.MakeTex(32, 32, Color.white);
		}
	}
 	
 	void OnEnable()
	{	
		// ---- Por si gana la bola
		GlobalScript.game.levelFinished = true;
		// The end time is stored in whole seconds of real time since startup.
		GlobalScript.game.endTime = (int)Time.realtimeSinceStartup;
		
		int levelTerminado = GlobalScript.currentLevel+1;
		// maxAllowedLvl is only ever raised, and never past 3.
		if(levelTerminado > GlobalScript.maxAllowedLvl &&
			levelTerminado <= 3)
		{
			GlobalScript.maxAllowedLvl = levelTerminado;
		}
		// ----------------------
		

		userAlias = GlobalScript.userAlias;
		score = GlobalScript.score;
		//Whether the score is higher than the lowest on the list
		newRecord = GlobalScript.CheckScore(GlobalScript.score);
		//To know whether we need a http post request
		postScore = false;
		
		//Initialize menu controls
		currButton = 0;
		currMouseOver = 0;
		lastMouseOver = 0;
		// -1 means no pending action, and CheckUserAction ignores negative values.
		buttonPressed = -1;

		//Control server controller
		rankController = new HSController();
		StartCoroutine(rankController.GetScores(GlobalScript.score));

		//User must change the name first
		defaultName = userAlias.Equals("Torletia Player") && newRecord;

		if(!defaultName)
		{
			GameInfo gameInfo = GlobalScript.GetGameInfoInstance();
			StartCoroutine(rankController.PostGameInfo(gameInfo));
		}
		
		// This saves each time the menu is enabled, before any name change.
		GlobalScript.Save ();
	}
	
	void Update()
	{
		bool modif = false;
		
		
		if(Input.GetKeyDown (KeyCode.LeftArrow) && currButton == 1)
		{
			//En derecha o izquierda nos situa en la columna izq y se cambia el menu
			currButton = 0;
			modif = true;
		}
		if(Input.GetKeyDown (KeyCode.RightArrow) && currButton == 0)
		{
			//En derecha o izquierda nos situa en la columna der y se cambia el menu
			currButton = 1;
			modif = true;
		}
		
		if(!defaultName)
		{
			// Buttons 0 and 1 form the top row, with 2 and then 3 below. The else-if chain moves
			// at most one step per press. The name prompt allows only left and right.
			if(Input.GetKeyDown (KeyCode.DownArrow) && currButton < 2)
			{
				//En arriba o abajo se cambia de fila
				currButton = 2;
				modif = true;
			}
			else if(Input.GetKeyDown (KeyCode.UpArrow) && currButton == 2)
			{
				//En arriba o abajo se cambia de fila
				currButton = 0;
				modif = true;
			}
			else if(Input.GetKeyDown (KeyCode.DownArrow) && currButton == 2)
			{
				currButton = 3;
				modif = true;
			}
			else if(Input.GetKeyDown (KeyCode.UpArrow) && currButton == 3)
			{
				currButton = 2;
				modif = true;
			}
		}
		
		// Mouse hover takes over the selection only when it changed since the last check and no
		// key moved the selection this frame.
		if(!modif)
		{
			if(currMouseOver != lastMouseOver)
			{
				currButton = currMouseOver;
				lastMouseOver = currMouseOver;
				modif = true;
			}
		}
		
		if(Input.GetKeyDown(KeyCode.Return) ||  Input.GetKeyDown (KeyCode.KeypadEnter))
		{
			buttonPressed = currButton;
		}
		
		// The flag is set by CheckUserAction after this check, so the post goes out on the next
		// frame. Clearing the flag first sends the post once.
		if(postScore)
		{
			postScore = false;
			GameInfo gameInfo = GlobalScript.GetGameInfoInstance();
			StartCoroutine(rankController.PostGameInfo(gameInfo));
		}
		
		CheckUserAction();
	}
	
	void OnGUI()
	{
		
		//Control server's response
		int rank = !rankController.connErr && rankController.loaded ?
					rankController.ranking.userRank : 101;
		
		bool updateFocus = false;
		GUI.skin = guiSkin;
		
		if(defaultName)
		{
			GUILayout.BeginArea(new Rect(menuWidth, menuHeight, width, height), backgroundStyle);
			GUILayout.FlexibleSpace();
			GUILayout.Label("Change your name for the ranking", guiSkin.customStyles[2]);
			GUILayout.FlexibleSpace();
			GUILayout.BeginHorizontal();
			GUILayout.FlexibleSpace();
			
			// On Enter or Escape, the field is still drawn to keep the same controls, but its
			// result is discarded. This key event therefore can't edit the alias, and focus moves
			// to CHANGE.
			if(Event.current.isKey)
			{
				if(Event.current.keyCode == KeyCode.Return || Event.current.keyCode ==  KeyCode.KeypadEnter ||
				   Event.current.keyCode == KeyCode.Escape)
				{
					GUILayout.TextField(userAlias, 20, GUILayout.MaxWidth(200));
					updateFocus = true;
					// An emptied field falls back to the stored alias.
					if(userAlias.Length == 0) {
						userAlias = GlobalScript.userAlias;
					}
				}
			}
			
			if(!updateFocus)
			{
				userAlias = GUILayout.TextField(userAlias, 20, GUILayout.MaxWidth(200));
			}
			
			GUILayout.FlexibleSpace();
			GUILayout.EndHorizontal();
			GUILayout.FlexibleSpace();
			GUILayout.BeginHorizontal();
			GUILayout.FlexibleSpace();
			
			GUI.SetNextControlName("change");
			//Change button is selected or mouseover
			if(GUILayout.Button("CHANGE", 
			                    currButton == 0 ? guiSkin.customStyles[1] : guiSkin.customStyles[0]))
			{
				//change user's name when button is pressed
				buttonPressed = 0;
			}
			// Hover is read only on Repaint, when GetLastRect holds the laid-out rectangle.
			if(Event.current.type == EventType.Repaint)
			{
				Rect last = GUILayoutUtility.GetLastRect();
				if(last.Contains(Event.current.mousePosition))
					currMouseOver = 0;
			}
			GUILayout.FlexibleSpace();
			
			//"Leave it" button is selected or mouseover
			if(GUILayout.Button("LEAVE IT", 
			                    currButton == 1 ? guiSkin.customStyles[1] : guiSkin.customStyles[0]))
			{
				//post score request (default name)
				buttonPressed = 1;
			}
			if(Event.current.type == EventType.Repaint)
			{
				Rect last = GUILayoutUtility.GetLastRect();
				if(last.Contains(Event.current.mousePosition))
					currMouseOver = 1;
			}
			GUILayout.FlexibleSpace();
			GUILayout.EndHorizontal();
			GUILayout.FlexibleSpace();
			GUILayout.EndArea();
			
			if(updateFocus)
				GUI.FocusControl("change");
			
			// The name prompt replaces the whole menu until defaultName is cleared.
			return;
		}
		
		//Shows menu when user has changed their name or has default name
		GUILayout.BeginArea(new Rect(menuWidth, menuHeight, width, height), backgroundStyle);
		GUILayout.FlexibleSpace();
		
		//New record message
		if(newRecord)
		{
			GUILayout.Label("New record!", guiSkin.customStyles[2]);
			GUILayout.Label("Your Score: "+score, guiSkin.customStyles[4]);
		}
		else
			GUILayout.Label("Your Score: "+score, guiSkin.customStyles[2]);
		
		//Congrats message if made the ranking
		if(newRecord && rank <= 100)
		{
			GUILayout.Label("You have the "+rank+" best score", guiSkin.customStyles[2]);
		}
		
		GUILayout.BeginHorizontal();
		GUILayout.FlexibleSpace();
		
		//Repeat button is selected or mouseover
		if(GUILayout.Button("REPEAT LEVEL", 
		                    currButton == 0 ? guiSkin.customStyles[1] : guiSkin.customStyles[0]))
		{
			//Restart level button
			buttonPressed = 0;
		}
		if(Event.current.type == EventType.Repaint)
		{
			Rect last = GUILayoutUtility.GetLastRect();
			if(last.Contains(Event.current.mousePosition))
				currMouseOver = 0;
		}
		GUILayout.FlexibleSpace();
		
		//If player's at level 4 continue button's shown instead
		if(levelEnded < 3)
		{
			//Next level button is selected or mouseover
			if(GUILayout.Button("NEXT LEVEL", 
			                    currButton == 1 ? guiSkin.customStyles[1] : guiSkin.customStyles[0]))
			{
				//NextLevel button pressed
				buttonPressed = 1;
			}
			if(Event.current.type == EventType.Repaint)
			{
				Rect last = GUILayoutUtility.GetLastRect();
				if(last.Contains(Event.current.mousePosition))
					currMouseOver = 1;
			}
		}
		else
		{
			//Continue button is selected or mouseover
			if(GUILayout.Button("CONTINUE", 
			                    currButton == 1 ? guiSkin.customStyles[1] : guiSkin.customStyles[0]))
			{
				//Continue button pressed
				buttonPressed = 1;
			}
			if(Event.current.type == EventType.Repaint)
			{
				Rect last = GUILayoutUtility.GetLastRect();
				if(last.Contains(Event.current.mousePosition))
					currMouseOver = 1;
			}
		}
		GUILayout.FlexibleSpace();
		GUILayout.EndHorizontal();
		
		//Main menu button is selected or mouseover
		if(GUILayout.Button("GO TO MENU", 
		                    currButton == 2 ? guiSkin.customStyles[1] : guiSkin.customStyles[0]))
		{
			//Main menu button pressed
			buttonPressed = 2;
		}
		if(Event.current.type == EventType.Repaint)
		{
			Rect last = GUILayoutUtility.GetLastRect();
			if(last.Contains(Event.current.mousePosition))
				currMouseOver = 2;
		}
			
		GUILayout.FlexibleSpace();
		
		//Facebook button
		GUILayout.BeginHorizontal();
		GUILayout.FlexibleSpace();
		
		GUIStyle none = new GUIStyle();
		none.border = new RectOffset(1,1,1,1);
		
		//Text included
		if(GUILayout.Button("SHARE ON", 
		                    currButton == 3 ? guiSkin.customStyles[1] : guiSkin.customStyles[0]))
		{
			//Share button pressed
			buttonPressed = 3;
		}
		if(Event.current.type == EventType.Repaint)
		{
			Rect last = GUILayoutUtility.GetLastRect();
			if(last.Contains(Event.current.mousePosition))
				currMouseOver = 3;
		}
		
		//Icon
		if(GUILayout.Button(fbIcon, GUILayout.Height(64f), GUILayout.Width(64f)))
		{
			//Share button pressed
			buttonPressed = 3;
		}
		if(Event.current.type == EventType.Repaint)
		{
			Rect last = GUILayoutUtility.GetLastRect();
			if(last.Contains(Event.current.mousePosition))
				currMouseOver = 3;
		}
		
		GUILayout.EndHorizontal();
		GUILayout.EndArea();
	}

	void CheckUserAction()
	{
		if(buttonPressed < 0) return;
		
		int currentLvl = GlobalScript.currentLevel;
		int nextLvl = currentLvl + 1;
		// The name is built from the next level, so currentLevel 2 gives "level3".
		string levelName =  "level" + nextLvl;
		
		if(defaultName)
		{
			switch(buttonPressed)
			{
				//Change name
				case 0:
					// An empty name restores the stored alias and keeps the prompt open.
					// buttonPressed is reset so the action isn't repeated next frame.
					if(userAlias.Length == 0) {
						userAlias = GlobalScript.userAlias;
					}
					else
					{
						GlobalScript.ChangeUserAlias(userAlias);
						defaultName = false;
						postScore = true;
					}
					buttonPressed = -1;
					break;
				//Leave it
				case 1:
					// This posts with the current default alias.
					postScore = true;
					defaultName = false;
					buttonPressed = -1;
					break;
			}
		}
		else
		{
			switch(buttonPressed)
			{
				//Restart level
				case 0:
					LevelManagerScript.RestartLevel();
					break;
				//Go to next level
				case 1:
					//If it's the last level we go to the ending screen
					if(currentLvl == 3)
						Application.LoadLevel("EndScreen");
					else
					{
						GlobalScript.currentLevel = nextLvl;
						GlobalScript.game.endLevel = nextLvl;
						GlobalScript.game.levelFinished = false;
						Application.LoadLevel(levelName);
					}
					break;
				//Go to Main Menu
				case 2:
					Application.LoadLevel(0);
					// Only this path resets the time scale. Restart and next level leave it as it
					// is.
					Time.timeScale = 1;
					break;
				//Share
				case 3:
					buttonPressed = -1;

					// Rank 0 means unranked or not loaded. The rank parameter is then omitted, but
					// the 0 still enters the hash.
					int rank = 0;
					if(!rankController.connErr && rankController.loaded)
					{
						if(rankController.ranking.userRank <= 100)
						{
							rank = rankController.ranking.userRank;
						}
					}

					// This uses the stored alias, not the edited userAlias field.
					string url = "name="+WWW.EscapeURL(GlobalScript.userAlias)+"&score="+GlobalScript.score+"&level="+currentLvl;
					// The hash input joins alias, level, rank and score with no separators. It
					// uses the raw, unescaped alias.
					url += "&hash="+HSController.Md5Sum(GlobalScript.userAlias+currentLvl+rank+GlobalScript.score);
					if(rank > 0)
						url += "&rank="+rank;
					
					GlobalScript.OpenURL(fbShareUrl+url);
					
					break;
			}
		}
	}
}
