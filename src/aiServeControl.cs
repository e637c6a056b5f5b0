using UnityEngine;

[System.Serializable]
public class aiServeControl : MonoBehaviour
{
	
	private Animator anim;
	private GameObject playerObject;
	private Transform playerTransform;
	
	private GameObject aiObject;
	private Transform aiTransform;
	
	public GameObject tennisBall;
	private Transform tennisBallTransform;
	
	public GameObject tennisBallDummy;
	private Transform tennisBallDummyTransform;
	
	public GameObject tennisBallBiggerDummy;
	private Transform tennisBallBiggerDummyTransform;
	
	private Transform aiRightWrist;
	private Transform aiLeftWrist;
	
	private string tennisBallString;
	private string tennisBallBigString;
	
	public int strokeIndexParameter;
	
	private AnimatorTransitionInfo baseLayerCurrentTransition;
	private AnimatorStateInfo baseLayerState;
	
	/*-------------------------------*\
	        Animator Integers
	\*-------------------------------*/
	///Transition Integers
	private int serveStanceTransition;
	private int tossTransition;
	private int tossHoldTransition;
	private int serveTransition;	
	
	///Locomotion Integers
	private int serveLocoEnableParameter;
	private int serveLocoXparameter;
	private int serveLocoZparameter;
		

	///State Integers
	private int serveIdleState;
	private int serveState;
	
	///Curve Integers
	private int serveCurveParameter;
	private int ballBounceCurveParameter;
	
	public int courtSideIndex;
	public int serveBoxIndex;	
	public int serveIndex;	
	
	
	/*-------------------------------*\
	           Ball Velocities
	\*-------------------------------*/
	private Transform aiHitTargetTransform;
	private float ballSpeedGoal;
	
	private float zDistanceToTravel;
	private float xDistanceToTravel;
	private float yDistanceToTravel;

	private float initBallXvelocity;
	private float initBallYvelocity;
	private float initBallZvelocity;

	private float ballTimeInAirGoal;

	private float sidespin;
	private float topspin;
	private float slice;
	
	
	/*-------------------------------*\
	               Timers
	\*-------------------------------*/
	private float serveTimer;


	/*-------------------------------*\
	                Misc
	\*-------------------------------*/
	private float ballBounceHeight;
	
	private float marginToServiceLine = 0.1f;
	private float marginToSideLine = 0.1f;
	private Vector3 oppositeBoxCenter;
	
	public float servePositionX;
	public float moveDistanceX;
	
	private float serveXpos;
	private float serveZpos;

	private Vector3 targetAIPosition;
	private bool needServePrepAnim;
	public bool serveMode;
	private bool checkPosition;
	public bool allowServe;
	private bool topspinServe;
	private bool sliceServe;
	public bool startToss;
	private bool tossed;	
	private bool playedBounceSound;	
	public bool gettingInPosition;
	private bool servedYet;
	
	public bool isRightHanded = true;
	
	public bool challengeInProcess;
	
	
	/*-------------------------------*\
	          Other scripts 
	\*-------------------------------*/
	private AnimatorIKControl aiIKscript;
	private aiLocomotionControl aiLocomotionScript;
	private matchControlScript matchController;
	private aiStrokeControl aiStrokeController;
	private PlayMakerFSM audioFSM;
	public PlayMakerFSM aiServeFSM;
	private PlayMakerFSM assetControlFSM;
		
	/*-------------------------------*\
	              Skills 
	\*-------------------------------*/
	public int servePowerSkill;
	
	
	/*-------------------------------*\
	             Options 
	\*-------------------------------*/
	private int difficultyIndex;
	
	
	/*-------------------------------*\
	             Testing 
	\*-------------------------------*/
	public GameObject debugOnScreen;
	public GameObject debugOnScreen2;
	public GameObject debugOnScreen3;
	
	/*-------------------------------*\
	             Strings 
	\*-------------------------------*/
	private string malePowerHits1;
	private string bounce;
	private string hitBallString;
	private string startServe;
	
	
	/*-------------------------------*\
	         Awake/Initialize
	\*-------------------------------*/
	
	//Awake
	void Awake()
	{
		aiHitTargetTransform = GameObject.FindWithTag("aiHitTarget").transform;	// transform of AI's hit target
		
		aiStrokeController = (aiStrokeControl)GameObject.FindWithTag("aiStrokes").GetComponent(typeof(aiStrokeControl)); // aiStrokeControl script
		aiLocomotionScript = (aiLocomotionControl)GameObject.FindWithTag("aiLocomotion").GetComponent(typeof(aiLocomotionControl)); //aiLocomotionControl script
		matchController = (matchControlScript)GameObject.FindWithTag("matchController").GetComponent(typeof(matchControlScript)); //matchControlScript script
		audioFSM = (PlayMakerFSM)GameObject.FindWithTag("audioHits").GetComponent(typeof(PlayMakerFSM)); // audio PlayMakerFSM
		assetControlFSM = (PlayMakerFSM)GameObject.FindWithTag("assetControl").GetComponent(typeof(PlayMakerFSM)); // asset control PlayMakerFSM
		
		/*-------------------------------*\
		             Strings 
		\*-------------------------------*/		
		malePowerHits1 = "malePowerHits1"; //audio FSM event string
		bounce = "bounce"; //audio FSM event string
		hitBallString = "hitBall"; //audio FSM event string
		startServe = "startServe"; //AI serve FSM event string
		tennisBallString = "Tennis_Ball"; // string for ball
		tennisBallBigString = "Tennis_Ball_Bigger"; // string for big ball
	}
	
