/*
 * End-to-end tests of the game's menus and level flow. Every test starts the game through
 * Play.Start, or through Play.StartLevel to go straight into a level, and two of them do so inside
 * Play.WithServer. The tests then drive play with Play.Do commands, such as key names, "click",
 * "menu", "type" and "wait", or move the ball with Play.Put. Results are checked on shared globals
 * such as GlobalScript, Time, Engine.loadedLevel and GUI.controls, on the text Play.Shown returns,
 * and on the saved prefs file.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class FlowTests
{
	/// <summary>
	/// Moves the ball to x 188 and keeps playing until the end menu offers "GO TO MENU", or
	/// "CHANGE" when the alias prompt comes first. The tests that call this expect the goal there
	/// in levels one and three.
	/// </summary>
	static void ToTheGoal()
	{
		Play.Put(188, 3);
		Play.Until(() => GUI.controls.Any(c => c.text == "GO TO MENU" || c.text == "CHANGE"));
	}

	[Fact]
	public void EscapePausesAndThePauseMenuResumesAndRestartsFromTheLevelsStartScore()
	{
		Play.Start();
		GlobalScript.score = 50;
		// Enters the first level from the main menu; the goal test below sees level2 as the next
		// level after this sequence.
		Play.Do("DownArrow", "Return", "Return");
		// Collecting a white point raises the score from 50 to 60, so the restart later has to
		// roll it back.
		Play.Put(Play.PointOf(ColorState.White).transform.position.x, 3.3f);
		Assert.Equal(60, GlobalScript.score);
		Assert.Contains("Button \"RESUME GAME\" [buttonselect]", Play.Do("Escape"));
		float x = Play.Ball.transform.position.x;
		Play.Do("wait 1");
		// While paused, time scale is 0, audio is paused, and the ball has not moved after a
		// second of frames.
		Assert.Equal((0f, true, x), (Time.timeScale, AudioListener.pause, Play.Ball.transform.position.x));
		Play.Do("Return");
		Assert.Equal(1f, Time.timeScale);
		Assert.DoesNotContain(GUI.controls, c => c.text == "RESUME GAME");
		Play.Do("Escape", "DownArrow", "Return");
		// Restarting from the pause menu returns the score to 50, the value held when the level
		// began, and counts one restart.
		Assert.Equal((50, 1), (GlobalScript.score, GlobalScript.game.levelRestarts));
		Assert.Equal(1f, Time.timeScale);
		// The Reset button also restarts and unpauses, bringing the restart count to 2.
		Play.Do("Escape", "Reset");
		Assert.Equal((2, 1f, false), (GlobalScript.game.levelRestarts, Time.timeScale, AudioListener.pause));
	}

	[Fact]
	public void ExitingALevelFromThePauseMenuPostsTheGameRecordFromTheMainMenu()
	{
		Play.WithServer(port =>
		{
			Play.Start(serverPort: port);
			// Waits for the server to hand out a user id before playing, so that the record posted
			// on exit can be read back.
			Play.Until(() => GlobalScript.userId > 0);
			Play.Do("DownArrow", "Return", "Return");
			GlobalScript.score = 70;
			Play.Do("Escape", "click EXIT LEVEL");
			Assert.Equal("MainMenu", Engine.loadedLevel);
			Assert.Null(GlobalScript.pendingUpload);
			// No alias was set, so the record appears under the default "Torletia Player".
			Play.Until(() => Play.Ask("display.php?score=0").Contains("Torletia Player,70"));
		});
	}

	[Fact]
	public void TheGoalOpensTheEndMenuUnlocksTheNextLevelKeepsPostsAndRanksTheScore()
	{
		Play.WithServer(port =>
		{
			string prefs = Path.GetTempFileName();
			// Prefs lines use the key, kind, value layout that PlayerPrefs reads, with kind s
			// meaning string.
			File.WriteAllLines(prefs, new[] { "useralias\ts\tAna" });
			Play.Start(prefsFile: prefs, serverPort: port);
			Play.Until(() => GlobalScript.userId > 0);
			Play.Do("DownArrow", "Return", "Return");
			GlobalScript.score = 80;
			ToTheGoal();
			Assert.Equal((2, 80), (GlobalScript.maxAllowedLvl, GlobalScript.hsRecordScore));
			// The saved hash is Md5Sum of the score's text, here "80".
			Assert.Contains("hshash\ts\t" + HSController.Md5Sum("80"), File.ReadAllText(prefs));
			Assert.Contains("maxlvl\ti\t2", File.ReadAllText(prefs));
			Play.Until(() => Play.Shown.Contains("You have the 1 best score"));
			Assert.Contains("Ana,80", Play.Ask("display.php?score=0"));
			Assert.Contains("New record!|Your Score: 80", Play.Shown);
			Play.Do("click NEXT LEVEL");
			Assert.Equal(("level2", 2, 2), (Engine.loadedLevel, GlobalScript.currentLevel, GlobalScript.game.endLevel));
			Assert.False(GlobalScript.game.levelFinished);
		});
	}

	[Fact]
	public void ADefaultAliasIsAskedToChangeBeforeTheNewRecordIsShown()
	{
		Play.StartLevel();
		GlobalScript.score = 30;
		ToTheGoal();
		// The default alias triggers the rename form before the record message.
		Assert.Contains("Change your name for the ranking|Torletia Player|CHANGE|LEAVE IT", Play.Shown);
		Play.Do("type Ana", "click CHANGE");
		Assert.Equal("Ana", GlobalScript.userAlias);
		Assert.Contains("New record!|Your Score: 30", Play.Shown);
	}

	[Fact]
	public void TheEndMenuRepeatsSharesGoesToTheMenuAndAfterLevelThreeContinuesToTheEndScreen()
	{
		string prefs = Path.GetTempFileName();
		// maxlvl 3 unlocks the third level's button in the menu.
		File.WriteAllLines(prefs, new[] { "maxlvl\ti\t3", "useralias\ts\tAna" });
		Play.Start(prefsFile: prefs);
		Play.Do("click S T A R T", "click L E V E L   3");
		Assert.Equal("level3", Engine.loadedLevel);
		GlobalScript.score = 40;
		ToTheGoal();
		string url = "http://www.game-share.example/fbshare.php?name=Ana&score=40&level=3&hash=" + HSController.Md5Sum("Ana3040");
		Assert.Contains("opened: " + url, Play.Do("click SHARE ON"));
		Play.Do("click REPEAT LEVEL");
		// Repeating the level sets the score to 0 and counts one restart.
		Assert.Equal(("level3", 0, 1), (Engine.loadedLevel, GlobalScript.score, GlobalScript.game.levelRestarts));
		ToTheGoal();
		Play.Do("click GO TO MENU");
		Assert.Equal("MainMenu", Engine.loadedLevel);
		Play.Do("click S T A R T", "click L E V E L   3");
		ToTheGoal();
		Play.Do("click CONTINUE");
		Assert.Equal("EndScreen", Engine.loadedLevel);
	}

	[Fact]
	public void JumpReturnsFromTheEndScreenToTheMenuAfterFiveSeconds()
	{
		Play.Start();
		Application.LoadLevel("EndScreen");
		// The test expects Jump to be ignored at 4.5 s and to work once 4.5 + 0.5 = 5 s have
		// passed.
		Play.Do("wait 4.5", "Jump");
		Assert.Equal("EndScreen", Engine.loadedLevel);
		Play.Do("wait 0.5", "Jump");
		Assert.Equal("MainMenu", Engine.loadedLevel);
	}

	[Fact]
	public void TheLevelDesignToolsReplaceCreateAndAdaptPointsResizeAndToggle()
	{
		Play.StartLevel();
		GameObject[] before = GameObject.FindGameObjectsWithTag("Collectable");
		Assert.Equal(8, Play.Find("PointsCircle").transform.childCount);
		Play.Do("menu PointsCircle Create Points");
		Assert.Equal(16, Play.Find("PointsCircle").transform.childCount);
		Play.Do("menu LevelTools Replace Energy Points");
		// Replaced points compare equal to null because the stub's == treats destroyed objects as
		// null.
		Assert.All(before, p => Assert.True(p == null));
		// The collectable count grows by 8, the number of children Create Points added to the
		// circle.
		Assert.Equal(before.Length + 8, GameObject.FindGameObjectsWithTag("Collectable").Length);
		EnergyGroupState group = Play.Find("EnergyGroup(Clone)").GetComponent<EnergyGroupState>();
		Assert.All(group.GetComponentsInChildren<ColorStateScript>(), c => Assert.Equal(ColorState.Black, c.colorState));
		Transform circle = Play.Find("PointsCircle").transform;
		for (int i = 0; i < circle.childCount; i++)
			Assert.Equal(("OneColorGroupAnim", true), (circle.GetChild(i).GetChild(0).animation.clip.name, circle.GetChild(i).rigidbody != null));
		Play.Do("menu Backdrop AutoSize");
		// 62 by 34.875 keeps the 1920 by 1080 screen's ratio, since 62 × 1080 / 1920 = 34.875.
		Assert.Equal(new Vector3(62, 34.875f, 1), Play.Find("Backdrop").transform.localScale);
		ColorState color = Play.Ball.GetComponent<ColorStateScript>().colorState;
		Play.Do("menu Player Toggle Color");
		Assert.NotEqual(color, Play.Ball.GetComponent<ColorStateScript>().colorState);
	}

	[Fact]
	public void ThePathPreviewBouncesAtHalfAUnitAndSwapsColourThere()
	{
		Play.StartLevel();
		PathPoints path = Play.Find("PathPreview").GetComponent<PathPoints>();
		// Finds the first path point at height 0.5 past the origin; the colour must flip there and
		// stay the same before it.
		int bounce = System.Array.FindIndex(path.points3, p => p.y == 0.5f && p.x > 0);
		Assert.True(bounce > 0);
		Assert.Equal(!path.isBlack[bounce - 1], path.isBlack[bounce]);
		Assert.Equal(path.isBlack[0], path.isBlack[bounce - 1]);
	}

	[Fact]
	public void AMistypedCommandIsAnsweredAndTheGameGoesOn()
	{
		Play.StartLevel();
		Assert.Equal("no such object or menu item\n", Program.Run("menu Nobody Toggle Color"));
		Assert.Equal("unknown command: wait abc\n", Program.Run("wait abc"));
		Assert.Equal("unknown command: menu Player\n", Program.Run("menu Player"));
		// After the error replies, a wait still runs and reports the loaded level.
		Assert.StartsWith("== level1", Program.Run("wait 0.1"));
	}

	[Fact]
	public void TheTimeTravellerStartsALevelAheadInTime()
	{
		Play.Start(futureTime: 10);
		Play.Do("click S T A R T", "Return");
		// Starting 10 s ahead runs at time scale 5 until game time catches up, after which the
		// scale goes back to 1.
		Assert.Equal(5f, Time.timeScale);
		Play.Until(() => Time.timeScale == 1);
		Assert.Equal(new Vector3(60, 10, 0), Play.Ball.transform.position);
	}
}
