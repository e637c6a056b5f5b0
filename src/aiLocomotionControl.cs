using UnityEngine;
using System.Collections;

[System.Serializable]
public class aiLocomotionControl : MonoBehaviour {
	Animator anim;
	GameObject aiObject;
	Transform aiTransform;
	Transform runTargetTransform;
	Transform aiForwardTransform;
	int speedParameter; 
	int directionParameter; 
	int stopParameter;
	int idleIntensityParameter;
	int runBackParameter;
	float aiSpeed;
	float aiDirection;
	float slowDownFactor =2.5f;
	public float[] speedArray;
	int speedArrayLength;
	int speedArrayCount;
	float speedAverage;
	float distanceToTarget;
	public float runThreshold = 0.65f;
	float angleToRunTarget;
	float idleCalc;
	public bool metTarget;
	public bool stopUpdating;	
	public bool returningIdle;
	public bool disableAnimatorUpdates;
	public bool aiRegistered;
	public bool needReactionIdle;
	bool gamePaused;
	bool isClay;
	bool isGrass;
	int lobGetSkill = 1;
	
	public PlayMakerFSM footSqueakFSM;
	PlayMakerFSM assetControlFSM;
	string footSqueakString;
	// Use this for initialization
	
	public void Awake (){       
		runTargetTransform = GameObject.FindWithTag("aiRunTarget").transform;
		footSqueakString = "randomSqueak";
		assetControlFSM = (PlayMakerFSM)GameObject.FindWithTag("assetControl").GetComponent(typeof(PlayMakerFSM));
	}
	
	public void Start (){
		speedArrayLength = speedArray.Length;
		int matchIndex = PlayerPrefs.GetInt("matchIndex");
		int tournIndex = PlayerPrefs.GetInt("player1currentTournament");
		
		if(matchIndex == 4){//non weather indoor court
			isClay = true;
		}			
		else if (matchIndex == 100 ){//event 100 grass indoor events
			
				if(tournIndex == 8 || tournIndex == 14){//eastbourne n nott
					isGrass = true;
				}	
				else if (tournIndex == 10 || tournIndex == 11 ||tournIndex == 13){//indoor clay events
					isClay = true;
				}	
				
			}
	
	}
	
		
	// Update is called once per frame
	public void Update () {
		if (aiRegistered){
			
		aiForwardTransform.position = aiTransform.position;
		if(!needReactionIdle){
			distanceToTarget = Vector3.Distance(aiForwardTransform.position, runTargetTransform.position); //calculate distance to target	
			// Hysteresis: once the target is met, running resumes only when the target is twice
			// the threshold away (1.3 with the default 0.65), so small target jitter does not
			// toggle run and stop every frame.
			if(distanceToTarget >= runThreshold && !metTarget || distanceToTarget >= (2 * runThreshold) && metTarget){ //if further away than the threshold, carry on running
				if(!disableAnimatorUpdates){//if still playing, and far away from the target, and not a result happened (disableAnimator), and not playing superPoint/final lose animation
					if(lobGetSkill == 1)	anim.SetBool(runBackParameter,false);
					anim.SetBool(stopParameter,false);//update animator
				}
				// Speed scales with distance and is clamped to 0.3..1; for example a distance of
				// 1.5 gives 0.6, and 3 or more gives 1.
				aiSpeed = distanceToTarget/slowDownFactor; //decrease speed based on distance to target
				if(aiSpeed >= 1)
					aiSpeed = 1;
				else if(aiSpeed <= 0.3f)
					aiSpeed = 0.3f;
				
				Vector3 targetDir = (runTargetTransform.position - aiForwardTransform.position);//distance vector between target and ai players
				angleToRunTarget = Vector3.Angle(aiForwardTransform.forward, targetDir); //find the angle, between 0-180 deg
				
				// Vector3.Angle carries no side, so the x comparison supplies the sign: target at
				// lower x gives positive direction, otherwise negative.
				if(runTargetTransform.position.x < aiForwardTransform.position.x){//if the target is on the right of ai
					if (angleToRunTarget <= 90)
						aiDirection = angleToRunTarget/90;
					else{
						aiDirection = (180 - angleToRunTarget)/90;
						aiSpeed = aiSpeed *-1;
					}
				}
				else {// if the target is on the left of ai
					if(angleToRunTarget <= 90)
						aiDirection = -angleToRunTarget/90;
					else{
						aiDirection = -(180 - angleToRunTarget)/90;
						aiSpeed = aiSpeed * -1;
					}
				}
				
				// Ring buffer of recent speeds; the index wraps at speedArray.Length, so an empty
				// array throws here.
				speedArray[speedArrayCount] = aiSpeed; //make a list of the last x speedS
				speedArrayCount = speedArrayCount + 1;
				if(speedArrayCount >= speedArrayLength) //reset the speedlist
					speedArrayCount = 0;
				
				// The average is computed a frame later, so the run-back check below reads the
				// previous frame's value.
				StartCoroutine(getSpeedAverage());
				if(lobGetSkill == 1){
					// Run-back only when the recent speeds are nearly all full backwards (below
					// -0.98) and direction stays within about half of straight.
					if((speedAverage < -0.98f) && Mathf.Abs(aiDirection) < 0.51f)//if running straight backwards then use the runback
						anim.SetBool(runBackParameter,true);
					else
					 	anim.SetBool(runBackParameter,false);
				}
				if(!stopUpdating && !disableAnimatorUpdates){// if killswitch is off, and animator is still allowed to be updated
					anim.SetFloat(speedParameter, aiSpeed); //set the animator speed based calculation above
					anim.SetFloat(directionParameter, aiDirection);//set the animator direction based on the above calculation
				}
				}
				else {
					// getIdle runs after a one-frame yield, so idleCalc set on the next line is
					// the value from an earlier call.
					StartCoroutine(getIdle());//equation to find what idle pose to transition to (change speed and direction to zero for right transition)
					if(!disableAnimatorUpdates){
						anim.SetFloat(idleIntensityParameter, idleCalc);
						anim.SetBool(stopParameter, true);
					}
					metTarget = true;
				}
		}
		else { //updates animator with the redundancy value
			float newXPos = aiForwardTransform.position.x; //record the best x pos achieved
			runTargetTransform.position = runTargetTransform.position + new Vector3(newXPos - runTargetTransform.position.x,0,0); //x pos anim had is now the new x pos
			float newZPos = aiForwardTransform.position.z; //repeate for z
			runTargetTransform.position = runTargetTransform.position + new Vector3(0,0,newZPos - runTargetTransform.position.z); //z pos anim end up wth is now the new x pos
			anim.SetFloat(speedParameter, 0); //end updating speed and direction
			anim.SetFloat(directionParameter, 0);
			StartCoroutine(getIdle()); //get the iddle based on calculations in getIdle()
			anim.SetFloat(idleIntensityParameter, idleCalc); //end updating the idle co-eficient
			anim.SetBool(stopParameter, true);// stop the animator
			metTarget = true; //mark the target as met
			}
		
		
		// A squeak plays only while an animator transition on layer 0 happens at forward speed
		// above 0.5; negative back-pedal speeds never squeak.
		if(anim.IsInTransition (0) && aiSpeed > 0.5f)
			StartCoroutine(footSqueak());
		
		StartCoroutine(footstepAudio()); 
	
		}
	}
	public IEnumerator footstepAudio(){
		yield return 0; //wait for one update to save speed
			
		float aiVelocity = aiObject.rigidbody.velocity.magnitude;
			if (aiVelocity > 1.1f && !gamePaused){
				if(!audio.isPlaying)
					audio.Play();
					// Pitch stays within 0.8..1.5 and volume within 0..0.1; for example a velocity
					// of 2 gives pitch 1.2 and volume 0.1.
					audio.pitch = Mathf.Clamp(aiVelocity * 0.6f, 0.8f, 1.5f);
					audio.volume = Mathf.Clamp(aiVelocity * 0.05f, 0, 0.1f);
				}
			else {
				 audio.Pause();
			}
		
		
	}
	
