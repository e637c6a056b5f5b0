/*
 * Checks what ending a match does to saved progress. EndMatchJob.Start builds a match from
 * preference strings, End finishes it as a win or a loss, and the tests read the resulting
 * PlayerPrefs keys, labels and FSM events. Career supplies career-match preferences for the number
 * given, and Kept restarts from what the previous match saved.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using HutongGames.PlayMaker;
using UnityEngine;
using Xunit;

public class EndMatchTests
{
	static int Pref(string key) { return PlayerPrefs.GetInt(key); }

	[Fact]
	public void JobEndsAQuickMatchWinWithTheUnlockAndTheStats()
	{
		var output = new StringWriter();
		TextWriter before = Console.Out;
		Console.SetOut(output);
		try { EndMatchJob.Run(new[] { "matchIndex=2", "win" }); }
		finally { Console.SetOut(before); }
		Assert.Contains("quickMatchUnlocked: - -> 2", output.ToString());
		Assert.Contains("final score: Alex def. Rival 0-0", output.ToString());
		Assert.Contains("reward: New quick match unlocked!", output.ToString());
		Assert.Contains("matchEndFSM:endMatch", output.ToString());
	}

	[Fact]
	public void CareerWinMovesUpALevelAndARoundAndGivesCreditsOnANewHighestLevel()
	{
		Match m = EndMatchJob.Start(EndMatchJob.Career(8));
		// The save counter is read before the end, so the last assertion shows that ending the
		// match wrote PlayerPrefs again.
		int saves = PlayerPrefs.saves;
		EndMatchJob.End(m, true);
		Assert.Equal(9, Pref("player1gameLevel"));
		Assert.Equal(2, Pref("player1currentRound"));
		Assert.Equal(3, Pref("player1currentTournament"));
		Assert.Equal(2, Pref("player1trainingCredits"));
		Assert.InRange(Pref("player1ranking"), 906, 913);
		Assert.Equal(new[] { 30, 31, 0, 34 }, Enumerable.Range(1, 4).Select(i => Pref("player1_Round2_AI" + i)));
		Assert.Equal(11111, Pref("matchInProgress"));
		Assert.True(PlayerPrefs.saves > saves);
	}

	[Fact]
	public void CareerLossGoesBackToTheCheckpointAndDrawsTheNextTournamentOfTheTier()
	{
		Match m = EndMatchJob.Start(EndMatchJob.Career(14).Append("player1currentRound=2").ToArray());
		EndMatchJob.End(m, false);
		Assert.Equal(12, Pref("player1gameLevel"));
		Assert.Equal(1, Pref("player1currentRound"));
		Assert.Equal(10, Pref("player1currentTournament"));
		// Slot 5 is left out; the seven other bracket entries must be distinct AI numbers from 11
		// to 27.
		int[] bracket = new[] { 1, 2, 3, 4, 6, 7, 8 }.Select(i => Pref("player1tournament_AI" + i)).ToArray();
		Assert.All(bracket, ai => Assert.InRange(ai, 11, 27));
		Assert.Equal(7, bracket.Distinct().Count());
		Assert.Equal(0, Pref("player1trainingCredits"));
		Assert.Equal("Rival def. Alex 0-0", m.mc.finalScoreLabel.text);
	}

	[Fact]
	public void ResumedCareerMatchReloadsTheGamesSavedAfterEachGame()
	{
		Match m = EndMatchJob.Start(EndMatchJob.Career(4));
		for (int i = 0; i < 4; i++)
		{
			// The AI's ball went out while it was the player's turn: the player takes the point.
			m.mc.pointOn = true;
			m.mc.isPlayerTurn = true;
			// ballIsOut is private, so it is set through reflection before updateScore counts the
			// point; four such points make one game for the player.
			typeof(matchControlScript).GetField("ballIsOut", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(m.mc, true);
			m.mc.updateScore();
		}
		Engine.Step();
		Assert.Equal(22222, Pref("matchInProgress"));
		Assert.Equal(1, Pref("player1_playerGames"));

		// A second start from the kept preferences must rebuild the games, stats and score string
		// from the saved keys alone.
		Match resumed = EndMatchJob.Start(EndMatchJob.Kept());
		Assert.Equal(1, resumed.mc.gamesPlayer);
		Assert.Equal(4, resumed.Get<int>(resumed.mc, "unforcedErrorAI"));
		Assert.Equal("Alex is winning 1-0.", resumed.mc.pointsString);
	}

	[Fact]
	public void WinningTheFinalPresentsTheTrophyTheArrayNames()
	{
		// The trophy names come from a preference array of length 3 whose entry 1 is futuresCup;
		// the presented trophy is an instantiated copy, hence the (Clone) suffix on its name.
		Match m = EndMatchJob.Start(EndMatchJob.Career(2).Concat(new[] { "player1currentRound=3", "tournamentTrophy:length=3", "tournamentTrophy:1=futuresCup" }).ToArray());
		EndMatchJob.End(m, true);
		Assert.Equal("futuresCup(Clone)", m.mc.trophy.name);
		Assert.Equal(10, m.mc.trophy.layer);
		Assert.Equal("futuresCup", PlayerPrefs.GetString("lastTrophyWon"));
		Assert.Equal(new[] { "presentTrophy", "trophyReady" }, m.mc.matchEndFSM.Fsm.events);
		Assert.Contains("cheeringAudio:cheerLevel6", Fsm.all);
		Assert.Equal(new Vector3(0, 0, -7), m.player.transform.position);
		Assert.Equal(3, Pref("player1currentTournament"));
		Assert.Equal(1, Pref("player1currentRound"));
	}
}
