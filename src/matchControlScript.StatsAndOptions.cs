/*
 * Builds the end-of-match summary, keeps the scoreboard and serve order current, spawns a skid
 * mark where the ball bounced, and handles pause, control layout, camera, ball size and graphics
 * presets. All localized text comes from comparing the PlayerPrefs "Language" string with ten
 * fixed names; when none matches, the label keeps whatever text it had. Each settings method saves
 * its choice under a PlayerPrefs key ("cameraPref", "ballSize", "graphicsPref") and applies it at
 * once. The exception is ball size, which only records a pending index and raises switchBallSize.
 * pauseGame and unpauseGame switch the same set of panels, controls, footstep audio and ads
 * between the two states.
 */
using UnityEngine;
using System.Collections;

public partial class matchControlScript : MonoBehaviour {

	/// <summary>
	/// The result line is always written from the winner's side: winner's name first, then the
	/// winner's game count. If the player wins 6-3, English gives "Name def. AI 6-3". If the AI
	/// wins with gamesAI 6 and gamesPlayer 4, it gives "AI def. Name 6-4".
	/// </summary>
	public void showStats() // shows stats in stats pane
	{
		// The upsell ad and the challenge are hidden before the stats pane is filled, so neither
		// stays over it.
		upsellAd.SetActive(false);
		
		disableChallenge();
		
		if (playerWins==true)
		{
			if (PlayerPrefs.GetString("Language") == "English")
			{
				finalScoreLabel.text = playerNameString + " def. " + aiNameString + " " + gamesPlayer + "-" + gamesAI;
			}
			else if (PlayerPrefs.GetString("Language") == "French")
			{
				finalScoreLabel.text = playerNameString + " a battu " + aiNameString + " " + gamesPlayer + "-" + gamesAI;
			}
			else if (PlayerPrefs.GetString("Language") == "Italian")
			{
				finalScoreLabel.text = playerNameString + " ha sconfitto " + aiNameString + " " + gamesPlayer + "-" + gamesAI;
			}
			else if (PlayerPrefs.GetString("Language") == "Spanish")
			{
				finalScoreLabel.text = playerNameString + " le ha ganado a " + aiNameString + " " + gamesPlayer + "-" + gamesAI;
			}
			else if (PlayerPrefs.GetString("Language") == "German")
			{
				finalScoreLabel.text = playerNameString + " besiegte " + aiNameString + " " + gamesPlayer + "-" + gamesAI;
			}
			else if (PlayerPrefs.GetString("Language") == "Japanese")
			{
				// Japanese and Korean put the verb after both names, so the score sits inside the
				// sentence rather than at the end.
				finalScoreLabel.text = playerNameString + "が" + aiNameString + "を" + gamesPlayer + "-" + gamesAI + "で破りました。";
			}
			else if (PlayerPrefs.GetString("Language") == "Korean")
			{
				finalScoreLabel.text = playerNameString + "님이 " + aiNameString + "를 " + gamesPlayer + "-" + gamesAI + "로 이겼습니다.";
			}
			else if (PlayerPrefs.GetString("Language") == "Chinese")
			{
				// The Chinese form puts the score before the verb and the loser's name last.
				finalScoreLabel.text = playerNameString + "以" + gamesPlayer + "-" + gamesAI + "打败" + aiNameString;
			}
			else if (PlayerPrefs.GetString("Language") == "Arabic")
			{
				finalScoreLabel.text = playerNameString + " هزم " + aiNameString + " " + gamesPlayer + "-" + gamesAI;
			}
			else if (PlayerPrefs.GetString("Language") == "Russian")
			{
				finalScoreLabel.text = playerNameString + " победил " + aiNameString + " " + gamesPlayer + "-" + gamesAI;
			}
		}
		
		else //AI WINS
		{
			if (PlayerPrefs.GetString("Language") == "English")
			{
				finalScoreLabel.text = aiNameString + " def. " + playerNameString + " " + gamesAI + "-" + gamesPlayer;
			}
			else if (PlayerPrefs.GetString("Language") == "French")
			{
				finalScoreLabel.text = aiNameString + " a battu " + playerNameString + " " + gamesAI + "-" + gamesPlayer;
			}
			else if (PlayerPrefs.GetString("Language") == "Italian")
			{
				finalScoreLabel.text = aiNameString + " ha sconfitto " + playerNameString + " " + gamesAI + "-" + gamesPlayer;
			}
			else if (PlayerPrefs.GetString("Language") == "Spanish")
			{
				finalScoreLabel.text = aiNameString + " le ha ganado a " + playerNameString + " " + gamesAI + "-" + gamesPlayer;
			}
			else if (PlayerPrefs.GetString("Language") == "German")
			{
				finalScoreLabel.text = aiNameString + " besiegte " + playerNameString + " " + gamesAI + "-" + gamesPlayer;
			}
			else if (PlayerPrefs.GetString("Language") == "Japanese")
			{
				finalScoreLabel.text = aiNameString + "が" + playerNameString + "を" + gamesAI + "-" + gamesPlayer + "で破りました。";
			}
			else if (PlayerPrefs.GetString("Language") == "Korean")
			{
				finalScoreLabel.text = aiNameString + "님이 " + playerNameString + "를 " + gamesAI + "-" + gamesPlayer + "로 이겼습니다.";
			}
			else if (PlayerPrefs.GetString("Language") == "Chinese")
			{
				finalScoreLabel.text = aiNameString + "以" + gamesAI + "-" + gamesPlayer + "打败" + playerNameString;
			}
			else if (PlayerPrefs.GetString("Language") == "Arabic")
			{
				finalScoreLabel.text = aiNameString + " هزم " + playerNameString + " " + gamesAI + "-" + gamesPlayer;
			}
			else if (PlayerPrefs.GetString("Language") == "Russian")
			{
				finalScoreLabel.text = aiNameString + " победил " + playerNameString + " " + gamesAI + "-" + gamesPlayer;
			}
		}
		
		// rewardText is empty, so each branch below sets the label to the bare message.
		string rewardText = "";
		//CHECK IF UNLOCKING A TOURNAMENT
		if (newQuickMatchUnlocked)
		{
			audioFSM.Fsm.Event("reward"); //reward sound  
			
			if (PlayerPrefs.GetString("Language") == "English")
			rewardLabel.text = rewardText + "New quick match unlocked!";
			else if (PlayerPrefs.GetString("Language") == "French")
			rewardLabel.text = rewardText + "Un nouveau match de tennis est déverrouillé.";
			else if (PlayerPrefs.GetString("Language") == "Italian")
			rewardLabel.text = rewardText + "Un nuovo incontro di tennis è sbloccato.";
			else if (PlayerPrefs.GetString("Language") == "Spanish")
			rewardLabel.text = rewardText + "Un nuevo partido de tenis está desbloqueado.";
			else if (PlayerPrefs.GetString("Language") == "German")
			rewardLabel.text = rewardText + "Ein neues Spiel wird entriegelt.";
			else if (PlayerPrefs.GetString("Language") == "Japanese")
			rewardLabel.text = rewardText + "新しいゲームがリリース.";
			else if (PlayerPrefs.GetString("Language") == "Korean")
			rewardLabel.text = rewardText + "새로운 테니스 경기의 잠금이 해제됩니다.";
			else if (PlayerPrefs.GetString("Language") == "Chinese")
			rewardLabel.text = rewardText + "一个新的网球比赛被解锁。";
			else if (PlayerPrefs.GetString("Language") == "Arabic")
			rewardLabel.text = rewardText + ".مباراة جديدة فتحت";
			else if (PlayerPrefs.GetString("Language") == "Russian")
			rewardLabel.text = rewardText + "Новый теннисный матч разблокирован.";
		}
		
		//CHECK IF UNLOCKING LOB OR DROPSHOT
		else if (lobUnlocked)
		{
			if (PlayerPrefs.GetString("Language") == "English")
			rewardLabel.text = rewardText + "A new shot is available. Double-tap T to hit a lob.";
			else if (PlayerPrefs.GetString("Language") == "French")
			rewardLabel.text = rewardText + "Un nouveau coup est disponible. Appuyez deux fois T pour effectuer un lob.";
			else if (PlayerPrefs.GetString("Language") == "Italian")
			rewardLabel.text = rewardText + "Nuovo tiro disponibile. Tocca due volte T per eseguire un pallonetto.";
			else if (PlayerPrefs.GetString("Language") == "Spanish")
			rewardLabel.text = rewardText + "Hay un tiro nuevo disponible. Toca T dos veces para lanzar un globo.";
			else if (PlayerPrefs.GetString("Language") == "German")
			rewardLabel.text = rewardText + "Ein neuer Versuch ist verfügbar. Tippe T zweimal an, um einen Lob zu spielen.";
			else if (PlayerPrefs.GetString("Language") == "Japanese")
			rewardLabel.text = rewardText + "新しいショットがご利用できます。 Tをダブルタップしてロブを打つ。";
			else if (PlayerPrefs.GetString("Language") == "Korean")
			rewardLabel.text = rewardText + "새로운 샷이 가능합니다. T를 두 번 탭하여 로브를 치세요.";
			else if (PlayerPrefs.GetString("Language") == "Chinese")
			rewardLabel.text = rewardText + "有一次新击球。双击T可打一个吊高球";
			else if (PlayerPrefs.GetString("Language") == "Arabic")
			rewardLabel.text = rewardText + ".اضغط ضغطًا مزدوجًا على T لإطلاق ضربة مقوسة. تتوفر ضربة جديدة";
			else if (PlayerPrefs.GetString("Language") == "Russian")
			rewardLabel.text = rewardText + "Доступен новый удар. Коснитесь дважды T, чтобы сделать свечу.";
			
			audioFSM.Fsm.Event("reward"); //reward sound  
		}
		
		else if (dropshotUnlocked)
		{
			if (PlayerPrefs.GetString("Language") == "English")
			rewardLabel.text = rewardText + "A new shot is available. Double-tap S to hit a dropshot.";
			else if (PlayerPrefs.GetString("Language") == "French")
			rewardLabel.text = rewardText + "Un nouveau coup est disponible. Appuyez deux fois S pour effectuer un amorti.";
			else if (PlayerPrefs.GetString("Language") == "Italian")
			rewardLabel.text = rewardText + "Nuovo tiro disponibile. Tocca due volte S per eseguire una palla corta.";
			else if (PlayerPrefs.GetString("Language") == "Spanish")
			rewardLabel.text = rewardText + "Hay un tiro nuevo disponible. Toca S dos veces para lanzar una dejada.";
			else if (PlayerPrefs.GetString("Language") == "German")
			rewardLabel.text = rewardText + "Ein neuer Versuch ist verfügbar. Tippe S zweimal an, um einen Stoppball zu spielen.";
			else if (PlayerPrefs.GetString("Language") == "Japanese")
			rewardLabel.text = rewardText + "新しいショットがご利用できます。Sをダブルタップしてドロップショットを打つ。";
			else if (PlayerPrefs.GetString("Language") == "Korean")
			rewardLabel.text = rewardText + "새로운 샷이 가능합니다. S를 두 번 탭하여 드롭샷을 치세요.";
			else if (PlayerPrefs.GetString("Language") == "Chinese")
			rewardLabel.text = rewardText + "有一次新击球。双击S可打一个吊小球。";
			else if (PlayerPrefs.GetString("Language") == "Arabic")
			rewardLabel.text = rewardText + ".اضغط ضغطًا مزدوجًا على S لإطلاق ضربة قصيرة. تتوفر ضربة جديدة";
			else if (PlayerPrefs.GetString("Language") == "Russian")
			rewardLabel.text = rewardText + "Доступен новый удар. Коснитесь дважды S, чтобы  сделать укорченный удар.";
			
			audioFSM.Fsm.Event("reward"); //reward sound  
		}
		
		else //not unlocking anything new in this game
		{
			// Only this branch clears the label. If an unlock flag is set but the language is
			// unrecognized, the previous match's text stays.
			rewardLabel.text = ""; //clear label from previous game  
		}
		
		//SET POST GAME STATS AND DISPLAY
		nameAIlabel.text = aiNameString;
		namePlayerLabel.text = playerNameString;
		acesAIlabel.text = acesAI.ToString();
		acesPlayerLabel.text = acesPlayer.ToString();
		doubleFaultAIlabel.text = doubleFaultsAI.ToString();
		doubleFaultPlayerLabel.text = doubleFaultsPlayer.ToString();
		
		// The zero check avoids dividing by zero before any first serve has been counted. Example:
		// 7 points won out of 10 gives 100*7/10 = 70, shown as "70%".
		if (firstServePointsAI==0)
		firstServePercentAI = 0;
		else
		firstServePercentAI = Mathf.Round((100*firstServePointsWonAI)/firstServePointsAI);
		
		if (firstServePointsPlayer==0)
		firstServePercentPlayer = 0;
		else
		firstServePercentPlayer = Mathf.Round((100*firstServePointsWonPlayer)/firstServePointsPlayer);
		
		firstServePercAIlabel.text = firstServePercentAI+"%";
		firstServePercPlayerLabel.text = firstServePercentPlayer+"%";
		netPointsWonAIlabel.text = netPointsWonAI.ToString();
		netPointsWonPlayerLabel.text = netPointsWonPlayer.ToString();
		winnersAIlabel.text = winnerAI.ToString();
		winnersPlayerLabel.text = winnerPlayer.ToString();
		unforcedErrorsAIlabel.text = unforcedErrorAI.ToString();
		unforcedErrorsPlayerLabel.text = unforcedErrorPlayer.ToString();
	}
	
