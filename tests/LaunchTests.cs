using System;
using UnityEngine;
using Xunit;

public class LaunchTests : GameTest
{
	[Fact]
	public void LaunchWritesMissingPrefsCountsItAndSetsUpTheServices()
	{
		Scenes.Launch();
		Run(0.1f);
		Assert.Equal(new[] { 1, 0, 1, 0, 0, 0, 100, 1 }, Array.ConvertAll(new[] { "Music", "Pause", "SFX", "RemoveAds", "HighScorePunch", "HighScoreKick", "HighFatPunch", "GameStart" }, PlayerPrefs.GetInt));
		Assert.True((DateTime.Now - DateTime.Parse(PlayerPrefs.GetString("LastPlayed"))).TotalMinutes < 1);
		string output = Output();
		Assert.Contains("[chartboost] set up", output);
		Assert.Equal(3, output.Split("Interstial Receved!!").Length - 1);
		Assert.Contains("[play games] signed in", output);
		Run(3);
		Assert.Contains("In Display Start Ad..", Output());
		Assert.DoesNotContain("[ads] interstitial shown", Output());
	}
}
