/*
 * Handles each bounce of the tennis ball during a match point or a training rally. ballBounce
 * counts the bounce, leaves a skid mark on the first one and ends the point on the second.
 * Otherwise it checks the landing spot against the baselines, sidelines and service lines to call
 * the ball long or wide. An out call updates the score, resets the point and then runs
 * outCallManager, which picks umpire or generic audio by match type; close calls on the AI's half
 * also set up a challenge. resetPoint is gated by the resetting and challengeInProcess flags and
 * hands control to the point setup state machine or the end-of-match coroutine. assignBall passes
 * the current ball object to every script that tracks it, and ballBounce finishes by halving the
 * ball's constant force.
 */
using UnityEngine;

public partial class matchControlScript : MonoBehaviour
{

	/// <summary>
	/// Runs once per bounce, in a fixed order: counting, skid mark, double-bounce reset, in/out
	/// judging, let and net-cord checks, then force damping. Later blocks read shared flags such as
	/// pointOn that resetPoint may clear partway through, so they see the state left by any reset
	/// above.
	/// </summary>
	public virtual void ballBounce(){
		// count bounce //
		if (pointOn){
			// In a point, a bounce counts only on the half of whoever is to hit next, the side
			// opposite the other player. For example, with isAIturn and the player at z = 10, a
			// bounce at z = -5 counts and one at z = 3 does not. A bounce exactly on z = 0 counts
			// for either side.
			if (isAIturn){
				if(playerTransform.position.z >=0){
					if(tennisBallTransform.position.z <=0)
						bounceCount++;
				}else if(tennisBallTransform.position.z >=0)
						bounceCount++;
			}else if(isPlayerTurn){
				if(aiTransform.position.z >=0){
					if(tennisBallTransform.position.z <=0)
						bounceCount++;
				}else if(tennisBallTransform.position.z >=0)
						bounceCount++;
			}
		}else if (trainingOn){
				// In training every bounce counts, whichever half it lands on.
				bounceCount++;
		}

		// only on first bounce //
		if (bounceCount ==1)
		if (pointOn || trainingOn)
		// skid marks //
		if (pointOn){
			// The unbraced nested ifs above mean a skid mark is made only on the first counted
			// bounce.
			StartCoroutine(createSkidMark());
		}else if (trainingOn){
			// Training stores the bounce position here because the block further down that stores
			// it runs only during points.
			bouncePosition = tennisBallTransform.position;
			StartCoroutine(createSkidMark());
		}
		
		// reset the point if there's been two bounces... therefore someone missed the ball or not reached it in time //
		if (bounceCount ==2 && pointOn){
			// A second counted bounce means the ball was not returned in time. When resetPoint
			// runs its full path it clears pointOn, so the line-judging block below is skipped for
			// this bounce.
			updateScore();
			resetPoint();
		}

		// reset training if there's been two bounces... therefore ball went past player and they didn't get it back //
		if (bounceCount ==2 && trainingOn)
			resetTraining();		

		if (pointOn){
			bouncePosition = tennisBallTransform.position;

			// everything below deals with determining whether ball is in(within boundaries) or out(outside boundaries)	//

			// singles courts //
			if (!serving){
					// assign close to line flag //
				if (tennisBallTransform.position.z >=0){
					// The close-to-line flag marks landings within challengeThreshhold of the
					// baseline or a sideline on the half where the ball landed, and the challenge
					// checks below read it. This rally branch only ever sets it to true.
					if (bouncePosition.z < baseLinePosZout + challengeThreshhold){
						closeToLine = true;
					}else if (bouncePosition.x > (alleyLineNegXout - challengeThreshhold)){
						closeToLine = true;
					}else if (bouncePosition.x < (alleyLinePosXout + challengeThreshhold)){
						closeToLine = true;
					}
				}else if (bouncePosition.z > baseLineNegZout - challengeThreshhold){
						closeToLine = true;
					}else if (bouncePosition.x > (alleyLineNegXout - challengeThreshhold)){
						closeToLine = true;
					}else if (bouncePosition.x < (alleyLinePosXout + challengeThreshhold)){
						closeToLine = true;
					}

				// isPlayerTurn means the ball is heading to the player, so the long check uses the
				// baseline on the player's half. The ball is long at or past baseLinePosZout when
				// the player is on the positive side, and at or below baseLineNegZout otherwise.
				if (isPlayerTurn){
					if (playerTransform.position.z >=0){
						if (bouncePosition.z >= baseLinePosZout){
							ballIsOut = true;
							isLong = true;
							updateScore();
							resetPoint();
							outCallManager();
						}

					}else if (playerTransform.position.z <= 0)
						if (bouncePosition.z <= baseLineNegZout){
							ballIsOut = true;
							isLong = true;
							updateScore();
							resetPoint();
							outCallManager();
						}
					// check if ball is wide //
					if (pointOn){
						if (bouncePosition.x > alleyLinePosXout){
							ballIsOut = true;
							isWide = true;
							updateScore();
							resetPoint();
							outCallManager();
						}else if (bouncePosition.x < alleyLineNegXout){
							ballIsOut = true;
							isWide = true;
							updateScore();
							resetPoint();
							outCallManager();
						}
					}
				}else if (isAIturn){
					// For shots landing on the AI's half the same long and wide checks apply, but
					// a close call also opens a challenge.
					if (aiTransform.position.z >=0){
						if (bouncePosition.z >= baseLinePosZout){
							ballIsOut = true;
							isLong = true;
							updateScore();
							resetPoint();
							outCallManager();
							// challenge //
							if (closeToLine){
								// Zones 1 and 4 are the positive-z and negative-z baseline areas.
								// Serves use zones 2 and 3 on the positive half and 5 and 6 on the
								// negative half, split by serveBoxIndex 0 or 1.
								challengeZoneIndex = 1;
								enableChallenge();
								// Stores the AI's distance from the ball at its stroke as a
								// non-negative value, alongside the challenge.
								aiDistanceToBall = Mathf.Abs(aiStrokeScript.impactDistance);
								
								// bounceBehindAI is true when the bounce lies farther from the net
								// line z = 0 than the AI does. For example, with the AI at z = 11,
								// a bounce at z = 12.5 gives true and one at z = 9 gives false.
								if (Mathf.Abs (aiTransform.position.z) < Mathf.Abs(bouncePosition.z))
									bounceBehindAI = true;
								else
									bounceBehindAI = false;
							}
						}
					}else if (aiTransform.position.z <=0)
						if (bouncePosition.z <= baseLineNegZout){
							ballIsOut = true;
							isLong = true;
							updateScore();
							resetPoint();
							outCallManager();
							// challenge //
							if (closeToLine){
								challengeZoneIndex = 4;
								enableChallenge();
								aiDistanceToBall = Mathf.Abs(aiStrokeScript.impactDistance);
								
								if (Mathf.Abs (aiTransform.position.z) < Mathf.Abs(bouncePosition.z))
									bounceBehindAI = true;
								else
									bounceBehindAI = false;
							}
						}
					// check if ball is wide //
					if (pointOn){
						if (bouncePosition.x > alleyLinePosXout){
							ballIsOut = true;
							isWide = true;
							updateScore();
							resetPoint();
							outCallManager();
							// challenge //
							if (closeToLine){
								// A wide ball can land on either half, so the zone follows the
								// side of the bounce: z at or below 0 picks zone 4, otherwise zone
								// 1.
								if (bouncePosition.z <= 0){
									challengeZoneIndex = 4;
								}else{
									challengeZoneIndex = 1;
								}
								enableChallenge();
								aiDistanceToBall = Mathf.Abs(aiStrokeScript.impactDistance);
								
								if (Mathf.Abs (aiTransform.position.z) < Mathf.Abs(bouncePosition.z))
									bounceBehindAI = true;
								else
									bounceBehindAI = false;
							}
						}else if (bouncePosition.x < alleyLineNegXout){
							ballIsOut = true;
							isWide = true;
							updateScore();
							resetPoint();
							outCallManager();
							// challenge //
							if (closeToLine){
								if (bouncePosition.z <= 0){
									challengeZoneIndex = 4;
								}else{
									challengeZoneIndex = 1;
								}
								enableChallenge();
								aiDistanceToBall = Mathf.Abs(aiStrokeScript.impactDistance);
								
								if (Mathf.Abs (aiTransform.position.z) < Mathf.Abs(bouncePosition.z))
									bounceBehindAI = true;
								else
									bounceBehindAI = false;
							}
						}
					}
				}

			}else{		// on serves //

				// assign close to line flag //
				if (isAIturn){
					// On serves the flag is measured against the service line rather than the
					// baseline and is explicitly cleared when no line is near. It is recomputed
					// only when the AI is to receive; otherwise it keeps its earlier value.
					if (tennisBallTransform.position.z >= 0){
						if (bouncePosition.z < serveLinePosZout + challengeThreshhold){
							closeToLine = true;
						}else if (bouncePosition.x > (alleyLineNegXout - challengeThreshhold)){
							closeToLine = true;
						}else if (bouncePosition.x < (alleyLinePosXout + challengeThreshhold)){
							closeToLine = true;
						}else{
							closeToLine = false;
						}
					}else if (bouncePosition.z > serveLineNegZout - challengeThreshhold){
						closeToLine = true;
					}else if (bouncePosition.x > (alleyLineNegXout - challengeThreshhold)){
						closeToLine = true;
					}else if (bouncePosition.x < (alleyLinePosXout + challengeThreshhold)){
						closeToLine = true;
					}else{
						closeToLine = false;
					}
				}
				
				// A serve is long when it passes the service line on the receiver's half.
				if (isPlayerTurn){
					if (playerTransform.position.z >= 0){
						if (bouncePosition.z >= serveLinePosZout){
							ballIsOut = true;
							isLong = true;
							updateScore();
							resetPoint();
							outCallManager();
							
						}
						if (pointOn){
							// serveBoxIndex selects the service box in play, bounded by one
							// sideline and the centre line, and the bounds mirror between halves.
							// Box 0 on the positive half runs from alleyLineNegXout to
							// serveLineCenterPosXout; on the negative half it runs from
							// serveLineCenterNegXout to alleyLinePosXout.
							if (serveBoxIndex == 0){
								// check for wide - continue to check as long as this is a possibility //
								if (bouncePosition.x < alleyLineNegXout){
									ballIsOut = true;
									isWide = true;
									updateScore();
									resetPoint();
									outCallManager();
									
								}else if (bouncePosition.x > serveLineCenterPosXout){
									ballIsOut = true;
									isWide = true;
									updateScore();
									resetPoint();
									outCallManager();
								}
							}else if (serveBoxIndex ==1){
								if (bouncePosition.x > alleyLinePosXout){
									ballIsOut = true;
									isWide = true;
									updateScore();
									resetPoint();
									outCallManager();
								}else if (bouncePosition.x < serveLineCenterNegXout){
									ballIsOut = true;
									isWide = true;
									updateScore();
									resetPoint();
									outCallManager();
								}
								
							}
						}
					}else if (playerTransform.position.z <= 0){
						if (bouncePosition.z <= serveLineNegZout){
							ballIsOut = true;
							isLong = true;
							updateScore();
							resetPoint();
							outCallManager();
						}
						if (pointOn){
							if (serveBoxIndex == 0){
								if (bouncePosition.x > alleyLinePosXout){
									ballIsOut = true;
									isWide = true;
									updateScore();
									resetPoint();
									outCallManager();
								}else if (bouncePosition.x < serveLineCenterNegXout){
									ballIsOut = true;
									isWide = true;
									updateScore();
									resetPoint();
									outCallManager();
								}
							}else if (serveBoxIndex ==1){
								if (bouncePosition.x < alleyLineNegXout){
									ballIsOut = true;
									isWide = true;
									updateScore();
									resetPoint();
									outCallManager();
								}else if (bouncePosition.x > serveLineCenterPosXout){
									ballIsOut = true;
									isWide = true;
									updateScore();
									resetPoint();
									outCallManager();
								}
								
							}
						}
					}
				}else if (isAIturn){
					if (aiTransform.position.z >= 0){
						if (bouncePosition.z >= serveLinePosZout){
							// In the serve branches where the AI receives, the challenge is set up
							// before the score update, reset and call. In the rally branches it
							// follows them.
							if (closeToLine){
							if (serveBoxIndex == 0){
								challengeZoneIndex = 2;
							}else if (serveBoxIndex == 1){
								challengeZoneIndex = 3;
							}
							enableChallenge();
							aiDistanceToBall = Mathf.Abs(aiStrokeScript.impactDistance);
							
							if (Mathf.Abs (aiTransform.position.z) < Mathf.Abs(bouncePosition.z))
								bounceBehindAI = true;
							else
								bounceBehindAI = false;
							
							}
							ballIsOut = true;
							isLong = true;
							updateScore();
							resetPoint();
							outCallManager();

						}		
						
						if (pointOn){
							if (serveBoxIndex == 0){
								// check for wide - continue to check as long as this is a possibility //
								if (bouncePosition.x < alleyLineNegXout){
									if (closeToLine){
									challengeZoneIndex = 2;
									enableChallenge();
									aiDistanceToBall = Mathf.Abs(aiStrokeScript.impactDistance);
									
									if (Mathf.Abs (aiTransform.position.z) < Mathf.Abs(bouncePosition.z))
										bounceBehindAI = true;
									else
										bounceBehindAI = false;
									}
									ballIsOut = true;
									isWide = true;
									updateScore();
									resetPoint();
									outCallManager();
									
								}else if (bouncePosition.x > serveLineCenterPosXout){
									if (closeToLine){
									challengeZoneIndex = 2;
									enableChallenge();
									aiDistanceToBall = Mathf.Abs(aiStrokeScript.impactDistance);
									
									if (Mathf.Abs (aiTransform.position.z) < Mathf.Abs(bouncePosition.z))
										bounceBehindAI = true;
									else
										bounceBehindAI = false;
									}
									ballIsOut = true;
									isWide = true;
									updateScore();
									resetPoint();
									outCallManager();
								}
							}else if (serveBoxIndex ==1){
								if (bouncePosition.x > alleyLinePosXout){
									if (closeToLine){
										challengeZoneIndex = 3;
										enableChallenge();
										aiDistanceToBall = Mathf.Abs(aiStrokeScript.impactDistance);
										
										if (Mathf.Abs (aiTransform.position.z) < Mathf.Abs(bouncePosition.z))
											bounceBehindAI = true;
										else
											bounceBehindAI = false;
									}
									ballIsOut = true;
									isWide = true;
									updateScore();
									resetPoint();
									outCallManager();
								}else if (bouncePosition.x < serveLineCenterNegXout){
									if (closeToLine){
										challengeZoneIndex = 3;
										enableChallenge();
										aiDistanceToBall = Mathf.Abs(aiStrokeScript.impactDistance);
										
										if (Mathf.Abs (aiTransform.position.z) < Mathf.Abs(bouncePosition.z))
											bounceBehindAI = true;
										else
											bounceBehindAI = false;
									}
									ballIsOut = true;
									isWide = true;
									updateScore();
									resetPoint();
									outCallManager();
								}
								
							}
						}
					}else if (aiTransform.position.z <=0){
						if (bouncePosition.z <= serveLineNegZout){
							if (closeToLine){
							if (serveBoxIndex == 0){
								challengeZoneIndex = 5;
							}else if (serveBoxIndex == 1){
								challengeZoneIndex = 6;
							}
							enableChallenge();
							aiDistanceToBall = Mathf.Abs(aiStrokeScript.impactDistance);
							
							if (Mathf.Abs (aiTransform.position.z) < Mathf.Abs(bouncePosition.z))
								bounceBehindAI = true;
							else
								bounceBehindAI = false;
						}
							ballIsOut = true;
							isLong = true;
							updateScore();
							resetPoint();
							outCallManager();
						}
						if (pointOn){
							if (serveBoxIndex == 0){
								if (bouncePosition.x > alleyLinePosXout){
									if (closeToLine){
									challengeZoneIndex = 5;
									enableChallenge();
									aiDistanceToBall = Mathf.Abs(aiStrokeScript.impactDistance);
									
									if (Mathf.Abs (aiTransform.position.z) < Mathf.Abs(bouncePosition.z))
										bounceBehindAI = true;
									else
										bounceBehindAI = false;
									}
									ballIsOut = true;
									isWide = true;
									updateScore();
									resetPoint();
									outCallManager();
								}else if (bouncePosition.x < serveLineCenterNegXout){
									if (closeToLine){
									challengeZoneIndex = 5;
									enableChallenge();
									aiDistanceToBall = Mathf.Abs(aiStrokeScript.impactDistance);
									
									if (Mathf.Abs (aiTransform.position.z) < Mathf.Abs(bouncePosition.z))
										bounceBehindAI = true;
									else
										bounceBehindAI = false;
									}
									ballIsOut = true;
									isWide = true;
									updateScore();
									resetPoint();
									outCallManager();
								}
							}else if (serveBoxIndex ==1){
								if (bouncePosition.x < alleyLineNegXout){
									if (closeToLine){
									challengeZoneIndex = 6;
									enableChallenge();
									aiDistanceToBall = Mathf.Abs(aiStrokeScript.impactDistance);

									if (Mathf.Abs (aiTransform.position.z) < Mathf.Abs(bouncePosition.z))
										bounceBehindAI = true;
									else
										bounceBehindAI = false;
								
								}
								ballIsOut = true;
								isWide = true;
								updateScore();
								resetPoint();
								outCallManager();
								}else if (bouncePosition.x > serveLineCenterPosXout){
									if (closeToLine){
									challengeZoneIndex = 6;
									enableChallenge();
									aiDistanceToBall = Mathf.Abs(aiStrokeScript.impactDistance);
									
									if (Mathf.Abs (aiTransform.position.z) < Mathf.Abs(bouncePosition.z))
										bounceBehindAI = true;
									else
										bounceBehindAI = false;
								}
									ballIsOut = true;
									isWide = true;
									updateScore();
									resetPoint();
									outCallManager();
								}
							}
						}
					}
				}
			}
			
				
			// check for net cord - if serving, a net cord has happened and the ball is in, the serve is a let //
			if (serving && isNetCord && !ballIsOut){
				// isLet is set before updateScore and resetPoint run, so those calls can see that
				// this serve was a let.
				serveIndex --;
				isLet = true;
				updateScore();
				resetPoint();
			}
			
		}
		
		// check if there has been a net cord and is not a net serve or a out serve  - no need for calculating the precision of the bounce directioning off the net //
		if (isNetCord){
			// After a net cord the ball may drop back onto the hitter's half and end the point.
			// With isAIturn that is the half with the same sign of z as the player; with
			// isPlayerTurn it is the AI's half.
			if (pointOn){
				if (isAIturn){
					if (playerTransform.position.z >=0){
						if (tennisBallTransform.position.z >=0){
							updateScore();
							resetPoint();
						}
					}else if (tennisBallTransform.position.z <=0){
						updateScore();
						resetPoint();
					}
				}else if (isPlayerTurn){
					if (aiTransform.position.z >=0){
						if (tennisBallTransform.position.z >=0){
							updateScore();
							resetPoint();
						}
					}else if (tennisBallTransform.position.z <=0){					
						updateScore();
						resetPoint();
					}
				}	
			}
		}

		//------------------------------------------------------------//
		//---------------- T R A N S F E R ---------------------------//
		//-------- B A L L ---- M O M E N T U M ---- O N -------------//
		//------------------ B O U N C E ---------------------------//
		// for 3D realism halve the ball's y and z force and remove //
		// the x force on bounce //

		float tennisBallVelocity_Y = tennisBall.GetComponent<ConstantForce>().force.y;
		// Both pairs of locals hold the same force components and are read before any write, so
		// every branch below halves the force as it was before this bounce.
		float tennisBallVelocity_Z = tennisBall.GetComponent<ConstantForce>().force.z;

		float tennisBallMomentum_Y = tennisBall.GetComponent<ConstantForce>().force.y;
		float tennisBallMomentum_Z = tennisBall.GetComponent<ConstantForce>().force.z;


		// pointOn is read again here, after any reset above. A bounce that just ended a point is
		// therefore handled by the training or default branch below instead.
		if (pointOn){
			if (isAIturn){
				if (playerTransform.position.z >= 0)
				{
					// During a point the force is damped only for bounces on the receiver's half,
					// matching the counting rule above. A bounce on the hitter's half leaves the
					// force unchanged.
					if (tennisBallTransform.position.z <= 0)
					{
						float localX = 0;
						float localY = 0;
						float localZ = 0;

						localY = 0.5f*tennisBallMomentum_Y;
						tennisBall.GetComponent<ConstantForce>().force = new Vector3(localX,localY,localZ) ;

						localX = 0;
						tennisBall.GetComponent<ConstantForce>().force = new Vector3(localX,localY,localZ) ;

						localZ = 0.5f*tennisBallMomentum_Z;
						// The three writes end at (0, 0.5·y, 0.5·z), and the earlier writes are
						// replaced within the same call. For example, a force of (3, -8, 20)
						// becomes (0, -4, 10).
						tennisBall.GetComponent<ConstantForce>().force = new Vector3(localX,localY,localZ) ;

						
					}
					
				} else if (playerTransform.position.z <= 0)
					if (tennisBallTransform.position.z >= 0)
					{
						float localX01 = 0;
						float localY01 = 0;
						float localZ01 = 0;

						localY01 = 0.5f*tennisBallVelocity_Y;
						tennisBall.GetComponent<ConstantForce>().force = new Vector3(localX01,localY01,localZ01) ;
						
						localX01 = 0;
						tennisBall.GetComponent<ConstantForce>().force = new Vector3(localX01,localY01,localZ01) ;
						
						localZ01 = 0.5f*tennisBallVelocity_Z;
						tennisBall.GetComponent<ConstantForce>().force = new Vector3(localX01,localY01,localZ01) ;


					}
					
			}
			else if (isPlayerTurn)
				if (aiTransform.position.z >= 0)
				{
					if (tennisBallTransform.position.z <= 0)
					{
						float localX02 = 0;
						float localY02 = 0;
						float localZ02 = 0;

						localY02 = 0.5f*tennisBallMomentum_Y;
						tennisBall.GetComponent<ConstantForce>().force = new Vector3(localX02,localY02,localZ02) ;
						
						localX02 = 0;
						tennisBall.GetComponent<ConstantForce>().force = new Vector3(localX02,localY02,localZ02) ;
						
						localZ02 = 0.5f*tennisBallMomentum_Z;
						tennisBall.GetComponent<ConstantForce>().force = new Vector3(localX02,localY02,localZ02) ;

						
					}
					
				} else if (aiTransform.position.z <= 0)
					if (tennisBallTransform.position.z >= 0)
					{
						float localX03 = 0;
						float localY03 = 0;
						float localZ03 = 0;

						localY03 = 0.5f*tennisBallVelocity_Y;
						tennisBall.GetComponent<ConstantForce>().force = new Vector3(localX03,localY03,localZ03) ;
						
						localX03 = 0;
						tennisBall.GetComponent<ConstantForce>().force = new Vector3(localX03,localY03,localZ03) ;
						
						localZ03 = 0.5f*tennisBallVelocity_Z;
						tennisBall.GetComponent<ConstantForce>().force = new Vector3(localX03,localY03,localZ03) ;

						
					}
					
			}
		else if (isTraining){
			// In training the force is damped only when matchIndex is 1000 or more; lower indices
			// leave it as it was.
			if (matchIndex >= 1000){
				float localX04 = 0;
				float localY04 = 0;
				float localZ04 = 0;

				localY04 = 0.5f * tennisBallMomentum_Y;

				tennisBall.GetComponent<ConstantForce>().force = new Vector3(localX04, localY04, localZ04);
				
				localX04 = 0;
				tennisBall.GetComponent<ConstantForce>().force = new Vector3(localX04, localY04, localZ04);
				
				localZ04 = 0.5f * tennisBallMomentum_Z; 
				tennisBall.GetComponent<ConstantForce>().force = new Vector3(localX04, localY04, localZ04);

			}
		}
		else
		{
				// Reached when neither pointOn nor isTraining holds, including right after a match
				// point was reset above; here the force is always damped.
				float localX05 = 0;
				float localY05 = 0;
				float localZ05 = 0;

				localY05 = 0.5f * tennisBallMomentum_Y;

				tennisBall.GetComponent<ConstantForce>().force = new Vector3(localX05, localY05, localZ05);
				
				localX05 = 0;
				tennisBall.GetComponent<ConstantForce>().force = new Vector3(localX05, localY05, localZ05);
				
				localZ05 = 0.5f * tennisBallMomentum_Z; 
				tennisBall.GetComponent<ConstantForce>().force = new Vector3(localX05, localY05, localZ05);
			}


		debug();

	}

