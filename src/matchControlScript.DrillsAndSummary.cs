using UnityEngine;
using System.Collections;
using HutongGames.PlayMaker;

//basically the hub controller for the game - manages match flow and score
public partial class matchControlScript : MonoBehaviour {

	public void startTraining1018()
	{		
		//set ball machine var
		ballMachineControl = (ballMachineScript)GameObject.FindWithTag ("ballMachine").GetComponent (typeof(ballMachineScript));
		//set player transform for ball machine as child - otherwise updates wont work on timer mode
		ballMachineControl.getPlayerTransform ();

		//set ball machine stats for training
		ballMachineControl.ballTiming = 4.5f;
		// Sideline aim 0 to 1.5 and depth 8 to 10 give deep feeds near the centre. These values
		// are read when "getBallInterval" fires below, so they must be set before it.
		ballMachineControl.ballSidelineAimMin = 0f;
		ballMachineControl.ballSidelineAimMax = 1.5f;
		ballMachineControl.ballDepthAimMin = 8f;
		ballMachineControl.ballDepthAimMax = 10f;
		// Speed and shot index 0 are the defaults used by most drills here.
		ballMachineControl.ballSpeedIndex = 0;
		ballMachineControl.ballShotIndex = 0;
		//set alternate court sides to true
		ballMachineControl.alternateSides = true;
		//set forced shot type to false
		ballMachineControl.forceForehand = false;
		// Leave all three shot type flags off so that alternateSides alone decides forehand or
		// backhand.
		ballMachineControl.forceBackhand = false;
		ballMachineControl.randomShots = false;
		//get state machine to start machine
		ballMachineFSM = (PlayMakerFSM)ballMachineControl.GetComponent (typeof(PlayMakerFSM));
		//node to get ball path interval - formerly updateMatchBallMachine
		ballMachineFSM.Fsm.Event ("getBallInterval");
				
		//use this a few times for a half second delay to show controls
		//one called from the editor pane doesnt display properly because of delay time of start function on ball machine
		//this fixex it
		showMatchControls();

		//call event to actually start the machine and create first ball
		ballMachineFSM.Fsm.Event ("startBallMachine");

		//set the start turn
		isPlayerTurn = true;
		// The AI turn flag is cleared alongside isPlayerTurn so that only the player can strike
		// the first ball.
		aiStrokeScript.isAIturn = false;

		//reset rally variables
		bounceCount = 0;
		// bounceCount and pointOn are cleared so that a rally left over from the previous drill
		// does not count against this one.
		pointOn = false;

		//turn on the training variable to activate ball in panels area
		trainingOn = true;

		//need to reset both players locomotion control variables and turn player point on
		playerLocomotionScript.pointOn = false;
		// Locomotion pointOn is off while stroke pointOn is on, so the player can hit but movement
		// is reset for the drill.
		playerStrokeScript.pointOn = true;

		//swtich off all training containers for next training instruction
		serveContainerDeuce0.SetActive (false);
		// All four serve containers are hidden because they belong to the service drills and would
		// otherwise stay on screen.
		serveContainerAd0.SetActive (false);
		serveContainerDeuce1.SetActive (false);
		serveContainerAd1.SetActive (false);

		//reset hit count
		numHits = 0;

	}//end

