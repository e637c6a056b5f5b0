/*
 * Builds a localized one-line match score for a UILabel. Games won are read from PlayerPrefs and
 * the leader's name comes from the player or AI matchup component. The code then picks a tied or
 * leading sentence for the language stored under "Language" and assigns it to
 * matchSummaryLabel.text.
 */
using System;

[Serializable]
public class matchSummary : UnityEngine.MonoBehaviour
{
	public UILabel matchSummaryLabel;
	
	public playerCharacterMatchup playerParentScript;
	
	public aiCharacterMatchup aiParentScript;
	
	/// <summary>
	/// Missing PlayerPrefs keys read as 0, so a fresh save shows a 0-0 tie.
	/// </summary>
	public virtual void showMatchSummary()
	{
		string summary = null;
		int aiGames = UnityEngine.PlayerPrefs.GetInt("player1_aiGames");
		int playerGames = UnityEngine.PlayerPrefs.GetInt("player1_playerGames");
		string leaderName = null;
		int leaderGames = 0;
		int trailerGames = 0;
		// The leader is chosen from the raw counts. For example, aiGames 3 and playerGames 1 give
		// the AI's name with leaderGames 3 and trailerGames 1, which in English reads "<name> is
		// winning 3-1."
		if (aiGames > playerGames)
		{
			leaderName = aiParentScript.aiName;
			leaderGames = aiGames;
			trailerGames = playerGames;
		}
		else if (aiGames < playerGames)
		{
			leaderName = playerParentScript.playerName;
			leaderGames = playerGames;
			trailerGames = aiGames;
		}
		string language = UnityEngine.PlayerPrefs.GetString("Language");
		// In a tie, leaderName stays null and the player's count is always printed first. For a
		// language not listed here, summary stays null.
		if (aiGames == playerGames)
		{
			if (language == "English")
			{
				summary = "The score is tied at " + playerGames + "-" + aiGames + ".";
			}
			else if (language == "French")
			{
				summary = "Le score est à égalité " + playerGames + "-" + aiGames + ".";
			}
			else if (language == "Italian")
			{
				summary = "Il punteggio è di " + playerGames + "-" + aiGames + " pari.";
			}
			else if (language == "Spanish")
			{
				summary = "El resultado es empate " + playerGames + "-" + aiGames + ".";
			}
			else if (language == "German")
			{
				summary = "Es steht unentschieden mit " + playerGames + "-" + aiGames + ".";
			}
			else if (language == "Japanese")
			{
				summary = "得点は" + playerGames + "-" + aiGames + "の引き分けです。";
			}
			else if (language == "Korean")
			{
				summary = "점수는 " + playerGames + "-" + aiGames + "로 동점입니다.";
			}
			else if (language == "Chinese")
			{
				summary = playerGames + "-" + aiGames + "平分。";
			}
			else if (language == "Arabic")
			{
				summary = "." + playerGames + "-" + aiGames + " النتيجة تعادل";
			}
			else if (language == "Russian")
			{
				summary = "Счет ничейный" + playerGames + "-" + aiGames + ".";
			}
		}
		else
		{
			// For a language not listed, the label shows only the leader's name.
			summary = leaderName;
			if (language == "English")
			{
				summary = summary + " is winning " + leaderGames + "-" + trailerGames + ".";
			}
			else if (language == "French")
			{
				summary = summary + " gagne " + leaderGames + "-" + trailerGames + ".";
			}
			else if (language == "Italian")
			{
				summary = summary + " vince " + leaderGames + "-" + trailerGames + ".";
			}
			else if (language == "Spanish")
			{
				summary = summary + " gana " + leaderGames + "-" + trailerGames + ".";
			}
			else if (language == "German")
			{
				summary = summary + " gewinnt " + leaderGames + "-" + trailerGames + ".";
			}
			else if (language == "Japanese")
			{
				summary = summary + " が" + leaderGames + "-" + trailerGames + "でリードしています。";
			}
			else if (language == "Korean")
			{
				summary = summary + " 님이 " + leaderGames + "-" + trailerGames + "로 이기고 있습니다.";
			}
			else if (language == "Chinese")
			{
				summary = summary + " 以" + leaderGames + "-" + trailerGames + "获胜。";
			}
			else if (language == "Arabic")
			{
				// Arabic puts the period first and the counts in trailer-leader order, with the
				// name placed last.
				summary = "." + trailerGames + "-" + leaderGames + " يفوز " + summary;
			}
			else if (language == "Russian")
			{
				summary = summary + " выигрывает " + leaderGames + "-" + trailerGames + ".";
			}
		}
		matchSummaryLabel.text = summary;
	}
}