	// ------------ sound effects methods  -------------------- //
	// -------------------------------------------------------- //
	public virtual void outCallManager(){
		// Serve and rally calls differ only in fault versus out audio. A matchIndex of 2 or less,
		// or a futures or challengers match, gets a spoken umpire call and a raised arm. Any other
		// index below 1000 gets a generic call, and any other index of 1000 or more gets no call.
		if (!serving){
			if (matchIndex <= 2 || isFutures || isChallengers){
				audioFSM.Fsm.Event(audioReset);
				// isLong is tested before isWide, so a ball flagged as both is called long.
				if (isLong){
					audioFSM.Fsm.Event(outCallLongUmpire);
				}else if (isWide){
					audioFSM.Fsm.Event(outCallWideUmpire);
				}else{
					audioFSM.Fsm.Event(outCallUmpire);
				}
				chairUmpireScript.preventHeadLooks = true;
				chairUmpFSM.Fsm.Event(raiseArmOutCall);
			}else if (matchIndex < 1000){
				audioFSM.Fsm.Event(audioReset);
				audioFSM.Fsm.Event(outCall);
			}
		}else{
			if (matchIndex <= 2 || isFutures || isChallengers){
				audioFSM.Fsm.Event(audioReset);
				if (isLong){
					audioFSM.Fsm.Event(faultCallLongUmpire);
				}else if (isWide){
					audioFSM.Fsm.Event(faultCallWideUmpire);
				}else{
					audioFSM.Fsm.Event(faultCallUmpire);
				}
				chairUmpireScript.preventHeadLooks = true;
				chairUmpFSM.Fsm.Event(raiseArmOutCall);
			}else if (matchIndex < 1000){
				audioFSM.Fsm.Event(audioReset);
				audioFSM.Fsm.Event(faultCall);
			}
		}
	}
	//------------------------------------------------------------//
	// -----------------------  R E S E T  ---------------------- //
	// ------------ B A L L - P O S I T I O N  ----------------- //
		