	public void startTraining1015()
	{		
		//set ball machine var
		ballMachineControl = (ballMachineScript)GameObject.FindWithTag ("ballMachine").GetComponent (typeof(ballMachineScript));
		//set player transform for ball machine as child - otherwise updates wont work on timer mode
		ballMachineControl.getPlayerTransform ();

		ballMachineControl.ballTiming = 4.5f;
		// This is the same deep feed as 1018, but shifted out to sideline 2 to 3 for passing
		// shots.
		ballMachineControl.ballSidelineAimMin = 2f;
		ballMachineControl.ballSidelineAimMax = 3f;
		ballMachineControl.ballDepthAimMin = 8f;
		ballMachineControl.ballDepthAimMax = 10f;
		ballMachineControl.ballSpeedIndex = 0;
		ballMachineControl.ballShotIndex = 0;
		//set alternate court sides to true
		ballMachineControl.alternateSides = true;
		//set forced shot type to false
		ballMachineControl.forceForehand = false;
		ballMachineControl.forceBackhand = false;
		ballMachineControl.randomShots = false;
		//get state machine to start machine
		ballMachineFSM = (PlayMakerFSM)ballMachineControl.GetComponent (typeof(PlayMakerFSM));
		//node to get ball path interval - formerly updateMatchBallMachine
		ballMachineFSM.Fsm.Event ("getBallInterval");

		//use this a few times for a half second delay to show controls
		//one called from the editor pane doesnt display properly because of delay time of start function on ball machine
		//this fixex it
		showMatchControls();

		//call event to actually start the machine and create first ball
		ballMachineFSM.Fsm.Event ("startBallMachine");

		//set the start turn
		isPlayerTurn = true;
		aiStrokeScript.isAIturn = false;

		//reset rally variables
		bounceCount = 0;
		pointOn = false;

		//turn on the training variable to activate ball in panels area
		trainingOn = true;

		//need to reset both players locomotion control variables and turn player point on
		playerLocomotionScript.pointOn = false;
		// This follows the same point flags as the other drills. needPassingShot is also forced on
		// below.
		playerStrokeScript.pointOn = true;

		//explicitly set passing shot variable - for when player downgrades to 3 touches from 5
		playerStrokeScript.needPassingShot = true;

		//swtich off all training containers for next training instruction
		serveContainerDeuce0.SetActive (false);
		serveContainerAd0.SetActive (false);
		serveContainerDeuce1.SetActive (false);
		serveContainerAd1.SetActive (false);

		//reset hit count
		numHits = 0;

	}//end

	 //for drop shot training
	public void startTraining1016()
	{

		//set ball machine var
		ballMachineControl = (ballMachineScript)GameObject.FindWithTag ("ballMachine").GetComponent (typeof(ballMachineScript));
		//set player transform for ball machine as child - otherwise updates wont work on timer mode
		ballMachineControl.getPlayerTransform ();

		//set ball machine stats for training
		ballMachineControl.ballTiming = 4.5f;
		ballMachineControl.ballSidelineAimMin = 1f;
		ballMachineControl.ballSidelineAimMax = 2f;
		ballMachineControl.ballDepthAimMin = 1.5f;
		ballMachineControl.ballDepthAimMax = 2f;
		ballMachineControl.ballSpeedIndex = 0;
		// Shot index 2, together with a short depth of 1.5 to 2, sets up the drop shot feed. This
		// drill is fed one ball at a time with "singleShot" rather than by the timer.
		ballMachineControl.ballShotIndex = 2;
		//set alternate court sides to true
		ballMachineControl.alternateSides = true;
		//set forced shot type to false
		ballMachineControl.forceForehand = false;
		ballMachineControl.forceBackhand = false;
		ballMachineControl.randomShots = false;
		//get state machine to start machine
		ballMachineFSM = (PlayMakerFSM)ballMachineControl.GetComponent (typeof(PlayMakerFSM));
		//node to get ball path interval - formerly updateMatchBallMachine
		ballMachineFSM.Fsm.Event ("getBallInterval");

		//use this a few times for a half second delay to show controls
		//one called from the editor pane doesnt display properly because of delay time of start function on ball machine
		//this fixex it
		showMatchControls();

		//call event to actually start the machine and create first ball
		ballMachineFSM.Fsm.Event ("singleShot");

		//set the start turn
		isPlayerTurn = true;
		// The turn is reset after "singleShot" is sent, just as in the timer drills.
		aiStrokeScript.isAIturn = false;

		//reset rally variables
		bounceCount = 0;
		pointOn = false;

		//turn on the training variable to activate ball in panels area
		trainingOn = true;

		//need to reset both players locomotion control variables and turn player point on
		playerLocomotionScript.pointOn = false;
		playerStrokeScript.pointOn = true;

		//explicitly set passing shot variable - for when player downgrades to 3 touches from 5
		playerStrokeScript.needPassingShot = true;

		//swtich off all training containers for next training instruction
		serveContainerDeuce0.SetActive (false);
		serveContainerAd0.SetActive (false);
		serveContainerDeuce1.SetActive (false);
		serveContainerAd1.SetActive (false);

		//reset hit count
		numHits = 0;

	}//end

