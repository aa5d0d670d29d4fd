using UnityEngine;

/// <summary>
/// Button indexes of MainMenuScript's menus; each menu numbers its own buttons from 0.
/// </summary>
public enum ButtonId {
	BUTTONID_PLAY = 0, BUTTONID_LEGEND, BUTTONID_OPTIONS, BUTTONID_RANKING, BUTTONID_CREDITS, BUTTONID_QUIT,
	BUTTONID_RETURN = 0, BUTTONID_ACCEPT = 0, BUTTONID_CANCEL = 1, BUTTONID_LEVEL1 = 0
}
