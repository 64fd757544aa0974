/*
 * Drives the main menu and settings screens with taps and simulated time, checking layers,
 * highlights, prefs and textures, and reading the results of the share, leaderboard and billing
 * services from the logged output. OpenSettings is the shared setup: it launches, waits out the
 * intro, opens Settings and clears the output. ReportOwnedPurchase fires the billing manager's
 * private inventory event by reflection, so a test can make the store answer that remove-ads is
 * owned.
 */
using System.Collections.Generic;
using System.Reflection;
using System.Threading;
using IxlaVel.Gaming.Engine;
using Prime31;
using UnityEngine;
using Xunit;

public class MenuTests : GameTest
{
	[Fact]
	public void MainMenuIntroThenPunchHighlightsSetsTheModeAndLoadsTheGame()
	{
		Scenes.Launch();
		Run(1.5f);
		// By 1.5 s one play is counted and the logo has reached its full 9.88 by 3.87 scale.
		Assert.Equal(1, GS.PlayCount);
		Assert.Equal(new Vector3(9.88f, 3.87f, 1), Find("Logo").transform.localScale);
		Assert.Equal("MainMenu", GameEngine.CurrentLayer);
		Tap("Punch");
		Assert.True(Find("PunchHover").GetComponent<Renderer>().enabled);
		Host.Step();
		// Releasing the pointer over two frames removes the highlight, and 2.1 s later the mode is
		// set and GamePlay is loaded.
		Host.Pointer(Vector3.zero, false);
		Host.Step();
		Assert.False(Find("PunchHover").GetComponent<Renderer>().enabled);
		Run(2.1f);
		Assert.Equal(GameMode.Punch, GS.curGameMode);
		Assert.Equal("GamePlay", Application.loadedLevelName);
	}

	[Fact]
	public void WaitSceneLoadsTheGame()
	{
		Scenes.Launch();
		Application.LoadLevel("Wait");
		Host.Step();
		Assert.Equal("Wait", Application.loadedLevelName);
		// Wait loads GamePlay on the frame after it starts.
		Host.Step();
		Assert.Equal("GamePlay", Application.loadedLevelName);
	}

	[Fact]
	public void ShareSendsTheScoreToTheShareSheet()
	{
		Scenes.Launch();
		Run(1.5f);
		Tap("Share");
		// No game has been played, so the shared text carries a score of 0.
		Assert.Contains("[share] Share on... (" + GS.APPLICATION_NAME + "): Whooo...!!!, I have scored 0 in " + GS.APPLICATION_NAME + "\n.Can you beat my score? \n" + GS.APPLICATION_URL, Output());
	}

	[Fact]
	public void ScoresAreSubmittedSigningInFirstAndGcShowsTheBoards()
	{
		GS.submitScore("TEST_BOARD", 12);
		// submitScore works before any scene loads, signing in first; the pattern spans the
		// newline between the two log lines.
		Assert.Matches("signed in.*\\n.*12 submitted to TEST_BOARD", Output());
		Scenes.Launch();
		Run(1.5f);
		Tap("GC");
		Assert.Contains("TEST_BOARD: 12", Output());
	}

	[Fact]
	public void SettingsTogglesSoundAndBackBringsTheMenuBack()
	{
		OpenSettings();
		Assert.Null(Find("MainMenu"));
		Tap("Music");
		Tap("SFX");
		Assert.Equal(0, PlayerPrefs.GetInt("Music"));
		Assert.Equal(0, PlayerPrefs.GetInt("SFX"));
		// Turning a sound off swaps its button to the "off" texture and mutes the matching
		// AudioSource: BGMusic for music, GS for effects.
		Assert.Equal("music_off", Find("Music").GetComponent<Renderer>().material.mainTexture.name);
		Assert.Equal("sfx_off", Find("SFX").GetComponent<Renderer>().material.mainTexture.name);
		Assert.True(Find("BGMusic").GetComponent<AudioSource>().mute);
		Assert.True(Find("GS").GetComponent<AudioSource>().mute);
		Thread.Sleep(250);
		Tap("Music");
		Assert.Equal(1, PlayerPrefs.GetInt("Music"));
		Assert.False(Find("BGMusic").GetComponent<AudioSource>().mute);
		Tap("Back");
		// After Back and 1.3 s the settings objects are destroyed and the logo is back at full
		// size.
		Run(1.3f);
		Assert.Null(Find("SettingsTitle"));
		Assert.Equal("MainMenu", GameEngine.CurrentLayer);
		Assert.Equal(9.88f, Find("Logo").transform.localScale.x);
	}

