/*
 * Each test drives the menu through the Play helper: Play.Start resets the game's static state and
 * launches a run, then Play.Do feeds keys, clicks, waits, slider moves and typing. The tests then
 * check the GUI controls, the shown text, GlobalScript statics, PlayerPrefs and engine flags.
 * Settings reach a run either through a prefs file of tab-separated lines or by being saved from
 * an earlier run in the same test.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class MenuTests
{
	[Fact]
	public void StartLoadsTheSettingsFadesTheSplashOnceThenTakesKeys()
	{
		string prefs = Path.GetTempFileName();
		// Each line holds three tab-separated fields: a key, a one-letter tag and a value. Gamma 0
		// here must override the 1 that Play.Start sets.
		File.WriteAllLines(prefs, new[] { "gphgamma\tf\t0", "useralias\ts\tAna" });
		Play.Start(splash: true, prefsFile: prefs);
		// The options and cancel tests expect this same ambient red for gamma 0.
		Assert.Equal(0xAF / 255f, RenderSettings.ambientLight.r, 3);
		Assert.Equal("Ana", GlobalScript.userAlias);
		// No buttons exist yet while the splash is up.
		Assert.DoesNotContain(GUI.controls, c => c.kind == "Button");
		Play.Do("wait 3.1");
		Assert.Null(Play.Find("LORVIVIOScreen"));
		// The first DownArrow selects START, and the returned output shows its selected style.
		Assert.Contains("Button \"S T A R T\" [buttonselect]", Play.Do("DownArrow"));
		// Reloading the menu in the same run must not bring the splash back.
		Engine.LoadLevel("MainMenu");
		Engine.Frame();
		Assert.Null(Play.Find("LORVIVIOScreen"));
		Assert.Contains(GUI.controls, c => c.text == "S T A R T");
	}

	[Fact]
	public void HowToPlayOpensFromTheKeysAndAnyKeyReturnsAfterASecond()
	{
		Play.Start();
		Play.Do("DownArrow", "DownArrow", "Return");
		Assert.Contains("Jump to swap colour", Play.Shown);
		// This Return comes less than a second after opening, so the instructions stay open.
		Play.Do("Return");
		Assert.NotNull(Play.Find("Instructions"));
		Play.Do("wait 1", "Return");
		Assert.Null(Play.Find("Instructions"));
		Assert.Contains(GUI.controls, c => c.text == "S T A R T");
	}

	[Fact]
	public void TheMouseOpensCreditsWhoseBlocksFlickerDigitsThenTextAndExitQuits()
	{
		Play.Start();
		Play.Do("click C R E D I T S");
		// A credits block first shows only digits.
		Assert.Matches("\\|[0-9]+$", Play.Shown);
		Play.Do("wait 1.5");
		Assert.Contains("CREDITS|Design and code|Art and sound", Play.Shown);
		// Escape gives the selection back to the CREDITS button.
		Assert.Contains("Button \"C R E D I T S\" [buttonselect]", Play.Do("wait 1", "Escape"));
		Play.Do("click E X I T");
		Assert.True(Engine.quit);
	}

	[Fact]
	public void OptionsPreviewLiveAcceptSavesForTheNextStartAndAnEmptyAliasKeepsTheOld()
	{
		Play.Start();
		// Slider 1 is gamma, 2 is effects volume and 3 is music volume, as the restart check at
		// the end confirms.
		Play.Do("click O P T I O N S", "slide 1 0", "slide 3 0.25");
		Assert.Equal(0xAF / 255f, RenderSettings.ambientLight.r, 3);
		Assert.Equal(0.25f, Play.Find("Main Camera").audio.volume, 3);
		// Moving the effects slider plays a sample at the new volume once 0.4 seconds have passed.
		Assert.Contains("fxsample 0.50", Play.Do("slide 2 0.5", "wait 0.4"));
		// An empty alias is typed, so accepting keeps the default alias.
		Play.Do("type ", "wait 2", "click Accept");
		Assert.Equal("Torletia Player", GlobalScript.userAlias);
		int appTime = PlayerPrefs.GetInt(GlobalScript.PREFS_KEY_TOTALAPPTIME);
		Play.Do("wait 2", "click O P T I O N S", "type Ana", "click Accept");
		// About two seconds pass between the two accepts, so the saved total app time grows by 2
		// or 3.
		Assert.InRange(PlayerPrefs.GetInt(GlobalScript.PREFS_KEY_TOTALAPPTIME) - appTime, 2, 3);
		// A new run with the same file shows the accepted values were saved.
		Play.Start(prefsFile: Play.prefs);
		Assert.Equal((0f, 0.5f, 0.25f, "Ana"), (GlobalScript.graphicsGamma, GlobalScript.FXvolume, GlobalScript.soundMusicVolume, GlobalScript.userAlias));
	}

	[Fact]
	public void CancelRestoresTheSavedGammaOnTheSameBaseAsEverywhereAndTheMusicVolume()
	{
		string prefs = Path.GetTempFileName();
		File.WriteAllLines(prefs, new[] { "gphgamma\tf\t0" });
		Play.Start(prefsFile: prefs);
		// The new gamma and music volume preview live, and Cancel must restore the file's gamma 0
		// and the default music volume of 1.
		Play.Do("click O P T I O N S", "slide 1 3", "slide 3 0", "click Cancel");
		Assert.Equal(0xAF / 255f, RenderSettings.ambientLight.r, 3);
		Assert.Equal(1f, Play.Find("Main Camera").audio.volume);
		Assert.Equal(0f, GlobalScript.graphicsGamma);
	}

	[Fact]
	public void TheFirstStartRegistersAndRankingShowsTheTopScoresAndThePlayersRank()
	{
		Play.WithServer(port =>
		{
			Play.Start(serverPort: port);
			// Registration needs a real network reply, so frames run until an id arrives.
			Play.Until(() => GlobalScript.userId > 0);
			Assert.Contains("userid\ti\t" + GlobalScript.userId, File.ReadAllText(Play.prefs));
			Play.Ask("addscore.php?id=900&name=Zed&score=300");
			Play.Ask("addscore.php?id=901&name=Ida&score=100");
			// A best score of 200 falls between 300 and 100, so the expected rank is 2.
			GlobalScript.CheckScore(200);
			Play.Do("click R A N K I N G");
			Play.Until(() => GUI.controls.Any(c => c.text.StartsWith("Rank: ")));
			Assert.Contains("1.|Zed|300|2.|Ida|100|YOUR BEST SCORE: 200|Rank: 2|RETURN", Play.Shown);
		});
	}

	[Fact]
	public void RankingSaysSoWhenTheServerIsDown()
	{
		Play.Start();
		Play.Do("click R A N K I N G");
		Play.Until(() => Play.Shown.Contains("Unable to connect with the server"));
		Assert.DoesNotContain("Rank: ", Play.Shown);
	}

	[Theory]
	[InlineData("[x];Zed,300", "Unable to read the rank of the player in the string: 'x'")]
	[InlineData("[2];Zed,lots", "Incorrect format in the tops scores: Expected number in string 'lots'")]
	public void RankConvertFlagsARankOrAScoreThatIsNotANumber(string reply, string error)
	{
		Rank rank = new Rank();
		rank.Convert(reply);
		Assert.True(rank.error);
		Assert.Equal(error, rank.errorStr);
	}

	[Fact]
	public void OnlyUnlockedLevelsCanBeChosenAndAChoiceStartsANewGameRecord()
	{
		Play.Start();
		GlobalScript.game.levelRestarts = 3;
		// Play.Start allows only level 1, so level 2 is drawn hidden.
		Assert.Contains("Button \"L E V E L   2\" [buttonhide]", Play.Do("click S T A R T"));
		Assert.Contains("Button \"R E T U R N\" [buttonselect]", Play.Do("DownArrow"));
		// Clicking the hidden level leaves the menu loaded.
		Play.Do("click L E V E L   2");
		Assert.Equal("MainMenu", Engine.loadedLevel);
		Play.Do("UpArrow", "Return");
		Assert.Equal("level1", Engine.loadedLevel);
		// The new game record starts at level 1, and the earlier three restarts are reset to 0.
		Assert.Equal((1, 1, 0), (GlobalScript.currentLevel, GlobalScript.game.initialLevel, GlobalScript.game.levelRestarts));
	}

	[Fact]
	public void TheBestScoreIsKeptWithItsHashAndAScoreWithAnotherHashIsRefused()
	{
		Play.Start();
		Assert.True(GlobalScript.CheckScore(120));
		// 100 is not above the kept 120, so it is refused.
		Assert.False(GlobalScript.CheckScore(100));
		GlobalScript.hsRecordScore = 0;
		GlobalScript.Load();
		Assert.Equal(120, GlobalScript.hsRecordScore);
		// Writing the score alone leaves the stored hash unmatched, so Load discards the score.
		PlayerPrefs.SetInt(GlobalScript.PREFS_KEY_HSSCORE, 5000);
		GlobalScript.hsRecordScore = 0;
		GlobalScript.Load();
		Assert.Equal(0, GlobalScript.hsRecordScore);
	}
}
