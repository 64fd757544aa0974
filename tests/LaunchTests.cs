/*
 * Tests the game's launch path through the GameTest harness: each test launches scenes, advances
 * simulated time with Run, then checks PlayerPrefs, scene objects and the captured console Output.
 * Output returns only what was logged since its previous call, so tests call it once to discard
 * earlier lines before asserting on exact text. The tests cover first-launch prefs, when the
 * start-up ad shows, weight gain on resume, the objects that outlive the menu, the Tapjoy scene
 * hooks, interstitials, the FPS counter, sound gating and the debug log format.
 */
using System;
using IxlaVel.Gaming.Engine;
using TapjoyUnity.Internal;
using UnityEngine;
using Xunit;

public class LaunchTests : GameTest
{
	[Fact]
	public void LaunchWritesMissingPrefsCountsItAndSetsUpTheServices()
	{
		Scenes.Launch();
		Run(0.1f);
		// The expected values match the keys by position: Music 1, Pause 0, SFX 1, RemoveAds 0,
		// both high scores 0, HighFatPunch 100, and GameStart 1 because this launch itself is
		// counted.
		Assert.Equal(new[] { 1, 0, 1, 0, 0, 0, 100, 1 }, Array.ConvertAll(new[] { "Music", "Pause", "SFX", "RemoveAds", "HighScorePunch", "HighScoreKick", "HighFatPunch", "GameStart" }, PlayerPrefs.GetInt));
		// LastPlayed is stored as a string that DateTime.Parse accepts, and it must be within a
		// minute of now.
		Assert.True((DateTime.Now - DateTime.Parse(PlayerPrefs.GetString("LastPlayed"))).TotalMinutes < 1);
		string output = Output();
		Assert.Contains("[chartboost] set up", output);
		// The count matches the logged spelling exactly.
		Assert.Equal(3, Count(output, "Interstial Receved!!"));
		Assert.Contains("[play games] signed in", output);
		// After about three seconds the start-ad step runs, but with GameStart at 1 no
		// interstitial is shown.
		Run(3);
		Assert.Contains("In Display Start Ad..", Output());
		Assert.DoesNotContain("[ads] interstitial shown", Output());
	}

	[Fact]
	public void StartAdShowsFromTheFifthLaunchUnlessAdsAreRemoved()
	{
		// Launch adds one to GameStart, as the first test shows, so 4 makes this the fifth launch,
		// which is the first that shows the start ad.
		PlayerPrefs.SetInt("GameStart", 4);
		Scenes.Launch();
		Run(3.1f);
		Assert.Contains("[ads] interstitial shown: YOUR_GAME_START_AD_UNIT_ID", Output());
		Restart();
		PlayerPrefs.SetInt("RemoveAds", 1);
		Scenes.Launch();
		Run(3.1f);
		Assert.DoesNotContain("[ads] interstitial shown", Output());
	}

	[Fact]
	public void ResumingHoursLaterAddsWeightAndSlidesThePopUpInUntilItsButton()
	{
		Scenes.Launch();
		Run(1.5f);
		PlayerPrefs.SetInt("HighFatPunch", 90);
		// Pausing, backdating LastPlayed by 13 hours and resuming makes the resume handler check
		// for weight gain.
		Host.ApplicationPause(true);
		PlayerPrefs.SetString("LastPlayed", DateTime.Now.AddHours(-13).ToString("dd-MMM-yyyy HH:mm:ss"));
		Host.ApplicationPause(false);
		Run(1.9f);
		// Nothing has changed 1.9 s after resuming, but the kilos are added by 3.1 s; 13 hours
		// divided by 6 gives 2.
		Assert.Equal(90, PlayerPrefs.GetInt("HighFatPunch"));
		Run(1.2f);
		Assert.Equal(92, PlayerPrefs.GetInt("HighFatPunch"));
		Assert.Equal("The thief has gained \n2 Kgs weight", Text("TextGain"));
		Assert.Equal("PopUp", GameEngine.CurrentLayer);
		// The pop-up sits at y 1 while shown and slides back to y -8 once OK is tapped.
		Assert.Equal(1, Find("WeightPopUp").transform.position.y);
		Tap("WeightOK");
		Run(1.1f);
		Assert.Equal("MainMenu", GameEngine.CurrentLayer);
		Assert.Equal(-8, Find("WeightPopUp").transform.position.y);
	}

