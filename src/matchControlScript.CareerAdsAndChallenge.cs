using UnityEngine;
using System.Collections;
using UnityScript.Lang;

public partial class matchControlScript : MonoBehaviour
{
    // This is the critical function that saves the game state after a match end and resets the game state for the next match.
    public virtual IEnumerator saveGame()
	{
		// I don't know why but we need this delay. It might not be necessary anymore.
		yield return null;

        // These are air-mode matches. No saving necessary, but we do need to mark the match as won and unlock upcoming matches as necessary.
		if (matchIndex == 1)
		{
			// Each quick-match win unlocks up to that match's number; the "< n" check makes sure a
			// later replay never lowers the saved value and only shows the unlock once.
			if (playerWins)
			{
				if (PlayerPrefs.GetInt("quickMatchUnlocked") < 1)
				{
					PlayerPrefs.SetInt("quickMatchUnlocked", 1);
					newQuickMatchUnlocked = true; // Tell the endMatchPanel to display the announcement that a match was unlocked.
				}
			}
		}
		else if (matchIndex == 2)
		{
			if (playerWins)
			{
				if (PlayerPrefs.GetInt("quickMatchUnlocked") < 2)
				{
					PlayerPrefs.SetInt("quickMatchUnlocked", 2);
					newQuickMatchUnlocked = true; // Tell the endMatchPanel to display the announcement that a match was unlocked.
				}
			}
		}
		else if (matchIndex == 3)
		{
			
			if (playerWins)
			{
				if (PlayerPrefs.GetInt("quickMatchUnlocked") < 3)
				{
					PlayerPrefs.SetInt("quickMatchUnlocked", 3);
					newQuickMatchUnlocked = true; // Tell the endMatchPanel to display the announcement that a match was unlocked.
				}
			}
		}
		else if (matchIndex == 4)
		{
			if (playerWins)
			{
				if (PlayerPrefs.GetInt("quickMatchUnlocked") < 4)
				{
					PlayerPrefs.SetInt("quickMatchUnlocked", 4);
					newQuickMatchUnlocked = true;
 // Tell the endMatchPanel to display the announcement that a match was unlocked.
				}
			}
		}
		else if (matchIndex == 5)
		{
			if (playerWins)
			{
				// Match 5 awards a trophy event but saves no unlock.
				needTrophyEvent = true;
			}
		}


        // These are career matches. We need to save career progress info for these matches.
		if (isCareerMatch)
		{
			// No more pre-determined tournaments. Generate them on the fly from now on.
			string[] tournamentTypeArray = PlayerPrefsX.GetStringArray("tournamentType", "empty", 31);
			
			
			// This is a critical value that will determine which matches the player will play in his next season.
			int tournamentRound = PlayerPrefs.GetInt("player1currentRound");
			int playerLevel = PlayerPrefs.GetInt("player1gameLevel");
			
			// We will need to sometimes cue the level generator to generate randomized and harder AI matches for the later tournament rounds.
			bool needNewTournament = false;
			
			// We need this to present the player with a trophy if he has played that match for the first time.
			// Only matches won may be registered as having been played for the first time, since everytime a player loses, he goes back down in level.
			bool isSlams = false;
			// Read before this match's result is applied, so the comparisons below check the new
			// level against the old best.
			int highestPlayerLevel = PlayerPrefs.GetInt("player1highestGameLevel");
			

			if (playerWins)
			{
				// A player wins the match.
				float winFactor = 0;
	            float winChance = 0.5f;
	            float aiDiff = 0;
	            
	            // Here are the increments of match play for each level up 
	            playerLevel++;
	            // The level is capped at 36 on a win, so the top loss branch (37 or more) cannot
	            // be reached from a win.
	            playerLevel = Mathf.Clamp( playerLevel, 0, 36 );
	            
	            // These thresholds (2, 8, 20) are the same tier edges used for losses, tournament
	            // series and AI pools below.
	            if(playerLevel<=2)
	            	winFactor = 10;
	            else if (playerLevel<=8)
	            	winFactor = 12;
	            else if (playerLevel<=20)
	            	winFactor = 16;
	            else
		            {	
		            	isSlams = true;
		            	winFactor = 10;
		            }

				// Based on the tournament round the player won, determine the AI opponents possible for the next round.
	            if (tournamentRound == 1)
	            {
					int ai1index = PlayerPrefs.GetInt("player1tournament_AI1");
		            int ai2index = PlayerPrefs.GetInt("player1tournament_AI2");
		            bool ai1wins = false;
		            winChance = 0.5f;
		            // winFactor and winChance only change here and are never used to decide a
		            // winner.
		            winFactor = winChance / winFactor;
		            // A lower index always wins this simulated bracket match, so the stronger of
		            // each pair goes through.
		            if (ai1index <= ai2index)
					{
						ai1wins = true;
					}
		            else
		            {
						ai1wins = false;
		            }

					// Round-2 slot AI1 is forced to 1 at level 30 and above, no matter which AI
					// won the simulated match.
					if (playerLevel >= 30)
						PlayerPrefs.SetInt("player1_Round2_AI1", 1);
		            else if (ai1wins)
						PlayerPrefs.SetInt("player1_Round2_AI1", ai1index);
		            else
						PlayerPrefs.SetInt("player1_Round2_AI1", ai2index);

					int ai3index = PlayerPrefs.GetInt("player1tournament_AI3");
		            int ai4index = PlayerPrefs.GetInt("player1tournament_AI4");
		            bool ai3wins = false;
		            winChance = 0.5f;
		            winFactor = winChance / winFactor;
		            if (ai3index <= ai4index)
					{
						ai3wins = true;
					}
		            else
		            {
						ai3wins = false;
		            }

					if (ai3wins)
						PlayerPrefs.SetInt("player1_Round2_AI2", ai3index);
		            else
						PlayerPrefs.SetInt("player1_Round2_AI2", ai4index);

					int ai7index = PlayerPrefs.GetInt("player1tournament_AI7");
		            int ai8index = PlayerPrefs.GetInt("player1tournament_AI8");
		            bool ai7wins = false;
		            winChance = 0.5f;
		            winFactor = winChance / winFactor;
		            if (ai7index <= ai8index)
					{
						ai7wins = true;
					}
		            else
		            {
						ai7wins = false;
		            }

					// Only slots AI1, AI2 and AI4 of round 2 get filled; the AI5/AI6 pair is not
					// advanced here.
					if (ai7wins)
						PlayerPrefs.SetInt("player1_Round2_AI4", ai7index);
		            else
						PlayerPrefs.SetInt("player1_Round2_AI4", ai8index);
	            }
	            else if (tournamentRound == 2)
	            {
					int ai1index_semifinal = PlayerPrefs.GetInt("player1_Round2_AI1");
		            int ai2index_semifinal = PlayerPrefs.GetInt("player1_Round2_AI2");
		            bool ai1wins_semifinal = false;
		            winChance = 0.5f;
		            winFactor = winChance / winFactor;
		            if (ai1index_semifinal <= ai2index_semifinal)
					{
						ai1wins_semifinal = true;
					}
		            else
		            {
						ai1wins_semifinal = false;
		            }

					if (playerLevel >= 30)
						PlayerPrefs.SetInt("player1_Round3_AI1", 1);
		            else if (ai1wins_semifinal)
						PlayerPrefs.SetInt("player1_Round3_AI1", ai1index_semifinal);
		            else
						PlayerPrefs.SetInt("player1_Round3_AI1", ai2index_semifinal);
	            }
	            else if (tournamentRound == 3)
	            {
		            // Winning round 3 ends the tournament, so a new bracket is drawn and the
		            // trophy is shown.
		            needNewTournament = true;
					needTrophyEvent = true;
					PlayerPrefs.SetInt("player1showTrophy", 22222);
	            }

	            tournamentRound++;
	            // The round goes 1, 2, 3 and then back to 1.
	            if (tournamentRound > 3)
			        tournamentRound = 1;

				// Credits are only given the first time a level is reached, so losing and winning
				// back a level gives nothing again.
				if (playerLevel > highestPlayerLevel)
			    {
	                int newCredits = 0;
			        int currentCredits = PlayerPrefs.GetInt("player1trainingCredits");
			        
			        // Award someone every 3 levels that he passes
			        if (playerLevel % 3 == 0)
			            newCredits++;
			            
			        // He gets a new credit if he breaks a new threshold track
			        if (playerLevel == 3)
			            newCredits++;
			        else if (playerLevel == 9)
			            newCredits++;
			        else if (playerLevel == 21)
			            newCredits+=2;
			        else if (playerLevel == 30)
			            newCredits++;
			            
			        // Cap the total number of credit awards to 20 for this game. No infinite money with credits.
			        int creditsEarnedSoFar = PlayerPrefs.GetInt("player1creditsEarned");
			        // The cap is checked before adding, so a player at 20 can still get one more
			        // award and go past 20; for example 20 plus 2 at level 21 makes 22.
			        if (creditsEarnedSoFar <= 20)
			        {
			            creditsEarnedSoFar += newCredits;
					    PlayerPrefs.SetInt("player1creditsEarned", creditsEarnedSoFar);
				        
			            currentCredits += newCredits;
				        PlayerPrefs.SetInt("player1trainingCredits", currentCredits);
			        }
	            }
			}
			else
			{
				// Determine the level the player should go back down to because of a loss.
				
				if (isFutures)
					playerLevel = 0;
				else if(isChallengers)
				{
					// On a loss the level drops to the start of the player's current three-level
					// band within the tier; for example a Pros player at level 14 goes back to 12.
					if(playerLevel>=7)
						playerLevel = 6;
					else
						playerLevel = 3;
				}
				else if(isPros)
				{
					if(playerLevel>=19)
						playerLevel = 18;
					else if(playerLevel>=16)
						playerLevel = 15;
					else if(playerLevel>=13)
						playerLevel = 12;
					else
						playerLevel = 9;
				}
				else if(isSlamsMatch)
				{
					if(playerLevel>=37)
						playerLevel = 36;
					else if(playerLevel>=34)
						playerLevel = 33;
					else if(playerLevel>=31)
						playerLevel = 30;
					else if(playerLevel>=28)
						playerLevel = 27;
					else if(playerLevel>=25)
						playerLevel = 24;
					else
						playerLevel = 21;
				}

	            // Any loss restarts at round 1 of a freshly drawn tournament.
	            needNewTournament = true;
	            tournamentRound = 1;
			}


			// A second clamp with a high limit only guards against negative values; the upper
			// bound never takes effect after the cap at 36.
			playerLevel = Mathf.Clamp( playerLevel, 0, 1000 );
			
			// Since we now always have a higher level player challenge his current ranking, we need to establish the ranking the player earns after any given match.
			int rank = 0;
			// Random.Range with ints leaves out the max, so the jitter runs from -4 to +3.
			int sub = -4;
			int add = 4;
			// Level 0 has no table entry used and gets a fixed rank of 1000.
			if(playerLevel==0) // First match played ever.
				rank = 1000;
			else if(playerLevel<25)
				rank = playerLevelArray[playerLevel] + Random.Range(sub,add);
			else
				rank = playerLevelArray[playerLevel];
     		PlayerPrefs.SetInt( "player1ranking", rank ); // Save player's rank.
	        


			// Unlock new swing styles if player gets past certain levels.
			if(highestPlayerLevel==0)
			{
				// These unlocks trigger only on the exact move from the previous highest level, so
				// skipping over it does not unlock them.
				if(playerLevel==1)
			    	lobUnlocked = true;
			}
			else if(highestPlayerLevel==2)
			{
				if(playerLevel==3)
			    	dropshotUnlocked = true;
			}


			// Generate AI for next round of tournament
			int lastLevel = PlayerPrefs.GetInt("player1lastGameLevel");

			// Only regenerate tournaments if the "needNewTournament" boolean is true, otherwise, we don't need new tournaments because the next match is drawn from a previously chosen set of AI (see the part about winning the matches 1,2,3 above).
			if(needNewTournament)
			{
				// Which series should we pick from this level going forward?
				tournamentIndex++;
				// The series index goes up by one each new tournament and wraps within the tier's
				// range of series.
				if(playerLevel<=2)
				{
					if(tournamentIndex>=3)
						tournamentIndex = 1;
				}
				else if(playerLevel<=8)
				{
					// When a player has just come up from the tier below, the first series of the
					// new tier is used.
					if(lastLevel==2)
						tournamentIndex = 3;
						
					if(tournamentIndex>=7)
						tournamentIndex = 3;
				}
				else if(playerLevel<=20)
				{
					if(lastLevel==8)
						tournamentIndex = 7;

					if(tournamentIndex>=12)
						tournamentIndex = 7;
				}
				else
				{
					if(lastLevel==20)
						tournamentIndex = 12;

					if(tournamentIndex>=16)
						tournamentIndex = 12;
				}
	   	       	PlayerPrefs.SetInt("player1currentTournament",tournamentIndex);	
				
				
			    // Each level moves the target opponent index down by about 1.385; for example
			    // level 13 gives maxAIindex-18.
			    float aiFactor = 1.3846154f;
			
				// Higher levels give a lower index, so the opponents drawn get stronger as the
				// player levels up.
				float aiIndexFloat = maxAIindex-(playerLevel*aiFactor);
				
				int aiIndexInt = Mathf.RoundToInt(aiIndexFloat);
				 
				int aiMinIndexPool = 0;
				int aiMaxIndexPool = 0;
				
				if(playerLevel <=2)
				{
					// For a new player the pool spans ten indexes below the target; for example a
					// target of 80 gives a range of 70 to 80.
					aiMinIndexPool = Mathf.Clamp(aiIndexInt-10,2,maxAIindex); //min is 2 because WR = 1 is no man's land.
					aiMaxIndexPool = Mathf.Clamp(aiIndexInt,2,maxAIindex);
				}
				else if(playerLevel <=8)
				{
					aiMinIndexPool = Mathf.Clamp(aiIndexInt-12,2,maxAIindex);
					aiMaxIndexPool = Mathf.Clamp(aiIndexInt,2,maxAIindex);
				}
				else
				{
					// The inner clamp keeps the upper bound at 10 or more, so pool tops never go
					// below 10 from level 9 up.
					aiMaxIndexPool = Mathf.Clamp(Mathf.Clamp(aiIndexInt,10,maxAIindex),1,maxAIindex);
					
					// Below level 30 the pool may include index 1; from level 30 up it starts at
					// 2, because slot AI1 is already forced to 1.
					if(playerLevel < 30)
						aiMinIndexPool = Mathf.Clamp(aiIndexInt-16,1,maxAIindex);
					else if (playerLevel >= 30)
						aiMinIndexPool = Mathf.Clamp(aiIndexInt-16,2,maxAIindex);
				}
				
				
				Array intArray = new Array();
				// The loop is inclusive at both ends, so the pool holds
				// aiMaxIndexPool-aiMinIndexPool+1 values; for example min 20 and max 30 give
				// eleven values from 20 to 30.
				for(int i=0; i<=(aiMaxIndexPool-aiMinIndexPool); i++)
				{
					intArray[i] = aiMinIndexPool+i;
				}
				
				// Shuffling the pool makes the first seven entries a random draw without repeats,
				// as long as the pool holds at least seven values.
				RandomizeArray(intArray);
				
				
		       	// At level 30 and above the first opponent is always index 1, and this matches the
		       	// round-2 and round-3 seeding below.
		       	if(playerLevel >= 30)
					PlayerPrefs.SetInt("player1tournament_AI1",1);
		       	else
					PlayerPrefs.SetInt("player1tournament_AI1",(int)intArray[0]);
					
		       	// Indexes 1 to 6 are read whatever the pool size, so the pool range must stay at
		       	// least seven wide.
		       	PlayerPrefs.SetInt("player1tournament_AI2",(int)intArray[1]);
		       	PlayerPrefs.SetInt("player1tournament_AI3",(int)intArray[2]);
		       	PlayerPrefs.SetInt("player1tournament_AI4",(int)intArray[3]);
		       	// The fifth slot is AI6; no AI5 is drawn, and nothing is written to that key here.
		       	PlayerPrefs.SetInt("player1tournament_AI6",(int)intArray[4]);
		       	PlayerPrefs.SetInt("player1tournament_AI7",(int)intArray[5]);
		       	PlayerPrefs.SetInt("player1tournament_AI8",(int)intArray[6]);
			}
			
	        
	        // Set the player's new level is players game level for this new tournament. All AI for the first round of the new tournament are ready; ready to use on-the-fly, so set the flag to ready for matches to begin.
	        PlayerPrefs.SetInt("player1gameLevel", playerLevel);
	        gameLevelIndex = playerLevel;
	        
	        // This marker tells later loads that the next match's opponents are already set.
	        PlayerPrefs.SetInt("matchInProgress", 11111);
	        PlayerPrefs.SetInt("player1currentRound", tournamentRound);
		}
        
		// At the end of any match, save the state of the game.
        PlayerPrefs.Save();
	}

