/*
 * Runs each tennis point from setup to scoring: drill resets, serve and return setup, hit and
 * serve bookkeeping, net-cord landing prediction and point, game and set scoring. A point is
 * prepared by setServeStances and setupReturner, started by playerServed or aiServed, and carried
 * on by playerHitBall and aiHitBall, which swap isPlayerTurn/isAIturn and zero bounceCount.
 * updateScore reads that shared state (turn flags, serving, ballIsOut, isLet, bounceCount,
 * serveIndex) to decide who gets the point. It then advances games, match point, set or tiebreak,
 * and finally calls whoServes. numHits, serveIndex and the internal point counters are the state
 * these methods pass between each other.
 */
using UnityEngine;
using System.Collections;

public partial class matchControlScript : MonoBehaviour
{
	/// <summary>
	/// Resets the current drill between attempts, branching on matchIndex: 1000 covers three
	/// practice modes, and 1007/1008, 1016 and 1017/1020 are drill variants. The resetting flag is
	/// set here but not cleared in this method, so later calls do nothing until other code lowers
	/// it.
	/// </summary>
	public virtual void resetTraining()
	{
		if(!resetting)
		{
			resetting = true;
			
			// A ball size change requested mid-drill is applied only at a reset or a hit, so the
			// size never changes partway through a shot.
			if(switchBallSize)
			{
				ballSizeIndex = nextBallSizeIndex;
				switchBallSize = false;
			}
			
			if(matchIndex == 1000)
			{
				if(practiceServing)
				{
					playerLocomotionScript.pointOn = false;
					setupTrainingFSM.Fsm.Event("resetPlayerOnlyServe");
					
					isPlayerTurn = false;
					isNetCord = false;
			
					StartCoroutine_Auto(destroyBallMarkers());
			
					ballIsOut = false;
			
					pointOn = false;
					trainingOn = false;
					serving = false;
					bounceCount = 0;
					
					// The reminder fires once serves minus prop hits reaches 3, or 2 after
					// serveReminderDone is set. Example: 5 serves with 2 prop hits gives 3, which
					// fires the reminder and zeroes both counters so counting restarts.
					if(!serveReminderDone)
					{
						if((serveCount - propHitCount) >= 3)
						{
							tutorialControlFSM.Fsm.Event("aimReminder");
							propHitCount = 0;
							serveCount = 0;	
						}
					}
					else
					{
						if((serveCount - propHitCount) >= 2)
						{
							tutorialControlFSM.Fsm.Event("aimReminder");
							propHitCount = 0;
							serveCount = 0;	
						}
					}
				}
				else if(practiceBallMachine)
				{
					playerLocomotionScript.pointOn = false;
					isPlayerTurn = false;
					isNetCord = false;
			
					StartCoroutine_Auto(destroyBallMarkers());
					StartCoroutine_Auto(destroyPowerMeters());
			
					ballIsOut = false;
			
					pointOn = false;
					// Unlike the other branches, the ball machine leaves trainingOn true, so the
					// drill keeps running across resets.
					trainingOn = true;
					serving = false;
					bounceCount = 0;
				}
				else if(practiceRally)
				{
					
					// nobodyWonPoint is raised only around the two pointEndReaction calls and
					// lowered again further down, so both reactions run while it is true.
					nobodyWonPoint = true;
					
					playerStrokeScript.pointEndReaction();
					aiStrokeScript.pointEndReaction();
			
					
					
					// Uses the shorter of the two reaction waits, clamped to 2–5 seconds. Example:
					// player 6.0 and AI 1.5 picks 1.5, which is clamped up to 2.0.
					if(playerStrokeScript.reactionWaitTime > aiStrokeScript.reactionWaitTime)
					{
						delayResetPoint = Mathf.Clamp(aiStrokeScript.reactionWaitTime,2.0f,5.0f);
					}	
					else
					{
						delayResetPoint = Mathf.Clamp(playerStrokeScript.reactionWaitTime,2.0f,5.0f);
					}
					
					playerLocomotionScript.pointOn = false;
		
					setupTrainingFSM.Fsm.Event("resetBothRally");

					StartCoroutine_Auto(destroyBallMarkers());
					aiStrokeScript.pointOn = false;
					playerStrokeScript.pointOn = false;
					playerStrokeScript.isReturning = false;
					aiStrokeScript.isReturning = false;
					playerLocomotionScript.pointOn = false;
					aiStrokeScript.isAIturn = false;
				
					aiStrokeScript.resetAI();
					playerStrokeScript.isPlayerTurn = false;
					playerStrokeScript.resetPlayer();
				
					aiStrokeScript.getDropshot = false;
					playerStrokeScript.getDropshot = false;
					aiStrokeScript.useDropshotGet = false;
					playerStrokeScript.useDropshotGet = false;
					
					playerStrokeScript.disablePrepBlend();
					aiStrokeScript.disablePrepBlend();
					aiStrokeScript.resetStrategy();
					isPlayerTurn = false;
					isNetCord = false;
			
					StartCoroutine_Auto(destroyBallMarkers());
					StartCoroutine_Auto(destroyPowerMeters());
					ballIsOut = false;
			
					pointOn = false;
					trainingOn = false;
					serving = false;
					bounceCount = 0;
					
					nobodyWonPoint = false;
					
					isTutorialStep5d = false;
					
					// The best rally length is kept across resets. The label below shows it in the
					// language stored in PlayerPrefs. If the language matches none of the
					// branches, the label is left unchanged. In English, a record of 0 also leaves
					// the label unchanged, and a record of 1 uses the singular.
					if(numHits>maxHits)
					{
						maxHits = numHits;
					}
					
					if(PlayerPrefs.GetString("Language")=="English")
					{
						if(maxHits==1)
						{
							duringPointLabel.text = maxHits + " hit is your record.";
						}
						else if(maxHits>1)
						{
							duringPointLabel.text = maxHits + " hits is your record.";
						}
					}
					else if(PlayerPrefs.GetString("Language")=="French")
					{
						duringPointLabel.text = maxHits + " coups est votre meilleur.";	
					}
					else if(PlayerPrefs.GetString("Language")=="Italian")
					{
						duringPointLabel.text = maxHits + " colpi era la tua migliore.";	
					}
					else if(PlayerPrefs.GetString("Language")=="Spanish"){
						duringPointLabel.text = maxHits + " huelgas fue su mejor.";	
					}
					else if(PlayerPrefs.GetString("Language")=="German")
					{
						duringPointLabel.text = maxHits + " Streiks war die beste.";	
					}
					else if(PlayerPrefs.GetString("Language")=="Japanese")
					{
						duringPointLabel.text = maxHits + "ストライクは最高でした。";	
					}
					else if(PlayerPrefs.GetString("Language")=="Korean")
					{
						duringPointLabel.text = maxHits + " 샷은 최고입니다.";	
					}
					else if(PlayerPrefs.GetString("Language")=="Chinese")
					{
						duringPointLabel.text = maxHits + "罢工是你最好的.";	
					}
					else if(PlayerPrefs.GetString("Language")=="Arabic")
					{
						duringPointLabel.text = ".الفعالية هو السجل" + maxHits;	
					}
					else if(PlayerPrefs.GetString("Language")=="Russian")
					{
						duringPointLabel.text = maxHits + " ударов является лучшим.";	
					}
					
					// numHits is cleared only after the record check, so the finished rally is
					// counted first.
					numHits = 0;
				}
			}
			else if(matchIndex == 1007 || matchIndex == 1008)
			{
				playerLocomotionScript.pointOn = false;
				setupTrainingFSM.Fsm.Event("resetPlayerOnlyServe");
				
				isPlayerTurn = false;
				isNetCord = false;
		
				StartCoroutine_Auto(destroyBallMarkers());
		
				ballIsOut = false;
		
				pointOn = false;
				trainingOn = false;
				serving = false;
				bounceCount = 0;
				
				// Zeroing serveIndex makes the next serve count as a first serve again.
				serveIndex = 0;
			}
			else if(matchIndex == 1016)
			{
				// trainingPosIndex is 0 here and 1 in the 1017/1020 branch. preventServe blocks
				// serving, and the FSM gets "cancel" before the rally reset event.
				trainingPosIndex = 0;
				playerServeScript.preventServe = true;
				
				setupTrainingFSM.Fsm.Event("cancel");
				setupTrainingFSM.Fsm.Event("resetPlayerOnlyRally");
				
				isPlayerTurn = false;
				isNetCord = false;
		
				StartCoroutine_Auto(destroyBallMarkers());
		
				ballIsOut = false;
		
				pointOn = false;
				trainingOn = false;
				serving = false;
				bounceCount = 0;
				
				serveIndex = 0;
			}
			else if(matchIndex == 1017 || matchIndex == 1020)
			{
				trainingPosIndex = 1;
				playerServeScript.preventServe = true;
				
				setupTrainingFSM.Fsm.Event("cancel");
				setupTrainingFSM.Fsm.Event("resetPlayerOnlyRally");
				
				isPlayerTurn = false;
				isNetCord = false;
		
				StartCoroutine_Auto(destroyBallMarkers());
		
				ballIsOut = false;
		
				pointOn = false;
				trainingOn = false;
				serving = false;
				bounceCount = 0;
				
				serveIndex = 0;
			}
		}
	}
	