	//Start
	void Start()
	{
		difficultyIndex = PlayerPrefs.GetInt("difficultyIndex");
		
	}
	
	
	void Update()
	{
		/*-------------------------------*\
		     AI stance for serve prep
		\*-------------------------------*/
		if(needServePrepAnim)
		{
			// makes the AI go into the serve stance
			baseLayerCurrentTransition = anim.GetAnimatorTransitionInfo(0);
					
			// The stroke parameter is held at 1 until the animator actually enters the serve-idle
			// transition. After that it is cleared, so the transition does not fire again.
			if(baseLayerCurrentTransition.nameHash == serveStanceTransition)
			{
				resetStrokeParameter();
				needServePrepAnim = false;
				checkPosition = true;
			}
			else
			{
				anim.SetInteger(strokeIndexParameter, 1);				
			}			
		}
		
		/*-------------------------------*\
		    check if AI is in position
		\*-------------------------------*/
		if(checkPosition)
		{			
			getAIPosition();
			
			//if AI position is not in position
			if(Vector3.Distance(aiTransform.position, targetAIPosition) > 0.10f)
			{
				//move AI to the serve position
				aiTransform.position = targetAIPosition;
			}
			else // if AI is in position
			{				
				//allow serve mode to get the serve power and angle
				checkPosition = false;
				allowServeMode();
			}
		}
		
		/*-------------------------------*\
		         ai in serve mode
		\*-------------------------------*/
		if(serveMode && !challengeInProcess)
		{		
			//gets the current state locomotion
			baseLayerState = anim.GetCurrentAnimatorStateInfo(0);
			
			/*-------------------------------*\
			          if AI is in serve
			\*-------------------------------*/
			if(tossed)
			{
				//increment the serve timer
				serveTimer = serveTimer + Time.deltaTime;
				
				//do this after the serve timer runs out [basically the server missed or did a fault]
				if(serveTimer > 1.72f)
				{
					serveEnd();
				}
			}
			
			/*-------------------------------*\
					serve timer bug fix
			\*-------------------------------*/
			if(baseLayerState.nameHash == serveState)
			{
				var serverCurveValue = anim.GetFloat(serveCurveParameter);
				// The ball is launched when the animation curve passes 0.9, which matches the
				// racket contact in the kick serve clip.
				if(serverCurveValue > 0.90f)
				{				
					serveBall();
				}
			}		

			
			/*-------------------------------*\
					reset server toss
			\*-------------------------------*/
			if(allowServe && tossed && serveTimer < 0.9f && serveTimer > 0.7f)
			{
				baseLayerCurrentTransition = anim.GetAnimatorTransitionInfo(0);
				
				//makes the server swing at the ball
				if(baseLayerCurrentTransition.nameHash == serveTransition)
				{
					tossed = false;
					resetStrokeParameter();
					aiIKscript.disableServeIK();
				}
				else
				{
					anim.SetInteger(strokeIndexParameter, 802);					
				}
			}
			
			/*-------------------------------*\
					serve transitions
			\*-------------------------------*/
			if(startToss)
			{
				baseLayerCurrentTransition = anim.GetAnimatorTransitionInfo(0);
				
				//makes the server toss the ball upwards
				if(baseLayerCurrentTransition.nameHash == tossHoldTransition)
				{
					startToss = false;
					tossed = true;
					
					// The names are hidden only on the first serve of the session.
					if(!servedYet)
					{
						assetControlFSM.Fsm.Event("hideNames");
						servedYet = true;
					}
					
					resetStrokeParameter();
					
					//instance ball once the server tosses the ball
					instanceBall();
					
					//toss ball towards the direction the AI is trying to serve the ball
					aiIKscript.serveToss();
					
					//make AI hit the ball according to its serve strokes
					aiStrokeController.resetStrategy();
					aiStrokeController.isServing = true;
					aiStrokeController.nextStrategy();
				}
			}
			
			
			/*-------------------------------*\
				AI position and locomotion
			\*-------------------------------*/	
			if(!tossed) // if the AI is not in the tossing animation
			{
				/*-------------------------------*\
		              Distance to ball
				\*-------------------------------*/
				if(Mathf.Abs(aiTransform.position.z - targetAIPosition.z) > 0.15f)
				{
					aiTransform.position = new Vector3(aiTransform.position.x, aiTransform.position.y, targetAIPosition.z);
				}
				
				//set movement in for AI's position, depends where he is on the court
				if(gettingInPosition)
				{
					moveDistanceX = Mathf.Abs(aiTransform.position.x - servePositionX);
					
					float serveXmovement = 0;
					// The locomotion direction flips by court side and handedness, because the
					// animator's X is local to the facing direction.
					if(courtSideIndex == 0)			
					{
						if(aiTransform.position.x > servePositionX)
						{
							serveXmovement = 1;
						}
						else
						{
							serveXmovement = -1;
						}
						
						if(!isRightHanded) serveXmovement = -serveXmovement;
					}
					else if(courtSideIndex == 1)
					{
						if(aiTransform.position.x > servePositionX)
						{
							serveXmovement = -1;
						}
						else
						{
							serveXmovement = 1;
						}	
						if(!isRightHanded) serveXmovement = -serveXmovement;
					}
			
				
			
					//serve locomotion control
					anim.SetBool(serveLocoEnableParameter, true);		
					anim.SetFloat(serveLocoXparameter, serveXmovement);
					anim.SetFloat(serveLocoZparameter, 0);
					
					// The stored serve spot follows the AI's current x, so the snap check above
					// does not pull it back.
					setNewServePosition(); // sets better serve positions
				}
				else
				{
					anim.SetBool(serveLocoEnableParameter, false);		
					anim.SetFloat(serveLocoXparameter, 0);
					anim.SetFloat(serveLocoZparameter, 0);
					gettingInPosition = false;	
				}
			}
		

			/*-------------------------------*\
					  Serve Idle State
			\*-------------------------------*/
			if(baseLayerState.nameHash == serveIdleState)
			{
				var serveIdleCurveValue = anim.GetFloat(ballBounceCurveParameter);
				
				/*-------------------------------*\
						bounce the ball
				\*-------------------------------*/
				if(serveIdleCurveValue < -0.1f)
				{						
					if(matchController.ballSizeIndex == 0)
					{
						tennisBallDummyTransform.parent = null;
						tennisBallDummyTransform.eulerAngles = new Vector3(0,0,0);
						
						if(isRightHanded)
						{
							var clampedRightBounceHeight = Mathf.Clamp((aiLeftWrist.position.y) + (ballBounceHeight * serveIdleCurveValue), 0, aiLeftWrist.position.y);
							tennisBallDummyTransform.position = new Vector3(tennisBallDummyTransform.position.x, clampedRightBounceHeight, tennisBallDummyTransform.position.z);
						}
						else
						{
							var clampedLeftBounceHeight = Mathf.Clamp((aiRightWrist.position.y) + (ballBounceHeight * serveIdleCurveValue), 0, aiRightWrist.position.y);
							tennisBallDummyTransform.position = new Vector3(tennisBallDummyTransform.position.x, clampedLeftBounceHeight, tennisBallDummyTransform.position.z);
						}
						
					}
					else if(matchController.ballSizeIndex == 1)
					{
						tennisBallBiggerDummyTransform.parent = null;
						tennisBallBiggerDummyTransform.eulerAngles = new Vector3(0,0,0);
						var clampedBounceHeight = Mathf.Clamp((aiLeftWrist.position.y) + (ballBounceHeight * serveIdleCurveValue), 0, aiLeftWrist.position.y);
						tennisBallBiggerDummyTransform.position = new Vector3(tennisBallBiggerDummyTransform.position.x, clampedBounceHeight, tennisBallBiggerDummyTransform.position.z);
						
						if(isRightHanded)
						{
							var clampedRightBounceHeight = Mathf.Clamp((aiLeftWrist.position.y) + (ballBounceHeight * serveIdleCurveValue), 0, aiLeftWrist.position.y);
							tennisBallBiggerDummyTransform.position = new Vector3(tennisBallBiggerDummyTransform.position.x, clampedRightBounceHeight, tennisBallBiggerDummyTransform.position.z);
						}
						else
						{
							var clampedLeftBounceHeight = Mathf.Clamp((aiRightWrist.position.y) + (ballBounceHeight * serveIdleCurveValue), 0, aiRightWrist.position.y);
							tennisBallBiggerDummyTransform.position = new Vector3(tennisBallBiggerDummyTransform.position.x, clampedLeftBounceHeight, tennisBallBiggerDummyTransform.position.z);
						}
					}
					
					// The sound plays once per bounce, near the bottom of the curve. The flag
					// resets once the ball is back in the hand.
					if(!playedBounceSound && serveIdleCurveValue < -0.95f)
					{
						audioFSM.Fsm.Event(bounce); // bounce sound
						playedBounceSound = true;
					}
				}
				/*-------------------------------*\
					    parenting the ball
				\*-------------------------------*/
				else
				{
					if(matchController.ballSizeIndex == 0)
					{
						if(isRightHanded)
						{
							tennisBallDummyTransform.parent = aiLeftWrist;
							tennisBallDummyTransform.localPosition = new Vector3(0.0262f, -0.0567f, 0.1403f);	
						}
						else
						{
							tennisBallDummyTransform.parent = aiRightWrist;
							tennisBallDummyTransform.localPosition = new Vector3(-0.014f, -0.0455f, 0.098f);	
						}
					}
					else if(matchController.ballSizeIndex == 1)
					{
						if(isRightHanded)
						{
							tennisBallBiggerDummyTransform.parent = aiLeftWrist;
							tennisBallBiggerDummyTransform.localPosition = new Vector3(0.0262f, -0.0567f, 0.1403f);	
						}
						else
						{
							tennisBallBiggerDummyTransform.parent = aiRightWrist;
							tennisBallBiggerDummyTransform.localPosition = new Vector3(-0.014f, -0.0455f, 0.098f);	
						}
					}
					
					if(isRightHanded)
					{
						// The bounce height is recorded as the wrist height, so a curve value of
						// -1 takes the ball to the ground.
						ballBounceHeight = aiLeftWrist.position.y;	
					}
					else
					{
						ballBounceHeight = aiRightWrist.position.y;	
					}
					
					playedBounceSound = false;
				}
				
				/*-------------------------------*\
					   reset ball for serve
				\*-------------------------------*/
				if(startToss)
				{
					if(matchController.ballSizeIndex == 0)
					{
						tennisBallDummyTransform.localPosition = new Vector3(0.0262f, -0.0567f, 0.1403f);
					}
					else if(matchController.ballSizeIndex == 1)
					{
						tennisBallBiggerDummyTransform.localPosition = new Vector3(0.0262f, -0.0567f, 0.1403f);
					}
					// Stroke index 801 starts the toss, and it is reapplied every frame while
					// startToss is set.
					anim.SetInteger(strokeIndexParameter, 801);
					playedBounceSound = false;
					matchController.pullOutScore();//pull out score for serve
				}
			}
		}
	}
	