    public virtual Array RandomizeArray(Array data)
    {
      var length = data.length;
      for (var i = 0; i < length; i++)
      {
        var rnd      = Random.Range(i, length);
        // Fisher–Yates shuffle: rnd is taken from i up to length-1, so every ordering is equally
        // likely and the array is shuffled in place.
        var toSwap   = data[i];
        data[i]      = data[rnd];
        data[rnd]    = toSwap;
      }
      return data;
    }


    // iAd methods
    public virtual void  adViewDidChange ( bool  showing  )
	{
		if( showing )
		{
			makeRoomForAd();	
		}
		else
		{
			useAdSpace();
		}
		
		// store our state so we know whether to call back the plugin when our view is shown or hidden
		adShowing = showing;
	}


	public virtual void  disableIad (){}


	public virtual void  iADtestToggle (){
		iADtestShown = !iADtestShown;
		if( iADtestShown )
		{
			makeRoomForAd();	
		}
		else
		{
			useAdSpace();
		}
		
		// store our state so we know whether to call back the plugin when our view is shown or hidden
		adShowing = iADtestShown;
	}


    // Adjusting camera to match space available on the screen based on whether or not we have an ad to show the player.	
	public virtual void makeRoomForAd()
	{
        // Throws if no MainCamera-tagged object has a smoothCameraFollow; the pause object, by
        // contrast, is checked for null.
        smoothCameraFollow cameraScript = (smoothCameraFollow)GameObject.FindWithTag("MainCamera").GetComponent(typeof(smoothCameraFollow));
        cameraScript.makeRoomForAd();

            // Scale the pause transform
            GameObject pauseScale = GameObject.FindWithTag("pauseScale");
			if(pauseScale!=null)
	            pauseScale.BroadcastMessage( "makeRoomForAd", SendMessageOptions.DontRequireReceiver );

            // Tell all our transforms to re-adjust to the new camera setup. Otherwise they wont fill the screen weird stuff happens
            var waypoints = GameObject.FindGameObjectsWithTag( "scoreWaypoint" );
            foreach( var waypoint in waypoints )
				waypoint.BroadcastMessage( "makeRoomForAd", SendMessageOptions.DontRequireReceiver );

            // If the player has hit Challenge, try again to make space after the challenge is over.
            if(challengeInProcess)
            {
            	// Re-layout is asked for again once the challenge ends, since
            	// showControlsAfterChallenge reads this flag.
            	tryAgainToMakeRoom = true;
            }
	}