	/// <summary>
	/// Destroys every object tagged "tennisBall" currently in the scene. If none are found, it does
	/// nothing.
	/// </summary>
	public virtual void destroyBalls()
	{
		GameObject[] ballsToDestroy = GameObject.FindGameObjectsWithTag("tennisBall");
		
		foreach(GameObject ball in ballsToDestroy)
		{
			Destroy(ball);
		}
	}
	
	/// <summary>
	/// Waits two frames before searching. Markers therefore go as they exist at that moment, not as
	/// they existed when the coroutine was started.
	/// </summary>
	public virtual IEnumerator destroyBallMarkers()
	{
		yield return null;
		yield return null;
		
		GameObject[] markersToDestroy = GameObject.FindGameObjectsWithTag("ballMarker");
		
		foreach(GameObject marker in markersToDestroy)
		{
			Destroy (marker);
		}
	}
	
	/// <summary>
	/// Same two-frame delay as destroyBallMarkers, applied to objects tagged "powerMeter".
	/// </summary>
	public virtual IEnumerator destroyPowerMeters()
	{
		yield return null;
		yield return null;
		
		GameObject[] metersToDestroy = GameObject.FindGameObjectsWithTag("powerMeter");
		
		foreach(GameObject meter in metersToDestroy)
		{
			Destroy (meter);
		}
	}
	
