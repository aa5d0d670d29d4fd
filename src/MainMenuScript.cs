/*
 * Runs the title screen as a small state machine: currMenu picks which Update and CheckUserAction
 * pair runs each frame and which OnGui drawer runs in OnGUI, and ChangeToMenu calls the matching
 * Start routine before switching state. Each Start routine rebuilds the shared button fields
 * (buttonNames, buttonHeights, currentButton, maxButton, buttonPressed). It also recomputes the
 * area rectangle from the per-menu sizes that Start scaled once through ResizeGui. Arrow and Enter
 * keys in Update and hovers or clicks in OnGUI both write currentButton and buttonPressed, and the
 * next CheckUserAction call acts on buttonPressed. Options edits stay in local copies until Accept
 * writes them to GlobalScript and saves, while Cancel restores the live music volume and lighting
 * from GlobalScript.
 */
using UnityEngine;
using System;

public class MainMenuScript : MonoBehaviour {

	/// <summary>
	/// Area width in pixels. Start overwrites any inspector value with 550 and ResizeGui scales it,
	/// so every menu shares one width.
	/// </summary>
	public float width;
	/// <summary>
	/// Area height in pixels for the active menu, copied from areaHeights by each Start routine.
	/// </summary>
	public float height;
	public GameObject mainMenuObj;
	public GameObject selectedLightning;
	public Camera screenCamera;
	public GUISkin defaultGuiSkin;
	public AudioClip buttonClickSound;
	public AudioClip buttonChangeSound;
	public AudioClip checkFXVolSampleSound;
	/// <summary>
	/// Multiplies GlobalScript.FXvolume for click sounds only; selection-change sounds use FXvolume
	/// alone.
	/// </summary>
	public float buttonClickSoundVolume;
	public GameObject credits;
	/// <summary>
	/// Clone of credits made each time the credits menu opens and destroyed when the user leaves
	/// it.
	/// </summary>
	public GameObject currCredits;
	public GameObject instructions;

	/// <summary>
	/// Pixels the menu area is pushed below screen centre. Each Start routine replaces this 80 with
	/// the scaled per-menu value, and the button height conversion subtracts it again.
	/// </summary>
	private float verticalDisplacement = 80f;

	/// <summary>
	/// Screen pixels per world unit vertically: half the viewport pixel height over the
	/// orthographic size, so a 1080-pixel screen, full viewport and size 5 give 108.
	/// </summary>
	private float screenHeightFactor;

	private MenuId currMenu;

	private Vector2 areaCenter;

	private Transform selectedEffectTrans;
	private Transform mainMenuTrans;

	/// <summary>
	/// Indexed by button index within the current menu; buttonHeights holds each button centre's
	/// world y as measured during the last repaint.
	/// </summary>
	private string[] buttonNames;
	private float[] buttonHeights;

	/// <summary>
	/// Per-menu pixel values indexed by MenuId, filled in Start and scaled in place by ResizeGui.
	/// </summary>
	private int[] areaHeights;
	private int[] verticalDisplacements;
	/// <summary>
	/// MENUID_SIZE is the count of real menus. ResizeGui loops up to it, so the six-element arrays
	/// in Start must grow with any new entry.
	/// </summary>
	private enum MenuId
		{
		MENUID_MAIN,
		MENUID_THELEGEND,
		MENUID_OPTIONS,
		MENUID_RANKING,
		MENUID_SELECTLVL,
		MENUID_CREDITS,

		MENUID_SIZE,
		};

	/// <summary>
	/// -1 means no pending action. Keys in Update or clicks in OnGUI set it, the matching
	/// CheckUserAction call consumes it, and the next Start routine resets it.
	/// </summary>
	private int buttonPressed;
	/// <summary>
	/// Highlighted button index; on the main menu it starts at -1 so nothing is highlighted.
	/// </summary>
	private int currentButton;
	/// <summary>
	/// Highest valid button index in the current menu, not the count.
	/// </summary>
	private int maxButton;
	/// <summary>
	/// Set when keys moved the selection this frame so the hover check does not override it in the
	/// same frame.
	/// </summary>
	private bool changeButtonSelected;
	/// <summary>
	/// Starts false and only becomes true through unblockReturn; blockReturn clears it when legend
	/// or credits open.
	/// </summary>
	private bool returnEnabled;
	/// <summary>
	/// OnGUI writes currMouseOver for the button under the pointer. Update reacts only when it
	/// differs from lastMouseOver, so a pointer resting on one button does not keep taking back the
	/// keyboard selection.
	/// </summary>
	private int lastMouseOver;
	private int currMouseOver;

	private int maxAllowedLvl;

	private float menuCenterHeight;
	private float menuCenterWidth;

	//Options variables
	private float frameInitGGamma;
	/// <summary>
	/// frameInitGGamma and this field hold the gamma and effects volume already acted on, so
	/// OnGuiOptionsMenu detects a slider move by comparing against them.
	/// </summary>
	private float frameInitFXVolume;
	private float gGamma;
	private float sFXVolume;
	private float sMusicVolume;
	private string uAlias;
	/// <summary>
	/// -1 when idle; 0 right after an effects slider move, then counted up once per frame until the
	/// sample plays at 16.
	/// </summary>
	private int changedFXVolume;

	//Ranking variables
	private HSController rankController;
	/// <summary>
	/// Scroll offset of the ranking list, reset to the top each time the ranking menu opens.
	/// </summary>
	private Vector2 scrollPosition;

	void Awake(){
		// Loads saved settings before Start reads them, then scales the AudioSource's own volume
		// by the saved music volume.
		GlobalScript.Load ();
		audio.volume *= GlobalScript.soundMusicVolume;
	}

	// Use this for initialization
	void Start () {
		// Ambient grey rises linearly with gamma. Gamma 0 gives the base value alone and gamma 1
		// gives 1, while the options slider allows up to 3, so components can exceed 1.
		// OnGuiOptionsMenu and Cancel repeat this formula.
		float baseValue = 0xAF / (float)0xFF;
		float rangeValue = 1 - baseValue;
		float ambientValue = baseValue + rangeValue * GlobalScript.graphicsGamma;
		RenderSettings.ambientLight = new Color( ambientValue, ambientValue, ambientValue, 1);
		
		//Set initial score
		GlobalScript.score = 0;

		//Get gameobject transforms
		mainMenuTrans = mainMenuObj.transform;
		selectedEffectTrans = selectedLightning.transform;

		//Calculate screen-world conversion factors
		screenHeightFactor = Screen.height * camera.rect.height / 2 / camera.orthographicSize;

		//Assign menu parameters
		areaHeights = new int[6];
		// Sizes are in pixels for a 1080-pixel-tall viewport; ResizeGui scales them to the real
		// screen.
		areaHeights[(int)MenuId.MENUID_MAIN] = 450;
		areaHeights[(int)MenuId.MENUID_THELEGEND] = 350;
		areaHeights[(int)MenuId.MENUID_OPTIONS] = 350;
		areaHeights[(int)MenuId.MENUID_RANKING] = 780;
		areaHeights[(int)MenuId.MENUID_SELECTLVL] = 500;
		areaHeights[(int)MenuId.MENUID_CREDITS] = 500;
		// Set here so ResizeGui scales from a known base. ResizeGui multiplies width and both
		// arrays in place, so it must run exactly once after this point or the scaling compounds.
		width = 550;

		verticalDisplacements = new int[6];
		verticalDisplacements[(int)MenuId.MENUID_MAIN] = 80;
		verticalDisplacements[(int)MenuId.MENUID_THELEGEND] = 200;
		verticalDisplacements[(int)MenuId.MENUID_OPTIONS] = 100;
		verticalDisplacements[(int)MenuId.MENUID_RANKING] = 200;
		verticalDisplacements[(int)MenuId.MENUID_SELECTLVL] = 100;
		verticalDisplacements[(int)MenuId.MENUID_CREDITS] = 100;

		//Resize gui depending on screen resolution
		ResizeGui ();

		//Start with main menu
		StartMainMenu ();

		//Register User if necessary
		if(GlobalScript.userId == 0){
			// Runs only while no user ID is stored; the registration coroutine runs on this
			// component.
			HSController controller = new HSController();
			StartCoroutine(controller.RegisterUser());

		}
	}
	/// <summary>
	/// Called through Invoke one second after blockReturn.
	/// </summary>
	void unblockReturn(){
		returnEnabled = true;
	}