    // Adjusting camera to match space available on the screen based on whether or not we have an ad to show the player.	
    public virtual void useAdSpace()
	{
        smoothCameraFollow cameraScript = (smoothCameraFollow)GameObject.FindWithTag("MainCamera").GetComponent(typeof(smoothCameraFollow));
        cameraScript.useAdSpace();
        
            // Scale the pause transform
            GameObject pauseScale = GameObject.FindWithTag("pauseScale");
			if(pauseScale!=null)
	            pauseScale.BroadcastMessage( "useAdSpace", SendMessageOptions.DontRequireReceiver );

             // Tell all our transforms to re-adjust to the new camera setup. Otherwise they wont fill the screen and weird stuff happens
            var waypoints = GameObject.FindGameObjectsWithTag( "scoreWaypoint" );
            foreach( var waypoint in waypoints )
				waypoint.BroadcastMessage( "useAdSpace", SendMessageOptions.DontRequireReceiver );

            // If the player has hit Challenge, try again to make space after the challenge is over.
            if(challengeInProcess)
            {
            	tryAgainToUseSpace = true;
            }
	}
	
    public virtual void destroyOtherAds()
	{	
		// Kindle builds skip the AdMob banner call.
		if(!isKindle)
			AdMobAndroid.hideBanner (true);
	}
	
