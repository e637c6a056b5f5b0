/*
 * Drives a tennis match's setup around the rally itself: on-screen control sizing saved to
 * PlayerPrefs, graphics and physics-step choices, player and AI registration, and the practice
 * modes selected by matchIndex. Most methods work on shared fields of the partial class, such as
 * matchIndex, numHits, exciteLevel, the practice flags and the cached ballMachineControl and
 * ballMachineFSM. They also act on scene objects found by tag. Work is handed on by sending named
 * events to PlayMaker FSMs or by calling the stroke, locomotion and serve scripts. Later tutorial
 * steps start the ball machine that earlier steps configured, and they clear guard flags that
 * earlier steps set.
 */
using UnityEngine;
using System.Collections;

public partial class matchControlScript: MonoBehaviour
{
	// match control
	// controlls match states and pieces like serves, bounces
	// also controlls AI states

	public void controlSize (){
		
		// Keeps the factor within 0.1 to 0.9 before it is stored, so a slider value of 1.2 is
		// saved as 0.9 and 0.05 is saved as 0.1.
		controlSizeFactor = Mathf.Clamp(controlSizeFactor, 0.1f, 0.9f);
		
		// The iPad key is used only when the stored isIpad value is exactly 1111; any other value,
		// including a missing key read as 0, selects the phone key.
		if(PlayerPrefs.GetInt("isIpad") == 1111){
			PlayerPrefs.SetFloat("customControlSizeFactorIpad", controlSizeFactor);
		} else {
			PlayerPrefs.SetFloat("customControlSizeFactor", controlSizeFactor);
		}
		// Marks the size as user-customized; resetControlSize sets this back to 0.
		PlayerPrefs.SetInt("customizedControls", 1);
		GameObject[] dummyObjects = GameObject.FindGameObjectsWithTag("dummyControl");
		foreach (GameObject dummyObject in dummyObjects){
			// DontRequireReceiver means tagged objects without an updateScale handler are skipped
			// without an error, while every object that has one redraws at the new factor.
			dummyObject.BroadcastMessage("updateScale", SendMessageOptions.DontRequireReceiver);
		}
		
	}
	
	/// <summary>
	/// Restores the factor from the keys without the custom prefix, which controlSize never writes,
	/// then redraws the dummy controls and moves the size slider to match. No clamp is applied
	/// here, so a missing key gives a factor of 0. An object tagged sizeSlider with a UISlider must
	/// exist, otherwise FindWithTag returns null and the slider update throws.
	/// </summary>
	public void resetSize (){
		if(PlayerPrefs.GetInt("isIpad") == 1111){
			controlSizeFactor = PlayerPrefs.GetFloat("controlSizeFactorIpad");
		} else {
			controlSizeFactor = PlayerPrefs.GetFloat("controlSizeFactor");
		}
		GameObject[] dummyObjects = GameObject.FindGameObjectsWithTag("dummyControl");
		foreach (GameObject dummyObject in dummyObjects){
			dummyObject.BroadcastMessage("updateScale", SendMessageOptions.DontRequireReceiver);
		}
		
		UISlider sizeSlider = (UISlider) GameObject.FindWithTag("sizeSlider").GetComponent(typeof(UISlider));
		sizeSlider.sliderValue = controlSizeFactor;	
	}

	/// <summary>
	/// Redraws the dummy controls at the current controlSizeFactor without saving anything.
	/// </summary>
	public void initialDummySize (){
		
		GameObject[] dummyObjects = GameObject.FindGameObjectsWithTag("dummyControl");
		foreach (GameObject dummyObject in dummyObjects){
			dummyObject.BroadcastMessage("updateScale", SendMessageOptions.DontRequireReceiver);
		}
	}