	void blockReturn(){
		returnEnabled = false;
		// Invoke finds the method by this string, so it must match the method name. Any key
		// pressed during that second is ignored by the legend and credits screens.
		Invoke ("unblockReturn", 1);
	}

	// Update is called once per frame
	void Update () {
		// Each branch reads keyboard input first and then acts on buttonPressed, so a click
		// recorded during the previous frame's OnGUI is handled here.
		switch(currMenu){
			case MenuId.MENUID_MAIN:
				UpdateMainMenu();
				CheckUserActionMainMenu ();
				break;
			case MenuId.MENUID_THELEGEND:
				UpdateTheLegendMenu();
				CheckUserActionTheLegendMenu ();
				break;
			case MenuId.MENUID_OPTIONS:
				UpdateOptionsMenu ();
				CheckUserActionOptionsMenu ();
				break;
			case MenuId.MENUID_RANKING:
				UpdateRankingMenu ();
				CheckUserActionRankingMenu ();
				break;
			case MenuId.MENUID_SELECTLVL:
				UpdateSelectLvlMenu ();
				CheckUserActionSelectLvlMenu ();
				break;
			case MenuId.MENUID_CREDITS:
				UpdateCreditsMenu();
				CheckUserActionCreditsMenu();
				break;
		}
	}

	//Function that updates the gui every frame
	void OnGUI(){
		// OnGUI can run several times per frame for layout, input and repaint events, which is why
		// the drawers measure buttons only on Repaint.
		switch(currMenu){
			case MenuId.MENUID_MAIN:
				OnGuiMainMenu ();
				break;
			case MenuId.MENUID_THELEGEND:
				OnGuiTheLegendMenu ();
				break;
			case MenuId.MENUID_OPTIONS:
				OnGuiOptionsMenu ();
				break;
			case MenuId.MENUID_RANKING:
				OnGuiRankingMenu ();
				break;
			case MenuId.MENUID_SELECTLVL:
				OnGuiSelectLvlMenu ();
				break;
			case MenuId.MENUID_CREDITS:
				OnGuiCreditsMenu();
				break;
		}
	}

	//Sets currMenu types and calls initialization functions when necesary
	void ChangeToMenu(MenuId nextMenu){
		switch (nextMenu) {
			case MenuId.MENUID_MAIN:
				StartMainMenu ();
				break;
			case MenuId.MENUID_THELEGEND:
				StartTheLegendMenu ();
				break;
			case MenuId.MENUID_OPTIONS:
				StartOptionsMenu ();
				break;
			case MenuId.MENUID_RANKING:
				StartRankingMenu ();
				break;
			case MenuId.MENUID_SELECTLVL:
				StartSelectLvlMenu ();
				break;
			case MenuId.MENUID_CREDITS:
				StartCreditsMenu ();
				break;
			}
		// Set after the Start routine has prepared the shared fields, so the next Update and OnGUI
		// already see the new menu's values.
		currMenu = nextMenu;
	}

	void ResizeGui(){
		int screenHeight = Screen.height;
		// Scale relative to a 1080-pixel viewport: a 720-pixel full-screen viewport gives about
		// 0.667, turning 30-point fonts into 20.
		float screenFactor = screenHeight * camera.rect.height / 1080;

		int defaultBaseFontSotre = 30;
		int minFontSize = 0;
		int defaultButtonMarginTop = 40;
		int nMenus = (int)MenuId.MENUID_SIZE;

		// minFontSize is only scratch. Each expression truncates the scaled size and keeps it if
		// above the floor; at 480 pixels the factor is about 0.444, 30 becomes 13, and the floor
		// of 16 wins.
		defaultGuiSkin.customStyles [(int)GuiId.GUIID_LABELMSG].fontSize =
			(minFontSize = (int)(defaultBaseFontSotre * screenFactor)) > 16 ? minFontSize : 16;
		
		defaultGuiSkin.customStyles [(int)GuiId.GUIID_BUTTONSELECT].fontSize =
			(minFontSize = (int)(defaultBaseFontSotre * screenFactor)) > 16 ? minFontSize : 16;
		
		defaultGuiSkin.customStyles [(int)GuiId.GUIID_BUTTONORMAL].fontSize =
			(minFontSize = (int)(defaultBaseFontSotre * screenFactor)) > 16 ? minFontSize : 16;
		
		defaultGuiSkin.customStyles [(int)GuiId.GUIID_BUTTONHIDE].fontSize =
			(minFontSize = (int)(defaultBaseFontSotre * screenFactor)) > 16 ? minFontSize : 16;
		
		// Plain labels, text fields, title and ranking labels use a base of 20 with a floor of 12;
		// at factor 0.667 they become 13.
		defaultBaseFontSotre = 20;
		
		defaultGuiSkin.label.fontSize =
			(minFontSize = (int)(defaultBaseFontSotre * screenFactor)) > 12 ? minFontSize : 12;

		defaultGuiSkin.textField.fontSize =
			(minFontSize = (int)(defaultBaseFontSotre * screenFactor)) > 12 ? minFontSize : 12;
		
		defaultGuiSkin.customStyles [(int)GuiId.GUIID_LABELTITLE].fontSize = 
			(minFontSize = (int)(defaultBaseFontSotre * screenFactor)) > 12 ? minFontSize : 12;

		defaultGuiSkin.customStyles [(int)GuiId.GUIID_LABELRANKING].fontSize = 
			(minFontSize = (int)(defaultBaseFontSotre * screenFactor)) > 12 ? minFontSize : 12;

		// Scales each menu's area height and offset in place, floored at 240 and 40 pixels. At
		// factor 0.667 the ranking area 780 becomes 520 and the main offset 80 becomes 53.
		for (int menuCounter = 0; menuCounter < nMenus; menuCounter++) {
			areaHeights [menuCounter] = 
				(minFontSize = (int)(areaHeights[menuCounter] * screenFactor)) > 240 ? minFontSize : 240;

			verticalDisplacements [menuCounter] =
				(minFontSize = (int)(verticalDisplacements[menuCounter] * screenFactor)) > 40 ? minFontSize : 40;
		}

		// Width has no floor: 550 at factor 0.667 becomes 366.
		width = (int)(width * screenFactor);
		
		// Button top margins scale from 40 with no floor.
		defaultGuiSkin.customStyles [(int)GuiId.GUIID_BUTTONORMAL].margin.top = 
			(int)(defaultButtonMarginTop * screenFactor);
		defaultGuiSkin.customStyles [(int)GuiId.GUIID_BUTTONSELECT].margin.top = 
			(int)(defaultButtonMarginTop * screenFactor);
		defaultGuiSkin.customStyles [(int)GuiId.GUIID_BUTTONHIDE].margin.top = 
			(int)(defaultButtonMarginTop * screenFactor);
		
		// Message labels get a scaled top margin from 20 and a bottom margin from 10.
		defaultButtonMarginTop = 20;
		defaultGuiSkin.customStyles [(int)GuiId.GUIID_LABELMSG].margin.top = 
			(int)(defaultButtonMarginTop * screenFactor);
		defaultButtonMarginTop = 10;
		defaultGuiSkin.customStyles [(int)GuiId.GUIID_LABELMSG].margin.bottom = 
			(int)(defaultButtonMarginTop * screenFactor);
	}