	public virtual void unlockApp()
    {
		isUnlockedApp = true;
		useUpsellAd = false;
		upsellAd.SetActive(false);
		useAdSpace();
		upsellAdOn = false;
    }

	// Turn on the challenge button if you can still take challenges.
    public virtual void enableChallenge()
    {
      	// Match indexes of 1000 and up never show the challenge button.
      	if(matchIndex<1000) //Turn off for all non-career levels
       	{
	       	// Match 100 allows challenges only from level 9 up; matches 3 to 10 always allow them.
	       	if( (matchIndex==100&&gameLevelIndex >= 9) || (matchIndex>=3&&matchIndex<=10) )
	       	{
				if ( challengesRemaining > 0 )
				{
					challengeFSM.Fsm.Event(enableChallengeString);
					challengeShowing = true;
					aiChallengePosition = aiTransform.position;
				}
       		}
   		}
    }
    
    // Remove the replay button if it is active (happens when the replay that would come up never happens, that is the replay zone isn't entered).
    public virtual void disableChallenge()
    {
        challengeFSM.Fsm.Event(disableChallengeString);
        challengeShowing = false;
		ballIsIn = false;
		playerWonChallenge = false;
		applausePrevented = false;
    }
   
    public virtual void startChallenge()
    {
		challengeInProcess = true;
		joystickControls.SetActive(false);
		gameScreenPanel.SetActive(false);
		dummyControls.SetActive(false);
		aiServeScript.challengeInProcess = true;
		playerServeScript.challengeInProcess = true;
		setupPointFSM.Fsm.Event("abortPlayerPositions");
		challengeShowing = false;
		
		//Turn off the ai animators so that the motion capture doesn't interfere
		resetAnimators();
		
		//Copy array about half a second (30 frames) before the player's shot was taken so as to get a good look at the before ball-bounce action and the player's returning stroke.
		int i=0;
		int tempIndex=0;
		for(i=0; i<beforeBounceArrayLength; i++) //beforeBounceArrayLength should equal 30.
		{
			// Fills the replay buffer from newest to oldest; if fewer than beforeBounceArrayLength
			// samples were recorded, the rest is filled from the end of the source buffer.
			if( (beforeBounceCount-1-i) >= 0)
			{
				arrangedBeforePosArray[beforeBounceArrayLength-1-i] = beforeBouncePosArray[beforeBounceCount-1-i];
			}
			else
			{
				tempIndex= tempIndex+1;
				arrangedBeforePosArray[beforeBounceArrayLength-1-i] = beforeBouncePosArray[beforeBounceArrayLength-tempIndex];
			}
		}
		
		// Indexes 0 and 29 assume the arranged buffer holds at least 30 entries.
		float travelX = arrangedBeforePosArray[29].x-arrangedBeforePosArray[0].x;
		float travelZ = arrangedBeforePosArray[29].z-arrangedBeforePosArray[0].z;
		// The skid stretch grows with how far the ball travelled in x plus z over the replay
		// window, clamped from 1 to 2; for example a travel of 6 gives 1.35.
		challengeSkidStretchFactor = Mathf.Clamp(Mathf.Abs(0.225f*(travelX+travelZ)),1,2);
		// Kill off all skid marks before you begin what you are about to do.
		GameObject[] skidMarkArray = GameObject.FindGameObjectsWithTag("skidMark"); 
		foreach (GameObject skidMark in skidMarkArray)
			if(skidMark!=null)
				Destroy(skidMark);
			
		// Play back the ball motion and player stroke action.
		GameObject challengeReplay = (GameObject)Instantiate(Resources.Load("challengeReplayPrefab"), new Vector3(0, 0, 0), Quaternion.Euler(0,0,0));
    }
    