	// need to re-assign the ball becasue a different ball type could have been selected //
	// -----------------------------------------------------------//
	public virtual void assignBall(){
		
		// tennis ball //
		tennisBallTransform = tennisBall.transform;

		// player // 
		playerStrokeScript.tennisBall = tennisBall;
		playerStrokeScript.assignBall();

		// ai // 
		aiStrokeScript.tennisBall = tennisBall;
		aiStrokeScript.assignBall();

		// player IK // 
		playerIKscript.tennisBall = tennisBall;
		playerIKscript.assignBall();

		// ai IK // 
		aiIKscript.tennisBall = tennisBall;
		aiIKscript.assignBall();

		// chair umpire //
		if (matchIndex < 1000){
			// The chair umpire gets the new ball only below matchIndex 1000. At 1000 and above it
			// is left untouched and the stroke scripts' side-selection calculation is enabled
			// instead.
			chairUmpireScript.tennisBall = tennisBall;
			chairUmpireScript.assignBall();
		}else{		// if tournament mode //
			playerStrokeScript.allowSelectSideCalc();// only do calcs for select side if tournament mode
			aiStrokeScript.allowSelectSideCalc();
		}

		//------------------------------------//
		// determines whether to assign the ball to player or ai based on who's serving // 
		//------------------------------------//
		// if player is serving first and point starts //
		
		if (whoServesIndex == 0){
			// Only the server's serve script gets the new ball: index 0 is the player and 1 is the
			// AI, and any other value updates neither.
			playerServeScript.tennisBall = tennisBall;
			playerServeScript.assignBall();
		}else if (whoServesIndex ==1){
			aiServeScript.tennisBall = tennisBall;
			aiServeScript.assignBall();
		}
	}
	
	
	//------------------------------------//
	// RESET //
	//------------------------------------//
	public virtual void resetPoint(){
		// Setting resetting makes further calls do nothing until the flag is cleared, so several
		// reset paths triggered by one bounce end the point only once. Nothing runs while a
		// challenge is in process.
		if (!resetting){
			if (!challengeInProcess){
				resetting = true;
				
				// These crowd and debug hooks also run in training; there, everything after the
				// training check is skipped, but resetting stays set.
				excitementMeter();
				applause();
				debug();

				// only do the following if it's a singles official match//
				if (!isTraining){


					if (playerWonPoint || aiWonPoint){
						if (!challengeInProcess){			// if challeng in process - decide the reaction wait time by the challenge system not here
							
							playerStrokeScript.pointEndReaction();
							aiStrokeScript.pointEndReaction();
							
							// The delay before the next point is the longer of the two reaction
							// times, so neither reaction is cut short. For example, player 1.4 and
							// AI 0.9 gives 1.4; on a tie the AI value is used, which is the same.
							if (playerStrokeScript.reactionWaitTime > aiStrokeScript.reactionWaitTime){
								delayResetPoint = playerStrokeScript.reactionWaitTime;
							}else{
								delayResetPoint = aiStrokeScript.reactionWaitTime;
							}
						}
					}else{
						nobodyWonPoint = true;						
						playerStrokeScript.pointEndReaction();
						aiStrokeScript.pointEndReaction();
						// The 0.1 second override below applies only on the first point, with
						// matchIndex above 10 and the stored matchInProgress value equal to the
						// listed constant.
						delayResetPoint = 1.8f;
						
						// debug onlyif you are playing official matches to check delay of serve start after reaction //
						if (firstPoint && PlayerPrefs.GetInt("matchInProgress") == 22222 && matchIndex >10 )
							delayResetPoint = 0.1f;
						
					}
					
					// switch the ball size here //
					if (switchBallSize){
						// A pending ball size change is applied only here, between points, so the
						// size never changes during a rally.
						ballSizeIndex = nextBallSizeIndex;
						switchBallSize = false;
					}
					
					// Both stroke scripts and the player's locomotion leave point mode before the
					// next point is set up or the match ends.
					aiStrokeScript.pointOn = false;
					playerStrokeScript.pointOn = false;
					
					// disable isReturning flags ready for new rally //
					playerStrokeScript.isReturning = false;
					aiStrokeScript.isReturning = false;
					
					// disable locomotion (step calculation and anim) until rally is up //
					playerLocomotionScript.pointOn = false;
					
					
					//---------------------------------------------------//
					// wait function to set up point according to server //
					// -------------------------------------------------//
					
					if (!playerWins && !aiWins)
						setupPointFSM.Fsm.Event( resetPointString);
					else
						StartCoroutine(endMatch());
					
					// reset AI and player turn flags //
					aiStrokeScript.isAIturn = false;
					aiStrokeScript.resetAI();
					
					playerStrokeScript.isPlayerTurn = false;
					playerStrokeScript.resetPlayer();
					
					// dropshot flags set back to false; 
					aiStrokeScript.getDropshot = false;
					playerStrokeScript.getDropshot = false;
					
					aiStrokeScript.useDropshotGet = false;
					playerStrokeScript.useDropshotGet = false;
					
					// cord flag reset //
					isNetCord = false;
					
					// disable blend prep animation enables so if there's a fault the animtion blend doesn't stay //
					playerStrokeScript.disablePrepBlend();
					aiStrokeScript.disablePrepBlend();
					
					StartCoroutine(destroyBallMarkers());
					StartCoroutine(destroyPowerMeters());
					aiStrokeScript.resetStrategy();
					// Clearing ballIsOut and pointOn here ends line calls for any further bounces of
					// this ball. serving stays as it is until the next shot, so the out call made
					// after this reset is still a fault call for a serve.
					ballIsOut = false;
					pointOn = false;
					trainingOn = false;
					
					scoreboardTweenFSM.Fsm.Event(onScreen);
					
					// nobodyWonPoint is cleared at the end, so it is only true during the calls
					// made inside this reset.
					nobodyWonPoint = false;
				}
				// end if training (only if there isn't a challenge going on)//
				
			}
		}		
	}
}