	//Initialize objects and variables on main menu start
	void StartMainMenu(){
		// Last index is 4 on the iPhone platform, where the exit button is not drawn, and 5
		// elsewhere; buttonHeights gets one slot per drawn button.
		maxButton = 4 + (GlobalScript.CheckPlatform(Platform.Platform_IPHONE) ? 0 : 1);

		// Sized to BUTTONID_QUIT plus one, so every ButtonId used for names below must lie between
		// 0 and BUTTONID_QUIT.
		buttonNames = new string[(int)ButtonId.BUTTONID_QUIT + 1];
		buttonNames [(int)ButtonId.BUTTONID_PLAY] = "S T A R T";
		buttonNames[(int)ButtonId.BUTTONID_LEGEND] = "H O W   T O   P L A Y";
		buttonNames [(int)ButtonId.BUTTONID_OPTIONS] = "O P T I O N S";
		buttonNames [(int)ButtonId.BUTTONID_RANKING] = "R A N K I N G";
		buttonNames[(int)ButtonId.BUTTONID_CREDITS] = "C R E D I T S";
		buttonNames [(int)ButtonId.BUTTONID_QUIT] = "E X I T";


		buttonHeights = new float[maxButton+1];

		// -1 leaves nothing highlighted; the first Down arrow selects index 0, and Up is ignored
		// until then.
		currentButton = -1;
		currMouseOver = -1;
		lastMouseOver = -1;

		mainMenuTrans.position = new Vector3 (0, 0, 0);
		selectedEffectTrans.position = new Vector3 (0, 1.4f, -5);

		changeButtonSelected = false;
		buttonPressed = -1;

		verticalDisplacement = verticalDisplacements [(int)MenuId.MENUID_MAIN];
		height = areaHeights [(int)MenuId.MENUID_MAIN];
		// Top-left corner of the area: half the screen plus the offset minus half the area. On
		// 1920x1080 at factor 1 this gives 540 + 80 - 225 = 395 and 960 - 275 = 685; Screen.height
		// / 2 is integer division.
		menuCenterHeight = (Screen.height / 2) + verticalDisplacement - (height / 2);
		menuCenterWidth = (Screen.width / 2) - (width / 2);

		// The pending result is taken and cleared before posting, so returning to this menu does
		// not post it again.
		if(GlobalScript.pendingUpload!=null){
			GameInfo bestGame = GlobalScript.pendingUpload;
			GlobalScript.pendingUpload = null;
			HSController controller = new HSController();
			StartCoroutine(controller.PostGameInfo (bestGame));
		}
	}

	//Manage the input before drawing main menu
	void UpdateMainMenu(){
		//Check whether arrow buttons have been pressed
		if (Input.GetKeyDown (KeyCode.DownArrow)
			&& currentButton < maxButton) {
			currentButton ++;
			changeButtonSelected = true;
		}
		if (Input.GetKeyDown (KeyCode.UpArrow)
			&& currentButton > 0) {
			currentButton --;
			changeButtonSelected = true;
		}

		//Update button selected if mouse hovered another button
		if (!changeButtonSelected && currMouseOver != lastMouseOver) {
			// Hover is applied only when no key moved the selection this frame and the hovered
			// button has changed.
			lastMouseOver = currMouseOver;
			currentButton = currMouseOver;
			changeButtonSelected = true;
		}

		//Play change button sound and resposition selected effect
		if (changeButtonSelected) {

			AudioSource.PlayClipAtPoint (buttonChangeSound, new Vector3 (0, 0, 0), GlobalScript.FXvolume);
			// Moves the effect to the world y measured for that button in the last repaint.
			selectedEffectTrans.position = new Vector3 (0, buttonHeights [currentButton], 5);
			changeButtonSelected = false;
		}

		//Check if user has pressed button
		if (Input.GetKeyDown (KeyCode.Return) ||
			Input.GetKeyDown (KeyCode.KeypadEnter)) {
			// Enter with nothing highlighted stores -1, which CheckUserActionMainMenu treats as no
			// press.
			buttonPressed = currentButton;
		}
	}

