/*
 * Plays Kick mode and checks scoring, the game over with its saved high scores, leaderboard posts
 * and ad, and the help pointer. It also calls SetScoreData directly to check how Fat steps down,
 * how the thief textures swap and how the kick bar shrinks.
 */
using UnityEngine;
using Xunit;

public class KickTests : GameTest
{
	[Fact]
	public void KickGameScoresTapsInTheBarAndEndsOnAMiss()
	{
		Play("Kick");
		// A tap while GS.isCanKick holds is expected to score one point.
		TapInBar("Kick");
		Run(0.5f);
		Assert.Equal(1, GS.Score);
		Output();
		TapOutsideBar("Kick");
		Run(2);
		Assert.Equal(GameState.GameOver, GS.CurGameState);
		Assert.Equal(1, PlayerPrefs.GetInt("HighScoreKick"));
		// HighFatPunch is expected at 99, the starting Fat.
		Assert.Equal(99, PlayerPrefs.GetInt("HighFatPunch"));
		string output = Output();
		Assert.Contains("[sound] fall", output);
		Assert.Contains("[play games] 1 submitted to YOUR_LEADERBOARD_ID_KICK", output);
		Assert.Contains("[play games] 99 submitted to YOUR_LEADERBOARD_ID_WEIGHT", output);
		Assert.Contains("[ads] interstitial shown: YOUR_GAME_OVER_AD_UNIT_ID", output);
		Assert.Equal("Kicks", Text("ScoreText"));
	}

	[Fact]
	public void AScoreThatIsNotBeatenIsNeitherSavedNorSubmittedAndNoAdShowsWithoutAds()
	{
		// A stored best of 5 that a score of 0 cannot beat, with ads removed.
		PlayerPrefs.SetInt("HighScoreKick", 5);
		PlayerPrefs.SetInt("RemoveAds", 1);
		Play("Kick");
		TapOutsideBar("Kick");
		Run(2);
		Assert.Equal(GameState.GameOver, GS.CurGameState);
		Assert.Equal(5, PlayerPrefs.GetInt("HighScoreKick"));
		string output = Output();
		Assert.DoesNotContain("submitted to YOUR_LEADERBOARD_ID_KICK", output);
		Assert.DoesNotContain("[ads] interstitial shown", output);
		Assert.NotNull(Find("GameOver"));
	}

	[Fact]
	public void KickHelpPointsAtTheButtonUntilTheFirstGoodKick()
	{
		Play("Kick");
		Assert.True(Find("Help").activeSelf);
		Assert.Equal("Tap Here", Text("PointerText"));
		TapInBar("Kick");
		Assert.True(GS.isGoodToGOKick);
		Assert.False(Find("Help").activeSelf);
		Assert.Equal(string.Empty, Text("PointerText"));
	}

	[Fact]
	public void ScoreDataThinsTheThiefInStepsShrinksTheBarAndSwapsTexturesAt90And70()
	{
		Play("Kick");
		GamePlay play = Find("GamePlay").GetComponent<GamePlay>();
		KickAnimController kick = play.GetComponent<KickAnimController>();
		Transform bar = Find("KickBar").transform;
		float width = bar.localScale.y;
		// Each row is the score, the Fat before the call and the Fat expected after it: 95 stays
		// 95 at 5, 91 becomes 90 at 6, 80 becomes 79 at 12, 80 stays at 18, and 71 becomes 70 at
		// 20.
		int[][] steps = { new[] { 5, 95, 95 }, new[] { 6, 91, 90 }, new[] { 12, 80, 79 }, new[] { 18, 80, 80 }, new[] { 20, 71, 70 } };
		foreach (int[] step in steps)
		{
			GS.Score = step[0];
			GS.Fat = step[1];
			play.SetScoreData(1);
			Assert.Equal(step[2], GS.Fat);
			// At 90 the thief textures are expected to switch to index 2, and at 70 to index 3;
			// the frame on screen is that index plus 5 in the first animation.
			if (step[2] == 90 || step[2] == 70)
			{
				int index = step[2] == 90 ? 2 : 3;
				Assert.Same(play.ThiefTexture[index].texture, kick.ThiefAnim[1].texture);
				Assert.Same(kick.ThiefAnim[0].texture[index + 5], kick.ThiefAnim[0].Obj.GetComponent<Renderer>().material.mainTexture);
			}
		}
		// After all rows, the bar is expected to be 2 × 0.132 narrower than at the start, to four
		// decimal places.
		Assert.Equal(width - 2 * 0.132f, bar.localScale.y, 4);
	}
}
