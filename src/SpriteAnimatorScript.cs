/*
 * Plays a sprite-sheet animation by moving the material's texture offset and scale each frame,
 * using spriteAnimations[currentAnimation].
 */
using UnityEngine;

public class SpriteAnimatorScript : MonoBehaviour {
	[System.Serializable]
	public class SpriteAnimation
	{
		public int columnSize, rowSize, colFrameStart, rowFrameStart, totalFrames, framesPerSecond;
	}
	
	public SpriteAnimation[] spriteAnimations;
	public int currentAnimation;

	private void aniSprite(
		int columnSize, 
		int rowSize, 
		int colFrameStart, 
		int rowFrameStart, 
		int totalFrames,
		int framesPerSecond
	){
		int index = (int)(Time.time * framesPerSecond);
		// The frame index loops with game time.
		index = index % totalFrames;
	
		var size = new Vector2(1.0f / columnSize, 1.0f / rowSize);
		var uIndex = index % columnSize;
		var vIndex = index / columnSize;
	
		// Frames run left to right, then downward from the top; with 4 columns, frame 5 is column
		// 1, one row below the start row.
		var offset = new Vector2((uIndex + colFrameStart) * size.x, 1.0f - (vIndex + rowFrameStart + 1) * size.y);
	
		renderer.material.mainTextureOffset = offset;
		renderer.material.mainTextureScale = size;
	}
	
	void Update()
	{
		aniSprite(
			spriteAnimations[currentAnimation].columnSize,
			spriteAnimations[currentAnimation].rowSize,
			spriteAnimations[currentAnimation].colFrameStart,
			spriteAnimations[currentAnimation].rowFrameStart,
			spriteAnimations[currentAnimation].totalFrames,
			spriteAnimations[currentAnimation].framesPerSecond
		);
	}
}