	public virtual void resetAnimators()
	{
		StartCoroutine_Auto(playerStrokeScript.resetAnimator());
		StartCoroutine_Auto(aiStrokeScript.resetAnimator());
	}
	
	/// <summary>
	/// Readies the receiving side. whoServesIndex 0 (player serves) makes the AI the returner, and
	/// 1 makes the player the returner. Any other value only clears the flags.
	/// </summary>
	public virtual void setupReturner()
	{
        closeToLine = false;
		
		isLet = false;
		isNetCord = false;
		
		aiWonPoint = false;
		playerWonPoint = false;
		
		StartCoroutine_Auto(aiStrokeScript.destroyBallMarker());
        
		numHits = 0;
		
		if(whoServesIndex == 0)
		{
			// The AI return logic gets the same court side, box and serve count as the server
			// before returnCoverage starts, so its positioning matches the coming serve.
			aiStrokeScript.isReturning = true;
			aiLocomotionScript.returningIdle = true;
			
			aiStrokeScript.courtSideIndex = courtSideIndex;
			aiStrokeScript.serveBoxIndex = serveBoxIndex;
			aiStrokeScript.serveIndex = serveIndex;
			
			StartCoroutine_Auto(aiStrokeScript.returnCoverage());
			
			aiIKscript.setLookPosition(playerTransform);
		}
		else if(whoServesIndex == 1)
		{
			playerStrokeScript.isReturning = true;
			playerLocomotionScript.returningIdle = true;
			
			playerIKscript.setLookPosition(aiTransform);
		}
	}
	
	/// <summary>
	/// Clears the per-point flags and stats, updates ad display, then enables one serve container
	/// and initialises the server's serve script from courtSideIndex, serveBoxIndex and serveIndex.
	/// </summary>
	public virtual void setServeStances()
	{
		closeToLine = false;
		
		isLet = false;
		isNetCord = false;
		
		isWide = false;
		isLong = false;
		
		aiWonPoint = false;
		playerWonPoint = false;
		
		playerHitLetCord = false;
		aiHitLetCord = false;
		
		StartCoroutine_Auto(aiStrokeScript.destroyBallMarker());
		
		aiStrokeScript.netPlay = false;
		
		aiStrokeScript.aiReacting = false;
		playerStrokeScript.allowLocomotionControl();
		aiStrokeScript.allowLocomotionControl();
		
		playerLocomotionScript.needReactionIdle = false;
		aiLocomotionScript.needReactionIdle = false;
		
		exciteLevel = 0;
		numHits = 0;
		
		playerStrokeScript.renderPlayer();
		
		playerStrokeScript.outOfPosition = false;
		aiStrokeScript.outOfPositionAI = false;
		
		// GOOGLE AD STUFF
		if(!isUnlockedApp)
		{
			// The banner is shown only outside training (matchIndex below 1000). Every call while
			// ads are allowed counts toward a refresh, and the fourth such call refreshes the ad
			// and restarts the count.
			if(!isKindle && allowGoogleAd)
			{
				if(matchIndex<1000)
				{
					AdMobAndroid.hideBanner(false);	
				}
				
				adRefreshCount++;
			}
		
			if(adRefreshCount>=4)
			{
				AdMobAndroid.refreshAd();
				adRefreshCount = 0;
			}
			
			if(useUpsellAd && matchIndex <1000)
			{
				upsellAd.SetActive(true);
			}
		}
		
		// if player serving
		if(whoServesIndex == 0)
		{
			// if player serving on deuce side (courtsideIndex 0)
			if(courtSideIndex == 0)
			{
				// determine serve box, enable and instantiate object, initialze player serve script for new serve
				if(serveBoxIndex == 0)
				{
					serveContainerDeuce0.SetActive(true);
					// The player's stance is set before its indices are copied in, whereas the AI
					// branch below copies indices first and calls setServeStance last.
					playerServeScript.setServeStance();
					playerServeScript.courtSideIndex = courtSideIndex;
					playerServeScript.serveBoxIndex = serveBoxIndex;
					playerServeScript.serveIndex = serveIndex;
				}
				else if(serveBoxIndex == 1)
				{
					serveContainerAd0.SetActive(true);
					playerServeScript.setServeStance();
					playerServeScript.courtSideIndex = courtSideIndex;
					playerServeScript.serveBoxIndex = serveBoxIndex;
					playerServeScript.serveIndex = serveIndex;
				}
			}
			// if player serving on ad side (courtsideIndex 1)
			else if(courtSideIndex == 1)
			{
				// determine serve box, enable and instantiate object, initialze player serve script for new serve
				if(serveBoxIndex == 0)
				{
                    serveContainerDeuce1.SetActive(true);
					playerServeScript.setServeStance();
					playerServeScript.courtSideIndex = courtSideIndex;
					playerServeScript.serveBoxIndex = serveBoxIndex;
					playerServeScript.serveIndex = serveIndex;
				}
				else if(serveBoxIndex == 1)
				{
					serveContainerAd1.SetActive(true);
					playerServeScript.setServeStance();
					playerServeScript.courtSideIndex = courtSideIndex;
					playerServeScript.serveBoxIndex = serveBoxIndex;
					playerServeScript.serveIndex = serveIndex;
				}
			}
		}
		// if ai serving
		else if(whoServesIndex == 1)
		{
			// if ai serving on deuce side (courtsideIndex 0)
			if(courtSideIndex == 0)
			{
				// determine serve box, enable and instantiate object, initialze ai serve script for new serve
				if(serveBoxIndex == 0)
				{
					serveContainerDeuce1.SetActive(true);
					aiServeScript.courtSideIndex = courtSideIndex;
					aiServeScript.serveBoxIndex = serveBoxIndex;
					aiServeScript.serveIndex = serveIndex;
                    aiServeScript.setServeStance();
				}
				else if(serveBoxIndex == 1)
				{
					serveContainerAd1.SetActive(true);
					aiServeScript.courtSideIndex = courtSideIndex;
					aiServeScript.serveBoxIndex = serveBoxIndex;
					aiServeScript.serveIndex = serveIndex;
                    aiServeScript.setServeStance();
				}	
			}
			// if ai serving on ad side (courtsideIndex 1)
			else if(courtSideIndex == 1)
			{
				// determine serve box, enable and instantiate object, initialze ai serve script for new serve
				if(serveBoxIndex == 0)
				{
					serveContainerDeuce0.SetActive(true);
					aiServeScript.courtSideIndex = courtSideIndex;
					aiServeScript.serveBoxIndex = serveBoxIndex;
					aiServeScript.serveIndex = serveIndex;
                    aiServeScript.setServeStance();
				}
				else if(serveBoxIndex == 1)
				{
					serveContainerAd0.SetActive(true);
					aiServeScript.courtSideIndex = courtSideIndex;
					aiServeScript.serveBoxIndex = serveBoxIndex;
					aiServeScript.serveIndex = serveIndex;
                    aiServeScript.setServeStance();
				}
			}
		}
	}
	
