/*
 * Sets the GUIText font size to 2.5% of the letterboxed viewport's pixel height; a 1080-pixel
 * screen with rect height 0.75 gives 20.25, cut to 20.
 */
using UnityEngine;

public class GUITextPositioningScript : MonoBehaviour {
	
	void Start () {
		guiText.fontSize = (int)(Screen.height * 0.025 * Camera.main.rect.height);
	}
}