	//Update the gui every frame
	void OnGuiMainMenu(){
		//Initialize variables
		areaCenter = new Vector2(width / 2, height / 2);
		
		//Begin a new menu Area
		GUILayout.BeginArea(new Rect((menuCenterWidth), menuCenterHeight, width, height));
		GUI.skin = defaultGuiSkin;
		// A click only records buttonPressed; the menu change happens in the next Update.
		if(GUILayout.Button(buttonNames[(int)ButtonId.BUTTONID_PLAY],
						    currentButton == (int)ButtonId.BUTTONID_PLAY ? defaultGuiSkin.customStyles[(int)GuiId.GUIID_BUTTONSELECT] :
						    		  									   defaultGuiSkin.customStyles[(int)GuiId.GUIID_BUTTONORMAL])) {
			buttonPressed = (int)ButtonId.BUTTONID_PLAY;
		}
		
		// GetLastRect returns real positions only on Repaint, not during the Layout pass.
		if (Event.current.type == EventType.Repaint) {
			Rect buttonArea = GUILayoutUtility.GetLastRect ();
			
			// Pixel distance of the button centre above the area centre, minus the area offset,
			// divided by pixels per unit gives a world y: area height 450, centre at 45, offset 80
			// and factor 108 give (225 - 45 - 80) / 108, about 0.93.
			buttonHeights [(int)ButtonId.BUTTONID_PLAY] = ((areaCenter - buttonArea.center).y - verticalDisplacement) / screenHeightFactor;
			
			// Records hover only; nothing resets currMouseOver when the pointer leaves, so the
			// last hovered button stays recorded.
			if (buttonArea.Contains (Event.current.mousePosition)) {
				currMouseOver = (int)ButtonId.BUTTONID_PLAY;
			}
		}

		if (GUILayout.Button(buttonNames[(int)ButtonId.BUTTONID_LEGEND],
							 currentButton == (int)ButtonId.BUTTONID_LEGEND ?  defaultGuiSkin.customStyles[(int)GuiId.GUIID_BUTTONSELECT] :
																			   defaultGuiSkin.customStyles[(int)GuiId.GUIID_BUTTONORMAL])) {
			buttonPressed = (int)ButtonId.BUTTONID_LEGEND;
		}
		
		if (Event.current.type == EventType.Repaint) {
			Rect buttonArea = GUILayoutUtility.GetLastRect ();
			
			buttonHeights [(int)ButtonId.BUTTONID_LEGEND] = ((areaCenter - buttonArea.center).y - verticalDisplacement) / screenHeightFactor;
			
			if (buttonArea.Contains (Event.current.mousePosition)) {
				currMouseOver = (int)ButtonId.BUTTONID_LEGEND;
			}
		}

		if (GUILayout.Button(buttonNames[(int)ButtonId.BUTTONID_OPTIONS],
							 currentButton == (int)ButtonId.BUTTONID_OPTIONS ? defaultGuiSkin.customStyles[(int)GuiId.GUIID_BUTTONSELECT] :
							 												   defaultGuiSkin.customStyles[(int)GuiId.GUIID_BUTTONORMAL])) {
			buttonPressed = (int)ButtonId.BUTTONID_OPTIONS;
		}
		
		if (Event.current.type == EventType.Repaint) {
			Rect buttonArea = GUILayoutUtility.GetLastRect ();
			
			buttonHeights [(int)ButtonId.BUTTONID_OPTIONS] = ((areaCenter - buttonArea.center).y - verticalDisplacement) / screenHeightFactor;
			
			if (buttonArea.Contains (Event.current.mousePosition)) {
				currMouseOver = (int)ButtonId.BUTTONID_OPTIONS;
			}
		}

		if(GUILayout.Button(buttonNames[(int)ButtonId.BUTTONID_RANKING],
						    currentButton == (int)ButtonId.BUTTONID_RANKING ? defaultGuiSkin.customStyles[(int)GuiId.GUIID_BUTTONSELECT] :
						    												  defaultGuiSkin.customStyles[(int)GuiId.GUIID_BUTTONORMAL])){
			buttonPressed = (int)ButtonId.BUTTONID_RANKING;
		}

		if (Event.current.type == EventType.Repaint) {
			Rect buttonArea = GUILayoutUtility.GetLastRect ();
			
			buttonHeights [(int)ButtonId.BUTTONID_RANKING] = ((areaCenter - buttonArea.center).y - verticalDisplacement) / screenHeightFactor;
			
			if (buttonArea.Contains (Event.current.mousePosition)) {
				currMouseOver = (int)ButtonId.BUTTONID_RANKING;
			}
		}

		if (GUILayout.Button(buttonNames[(int)ButtonId.BUTTONID_CREDITS],
						     currentButton == (int)ButtonId.BUTTONID_CREDITS ? defaultGuiSkin.customStyles[(int)GuiId.GUIID_BUTTONSELECT] :
						     												   defaultGuiSkin.customStyles[(int)GuiId.GUIID_BUTTONORMAL])) {
			buttonPressed = (int)ButtonId.BUTTONID_CREDITS;
		}

		if (Event.current.type == EventType.Repaint) {
			Rect buttonArea = GUILayoutUtility.GetLastRect ();
			
			buttonHeights [(int)ButtonId.BUTTONID_CREDITS] = ((areaCenter - buttonArea.center).y - verticalDisplacement) / screenHeightFactor;
			
			if (buttonArea.Contains (Event.current.mousePosition)) {
				currMouseOver = (int)ButtonId.BUTTONID_CREDITS;
			}
		}

		//Exit button not available on ios
		if (!GlobalScript.CheckPlatform (Platform.Platform_IPHONE)) {
			
			// Drawn last so that on the iPhone platform the remaining five buttons keep indexes 0
			// to 4, matching maxButton.
			if (GUILayout.Button (buttonNames[(int)ButtonId.BUTTONID_QUIT],
								  currentButton == (int)ButtonId.BUTTONID_QUIT ? defaultGuiSkin.customStyles[(int)GuiId.GUIID_BUTTONSELECT] :
							 													 defaultGuiSkin.customStyles[(int)GuiId.GUIID_BUTTONORMAL])) {
				buttonPressed = (int)ButtonId.BUTTONID_QUIT;
			}
			
			if (Event.current.type == EventType.Repaint) {
				Rect buttonArea = GUILayoutUtility.GetLastRect ();
				
				buttonHeights [(int)ButtonId.BUTTONID_QUIT] = ((areaCenter - buttonArea.center).y - verticalDisplacement) / screenHeightFactor;
				
				if (buttonArea.Contains (Event.current.mousePosition)) {
					currMouseOver = (int)ButtonId.BUTTONID_QUIT;
				}
			}
		}
		
		//End current menu area
		GUILayout.EndArea();

	}

	//Manage the input before drawing main menu
	void CheckUserActionMainMenu(){

		//Check whether any button was pressed in last OnGui
		if (buttonPressed < 0) {
			return;
		}

		AudioSource.PlayClipAtPoint (buttonClickSound, new Vector3 (0, 0, 0), buttonClickSoundVolume * GlobalScript.FXvolume);
		// Every branch except quit goes through ChangeToMenu, whose Start routine resets
		// buttonPressed; quit leaves it set.
		switch (buttonPressed) {
			case (int)ButtonId.BUTTONID_PLAY:
				ChangeToMenu(MenuId.MENUID_SELECTLVL);
				break;
			case (int)ButtonId.BUTTONID_LEGEND:
				ChangeToMenu(MenuId.MENUID_THELEGEND);
				break;
			case (int)ButtonId.BUTTONID_OPTIONS:
				ChangeToMenu(MenuId.MENUID_OPTIONS);			
				break;
			case (int)ButtonId.BUTTONID_RANKING:
				ChangeToMenu(MenuId.MENUID_RANKING);
				break;
			case (int)ButtonId.BUTTONID_CREDITS:
				ChangeToMenu(MenuId.MENUID_CREDITS);
				break;
			case (int)ButtonId.BUTTONID_QUIT:
				Application.Quit();
				break;;
		}
	}

	//Initialize objects and variables on legend menu start
	void StartTheLegendMenu(){
		// One entry, so BUTTONID_RETURN must be 0 to index this one-element array.
		maxButton = 0;
		
		buttonNames = new string[maxButton+1];
		buttonNames [(int)ButtonId.BUTTONID_RETURN] = "R E T U R N";
		
		currentButton = (int)ButtonId.BUTTONID_RETURN;
		currMouseOver = (int)ButtonId.BUTTONID_RETURN;
		lastMouseOver = (int)ButtonId.BUTTONID_RETURN;
		
		mainMenuTrans.position = new Vector3 (0, 0, 0);
		selectedEffectTrans.position = new Vector3 (0, 3.8f, -5);

		buttonPressed = -1;

		height = areaHeights [(int)MenuId.MENUID_CREDITS];
		verticalDisplacement = verticalDisplacements [(int)MenuId.MENUID_CREDITS];

		menuCenterHeight = (Screen.height / 2) + verticalDisplacement - (height / 2);
		menuCenterWidth = (Screen.width / 2) - (width / 2);

		// Stops the any-key check from returning during the first second.
		blockReturn ();
	}