    // Figure out if the challenge was a win or loss for the player.
    public virtual void determineChallengeOutcome()
    {
		// Zones 1 to 3 are calls where the player claims the ball was in, so the player wins if it
		// was in; in zones 4 and up the player wins if it was out.
		if (challengeZoneIndex <=3)
		{
			if (!ballIsIn)
			{
				playerWonChallenge = false;
			}
			else
			 {
			 	playerWonChallenge = true;
			}
		}
		else
		{
			if (!ballIsIn)
			{
				playerWonChallenge = true;
			}
			else
			{
				playerWonChallenge = false;
			}
		}
		
		
		// No applause for losing a challenge that you thought was a winner, otherwise moderate applause.
		if(!playerWonChallenge)
			exciteLevel = 1;//No applause for this.
		else
			exciteLevel = 5;
		
		
		// Decrement count of allowed challenges.
		if(!playerWonChallenge)
			challengesRemaining--; 
		
		// Make sure that challengesRemaining doesn't go below 0.
		challengesRemaining = Mathf.Clamp(challengesRemaining,0,3);
		
		// Save the value to file.
        PlayerPrefs.SetInt( "challengesRemaining", challengesRemaining ); 
		
		// Match 100 also stores the count under a second key.
		if (matchIndex == 100)
			PlayerPrefs.SetInt( "challengesRemainingPlayer", challengesRemaining );
    }
    
