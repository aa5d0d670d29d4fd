/*
 * Holds the player's health, bonus, yingyang flag and two energy levels, and notifies
 * PlayerSpriteScript, the HUD and the level music when they change. Each energy is a 0 to 1
 * fraction that Update drains, so a full bar lasts energyLifeTime seconds, scaled by
 * energyTimeMult. Crossing the alert threshold broadcasts to the HUD and starts or stops one
 * shared alarm sound.
 */
using UnityEngine;
using System.Collections;

public class PlayerStateScript : MonoBehaviour {
	public Transform mainCameraRoot;
	public PlayerSpriteScript playerSpriteScript;
	public LevelManagerScript levelManagerScript;
	public ColorStateScript colorStateScript;
	public GameObject HUD;
	
	public float energyTimeMult = 1f;
	
	public int health;
	public float recoveryTime;
	public float energyLifeTime;
	public float energyLifeTimeAlert;
	[System.NonSerialized]
	public int bonus;
	[System.NonSerialized]
	public bool yingyang;
	[System.NonSerialized]
	public float whiteEnergy;
	[System.NonSerialized]
	public float blackEnergy;
	[System.NonSerialized]
	public bool whiteAlert;
	[System.NonSerialized]
	public bool blackAlert;
	[System.NonSerialized]
	public bool recovering;
	
	void Awake()
	{
		yingyang = false;
		bonus = 1;
		whiteEnergy = 1f;
		blackEnergy = 1f;
		recovering = false;
	}
	
	void Update()
	{
		if(whiteEnergy > 0f)
		{
			whiteEnergy -= (Time.deltaTime/energyLifeTime)*energyTimeMult;
			// whiteEnergy*energyLifeTime is the seconds left; for example, lifetime 20 and alert 5
			// enter the alert below 0.25.
			if(whiteEnergy*energyLifeTime<energyLifeTimeAlert && !whiteAlert)
			{
				whiteAlert = true;
				HUD.BroadcastMessage("EnergyAlertEnter", ColorState.White);
				
				// The alarm starts only if the other colour is not alarming yet, and stops only
				// when neither is.
				if(!blackAlert)
					HUD.audio.Play();
			}
			else if(whiteEnergy*energyLifeTime>energyLifeTimeAlert && whiteAlert)
			{
				whiteAlert = false;
				HUD.BroadcastMessage("EnergyAlertExit", ColorState.White);
				
				if(!blackAlert)
					HUD.audio.Stop();
			}
		}
		else if(whiteEnergy < 0f)
		{	//play death effect
			// Runs once, because energy is then clamped to exactly 0, which neither branch matches
			// afterwards.
			playerSpriteScript.NoEnergy();
			levelManagerScript.audio.mute = true;
			whiteEnergy = 0f;
		}
		
		if(blackEnergy > 0f)
		{
			blackEnergy -= (Time.deltaTime/energyLifeTime)*energyTimeMult;
			if(blackEnergy*energyLifeTime<energyLifeTimeAlert && !blackAlert)
			{
				blackAlert = true;
				HUD.BroadcastMessage("EnergyAlertEnter", ColorState.Black);
				
				if(!whiteAlert)
					HUD.audio.Play();
			}
			else if(blackEnergy*energyLifeTime>energyLifeTimeAlert && blackAlert)
			{
				blackAlert = false;
				HUD.BroadcastMessage("EnergyAlertExit", ColorState.Black);
				
				if(!whiteAlert)
					HUD.audio.Stop();
			}
		}
		else if(blackEnergy < 0f)
		{	//play death effect
			playerSpriteScript.NoEnergy();
			levelManagerScript.audio.mute = true;
			blackEnergy = 0f;
		}
	}
	
	public void AddEnergy(float energy, ColorState color)
	{
		if(color == ColorState.Black)
		{	
			// Refilling from exactly 0 while the other colour is live undoes the no-energy state.
			// Energy is given in seconds of lifetime: 5 with lifetime 20 adds 0.25, capped at 1.
			if(blackEnergy == 0f && whiteEnergy > 0f)
			{
				playerSpriteScript.EnergyAgain();
				levelManagerScript.audio.mute = false;
			}
			
			blackEnergy += energy/energyLifeTime;
			if(blackEnergy > 1f)
				blackEnergy = 1f;
		}
		else
		{
			if(whiteEnergy == 0f && blackEnergy > 0f)
			{
				playerSpriteScript.EnergyAgain();
				levelManagerScript.audio.mute = false;
			}
			
			whiteEnergy += energy/energyLifeTime;
			if(whiteEnergy > 1f)
				whiteEnergy = 1f;
		}
	}
	
	public void Damage()
	{
		// Hits during recoveryTime after a hit are ignored.
		if(!recovering)
		{
			// Health reaching 0 stops the level music.
			if(--health == 0)
				levelManagerScript.audio.Stop();
				
			mainCameraRoot.animation.Play();
			playerSpriteScript.Damage();
			bonus = 1;
			recovering = true;
			Invoke("RecoveringFinished", recoveryTime);
			playerSpriteScript.UpdatePlayer();
			playerSpriteScript.Bonus(1);
		}
	}
	
	void RecoveringFinished()
	{
		recovering = false;
	}
	
	public void BonusPowerUp()
	{
		// Bonus doubles on each pickup (1, 2, 4, …), but only 1, 2 and 4 change the jump
		// particles.
		bonus *= 2;
		playerSpriteScript.UpdatePlayer();
		playerSpriteScript.Bonus(bonus);
		
		BroadcastMessage("ShowText", "x"+bonus);
	}
	
	public IEnumerator YingyangPowerUp()
	{
		yingyang = true;
		playerSpriteScript.UpdatePlayer();
		yield return new WaitForSeconds(7f);
		playerSpriteScript.animation.Play("YingYangFading");
		yield return new WaitForSeconds(1f);
		yingyang = false;
		playerSpriteScript.UpdatePlayer();
	}

	public IEnumerator Die()
	{
		yield return new WaitForSeconds(2f);
		
		LevelManagerScript.RestartLevel();
	}
}
