/*
 * Turns the match's point, game and state counters into display strings and drives the end of a
 * match. displayScore maps internal point counts to tennis values, or to raw counts in a tiebreak.
 * It picks a localized headline for pointsString from the stored "Language" preference and builds
 * per-side strings and setScoreString, then refreshes the scoreboard and fires the label event on
 * gameScoreFSM. forceWin and forceLose set playerWins and start endMatch, which saves, hides
 * controls and then either signals the end-of-match FSM or spawns a trophy.
 * setupTrophyPresentation then places the player and signals that the trophy is ready.
 */
using UnityEngine;
using System.Collections;
using HutongGames.PlayMaker;

public partial class matchControlScript : MonoBehaviour {

	/// <summary>
	/// Rebuilds every score string from the current fields, so call it after each point or state
	/// change. Within each branch, later blocks overwrite pointsString, so the headline priority
	/// is: first-point text, then match point, then let, then second serve, then the plain score or
	/// deuce/advantage text.
	/// </summary>
	public virtual void displayScore () {
		// Regular games show tennis values; the tiebreak branch below shows raw point counts
		// instead.
		if (isTiebreak == false) {
			// Internal counts 0 to 4 map to 0, 15, 30, 40 and 50, and a count outside that range
			// leaves actualPointsPlayer at its previous value. A count of 4 gets its own text only
			// beside a 3, in the advantage cases below.
			if (internalPointsPlayer == 0){
								actualPointsPlayer = 0;
						} else if (internalPointsPlayer == 1){
					actualPointsPlayer = 15;
						} else if (internalPointsPlayer == 2){
					actualPointsPlayer = 30;
						} else if (internalPointsPlayer == 3){
					actualPointsPlayer = 40;
						} else if (internalPointsPlayer == 4){
					actualPointsPlayer = 50;
			}
			// Same mapping for the AI side, e.g. internalPointsAI 2 gives actualPointsAI 30.
			if (internalPointsAI == 0){
						actualPointsAI = 0;
			} else if (internalPointsAI == 1){
					actualPointsAI = 15;
			} else if (internalPointsAI == 2){
					actualPointsAI = 30;
			} else if (internalPointsAI == 3){
					actualPointsAI = 40;
			} else if (internalPointsAI == 4){
					actualPointsAI = 50;
			}
				// 3-3 is deuce, and the per-side strings still show 40 and 40. In every language
				// chain in this method, a stored language that matches none of the names leaves
				// pointsString as it was.
				if (internalPointsPlayer == 3 && internalPointsAI == 3){
				debugOnScreen3.guiText.text = "deuce";
					if ( PlayerPrefs.GetString("Language") == "English") {
					pointsString = "DEUCE";
					} else if ( PlayerPrefs.GetString("Language") == "French") {
					pointsString = "ÉGALITÉ";
					} else if ( PlayerPrefs.GetString("Language") == "Italian") {
					pointsString = "PARITÀ";
					} else if ( PlayerPrefs.GetString("Language") == "Spanish") {
					pointsString = "DEUCE";
					} else if ( PlayerPrefs.GetString("Language") == "German") {
					pointsString = "EINSTAND";
					} else if ( PlayerPrefs.GetString("Language") == "Japanese") {
					pointsString = "ジュース";
					} else if ( PlayerPrefs.GetString("Language") == "Korean") {
					pointsString = "듀스";
					} else if ( PlayerPrefs.GetString("Language") == "Chinese") {
					pointsString = "局末平分";
					} else if ( PlayerPrefs.GetString("Language") == "Arabic") {
					pointsString = ".تعادل عند نقطة 40-40";
					} else if ( PlayerPrefs.GetString("Language") == "Russian") {
					pointsString = "РОВНО";
					}

					pointsStringAI = actualPointsAI.ToString();
					pointsStringPlayer = actualPointsPlayer.ToString();
				} else if (internalPointsPlayer == 3 && internalPointsAI == 4){
				debugOnScreen3.guiText.text = "ad ai";
				if ( PlayerPrefs.GetString("Language") == "English") {
					pointsString = "Advantage\n" + aiNameString;
					} else if ( PlayerPrefs.GetString("Language") == "French") {
					pointsString = "AVANTAGE\n" + aiNameString;
					} else if ( PlayerPrefs.GetString("Language") == "Italian") {
					pointsString = "VANTAGGIO\n" + aiNameString;
					} else if ( PlayerPrefs.GetString("Language") == "Spanish") {
					pointsString = "VENTAJA\n" + aiNameString;
					} else if ( PlayerPrefs.GetString("Language") == "German") {
					pointsString = "VORTEIL\n" + aiNameString;
					} else if ( PlayerPrefs.GetString("Language") == "Japanese") {
					pointsString = "アドバンテージ\n" + aiNameString;
					} else if ( PlayerPrefs.GetString("Language") == "Korean") {
					pointsString = "어드밴티지\n" + aiNameString;
					} else if ( PlayerPrefs.GetString("Language") == "Chinese") {
					pointsString = "发球占先\n" + aiNameString;
					} else if ( PlayerPrefs.GetString("Language") == "Arabic") {
					pointsString = "أفضلية\n" + aiNameString;
					} else if ( PlayerPrefs.GetString("Language") == "Russian") {
					pointsString = "ПРЕИМУЩЕСТВО\n" + aiNameString;
					}

					pointsStringAI = "AD";
					pointsStringPlayer = "-";
				} else if (internalPointsPlayer == 4 && internalPointsAI == 3){
					debugOnScreen3.guiText.text = "ad player";
					if ( PlayerPrefs.GetString("Language") == "English") {
					pointsString = "Advantage\n" + playerNameString;
					} else if ( PlayerPrefs.GetString("Language") == "French") {
					pointsString = "AVANTAGE\n" + playerNameString;
					} else if ( PlayerPrefs.GetString("Language") == "Italian") {
					pointsString = "VANTAGGIO\n" + playerNameString;
					} else if ( PlayerPrefs.GetString("Language") == "Spanish") {
					pointsString = "VENTAJA\n" + playerNameString;
					} else if ( PlayerPrefs.GetString("Language") == "German") {
					pointsString = "VORTEIL\n" + playerNameString;
					} else if ( PlayerPrefs.GetString("Language") == "Japanese") {
					pointsString = "アドバンテージ\n" + playerNameString;
					} else if ( PlayerPrefs.GetString("Language") == "Korean") {
					pointsString = "어드밴티지\n" + playerNameString;
					} else if ( PlayerPrefs.GetString("Language") == "Chinese") {
					pointsString = "发球占先\n" + playerNameString;
					} else if ( PlayerPrefs.GetString("Language") == "Arabic") {
					pointsString = "أفضلية\n" + playerNameString;
					} else if ( PlayerPrefs.GetString("Language") == "Russian") {
					pointsString = "ПРЕИМУЩЕСТВО\n" + playerNameString;
					}

					pointsStringAI = "-";
					pointsStringPlayer = "AD";
				} else {
					if (whoServesIndex == 0) {
					pointsString = actualPointsPlayer + " - " + actualPointsAI;
				} else if (whoServesIndex == 1) {
					pointsString = actualPointsAI + " - " + actualPointsPlayer;
				}

					// The side strings hold the mapped value whoever serves, e.g. "15" for the AI
					// and "30" for the player in the example above.
					pointsStringAI = (actualPointsAI).ToString();
					pointsStringPlayer = (actualPointsPlayer).ToString();
				}
			// serveIndex 1 replaces the score headline with second-serve text; the score itself
			// stays in the per-side strings.
			if (serveIndex == 1){
				if ( PlayerPrefs.GetString("Language") == "English") {
					pointsString = "2ND SERVE";
				} else if ( PlayerPrefs.GetString("Language") == "French") {
					pointsString = "2E SERVICE";
				} else if ( PlayerPrefs.GetString("Language") == "Italian") {
					pointsString = "2° SERVIZIO";
				} else if ( PlayerPrefs.GetString("Language") == "Spanish") {
					pointsString = "SEGUNDO SERVICIO";
				} else if ( PlayerPrefs.GetString("Language") == "German") {
					pointsString = "2. AUFSCHLAG";
				} else if ( PlayerPrefs.GetString("Language") == "Japanese") {
					pointsString = "第二サーブ";
				} else if ( PlayerPrefs.GetString("Language") == "Korean") {
					pointsString = "2번째 서브";
				} else if ( PlayerPrefs.GetString("Language") == "Chinese") {
					pointsString = "第二次发球";
				} else if ( PlayerPrefs.GetString("Language") == "Arabic") {
					pointsString = "الإرسال الثاني";
				} else if ( PlayerPrefs.GetString("Language") == "Russian") {
					pointsString = "2ая ПОДАЧА";
				}
			}
			// A let overrides the second-serve text and names which serve is replayed, chosen by
			// serveIndex 0 or 1.
			if (isLet == true){
				if (serveIndex == 0){
					if ( PlayerPrefs.GetString("Language") == "English") {
						pointsString = "LET\n" + "1ST SERVE";
					} else if ( PlayerPrefs.GetString("Language") == "French") {
						pointsString = "REPRISE\n" + "1ER SERVICE";
					} else if ( PlayerPrefs.GetString("Language") == "Italian") {
						pointsString = "RIPETIZIONE\n" + "1° SERVIZIO";
					} else if ( PlayerPrefs.GetString("Language") == "Spanish") {
						pointsString = "DEJAR EL\n" + "PRIMER SERVICIO";
					} else if ( PlayerPrefs.GetString("Language") == "German") {
						pointsString = "WIEDERHOLUNG\n" + "1. AUFSCHLAG";
					} else if ( PlayerPrefs.GetString("Language") == "Japanese") {
						pointsString = "LET\n" + "第一サーブ";
					} else if ( PlayerPrefs.GetString("Language") == "Korean") {
						pointsString = "무효\n" + "1번째 서브";
					} else if ( PlayerPrefs.GetString("Language") == "Chinese") {
						pointsString = "让\n" + "发第一次球";
					} else if ( PlayerPrefs.GetString("Language") == "Arabic") {
						pointsString = "شبكة \n" + " الإرسال الأول";
					} else if ( PlayerPrefs.GetString("Language") == "Russian") {
						pointsString = "РАЗРЕШИТЬ\n" + "1УЮ ПОДАЧУ";
					}

				} else if (serveIndex == 1){
					if ( PlayerPrefs.GetString("Language") == "English") {
						pointsString = "LET\n" + "2ND SERVE";
					} else if ( PlayerPrefs.GetString("Language") == "French") {
						pointsString = "REPRISE\n" + "2E SERVICE";
					} else if ( PlayerPrefs.GetString("Language") == "Italian") {
						pointsString = "RIPETIZIONE\n" + "2° SERVIZIO";
					} else if ( PlayerPrefs.GetString("Language") == "Spanish") {
						pointsString = "DEJAR EL\n" + "SEGUNDO SERVICIO";
					} else if ( PlayerPrefs.GetString("Language") == "German") {
						pointsString = "WIEDERHOLUNG\n" + "2. AUFSCHLAG";
					} else if ( PlayerPrefs.GetString("Language") == "Japanese") {
						pointsString = "LET\n" + "第二サーブ";
					} else if ( PlayerPrefs.GetString("Language") == "Korean") {
						pointsString = "무효\n" + "2번째 서브";
					} else if ( PlayerPrefs.GetString("Language") == "Chinese") {
						pointsString = "让\n" + "发第二次球";
					} else if ( PlayerPrefs.GetString("Language") == "Arabic") {
						pointsString = "شبكة \n" + " الإرسال الثاني";
					} else if ( PlayerPrefs.GetString("Language") == "Russian") {
						pointsString = "РАЗРЕШИТЬ\n" + "2УЮ ПОДАЧУ";
					}

				}
			}
			// The hyphen after a name marks the server: whoServesIndex 0 with games 3-2 yields
			// "player1- 3\nAI  2".
			if (whoServesIndex == 0) {
				setScoreString = "player1- " + gamesPlayer + "\nAI  " + gamesAI;
			} else if (whoServesIndex == 1) {
				setScoreString = "player1  " + gamesPlayer + "\nAI-  " + gamesAI;
			}
			// Match point overrides every headline set above it.
			if(matchPoint == true){
				if ( PlayerPrefs.GetString("Language") == "English") {
					pointsString = "MATCH POINT";
				} else if ( PlayerPrefs.GetString("Language") == "French") {
					pointsString = "BALLE DE MATCH";
				} else if ( PlayerPrefs.GetString("Language") == "Italian") {
					pointsString = "PUNTO PARTITA";
				} else if ( PlayerPrefs.GetString("Language") == "Spanish") {
					pointsString = "PUNTO DE PARTIDO";
				} else if ( PlayerPrefs.GetString("Language") == "German") {
					pointsString = "MATCHBALL";
				} else if ( PlayerPrefs.GetString("Language") == "Japanese") {
					pointsString = "マッチポイント";
				} else if ( PlayerPrefs.GetString("Language") == "Korean") {
					pointsString = "매치 포인트";
				} else if ( PlayerPrefs.GetString("Language") == "Chinese") {
					pointsString = "决胜点";
				} else if ( PlayerPrefs.GetString("Language") == "Arabic") {
					pointsString = "نقطة واحدة للفوز بالمباراة";
				} else if ( PlayerPrefs.GetString("Language") == "Russian") {
					pointsString = "МАТЧ-ПОЙНТ";
				}


			}
			// On the first point, the headline becomes match information instead of the score.
			if (firstPoint == true) {
			// Early matches (matchIndex up to 10), or a matchInProgress preference of 11111, show
			// the games-per-set text; otherwise getMatchSummary supplies the headline.
			if (matchIndex <= 10 || PlayerPrefs.GetInt("matchInProgress") == 11111){
				if ( PlayerPrefs.GetString("Language") == "English") {
					pointsString = gamesPerSet + " GAME MATCH";
				} else if ( PlayerPrefs.GetString("Language") == "French") {
					pointsString = "NOMBRE DE \nPARTIES PAR SET: " + gamesPerSet;
				} else if ( PlayerPrefs.GetString("Language") == "Italian") {
					pointsString = "PARTITA A " + gamesPerSet + " GIOCHI";
				} else if ( PlayerPrefs.GetString("Language") == "Spanish") {
					pointsString = "PARTIDO DE " + gamesPerSet + " JUEGOS";
				} else if ( PlayerPrefs.GetString("Language") == "German") {
					pointsString = "MATCH MIT " + gamesPerSet + " SPIELEN";
				} else if ( PlayerPrefs.GetString("Language") == "Japanese") {
					pointsString = gamesPerSet + "ゲームマッチ";
				} else if ( PlayerPrefs.GetString("Language") == "Korean") {
					pointsString = gamesPerSet + "게임 경기";
				} else if ( PlayerPrefs.GetString("Language") == "Chinese") {
					pointsString = gamesPerSet + "局制比赛";
				} else if ( PlayerPrefs.GetString("Language") == "Arabic") {
					pointsString = "أشواط " + gamesPerSet + " مباراة من";
				} else if ( PlayerPrefs.GetString("Language") == "Russian") {
					pointsString = "МАТЧ ИЗ " + gamesPerSet + " ИГР";
				}

			} else {
				getMatchSummary();
			}

				// Checked only on the first point. matchIndex 100 writes 22222 into
				// matchInProgress, so the 11111 test above fails until that preference is changed
				// again.
				if (matchIndex == 100){
					PlayerPrefs.SetInt("matchInProgress", 22222);

				}

			}
			// The strings must be complete before the scoreboard refresh and the updateLabel event
			// read them.
			updateScoreBoard();
			gameScoreFSM.Fsm.Event(updateLabel);
		} else if (isTiebreak == true){
			if ( PlayerPrefs.GetString("Language") == "English") {
					pointsString = "TIEBREAK\n" + internalPointsPlayer + " - " + internalPointsAI;
				} else if ( PlayerPrefs.GetString("Language") == "French") {
					pointsString = "JEU DÉCISIF\n" + internalPointsPlayer + " - " + internalPointsAI;
				} else if ( PlayerPrefs.GetString("Language") == "Italian") {
					pointsString = "TIE-BREAK\n" + internalPointsPlayer + " - " + internalPointsAI;
				} else if ( PlayerPrefs.GetString("Language") == "Spanish") {
					pointsString = "TIEBREAK\n" + internalPointsPlayer + " - " + internalPointsAI;
				} else if ( PlayerPrefs.GetString("Language") == "German") {
					pointsString = "TIEBREAK\n" + internalPointsPlayer + " - " + internalPointsAI;
				} else if ( PlayerPrefs.GetString("Language") == "Japanese") {
					pointsString = "タイブレーク\n" + internalPointsPlayer + " - " + internalPointsAI;
				} else if ( PlayerPrefs.GetString("Language") == "Korean") {
					pointsString = "타이브레이크\n" + internalPointsPlayer + " - " + internalPointsAI;
				} else if ( PlayerPrefs.GetString("Language") == "Chinese") {
					pointsString = "平局决胜\n" + internalPointsPlayer + " - " + internalPointsAI;
				} else if ( PlayerPrefs.GetString("Language") == "Arabic") {
					pointsString = "شوط كسر التعادل\n" + internalPointsPlayer + " - " + internalPointsAI;
				} else if ( PlayerPrefs.GetString("Language") == "Russian") {
					pointsString = "ТАЙ-БРЕЙК\n" + internalPointsPlayer + " - " + internalPointsAI;
				}

			// There is no 15/30/40 mapping here; the side strings are the raw counts.
			pointsStringAI = (internalPointsAI).ToString();
			pointsStringPlayer = (internalPointsPlayer).ToString();
			if (whoServesIndex == 0) {
				setScoreString = "player1- " + gamesPlayer + "\nAI  " + gamesAI;
			} else if (whoServesIndex == 1) {
				setScoreString = "player1  " + gamesPlayer + "\nAI-  " + gamesAI;
			}
			// Same override order as in regular games: second serve first, then match point on
			// top.
			if (serveIndex == 1){
				if ( PlayerPrefs.GetString("Language") == "English") {
					pointsString = "2ND SERVE";
				} else if ( PlayerPrefs.GetString("Language") == "French") {
					pointsString = "2E SERVICE";
				} else if ( PlayerPrefs.GetString("Language") == "Italian") {
					pointsString = "2° SERVIZIO";
				} else if ( PlayerPrefs.GetString("Language") == "Spanish") {
					pointsString = "SEGUNDO SERVICIO";
				} else if ( PlayerPrefs.GetString("Language") == "German") {
					pointsString = "2. AUFSCHLAG";
				} else if ( PlayerPrefs.GetString("Language") == "Japanese") {
					pointsString = "第二サーブ";
				} else if ( PlayerPrefs.GetString("Language") == "Korean") {
					pointsString = "2번째 서브";
				} else if ( PlayerPrefs.GetString("Language") == "Chinese") {
					pointsString = "第二次发球";
				} else if ( PlayerPrefs.GetString("Language") == "Arabic") {
					pointsString = "الإرسال الثاني";
				} else if ( PlayerPrefs.GetString("Language") == "Russian") {
					pointsString = "2ая ПОДАЧА";
				}
			}
			if(matchPoint == true){
				if ( PlayerPrefs.GetString("Language") == "English") {
					pointsString = "MATCH POINT";
				} else if ( PlayerPrefs.GetString("Language") == "French") {
					pointsString = "BALLE DE MATCH";
				} else if ( PlayerPrefs.GetString("Language") == "Italian") {
					pointsString = "PUNTO PARTITA";
				} else if ( PlayerPrefs.GetString("Language") == "Spanish") {
					pointsString = "PUNTO DE PARTIDO";
				} else if ( PlayerPrefs.GetString("Language") == "German") {
					pointsString = "MATCHBALL";
				} else if ( PlayerPrefs.GetString("Language") == "Japanese") {
					pointsString = "マッチポイント";
				} else if ( PlayerPrefs.GetString("Language") == "Korean") {
					pointsString = "매치 포인트";
				} else if ( PlayerPrefs.GetString("Language") == "Chinese") {
					pointsString = "决胜点";
				} else if ( PlayerPrefs.GetString("Language") == "Arabic") {
					pointsString = "نقطة واحدة للفوز بالمباراة";
				} else if ( PlayerPrefs.GetString("Language") == "Russian") {
					pointsString = "МАТЧ-ПОЙНТ";
				}

			}


			// Same refresh order as in the regular branch.
			updateScoreBoard();

			gameScoreFSM.Fsm.Event(updateLabel);
		}
		// Clearing isTiebreak once either side has won means the next displayScore call takes the
		// regular branch.
		if (playerWins == true || aiWins == true) {
			isTiebreak = false;
		}
		// isLet and matchPoint are reset after every display, so the caller must set them again
		// before each call that should show them.
		isLet = false;
		matchPoint = false;
	}