    // Who won the challenge, but also make sure to give the right credit to any successful unforced errors.
    public virtual void newScore()
    {
		if (challengeZoneIndex <= 3)
		{
			//ai missed, you won the point, but might not have been a win (ace).
			if (challengeZoneIndex == 1)
			{
				// If the AI's closest distance to the ball is more than 2 feet, the player has won a clean winner!
	       		if(aiDistanceToBall > distanceToLosePoint || bounceBehindAI)
				{
					// The player challenged, was correct, and it was not a lucky let cord over top, the player wins the point!
					awardPointToPlayer();
					winnerPlayer++; //no doubt about it, clean winner.
				}
				else
				{
					// Player won the challenge, but made a bad call. In this case, start replay of the point without resetting these 
					// variables;  gamesAI, gamesPlayer, internalPointsAI, internalPointsPlayer.
					replayPoint();
				}
			}
			// ai serve hit serve in bounds or clipped service line, you won the point, but might not have been a clean win.
			else if (challengeZoneIndex == 2 || challengeZoneIndex == 3)
			{
	       		if(aiDistanceToBall > distanceToLosePoint  || bounceBehindAI)
				{
					//The player challenged, was correct, and it was not a lucky let cord over top (it's a clean ace), the player wins the point!
					awardPointToPlayer();
					acesPlayer++;
				}
				else
				{
					//Player won the challenge, but made a bad call. If the serve was good, this shot was a let, so the ai replays the serve.
					replayServe();
				}
			}
		}
		else if (challengeZoneIndex == 4)
		{
			//Player missed.  You won the point (challengeZoneIndex 4).
			awardPointToPlayer();
		}
		else if (challengeZoneIndex == 5 || challengeZoneIndex == 6)
		{
			//Player missed, award fault to the AI (challengeZoneIndex 5,6).
			awardFaultToAI();
		}
    }
    
    // If the player thought the ai missed, but he made it, the current point starts all over again.
    public virtual void replayPoint()
    {
		// Reset points so gamesAI, gamesPlayer, internalPointsAI, internalPointsPlayer, whoServesIndex, and serveBoxIndex do not change.
		internalPointsAI = lastPointsAI;
		internalPointsPlayer = lastPointsPlayer;
		// Set these game variables back to where they started at the beginning of the game before the challenge began.
		gamesPlayer = lastGamesPlayer; 
		gamesAI = lastGamesAI; 
		// Just to be safe, reset the serve index.
		replayServe(); 
		
    }
    
    public virtual void replayServe()
    {
		// Reset points so gamesAI, gamesPlayer, internalPointsPlayer, internalPointsAI, whoServesIndex, and serveBoxIndex do not change.
		internalPointsAI = lastPointsAI;
		internalPointsPlayer = lastPointsPlayer;
		// Set these three game variables back to where they started at the beginning of the game before the challenge began.
		gamesPlayer = lastGamesPlayer; 
		gamesAI = lastGamesAI; 
		// Restoring the serve state as well as the score puts the serve back to the start of the
		// challenged point.
		serveIndex = lastServeIndex;
		whoServesIndex = lastWhoServesIndex; 
		serveBoxIndex = lastServeBoxIndex;
		aiWonPoint = false;
		playerWonPoint = false;
		reCalcScore();
    }
    