	/// <summary>
	/// Hands the turn to the AI and zeroes bounceCount so bounces are counted from this shot.
	/// numHits counts shots from both sides, because aiHitBall also increments it.
	/// </summary>
	public virtual void playerHitBall()
	{
		numHits++;
		
		isAIturn = true;
        isPlayerTurn = false;
		bounceCount = 0;
		
		aiLocomotionScript.returningIdle = false;
		
		aiIKscript.isLooking = false;
		
		isNetCord = false;
		
		serving = false;
		playerHitLetCord = false;
		
		debug();
		
		if(isTraining)
		{
			if(switchBallSize)
			{
				ballSizeIndex = nextBallSizeIndex;
				switchBallSize = false;
			}
			
			if(matchIndex == 1000)
			{
				if(practiceBallMachine)
				{
					StartCoroutine_Auto(destroyBallMarkers());
					
					// In the ball-machine drill, the second counted hit moves the tutorial to its
					// next step.
					if(numHits == 2)
					{
						tutorialControlFSM.Fsm.Event("nextStep");
					}
				}
				else if(practiceRally)
				{
					// The rally label is refreshed on every tenth shot, e.g. at 10, 20 and 30. The
					// same check in aiHitBall covers the AI's shots.
					if((numHits%10) == 0)
					{
						StartCoroutine_Auto(updateTrainingLabel());
					}
				}
			}
		}
	}
	
	public virtual void playerServed()
	{
		// Points, games and serve state are copied before serveIndex is incremented, so
		// lastServeIndex holds the count from before this serve.
		lastPointsPlayer = internalPointsPlayer;
		lastPointsAI = internalPointsAI;
		
		lastGamesPlayer = gamesPlayer;
		lastGamesAI = gamesAI;
		
		lastServeIndex = serveIndex;
		lastWhoServesIndex = whoServesIndex;
		lastServeBoxIndex = serveBoxIndex;
		
		if(!isTraining)
		{
			numHits++;
		
			// serveIndex becomes 1 on a first serve and 2 on a second serve. updateScore reads 1
			// as a first-serve point and anything above 1 as a double fault.
			serveIndex++;
		
			serving = true;
		
			isAIturn = true;
            isPlayerTurn = false;
		
			aiStrokeScript.isAIturn = true;
			aiStrokeScript.getInitialBallPosition();
            playerStrokeScript.isPlayerTurn = false;
		
			bounceCount = 0;
		
			pointOn = true;
		
			aiStrokeScript.pointOn = true;
			playerLocomotionScript.pointOn = true;
			playerStrokeScript.pointOn = true;
		
			// All four serve containers are hidden, because setServeStances may have enabled any
			// one of them.
			serveContainerDeuce0.SetActive(false);
			serveContainerAd0.SetActive(false);
			serveContainerDeuce1.SetActive(false);
			serveContainerAd1.SetActive(false);
			
			debug();
		}
		else
		{
			// In training, a serve does not start a point. It only sets trainingOn and, in serve
			// drills, counts the serve toward the aim reminder in resetTraining.
			if(matchIndex == 1000)
			{
				trainingOn = true;
				
				if(practiceServing)
				{
					serveCount++;
				}
				
				if(isStep2)
				{
					tutorialControlFSM.Fsm.Event("nextStep");
					isStep2 = false;
				}
			}
			else if(matchIndex == 1007 || matchIndex == 1008)
			{
				trainingOn = true;
				
				serveCount++;
			}
		}
		
		firstPoint = false;
	}
	