	//idle player when he returns shot on net



	public IEnumerator resetDropshotTraining()
	{
		// This coroutine does nothing unless the drop shot drill (1016) is running, so it can be
		// started after any returned shot without checking the drill first.
		if (matchIndex == 1016) {
			//IDLE PLAYER
			//allow locomotion control back
			playerStrokeScript.allowLocomotionControl ();

			//force idle and forehand
			StartCoroutine (playerStrokeScript.forceNormalIdle ());

			// The player is idled, marked as returning to idle, and rendered, all before the wait,
			// so the pose is correct while the player waits for the next ball.
			playerStrokeScript.idlePlayer ();
			playerLocomotionScript.returningIdle = true;
			playerStrokeScript.renderPlayer ();

			// The two second pause lets the forced idle settle before the next single shot is fed.
			// Without it, the ball could be launched while the player is still finishing the last
			// stroke.
			yield return new WaitForSeconds (2);

			//call event to actually start the machine and create first ball
			ballMachineFSM.Fsm.Event ("singleShot");

			//set the start turn
			isPlayerTurn = true;
			// These resets repeat the drill start values so that every drop shot begins from the
			// same state.
			aiStrokeScript.isAIturn = false;

			//reset rally variables
			bounceCount = 0;
			pointOn = false;

			//turn on the training variable to activate ball in panels area
			trainingOn = true;

			//need to reset both players locomotion control variables and turn player point on
			playerLocomotionScript.pointOn = false;
			playerStrokeScript.pointOn = true;

			//explicitly set passing shot variable - for when player downgrades to 3 touches from 5
			playerStrokeScript.needPassingShot = true;

			//swtich off all training containers for next training instruction
			serveContainerDeuce0.SetActive (false);
			serveContainerAd0.SetActive (false);
			serveContainerDeuce1.SetActive (false);
			serveContainerAd1.SetActive (false);

			//reset hit count
			numHits = 0;
		}
	}
	
	//for overhead training
	public void startTraining1017()
	{
		
		//set ball machine var
		ballMachineControl = (ballMachineScript)GameObject.FindWithTag ("ballMachine").GetComponent (typeof(ballMachineScript));
		//set player transform for ball machine as child - otherwise updates wont work on timer mode
		ballMachineControl.getPlayerTransform ();
		
		//set ball machine stats for training
		ballMachineControl.ballTiming = 4.5f;
		ballMachineControl.ballSidelineAimMin = 1f;
		ballMachineControl.ballSidelineAimMax = 2f;
		// Minimum and maximum depth are both 10, so every overhead lands at the same depth. Only
		// the sideline aim varies, between 1 and 2.
		ballMachineControl.ballDepthAimMin = 10f;
		ballMachineControl.ballDepthAimMax = 10f;
		ballMachineControl.ballSpeedIndex = 0;
		// Shot index 1 is used together with forceForehand and no side alternation, so every ball
		// comes to the same side.
		ballMachineControl.ballShotIndex = 1;
		//set alternate court sides to true
		ballMachineControl.alternateSides = false;
		//set forced shot type to false
		ballMachineControl.forceForehand = true;
		ballMachineControl.forceBackhand = false;
		ballMachineControl.randomShots = false;
		//get state machine to start machine
		ballMachineFSM = (PlayMakerFSM)ballMachineControl.GetComponent (typeof(PlayMakerFSM));
		//node to get ball path interval - formerly updateMatchBallMachine
		ballMachineFSM.Fsm.Event ("getBallInterval");
		
		//use this a few times for a half second delay to show controls
		//one called from the editor pane doesnt display properly because of delay time of start function on ball machine
		//this fixex it
		showMatchControls();
		
		//call event to actually start the machine and create first ball
		ballMachineFSM.Fsm.Event ("singleShot");
		
		//set the start turn
		isPlayerTurn = true;
		aiStrokeScript.isAIturn = false;
		
		//reset rally variables
		bounceCount = 0;
		pointOn = false;
		
		//turn on the training variable to activate ball in panels area
		trainingOn = true;
		
		//need to reset both players locomotion control variables and turn player point on
		playerLocomotionScript.pointOn = false;
		playerStrokeScript.pointOn = true;

		//explicitly set passing shot variable - for when player downgrades to 3 touches from 5
		playerStrokeScript.needPassingShot = true;

		//swtich off all training containers for next training instruction
		serveContainerDeuce0.SetActive (false);
		serveContainerAd0.SetActive (false);
		serveContainerDeuce1.SetActive (false);
		serveContainerAd1.SetActive (false);

		//reset hit count
		numHits = 0;
		
	}//end