    public virtual void awardPointToPlayer()
    {
		// Award the player the point after his successful challenge. Remember to set the ball back to the proper server. 

		// Reset points so gamesAI, gamesPlayer, internalPointsAI, internalPointsPlayer, whoServesIndex, and serveBoxIndex do not change.
		internalPointsAI = lastPointsAI;
		internalPointsPlayer = lastPointsPlayer;
		// The point is added after restoring the score saved before the challenge, so reCalcScore
		// settles games and sets from the right base.
		internalPointsPlayer++;
		// Set these three game variables back to where they started at the beginning of the game before the challenge began.
		gamesPlayer = lastGamesPlayer; 
		gamesAI = lastGamesAI; 
		serveIndex = lastServeIndex;
		whoServesIndex = lastWhoServesIndex; 
		serveBoxIndex = lastServeBoxIndex;
		reCalcScore();
    }
    
    public virtual void awardFaultToAI()
    {
		// Award the ai with a fault after a player's successful challenge. (AI could have double faulted, in which case, there might be a playerWinsPoint!)
		// Reset points so gamesAI, gamesPlayer, internalPointsAI, internalPointsPlayer, whoServesIndex, and serveBoxIndex do not change.
		
		internalPointsAI = lastPointsAI;
		internalPointsPlayer = lastPointsPlayer;
		// Set these three game variables back to where they started at the beginning of the game before the challenge began.
		gamesPlayer = lastGamesPlayer; 
		gamesAI = lastGamesAI; 
		// Adds one fault; a second fault becomes a double fault, which gives the player the point
		// and resets to a first serve.
		serveIndex = lastServeIndex+1;
		whoServesIndex = lastWhoServesIndex; 
		serveBoxIndex = lastServeBoxIndex;
		if(serveIndex>1)
		{
			internalPointsPlayer+=1;
			doubleFaultsAI+=1;
			serveIndex = 0;
		}
		reCalcScore();
    }
    