	/// <summary>
	/// Applies sizing to the live controls rather than the dummies: the buttons are repositioned
	/// first, then objects tagged pauseScale are told to rescale.
	/// </summary>
	public void actualControlSize (){
		resizeButtonsScript.updatePositions();
		
		GameObject[] pauseObjects = GameObject.FindGameObjectsWithTag("pauseScale");
		foreach (GameObject pauseObject in pauseObjects){
			pauseObject.BroadcastMessage("updateScale", SendMessageOptions.DontRequireReceiver);
		}
		
	}
	/// <summary>
	/// Coroutine whose last step clears dontAllowPause, about 0.5 seconds after it starts, once the
	/// controls have been scaled, activated and hidden.
	/// </summary>
	public IEnumerator setInitialGraphics(){
		yield return new WaitForSeconds(.25f);
		// Graphics preference 0, or a missing key read as 0, picks minimum, 1 picks medium and 2
		// picks maximum; any other value leaves the graphics unchanged.
		if(PlayerPrefs.GetInt("graphicsPref") == 0){
			graphicsMinimum();
		}
		if(PlayerPrefs.GetInt("graphicsPref") == 1){
			graphicsMedium();
		} else if(PlayerPrefs.GetInt("graphicsPref") == 2){
			graphicsMaximum();
		}
		
		// The order is: rescale the live controls, initialize the buttons, rescale the pause
		// objects, then activate the actual controls.
		GameObject[] actualControls = GameObject.FindGameObjectsWithTag("actualControl");
		foreach (GameObject actualControl in actualControls){
			actualControl.BroadcastMessage("updateScale", SendMessageOptions.DontRequireReceiver);
		}
		resizeButtonsScript.initializeButtons();
		
		GameObject[] pauseObjects = GameObject.FindGameObjectsWithTag("pauseScale");
		foreach (GameObject pauseObject in pauseObjects){
			pauseObject.BroadcastMessage("updateScale", SendMessageOptions.DontRequireReceiver);
		}
		
		playerLocomotionScript.activateActualControls();
		
		// This is started rather than awaited, so its own 0.15 second delay runs inside the 0.25
		// second wait below, and the controls are hidden before pause is allowed again.
		StartCoroutine(hideAllOnscreenControls());
		
		yield return new WaitForSeconds(.25f);

		dontAllowPause = false;
	}


	/// <summary>
	/// Uses the same preference mapping as setInitialGraphics, applied at once without the delay or
	/// the control setup.
	/// </summary>
	public void setGraphics (){
		if(PlayerPrefs.GetInt("graphicsPref") == 0){
			graphicsMinimum();
		}
		if(PlayerPrefs.GetInt("graphicsPref") == 1){
			graphicsMedium();
		} else if(PlayerPrefs.GetInt("graphicsPref") == 2){
			graphicsMaximum();
		}
		
	}
	/// <summary>
	/// Sends the scoreboard FSM the offScreen event, ends the challenge, and hides the banner that
	/// startMatch creates; the banner is touched only when the app is neither unlocked nor a Kindle
	/// build.
	/// </summary>
	public void pullOutScore (){
		scoreboardTweenFSM.Fsm.Event(offScreen);
		disableChallenge();
		if(!isUnlockedApp && !isKindle){
			AdMobAndroid.hideBanner(true);
		}
		
	}
	
	/// <summary>
	/// The customizedControls flag is cleared before initializeButtons runs, and resetSize then
	/// reloads the default factor and syncs the slider.
	/// </summary>
	public void resetControlSize (){
		PlayerPrefs.SetInt("customizedControls", 0);
		resizeButtonsScript.initializeButtons();
		resetSize();
	}
	/// <summary>
	/// Saves the level, then applies it through the static AudioListener.volume, which sets the
	/// global master volume for all audio.
	/// </summary>
	public void audioLevelAdjust(){
		PlayerPrefs.SetFloat("audioLevel", audioLevel);
		AudioListener listenPoint = (AudioListener) GameObject.FindWithTag("MainCamera").GetComponent(typeof(AudioListener));
		AudioListener.volume = audioLevel;
	}
	public void quitMatch (){
		// Time.timeScale is global and persists, so it is set back to the normal value of 1 here.
		Time.timeScale = 1;
	}
	
	/// <summary>
	/// Caches the Player-tagged object's transform and IK component and shows its name; the
	/// matchControlRegisteredPlayer event is sent only after these fields are filled.
	/// </summary>
	public void registerPlayer (){
		playerTransform = GameObject.FindWithTag("Player").transform;
		playerIKscript = (AnimatorIKControl) GameObject.FindWithTag("Player").GetComponent(typeof(AnimatorIKControl));
		playerNameLabel.text = playerNameString;
		assetControlFSM.Fsm.Event("matchControlRegisteredPlayer");
	}
	/// <summary>
	/// Mirrors registerPlayer for the AI-tagged object and ends with the matchControlRegisteredAI
	/// event.
	/// </summary>
	public void registerAI (){

		aiTransform = GameObject.FindWithTag("AI").transform;
		aiIKscript = (AnimatorIKControl) GameObject.FindWithTag("AI").GetComponent(typeof(AnimatorIKControl));
		aiNameLabel.text = aiNameString;
		
		assetControlFSM.Fsm.Event("matchControlRegisteredAI");
	}
	/// <summary>
	/// Deactivates all three control groups once 0.15 seconds have passed.
	/// </summary>
	public IEnumerator hideAllOnscreenControls (){
		yield return new WaitForSeconds(.15f);
		joystickControls.SetActive(false);
		gameScreenPanel.SetActive(false);
		dummyControls.SetActive(false);
	}
	/// <summary>
	/// Turns on the joystick only, with the panel and dummy controls off; for matchIndex 1000 the
	/// slice button is hidden as well.
	/// </summary>
	public void showControlsOnly (){
		joystickControls.SetActive(true);
		gameScreenPanel.SetActive(false);
		dummyControls.SetActive(false);
		if(matchIndex == 1000){
			playerLocomotionScript.hideSliceButton();
		}
	}
	/// <summary>
	/// Sets the full in-match layout: joystick and game screen panel on, dummies off, and the
	/// actual controls activated.
	/// </summary>
	public void showMatchControls (){
		joystickControls.SetActive(true);
		gameScreenPanel.SetActive(true);
		dummyControls.SetActive(false);	
		
		playerLocomotionScript.activateActualControls();
	}
	/// <summary>
	/// The order is: show the controls, reset the point, apply the graphics, then create the banner
	/// under the same unlocked/Kindle condition that pullOutScore uses to hide it.
	/// </summary>
	public void startMatch (){
		
		showMatchControls();
		resetPoint();
		setGraphics();
		if(!isUnlockedApp && !isKindle){
			AdMobAndroid.createBanner(AdMobAndroidAd.phone320x50, AdMobAdPlacement.TopCenter);
		}
		
	}