	void UpdateTheLegendMenu(){
		// Any key, not only Enter, leaves this screen once the one-second block has passed.
		if (returnEnabled && Input.anyKeyDown)
						buttonPressed = (int)ButtonId.BUTTONID_RETURN;
	}
	
	//Update the gui every frame
	void OnGuiTheLegendMenu(){
		// The legend content is a scene object kept active while this menu runs;
		// CheckUserActionTheLegendMenu switches it off again.
		instructions.SetActive(true);
	}
	
	//Manage the input before drawing legend menu
	void CheckUserActionTheLegendMenu(){
		//Check whether any button was pressed in last OnGui
		if (buttonPressed < 0) {
			return;
		}
		
		AudioSource.PlayClipAtPoint (buttonClickSound, new Vector3 (0, 0, 0), buttonClickSoundVolume * GlobalScript.FXvolume);

		// Hidden before switching so the main menu is not drawn over the instructions.
		instructions.SetActive (false);
		ChangeToMenu(MenuId.MENUID_MAIN);

	}

	//Initialize objects and variables on options menu start
	void StartOptionsMenu(){
		// Two buttons side by side, so the left and right arrows move between Accept and Cancel.
		maxButton = 1;

		buttonNames = new string[maxButton+1];
		buttonNames [(int)ButtonId.BUTTONID_ACCEPT] = "Accept";
		buttonNames [(int)ButtonId.BUTTONID_CANCEL] = "Cancel";
		buttonHeights = new float[maxButton+1];

		currentButton = (int)ButtonId.BUTTONID_ACCEPT;
		currMouseOver = (int)ButtonId.BUTTONID_ACCEPT;
		lastMouseOver = (int)ButtonId.BUTTONID_ACCEPT;

		mainMenuTrans.position = new Vector3 (0, 0, 5);
		selectedEffectTrans.position = new Vector3 (0, 0f, -20);

		// True on entry so the hover check in UpdateOptionsMenu is skipped on the first frame.
		changeButtonSelected = true;
		buttonPressed = -1;
		
		// Sliders and the alias field edit these copies; GlobalScript is only written on Accept.
		frameInitGGamma = gGamma = GlobalScript.graphicsGamma;
		frameInitFXVolume = sFXVolume = GlobalScript.FXvolume;
		sMusicVolume = GlobalScript.soundMusicVolume;
		changedFXVolume = -1;
		uAlias = GlobalScript.userAlias;

		verticalDisplacement = verticalDisplacements [(int)MenuId.MENUID_OPTIONS];
		height = areaHeights [(int)MenuId.MENUID_OPTIONS];
		menuCenterHeight = (Screen.height / 2) + verticalDisplacement - (height / 2);
		menuCenterWidth = (Screen.width / 2) - (width / 2);
	}

	//Update objects and variables on options menu start
	void UpdateOptionsMenu(){
		//Test sound every X frames
		if (changedFXVolume >= 0) {
			// Counts frames since the last effects slider move. The sample plays 16 frames after
			// the final move at the new volume, so dragging does not replay it every frame.
			changedFXVolume ++;
			if(changedFXVolume == 16){
				changedFXVolume = -1;
				AudioSource.PlayClipAtPoint (checkFXVolSampleSound, new Vector3 (0, 0, 0), frameInitFXVolume);
			}
		}

		//Check whether arrow buttons have been pressed
		if (Input.GetKeyDown (KeyCode.RightArrow)
			&& currentButton < maxButton) {
			currentButton ++;
			changeButtonSelected = true;
		}
		if (Input.GetKeyDown (KeyCode.LeftArrow)
			&& currentButton > 0) {
			currentButton --;
			changeButtonSelected = true;
		}
		//Update button selected if mouse hovered another button
		if (!changeButtonSelected && currMouseOver != lastMouseOver) {
			// Unlike the main menu, hover here changes the highlight without a sound or effect
			// move.
			lastMouseOver = currMouseOver;
			currentButton = currMouseOver;
		}
		// Cleared every frame, so it only suppresses hover in the frame in which a key moved the
		// selection.
		changeButtonSelected = false;

		//Check if user has pressed button
		if (Input.GetKeyDown (KeyCode.Return) ||
			Input.GetKeyDown (KeyCode.KeypadEnter)) {
			buttonPressed = currentButton;
		}

		// Escape counts as Cancel.
		if (Input.GetKeyDown (KeyCode.Escape)) {
			buttonPressed = (int)ButtonId.BUTTONID_CANCEL;
		}
	}

	//Update the gui every frame
	void OnGuiOptionsMenu(){
		Rect buttonArea;

		//Used to determine whether to load END EDITING or not
		bool sendText = false;
		
		//Begin a new menu Area
		GUILayout.BeginArea(new Rect((menuCenterWidth),menuCenterHeight, width, height));
		GUI.skin = defaultGuiSkin;
		
		//Set up graphics options
		GUILayout.Label ("Graphical Options", defaultGuiSkin.customStyles [(int)GuiId.GUIID_LABELMSG]);
		
		GUILayout.BeginHorizontal ();
		GUILayout.Label ("Gamma:");
		// Gamma from 0 to 3; the ambient light is updated after the area closes.
		gGamma = GUILayout.HorizontalSlider (gGamma, 0f, 3f, GUILayout.Width (width / 2));
		GUILayout.EndHorizontal ();
		
		
		//Set up sound options
		GUILayout.Label ("Sound Options", defaultGuiSkin.customStyles [(int)GuiId.GUIID_LABELMSG]);
		
		GUILayout.BeginHorizontal ();
		GUILayout.Label ("Effects Volume:");
		sFXVolume = GUILayout.HorizontalSlider (sFXVolume, 0f, 1f, GUILayout.Width (width / 2));
		GUILayout.EndHorizontal ();
		
		GUILayout.BeginHorizontal ();
		GUILayout.Label ("Music Volume:");
		sMusicVolume = GUILayout.HorizontalSlider (sMusicVolume, 0f, 1f, GUILayout.Width (width / 2));
		// Music volume applies live while dragging; Cancel restores the saved value.
		audio.volume = sMusicVolume;
		GUILayout.EndHorizontal ();
		
		//Set up user options
		GUILayout.Label ("User Options", defaultGuiSkin.customStyles [(int)GuiId.GUIID_LABELMSG]);
		
		GUILayout.BeginHorizontal ();
		GUILayout.Label ("Alias:");

		// On Return, Enter or Escape the field is still drawn, keeping the same control sequence
		// for layout, but its result is dropped. An empty alias falls back to the saved one, and
		// focus moves to Accept after the area ends.
		if (Event.current.isKey) {
						if (Event.current.keyCode == KeyCode.Return || Event.current.keyCode == KeyCode.KeypadEnter || Event.current.keyCode == KeyCode.Escape) {
								GUILayout.TextField (uAlias, 20, GUILayout.Width (width / 2));
								sendText = true;
								if (uAlias.Length == 0)
										uAlias = GlobalScript.userAlias;
						} else {
								uAlias = GUILayout.TextField (uAlias, 20, GUILayout.Width (width / 2));	
						}
				} else {
			
				// Alias is limited to 20 characters.
				uAlias = GUILayout.TextField (uAlias, 20, GUILayout.Width (width / 2));
			
				}
	
		GUILayout.EndHorizontal ();
		
		
		//Set up store and cancel buttons
		GUILayout.BeginHorizontal ();

		// Names the Accept button with its own label so GUI.FocusControl below can find it.
		GUI.SetNextControlName(buttonNames[(int)ButtonId.BUTTONID_ACCEPT]);
		if (GUILayout.Button (buttonNames[(int)ButtonId.BUTTONID_ACCEPT],
							  currentButton == (int)ButtonId.BUTTONID_ACCEPT ? defaultGuiSkin.customStyles[(int)GuiId.GUIID_BUTTONSELECT] :
							 							   					   defaultGuiSkin.customStyles[(int)GuiId.GUIID_BUTTONORMAL])) {
			buttonPressed = (int)ButtonId.BUTTONID_ACCEPT;
		}

		// No world heights are stored for these buttons; only hover is tracked.
		if (Event.current.type == EventType.Repaint) {
			buttonArea = GUILayoutUtility.GetLastRect ();
			
			if (buttonArea.Contains (Event.current.mousePosition)) {
				currMouseOver = (int)ButtonId.BUTTONID_ACCEPT;
			}
		}

		if(GUILayout.Button(buttonNames[(int)ButtonId.BUTTONID_CANCEL],
						    currentButton == (int)ButtonId.BUTTONID_CANCEL ? defaultGuiSkin.customStyles[(int)GuiId.GUIID_BUTTONSELECT] :
															 				  defaultGuiSkin.customStyles[(int)GuiId.GUIID_BUTTONORMAL])){
			buttonPressed = (int)ButtonId.BUTTONID_CANCEL;
		}
		
		if (Event.current.type == EventType.Repaint) {
			buttonArea = GUILayoutUtility.GetLastRect ();
			
			if (buttonArea.Contains (Event.current.mousePosition)) {
				currMouseOver = (int)ButtonId.BUTTONID_CANCEL;
			}
		}

		GUILayout.EndHorizontal ();

		//End current menu area
		GUILayout.EndArea();

		//Move focus from the alias box to the accept button
		if (sendText)
						GUI.FocusControl (buttonNames[(int)ButtonId.BUTTONID_ACCEPT]);

		//Check if gamma has been modified
		if (gGamma != frameInitGGamma) {
				// Re-applies the ambient formula only when the slider differs from the value last
				// applied.
				frameInitGGamma = gGamma;
				
				float baseValue = 0xAF / (float)0xFF;
				float rangeValue = 1 - baseValue;
				float ambientValue = baseValue + rangeValue * frameInitGGamma;
				RenderSettings.ambientLight = new Color (ambientValue, ambientValue, ambientValue, 1);
		}
		
		//Check if fxVolume has changed
		if (sFXVolume != frameInitFXVolume) {
			frameInitFXVolume = sFXVolume;
			// Restarts the frame counter that UpdateOptionsMenu uses to play the sample.
			changedFXVolume = 0;
		}
		
		return;
	}

