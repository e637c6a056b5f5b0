// The end of a match: the match scene with what its match-end state machine does (the stats pane after
// "endMatch", the trophy staging after "presentTrophy", the stats after "trophyReady"), the trophy prefabs that
// the saved tournamentTrophy array names, and a career as the menu left it (tier series, level, round, bracket).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;

public static class EndMatchJob
{
	// The career's sixteen series as the menu generated them: 1-2 futures, 3-6 challengers, 7-11 pro1, 12-15 slams.
	static readonly string[] tiers = { "futures", "futures", "futures", "challengers", "challengers", "challengers", "challengers",
		"pro1", "pro1", "pro1", "pro1", "pro1", "slams", "slams", "slams", "slams" };

	// The PlayerPrefs a career at level L starts a match with: that level (also the highest and the last one
	// reached), the first series of its tier, round 1, a drawn first-round bracket and a new match (11111).
	public static string[] Career(int level)
	{
		int series = level <= 2 ? 1 : level <= 8 ? 3 : level <= 20 ? 9 : 12;
		var p = new List<string> { "matchIndex=100", "matchInProgress=11111", "player1gameLevel=" + level, "player1highestGameLevel=" + level,
			"player1lastGameLevel=" + level, "player1currentTournament=" + series, "player1currentRound=1", "tournamentType:length=" + tiers.Length };
		for (int i = 0; i < tiers.Length; i++) p.Add("tournamentType:" + i + "=" + tiers[i]);
		int[] bracket = { 30, 36, 33, 31, 0, 38, 34, 40 };
		for (int i = 0; i < 8; i++) if (i != 4) p.Add("player1tournament_AI" + (i + 1) + "=" + bracket[i]);
		return p.ToArray();
	}

	// Starts the match and joins the match-end state machine and the trophy prefabs to the scene.
	public static Match Start(string[] prefs)
	{
		Match m = MatchScene.Start(new[] { "player1name=Alex" }.Concat(prefs).ToArray());
		m.mc.aiNameString = "Rival";
		foreach (string name in PlayerPrefsX.GetStringArray("tournamentTrophy").Distinct().Where(n => n != ""))
		{
			GameObject cup = new GameObject(name) { tag = "trophy" };
			cup.AddComponent<Renderer>();
			Resources.prefabs[name] = cup.MakePrefab();
		}
		var end = m.mc.matchEndFSM.Fsm;
		end.On("endMatch", m.mc.showStats);
		end.On("presentTrophy", m.mc.setupTrophyPresentation);
		end.On("trophyReady", m.mc.showStats);
		return m;
	}

	// Ends the match at once, as forceWin/forceLose do, and lets endMatch and the state machine finish.
	public static void End(Match m, bool win)
	{
		if (win) m.mc.forceWin(); else m.mc.forceLose();
		Engine.Run(1);
	}

	// What is kept in PlayerPrefs, as the key=value arguments that start the next match with it.
	public static string[] Kept()
	{
		return PlayerPrefs.All.Select(p => p.Key + "=" + (p.Value is float f ? f.ToString("0.0######", CultureInfo.InvariantCulture) : p.Value)).ToArray();
	}

	static string Career()
	{
		return "level " + PlayerPrefs.GetInt("player1gameLevel") + ", round " + PlayerPrefs.GetInt("player1currentRound") + ", tournament " +
			PlayerPrefs.GetInt("player1currentTournament") + ", ranking " + PlayerPrefs.GetInt("player1ranking") + ", credits " +
			PlayerPrefs.GetInt("player1trainingCredits") + ", bracket " + string.Join(" ", Enumerable.Range(1, 8).Select(i => PlayerPrefs.GetInt("player1tournament_AI" + i))) +
			", round 2 " + string.Join(" ", Enumerable.Range(1, 4).Select(i => PlayerPrefs.GetInt("player1_Round2_AI" + i))) + ", round 3 " + PlayerPrefs.GetInt("player1_Round3_AI1");
	}

