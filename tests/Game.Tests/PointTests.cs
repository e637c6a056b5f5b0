/*
 * Checks single points. Served starts a match and joins the point scene so a serve can be made at
 * once, and FirstBounce steps the engine until the ball lands. Serves are played through
 * PointScene with the simulated ball. Play drives whole points by kind (ace, winner, error) to
 * test umpire calls, faults, score strings, deuce, sets and tiebreaks.
 */
using System.Linq;
using HutongGames.PlayMaker;
using UnityEngine;
using Xunit;

public class PointTests
{
	static Match Served(string[] prefs)
	{
		Match m = MatchScene.Start(prefs);
		PointScene.Join(m);
		return m;
	}

	/// <summary>
	/// Plays one point for each space-separated kind, in order.
	/// </summary>
	static void Play(Match m, string kinds) { foreach (string k in kinds.Split(' ')) PointScene.Play(m, k); }

	// The first bounce of the served ball; the point goes on from there.
	static Vector3 FirstBounce(Match m)
	{
		// RunUntil is given a limit of 5, and the assertion fails if the ball has not bounced by
		// then.
		Assert.True(Engine.RunUntil(() => m.mc.bounceCount > 0, 5));
		Assert.True(m.mc.pointOn);
		return m.Get<Vector3>(m.mc, "bouncePosition");
	}

	[Fact]
	public void PlayerServeLandsInItsBoxStartsThePointAndShowsItsSpeed()
	{
		Match m = Served(new string[0]);
		Assert.True(PointScene.PlayerServe(m, null, 0.4f));
		Assert.True(m.Get<bool>(m.mc, "serving"));
		Assert.Equal(1, m.Get<int>(m.mc, "serveIndex"));
		Vector3 bounce = FirstBounce(m);
		// From the near end the serve must land at negative x and positive z, inside the box
		// bounded by the centre line, the sideline, the net and the service line.
		Assert.InRange(bounce.x, -MatchScene.sideline, 0);
		Assert.InRange(bounce.z, 0, MatchScene.serviceLine);
		Engine.Step();
		Assert.NotNull(GameObject.FindWithTag("skidMark"));
		Assert.Equal("102 mph", GameObject.FindWithTag("serveSpeed").GetComponent<UILabel>().text);
	}

	[Fact]
	public void PlayerServeFromTheFarEndLandsInTheBoxAcrossTheNet()
	{
		Match m = MatchScene.Build(new string[0]);
		// The side is set between Build and Start so the match begins with the player at the far
		// end; the expected box is mirrored in both x and z.
		m.mc.courtSideIndex = 1;
		MatchScene.Start(m);
		PointScene.Join(m);
		Assert.True(PointScene.PlayerServe(m, null, 0.4f));
		Assert.True(Engine.RunUntil(() => m.mc.bounceCount > 0, 5));
		Vector3 bounce = m.Get<Vector3>(m.mc, "bouncePosition");
		Assert.InRange(bounce.x, 0, MatchScene.sideline);
		Assert.InRange(bounce.z, -MatchScene.serviceLine, 0);
	}

	[Fact]
	public void AIServeWalksToItsSpotAndLandsInThePlayersBox()
	{
		// One AI game already played makes it the AI's turn to serve.
		Match m = Served(new[] { "matchIndex=100", "matchInProgress=22222", "player1_aiGames=1" });
		Assert.True(Engine.RunUntil(() => m.mc.pointOn, 10));
		Assert.Equal(m.aiServe.servePositionX, m.ai.transform.position.x, 1);
		Vector3 bounce = FirstBounce(m);
		Assert.InRange(bounce.x, 0, MatchScene.sideline);
		Assert.InRange(bounce.z, -MatchScene.serviceLine, 0);
	}

	[Fact]
	public void TossWithoutASecondPressTimesOutWithoutAFault()
	{
		Match m = Served(new string[0]);
		int from = Fsm.all.Count;
		// With 2 instead of 0.4 the toss runs out without the ball being struck, so no serve is
		// counted and the dummy ball shows again.
		Assert.False(PointScene.PlayerServe(m, null, 2));
		Assert.Equal(0, m.Get<int>(m.mc, "serveIndex"));
		Assert.DoesNotContain(Fsm.all.Skip(from), e => e.Contains("fault"));
		Assert.True(m.serve.tennisBallDummy.activeSelf);
	}

