using HutongGames.PlayMaker;
using UnityEngine;
using Xunit;

public class ChallengeTests
{
	static int Points(Match m, string who) { return m.Get<int>(m.mc, "internalPoints" + who); }

	// The ball lands 1 cm past the out limit but its mark reaches the baseline: the challenge is won. With the AI up
	// at the net the bounce is behind it and the player gets the point; with the AI at the baseline within reach of
	// the ball the point is played again from the same serve.
	[Theory]
	[InlineData(6f, 1, 1)]
	[InlineData(12.2f, 0, 0)]
	public void WonChallengeOnARallyBallCalledOutGivesThePointBackByNewScore(float aiZ, int playerPoints, int box)
	{
		Match m = ChallengeJob.PlayOutCall(new string[0], 1, 11.93f, aiZ);
		Assert.Equal(1, m.mc.challengeZoneIndex);
		Assert.Equal(1, Points(m, "AI"));
		Assert.False(m.joystick.activeSelf);
		Assert.True(m.aiServe.challengeInProcess);
		ChallengeJob.Finish(m);
		Assert.True(m.mc.playerWonChallenge);
		Assert.Equal(playerPoints, Points(m, "Player"));
		Assert.Equal(0, Points(m, "AI"));
		Assert.Equal(box, m.mc.serveBoxIndex);
		Assert.Equal(3, PlayerPrefs.GetInt("challengesRemaining"));
		Assert.Contains("cheeringAudio:cheerLevel5", Fsm.all);
		Assert.True(m.joystick.activeSelf);
		Assert.False(m.serve.challengeInProcess);
	}

	[Fact]
	public void LostChallengeCostsOneOfThreeAndLeavesTheScore()
	{
		Match m = ChallengeJob.PlayOutCall(new string[0], 1, 12.1f, 6);
		ChallengeJob.Finish(m);
		Assert.False(m.mc.playerWonChallenge);
		Assert.Equal(2, PlayerPrefs.GetInt("challengesRemaining"));
		Assert.Equal(0, Points(m, "Player"));
		Assert.Equal(1, Points(m, "AI"));
		Assert.DoesNotContain("cheeringAudio:cheerLevel5", Fsm.all);
		Assert.True(m.joystick.activeSelf);
	}

	[Fact]
	public void CareerMatchSavesTheLastChallengeLostAndOffersNoneAfter()
	{
		Match m = ChallengeJob.PlayOutCall(new[] { "matchIndex=100", "matchInProgress=22222", "player1gameLevel=9", "challengesRemainingPlayer=1" }, 1, 12.1f, 6);
		ChallengeJob.Finish(m);
		Assert.Equal(0, PlayerPrefs.GetInt("challengesRemainingPlayer"));
		ChallengeJob.OutCall(m, -1, 12.1f, 6);
		Assert.True(m.Get<bool>(m.mc, "closeToLine"));
		Assert.Equal(2, Points(m, "AI"));
		Assert.Single(m.mc.challengeFSM.Fsm.events, "enableChallenge");
		Assert.False(m.Get<bool>(m.mc, "challengeInProcess"));
	}
}