	//idle player when he returns shot on net
	
	
	public IEnumerator resetOverheadTraining()
	{
		// The overhead reset serves both 1017 and 1020, so any change here affects both drills.
		if (matchIndex == 1017 || matchIndex == 1020) {
			//IDLE PLAYER
			//allow locomotion control back
			playerStrokeScript.allowLocomotionControl ();
			
			//force idle and forehand
			StartCoroutine (playerStrokeScript.forceNormalIdle ());
			
			playerStrokeScript.idlePlayer ();
			playerLocomotionScript.returningIdle = true;
			playerStrokeScript.renderPlayer ();
			
			// This uses the same two second pause as the drop shot reset, for the same reason.
			yield return new WaitForSeconds (2);
			
			//call event to actually start the machine and create first ball
			ballMachineFSM.Fsm.Event ("singleShot");
			
			//set the start turn
			isPlayerTurn = true;
			// These repeat the start state for each overhead shot.
			aiStrokeScript.isAIturn = false;
			
			//reset rally variables
			bounceCount = 0;
			pointOn = false;
			
			//turn on the training variable to activate ball in panels area
			trainingOn = true;
			
			//need to reset both players locomotion control variables and turn player point on
			playerLocomotionScript.pointOn = false;
			playerStrokeScript.pointOn = true;
			
			//explicitly set passing shot variable - for when player downgrades to 3 touches from 5
			playerStrokeScript.needPassingShot = true;
			
			//swtich off all training containers for next training instruction
			serveContainerDeuce0.SetActive (false);
			serveContainerAd0.SetActive (false);
			serveContainerDeuce1.SetActive (false);
			serveContainerAd1.SetActive (false);
			
			//reset hit count
			numHits = 0;
		}
	}

	public void startTraining1014()
	{		
		//set ball machine var
		ballMachineControl = (ballMachineScript)GameObject.FindWithTag ("ballMachine").GetComponent (typeof(ballMachineScript));
		//set player transform for ball machine as child - otherwise updates wont work on timer mode
		ballMachineControl.getPlayerTransform ();

		//set ball machine stats for training
		ballMachineControl.ballTiming = 4.5f;
		ballMachineControl.ballSidelineAimMin = 0f;
		ballMachineControl.ballSidelineAimMax = 4f;
		ballMachineControl.ballDepthAimMin = 6f;
		ballMachineControl.ballDepthAimMax = 6.4f;
		// Speed index 2 with a narrow depth band of 6 to 6.4 gives this drill fast, tightly
		// grouped feeds across a wide sideline range of 0 to 4.
		ballMachineControl.ballSpeedIndex = 2;
		ballMachineControl.ballShotIndex = 0;
		// Only this drill fixes courtHalfIndex. The other drills leave it at whatever an earlier
		// setup assigned.
		ballMachineControl.courtHalfIndex = 0;
		//set alternate court sides to true
		ballMachineControl.alternateSides = false;
		//set forced shot type to false
		ballMachineControl.forceForehand = false;
		ballMachineControl.forceBackhand = false;
		ballMachineControl.randomShots = false;
		//get state machine to start machine
		ballMachineFSM = (PlayMakerFSM)ballMachineControl.GetComponent (typeof(PlayMakerFSM));
		//node to get ball path interval - formerly updateMatchBallMachine
		ballMachineFSM.Fsm.Event ("getBallInterval");
				
		//use this a few times for a half second delay to show controls
		//one called from the editor pane doesnt display properly because of delay time of start function on ball machine
		//this fixex it
		showMatchControls();

		//call event to actually start the machine and create first ball
		ballMachineFSM.Fsm.Event ("startBallMachine");

		//set the start turn
		isPlayerTurn = true;
		aiStrokeScript.isAIturn = false;

		//reset rally variables
		bounceCount = 0;
		pointOn = false;

		//turn on the training variable to activate ball in panels area
		trainingOn = true;

		//need to reset both players locomotion control variables and turn player point on
		playerLocomotionScript.pointOn = false;
		playerStrokeScript.pointOn = true;

		//swtich off all training containers for next training instruction
		serveContainerDeuce0.SetActive (false);
		serveContainerAd0.SetActive (false);
		serveContainerDeuce1.SetActive (false);
		serveContainerAd1.SetActive (false);

		//reset hit count
		numHits = 0;

	}//end

