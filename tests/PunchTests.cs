/*
 * Plays Punch mode through the harness, checking scoring, game over and the help prompts.
 */
using UnityEngine;
using Xunit;

public class PunchTests : GameTest
{
	[Fact]
	public void PunchGameScoresAlternatePunchesAndTheThiefHitsAfterTenIdleSeconds()
	{
		Play("Punch");
		TapInBar("PunchL");
		Run(1);
		// Each good tap scores one point, and the button just used is disabled so that left and
		// right must alternate.
		Assert.Equal(1, GS.Score);
		Assert.False(Find("PunchL").GetComponent<Button>().enabled);
		TapInBar("PunchR");
		Run(9);
		Assert.Equal(2, GS.Score);
		Assert.Equal(GameState.Playing, GS.CurGameState);
		Output();
		Run(3.5f);
		// 12.5 idle seconds after the last punch the thief has hit, ending the game and saving the
		// score as the punch high score.
		Assert.Equal(GameState.GameOver, GS.CurGameState);
		Assert.Contains("[sound] grunt", Output());
		Assert.Equal(2, PlayerPrefs.GetInt("HighScorePunch"));
		Assert.Equal("Punches", Text("ScoreText"));
	}

	[Fact]
	public void APunchOutsideTheBarLetsTheThiefHit()
	{
		Play("Punch");
		TapOutsideBar("PunchL");
		Run(2);
		Assert.Equal(0, GS.Score);
		Assert.Equal(GameState.GameOver, GS.CurGameState);
	}

	[Fact]
	public void PunchHelpShowsEachSideUntilTheFirstGoodPair()
	{
		Play("Punch");
		Assert.True(Find("Help").activeSelf);
		Assert.Equal("Tap Here", Text("PointerText"));
		TapInBar("PunchL");
		Assert.Equal("Now Tap Here", Text("PointerText"));
		TapInBar("PunchR");
		// One good left-right pair clears the help.
		Assert.True(GS.isGoodToGOPunch);
		Assert.False(Find("Help").activeSelf);
	}
}