	/// <summary>
	/// The same updateLabel event goes to six FSMs, covering games, points and the serving marker
	/// for each side, so every part of the scoreboard refreshes together.
	/// </summary>
	public void updateScoreBoard()
	{
		aiGameScoreFSM.Fsm.Event(updateLabel);
		aiPointScoreFSM.Fsm.Event(updateLabel);
		isAIservingFSM.Fsm.Event(updateLabel);
		playerGameScoreFSM.Fsm.Event(updateLabel);   
		playerPointScoreFSM.Fsm.Event(updateLabel);   
		isPlayerServingFSM.Fsm.Event(updateLabel);   
	}
	
	/// <summary>
	/// Does nothing unless pointOn is set. serveBoxIndex alternates with the parity of total
	/// points: AI 2 and player 1 sum to 3, which gives box 1.
	/// </summary>
	public void whoServes(){
		if (pointOn) {
			var pointsSum = internalPointsAI + internalPointsPlayer;
			if (pointsSum % 2 == 0) {
				serveBoxIndex = 0;
			} else {
				serveBoxIndex = 1;
			}
			
			// In a normal game the server follows the parity of games played. At 4-3 the sum is 7,
			// so whoServesIndex is 1.
			if (!isTiebreak) {
				var gameSum = gamesPlayer + gamesAI;
				if (gameSum % 2 == 0) { //even games get 0, odd get 1
					whoServesIndex = 0;
				} else {
					whoServesIndex = 1;
				}
			}
			else //isTiebreak
			{
				// In a tiebreak the server changes only when the point total is odd, serveIndex is
				// 0 and the serve is not a let. That flips after point 1, keeps the server at 2,
				// and flips again at 3, which gives one serve and then two each. Every call that
				// meets these conditions advances the index again.
				if (pointsSum % 2 == 1 && serveIndex == 0 && !isLet) {
					whoServesIndex += 1;
				}
				
				// Wraps the index back to 0 after 1, so the two servers alternate.
				if (whoServesIndex > 1) {
					whoServesIndex = 0;
				}
			}
		}
	}
	