	/*-------------------------------*\
			 Get AI in position
	\*-------------------------------*/
	public virtual void setServeStance()
	{
        playedBounceSound = false;
		anim.SetInteger(strokeIndexParameter, 1);
		needServePrepAnim = true;
		aiIKscript.setLookPosition(playerTransform);
	}
	
	/*-------------------------------*\
			  Serve mode
	\*-------------------------------*/
	public virtual void allowServeMode()
	{
		// A large value so any distance check on moveDistanceX treats the AI as far from its new
		// serve spot until Update recomputes it.
		moveDistanceX = 100;//move distance is super high to account for the serve position update
		
		
		getServeInfo();//get serve information
		
		//show little ball
		if(matchController.ballSizeIndex == 0)
		{
			tennisBallDummy.SetActive(true);
		}
		else if(matchController.ballSizeIndex == 1)
		{
			tennisBallBiggerDummy.SetActive(true);
		}
		
		aiServeFSM.Fsm.Event(startServe);//activate AI's FSM
	}
	
	/*-------------------------------*\
			  Serve mode off
	\*-------------------------------*/
	public virtual void disableServeMode()
	{
		serveMode = false;
	}
	
	/*-------------------------------*\
			  Stroke Index
	\*-------------------------------*/
	public virtual void resetStrokeParameter()
	{
		anim.SetInteger(strokeIndexParameter, 0);
	}
	