	/// <summary>
	/// Positions the player and resets state for the selected practice mode. Every branch calls
	/// renderPlayer, and the graphics are reapplied at the end for any matchIndex, including values
	/// that match no branch.
	/// </summary>
	public void startTraining (){
		// Resets the counters and the guard flags isStep2 and isTutorialStep5d, so tutorialStep2
		// and tutorialStep5d can run again and lateHit counts from zero.
		if(matchIndex == 1000){
			isTutorialStep5d = false;
			serveCount = 0;
			propHitCount = 0;
			isStep2 = false;
			serveReminderDone = false;
			aimReminderDone = false;
			lateHitCount = 0;
			
			playerStrokeScript.renderPlayer();
			
			serveContainerDeuce0.SetActive(true);
			
			playerServeScript.setServeStance();
			
			// The serve script gets its court side, serve box and serve indexes copied from this
			// class, and preventServe blocks serving until tutorialStep2 clears it.
			playerServeScript.courtSideIndex = courtSideIndex;
			playerServeScript.serveBoxIndex = serveBoxIndex;
			playerServeScript.serveIndex = serveIndex;
			playerServeScript.preventServe = true;
			
			// Unlike the 1007 and 1008 branch below, this branch shows only the joystick.
			showControlsOnly();
		} else if(matchIndex == 1001 || matchIndex == 1002 || matchIndex == 1003 || matchIndex == 1004 || matchIndex == 1005 || matchIndex == 1006){
			// Branches without serve setup keep the player's x and y, set z to -15 (or -6 in some
			// branches), send the player back toward idle and clear aiRegistered on both AI
			// scripts. For example, matchIndex 1003 moves a player at (2, 0, -11) to (2, 0, -15).
			playerTransform.position = new Vector3(playerTransform.position.x, playerTransform.position.y, -15);
			playerStrokeScript.renderPlayer();
			playerLocomotionScript.returningIdle = true;
			aiLocomotionScript.aiRegistered = false;
			aiStrokeScript.aiRegistered = false;
		} else if(matchIndex == 1007 || matchIndex == 1008){
			// Uses the same serve setup as matchIndex 1000, but only serveCount is reset and the
			// visible controls are left as they are.
			serveCount = 0;
			playerStrokeScript.renderPlayer();
			
			serveContainerDeuce0.SetActive(true);
			
			playerServeScript.setServeStance();
			
			playerServeScript.courtSideIndex = courtSideIndex;
			playerServeScript.serveBoxIndex = serveBoxIndex;
			playerServeScript.serveIndex = serveIndex;
			playerServeScript.preventServe = true;
		} else if(matchIndex == 1009 || matchIndex == 1010){
			playerTransform.position = new Vector3(playerTransform.position.x, playerTransform.position.y, -15);
			playerStrokeScript.renderPlayer();
			playerLocomotionScript.returningIdle = true;
			aiLocomotionScript.aiRegistered = false;
			aiStrokeScript.aiRegistered = false;
		} else if(matchIndex == 1011 || matchIndex == 1012 || matchIndex == 1013){
			// These indexes, along with 1017 and 1020 below, use z = -6 instead of -15.
			playerTransform.position = new Vector3(playerTransform.position.x, playerTransform.position.y, -6);
			playerStrokeScript.renderPlayer();
			playerLocomotionScript.returningIdle = true;
			aiLocomotionScript.aiRegistered = false;
			aiStrokeScript.aiRegistered = false;
		} else if(matchIndex == 1018){
			playerTransform.position = new Vector3(playerTransform.position.x, playerTransform.position.y, -15);
			playerStrokeScript.renderPlayer();
			playerLocomotionScript.returningIdle = true;
			aiLocomotionScript.aiRegistered = false;
			aiStrokeScript.aiRegistered = false;
		} else if(matchIndex == 1015){
			playerTransform.position = new Vector3(playerTransform.position.x, playerTransform.position.y, -15);
			playerStrokeScript.renderPlayer();
			playerLocomotionScript.returningIdle = true;
			aiLocomotionScript.aiRegistered = false;
			aiStrokeScript.aiRegistered = false;
		} else if(matchIndex == 1016){
			playerTransform.position = new Vector3(playerTransform.position.x, playerTransform.position.y, -15);
			playerStrokeScript.renderPlayer();
			playerLocomotionScript.returningIdle = true;
			aiLocomotionScript.aiRegistered = false;
			aiStrokeScript.aiRegistered = false;
		} else if(matchIndex == 1017 || matchIndex == 1020){
			playerTransform.position = new Vector3(playerTransform.position.x, playerTransform.position.y, -6);
			playerStrokeScript.renderPlayer();
			playerLocomotionScript.returningIdle = true;
			aiLocomotionScript.aiRegistered = false;
			aiStrokeScript.aiRegistered = false;
		} else if(matchIndex == 1014){
			playerTransform.position = new Vector3(playerTransform.position.x, playerTransform.position.y, -15);
			// The second assignment keeps the new z and replaces x with 3, so for matchIndex 1014
			// the player ends at (3, y, -15).
			playerTransform.position = new Vector3(3, playerTransform.position.y, playerTransform.position.z);
			playerStrokeScript.renderPlayer();
			playerLocomotionScript.returningIdle = true;
			aiLocomotionScript.aiRegistered = false;
			aiStrokeScript.aiRegistered = false;
		} else if(matchIndex == 1019){
			playerTransform.position = new Vector3(playerTransform.position.x, playerTransform.position.y, -15);
			playerStrokeScript.renderPlayer();
			playerLocomotionScript.returningIdle = true;
			aiLocomotionScript.aiRegistered = false;
			aiStrokeScript.aiRegistered = false;
		}
		
		setGraphics();
	}
	
