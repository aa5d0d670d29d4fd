/*
 * Tests of in-level gameplay on the first level, plus one run of level two and one of the main
 * menu scene. They move the ball with Play.Put, let time pass with Play.Do waits, Play.Until and
 * Engine.Frame, and then assert on the player's state, on GlobalScript.score and on scene objects
 * found by name. Several tests check sounds and particle names in the output of Play.Do or
 * Program.Show. A few change shared settings, such as Screen.width or a volume's multiplier, which
 * the test sets itself.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class LevelTests
{
	[Fact]
	public void TheBallRunsBouncesJumpsUpToFourTimesSwappingColourAndTheCameraFollows()
	{
		Play.StartLevel();
		Play.Until(() => LevelManagerScript.started);
		ColorStateScript color = Play.Ball.GetComponent<ColorStateScript>();
		// The ball starts black with currJumps at 1. The next assertion expects currJumps to end
		// at 4 and the ball white after four presses.
		Assert.Equal((ColorState.Black, 1), (color.colorState, Play.Move.currJumps));
		Play.Do("Jump", "Jump", "Jump", "Jump");
		Assert.Equal((ColorState.White, 4), (color.colorState, Play.Move.currJumps));
		CameraMoveScript cam = Play.Find("Main Camera").GetComponent<CameraMoveScript>();
		// The camera keeps its starting offset, so its x equals initialX plus the ball's x, to 3
		// decimals.
		Assert.Equal(cam.initialX + Play.Ball.transform.position.x, cam.transform.position.x, 3);
		Assert.True(Play.Ball.transform.position.x > 3);
	}

	[Fact]
	public void FallingBelowMinusFiveRestartsTheLevel()
	{
		Play.StartLevel();
		// y −5.5 is below −5, so one frame later the level restarts and the ball is back near x 0.
		Play.Put(10, -5.5f);
		Play.Do("wait 0.1");
		Assert.Equal(1, GlobalScript.game.levelRestarts);
		Assert.True(Play.Ball.transform.position.x < 1);
	}

	[Fact]
	public void EnergyDrainsToTheAlertAndAnEmptyEnergyKillsAtTheNextBounce()
	{
		Play.StartLevel();
		PlayerStateScript state = Play.State;
		// Shortens the energy to last 2 s, with the alert at 1 s, so the test finishes quickly.
		state.energyLifeTime = 2;
		state.energyLifeTimeAlert = 1;
		Play.Until(() => state.whiteAlert);
		Assert.True(Play.Find("HUD").audio.isPlaying);
		EnergyBarHUDScript bar = Play.Find("WhiteBar").GetComponent<EnergyBarHUDScript>();
		Color before = bar.borders[0].color;
		Engine.Frame();
		// One frame later the border's red channel has changed, so the border is flashing during
		// the alert.
		Assert.NotEqual(before.r, bar.borders[0].color.r);
		Assert.True(bar.energyBar.pixelInset.width < Screen.width / 2f);
		Play.Until(() => state.whiteEnergy == 0);
		// Empty energy leaves health at 2; the restart comes only at the next bounce.
		Assert.Equal(2, state.health);
		Play.Until(() => GlobalScript.game.levelRestarts == 1);
	}

	[Fact]
	public void AnEnergyDisableVolumeChangesTheDrainWhileTheBallIsInIt()
	{
		Play.StartLevel();
		Play.Put(72, 3);
		// The volume at x 72 sets the multiplier to 0, so white energy stays unchanged over 0.3 s.
		Assert.Equal(0, Play.State.energyTimeMult);
		float white = Play.State.whiteEnergy;
		Play.Do("wait 0.3");
		Assert.Equal(white, Play.State.whiteEnergy);
		// A cloned volume at x 76 with multiplier 0.5 gives 0.5 inside it and 1 again after
		// leaving it at x 80.
		GameObject overlapping = (GameObject)UnityEngine.Object.Instantiate(Play.Find("EnergyDisableVolume"), new Vector3(76, 0, 0), Quaternion.identity);
		overlapping.GetComponent<EnergyDisableVolumeScript>().timeMultiplier = 0.5f;
		Play.Put(74, 3);
		Play.Put(76.5f, 3);
		Assert.Equal(0.5f, Play.State.energyTimeMult);
		Play.Put(80, 3);
		Assert.Equal(1, Play.State.energyTimeMult);
	}

	[Fact]
	public void APointOfTheBallsColourScoresTimesTheBonusWithTheEffectAndTheOtherColourHurts()
	{
		Play.StartLevel();
		Play.Put(34, 3);
		PlayerStateScript state = Play.State;
		// Passing x 34 has already doubled the bonus, so the 10-point pickup scores 10 × 2 = 20.
		Assert.Equal(2, state.bonus);
		state.whiteEnergy = 0.5f;
		GameObject point = Play.PointOf(ColorState.White);
		Play.Put(point.transform.position.x, point.transform.position.y);
		Assert.Equal(20, GlobalScript.score);
		// Energy rises by 4/40, from 0.5 to 0.6, to 2 decimals.
		Assert.Equal(0.5f + 4 / 40f, state.whiteEnergy, 2);
		Assert.True(point == null);
		EnergyPickUpEffectScript effect = Play.Find("PickUpEffect(Clone)").GetComponent<EnergyPickUpEffectScript>();
		Assert.Equal((Play.Ball.transform, ColorState.White), (effect.player, effect.colorState));
		Assert.Contains("SCORE 20", Engine.Texts());
		GameObject other = Play.PointOf(ColorState.Black);
		Play.Put(other.transform.position.x, other.transform.position.y);
		// The other colour costs one health, from 2 to 1, resets the bonus to 1 and leaves the
		// score at 20.
		Assert.Equal((1, 1, 20), (state.health, state.bonus, GlobalScript.score));
	}

	[Fact]
	public void ABarrierOfTheBallsColourScoresAndOneOfTheOtherHurtsWhileRecoveringIgnoresHits()
	{
		Play.StartLevel();
		Play.Put(37.5f, 3);
		Assert.Equal((20, 2), (GlobalScript.score, Play.State.health));
		Play.Do("menu Player Toggle Color");
		Play.Put(30, 3);
		Play.Put(37.5f, 3);
		// After toggling, the same barrier hurts, taking health to 1, and adds nothing to the
		// score.
		Assert.Equal((20, 1), (GlobalScript.score, Play.State.health));
		Play.Put(30, 3);
		Play.Put(37.5f, 3);
		// The third pass comes while the ball is still recovering, so health stays at 1.
		Assert.Equal(1, Play.State.health);
	}

	[Fact]
	public void CollectingAWholeGreatGroupGivesItsBonusOnce()
	{
		Play.StartLevel();
		Play.Do("menu Player Toggle Color");
		Play.Put(47, 3.3f);
		Play.Put(47, 3.3f);
		// Four points at 10 each plus the group's 100 makes 140; the second pass adds nothing, so
		// the bonus is given once.
		Assert.Equal(4 * 10 + 100, GlobalScript.score);
		Assert.Equal("GREAT!", Play.Ball.GetComponentsInChildren<TextMesh>()[0].text);
	}

	[Fact]
	public void BonusDoublesTheMultiplierAndShowsIt()
	{
		Play.StartLevel();
		Play.Put(34, 3);
		Assert.Equal("x2", Play.Ball.GetComponentsInChildren<TextMesh>()[0].text);
		string seen = Play.Do("wait 1.1");
		Play.Put(44, 3);
		// A second bonus at x 44, 1.1 s later, doubles the multiplier again from 2 to 4.
		Assert.Equal(4, Play.State.bonus);
		GameObject bonusPE = Play.Find("BonusPE");
		Assert.True(bonusPE.particleSystem.particleCount > 0);
		Assert.Contains("bonusx4", Program.Show());
		Assert.Contains("x4", Engine.Texts());
		GameObject other = Play.PointOf(Play.Ball.GetComponent<ColorStateScript>().colorState == ColorState.White ? ColorState.Black : ColorState.White);
		Play.Put(other.transform.position.x, other.transform.position.y);
		// Hitting the other colour resets the bonus to 1 and deactivates the BonusPE particles.
		Assert.Equal((1, false), (Play.State.bonus, bonusPE.activeSelf));
	}

	[Fact]
	public void YingYangTakesAnyColourForEightSecondsAndBreaksMeteors()
	{
		Play.StartLevel();
		Play.Put(82, 3);
		float start = Time.time;
		PlayerStateScript state = Play.State;
		Assert.True(state.yingyang);
		GameObject other = Play.PointOf(state.colorStateScript.colorState == ColorState.White ? ColorState.Black : ColorState.White);
		Play.Put(other.transform.position.x, other.transform.position.y);
		// Under yingyang the other colour scores 10 and does not hurt.
		Assert.Equal((10, 2), (GlobalScript.score, state.health));
		Play.Put(110, 6);
		Engine.Frame();
		Assert.Null(Play.Find("Meteor2"));
		Assert.Equal(2, state.health);
		Play.Until(() => !state.yingyang);
		// Yingyang lasts 8 s, checked to one decimal.
		Assert.Equal(8f, Time.time - start, 1);
	}

	[Fact]
	public void InLevelTwoOnlyAJumpTakesTheYingYangAndTheShorterEnergyReachesTheAlert()
	{
		string prefs = Path.GetTempFileName();
		File.WriteAllLines(prefs, new[] { "maxlvl\ti\t2", "useralias\ts\tAna" });
		Play.Start(prefsFile: prefs);
		Play.Do("click S T A R T", "click L E V E L   2", "wait 16");
		// Left alone for 16 s in level two, the ball ends with health 0.
		Assert.Equal(0, Play.State.health);
		Play.Start(prefsFile: prefs);
		// A jump at 13 s takes the yingyang; the output then shows its sound and the energy alert,
		// and 6 s later the end menu appears.
		string seen = Play.Do("click S T A R T", "click L E V E L   2", "wait 13", "Jump", "wait 16");
		Assert.Contains("yingyang", seen);
		Assert.Contains("ENERGY ALERT", Program.Show());
		Play.Do("wait 6");
		Assert.Contains(GUI.controls, c => c.text == "NEXT LEVEL");
	}

	[Fact]
	public void AMeteorFallsWhenTheBallPassesItsActivatorHurtsTheBallAndHitsTheGround()
	{
		Play.StartLevel();
		GameObject meteor = Play.Find("Meteor");
		Vector3 start = meteor.transform.position;
		// The meteor starts at (95 + 1.5, 1.5 + 2.25, 0) = (96.5, 3.75, 0).
		Assert.Equal(new Vector3(95 + 2 * 0.75f, 1.5f + 3 * 0.75f, 0), start);
		Play.Put(93, 1.5f);
		Play.Do("wait 0.2");
		Assert.True(meteor.transform.position.y < start.y);
		Play.Put(meteor.transform.position.x, meteor.transform.position.y);
		Assert.Equal(1, Play.State.health);
		Play.Put(60, 3);
		// Waits until the meteor's crater renderer is enabled, which shows the impact happened.
		Play.Until(() => meteor.GetComponentsInChildren<Renderer>().Any(r => r.sharedMaterial.name == "crater" && r.enabled));
		Assert.Contains("impact", Program.Show());
	}

	[Fact]
	public void ABouncerTurnsTheFallUpwardAndAPropellerPushesAlongItsUp()
	{
		Play.StartLevel();
		Play.Move.moveDirection = new Vector3(6, -3, 0);
		Play.Put(140, 1.2f);
		// The bouncer sets the vertical speed to 12, then one frame of gravity is subtracted.
		Assert.Equal(12 - GlobalScript.gravity * Engine.frameTime, Play.Move.moveDirection.y, 3);
		Assert.Equal(4, Play.Move.currJumps);
		Play.Move.moveDirection = new Vector3(6, 0, 0);
		Play.Put(155, 3);
		// The propeller adds 4 × cos 60° = 2, so the x speed goes from 6 to 8.
		Assert.Equal(6 + 4 * Mathf.Cos(60 * Mathf.Deg2Rad), Play.Move.moveDirection.x, 3);
		Assert.Equal(3, Play.Move.currJumps);
	}

	[Fact]
	public void SporesTrianglesAndTheRunningCloneMoveAndASporeHurts()
	{
		Play.StartLevel();
		Transform spore = Play.Find("Spore").transform, triangle = Play.Find("TriangleParent").transform, clone = Play.Find("PlayerClone").transform;
		float sporeX = spore.position.x, triangleX = triangle.position.x, cloneX = clone.position.x;
		ColorState cloneColor = clone.GetComponent<ColorStateScript>().colorState;
		Play.Do("wait 1");
		// Within 1 s the spore moves left, the triangle more than 4 units and the clone more than
		// 5.
		Assert.True(spore.position.x < sporeX && triangle.position.x < triangleX - 4 && clone.position.x < cloneX - 5);
		Assert.NotEqual(cloneColor, clone.GetComponent<ColorStateScript>().colorState);
		Play.Put(spore.position.x, spore.position.y);
		Assert.Equal(1, Play.State.health);
	}

	[Fact]
	public void DroppedSporesSwingByTheirOwnAmplitude()
	{
		Play.StartLevel();
		Play.Until(() => Play.Find("RandomSpore(Clone)") != null);
		Transform spore = Play.Find("RandomSpore(Clone)").transform;
		float widest = 0;
		// Tracks the widest |x| over 100 frames; the swing must peak between 0.45 and 0.51.
		for (int i = 0; i < 100; i++) { Engine.Frame(); widest = Math.Max(widest, Math.Abs(spore.position.x)); }
		Assert.InRange(widest, 0.45f, 0.51f);
	}

	[Fact]
	public void TheMenuSceneryMovesLoopsAndCycles()
	{
		Screen.width = 1440;
		// The finally block restores the width to 1920 even if Start throws, so later tests see
		// the default screen.
		try { Play.Start(); }
		finally { Screen.width = 1920; }
		// With width 1440, the camera rect height is 1440 / 1920 = 0.75.
		Assert.Equal(0.75f, Play.Find("Main Camera").camera.rect.height, 3);
		Transform lightning = Play.Find("SelectedLightning").transform, background = Play.Find("Background").transform, scroll = Play.Find("CreditsScroll").transform;
		Material title = Play.Find("MainMenu").renderer.sharedMaterial, back = background.gameObject.renderer.sharedMaterial;
		float x = background.position.x, scrollX = scroll.position.x;
		Color backColor = back.color;
		Play.Do("wait 0.5");
		Assert.True(background.position.x < x && scroll.position.x < scrollX);
		Assert.NotEqual(backColor.g, back.color.g);
		Assert.InRange(title.color.a, 0f, 0.8f);
		Assert.InRange(lightning.localScale.x, 0.6f, 1f);
		Assert.NotEqual(0f, lightning.gameObject.renderer.material.GetFloat("_StartSeed"));
		Assert.Equal(0.25f, lightning.gameObject.renderer.material.mainTextureScale.x);
		Play.Do("wait 12");
		Assert.True(scroll.position.x > 0.5f);
	}

	[Fact]
	public void TheLevelSceneryAnimatesSoundsOnSightAndDestroysWhatLeftTheView()
	{
		Play.StartLevel();
		Material ground = Play.Find("Ground").renderer.sharedMaterial;
		Transform ray = Play.Find("Ray1").transform, backdrop = Play.Find("Backdrop").transform;
		Vector2 offset = ground.mainTextureOffset;
		float backdropX = backdrop.position.x;
		Assert.Equal(0.15f, Play.Find("Lightning").renderer.sharedMaterial.mainTextureScale.x, 3);
		Assert.Equal(27, Play.Find("LevelName").guiText.fontSize);
		// The border inset scales with the 1080-pixel screen height, giving x 313.2 and width
		// 10.8.
		Assert.Equal((0.29f * 1080, 0.01f * 1080), (Play.Find("Border1").guiTexture.pixelInset.x, Play.Find("Border1").guiTexture.pixelInset.width));
		GameObject firstPoint = Play.PointOf(ColorState.Black);
		Play.Do("wait 1");
		Assert.NotEqual(offset.x, ground.mainTextureOffset.x);
		Assert.True(backdrop.position.x > backdropX);
		Assert.NotEqual(Quaternion.identity.z, ray.rotation.z);
		Assert.True(Play.Find("PathTrails").transform.childCount > 1);
		Assert.Equal(122, Play.Find("PathPreview").GetComponent<PathPoints>().points3.Length);
		Play.Put(160, 3);
		Assert.Contains("thunder", Program.Show());
		Play.Put(Play.Find("Spore").transform.position.x - 5, 3);
		Assert.Matches("spore(pulse|attack)", Play.Do("wait 0.1"));
		Play.Do("wait 1.1");
		// The first black point is destroyed once it has left the view behind the ball.
		Assert.True(firstPoint == null);
	}
}