	/// <summary>
	/// Hours are rounded first and then divided by 6 with the remainder dropped: 5.6 rounds to 6
	/// and gives 1 kg, while 5.4 rounds to 5 and gives 0. For 48 hours, 8 kg is reported but the
	/// total is capped at 100; a thief already at 100 gets the "reached" text.
	/// </summary>
	[Theory]
	[InlineData(90, 5.6, 91, "The thief has gained \n1 Kgs weight")]
	[InlineData(90, 5.4, 90, "")]
	[InlineData(95, 48, 100, "The thief has gained \n8 Kgs weight")]
	[InlineData(100, 13, 100, "The thief has reached \n 100 Kgs")]
	public void WeightGainCountsRoundedHoursAKiloASixHoursUpTo100(int fat, double hours, int expected, string message)
	{
		Scenes.Launch();
		Run(0.1f);
		PlayerPrefs.SetInt("HighFatPunch", fat);
		PlayerPrefs.SetString("LastPlayed", DateTime.Now.AddHours(-hours).ToString("dd-MMM-yyyy HH:mm:ss"));
		// A direct call applies the gain at once, without the delay seen on resume.
		Find("GS").GetComponent<GS>().CheckForWeightGain();
		Assert.Equal(expected, PlayerPrefs.GetInt("HighFatPunch"));
		Assert.Equal(message, Text("TextGain"));
	}

	[Fact]
	public void TheGsObjectAndItsSingletonOutliveTheMenuScene()
	{
		// Before any scene has loaded there is no singleton instance, so reading Me throws.
		Assert.Throws<NullReferenceException>(() => Singleton<GoogleMobileAdsScript>.Me);
		Play("Kick");
		Assert.Null(Find("MainMenu"));
		// Once the Kick game has loaded the menu is gone, but the GS object, which carries the ad
		// singleton, is still there, together with the camera and the pop-up.
		Assert.Same(GameObject.Find("GS"), Singleton<GoogleMobileAdsScript>.Me.gameObject);
		Assert.NotNull(Camera.main);
		Assert.NotNull(GameObject.Find("WeightPopUp"));
	}

	[Fact]
	public void TapjoyIsInstalledOnceAndHearsEverySceneChange()
	{
		Play("Punch");
		string output = Output();
		// Launch, Wait and GamePlay all load, yet the binding is installed only once.
		Assert.Equal(1, Count(output, "[tapjoy] API binding installed"));
		Assert.Contains("[tapjoy] scene unloaded: Wait (1)", output);
		Assert.Contains("[tapjoy] scene loaded: GamePlay (2), mode 0", output);
		Assert.Contains("[tapjoy] active scene changed: Wait (1) -> GamePlay (2)", output);
		Assert.Equal("GamePlay", UnityDependency.GetActiveScene().name);
		Assert.Equal(string.Empty, new TapjoyUnity.TapjoyCallbacksSample().GetFyberUserId());
	}

	[Fact]
	public void InterstitialsShowOnceLoadedThenLoadAgainAndReportToGs()
	{
		Scenes.Launch();
		Run(0.1f);
		GoogleMobileAdsScript ads = Singleton<GoogleMobileAdsScript>.Me;
		Output();
		ads.RequestInterstitial(string.Empty);
		ads.ShowInterstitial(string.Empty);
		// An empty id logs only the failure line and shows nothing.
		Assert.Equal("Interstial FailedNo ad unit id" + Environment.NewLine, Output());
		ads.ShowInterstitial(ads.changeModeAdID);
		string output = Output();
		Assert.Contains("[ads] interstitial shown: YOUR_CHANGE_MODE_AD_UNIT_ID", output);
		// After showing, the unit is requested again, which logs another "Receved" line.
		Assert.Contains("Interstial Receved!!", output);
	}

	[Fact]
	public void FpsCounterWritesTheFrameRate()
	{
		Scenes.Launch();
		Run(1);
		// The harness's simulated frames make the counter read 50.0 FPS after one second.
		Assert.Equal("50.0 FPS", Find("GS").GetComponent<TextMesh>().text);
	}

	[Fact]
	public void SoundPlaysOnlyWhileItsPrefIsOnAndNotMuted()
	{
		Scenes.Launch();
		Run(0.1f);
		SoundManager sound = Find("GS").GetComponent<SoundManager>();
		Output();
		sound.PlaySFX(2);
		sound.PlayBG();
		// Index 2 plays the hit sound.
		Assert.Equal("[sound] hit" + Environment.NewLine + "[sound] music" + Environment.NewLine, Output());
		PlayerPrefs.SetInt("SFX", 0);
		PlayerPrefs.SetInt("Music", 0);
		sound.PlaySFX(2);
		sound.PlayBG();
		PlayerPrefs.SetInt("SFX", 1);
		sound.MuteAudio(1, true);
		sound.PlaySFX(2);
		// Turning the prefs off silences both calls, and muting channel 1 silences SFX even while
		// its pref is back on.
		Assert.Equal(string.Empty, Output());
	}

	[Fact]
	public void DebugLogStampsTheTime()
	{
		MyDebug.Log("kick");
		// The pattern expects the "LOG-M - " prefix, a time stamp, then ": kick".
		Assert.Matches("^LOG-M - .+: kick$", Output().Trim());
	}
}