	/// <summary>
	/// Sets only playerWins and leaves aiWins untouched. endMatch runs as a coroutine, so this
	/// method returns before saving finishes.
	/// </summary>
	public virtual void forceWin (){
		playerWins = true;
		StartCoroutine(endMatch());
	}
	/// <summary>
	/// Same path as forceWin, but with playerWins false.
	/// </summary>
	public virtual void forceLose () {
		playerWins = false;
		StartCoroutine(endMatch());
	}

	/// <summary>
	/// Ends the match in a fixed order: save, hide controls, disable the challenge, then hand
	/// control to matchEndFSM.
	/// </summary>
	public virtual IEnumerator endMatch () {
		// Yielding on the nested coroutine waits for saveGame to finish before anything else is
		// torn down.
		yield return StartCoroutine(saveGame());
		// Not awaited, so hiding the controls runs alongside the remaining steps.
		StartCoroutine(hideAllOnscreenControls());
		disableChallenge();
		// Without a trophy, the FSM gets "endMatch" directly; with one, the trophy is spawned
		// first and the FSM gets "presentTrophy" instead.
		if (needTrophyEvent == false) {
			matchEndFSM.Fsm.Event("endMatch");
		} else {
			// The stored array holds resource names; trophyIndex picks the one to award and must
			// fall within the array.
			string[] tournamentTrophyArray = PlayerPrefsX.GetStringArray ("tournamentTrophy", "empty", 31);
			// Spawned at z -100 with no rotation. The name at trophyIndex must match an asset
			// under a Resources folder for the load to find it.
			trophy = (GameObject) Instantiate (Resources.Load (tournamentTrophyArray [trophyIndex]), new Vector3 (0, 0, -100), Quaternion.Euler (0, 0, 0));
			// Records the name of the trophy that was awarded.
			PlayerPrefs.SetString("lastTrophyWon", tournamentTrophyArray[trophyIndex]);
			// Every object found with the "trophy" tag is moved to layer 10.
			GameObject[] trophies = GameObject.FindGameObjectsWithTag("trophy") ;
			for (int i = 0 , l = trophies.Length; i < l; i++){
				trophies[i].layer=10;
			}
			matchEndFSM.Fsm.Event("presentTrophy");
		}
	}

	/// <summary>
	/// Runs once the trophy is shown: it resets the AI animator, puts the trophy in the player's
	/// hand and centres the player, then signals matchEndFSM and the crowd audio.
	/// </summary>
	public virtual void setupTrophyPresentation () {
		// Started without waiting, so the player setup below runs in the same frame.
		StartCoroutine(aiStrokeScript.resetAnimator());
		playerStrokeScript.trophyInHand();
		// Transform.position returns a copy, so each axis change is made on a local and assigned
		// back. x becomes 0 and then z becomes -7, leaving y as it was.
		Vector3 position = playerTransform.position;
		position.x = 0 ;
		playerTransform.position = position;
		position = playerTransform.position;
		position.z = -7;
		playerTransform.position = position;
		// Sent after the player is placed, so states that react to "trophyReady" see the final
		// position.
		matchEndFSM.Fsm.Event("trophyReady");
		cheerAudioFSM.Fsm.Event(cheerLevel6);
	}



}