	//high / low backhand volley training
	public void startTraining1019()
	{		
		//set ball machine var
		ballMachineControl = (ballMachineScript)GameObject.FindWithTag ("ballMachine").GetComponent (typeof(ballMachineScript));
		//set player transform for ball machine as child - otherwise updates wont work on timer mode
		ballMachineControl.getPlayerTransform ();

		//set ball machine stats for training
		ballMachineControl.ballTiming = 4.5f;
		// Sideline 1.5 to 2.5 and a wide depth range of 6 to 10 mix high and low volleys.
		ballMachineControl.ballSidelineAimMin = 1.5f;
		ballMachineControl.ballSidelineAimMax = 2.5f;
		ballMachineControl.ballDepthAimMin = 6f;
		ballMachineControl.ballDepthAimMax = 10f;
		ballMachineControl.ballSpeedIndex = 0;
		ballMachineControl.ballShotIndex = 0;
		//set alternate court sides to true
		ballMachineControl.alternateSides = true;
		//set forced shot type to false
		ballMachineControl.forceForehand = false;
		ballMachineControl.forceBackhand = false;
		ballMachineControl.randomShots = false;
		//get state machine to start machine
		ballMachineFSM = (PlayMakerFSM)ballMachineControl.GetComponent (typeof(PlayMakerFSM));
		//node to get ball path interval - formerly updateMatchBallMachine
		ballMachineFSM.Fsm.Event ("getBallInterval");
		
		//use this a few times for a half second delay to show controls
		//one called from the editor pane doesnt display properly because of delay time of start function on ball machine
		//this fixex it
		showMatchControls();
		
		//call event to actually start the machine and create first ball
		ballMachineFSM.Fsm.Event ("startBallMachine");
		
		//set the start turn
		isPlayerTurn = true;
		aiStrokeScript.isAIturn = false;
		
		//reset rally variables
		bounceCount = 0;
		pointOn = false;
		
		//turn on the training variable to activate ball in panels area
		trainingOn = true;
		
		//need to reset both players locomotion control variables and turn player point on
		playerLocomotionScript.pointOn = false;
		playerStrokeScript.pointOn = true;
		
		//swtich off all training containers for next training instruction
		serveContainerDeuce0.SetActive (false);
		serveContainerAd0.SetActive (false);
		serveContainerDeuce1.SetActive (false);
		serveContainerAd1.SetActive (false);
		
		//reset hit count
		numHits = 0;
		
	}//end

	//disable all on screen controls
	public void trainingPassed()
	{
		//compact script is in player stroke script
		playerStrokeScript.onscreenFeedback (1, true);

		//delay hide all onscreen controls until forehand and backhand are done
		StartCoroutine(hideAllOnscreenControls());

		// Service drills 1007 and 1008 run without the ball machine, so they cancel the training
		// path and leave serve mode instead of stopping the machine.
		if (matchIndex != 1007 && matchIndex != 1008) {
			// On machine drills, this stops further feeds before the rating reaction is shown.
			ballMachineFSM.Fsm.Event ("stopBallMachine");
		} else {
			//service training
			//turn off the training variable to activate ball in panels area
			trainingOn = false;

			//cancel the last training path
			setupTrainingFSM.Fsm.Event ("cancel");

			//turn off anim
			playerStrokeScript.idlePlayer ();

			//djsable serving flag on player
			playerServeScript.disableServeMode ();
		}

		// This runs after the block above, so for 1016, 1017 and 1020 the machine is stopped and
		// then the training path is also cancelled and the player idled. These single shot drills
		// need both steps.
		if (matchIndex == 1016 || matchIndex == 1017 || matchIndex == 1020) {
			//service training
			//turn off the training variable to activate ball in panels area
			trainingOn = false;
			//cancel the last training path
			setupTrainingFSM.Fsm.Event ("cancel");
			// Idling here stops the swing animation left over from the last shot of the drill.
			playerStrokeScript.idlePlayer ();
		}
		//show rating script
		playerStrokeScript.trainingPassedReaction ();
	}