	/*-------------------------------*\
		     Get AI's position
	\*-------------------------------*/
	public virtual void getAIPosition()
	{
		/*-------------------------------*\
					getting position
		\*-------------------------------*/
		if(courtSideIndex == 1)
		{
			if(serveBoxIndex == 0)
			{
				targetAIPosition = matchController.aiServePositionDeuce0;
			}
			else if(serveBoxIndex == 1)
			{
				targetAIPosition = matchController.aiServePositionAd0;
			}
		}
		else if(courtSideIndex == 0)
		{	
			if(serveBoxIndex == 0)
			{
				targetAIPosition = matchController.aiServePositionDeuce1;
			}
			else if(serveBoxIndex == 1)
			{
				targetAIPosition = matchController.aiServePositionAd1;
			}
		}
		
	}
	
	public virtual void setNewServePosition()
	{
		//leading the AI itself from getAIPosition
		if(courtSideIndex == 0)
		{
			if(serveBoxIndex == 0)
			{
				matchController.aiServePositionDeuce1.x = aiTransform.position.x;
			}
			else if(serveBoxIndex == 1)
			{
				matchController.aiServePositionAd1.x = aiTransform.position.x;
			}
		}
		else if(courtSideIndex == 1)
		{
			if(serveBoxIndex == 0)
			{
				matchController.aiServePositionDeuce0.x = aiTransform.position.x;
			}
			else if(serveBoxIndex == 1)
			{
				matchController.aiServePositionAd0.x = aiTransform.position.x;
			}
		}
	}
	
