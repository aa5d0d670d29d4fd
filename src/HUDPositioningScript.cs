/*
 * Turns a HUD texture's inset from fractions of the camera's pixel height into pixels once,
 * anchored left, right or to both edges.
 */
using UnityEngine;

public class HUDPositioningScript : MonoBehaviour 
{
	public GUITexture texture;
	public Positioning positioning;
	
	void Start ()
	{
		//sets HUD texture size and position based on the screensize
		Rect rect = texture.pixelInset;
		switch(positioning)
		{
			case Positioning.Right:
				// With a 1080-pixel view, x 0.1 puts the left edge 108 pixels from the right edge.
				rect.x = Screen.width - (Screen.height * rect.x * Camera.main.rect.height);
				rect.width *= Screen.height * Camera.main.rect.height;
				break;
			case Positioning.Left:
				rect.x *= Screen.height * Camera.main.rect.height;
				rect.width *= Screen.height * Camera.main.rect.height;
				break;
			case Positioning.Both:
				rect.x *= Screen.height * Camera.main.rect.height;
				// The stored width is a right margin here.
				rect.width = Screen.width - (Screen.height * Camera.main.rect.height) * rect.width - rect.x;
				break;
		}
		rect.y *= Screen.height * Camera.main.rect.height;
		rect.height *= Screen.height * Camera.main.rect.height;
		texture.pixelInset = rect;
		// The layout is fixed, so per-frame calls stop.
		enabled = false;
	}
	
	public enum Positioning
	{
		Right, Left, Both
	}
}