	[Fact]
	public void ServeLongIsAFaultCallThenADoubleFaultGivesThePoint()
	{
		Match m = Served(new string[0]);
		// Aimed past the service line, so the umpire calls the serve long.
		Assert.True(PointScene.PlayerServe(m, new Vector2(-2, 6.9f), 0.4f));
		PointScene.Follow(m);
		Assert.Equal(new[] { "audioHits:faultCallLongUmpire", "chairUmp:raiseArmOutCall" }, Fsm.all.Where(e => e.Contains("Call")));
		Assert.Equal("2ND SERVE", m.mc.pointsString);
		Assert.True(PointScene.PlayerServe(m, new Vector2(-2, 6.9f), 0.4f));
		PointScene.Follow(m);
		Assert.Equal(2, Fsm.all.Count(e => e == "audioHits:faultCallLongUmpire"));
		Assert.Equal(1, m.Get<int>(m.mc, "doubleFaultsPlayer"));
		Assert.Equal("0 - 15", m.mc.pointsString);
	}

	[Fact]
	public void RallyOutIsAnOutCallAndAnUnforcedError()
	{
		Match m = MatchScene.Start(new string[0]);
		Assert.Equal("outCallLongUmpire raiseArmOutCall", PointScene.Play(m, "error"));
		Assert.Equal(1, m.Get<int>(m.mc, "unforcedErrorAI"));
		Assert.Equal("15 - 0", m.mc.pointsString);
	}

	[Fact]
	public void DeuceAndAdvantageInTheSavedLanguage()
	{
		Match m = MatchScene.Start(new[] { "Language=Italian" });
		// With the player serving, aces go to the player and winners to the AI, so three of each
		// make deuce; after the AI's advantage and one ace, two more aces win the game and pass
		// the serve.
		Play(m, "ace ace ace winner winner winner");
		Assert.Equal("PARITÀ", m.mc.pointsString);
		Play(m, "winner");
		Assert.Equal("VANTAGGIO\nAI", m.mc.pointsString);
		Play(m, "ace");
		Assert.Equal("PARITÀ", m.mc.pointsString);
		Play(m, "ace ace");
		Assert.Equal(1, m.mc.gamesPlayer);
		Assert.Equal(1, m.mc.whoServesIndex);
	}

	[Fact]
	public void SetNeedsTwoGamesClear()
	{
		Match m = MatchScene.Start(new[] { "gamesPerSet=1" });
		// At 1-0 a set of one game is not over; the AI serves next, its four lost points make it
		// 2-0, and the set ends.
		Play(m, "ace ace ace ace");
		Assert.False(PointScene.Ended(m));
		Play(m, "winner winner winner winner");
		Assert.True(PointScene.Ended(m));
		Assert.Equal(2, m.mc.gamesPlayer);
	}

	[Fact]
	public void TiebreakAtOneAllIsWonByTwoPointsAndEndsTheMatch()
	{
		Match m = MatchScene.Start(new[] { "gamesPerSet=1" });
		// The loop stops at the first ended match; Serves scripts the points, and at index 19,
		// with games at 1-1, the tiebreak has begun at 0-0.
		for (int i = 0; i < PointScene.Serves.Length && !PointScene.Ended(m); i++)
		{
			PointScene.Play(m, PointScene.Serves[i]);
			if (i == 19) Assert.Equal("TIEBREAK\n0 - 0", m.mc.pointsString);
			if (i == 33) Assert.Equal("TIEBREAK\n6 - 6", m.mc.pointsString);
			if (i == 34) Assert.Equal("MATCH POINT", m.mc.pointsString);
		}
		Assert.True(PointScene.Ended(m));
		Assert.True(m.mc.playerWins);
		Assert.Equal(new[] { 2, 1 }, new[] { m.mc.gamesPlayer, m.mc.gamesAI });
	}
}
