/*
 * Plays the game through its main menu and checks the HUD: pausing and resuming, the pause menu's
 * sound toggles, replay and home, and the game-over screen's texts, sharing, leaderboards and mode
 * switch, with ads and without them. Time advances only through Run. Ads, sharing and leaderboards
 * are checked through the printed output.
 */
using System.Threading;
using IxlaVel.Gaming.Engine;
using UnityEngine;
using Xunit;

public class HudTests : GameTest
{
	[Fact]
	public void PauseFreezesThePointerBehindThePauseMenuUntilPausedAgain()
	{
		Play("Kick");
		// A fresh Kick game shows the Kicks label, a score of 0 and a Fat of 99.
		Assert.Equal(new[] { "Kicks", "0", "99" }, new[] { Text("ScoreText"), Text("Score"), Text("Fat") });
		Tap("Pause");
		Run(0.5f);
		Assert.Equal("Pause", GameEngine.CurrentLayer);
		Assert.Equal(GameState.Pause, GS.CurGameState);
		Assert.True(Find("Home").activeInHierarchy && Find("Replay").activeInHierarchy && Find("SFX").activeInHierarchy);
		Transform pointer = Find("KickPointer").transform;
		float x = pointer.localPosition.x;
		// Half a second of game time while paused must leave the pointer where it was.
		Run(0.5f);
		Assert.Equal(x, pointer.localPosition.x);
		// A wall-clock wait before tapping Pause again, as the button tests use between separate
		// taps.
		Thread.Sleep(250);
		Tap("Pause");
		Run(0.5f);
		Assert.Equal("Base", GameEngine.CurrentLayer);
		Assert.Equal(GameState.Playing, GS.CurGameState);
		Assert.False(Find("PauseOverlay").activeSelf);
		// Once play resumes, the pointer moves again.
		Assert.NotEqual(x, pointer.localPosition.x);
	}

	[Fact]
	public void PauseMenuTogglesSoundReplaysAndGoesHome()
	{
		Play("Kick");
		Tap("Pause");
		Run(0.5f);
		// Reads 0 with fresh PlayerPrefs because GetInt falls back to 0 for a missing key.
		Assert.Equal(0, PlayerPrefs.GetInt("Music"));
		Tap("SFX");
		Tap("Music");
		// One tap each leaves SFX at 0 with the sfx_off texture and Music at 1.
		Assert.Equal(0, PlayerPrefs.GetInt("SFX"));
		Assert.Equal("sfx_off", Find("SFX").GetComponent<Renderer>().material.mainTexture.name);
		Assert.Equal(1, PlayerPrefs.GetInt("Music"));
		Tap("Replay");
		Run(1.5f);
		Assert.Equal(GameState.Playing, GS.CurGameState);
		Assert.Equal("Base", GameEngine.CurrentLayer);
		Thread.Sleep(250);
		Tap("Pause");
		Run(0.5f);
		Tap("Home");
		Run(1.2f);
		Assert.Equal("MainMenu", GameEngine.CurrentLayer);
		Assert.NotNull(Find("MainMenu"));
		Assert.False(Find("ThiefIdle").activeSelf);
	}

	[Fact]
	public void GameOverShowsTheModesScoresAndSwitchesModeAfterAnAd()
	{
		// A stored best of 7, which the run's score of 0 will not beat, so the screen shows 7.
		PlayerPrefs.SetInt("HighScoreKick", 7);
		Play("Kick");
		TapOutsideBar("Kick");
		Run(3);
		Assert.Equal("GameOver", GameEngine.CurrentLayer);
		Assert.Equal(new[] { "Kicks", "0", "Highest Kicks", "7" }, new[] { Text("ScoreText"), Text("Score"), Text("HighScoreText"), Text("HighScore") });
		Assert.False(Find("Kick").activeSelf);
		// Discards what was printed so far, so the ad check sees only the mode switch.
		Output();
		Tap("Punch");
		Run(3);
		Assert.Contains("[ads] interstitial shown: YOUR_CHANGE_MODE_AD_UNIT_ID", Output());
		Assert.Equal(GameMode.Punch, GS.curGameMode);
		Assert.Equal("Punches", Text("ScoreText"));
		TapOutsideBar("PunchL");
		Run(3);
		Tap("Menu");
		Run(1.2f);
		Assert.Equal("MainMenu", GameEngine.CurrentLayer);
		Assert.Null(Find("GameOver"));
	}

	[Fact]
	public void GameOverSharesShowsTheBoardsReplaysAndSwitchesModeWithoutAnAdOnceAdsAreRemoved()
	{
		PlayerPrefs.SetInt("RemoveAds", 1);
		Play("Punch");
		TapOutsideBar("PunchL");
		Run(3);
		Assert.Equal(new[] { "Punches", "Highest Punches" }, new[] { Text("ScoreText"), Text("HighScoreText") });
		Assert.False(Find("Punch").activeSelf);
		Output();
		Tap("Share");
		Tap("GC");
		string output = Output();
		Assert.Contains("[share]", output);
		Assert.Contains("[play games] leaderboards:", output);
		Tap("Replay");
		Run(3);
		Assert.Equal(GameState.Playing, GS.CurGameState);
		TapOutsideBar("PunchL");
		Run(3);
		Output();
		Tap("Kick");
		Run(1);
		// With RemoveAds at 1, switching mode prints no interstitial.
		Assert.DoesNotContain("[ads] interstitial shown", Output());
		Assert.Equal(GameMode.Kick, GS.curGameMode);
		Assert.Equal("GamePlay", Application.loadedLevelName);
	}
}
