// The match summary: a label with matchSummary, the player's and the AI's parents with their matchup scripts.
using System;
using UnityEngine;

public static class SummaryScene
{
	// Builds the scene in the given language, with the player's saved name and the opponent's name, and runs
	// the first frame (the player's parent reads the saved name in Start).
	public static matchSummary Build(string language, string playerName, string aiName)
	{
		Scene.New();
		PlayerPrefs.SetString("Language", language);
		PlayerPrefs.SetString("player1name", playerName);
		matchSummary summary = Scene.Add<matchSummary>(Scene.Make("matchSummary"));
		summary.matchSummaryLabel = Scene.Add<UILabel>(Scene.Make("matchSummaryLabel"));
		summary.playerParentScript = Scene.Add<playerCharacterMatchup>(Scene.Make("playerParent"));
		summary.aiParentScript = Scene.Add<aiCharacterMatchup>(Scene.Make("aiParent"));
		summary.aiParentScript.aiName = aiName;
		Engine.Step();
		return summary;
	}

	// Saves the games as the match did and shows the summary; returns the label's text.
	public static string Show(matchSummary summary, int playerGames, int aiGames)
	{
		PlayerPrefs.SetInt("player1_playerGames", playerGames);
		PlayerPrefs.SetInt("player1_aiGames", aiGames);
		summary.showMatchSummary();
		return summary.matchSummaryLabel.text;
	}

	[Job("summary", "[Language=English]")]
	public static void Run(string[] args)
	{
		string language = Scene.Arg(args, "Language", "English");
		matchSummary summary = Build(language, "Alex", "Rival");
		Console.WriteLine("Language=" + language + " player1name=" + PlayerPrefs.GetString("player1name") + " -> playerName=" +
			summary.playerParentScript.playerName + ", aiName=" + summary.aiParentScript.aiName);
		foreach (var (p, a) in new[] { (4, 2), (3, 3) })
			Console.WriteLine("player1_playerGames=" + p + " player1_aiGames=" + a + " -> " + Show(summary, p, a));
	}
}