	/// <summary>
	/// Guarded by isStep2, so repeat calls do nothing until tutorialStep3 or tutorialStep5 clears
	/// it; switches the practice flags to serving only and lifts preventServe.
	/// </summary>
	public void tutorialStep2(){
		if(!isStep2){
			isPlayerTurn = false;
			practiceServing = true;
			practiceBallMachine = false;
			practiceRally = false;
			playerServeScript.preventServe = false;
			isStep2 = true;
		}
		
	}
	/// <summary>
	/// Switches practice to the ball machine. The setup FSM is cancelled before the player-only
	/// rally reset, serving is stopped and blocked again, and the training state is reset.
	/// </summary>
	public void tutorialStep3(){
		trainingPosIndex = 0;
		isPlayerTurn = false;
		practiceServing = false;
		practiceBallMachine = true;
		practiceRally = false;
		playerServeScript.preventServe = true;
		isStep2 = false;
		isStep3 = true;
		setupTrainingFSM.Fsm.Event("cancel");
		setupTrainingFSM.Fsm.Event("resetPlayerOnlyRally");
		playerServeScript.stopServe();
		resetTraining();
		playerServeScript.hideDummyBalls();
		
		serveContainerDeuce0.SetActive(false);
		
		// Every prop-tagged object is destroyed before the machine is configured.
		GameObject[] balls = GameObject.FindGameObjectsWithTag("prop");
		foreach (GameObject ball in balls){
			Destroy(ball);
		}
		// The machine is configured here but not started; tutorialStep4b sends startBallMachine to
		// the FSM cached just below. alternateSides is on and random shots are off.
		ballMachineControl = (ballMachineScript) GameObject.FindWithTag("ballMachine").GetComponent(typeof(ballMachineScript));
		ballMachineControl.getPlayerTransform();
		ballMachineControl.ballTiming = 4.5f;
		ballMachineControl.ballSidelineAimMin = 0;
		ballMachineControl.ballSidelineAimMax = 1.5f;
		ballMachineControl.ballDepthAimMin = 8;
		ballMachineControl.ballDepthAimMax = 10;
		ballMachineControl.ballSpeedIndex = 0;
		ballMachineControl.ballShotIndex = 0;
		ballMachineControl.alternateSides = true;
		ballMachineControl.randomShots = false;

		ballMachineFSM = (PlayMakerFSM) ballMachineControl.GetComponent(typeof(PlayMakerFSM));
		ballMachineFSM.Fsm.Event("getBallInterval");

	}
	