	public void trainingFailed()
	{
		//compact script is in player stroke script
		playerStrokeScript.onscreenFeedback (1, false);

		//delay hide all onscreen controls until forehand and backhand are done
		StartCoroutine(hideAllOnscreenControls());
		
		// This uses the same split between machine drills and service drills as in trainingPassed.
		if (matchIndex != 1007 && matchIndex != 1008) {
			//turn off the ball machine
			ballMachineFSM.Fsm.Event ("stopBallMachine");
		} else {
			//service training
			//turn off the training variable to activate ball in panels area
			trainingOn = false;
			
			//cancel the last training path
			setupTrainingFSM.Fsm.Event ("cancel");
			
			//turn off anim
			playerStrokeScript.idlePlayer ();

			//djsable serving flag on player
			playerServeScript.disableServeMode ();
		}

		// This mirrors the pass handler: drills 1016, 1017 and 1020 get the stop and then the
		// extra cancel and idle.
		if (matchIndex == 1016 || matchIndex == 1017 || matchIndex == 1020) {
			//service training
			//turn off the training variable to activate ball in panels area
			trainingOn = false;
			//cancel the last training path
			setupTrainingFSM.Fsm.Event ("cancel");
			playerStrokeScript.idlePlayer ();
		}
		//show reaction
		playerStrokeScript.trainingFailedReaction ();
	}

