/*
 * Menu tool that scales the sprite's x and y to its texture pixels times 62/1920.
 */
using UnityEngine;

public class SpriteResizerScript : MonoBehaviour {
	public int textureWidth;
	public int textureHeight;
	
	[ContextMenu("AutoSize")]
	void AutoSize()
	{	
		Vector3 newScale = transform.localScale;
		newScale.x = textureWidth*62f/1920;
		newScale.y = textureHeight*62f/1920;
		
		transform.localScale = newScale;
	}
}