	public virtual void assignBall()
	{
		tennisBallTransform = tennisBall.transform;//sets ball transform to the one just assigned
	}
	
	/*-------------------------------*\
		       Ball Physics
	\*-------------------------------*/
	public virtual void instanceBall()
	{
		if(matchController.ballSizeIndex == 0)
		{
			if(isRightHanded)
			{
				tennisBallDummyTransform.position = aiLeftWrist.position;
				tennisBallDummyTransform.parent = aiLeftWrist;
				tennisBallDummyTransform.localPosition = new Vector3(0.0262f, -0.0567f, 0.1403f);			
			}
			else
			{
				tennisBallDummyTransform.position = aiRightWrist.position;
				tennisBallDummyTransform.parent = aiRightWrist;
				tennisBallDummyTransform.localPosition = new Vector3(-0.014f, -0.0455f, 0.098f);							
			}
			
			/*-------------------------------*\
				   instance Tennis Ball
			\*-------------------------------*/		
			tennisBall = (GameObject)Instantiate(Resources.Load(tennisBallString),
				tennisBallDummyTransform.position,
				Quaternion.Euler(0,0,0));
			
			tennisBallDummy.SetActive(false);
		}
		else if(matchController.ballSizeIndex == 1)
		{
			if(isRightHanded)
			{
				tennisBallBiggerDummyTransform.position = aiLeftWrist.position;
				tennisBallBiggerDummyTransform.parent = aiLeftWrist;
				tennisBallBiggerDummyTransform.localPosition = new Vector3(0.0262f, -0.0567f, 0.1403f);			
			}
			else
			{
				tennisBallBiggerDummyTransform.position = aiRightWrist.position;
				tennisBallBiggerDummyTransform.parent = aiRightWrist;
				tennisBallBiggerDummyTransform.localPosition = new Vector3(-0.014f, -0.0455f, 0.098f);							
			}
			
			/*-------------------------------*\
				   instance Tennis Ball
			\*-------------------------------*/		
			tennisBall = (GameObject)Instantiate(Resources.Load(tennisBallBigString),
				tennisBallBiggerDummyTransform.position,
				Quaternion.Euler(0,0,0));
			
			tennisBallBiggerDummy.SetActive(false);
		}
						
		//toss force: how far up and how far sideways the ball is thrown
		float ballTossForce = 22 * (0.01f/Time.fixedDeltaTime);
		float leftRightSpin = 2.5f * (0.01f/Time.fixedDeltaTime);
		
		if(isRightHanded)
		{
			if(courtSideIndex == 0)
			{
				tennisBall.rigidbody.AddForce(leftRightSpin, ballTossForce, 0);//adding left right spin
			}
			else if(courtSideIndex == 1)
			{
               tennisBall.rigidbody.AddForce(-leftRightSpin, ballTossForce, 0);//adding left right spin				
			}
		}
		else
		{
			if(courtSideIndex == 0)
			{
				tennisBall.rigidbody.AddForce(-leftRightSpin, ballTossForce, 0);//adding left right spin
			}
			else if(courtSideIndex == 1)
			{
               tennisBall.rigidbody.AddForce(leftRightSpin, ballTossForce, 0);//adding left right spin				
			}
		}
		
		//counter gravity effect
		float counterGravityEffect = 0.35f;
		Vector3 counterTennisBallGravity = tennisBall.GetComponent<ConstantForce>().force;
		// A small upward constant force keeps the tossed ball slower while it hangs. serveBall
		// clears it at contact.
		counterTennisBallGravity.y = counterGravityEffect;
		tennisBall.GetComponent<ConstantForce>().force = counterTennisBallGravity;
		
		matchController.tennisBall = tennisBall;//assigns tennis ball to the script
		matchController.assignBall();//registers the instanced ball
		
	}
	
	/*-------------------------------*\
			   end serve
	\*-------------------------------*/
	public virtual void serveEnd()
	{		
		aiIKscript.disableServeIK();
		
		if(matchController.ballSizeIndex == 0)
		{
			tennisBallDummy.SetActive(true);
		}
		else if(matchController.ballSizeIndex == 1)
		{
			tennisBallBiggerDummy.SetActive(true);
		}
		
		// The launched ball is destroyed and the dummy is shown again, so the next attempt starts
		// from the bounce.
		Destroy(tennisBall);
		allowServe = false;
		topspinServe = false;
		sliceServe = false;
		startToss = false;
		tossed = false;
		serveTimer = 0;
		playedBounceSound = false;
		setServeStance();
	}
	
