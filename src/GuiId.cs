using UnityEngine;

/// <summary>
/// Indexes into GUISkin.customStyles, in the order PauseMenuScript and EndLevelMenuScript use.
/// </summary>
public enum GuiId {
	GUIID_BUTTONORMAL = 0, GUIID_BUTTONSELECT, GUIID_LABELMSG, GUIID_BUTTONHIDE, GUIID_LABELTITLE, GUIID_LABELRANKING
}