	/// <summary>
	/// Mirrors playerServed for a match serve: the same snapshot, then the turn goes to the player,
	/// the point starts and all serve containers are hidden.
	/// </summary>
	public virtual void aiServed()
	{
		lastPointsPlayer = internalPointsPlayer;
		lastPointsAI = internalPointsAI;
		
		lastGamesPlayer = gamesPlayer;
		lastGamesAI = gamesAI;
		
		lastServeIndex = serveIndex;
		lastWhoServesIndex = whoServesIndex;
		lastServeBoxIndex = serveBoxIndex;
		
		numHits++;
		
		serveIndex++;
		
		serving = true;
		
		isAIturn = false;
        isPlayerTurn = true;
		
		aiStrokeScript.isAIturn = false;
		playerStrokeScript.getInitialBallPosition();
        playerStrokeScript.isPlayerTurn = true;
		bounceCount = 0;
		
		pointOn = true;
		
		aiStrokeScript.pointOn = true;
		// Clearing isServing marks the AI's serve as delivered.
		aiStrokeScript.isServing = false;
		playerLocomotionScript.pointOn = true;
		playerStrokeScript.pointOn = true;
		
		serveContainerDeuce0.SetActive(false);
		serveContainerAd0.SetActive(false);
		serveContainerDeuce1.SetActive(false);
		serveContainerAd1.SetActive(false);
		
		debug();
		
		firstPoint = false;
	}
	
	
	/// <summary>
	/// Mirrors playerHitBall, handing the turn to the player and clearing the AI's let-cord flag.
	/// </summary>
	public virtual void aiHitBall()
	{
		numHits++;
		isAIturn = false;
        isPlayerTurn = true;
		aiHitLetCord = false;
		bounceCount = 0;
		
		playerLocomotionScript.returningIdle = false;
		
		playerIKscript.isLooking = false;
		
		isNetCord = false;
		
		serving = false;
		
		if(isTraining)
		{
			if(switchBallSize)
			{
				ballSizeIndex = nextBallSizeIndex;
				switchBallSize = false;
			}
			
			if(matchIndex == 1000)
			{
				if(practiceRally)
				{
					// In the rally drill, the first shot of a rally clears the record label left
					// from the last reset.
					if(numHits == 1)
					{
						duringPointLabel.text = "";
					}
					else
					{
						if((numHits%10) == 0)
						{
							StartCoroutine_Auto(updateTrainingLabel());
						}
					}
				}
			}
		}
		
		debug();
	}
	
	public virtual void idlePlayers()
	{
		aiStrokeScript.idleAI();
		playerStrokeScript.idlePlayer();
	}
	