	//Manage the input before drawing main menu
	void CheckUserActionOptionsMenu(){
		//Check if any button has been pressed 
		if (buttonPressed < 0) {
			return;
		}
		
		AudioSource.PlayClipAtPoint (buttonClickSound, new Vector3 (0, 0, 0), buttonClickSoundVolume * GlobalScript.FXvolume);
		switch (buttonPressed) {
		case (int)ButtonId.BUTTONID_ACCEPT:
			//Save data
			GlobalScript.graphicsGamma = gGamma;
			// An empty alias keeps the saved one; GlobalScript.Save stores all four values.
			GlobalScript.FXvolume = sFXVolume;
			GlobalScript.soundMusicVolume = sMusicVolume;
			GlobalScript.userAlias = uAlias.Length > 0 ? uAlias : GlobalScript.userAlias;
			GlobalScript.Save ();
			break;
		case (int)ButtonId.BUTTONID_CANCEL:
			//Restore audio volume
			audio.volume = GlobalScript.soundMusicVolume;

			//Restore gamma
			float baseValue = 0xAF / (float)0xFF;
			// Effects volume needs no restore because sFXVolume only reaches GlobalScript on
			// Accept. Music volume and lighting were applied live, so they are reset from
			// GlobalScript.
			float rangeValue = 1 - baseValue;
			float ambientValue = baseValue + rangeValue * GlobalScript.graphicsGamma;
			RenderSettings.ambientLight = new Color (ambientValue, ambientValue, ambientValue, 1);
			break;
		}
		//Return to main menu
		ChangeToMenu(MenuId.MENUID_MAIN);
	}

	//Initialize objects and variables on ranking menu start
	void StartRankingMenu(){
		//Set buttons to be displayed
		maxButton = 0;

		//Set buttons to be displayed
		buttonNames = new string[maxButton+1];
		// BUTTONID_RETURN must be 0 to fit this one-element array.
		buttonNames[(int)ButtonId.BUTTONID_RETURN] = "RETURN";
		buttonHeights = new float[maxButton+1];

		//Currently selected button
		currentButton = (int)ButtonId.BUTTONID_RETURN;
		currMouseOver = (int)ButtonId.BUTTONID_RETURN;
		lastMouseOver = (int)ButtonId.BUTTONID_RETURN;
		
		mainMenuTrans.position = new Vector3 (0, 0, 0);
		selectedEffectTrans.position = new Vector3 (0, 1.4f, -20);

		changeButtonSelected = false;
		buttonPressed = -1;

		verticalDisplacement = verticalDisplacements [(int)MenuId.MENUID_RANKING];
		height = areaHeights [(int)MenuId.MENUID_RANKING];

		menuCenterHeight = (Screen.height / 2) + verticalDisplacement - (height / 2);
		menuCenterWidth = (Screen.width / 2) - (width / 2);

		// A new controller each visit; its coroutine fills ranking and sets loaded or connErr,
		// which OnGuiRankingMenu polls on every call.
		rankController = new HSController ();
		StartCoroutine (rankController.GetScores (GlobalScript.hsRecordScore));

		scrollPosition = new Vector2 (0, 0);
	}

	//Manage the input before drawing ranking menu
	void UpdateRankingMenu(){
		//Check if user has pressed button
		if (Input.GetKeyDown (KeyCode.Return) ||
			Input.GetKeyDown (KeyCode.KeypadEnter) ||
						Input.GetKeyDown (KeyCode.Escape)) {
			// Return is the only button, so Enter and Escape both leave.
			buttonPressed = currentButton;
		}
	}