	/*-------------------------------*\
			ball speed
	\*-------------------------------*/
	public virtual void serveBall()
	{
		float sliceAmp = 0;//default
		float topspinAmp = 0;//default
		
		if(serveMode)
		{
			
			/*------------------------------------*\
				gets rid of floating spikes
			\*------------------------------------*/
			Vector3 ballForce = tennisBall.GetComponent<ConstantForce>().force;
			ballForce.y = 0;
			tennisBall.GetComponent<ConstantForce>().force = ballForce;
			
			/*-------------------------------*\
				determines where the ball goes
			\*-------------------------------*/
			aiHitTargetTransform.position = new Vector3(serveXpos, 0, serveZpos);//moves ai hit target to serveXpos and serveZpos
			 
			/*-------------------------------*\
				   gets the topspin
			\*-------------------------------*/
			if(topspinServe)
			{
				ballSpeedGoal = Mathf.Clamp(ballSpeedGoal,28,53);
				// Topspin scales with speed. After the clamp to 28 or more, (28 - 15) / 9 is
				// already above 1, so topspin is always 1 here.
				topspin = Mathf.Clamp((ballSpeedGoal - 15)/9, 0, 1);//less topspin if the balll is slow and vice-versa
				topspinAmp = topspin * 8;//amount of topspin
				
				
				
				
				if(serveIndex == 0)
				{
					if(servePowerSkill == 1)
					{
						topspinAmp = topspin * 26;
					}
					else if(servePowerSkill == 2)
					{
						topspinAmp = topspin * 35;
					}
				}
				else if(serveIndex == 1)
				{
					if(servePowerSkill == 1)
					{
						topspinAmp = topspin * 14;
					}
					else if(servePowerSkill == 2)
					{
						topspinAmp = topspin * 18;
					}
				}
				
				Vector3 topspinForce = tennisBall.GetComponent<ConstantForce>().force;
				// The constant force is scaled by 0.06, while the launch solve above uses the full
				// topspinAmp, so the two do not cancel exactly.
				topspinForce.y = -topspinAmp * 0.06f;
				tennisBall.GetComponent<ConstantForce>().force = topspinForce;
				
				slice = 0;//no slice because of topspin
				
				// Sidespin flips by court end (sign of z) and again for a left-handed server, so
				// the curve always bends the same way relative to the server.
				sidespin = -2.3f * topspin;//amount of sidespin
				
				if(aiTransform.position.z > 0)//sidespin depends on which side ai is on
				{
					sidespin = -sidespin;//sidespin depends on which side the server is on
				}
				
				if(!isRightHanded) sidespin = -sidespin;
			}
			
			/*-------------------------------*\
					  get the slice
			\*-------------------------------*/
			if(sliceServe)
			{
				ballSpeedGoal = Mathf.Clamp(ballSpeedGoal,28,50);
				topspin = 0;//no topspin because of slice
				slice = -1;
				
				// sliceAmp is negative, so it reduces the effective gravity in the Y velocity
				// solve.
				sliceAmp = slice * 1.875f; //amount of negative slice to add -dangerous cause it might totally change the initBallYvelocity
				Vector3 sliceForce = tennisBall.GetComponent<ConstantForce>().force;
				sliceForce.y = -sliceAmp * 0.06f;
				tennisBall.GetComponent<ConstantForce>().force = sliceForce;
				
				sidespin = 1.2f * slice;//amount of sidespin
				
				if(aiTransform.position.z > 0)
				{
					sidespin = -sidespin;//sidespin depends on which side the server is on
				}
				if(!isRightHanded) sidespin = -sidespin;
				
			}
			
			/*-------------------------------*\
				        add sidespin
			\*-------------------------------*/
			float sidespinAmp = sidespin * 1.7f;//this makes sure sidespin works on both servers
			Vector3 sidespinForce = tennisBall.GetComponent<ConstantForce>().force;
			sidespinForce.x = sidespinAmp * 0.06f;
			tennisBall.GetComponent<ConstantForce>().force = sidespinForce;
			
			
			/*-------------------------------*\
						ball physics
			\*-------------------------------*/
			zDistanceToTravel = aiHitTargetTransform.position.z - tennisBallTransform.position.z;
			xDistanceToTravel = aiHitTargetTransform.position.x - tennisBallTransform.position.x;//left right
			yDistanceToTravel = tennisBallTransform.position.y - aiHitTargetTransform.position.y;//height from ball to ai hit
			
			//the amount of time the ball will be in the air
			ballTimeInAirGoal = Mathf.Abs(zDistanceToTravel/ballSpeedGoal);
			
			//initial ball velocities
			initBallXvelocity = -(-xDistanceToTravel - (-sidespinAmp) * (ballTimeInAirGoal * ballTimeInAirGoal)/2)/ballTimeInAirGoal;
			// The sign follows zDistanceToTravel, so the same code serves toward either end of the
			// court.
			initBallZvelocity = zDistanceToTravel/ballTimeInAirGoal;
			
			if(topspinServe)
			initBallYvelocity = (-yDistanceToTravel - -(9.81f + topspinAmp) * (ballTimeInAirGoal * ballTimeInAirGoal)/2)/ballTimeInAirGoal;
			else if(sliceServe)
			initBallYvelocity = (-yDistanceToTravel - -(9.81f + sliceAmp) * (ballTimeInAirGoal * ballTimeInAirGoal)/2)/ballTimeInAirGoal;
		
			/*-------------------------------*\
						fling ball
			\*-------------------------------*/
			tennisBall.rigidbody.velocity = new Vector3(initBallXvelocity, initBallYvelocity, initBallZvelocity);
			
			/*-------------------------------*\
						hit ball
			\*-------------------------------*/
			//server volume
			matchController.ballHitVolume = Mathf.Clamp(ballSpeedGoal/45, 0.5f, 1);			
			audioFSM.Fsm.Event(hitBallString); // server hit sound
			
			if(ballSpeedGoal > 40)
			{
				audioFSM.Fsm.Event(malePowerHits1); // ball grunt
			}
			//ball marker
			StartCoroutine(aiStrokeController.createBallMarker());
			
			/*-------------------------------*\
					reset serve state
			\*-------------------------------*/
			playedBounceSound = false;
			serveMode = false;
			tossed = false;
			resetStrokeParameter();
			aiIKscript.disableServeIK();
			matchController.aiServed();
			
			allowServe = false;
			topspinServe = false;
			sliceServe = false;
			startToss = false;
			serveTimer = 0;
			setNewServePosition();//sets a new acceptable serve position
			debug();
		}
	}