	/// <summary>
	/// Gives movement back to the player and returns them to a normal idle, with serving stopped
	/// and dummy balls hidden; tutorialStep5c repeats these player steps.
	/// </summary>
	public void tutorialStep4a(){
		playerStrokeScript.allowLocomotionControl();
		
		StartCoroutine(playerStrokeScript.forceNormalIdle());
		playerStrokeScript.idlePlayer();
		playerLocomotionScript.returningIdle = true;
		playerStrokeScript.renderPlayer();
		playerServeScript.stopServe();
		playerServeScript.hideDummyBalls();
	}
	/// <summary>
	/// Relies on ballMachineFSM having been cached by tutorialStep3 or a startTraining method. Sets
	/// the player's turn, turns training on with pointOn off for this class and locomotion but on
	/// for the stroke script, hides all four serve containers and zeroes numHits.
	/// </summary>
	public void tutorialStep4b(){
		ballMachineFSM.Fsm.Event("startBallMachine");
		serving = true;
		isAIturn = false;
		isPlayerTurn = true;
		aiStrokeScript.isAIturn = false;
		
		bounceCount = 0;
		pointOn = false;
		trainingOn = true;
		playerLocomotionScript.pointOn = false;
		playerStrokeScript.pointOn = true;
		
		serveContainerDeuce0.SetActive(false);
		serveContainerAd0.SetActive(false);
		serveContainerDeuce1.SetActive(false);
		serveContainerAd1.SetActive(false);
		numHits = 0;
	}
	/// <summary>
	/// Moves to rally practice: clears the step flags, resets both sides through the setup FSM,
	/// removes prop-tagged objects and destroys the ball machine object.
	/// </summary>
	public void tutorialStep5(){
		trainingPosIndex = 0;
		isPlayerTurn = false;
		practiceServing = false;
		practiceBallMachine = false;
		practiceRally = true;
		playerServeScript.preventServe = true;
		isStep2 = false;
		isStep3 = false;
		setupTrainingFSM.Fsm.Event("cancel");
		setupTrainingFSM.Fsm.Event("resetBothRally");
		resetTraining();
		playerServeScript.hideDummyBalls();
		
		serveContainerDeuce0.SetActive(false);
		
		GameObject[] balls = GameObject.FindGameObjectsWithTag("prop");
		foreach (GameObject ball in balls){
			Destroy(ball);
		}
		GameObject playerMachine = GameObject.FindWithTag("ballMachine");
		Destroy(playerMachine);
	}
	/// <summary>
	/// Returns the AI to normal idle and control, then runs forceCasualIdle for the player, which
	/// changes nothing for matchIndex 1016, 1017 and 1020.
	/// </summary>
	public void tutorial5b(){
		aiStrokeScript.allowLocomotionControl();
		StartCoroutine(aiStrokeScript.forceNormalIdle());
		aiStrokeScript.idleAI();
		aiLocomotionScript.returningIdle = true;
		StartCoroutine(forceCasualIdle());
		
	}
	/// <summary>
	/// Idles both the AI and the player in one call, combining the AI steps of tutorial5b with the
	/// player steps of tutorialStep4a but without the casual idle.
	/// </summary>
	public void tutorialStep5c(){
		aiStrokeScript.allowLocomotionControl();
		StartCoroutine(aiStrokeScript.forceNormalIdle());
		aiStrokeScript.idleAI();
		aiLocomotionScript.returningIdle = true;
		
		playerStrokeScript.allowLocomotionControl();
		
		StartCoroutine(playerStrokeScript.forceNormalIdle());
		playerStrokeScript.idlePlayer();
		playerLocomotionScript.returningIdle = true;
		playerStrokeScript.renderPlayer();
		playerServeScript.stopServe();
		playerServeScript.hideDummyBalls();

	}

	/// <summary>
	/// Runs once until startTraining clears isTutorialStep5d for matchIndex 1000. Starts the AI
	/// practice rally and, unlike tutorialStep4b, sets playerLocomotionScript.pointOn to true.
	/// </summary>
	public void tutorialStep5d(){
		if(!isTutorialStep5d){
			isTutorialStep5d = true;
			StartCoroutine(aiStrokeScript.beginPracticeRally());

			serving = true;

			bounceCount = 0;
			pointOn = false;
			trainingOn = true;
			playerLocomotionScript.pointOn = true;
			playerStrokeScript.pointOn = true;
			
			serveContainerDeuce0.SetActive(false);
			serveContainerAd0.SetActive(false);
			serveContainerDeuce1.SetActive(false);
			serveContainerAd1.SetActive(false);
			numHits = 0;
		}
	}
	/// <summary>
	/// Clears all three practice flags, cancels the setup FSM and idles the AI the same way
	/// tutorial5b does.
	/// </summary>
	public void tutorial6(){
		practiceServing = false;
		practiceBallMachine = false;
		practiceRally = false;
		setupTrainingFSM.Fsm.Event("cancel");
		
		aiStrokeScript.allowLocomotionControl();
		StartCoroutine(aiStrokeScript.forceNormalIdle());
		aiStrokeScript.idleAI();
		aiLocomotionScript.returningIdle = true;
		StartCoroutine(forceCasualIdle());
	}
	public void bringInSlice(){
		StartCoroutine(playerLocomotionScript.showSliceButton());
	}
	