	/// <summary>
	/// Runs once per shot: isNetCord stays true until a hit or reset clears it. It damps the ball,
	/// predicts where it lands, and tells the side due to play if the landing point is on its half.
	/// </summary>
	public virtual void netCord()
	{
		if(!isNetCord)
		{
			float ballLiftForce = tennisBall.GetComponent<ConstantForce>().force.y;

			Vector3 ballForce = tennisBall.GetComponent<ConstantForce>().force;
			// Keeps half of the lift force's vertical part and removes the horizontal push, so the
			// ball drops after clipping the net.
			ballForce.y = 0.5f * ballLiftForce;
			ballForce.x = 0;
			ballForce.z = 0;
			tennisBall.GetComponent<ConstantForce>().force = ballForce;
		
			//Caluclate where the ball would have hit the ground
			
			float xVelocity = tennisBall.rigidbody.velocity.x;
			float yVelocity = tennisBall.rigidbody.velocity.y;
			float zVelocity = tennisBall.rigidbody.velocity.z;
			
			// Upward acceleration from the halved lift. It is added to gravity (-9.81), so the
			// fall is slower than free fall.
			float acceleration = 0.5f * ballLiftForce/0.06f;
			
			float timeToPeak = 0;
			float fallFromPeakTime = 0;
			float fallingTime = 0;
			float netCordTime = 0;
			
			// Downward speed is capped at 5 both in the calculation and on the rigidbody, so the
			// prediction matches the motion.
			if(yVelocity < -5)
			{
				yVelocity = -5;
				Vector3 ballVelocity = tennisBall.rigidbody.velocity;
				ballVelocity.y = -5;
				tennisBall.rigidbody.velocity = ballVelocity;
			}
			
			// When the ball is rising, time to the peak is computed first, then the fall from the
			// peak height, and the two are added to give time to the ground. When it is falling,
			// the positive root of ½ a t² + b t + c = 0 (c the height, b the falling speed) is used.
			if(yVelocity >= 0)
			{
				timeToPeak = -yVelocity / (-9.81f + acceleration);
				
				float highestPointY = tennisBallTransform.position.y + yVelocity * timeToPeak + 0.5f * (-9.81f + acceleration) * timeToPeak * timeToPeak;
			
				fallFromPeakTime = Mathf.Sqrt(Mathf.Abs(2 * highestPointY / (-9.81f + acceleration)));
			
				netCordTime = timeToPeak + fallFromPeakTime;
			}
			else
			{
				float a = -9.81f + acceleration;
				float b = yVelocity;
				float c = tennisBallTransform.position.y;
				
				// Example: no lift (a = -9.81), b = -5, height 1: sqrt(25 + 19.62) ≈ 6.68, and (5
				// - 6.68) / -9.81 ≈ 0.17 s to the ground.
				fallingTime = (-b - Mathf.Sqrt(b * b - 2 * a * c)) / a;
				
				netCordTime = fallingTime;
			}
				
			// Horizontal motion is extrapolated linearly over the predicted time to give the
			// landing point on the ground plane.
			float hittingPointX = tennisBallTransform.position.x + xVelocity * netCordTime;
			float hittingPointZ = tennisBallTransform.position.z + zVelocity * netCordTime;
			
			Vector3 hittingPoint = new Vector3(hittingPointX, 0, hittingPointZ);
			
			if(isAIturn)
			{
				// A side is notified only when the landing point is on its own half. Example: AI
				// at z = 10 with landing z = 2 is notified, but landing z = -1 is not. A side
				// standing exactly at z = 0 is never notified.
				if(aiTransform.position.z > 0)
				{
					if(hittingPointZ > 0)
					{
						aiStrokeScript.netCord(hittingPoint);
					}
				}
				else if(aiTransform.position.z < 0)
				{
					if(hittingPointZ < 0)
					{
						aiStrokeScript.netCord(hittingPoint);
					}
				}
			}
			else if(isPlayerTurn)
			{
				if(playerTransform.position.z > 0)
				{
					if(hittingPointZ > 0)
					{
						playerStrokeScript.netCord(hittingPoint);
					}
				}
				else if(playerTransform.position.z < 0)
				{
					if(hittingPointZ < 0)
					{
						playerStrokeScript.netCord(hittingPoint);
					}
				}
			}
			
			audioFSM.Fsm.Event(audioReset);
			audioFSM.Fsm.Event(netcord);
			
			isNetCord = true;
			
			// The let-cord flag marks whoever hit the ball: on the player's turn the AI hit last,
			// so aiHitLetCord is set.
			if(isPlayerTurn)
			{
				aiHitLetCord = true;
			}
			
			if(isAIturn)
			{
				playerHitLetCord = true;
			}
			
			// Net cords during a rally raise exciteLevel, but net cords on a serve do not.
			if(!serving)
			{
				exciteLevel++;
			}
		}
	}
	
	public virtual void ballTooFarAway()
	{
		// updateScore must run first because it only acts while pointOn is still set, which
		// resetPoint presumably ends.
		updateScore();
		resetPoint();
	}
	
	/// <summary>
	/// Counts a point for the AI. Positions within 6 units of the net (z = 0) raise excitement, and
	/// the AI earns a net point if it stands there itself.
	/// </summary>
	public virtual void aiScoredPoint()
	{
		if(Mathf.Abs(aiTransform.position.z) < 6 || Mathf.Abs(playerTransform.position.z) < 6)
		{
			exciteLevel++;
		}
		
		if(Mathf.Abs(aiTransform.position.z) < 6)
		{
			netPointsWonAI++;
		}
		
		internalPointsAI++;
		
		aiWonPoint = true;
		playerWonPoint = false;
		
		// serveIndex is still 1 here only when the point came on a first serve, because
		// updateScore zeroes it after calling this. The server's first-serve points are counted,
		// and the AI's won tally also goes up when it served.
		if(serveIndex == 1)
		{
			if(whoServesIndex==1)
			{
				firstServePointsAI += 1;
				firstServePointsWonAI += 1;
			}
			else if(whoServesIndex==0)
			{
				firstServePointsPlayer += 1;
			}
		}
	}
	
	/// <summary>
	/// Mirror of aiScoredPoint for the player.
	/// </summary>
	public virtual void playerScoredPoint()
	{
		if(Mathf.Abs(aiTransform.position.z) < 6 || Mathf.Abs(playerTransform.position.z) < 6)
		{
			exciteLevel++;
		}
		
		if(Mathf.Abs(playerTransform.position.z) < 6)
		{
			netPointsWonPlayer++;
		}
		
		internalPointsPlayer++;
		
		aiWonPoint = false;
		playerWonPoint = true;
		
		if(serveIndex == 1)
		{
			if(whoServesIndex==1)
			{
				firstServePointsAI += 1;
			}
			else if(whoServesIndex==0)
			{
				firstServePointsPlayer += 1;
				firstServePointsWonPlayer += 1;
			}
		}
	}
	