	/*-------------------------------*\
		         get serve info
	\*-------------------------------*/
	public virtual void getServeInfo()
	{
		// This is the lateral offset from the center mark, between 0.4 and 1.6, with its sign set
		// per box below.
		float serveWideRange = Random.Range(0.4f,1.6f);//gets a range that will serve far away from line or closely to line
		
		/*-------------------------------*\
		             serve box 
		\*-------------------------------*/
		if(courtSideIndex == 0)
		{
			if(serveBoxIndex == 0)
			{
				servePositionX = -serveWideRange;
			}
			else if(serveBoxIndex == 1)
			{
				servePositionX = (serveWideRange);
			}
		}
		else if(courtSideIndex == 1)
		{
			if(serveBoxIndex == 0)
			{
				servePositionX = serveWideRange;
			}
			else if(serveBoxIndex == 1)
			{
				servePositionX = -serveWideRange;
			}
		}
		
		/*-------------------------------*\
		        get topspin or slice
		\*-------------------------------*/
		if(Random.value < 0.5f)
		{
			topspinServe = true;
			sliceServe = false;
			topspin = 1;
		}
		else
		{
			topspinServe = false;
			sliceServe = true;	
			slice = 1;
		}
		
        // serveXpos is sampled as a positive value and mirrored below per court side and box.
        // Second serves narrow both x and depth.
        serveXpos = Random.Range(0,4.3f);
		
		if(servePowerSkill == 0)
		{
			serveZpos = Random.Range(5.5f, 6.4f);
		}
		else if(servePowerSkill == 1)
		{
			serveZpos = Random.Range(5.8f, 6.3f);
		}
		else if(servePowerSkill == 2)
		{
			serveZpos = Random.Range(5.8f, 6.25f);
		}
		
		
		/*-------------------------------*\
		        first serve center
		\*-------------------------------*/
		if(serveIndex == 1)
		{
			serveXpos = Random.Range(0.1f,4.01f);
			serveZpos = Random.Range(6.1f,6.2f);
		}
			
		
		
		/*--------------------------------------*\
		      sets correct serving position 
		\*--------------------------------------*/
		if(courtSideIndex == 0)
		{
			if(serveBoxIndex == 0)
			{
				serveZpos = -serveZpos;
			}
			else if(serveBoxIndex == 1)
			{
				serveXpos = -serveXpos;
				serveZpos = -serveZpos;
			}
		}
		else if(courtSideIndex == 1)
		{
			if(serveBoxIndex == 0)
			{
				serveXpos = -serveXpos;
			}
		}
		
		// The integer Random.Range excludes its upper bound, so 20 to 40 yields 20 to 39.
		// Skill 1 and 2 replace this value, and second serves (serveIndex 1) override all of it
		// with slower ranges.
		ballSpeedGoal = Random.Range(20, 40);
		
		if(servePowerSkill == 1)
		{
			ballSpeedGoal = Random.Range(35, 41);
		}
		else if(servePowerSkill == 2)
		{
			ballSpeedGoal = Random.Range(42, 44);
		}
		
		if(serveIndex == 1)
		{
			ballSpeedGoal = Random.Range(20, 32);
			
			if(servePowerSkill == 1)
			{
				ballSpeedGoal = Random.Range(28, 35);
			}
			else if(servePowerSkill == 2)
			{
				ballSpeedGoal = Random.Range(32, 37);
			}
		}
	}
	
	
	