	//set points string for transitions script - moved here because men can change name
	public void getMatchSummary()
	{
		//declare match winnder, loser string
		string winnerName = null;
		//declare match score winner, loser ints
		int winnerPoints = 0;
		// Both counts stay 0 for a tie, and they are only used in the win/loss branch.
		int loserPoints = 0;
		//get total number of points won
		int aiGames = PlayerPrefs.GetInt ("player1_aiGames");
		//get total number of points won
		int playerGames = PlayerPrefs.GetInt ("player1_playerGames");

		//compare points
		if (aiGames > playerGames) {
			winnerName = aiNameString;
			winnerPoints = aiGames;
			loserPoints = playerGames;
		} else if (aiGames < playerGames) {
			winnerName = playerNameString;
			winnerPoints = playerGames;
			loserPoints = aiGames;
		}
		
		
		//get match summary string according to player language var
		if (playerGames == aiGames) {
			//if tie game
			if (PlayerPrefs.GetString ("Language") == "English") {
				pointsString = "The score is tied at " + playerGames + "-" + aiGames + ".";
			}
			if (PlayerPrefs.GetString ("Language") == "French") {
				pointsString = "Le score est à égalité " + playerGames + "-" + aiGames + ".";
			}
			if (PlayerPrefs.GetString ("Language") == "Italian") {
				pointsString = "Il punteggio è di " + playerGames + "-" + aiGames + " pari.";
			}
			if (PlayerPrefs.GetString ("Language") == "Spanish") {
				pointsString = "El resultado es empate " + playerGames + "-" + aiGames + ".";
			}
			if (PlayerPrefs.GetString ("Language") == "German") {
				pointsString = "Es steht unentschieden mit " + playerGames + "-" + aiGames + ".";
			}
			if (PlayerPrefs.GetString ("Language") == "Japanese") {
				pointsString = "得点は" + playerGames + "-" + aiGames + "の引き分けです。";
			}
			if (PlayerPrefs.GetString ("Language") == "Korean") {
				pointsString = "점수는 " + playerGames + "-" + aiGames + "로 동점입니다.";
			}
			if (PlayerPrefs.GetString ("Language") == "Chinese") {
				pointsString = playerGames + "-" + aiGames + "平分。";
			}
			if (PlayerPrefs.GetString ("Language") == "Arabic") {
				// The Arabic tie line leads with the full stop and ends with the words, so the
				// text reads correctly right to left.
				pointsString = "." + playerGames + "-" + aiGames + " النتيجة تعادل";
			}
			if (PlayerPrefs.GetString ("Language") == "Russian") {
				pointsString = "Счет ничейный" + playerGames + "-" + aiGames + ".";
			}
		} else {
			
			// The winner's name is placed first and each language appends its own wording. If the
			// stored language matches none of the ten checks, the summary is only the name with no
			// score.
			pointsString = winnerName;

			if (PlayerPrefs.GetString ("Language") == "English") {
				// For example, a winner on 6 and a loser on 4 gives the name followed by " is
				// winning 6-4." in English.
				pointsString = pointsString + " is winning " + winnerPoints + "-" + loserPoints + ".";
			}
			if (PlayerPrefs.GetString ("Language") == "French") {
				pointsString = pointsString + " gagne " + winnerPoints + "-" + loserPoints + ".";
			}
			if (PlayerPrefs.GetString ("Language") == "Italian") {
				pointsString = pointsString + " vince " + winnerPoints + "-" + loserPoints + ".";
			}
			if (PlayerPrefs.GetString ("Language") == "Spanish") {
				pointsString = pointsString + " gana " + winnerPoints + "-" + loserPoints + ".";
			}
			if (PlayerPrefs.GetString ("Language") == "German") {
				pointsString = pointsString + " gewinnt " + winnerPoints + "-" + loserPoints + ".";
			}
			if (PlayerPrefs.GetString ("Language") == "Japanese") {
				pointsString = pointsString + " が" + winnerPoints + "-" + loserPoints + "でリードしています。";
			}
			if (PlayerPrefs.GetString ("Language") == "Korean") {
				pointsString = pointsString + " 님이 " + winnerPoints + "-" + loserPoints + "로 이기고 있습니다.";
			}
			if (PlayerPrefs.GetString ("Language") == "Chinese") {
				pointsString = pointsString + " 以" + winnerPoints + "-" + loserPoints + "获胜。";
			}			
			if (PlayerPrefs.GetString ("Language") == "Arabic") {
				// Arabic puts the score before the winner's name and swaps the order to
				// loser-winner, so a 6-4 result is built as ".4-6 يفوز " followed by the name,
				// which reads correctly right to left.
				pointsString = "." + loserPoints + "-" + winnerPoints + " يفوز " + pointsString;
			}
			if (PlayerPrefs.GetString ("Language") == "Russian") {
				pointsString = pointsString + " выигрывает " + winnerPoints + "-" + loserPoints + ".";
			}
		}

	}//end
	
	
	//for transition script
	public IEnumerator saveScore()
	{
		//wait a frame to make sure score is set
		yield return null;
		
		//save score
		PlayerPrefs.SetInt ("player1_playerGames", gamesPlayer);
		// Scores are written under the keys that getMatchSummary reads back. The wait before this
		// gives the score one frame to settle before it is saved.
		PlayerPrefs.SetInt ("player1_aiGames", gamesAI);
		
		//stats tracking variables
		PlayerPrefs.SetInt("acesAI", acesAI);		
		PlayerPrefs.SetInt("acesPlayer", acesPlayer);
		
		PlayerPrefs.SetInt("doubleFaultsAI", doubleFaultsAI);		
		PlayerPrefs.SetInt("doubleFaultsPlayer", doubleFaultsPlayer);
		
		// The first serve values are stored as floats, and the other statistics as ints.
		PlayerPrefs.SetFloat("firstServePointsAI", firstServePointsAI);		
		PlayerPrefs.SetFloat("firstServePointsPlayer", firstServePointsPlayer);
		
		PlayerPrefs.SetFloat("firstServePointsWonAI", firstServePointsWonAI);		
		PlayerPrefs.SetFloat("firstServePointsWonPlayer", firstServePointsWonPlayer);
		
		PlayerPrefs.SetInt("netPointsWonAI", netPointsWonAI);		
		PlayerPrefs.SetInt("netPointsWonPlayer", netPointsWonPlayer);
		
		PlayerPrefs.SetInt("winnerAI", winnerAI);		
		PlayerPrefs.SetInt("winnerPlayer", winnerPlayer);
		
		PlayerPrefs.SetInt("unforcedErrorAI", unforcedErrorAI);		
		PlayerPrefs.SetInt("unforcedErrorPlayer", unforcedErrorPlayer);

	}//end
	
}//end