	/// <summary>
	/// Coroutine that waits one frame, then loads the "skidMarkPS" resource at the bounce point. It
	/// lifts the mark to y 0.02 and keeps the reference in skidMarkGO, replacing any earlier one.
	/// </summary>
	public IEnumerator createSkidMark()
	{
		yield return null;
		
		float offsetZ = 0.1f;
		// The mark is shifted 0.1 along z toward the player's half. With a bounce at z 5 and the
		// player at z -10, it lands at z 4.9.
		if (playerTransform.position.z >= 0){
			//do nothing;
		} else {
			offsetZ = -offsetZ;
		}
		
		skidMarkGO = (GameObject)Instantiate(Resources.Load("skidMarkPS"), new Vector3(bouncePosition.x, 0.02f, bouncePosition.z + offsetZ), Quaternion.Euler(0,0,0));
	}
	
	
	
	
	/// <summary>
	/// Has no effect while dontAllowPause is set.
	/// </summary>
	public void pauseGame()
	{
		if (!dontAllowPause){
			gamePaused = true;
			
			// Setting timeScale to 0 stops time-scaled updates but does not stop playing audio, so
			// footsteps are paused directly.
			playerLocomotionScript.pauseFootstepAudio();
			aiLocomotionScript.pauseFootstepAudio();
			
			Time.timeScale = 0.0f;
			joystickControls.SetActive(false);
			pauseScreenPanel.SetActive(true);
			gameScreenPanel.SetActive(false);
			dummyControls.SetActive(false);
			// The challenge is hidden only if it was showing, and unpauseGame uses
			// challengeShowing to bring it back.
			if (challengeShowing)
			challengeParent.SetActive(false);
			//remove banner ad
			if (!isUnlockedApp)
			{
				// Outside the unlocked app, the AdMob banner is hidden on every build except
				// Kindle, and the upsell ad is hidden when it is in use.
				if (!isKindle){
					AdMobAndroid.hideBanner( true );
				}
				
				if (useUpsellAd)
				upsellAd.SetActive(false);
			}
			
		}
	}
	
