/*
 * Drives the player's visuals and sounds from PlayerStateScript. UpdatePlayer chooses ring, core
 * and light materials and particle objects from the yingyang flag and bonus level. Jump and Bonus
 * handle the jump particles and bounce sounds. Damage, NoEnergy and EnergyAgain play core
 * animations and clips. PlayerStateScript calls these after changing its own fields, so they read
 * its state rather than take arguments.
 */
using UnityEngine;

public class PlayerSpriteScript : MonoBehaviour {
	public PlayerStateScript playerStateScript;
	
	public GameObject core;
	public GameObject coreEnergy;
	public GameObject coreLight;
	public GameObject jumpPE;
	public GameObject yingYangPE;
	public GameObject bonusPE;
	public GameObject trail;
	
	public Material bRingMat;
	public Material wRingMat;
	public Material bwRingMat;
	public Material superRingMat;
	public Material yingYangMat;
	public Material bonusMat;
	public Material superCoreMat;
	public Material wCoreLightMat;
	public Material bCoreLightMat;
	
	public AudioClip bounce1Clip;
	public AudioClip bounce2Clip;
	public AudioClip bounce3Clip;
	public AudioClip bounce4Clip;
	public AudioClip damagedClip;
	public AudioClip killedClip;
	public AudioClip noEnergyClip;
	
	public float bounceVolume = 1.0f;
	
	public bool yingyang;
	
	/// <summary>
	/// Set once the x4 particle burst has played; cleared only on returning to bonus 1 without
	/// yingyang.
	/// </summary>
	private bool bonusx4;
	
	public void UpdatePlayer()
	{
		int newBonus = playerStateScript.bonus;
		
		// While the fade animation runs, the old yingyang value is kept so the look does not
		// switch early.
		if(!animation.IsPlaying("YingYangFading"))
			yingyang = playerStateScript.yingyang;
		
		// Four cases (plain, yingyang only, bonus only, both); a bonus below 1 matches none and
		// changes nothing.
		if(!yingyang && newBonus == 1)
		{	
			core.SetActive(false);
			yingYangPE.SetActive(false);
			bonusPE.SetActive(false);
			bonusx4 = false;
			
			if(playerStateScript.colorStateScript.colorState == ColorState.White)
			{
				renderer.sharedMaterial = wRingMat;
				coreLight.renderer.material = wCoreLightMat;
			}
			else
			{
				renderer.sharedMaterial = bRingMat;
				coreLight.renderer.material = bCoreLightMat;
			}
		}
		else if(yingyang && newBonus == 1)
		{	
			renderer.sharedMaterial = bwRingMat;
			
			core.SetActive(true);
			core.renderer.material = yingYangMat;
			bonusPE.SetActive(false);
			
			if(!animation.IsPlaying("YingYangFading"))
				yingYangPE.SetActive(true);
		}
		else if(!yingyang && playerStateScript.bonus > 1)
		{	
			core.SetActive(true);
			core.renderer.material = bonusMat;
			yingYangPE.SetActive(false);
			bonusPE.SetActive(true);
			
			if(newBonus == 4 && !bonusx4)
			{
				bonusPE.particleSystem.Play();
				bonusx4 = true;
			}
			
			if(playerStateScript.colorStateScript.colorState == ColorState.White)
			{
				renderer.sharedMaterial = wRingMat;
				coreLight.renderer.material = wCoreLightMat;
			}
			else
			{
				renderer.sharedMaterial = bRingMat;
				coreLight.renderer.material = bCoreLightMat;
			}
		}
		else if(yingyang && newBonus > 1)
		{
			renderer.sharedMaterial = superRingMat;
			core.SetActive(true);
			core.renderer.material = superCoreMat;
			bonusPE.SetActive(true);
			
			if(!animation.IsPlaying("YingYangFading"))
				yingYangPE.SetActive(true);
			
			if(playerStateScript.bonus == 4 && !bonusx4)
			{
				bonusPE.particleSystem.Play();
				bonusx4 = true;
			}
		}
	}
	
	public void Jump(int currJump)
	{
		jumpPE.particleSystem.Play();
	
		// A currJump outside 1 to 4 plays the particles with no sound.
		switch(currJump)
		{
		case 1:
			AudioSource.PlayClipAtPoint(bounce1Clip, Vector3.zero, bounceVolume*GlobalScript.FXvolume);
			break;
		case 2:
			AudioSource.PlayClipAtPoint(bounce2Clip, Vector3.zero, bounceVolume*GlobalScript.FXvolume);
			break;
		case 3:
			AudioSource.PlayClipAtPoint(bounce3Clip, Vector3.zero, bounceVolume*GlobalScript.FXvolume);
			break;
		case 4:
			AudioSource.PlayClipAtPoint(bounce4Clip, Vector3.zero, bounceVolume*GlobalScript.FXvolume);
			break;
		}
	}
	
	public void Bonus(int bonus)
	{
		// Only bonus 1, 2 and 4 resize the jump particles; other values keep the previous size.
		switch(bonus)
		{
		case 1:
			jumpPE.particleSystem.startSize = 0.4f;
			break;
		case 2:
			jumpPE.particleSystem.startSize = 0.9f;
			break;
		case 4:
			jumpPE.particleSystem.startSize = 1.2f;
			break;
		default:
			break;
		}
	}
	
	public void Damage()
	{
		// Effects play only while both energies are above zero. PlayerStateScript decrements
		// health first, so health 1 means hit but alive, and any other value plays the death
		// effect.
		if(playerStateScript.whiteEnergy > 0f && playerStateScript.blackEnergy > 0f)
		{
			if(playerStateScript.health == 1)
			{
				coreEnergy.animation.Play("PlayerDamagedCoreEffect");
				animation.Play("PlayerDamagedBlinkEffect");
				trail.SetActive(false);
				AudioSource.PlayClipAtPoint(damagedClip, Vector3.zero, GlobalScript.FXvolume);
			}
			else
			{
				coreEnergy.animation.Play("PlayerDeadEffect");
				AudioSource.PlayClipAtPoint(killedClip, Vector3.zero, GlobalScript.FXvolume);
			}
		}
	}
	
	public void NoEnergy()
	{	
		// Runs while the spent energy is still negative, before it is clamped to 0. If the other
		// energy is already 0, the death effect has played and is not repeated.
		if(playerStateScript.whiteEnergy != 0f && playerStateScript.blackEnergy != 0f)
		{
			coreEnergy.animation.Play("PlayerDeadEffect");
			AudioSource.PlayClipAtPoint(noEnergyClip, Vector3.zero, GlobalScript.FXvolume);
			trail.SetActive(false);
		}
	}
	
	public void EnergyAgain()
	{
		// Health 2 restores the full core and trail; otherwise the damaged core is shown.
		if(playerStateScript.health == 2)
		{
			coreEnergy.animation.Play("PlayerFullEffect");
			trail.SetActive(true);
		}
		else
		{
			coreEnergy.animation.Play("PlayerDamagedEffect");
		}
	}
}