	[Job("end-match", "matchIndex=N [level=L] [win|lose] [key=value ...]  end a match (level: a career at that level; tournamentTrophy:length=n tournamentTrophy:i=name: the trophies)")]
	public static void Run(string[] args)
	{
		int index = int.Parse(Scene.Arg(args, "matchIndex", "1"));
		bool win = !args.Contains("lose");
		string[] prefs = (index == 100 ? Career(int.Parse(Scene.Arg(args, "level", "0"))) : new string[0]).Concat(args.Where(a => !a.StartsWith("level="))).ToArray();
		Match m = Start(prefs);
		matchControlScript mc = m.mc;
		var before = PlayerPrefs.All.ToDictionary(p => p.Key, p => p.Value);
		int events = HutongGames.PlayMaker.Fsm.all.Count, saves = PlayerPrefs.saves;
		Console.WriteLine("match " + index + (m.Get<bool>(mc, "isCareerMatch") ? " (career)" : "") + ", games " + mc.gamesPlayer + "-" + mc.gamesAI + ", " + (win ? "forceWin" : "forceLose"));
		if (index == 100) Console.WriteLine("career before: " + Career());
		// A coroutine's error stops it and is logged, as Unity does (the trophy path needs the array to name a prefab).
		try { End(m, win); }
		catch (Exception e)
		{
			int t = m.Get<int>(mc, "trophyIndex");
			Console.WriteLine("endMatch stopped: " + (e.InnerException ?? e).GetType().Name + " (tournamentTrophy[" + t + "] = " +
				(PlayerPrefsX.GetStringArray("tournamentTrophy", "empty", 31).ElementAtOrDefault(t) ?? "none") + ")");
			Engine.Run(1);
		}
		if (index == 100) Console.WriteLine("career after:  " + Career());
		Console.WriteLine("PlayerPrefs changed (" + (PlayerPrefs.saves - saves) + " Save):");
		foreach (var p in PlayerPrefs.All.Where(p => !before.TryGetValue(p.Key, out object v) || !Equals(v, p.Value)))
			Console.WriteLine("  " + p.Key + ": " + (before.TryGetValue(p.Key, out object old) ? old : "-") + " -> " + p.Value);
		Console.WriteLine("controls shown: joystick " + m.joystick.activeSelf + ", game screen " + mc.gameScreenPanel.activeSelf);
		Console.WriteLine("unlocked: lob " + m.Get<bool>(mc, "lobUnlocked") + ", dropshot " + m.Get<bool>(mc, "dropshotUnlocked") + ", quick match " + m.Get<bool>(mc, "newQuickMatchUnlocked"));
		if (mc.matchEndFSM.Fsm.events.Contains("presentTrophy"))
			Console.WriteLine("trophy: " + mc.trophy.name + " at " + Scene.F(mc.trophy.transform.position) + ", layer " + mc.trophy.layer +
				", trophies on layer 10: " + GameObject.FindGameObjectsWithTag("trophy").Count(t => t.layer == 10) + ", player at " + Scene.F(m.player.transform.position));
		Console.WriteLine("final score: " + mc.finalScoreLabel.text);
		Console.WriteLine("reward: " + mc.rewardLabel.text);
		Console.WriteLine("stats (AI/player): names " + mc.nameAIlabel.text + "/" + mc.namePlayerLabel.text + ", aces " + mc.acesAIlabel.text + "/" + mc.acesPlayerLabel.text +
			", double faults " + mc.doubleFaultAIlabel.text + "/" + mc.doubleFaultPlayerLabel.text + ", 1st serve " + mc.firstServePercAIlabel.text + "/" + mc.firstServePercPlayerLabel.text +
			", net points " + mc.netPointsWonAIlabel.text + "/" + mc.netPointsWonPlayerLabel.text + ", winners " + mc.winnersAIlabel.text + "/" + mc.winnersPlayerLabel.text +
			", unforced errors " + mc.unforcedErrorsAIlabel.text + "/" + mc.unforcedErrorsPlayerLabel.text);
		Console.WriteLine("events: " + string.Join(" ", HutongGames.PlayMaker.Fsm.all.Skip(events)));
	}
}
