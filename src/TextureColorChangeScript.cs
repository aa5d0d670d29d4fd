/*
 * Cycles a shared material's color through the colors array, blending each pair over
 * transitionTime seconds; it falls back to white and one second when these are unset.
 */
using UnityEngine;

public class TextureColorChangeScript : MonoBehaviour {
	public Color[] colors;
	public float transitionTime;
	private int currentColor;
	private int nextColor;
	private Renderer textureRenderer;
	private float lastLerp;
	
	// Use this for initialization
	void Start () {
		if(colors.Length>0){
			currentColor = 0;
			nextColor = (colors.Length > 1) ? 1:0;
			}
		else{
			currentColor = 0;
			nextColor = 0;
			colors = new Color[1];
			colors[0] = Color.white;
			}
		
		if(transitionTime <= 0.0f){
			transitionTime = 1.0f;
			}
		lastLerp = 0.0f;
		textureRenderer = renderer;
		}
	
	// Update is called once per frame
	void Update () {
		float lerp = (Time.time%transitionTime)/transitionTime;
		
		// lerp drops back toward 0 when a period ends; for example, with 2 seconds and three
		// colors, time 1.9 gives 0.95 and time 2.05 gives 0.025, which advances the pair to colors
		// 1 and 2.
		if(lerp < lastLerp){
			currentColor = nextColor;
			nextColor = (currentColor + 1) % colors.Length;
			}
			
		textureRenderer.sharedMaterial.color = Color.Lerp(colors[currentColor],colors[nextColor],lerp);
		lastLerp = lerp;
		}
}