	/// <summary>
	/// Holds the player in the casual idle for one second, then releases them; for matchIndex 1016,
	/// 1017 and 1020 the coroutine ends at once without changing anything.
	/// </summary>
	public IEnumerator forceCasualIdle(){
		if( matchIndex != 1016 && matchIndex != 1017 && matchIndex != 1020 ){
			playerStrokeScript.forceCasualIdle();
			yield return new WaitForSeconds(1.0f);
			playerStrokeScript.disableCasualIdle();
		}
		
	}
	/// <summary>
	/// Applies the same one-second casual idle to the AI, with no matchIndex exclusions.
	/// </summary>
	public IEnumerator forceCasualIdleAI(){
		aiStrokeScript.forceCasualIdle();
		yield return new WaitForSeconds(1.0f);
		aiStrokeScript.disableCasualIdle();
	}
	/// <summary>
	/// Maps the graphics preference to the physics step: 0 or 1 gives 0.015 seconds and 2 gives
	/// 0.01; other values keep the current Time.fixedDeltaTime.
	/// </summary>
	public void setFixedTimestep (){
		if(PlayerPrefs.GetInt("graphicsPref") == 0){
			Time.fixedDeltaTime = 0.015f;
		}
		if(PlayerPrefs.GetInt("graphicsPref") == 1){
			Time.fixedDeltaTime = 0.015f;
		} else if(PlayerPrefs.GetInt("graphicsPref") == 2){
			Time.fixedDeltaTime = 0.01f;
		}
	}
	
	public void setControls (){
		
		playerLocomotionScript.activateDummyControls();
		
	}
	
	public void walkInApplause (){
		cheerAudioFSM.Fsm.Event("cheerWalkIn");
		
	}
	/// <summary>
	/// Adds to the existing exciteLevel rather than replacing it, one step for each threshold
	/// numHits passes. For example, exciteLevel 0 with numHits 10 passes 2, 4 and 8, giving 3. A
	/// win then forces 6, nobodyWonPoint forces 0 because it is checked last, and the clamp keeps
	/// the result within 0 to 6.
	/// </summary>
	public void excitementMeter (){
		
		if ( numHits >= 2) exciteLevel ++;  
		if ( numHits > 4) exciteLevel ++;
		if ( numHits > 8) exciteLevel ++;
		if ( numHits > 12) exciteLevel ++;
		if ( numHits > 16) exciteLevel ++;
		if ( numHits > 20) exciteLevel ++;
		
		if ( playerWins || aiWins) exciteLevel = 6;
		
		if (nobodyWonPoint ) exciteLevel = 0;
		
		exciteLevel = Mathf.Clamp(exciteLevel,0,6);
		
		
	}
	
	/// <summary>
	/// Plays the cheer event for exciteLevel 1 to 6 only when matchIndex is below 1000; level 0
	/// plays nothing. applausePrevented is reset after every call, so each prevention covers a
	/// single call.
	/// </summary>
	public void applause (){
		if(matchIndex < 1000 && !applausePrevented){
			if ( exciteLevel == 1 ) cheerAudioFSM.Fsm.Event(cheerLevel1);
			if ( exciteLevel == 2 ) cheerAudioFSM.Fsm.Event(cheerLevel2);
			if ( exciteLevel == 3 ) cheerAudioFSM.Fsm.Event(cheerLevel3);
			if ( exciteLevel == 4 ) cheerAudioFSM.Fsm.Event(cheerLevel4);
			if ( exciteLevel == 5 ) cheerAudioFSM.Fsm.Event(cheerLevel5);
			if ( exciteLevel == 6 ) cheerAudioFSM.Fsm.Event(cheerLevel6);
		}
		applausePrevented = false;
	}

	public void lateHit(){

		// Counts on every call, but only matchIndex 1000 acts on the count: the third late hit
		// sends tapEarlyReminder and restarts the count, so hits 3, 6 and 9 each trigger it.
		lateHitCount++;
		if(matchIndex == 1000 && lateHitCount >= 3){
			tutorialControlFSM.Fsm.Event("tapEarlyReminder");
			lateHitCount = 0;
		}

		
	}
	
	/// <summary>
	/// Increments the count, then for matchIndex 1000 overwrites it with serveCount during serving
	/// practice or ballMachineCount during ball machine practice; if both flags are set, the ball
	/// machine count wins.
	/// </summary>
	public void propCollision(){
		propHitCount++;
		if(matchIndex == 1000){
			if(practiceServing) propHitCount = serveCount;
			if(practiceBallMachine) propHitCount = ballMachineCount;
		}

	}
	public void needAimReminder(){
	
		if(matchIndex == 1000){
			tutorialControlFSM.Fsm.Event("aimReminder");
		}
	
	}
	