	/// <summary>
	/// Awards the point, then updates games, match point and set state, and calls whoServes. All of
	/// this happens only while pointOn is set. ballIsOut is cleared on every call. On a let, no
	/// point is given, but game checks and whoServes still run.
	/// </summary>
	public virtual void updateScore()
	{
		if(pointOn)
		{
			if(!isLet)
			{
                if (!ballIsOut)
                {
                    if (!serving)
                    {
                        // Rally ended with the ball in: the side whose turn it was loses if the
                        // ball lies on its own half. A close bounce near the baseline or sidelines
                        // (within challengeThreshhold) on the player's half offers a challenge.
                        // Zone 1 is for the positive-z side and zone 4 for the negative-z side.
                        if (isPlayerTurn)
                        {
                            if (playerTransform.position.z > 0)
                            {
                                if (tennisBallTransform.position.z > 0)
                                {
                                    aiScoredPoint();

                                    winnerAI++;
                                    exciteLevel++;

                                    if (bouncePosition.z > baseLinePosZout - challengeThreshhold)
                                    {
                                        challengeZoneIndex = 1;
                                        enableChallenge();
                                    }
                                    else if (bouncePosition.x < alleyLineNegXout + challengeThreshhold)
                                    {
                                        challengeZoneIndex = 1;
                                        enableChallenge();
                                    }
                                    else if (bouncePosition.x > alleyLinePosXout - challengeThreshhold)
                                    {
                                        challengeZoneIndex = 1;
                                        enableChallenge();
                                    }
                                }
                                else
                                {
                                    playerScoredPoint();
                                }
                            }
                            else if (playerTransform.position.z < 0)
                            {
                                if (tennisBallTransform.position.z < 0)
                                {
                                    aiScoredPoint();

                                    winnerAI++;
                                    exciteLevel++;

                                    if (bouncePosition.z < baseLineNegZout + challengeThreshhold)
                                    {
                                        challengeZoneIndex = 4;
                                        enableChallenge();
                                    }
                                    else if (bouncePosition.x < alleyLineNegXout + challengeThreshhold)
                                    {
                                        challengeZoneIndex = 4;
                                        enableChallenge();
                                    }
                                    else if (bouncePosition.x > alleyLinePosXout - challengeThreshhold)
                                    {
                                        challengeZoneIndex = 4;
                                        enableChallenge();
                                    }
                                }
                                else
                                {
                                    playerScoredPoint();
                                }
                            }
                        }
                        else if (isAIturn)
                        {
                            if (aiTransform.position.z > 0)
                            {
                                if (tennisBallTransform.position.z > 0)
                                {
                                    playerScoredPoint();

                                    winnerPlayer++;
                                    exciteLevel++;
                                }
                                else
                                {
                                    aiScoredPoint();
                                }
                            }
                            else if (aiTransform.position.z < 0)
                            {
                                if (tennisBallTransform.position.z < 0)
                                {
                                    playerScoredPoint();

                                    winnerPlayer++;
                                    exciteLevel++;
                                }
                                else
                                {
                                    aiScoredPoint();
                                }
                            }
                        }

                        // Any finished rally resets the serve count for the next point.
                        serveIndex = 0;
                    }
                    else if (bounceCount == 2)
                    {
                        if (isPlayerTurn)
                        {
                            aiScoredPoint();

                            acesAI++;

                            exciteLevel++;

                            if (aiTransform.position.z > 0)
                            {
                                if (serveBoxIndex == 0)
                                {
                                    challengeZoneIndex = 5;
                                }
                                else if (serveBoxIndex == 1)
                                {
                                    challengeZoneIndex = 6;
                                }
                            }
                            else
                            {
                                if (serveBoxIndex == 0)
                                {
                                    challengeZoneIndex = 2;
                                }
                                else if (serveBoxIndex == 1)
                                {
                                    challengeZoneIndex = 3;
                                }
                            }

                            enableChallenge();
                        }
                        else if (isAIturn)
                        {
                            playerScoredPoint();

                            acesPlayer++;

                            exciteLevel++;
                        }

                        serveIndex = 0;
                        exciteLevel++;

                    }
                    else if (serveIndex > 1)
                    {
                        if (isPlayerTurn)
                        {
                            playerScoredPoint();

                            doubleFaultsAI++;
                        }
                        else if (isAIturn)
                        {
                            aiScoredPoint();

                            doubleFaultsPlayer++;
                        }
                        serveIndex = 0;
                    }
                }
                else if(!serving)
                {
                    if (isPlayerTurn)
                    {
                        if (!aiStrokeScript.outOfPositionAI)
                        {
                            unforcedErrorAI++;
                        }

                        playerScoredPoint();
                    }
                    else if (isAIturn)
                    {
                        if (!playerStrokeScript.outOfPosition)
                        {
                            unforcedErrorPlayer++;
                        }

                        aiScoredPoint();
                    }

                    serveIndex = 0;
                }
                else if (serveIndex > 1)
				{
				    if(isPlayerTurn)
					{
						playerScoredPoint();
						
						doubleFaultsAI++;
					}
					else if(isAIturn)
					{
						aiScoredPoint();
						
						doubleFaultsPlayer++;
					}
					serveIndex = 0;
				}
			}
			
			if (!isTiebreak)
			{
				bool isDeuceGame = false;

				//Deuce
				if(internalPointsPlayer >= 3 && internalPointsAI >= 3)
				{
					isDeuceGame = true;
				}
			
				if(!isDeuceGame)
				{		
					if (internalPointsPlayer == 4)
					{
						gamesPlayer += 1;
						internalPointsPlayer = 0;
						internalPointsAI = 0;
						
						// Career matches save after every game won.
						if(isCareerMatch)
						{
							StartCoroutine_Auto(saveScore());
						}
					}
					else if (internalPointsAI == 4)
					{
						gamesAI += 1;
						internalPointsPlayer = 0;
						internalPointsAI = 0;
						
						if(isCareerMatch)
						{
							StartCoroutine_Auto(saveScore());
						}
					}
				}
				else if (internalPointsPlayer == 4 && internalPointsAI == 4)
				{
					internalPointsPlayer = 3;
					internalPointsAI = 3;
				}
				else if (internalPointsPlayer == 5)
				{
					gamesPlayer += 1;
					internalPointsPlayer = 0;
					internalPointsAI = 0;
					
					if(isCareerMatch)
					{
						StartCoroutine_Auto(saveScore());
					}
				}
				else if (internalPointsAI == 5)
				{
					gamesAI += 1;
					internalPointsPlayer = 0;
					internalPointsAI = 0;
					
					if(isCareerMatch)
					{
						StartCoroutine_Auto(saveScore());
					}
				}
			}
			
			// match point
			
			if(!isTiebreak)
			{
				// Match point when the leader in games has at least gamesPerSet-1 and needs one
				// more point: 40 against 30 or less (3 vs ≤2), or advantage (4 vs ≤3). In a
				// tiebreak it is 6 or more points with a lead.
				if(gamesAI >= gamesPerSet-1 && (gamesAI - gamesPlayer)>=1 && (internalPointsAI - internalPointsPlayer) >= 1)
				{
					if(internalPointsPlayer<=2 && internalPointsAI == 3)
					{
						matchPoint = true;
					}
					else if(internalPointsPlayer<=3 && internalPointsAI == 4)
					{
						matchPoint = true;
					}
				}
				else if(gamesPlayer >= gamesPerSet-1 && (gamesPlayer - gamesAI)>=1 && (internalPointsPlayer - internalPointsAI)>=1)
				{
					if(internalPointsPlayer == 3 && internalPointsAI<=2)
					{
						matchPoint = true;
					}
					else if(internalPointsPlayer == 4 && internalPointsAI<=3)
					{
						matchPoint = true;
					}
				}
			}
			else
			{
				if(internalPointsAI >= 6 && (internalPointsAI - internalPointsPlayer) >= 1)
				{
					matchPoint = true;
				}
				else if(internalPointsPlayer >= 6 && (internalPointsPlayer - internalPointsAI) >= 1)
				{
					matchPoint = true;
				}
				
			}
			
			if(!isTiebreak)
			{
				// The set is won at gamesPerSet or more with a two-game lead. Example with 6: 6–4
				// wins, 6–5 continues, 6–6 starts a tiebreak, where the points were already zeroed
				// by the game just won.
				if(gamesAI >= gamesPerSet && (gamesAI - gamesPlayer) >= 2)
				{
					aiWins = true;
					playerWins = false;
				}
				else if(gamesPlayer >= gamesPerSet && (gamesPlayer - gamesAI) >= 2)
				{
					playerWins = true;
					aiWins = false;
				}
				else if(gamesPlayer == gamesPerSet && gamesAI == gamesPerSet)
				{
					isTiebreak = true;
					
					playerWins = false;
					aiWins = false;
				}
			}
			else
			{
				// The tiebreak is won at 7 or more points with a two-point lead, and it adds the
				// final game to the winner.
				if(internalPointsAI >= 7 && (internalPointsAI - internalPointsPlayer) >= 2)
				{
					gamesAI += 1;
					aiWins = true;
					playerWins = false;
				}
				else if(internalPointsPlayer >= 7 && (internalPointsPlayer - internalPointsAI) >= 2)
				{
					gamesPlayer += 1;
					playerWins = true;
					aiWins = false;
				}
			}
			
			whoServes();
		}
		ballIsOut = false;
	}
	
	/// <summary>
	/// Clears only games and points. isTiebreak, serveIndex and the win and match-point flags keep
	/// their values.
	/// </summary>
	public virtual void resetScore()
	{
		gamesAI = 0;
		gamesPlayer = 0;
		internalPointsPlayer = 0;
		internalPointsAI = 0;
	}
}