		/*-------------------------------*\
		            Registration 
		\*-------------------------------*/
	public virtual void registerPlayer()
	{
		playerObject = GameObject.FindWithTag("Player");
		playerTransform = playerObject.transform;
		assetControlFSM.Fsm.Event("aiServeRegisteredPlayer");
	}
	
	public virtual void registerAI()
	{
		aiObject = GameObject.FindWithTag("AI");
		// This must run before Update uses anim or the wrists, because they are only set here.
		anim = (Animator)aiObject.GetComponent(typeof(Animator));
		aiTransform = aiObject.transform;
		
		aiRightWrist = GameObject.FindWithTag("rightWristAI").transform;
		aiLeftWrist = GameObject.FindWithTag("leftWristAI").transform;
		
		/*-------------------------------*\
		       Animator Integers
		\*-------------------------------*/
		strokeIndexParameter = Animator.StringToHash("strokeIndex");
		
		// These hashes must match the animator's state and transition names exactly, or the
		// nameHash checks above never pass.
		serveStanceTransition = Animator.StringToHash("AnyState -> Serves.serveIdle");
		tossTransition = Animator.StringToHash("Serves.serveIdle -> Serves.ballToss");
		tossHoldTransition = Animator.StringToHash("Serves.ballToss -> Serves.ballTossHold");
		serveTransition = Animator.StringToHash("AnyState -> Serves.kickServe");
		
		serveLocoEnableParameter = Animator.StringToHash("serveLocoEnabled");
		serveLocoXparameter = Animator.StringToHash("serveLocoX");
		serveLocoZparameter = Animator.StringToHash("serveLocoZ");
		
		serveIdleState = Animator.StringToHash("Serves.serveIdle");
		serveState = Animator.StringToHash("Serves.kickServe");	

		serveCurveParameter = Animator.StringToHash("serveCurve");
		ballBounceCurveParameter = Animator.StringToHash("ballBounceCurve");	
		
		/*-------------------------------*\
		   registering various scripts
		\*-------------------------------*/	
		aiIKscript = (AnimatorIKControl)aiObject.GetComponent(typeof(AnimatorIKControl)); //animator inverse control script
		
		/*-------------------------------*\
		              Tennis Ball
		\*-------------------------------*/
		//dummy tennis ball
		tennisBallDummy = (GameObject)Instantiate(Resources.Load("Tennis_Ball_Dummy"),
		aiTransform.position + new Vector3(-1.1f, 1, 0),
		Quaternion.Euler(0,0,0));
		
		tennisBallDummyTransform = tennisBallDummy.transform;//sets transform for dummy
		
		tennisBallBiggerDummy = (GameObject)Instantiate(Resources.Load("Tennis_Ball_Bigger_Dummy"),
		aiTransform.position + new Vector3(-1.1f, 1, 0),
		Quaternion.Euler(0,0,0));
		
		tennisBallBiggerDummyTransform = tennisBallBiggerDummy.transform;//sets transform for dummy
		
		if(isRightHanded)
		{
			tennisBallDummyTransform.position = aiLeftWrist.position;//sets ball in left hand
			tennisBallDummyTransform.parent = aiLeftWrist;//parent to left wrist
			tennisBallDummyTransform.localPosition = new Vector3(0.0262f, -0.0567f, 0.1403f);//left hand
			
			tennisBallBiggerDummyTransform.position = aiLeftWrist.position;//sets ball in left hand
			tennisBallBiggerDummyTransform.parent = aiLeftWrist;//parent to left wrist
			tennisBallBiggerDummyTransform.localPosition = new Vector3(0.0262f, -0.0567f, 0.1403f);//left hand
		}
		else
		{
			tennisBallDummyTransform.position = aiRightWrist.position;//sets ball in right hand
			tennisBallDummyTransform.parent = aiRightWrist;//parent to right wrist
			tennisBallDummyTransform.localPosition = new Vector3(0.0262f, -0.0567f, 0.1403f);
			
			tennisBallBiggerDummyTransform.position = aiRightWrist.position;//sets ball in right hand
			tennisBallBiggerDummyTransform.parent = aiRightWrist;//parent to right wrist
			tennisBallBiggerDummyTransform.localPosition = new Vector3(0.0262f, -0.0567f, 0.1403f);
		}
		
		
		tennisBallDummy.SetActive(false);//hide little ball
		tennisBallBiggerDummy.SetActive(false);//hide little ball
		assetControlFSM.Fsm.Event("aiServeControlRegisteredAI");
	}
	
	/*-------------------------------*\
		          Dummy Balls
	\*-------------------------------*/
	public virtual void hideDummyBalls()
	{
		tennisBallDummy.SetActive(false);
		tennisBallBiggerDummy.SetActive(false);
	}
	
	
	
	
	
	/*-------------------------------*\
		    Debugging on screen
	\*-------------------------------*/	
	public virtual void debug()
	{
	}
}
