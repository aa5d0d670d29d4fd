/*
 * Shows one colour's energy as a GUITexture bar sized to the screen. Each frame the bar's width
 * follows the player's white or black energy. Between matching alert enter and exit calls, the
 * four border textures pulse.
 */
using UnityEngine;

public class EnergyBarHUDScript : MonoBehaviour
{
	public GUITexture energyBar;
	public PlayerStateScript playerStateScript;
	public GUITexture[] borders;
	public ColorState colorState;

	private float initialWidth;
	private float energy;
	private bool alert;

	void Start ()
	{
		//Sets energyBar size based on the screensize
		Rect rect = energyBar.pixelInset;
		// The stored inset values are fractions of the camera's pixel height, so on a 1080-pixel
		// view an x of 0.02 becomes 21.6 pixels.
		rect.x *= Screen.height * Camera.main.rect.height;
		// The stored width acts as a right margin, so the bar stretches from the left inset to
		// that margin.
		rect.width = Screen.width - rect.x - ((Screen.height * Camera.main.rect.height) * rect.width);
		rect.height *= Screen.height * Camera.main.rect.height;
		rect.y *= Screen.height * Camera.main.rect.height;
		energyBar.pixelInset = rect;	
		initialWidth = energyBar.pixelInset.width;
	}
	
	void Update ()
	{
		//Sets energyBar size based on energy
		energy = (colorState == ColorState.White) ? playerStateScript.whiteEnergy : playerStateScript.blackEnergy;
		Rect rect = energyBar.pixelInset;
		// Energy 0.5 gives half the starting width.
		rect.width = initialWidth * energy;
		energyBar.pixelInset = rect;
	
		//If energy's less than 20% border is flashing
		if(alert)
		{
			for(int i = 0; i < 4; i++)
			{
				// The value swings between 0.5 and 1, so the borders pulse between grey and black.
				float alpha = (Mathf.Sin(Time.time * 8) + 1) / 4 + 0.5f;
				borders[i].color = Color.Lerp(Color.white, Color.black, alpha);
			}
		}
	}
	
	void EnergyAlertEnter(ColorState alertColorState)
	{
		//Launches border flashing
		if(colorState == alertColorState)
			alert = true;
	}
	
	void EnergyAlertExit(ColorState alertColorState)
	{
		//Stops border flashing and sets border color
		if(colorState == alertColorState)
		{
			alert = false;
			for(int i = 0; i < 4; i++)
			{
				// The resting border colour is the opposite of the bar's colour.
				borders[i].color = (colorState == ColorState.White) ? Color.black : Color.white;
			}
		}
	}
}
