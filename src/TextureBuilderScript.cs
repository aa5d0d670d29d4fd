/*
 * Builds a new width-by-height texture filled with one colour, applied before it is returned.
 */
using UnityEngine;

public static class TextureBuilderScript
{
	public static Texture2D MakeTex( int width, int height, Color color )
	{
		Color[] pix = new Color[width * height];
		
		for(int i = 0; i < pix.Length; i++)
		{
			pix[i] = color;
		}
		
		Texture2D result = new Texture2D(width, height);
		result.SetPixels(pix);
		result.Apply();
		return result;
	}
}