	//Update the gui every frame
	void OnGuiRankingMenu(){
		//Get user score
		int userScore = GlobalScript.hsRecordScore;
		// Read before the load check; it is only used inside branches that require loaded and no
		// connection error.
		Rank ranking = rankController.ranking;
		
		//Initialize variables
		areaCenter = new Vector2(width / 2, height / 2);
		
		//Begin a new menu Area
		GUILayout.BeginArea(new Rect((menuCenterWidth), menuCenterHeight, width, height));
		GUI.skin = defaultGuiSkin;
		
		GUILayout.Label ("TOP SCORES", defaultGuiSkin.customStyles [(int)GuiId.GUIID_LABELMSG]);
		
		//START SCROLLVIEW ------------------------------------

		scrollPosition = GUILayout.BeginScrollView (scrollPosition, GUILayout.Height(height * 0.55f));
		
		//Check whether leaderboard has already loaded
		if (rankController.connErr) {
			// A connection error is shown instead of the list even if loading had finished.
			GUILayout.Label ("Unable to connect with the server", defaultGuiSkin.customStyles[(int)GuiId.GUIID_LABELRANKING]);
			
		} else if (rankController.loaded) {
			//Display top scores
			int counter = 0;
			int number = 1;
			// Rows are numbered from 1 and split into number, name and score at 5, 58 and 25
			// percent of the area width.
			for (; counter<ranking.numTops; counter+=1){
				GUILayout.BeginHorizontal();
				GUILayout.Label (number + ".", defaultGuiSkin.customStyles[(int)GuiId.GUIID_LABELTITLE]
				                 ,GUILayout.Width(width * 0.05f));
				GUILayout.Label (ranking.topNames [counter]
				                 ,GUILayout.Width(width * 0.58f));
				GUILayout.Label (ranking.topScores[counter].ToString()
				                 ,defaultGuiSkin.customStyles[(int)GuiId.GUIID_LABELTITLE]
				                 ,GUILayout.Width(width * 0.25f));

				GUILayout.EndHorizontal();
				number ++;
			}
		} else {
			GUILayout.Label("Loading ranking",defaultGuiSkin.customStyles[(int)GuiId.GUIID_LABELRANKING]);
		}

		GUILayout.EndScrollView ();
		//END SCROLLVIEW ---------------------------------------

		GUILayout.Label ("YOUR BEST SCORE: " + userScore, defaultGuiSkin.customStyles [(int)GuiId.GUIID_LABELMSG]);
		
		// The rank line appears only after a successful load.
		if (!rankController.connErr && rankController.loaded)
			GUILayout.Label ("Rank: " + ranking.userRank, defaultGuiSkin.customStyles [(int)GuiId.GUIID_LABELRANKING]);
		
		// Always drawn in the selected style since it is the only button.
		if (GUILayout.Button(buttonNames[(int)ButtonId.BUTTONID_RETURN],
							 defaultGuiSkin.customStyles[(int)GuiId.GUIID_BUTTONSELECT])) {
			buttonPressed = (int)ButtonId.BUTTONID_RETURN;
		}
		
		//End current menu area
		GUILayout.EndArea();		
	}

	//Manage the input before drawing main menu
	void CheckUserActionRankingMenu(){
		//Check whether any button was pressed in last OnGui
		if (buttonPressed < 0) {
			return;
		}
		
		AudioSource.PlayClipAtPoint (buttonClickSound, new Vector3 (0, 0, 0), buttonClickSoundVolume * GlobalScript.FXvolume);
		ChangeToMenu(MenuId.MENUID_MAIN);
	}

	//Initialize objects and variables on select level menu start
	void StartSelectLvlMenu(){

		//Build level names
		int nTotalLvl = 4;
		// Three levels plus Return: indexes 0 to 2 are levels, 3 is Return, and maxButton points
		// at Return.
		maxButton = nTotalLvl-1;
		buttonNames = new string[nTotalLvl];

		int counter = 0;
		int number = 1;
		// Names indexes 0 to 2 as levels 1 to 3; the last slot is filled with Return below.
		while(counter<maxButton){
			buttonNames[counter] = "L E V E L   " + number;
			counter ++;
			number ++;
		}
		//Return button
		buttonNames [maxButton] = "R E T U R N";

		//Get button heights for hovering
		buttonHeights = new float[nTotalLvl];

		//Currently selected button
		currentButton = (int)ButtonId.BUTTONID_LEVEL1;
		// Starts on the first level, so BUTTONID_LEVEL1 must be a valid index into these arrays.
		currMouseOver = (int)ButtonId.BUTTONID_LEVEL1;
		lastMouseOver = (int)ButtonId.BUTTONID_LEVEL1;
		
		mainMenuTrans.position = new Vector3 (0, 0, 0);
		selectedEffectTrans.position = new Vector3 (0, 3.8f, 5);

		// Makes the first Update play the change sound and move the effect.
		changeButtonSelected = true;
		buttonPressed = -1;

		//Get the maximum allowed level
		maxAllowedLvl = GlobalScript.maxAllowedLvl;

		height = areaHeights [(int)MenuId.MENUID_SELECTLVL];
		verticalDisplacement = verticalDisplacements [(int)MenuId.MENUID_SELECTLVL];

		menuCenterHeight = (Screen.height / 2) + verticalDisplacement - (height / 2);
		menuCenterWidth = (Screen.width / 2) - (width / 2);
	}

	//Manage the input before drawing rmain menu
	void UpdateSelectLvlMenu(){
		//Check whether arrow buttons have been pressed
		if (Input.GetKeyDown (KeyCode.DownArrow)
						&& currentButton < maxButton) {
						
						// Down skips locked levels by jumping straight to Return: with
						// maxAllowedLvl 2, from index 1 the next index 2 is locked, so the
						// selection becomes 3.
						if(currentButton + 1 >= maxAllowedLvl)
							currentButton = maxButton;
						else
							currentButton ++;
						changeButtonSelected = true;
		}
		if (Input.GetKeyDown (KeyCode.UpArrow)
			&& currentButton > 0) {
						
						// Up from Return jumps to the highest unlocked level: with maxAllowedLvl
						// 2, from 3 the previous index 2 is locked, so the selection becomes 1.
						if(currentButton - 1 >= maxAllowedLvl)
							currentButton = maxAllowedLvl-1;
						else
							currentButton --;
						changeButtonSelected = true;
		}
		//Update button selected if mouse hovered another button
		if (!changeButtonSelected && currMouseOver != lastMouseOver) {
			// Only unlocked levels and Return record hover, so the mouse cannot select a locked
			// level.
			lastMouseOver = currMouseOver;
			currentButton = currMouseOver;
			changeButtonSelected = true;
		}

		//Play change button sound and resposition selected effect
		if (changeButtonSelected) {
			
			AudioSource.PlayClipAtPoint (buttonChangeSound, new Vector3 (0, 0, 0), GlobalScript.FXvolume);
			selectedEffectTrans.position = new Vector3 (0, buttonHeights [currentButton], 5);
			changeButtonSelected = false;
		}

		//Check if user has pressed button
		if (Input.GetKeyDown (KeyCode.Return) ||
			Input.GetKeyDown (KeyCode.KeypadEnter)) {
			buttonPressed = currentButton;
		}

		// Escape selects Return.
		if(Input.GetKeyDown(KeyCode.Escape))
						buttonPressed = maxButton;

	}