	/// <summary>
	/// Unlike pauseGame, this runs with no dontAllowPause check. It restores normal time, hides the
	/// dummy controls, resizes the real controls and makes them active again.
	/// </summary>
	public void unpauseGame()
	{
		
		gamePaused = false;
		
		Time.timeScale = 1.0f;
		joystickControls.SetActive(true);
		pauseScreenPanel.SetActive(false);
		gameScreenPanel.SetActive(true);
		dummyControls.SetActive(false);
		actualControlSize();
		// challengeParent is always reactivated, but enableChallenge runs only if a challenge was
		// showing when the game paused.
		challengeParent.SetActive(true);
		if (challengeShowing)
		enableChallenge();
		playerLocomotionScript.activateActualControls();
		// When matchIndex is 1000, the slice button is hidden again after the real controls come
		// back.
		if (matchIndex==1000){
			playerLocomotionScript.hideSliceButton();
		}
		
		playerLocomotionScript.unpauseFootstepAudio();
		aiLocomotionScript.unpauseFootstepAudio();
		
		// The upsell ad comes back only in the locked app, when upsell is in use and matchIndex is
		// below 1000.
		if (!isUnlockedApp && useUpsellAd && matchIndex<1000)
		upsellAd.SetActive(true);
		
	}
	
	/// <summary>
	/// Shows the dummy controls at their starting size and points the player's input at them.
	/// adjustControlsDone only hides the dummy set; the real controls are restored by unpauseGame.
	/// </summary>
	public void adjustControls()
	{
		dummyControls.SetActive(true);
		initialDummySize();
		playerLocomotionScript.activateDummyControls();
	}
	