	[Fact]
	public void RemoveAdsBuysNothingOfflineAndTheStoreAnswersUnpaid()
	{
		OpenSettings();
		Application.internetReachability = NetworkReachability.NotReachable;
		Tap("RemoveAds");
		Tap("Restore");
		// While unreachable, neither buy nor restore reaches billing.
		Assert.DoesNotContain("[billing]", Output());
		Application.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
		Thread.Sleep(250);
		Tap("RemoveAds");
		string output = Output();
		Assert.Contains("[billing] purchase of but.removeads asked", output);
		Assert.Contains("purchase failed", output);
		Assert.Equal("Setting", GameEngine.CurrentLayer);
		// Online, the purchase is requested and the store answers with a failure; the screen stays
		// on Setting and RemoveAds stays 0.
		Assert.Equal(0, PlayerPrefs.GetInt("RemoveAds"));
	}

	[Fact]
	public void RestoreFindsNothingUnlessTheStoreReportsThePurchase()
	{
		OpenSettings();
		Tap("Restore");
		Assert.Contains("You have nothing to restore.", Output());
		GoogleInApps store = Find("GS").GetComponent<GoogleInApps>();
		store.enabled = false;
		// The restore is started while the component is disabled; the owned answer then arrives
		// with it enabled, which sets RemoveAds to 1.
		store.RestorePurchase();
		store.enabled = true;
		ReportOwnedPurchase();
		Assert.Equal(1, PlayerPrefs.GetInt("RemoveAds"));
		Assert.Contains("All your previous purchases are restored.", Output());
	}

	[Fact]
	public void BuyingAnOwnedProductSaysItIsAlreadyPurchased()
	{
		OpenSettings();
		Find("GS").GetComponent<GoogleInApps>().enabled = false;
		Tap("RemoveAds");
		Find("GS").GetComponent<GoogleInApps>().enabled = true;
		ReportOwnedPurchase();
		// An owned answer that follows a buy, rather than a restore, only reports the product as
		// already purchased and leaves RemoveAds at 0.
		Assert.Contains("Product is already purchased.", Output());
		Assert.Equal(0, PlayerPrefs.GetInt("RemoveAds"));
	}

	[Fact]
	public void PlayButtonsPulseWhileShownAndRestoreTheirScaleWhenHidden()
	{
		Scenes.Launch();
		Run(0.5f);
		Transform kick = Find("Kick").transform;
		// The pulse reaches 5% above the base 2.4 within 2 s; the 0.0001 margin allows for float
		// error.
		RunUntil(() => kick.localScale.x >= 2.4f * 1.05f - 0.0001f, 2);
		Tap("Settings");
		Run(0.15f);
		// Hiding the buttons restores the exact base scale within 0.15 s.
		Assert.Equal(2.4f, kick.localScale.x);
	}

	private void OpenSettings()
	{
		Scenes.Launch();
		Run(1.5f);
		Tap("Settings");
		Run(1.5f);
		Assert.Equal("Setting", GameEngine.CurrentLayer);
		Output();
	}

	/// <summary>
	/// The store reports the remove-ads purchase as owned, as a paid store would.
	/// </summary>
	private static void ReportOwnedPurchase()
	{
		// The event's backing field is null unless a handler is subscribed, so the store component
		// must already be listening; the handler receives one remove-ads purchase and an empty SKU
		// list.
		object handler = typeof(GoogleIABManager).GetField("queryInventorySucceededEvent", BindingFlags.Static | BindingFlags.NonPublic).GetValue(null);
		((System.Delegate)handler).DynamicInvoke(new List<GooglePurchase> { new GooglePurchase { productId = "but.removeads" } }, new List<GoogleSkuInfo>());
	}
}