	//Update the gui every frame
	void OnGuiSelectLvlMenu(){
		//Initialize variables
		areaCenter = new Vector2(width / 2, height / 2);
		
		//Begin a new menu Area
		GUILayout.BeginArea(new Rect((menuCenterWidth), menuCenterHeight, width, height));
		GUI.skin = defaultGuiSkin;

		//Display all available and unavailable buttons
		Rect buttonArea;
		int levelCounter = (int)ButtonId.BUTTONID_LEVEL1;
		// The loop leaves levelCounter equal to maxButton, which the Return button below reuses as
		// its index.
		for(; levelCounter < maxButton; levelCounter ++){
			// Levels at or past maxAllowedLvl are drawn in the hidden style, with their clicks and
			// positions ignored.
			if(levelCounter < maxAllowedLvl)
			{
				if(GUILayout.Button(buttonNames[levelCounter],
								    currentButton == levelCounter ? defaultGuiSkin.customStyles[(int)GuiId.GUIID_BUTTONSELECT] :
								    								defaultGuiSkin.customStyles[(int)GuiId.GUIID_BUTTONORMAL])) {
					buttonPressed = levelCounter;
				}

				if (Event.current.type == EventType.Repaint) {
					buttonArea = GUILayoutUtility.GetLastRect ();
					
					buttonHeights [levelCounter] = ((areaCenter - buttonArea.center).y - verticalDisplacement) / screenHeightFactor;
					
					if (buttonArea.Contains (Event.current.mousePosition)) {
						currMouseOver = levelCounter;
					}
				}
			}
			else
			{
				GUILayout.Button(buttonNames[levelCounter],
								 defaultGuiSkin.customStyles[(int)GuiId.GUIID_BUTTONHIDE]);
			}
		}

		//Return Button
		if(GUILayout.Button(buttonNames[levelCounter],
							currentButton == levelCounter ? defaultGuiSkin.customStyles[(int)GuiId.GUIID_BUTTONSELECT] :
															defaultGuiSkin.customStyles[(int)GuiId.GUIID_BUTTONORMAL],
							GUILayout.Height(verticalDisplacement))){
			buttonPressed = levelCounter;
		}

		// Return's height comes from this menu's scaled offset, and its measured position feeds
		// the effect like the level buttons.
		if (Event.current.type == EventType.Repaint) {
			buttonArea = GUILayoutUtility.GetLastRect ();
			
			buttonHeights [levelCounter] = ((areaCenter - buttonArea.center).y - verticalDisplacement) / screenHeightFactor;
			
			if (buttonArea.Contains (Event.current.mousePosition)) {
				currMouseOver = levelCounter;
			}
		}
		
		//End current menu area
		GUILayout.EndArea();
	}

	//Manage the input before drawing main menu
	void CheckUserActionSelectLvlMenu(){
		//Check whether any button was pressed in last OnGui
		if (buttonPressed < 0) {
			return;
		}
		
		AudioSource.PlayClipAtPoint (buttonClickSound, new Vector3 (0, 0, 0), buttonClickSoundVolume * GlobalScript.FXvolume);

		//Analize button pressed
		if (buttonPressed < maxButton) {
			// Index 0 starts level 1 and loads the scene named level1; each index up to maxButton
			// - 1 maps the same way.
			int nextLvl = buttonPressed+1;
			// Game state is initialised and the current level recorded before the scene loads.
			GlobalScript.game.init(nextLvl);
			GlobalScript.currentLevel = nextLvl;
			Application.LoadLevel ("level" + nextLvl);
		}
		else {
			ChangeToMenu(MenuId.MENUID_MAIN);
		}
	}

	//Initialize objects and variables on credits menu start
	void StartCreditsMenu(){
		maxButton = 0;
		
		buttonNames = new string[maxButton+1];
		buttonNames [(int)ButtonId.BUTTONID_RETURN] = "R E T U R N";
		
		currentButton = (int)ButtonId.BUTTONID_RETURN;
		currMouseOver = (int)ButtonId.BUTTONID_RETURN;
		lastMouseOver = (int)ButtonId.BUTTONID_RETURN;
		
		mainMenuTrans.position = new Vector3 (0, 0, 0);
		selectedEffectTrans.position = new Vector3 (0, 3.8f, -5);
		
		buttonPressed = -1;
		
		height = areaHeights [(int)MenuId.MENUID_CREDITS];
		verticalDisplacement = verticalDisplacements [(int)MenuId.MENUID_CREDITS];
		
		menuCenterHeight = (Screen.height / 2) + verticalDisplacement - (height / 2);
		menuCenterWidth = (Screen.width / 2) - (width / 2);

		// A fresh clone each visit; OnGuiCreditsMenu destroys it when the user leaves.
		currCredits = (GameObject)GameObject.Instantiate (credits);
		currCredits.SetActive (true);
		blockReturn ();
	}
	
	/// <summary>
	/// Input for this menu is checked in OnGuiCreditsMenu instead.
	/// </summary>
	void UpdateCreditsMenu(){
	}
	
	//Update the gui every frame
	void OnGuiCreditsMenu(){

		//Initialize variables
		areaCenter = new Vector2(width / 2, height / 2);
		
		//Begin a new menu Area
		GUILayout.BeginArea(new Rect((menuCenterWidth), menuCenterHeight, width, height));
		GUI.skin = defaultGuiSkin;

		// Runs inside OnGUI after the one-second block. The clone is deactivated at once, and
		// Unity removes it at the end of the frame.
		if (returnEnabled && Input.anyKeyDown) {
						currCredits.SetActive (false);
						Destroy (currCredits);
						buttonPressed = (int)ButtonId.BUTTONID_RETURN;
				}

		//End current menu area
		GUILayout.EndArea();
	}

	//Manage the input before drawing main menu
	void CheckUserActionCreditsMenu(){
		//Check whether any button was pressed in last OnGui
		if (buttonPressed < 0) {
			return;
		}

		AudioSource.PlayClipAtPoint (buttonClickSound, new Vector3 (0, 0, 0), buttonClickSoundVolume * GlobalScript.FXvolume);
		ChangeToMenu(MenuId.MENUID_MAIN);
	}

	//Text that shows random digits before and after its real content
	private class TextBlock {
		/// <summary>
		/// text is the real content and currText what is shown now; currText stays null until the
		/// countdown first reaches randomTime.
		/// </summary>
		private string text;
		private float textTime;
		private float currTime;
		private float postTime;
		private float randomTime;
		private string currText;

		/// <summary>
		/// waitTime is added to the countdown, which shows nothing until it falls to randomTime.
		/// </summary>
		public TextBlock(string text, float randomTime, float textTime, float waitTime, float postTime){
			this.text = text;
			this.textTime = textTime;
			// With randomTime 1 and waitTime 0.5 the countdown starts at 1.5, so nothing is shown
			// for the first half second.
			currTime = randomTime + waitTime;
			this.randomTime = randomTime;
			this.postTime = postTime;
		}

		/// <summary>
		/// The countdown starts at randomTime plus waitTime: nothing while waiting, random digits
		/// until 0, the real text for textTime, random digits for postTime more, then the last value stays.
		/// </summary>
		public void Update(float dt){
			// Continuing with textTime 2 and postTime 1: digits from 1 down to 0, the text from 0
			// to -2, digits again until -3, after which currText keeps the last random string.
			currTime -= dt;
			if (currTime > randomTime)
				return;

			if (currTime > 0)
				currText = getRandomString ();
			else if (currTime > -textTime)
				currText = text;
			else if (currTime > -(textTime + postTime))
				currText = getRandomString ();
		}

		public string getCurrentText(){
			// Null before the first visible phase.
			return currText;
		}

		private string getRandomString(){
			string randomText = string.Empty;
			// Always 50 characters; Random.Range with integer bounds excludes the upper one, so
			// each character is a digit from 0 to 8.
			for (int counter = 0; counter < 50; counter++) {
				randomText += UnityEngine.Random.Range (0, 9).ToString ();
			}
			return randomText;
		}
	}
	
}