	public void adjustControlsDone()
	{
		dummyControls.SetActive(false);   
	}
	
	public void cameraAbove()
	{
		GameObject cameraJouObj = GameObject.FindWithTag("MainCamera");
		// BroadcastMessage reaches the tagged camera object and all its children.
		// DontRequireReceiver means no error is raised if none has a handler.
		cameraJouObj.BroadcastMessage("setCameraAbove", SendMessageOptions.DontRequireReceiver);  //'Switch camera to Above
		
		// The camera preference is 1 for above and 0 for behind, matching cameraBehind.
		PlayerPrefs.SetInt("cameraPref", 1);   
	}
	
	public void cameraBehind()
	{
		GameObject cameraJouObj = GameObject.FindWithTag("MainCamera");
		cameraJouObj.BroadcastMessage("setCameraBehind", SendMessageOptions.DontRequireReceiver);  //'Switch camera to behind
		
		PlayerPrefs.SetInt("cameraPref", 0);   
	}
	
	/// <summary>
	/// Saves the choice and marks a pending change. The ball itself is swapped by whatever code
	/// reads switchBallSize and nextBallSizeIndex.
	/// </summary>
	public void setLargeBall()
	{
		
		PlayerPrefs.SetInt("ballSize", 1); 
		
		nextBallSizeIndex = 1;
		switchBallSize = true;
	}
	
	public void setSmallBall()
	{
		
		PlayerPrefs.SetInt("ballSize", 0); 
		
		nextBallSizeIndex = 0;
		switchBallSize = true;
	}
	
	//GRAPHICS INITIALIZATIONS
	