	public void pauseFootstepAudio () {
		// Volume is zeroed because a footstep started earlier may still be playing; the gamePaused
		// flag only stops new footsteps from playing.
		audio.volume = 0;
		gamePaused = true;    
		
	}
	
	public void unpauseFootstepAudio () {
		gamePaused = false;
	}
	
	public IEnumerator footSqueak (){
		yield return 0; //wait for one update to save speed
		
		// Squeaks are skipped on clay and grass, as set in Start from the match and tournament
		// indices.
		if(!isClay && !isGrass){
			footSqueakFSM.Fsm.Event(footSqueakString);
		}
		
	}
	
	public IEnumerator resetMetTarget (){
		yield return 0;
		metTarget = false;		
	}
	
	public void idleAI (){
		if(!disableAnimatorUpdates)
			anim.SetBool(stopParameter, true);
		metTarget = true;
	}
	
	public IEnumerator getIdle(){
		yield return 0;       
		if(!returningIdle){ //idle pose dependant on what area ai on court
			// Near the net (|z| < 8) uses the 0.5 idle pose, deeper positions use 0; the returning
			// idle always uses 1.
			if(Mathf.Abs(aiForwardTransform.position.z) < 8) //bear in mind court length is 23.77
				idleCalc = 0.5f;
			else
				idleCalc = 0f;
		}
		else if(returningIdle){
			idleCalc = 1;
		}
	}
	
	public void registerAI(){
		aiObject = (GameObject.FindWithTag ("AI"));
		anim = (Animator)aiObject.GetComponent(typeof(Animator));
		aiTransform = aiObject.transform;
		aiForwardTransform = GameObject.FindWithTag("aiForward").transform;
		// The forward marker copies the player's rotation once here; Update only copies the
		// position, so its forward axis stays fixed.
		aiForwardTransform.localEulerAngles = aiTransform.localEulerAngles;
		speedParameter = Animator.StringToHash("speed"); 
		directionParameter = Animator.StringToHash("direction"); 
		stopParameter = Animator.StringToHash("stop");
		idleIntensityParameter = Animator.StringToHash("idleSetting");
		runBackParameter = Animator.StringToHash("runBack");
		aiRegistered = true;
		// Must come last: listeners are told only after the animator hashes and transforms are set
		// and Update is enabled.
		assetControlFSM.Fsm.Event("aiLocomotionRegisteredAI");
	}
	
	public IEnumerator getSpeedAverage(){
		yield return 0;
		int i =0;
		float sum = 0;
		for( i = 0; i < speedArrayLength; i++)
			sum = speedArray[i] + sum;
		// Divides by the array length; an empty array gives NaN.
		speedAverage = sum / speedArrayLength;
		
	}
	
	public void updateDirectionParameter (){
		
		anim.SetFloat(directionParameter, aiDirection);
	}
}