    // With this new better way of managing points in a game, there will no longer be a need for a newGame() function.
    public virtual void reCalcScore()
    {
		bool inDeuceScene = false;
		if(!isTiebreak)
		{
			//Define what a deuce situation is.
			if(internalPointsPlayer >=3 && internalPointsAI >=3)
				inDeuceScene = true;
		
			// If you are not in deuce.
			if( !inDeuceScene )
			{
				// Outside deuce, reaching 4 points while the opponent has 2 or fewer wins the
				// game.
				if(internalPointsPlayer == 4) 
				{
					// player wins game.
					gamesPlayer++;
					internalPointsPlayer = 0;
					internalPointsAI = 0;

					if(isCareerMatch)
						StartCoroutine(saveScore());
				}
				else if(internalPointsAI == 4) 
				{
					// ai wins game.
					gamesAI++;
					internalPointsPlayer = 0;
					internalPointsAI = 0;

					if(isCareerMatch)
						StartCoroutine(saveScore());
				}
			}
			// Otherwise, we must be in a deuce situation, the code above is not used in deuce situations and we will need a few more checks to determine when players or AI are up and when to reset scores to zero.
			else 
			{
				//Reset points to 3, 3 and modulo to 0 or 1, depending on the amount of points are scored in deuce situations.
				if(internalPointsPlayer==4&&internalPointsAI==4)
				{
					internalPointsPlayer=3;
					internalPointsAI=3;
				}
				else if(internalPointsPlayer==5) 
				{
					// player wins game.
					gamesPlayer++;
					internalPointsPlayer = 0;
					internalPointsAI = 0;

					if(isCareerMatch)
						StartCoroutine(saveScore());
				}
				else if(internalPointsAI==5) 
				{
					// ai wins game.
					gamesAI++;
					internalPointsPlayer = 0;
					internalPointsAI = 0;

					if(isCareerMatch)
						StartCoroutine(saveScore());
				}
			}
		}

		
		//Determine if any player is at match-point. If at deuce, the player who has already scored and his opponent has not (or scored less than he), he is at ad in. 
		if(!isTiebreak)
		{
			// matchPoint is only ever set to true here, never back to false.
			if(gamesAI>=gamesPerSet-1&&gamesAI-gamesPlayer>=1&&(internalPointsAI-internalPointsPlayer)>=1)
			{
				if(internalPointsPlayer<=2&&internalPointsAI==3)
					matchPoint = true;
				else if(internalPointsPlayer<=3&&internalPointsAI==4)
					matchPoint = true;
			}
			else if (gamesPlayer>=gamesPerSet-1&&gamesPlayer-gamesAI>=1&&(internalPointsPlayer-internalPointsAI)>=1)
			{
				if(internalPointsPlayer==3&&internalPointsAI<=2)
					matchPoint = true;
				else if(internalPointsPlayer==4&&internalPointsAI<=3)
					matchPoint = true;
		
			}
		}else {
			if(internalPointsAI>=6&&
				(internalPointsAI-internalPointsPlayer)>=1)
				matchPoint = true;
			else if (internalPointsPlayer>=6&&
				(internalPointsPlayer-internalPointsAI)>=1)
				matchPoint = true;
		}
		
		//In this next function, we check to see if a player has won a set yet. In a tiebreak, after a player is 
		//serveing at 6-6, their are two supplementary points they must serve, only after this is completed
		//without losing a single point does anyone win a set.
		if(!isTiebreak)
		{
			// The match is one set, needing gamesPerSet games and a two-game lead; at gamesPerSet
			// all it goes to a tiebreak.
			if(gamesAI>=gamesPerSet&&gamesAI-gamesPlayer>=2)
			{
				// ai wins the match, and gets the official win for a call!
				aiWins = true;
				playerWins = false;
			}
			else if(gamesPlayer>=gamesPerSet&&gamesPlayer-gamesAI>=2)
			{
				// player wins the match, and gets the official win for a call!
				playerWins = true;
				aiWins = false;
			}
			else if(gamesPlayer==gamesPerSet&&gamesAI==gamesPerSet)
			{
				// tiebreak set.
				isTiebreak = true;
				playerWins = false;
				aiWins = false;
			}
		}
		else
		{
			// The tiebreak is won with at least 7 points and a two-point lead, and it counts as
			// one extra game.
			if(internalPointsAI>=7&&(internalPointsAI-internalPointsPlayer)>=2)
			{
				//ai wins a set.
				gamesAI+=1;
				aiWins = true;
				playerWins = false;
			}
			else if (internalPointsPlayer>=7&&(internalPointsPlayer-internalPointsAI)>=2)
			{
				//player wins a set.
				gamesPlayer+=1;
				playerWins = true;
				aiWins = false;
			}
		}
		//the total number of points played will determine where the next point is served (the right
		//deuce court for even (0) and the left ad court for odd (1).
		int totalPoints = internalPointsAI+internalPointsPlayer;
		// An even total of points means serving from the deuce court and an odd total from the ad
		// court, in both games and tiebreaks.
		if(totalPoints%2==0)
			serveBoxIndex = 0;
		else
			serveBoxIndex = 1;
			
		//and the total number of games played will determine who serves next (ai for even (0) and player for odd (1)), also make sure that the others are shut up.
		//if we are in tiebreaker mode, we change who serves every two points, unless we are serving the second serve, in which case we change at the end of our serving bout.
		if(!isTiebreak)
		{
			int totalGames = gamesPlayer+gamesAI;
			if(totalGames%2==0)
			{
				whoServesIndex=0; //ai 
				aiServeScript.disableServeMode();
			}
			else
			{		
				whoServesIndex=1; //player
				playerServeScript.disableServeMode();
			}
		}
		else
		{
			// In a tiebreak the server changes after each odd total, so after the first point and
			// then every two points, unless a second serve or a let is still owed.
			if(totalPoints%2==1&&serveIndex==0&&!isLet)
				whoServesIndex+=1;
			
			if (whoServesIndex>1)
				whoServesIndex=0;
				
			if(whoServesIndex==0)
				aiServeScript.disableServeMode();
			else
				playerServeScript.disableServeMode();
		}
	}

    // Restart the entire game.
    public virtual void beginMatchAgain()
    {	
    	playerServeScript.hideDummyBalls();
    	aiServeScript.hideDummyBalls();
		gameScreenPanel.SetActive(true);
		
		//Turn off the ai animators so that the motion capture doesn't interfere
		resetAnimators();
		
			aiServeScript.challengeInProcess = false;
			playerServeScript.challengeInProcess = false;
			
			resetting = false;
			
			challengeInProcess = false;
			applausePrevented = true;
			
			//Need to hide the serve containers
			serveContainerDeuce0.SetActive(false);
			serveContainerAd0.SetActive(false);
			serveContainerDeuce1.SetActive(false);
			serveContainerAd1.SetActive(false);
			
		resetPoint();
			
    }
    
    // If there is no clear winner, place back to point from replay panel.
    public virtual void showControlsAfterChallenge()
    {
			if(!playerWins&&!aiWins)
			{
				//Show controls and point
				showMatchControls();
				// An upsell ad takes priority, so the space is kept for the ad even if the space
				// request was deferred.
				if(tryAgainToMakeRoom||upsellAdOn)
            	{
            		makeRoomForAd();
            	}
            	else if(tryAgainToUseSpace||!upsellAdOn)
            	{
            		useAdSpace();
            	}
            	
           		tryAgainToMakeRoom = false;
            	tryAgainToUseSpace = false;
			}
    }
    
    // Who doesn't want some applause?
    public virtual void challengeApplause()
    {
		cheerAudioFSM.Fsm.Event(cheerLevel5);
    }
    
    // Debug function - may no longer be need.
    public virtual void debug()
    {
    }

}