	public void graphicsMinimum(){
		
		// Minimum preset: all tagged shadows and the racquet shadow are turned off, characters go
		// to low LOD, and the resolution is halved. Physics runs at a 0.015 s step, about 67 steps
		// per second, with a 30 fps target, and the preference is saved as 0.
		GameObject[] shadowArray = GameObject.FindGameObjectsWithTag("shadow");
		FS_ShadowSimple fsShadowScript;
		foreach (GameObject shadowObj in shadowArray)
		{
			fsShadowScript = (FS_ShadowSimple)shadowObj.GetComponent(typeof(FS_ShadowSimple));
			fsShadowScript.enabled = false;
		}
		//Player racquet shadow
		GameObject racquetObj = GameObject.FindWithTag("playerRacquet");
		fsShadowScript = (FS_ShadowSimple)racquetObj.GetComponent(typeof(FS_ShadowSimple));
		fsShadowScript.enabled = false;
		
		
		GameObject[] LODarray = GameObject.FindGameObjectsWithTag("manageLODs");
		
		foreach (GameObject lodObj in LODarray)
		{
			lodObj.BroadcastMessage("lowLOD", SendMessageOptions.DontRequireReceiver); //change character to LOW
		}
		// Uses the native size saved in PlayerPrefs, and the int cast truncates: a width of 1125
		// becomes 562.
		Screen.SetResolution((int)(PlayerPrefs.GetInt("nativeScreenWidth")*0.5f), (int)(PlayerPrefs.GetInt("nativeScreenHeight")*0.5f), true, 60);
		Time.fixedDeltaTime = 0.015f;
		PlayerPrefs.SetInt("graphicsPref", 0);   
		
		Light playerLight;
		// All three presets set this light to the same 1.3 intensity, so switching presets never
		// changes it.
		playerLight = (Light) GameObject.FindWithTag("playerLight").GetComponent(typeof(Light));
		playerLight.intensity = 1.3f;
		Application.targetFrameRate = 30;
	}
	
	/// <summary>
	/// Medium preset: same as minimum, except it uses the full native resolution and a 60 fps
	/// target, and is saved as preference 1.
	/// </summary>
	public void graphicsMedium(){
		
		GameObject[] shadowArray = GameObject.FindGameObjectsWithTag("shadow");
		FS_ShadowSimple fsShadowScript;
		foreach (GameObject shadowObj in shadowArray)
		{
			fsShadowScript = (FS_ShadowSimple)shadowObj.GetComponent(typeof(FS_ShadowSimple));
			fsShadowScript.enabled = false;
		}
		//Player racquet shadow
		GameObject racquetObj = GameObject.FindWithTag("playerRacquet");
		fsShadowScript = (FS_ShadowSimple)racquetObj.GetComponent(typeof(FS_ShadowSimple));
		fsShadowScript.enabled = false;
		
		
		GameObject[] LODarray = GameObject.FindGameObjectsWithTag("manageLODs");
		
		foreach (GameObject lodObj in LODarray)
		{
			lodObj.BroadcastMessage("lowLOD", SendMessageOptions.DontRequireReceiver); //change character to LOW
		}
		
		Screen.SetResolution(PlayerPrefs.GetInt("nativeScreenWidth"), PlayerPrefs.GetInt("nativeScreenHeight"), true, 60);
		Time.fixedDeltaTime = 0.015f;
		PlayerPrefs.SetInt("graphicsPref", 1);   
		
		Light playerLight;
		playerLight = (Light) GameObject.FindWithTag("playerLight").GetComponent(typeof(Light));
		playerLight.intensity = 1.3f;
		Application.targetFrameRate = 60;
	}
	
	/// <summary>
	/// Maximum preset: shadows are turned on, characters go to high LOD, and the resolution is
	/// native. Physics uses a 0.01 s step (100 per second) with a 60 fps target, and the preference
	/// is saved as 2.
	/// </summary>
	public void graphicsMaximum(){
		
		GameObject[] shadowArray = GameObject.FindGameObjectsWithTag("shadow");
		FS_ShadowSimple fsShadowScript;
		foreach (GameObject shadowObj in shadowArray)
		{
			fsShadowScript = (FS_ShadowSimple)shadowObj.GetComponent(typeof(FS_ShadowSimple));
			fsShadowScript.enabled = true;
		}
		//Player racquet shadow
		GameObject racquetObj = GameObject.FindWithTag("playerRacquet");
		fsShadowScript = (FS_ShadowSimple)racquetObj.GetComponent(typeof(FS_ShadowSimple));
		fsShadowScript.enabled = true;
		
		
		GameObject[] LODarray = GameObject.FindGameObjectsWithTag("manageLODs");
		
		foreach (GameObject lodObj in LODarray)
		{
			lodObj.BroadcastMessage("highLOD", SendMessageOptions.DontRequireReceiver); //change character to HIGH
		}
		
		Screen.SetResolution(PlayerPrefs.GetInt("nativeScreenWidth"), PlayerPrefs.GetInt("nativeScreenHeight"), true, 60);
		Time.fixedDeltaTime = 0.01f;
		PlayerPrefs.SetInt("graphicsPref", 2);   
		
		Light playerLight;
		playerLight = (Light) GameObject.FindWithTag("playerLight").GetComponent(typeof(Light));
		playerLight.intensity = 1.3f;
		Application.targetFrameRate = 60;
	}
}
