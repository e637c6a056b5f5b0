/*
 * Checks how MatchScene.Start sets a match up from preference strings: who serves and into which
 * box, whether career stats are resumed or reset, and the ad calls of the free build.
 */
using System.Linq;
using HutongGames.PlayMaker;
using UnityEngine;
using Xunit;

public class MatchTests
{
	[Fact]
	public void QuickMatchStartsWithThePlayerServingIntoTheDeuceBox()
	{
		Match m = MatchScene.Start(new string[0]);
		Assert.Equal(0, m.mc.whoServesIndex);
		Assert.Equal(0, m.mc.serveBoxIndex);
		Assert.NotNull(GameObject.FindWithTag("containerDeuce0"));
		Assert.Null(GameObject.FindWithTag("containerDeuce1"));
		Assert.Contains("cheeringAudio:cheerWalkIn", Fsm.all);
		Assert.Equal(4.15f, m.Get<float>(m.mc, "alleyLinePosXout"), 3);
	}

	[Fact]
	public void ResumedCareerMatchLoadsItsGamesAndServesByTheirParity()
	{
		// One player game and two AI games make three played, an odd count, so the AI serves and
		// its deuce container is the one present.
		Match m = MatchScene.Start(new[] { "matchIndex=100", "matchInProgress=22222", "player1_aiGames=2", "player1_playerGames=1", "acesAI=3", "player1currentTournament=2" });
		Assert.Equal(1, m.mc.gamesPlayer);
		Assert.Equal(2, m.mc.gamesAI);
		Assert.Equal(3, m.Get<int>(m.mc, "acesAI"));
		Assert.Equal(1, m.mc.whoServesIndex);
		Assert.NotNull(GameObject.FindWithTag("containerDeuce1"));
	}

	[Fact]
	public void NewCareerMatchResetsTheStatKeysAndReadsItsTier()
	{
		// matchInProgress 11111 marks a new match, so the stored acesAI of 3 is cleared to 0, and
		// tournament 2's type entry makes it a slams match.
		Match m = MatchScene.Start(new[] { "matchIndex=100", "matchInProgress=11111", "acesAI=3", "tournamentType:length=3", "tournamentType:2=slams", "player1currentTournament=2" });
		Assert.Equal(0, PlayerPrefs.GetInt("acesAI"));
		Assert.True(m.Get<bool>(m.mc, "isSlamsMatch"));
		Assert.Equal(0, m.mc.whoServesIndex);
	}

	[Fact]
	public void FreeBuildInitialisesAdMobAndCreatesTheBannerUnlessOnKindle()
	{
		MatchScene.Start(new string[0]);
		Assert.Equal(new[] { "init", "createBanner phone320x50 TopCenter" }, AdMobAndroid.calls.Take(2));
		MatchScene.Start(new[] { "isKindle=12345" });
		Assert.DoesNotContain("init", AdMobAndroid.calls);
	}
}