	/// <summary>
	/// Waits one frame before reading numHits and shows the count only for matchIndex 1000 and
	/// multiples of 10, including 0. After 3 seconds it clears the label if training is still on,
	/// whether or not this call set it.
	/// </summary>
	public IEnumerator updateTrainingLabel(){
		yield return null;
		if(matchIndex == 1000 && numHits % 10 == 0){
			// The word follows the number except in Arabic, where it comes first; a language not
			// listed here leaves the label unchanged.
			if(PlayerPrefs.GetString("Language") == "English"){
				duringPointLabel.text = numHits + " hits";
			} else if(PlayerPrefs.GetString("Language") == "French"){
				duringPointLabel.text = numHits + " coups";
			} else if(PlayerPrefs.GetString("Language") == "Italian"){
				duringPointLabel.text = numHits + " colpi";
			} else if(PlayerPrefs.GetString("Language") == "Spanish"){
				duringPointLabel.text = numHits + " huelgas";
			} else if(PlayerPrefs.GetString("Language") == "German"){
				duringPointLabel.text = numHits + " Streiks";
			} else if(PlayerPrefs.GetString("Language") == "Japanese"){
				duringPointLabel.text = numHits + "ストライキ";
			} else if(PlayerPrefs.GetString("Language") == "Korean"){
				duringPointLabel.text = numHits + " 파업";
			} else if(PlayerPrefs.GetString("Language") == "Chinese"){
				duringPointLabel.text = numHits + "打击";
			} else if(PlayerPrefs.GetString("Language") == "Arabic"){
				duringPointLabel.text = "الضربات" + numHits;
			} else if(PlayerPrefs.GetString("Language") == "Russian"){
				duringPointLabel.text = numHits + " ударов";
			}
		}
		
		yield return new WaitForSeconds(3);
		if(trainingOn) duringPointLabel.text = string.Empty;
	}
	/// <summary>
	/// Configures, caches and starts the ball machine in one call, then sets the same training
	/// state as tutorialStep4b. alternateSides is off and forceForehand is on; forceAggressive is
	/// not touched, so it keeps any earlier value.
	/// </summary>
	public void startTraining1001(){
		ballMachineControl = (ballMachineScript) GameObject.FindWithTag("ballMachine").GetComponent(typeof(ballMachineScript));
		ballMachineControl.getPlayerTransform();
		ballMachineControl.ballTiming = 4.5f;
		ballMachineControl.ballSidelineAimMin = 0;
		ballMachineControl.ballSidelineAimMax = 1.5f;
		ballMachineControl.ballDepthAimMin = 8;
		ballMachineControl.ballDepthAimMax = 10;
		ballMachineControl.ballSpeedIndex = 0;
		ballMachineControl.ballShotIndex = 0;
		ballMachineControl.alternateSides = false;
		ballMachineControl.forceForehand = true;
		ballMachineControl.forceBackhand = false;
		ballMachineControl.randomShots = false;
		ballMachineFSM = (PlayMakerFSM) ballMachineControl.GetComponent(typeof(PlayMakerFSM));
		ballMachineFSM.Fsm.Event("getBallInterval");
		
		showMatchControls();
		ballMachineFSM.Fsm.Event("startBallMachine");
		isPlayerTurn = true;
		aiStrokeScript.isAIturn = false;
		
		bounceCount = 0;
		pointOn = false;
		trainingOn = true;
		playerLocomotionScript.pointOn = false;
		playerStrokeScript.pointOn = true;
		
		serveContainerDeuce0.SetActive(false);
		serveContainerAd0.SetActive(false);
		serveContainerDeuce1.SetActive(false);
		serveContainerAd1.SetActive(false);
		numHits = 0;
		
	}
	/// <summary>
	/// Identical to startTraining1001 except that forceBackhand is on and forceForehand is off.
	/// </summary>
	public void startTraining1004(){
		ballMachineControl = (ballMachineScript) GameObject.FindWithTag("ballMachine").GetComponent(typeof(ballMachineScript));
		ballMachineControl.getPlayerTransform();
		ballMachineControl.ballTiming = 4.5f;
		ballMachineControl.ballSidelineAimMin = 0;
		ballMachineControl.ballSidelineAimMax = 1.5f;
		ballMachineControl.ballDepthAimMin = 8;
		ballMachineControl.ballDepthAimMax = 10;
		ballMachineControl.ballSpeedIndex = 0;
		ballMachineControl.ballShotIndex = 0;
		ballMachineControl.alternateSides = false;
		ballMachineControl.forceForehand = false;
		ballMachineControl.forceBackhand = true;
		ballMachineControl.randomShots = false;
		ballMachineFSM = (PlayMakerFSM) ballMachineControl.GetComponent(typeof(PlayMakerFSM));
		ballMachineFSM.Fsm.Event("getBallInterval");
		
		showMatchControls();
		ballMachineFSM.Fsm.Event("startBallMachine");
		isPlayerTurn = true;
		aiStrokeScript.isAIturn = false;
		
		bounceCount = 0;
		pointOn = false;
		trainingOn = true;
		playerLocomotionScript.pointOn = false;
		playerStrokeScript.pointOn = true;

		serveContainerDeuce0.SetActive(false);
		serveContainerAd0.SetActive(false);
		serveContainerDeuce1.SetActive(false);
		serveContainerAd1.SetActive(false);
		numHits = 0;
	}
	/// <summary>
	/// Shows the match controls and lifts the preventServe that startTraining set for 1007 and
	/// 1008, so serving can begin.
	/// </summary>
	public void startTraining1007(){
		showMatchControls();
		isPlayerTurn = false;
		playerServeScript.preventServe = false;
	}
	/// <summary>
	/// Follows the same flow as startTraining1001 but with ballSpeedIndex 1 and forceAggressive on.
	/// aggressiveIndex is 1 for matchIndex 1010, 0 for 1009, and unchanged for any other index.
	/// </summary>
	public void startTraining1009(){
		ballMachineControl = (ballMachineScript) GameObject.FindWithTag("ballMachine").GetComponent(typeof(ballMachineScript));
		ballMachineControl.getPlayerTransform();
		ballMachineControl.ballTiming = 4.5f;
		ballMachineControl.ballSidelineAimMin = 0;
		ballMachineControl.ballSidelineAimMax = 1.5f;
		ballMachineControl.ballDepthAimMin = 8;
		ballMachineControl.ballDepthAimMax = 10;
		ballMachineControl.ballSpeedIndex = 1;
		ballMachineControl.ballShotIndex = 0;
		ballMachineControl.alternateSides = false;
		ballMachineControl.forceForehand = false;
		ballMachineControl.forceBackhand = false;
		ballMachineControl.forceAggressive = true;
		if(matchIndex == 1010){
			ballMachineControl.aggressiveIndex = 1;
		} else if (matchIndex == 1009 ){
			ballMachineControl.aggressiveIndex = 0;
		}		
		ballMachineControl.randomShots = false;
		ballMachineFSM = (PlayMakerFSM) ballMachineControl.GetComponent(typeof(PlayMakerFSM));
		ballMachineFSM.Fsm.Event("getBallInterval");
		
		showMatchControls();
		ballMachineFSM.Fsm.Event("startBallMachine");
		isPlayerTurn = true;
		aiStrokeScript.isAIturn = false;
		
		bounceCount = 0;
		pointOn = false;
		trainingOn = true;
		playerLocomotionScript.pointOn = false;
		playerStrokeScript.pointOn = true;

		serveContainerDeuce0.SetActive(false);
		serveContainerAd0.SetActive(false);
		serveContainerDeuce1.SetActive(false);
		serveContainerAd1.SetActive(false);
		numHits = 0;
	}
	/// <summary>
	/// Follows the same flow with ballTiming 3.5 instead of 4.5, alternateSides on and both force
	/// flags off.
	/// </summary>
	public void startTraining1011(){
		ballMachineControl = (ballMachineScript) GameObject.FindWithTag("ballMachine").GetComponent(typeof(ballMachineScript));
		ballMachineControl.getPlayerTransform();
		ballMachineControl.ballTiming = 3.5f;
		ballMachineControl.ballSidelineAimMin = 0;
		ballMachineControl.ballSidelineAimMax = 1.5f;
		ballMachineControl.ballDepthAimMin = 8;
		ballMachineControl.ballDepthAimMax = 10;
		ballMachineControl.ballSpeedIndex = 0;
		ballMachineControl.ballShotIndex = 0;
		ballMachineControl.alternateSides = true;
		ballMachineControl.forceForehand = false;
		ballMachineControl.forceBackhand = false;
		ballMachineControl.randomShots = false;
		ballMachineFSM = (PlayMakerFSM) ballMachineControl.GetComponent(typeof(PlayMakerFSM));
		ballMachineFSM.Fsm.Event("getBallInterval");

		showMatchControls();
		ballMachineFSM.Fsm.Event("startBallMachine");
		isPlayerTurn = true;
		aiStrokeScript.isAIturn = false;
		
		bounceCount = 0;
		pointOn = false;
		trainingOn = true;
		playerLocomotionScript.pointOn = false;
		playerStrokeScript.pointOn = true;

		serveContainerDeuce0.SetActive(false);
		serveContainerAd0.SetActive(false);
		serveContainerDeuce1.SetActive(false);
		serveContainerAd1.SetActive(false);
		numHits = 0;

	}
}
