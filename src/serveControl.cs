/*
 * Runs the human player's serve: a stance phase snaps the player to a stored serve spot, then each
 * frame of serve mode reads the stroke buttons, moves an aim target, bounces a dummy ball in the
 * hand and watches animator transitions and curves to move through toss and hit. setServeStance
 * starts the cycle, and Update advances it through the needServePrepAnim, checkPosition and
 * serveMode flags, with startToss, tossed and allowServe marking the toss steps. instanceBall
 * spawns and tosses the physics ball, instanceServeMeter shows the timing meter, and serveBall
 * turns the paused meter time into a speed, spin forces and a launch velocity aimed at the target.
 * serveEnd replays the stance after a timeout. registerPlayer and registerAI must run before a
 * serve starts, so the animator, wrists, hashes and AI transform exist.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class serveControl : MonoBehaviour {
	// Animator variables
	private Animator anim;
	/// <summary>
	/// Player references below are filled by registerPlayer and the AI references by registerAI;
	/// Update and the serve methods rely on them once any phase flag is set.
	/// </summary>
	private GameObject playerObject;
	private Transform playerTransform;
	private GameObject aiObject;
	private Transform aiTransform;
	
	// Object variables
	public GameObject tennisBall;
	/// <summary>
	/// Set only by assignBall; serveBall measures the flight distances from this transform.
	/// </summary>
	private Transform tennisBallTransform;
	/// <summary>
	/// Dummy balls stay in the hand during the bounce; registerPlayer replaces any Inspector value
	/// with a fresh instance. matchController.ballSizeIndex 0 or 1 picks which of the two is used.
	/// </summary>
	public GameObject tennisBallDummy;
	private Transform tennisBallDummyTransform;
	public GameObject tennisBallBiggerDummy;
	private Transform tennisBallBiggerDummyTransform;
	private Transform playerRightWrist;
	private Transform playerLeftWrist;
	private GameObject serveMeterGO;
	/// <summary>
	/// Particle system of the spawned meter; its playback time, frozen by Pause when a stroke
	/// button is pressed, is the timing input serveBall reads.
	/// </summary>
	private ParticleSystem servePowerMeter;
	private string serveMeterString;	
	private string tennisBallString;
	private string tennisBallBigString;
	
	// Animation triggers
	public int strokeIndexParameter;
	/// <summary>
	/// Read from animator layer 0 and compared by nameHash against the transition hashes below.
	/// </summary>
	private AnimatorTransitionInfo baseLayerCurrentTransition;
	private AnimatorStateInfo baseLayerState;
	/// <summary>
	/// Transition, state and parameter ids computed with Animator.StringToHash in registerPlayer;
	/// they stay 0 until then.
	/// </summary>
	private int serveStanceTransition;
	private int tossTransition;
	private int tossHoldTransition;
	private int serveTransition;
	private int serveLocoEnableParameter;
	private int serveLocoXparameter;
	private int serveLocoZparameter;
	private int serveIdleState;
	private int serveState;
	private int serveCurveParameter;
	private int ballBounceCurveParameter;
	
	// Input variables
	// public variables
	public int courtSideIndex;
	public int serveBoxIndex;
	public int serveIndex;
	
	// Speed variables
	private Transform ballTargetTransform;
	/// <summary>
	/// Target speed along z, set in serveBall; showSpeed converts it as metres per second.
	/// </summary>
	private float ballSpeedGoal;
	private float zDistanceToTravel;
	private float xDistanceToTravel;
	private float yDistanceToTravel;
	/// <summary>
	/// Launch velocity components solved in serveBall so the ball reaches the aim target after
	/// ballTimeInAirGoal seconds.
	/// </summary>
	private float initBallXvelocity; 
	private float initBallYvelocity; 
	private float initBallZvelocity; 
	private float ballTimeInAirGoal;
	
	// Spin variables
	private float sidespin;
	private float analogX;
	private float analogY;
	/// <summary>
	/// Written by getLocomotionLimits, and only for courtSideIndex 0 with serveBoxIndex 0.
	/// </summary>
	private float maxXpos;
	private float minXpos;
	private float maxZpos;
	private float minZpos;
	private float topspin;
	private float slice;
	
	// Service variables
	private float serveTimer;
	private float startServeMeterTimer;
	/// <summary>
	/// Wrist height captured while the dummy sits in the hand; it scales the bounce curve so a
	/// curve value of -1 lowers the ball to the ground.
	/// </summary>
	private float ballBounceHeight;
	private float marginToServiceLine = 0.1f;
	private float marginToSideLine = 0.1f;
	/// <summary>
	/// Centre of the target service box set by centerAimServe; aimServe measures drift from it.
	/// </summary>
	private Vector3 oppositeBoxCenter;
	private float serveSpeedAdjusted;
	
	// Player orientation variables
	private Vector3 targetPlayerPosition;
	
	// Service booleans
	private bool needServePrepAnim;
	/// <summary>
	/// needServePrepAnim waits for the stance transition, checkPosition snaps the player, and
	/// serveMode turns on per-frame serve handling. startToss covers the toss animation up to the
	/// hold, and tossed the time after it.
	/// </summary>
	private bool serveMode;
	private bool checkPosition;
	public bool topspinButtonPressed;
	public bool sliceButtonPressed;
	private bool allowServe;
	private bool topspinServe;
	private bool sliceServe;
	private bool startToss;
	private bool tossed;
	private bool serveMeterInstanced;
	private bool allowServeMeter;
	private bool playedBounceSound;
	private bool allowAim;
	/// <summary>
	/// Set the first time the toss transition is seen and never cleared in this class, so hideNames
	/// is sent once per instance.
	/// </summary>
	private bool servedYet;
	/// <summary>
	/// When true, stroke buttons in the idle serve state do not start a toss; aiming and bouncing
	/// still run.
	/// </summary>
	public bool preventServe;
	private bool useMilesPerHour;
	/// <summary>
	/// Handedness picks the wrist that holds the ball (left for right-handers) and mirrors the
	/// locomotion parameter, the toss drift and the sidespin sign.
	/// </summary>
	public bool isRightHanded = true;
	/// <summary>
	/// While true, the whole serveMode block in Update is skipped.
	/// </summary>
	public bool challengeInProcess;
	
	// Player scripts
	private AnimatorIKControl IKscript;
	private locomotionControlTwo locomotionScript;
	private matchControlScript matchController;
	private strokeControl strokeController;
	private passVariable passServeSpeedScript;
	
	// FSM references 
	private PlayMakerFSM audioFSM; 
	private PlayMakerFSM assetControlFSM; 
	private PlayMakerFSM serveSpeedFSM; 
	
	// Skill variables
	public int servePowerSkill = 1;
	
	// Difficulty
	private int difficultyIndex;
	
	// Debug variables
	public GameObject debugOnScreen;
	public GameObject debugOnScreen2;
	public GameObject debugOnScreen3;
	/// <summary>
	/// Event names sent to the audio FSM, assigned in Awake.
	/// </summary>
	private string malePowerHits1;
	private string bounce;
	private string hitBallString;
	private string showSpeedString;
	private string serveSpeedString;
	
	// Initialize script components
	public virtual void Awake () {
		// Script and object finders
		
		ballTargetTransform = GameObject.FindWithTag("playerHitTarget").transform;
		strokeController = (strokeControl)GameObject.FindWithTag("playerStrokes").GetComponent(typeof(strokeControl));
		locomotionScript = (locomotionControlTwo)GameObject.FindWithTag("playerLocomotion").GetComponent(typeof(locomotionControlTwo));
		matchController = (matchControlScript)GameObject.FindWithTag("matchController").GetComponent(typeof(matchControlScript));
		
		audioFSM = (PlayMakerFSM)GameObject.FindWithTag("audioHits").GetComponent(typeof(PlayMakerFSM));
		assetControlFSM = (PlayMakerFSM)GameObject.FindWithTag("assetControl").GetComponent(typeof(PlayMakerFSM));
		
		malePowerHits1 = ("malePowerHits1");
		bounce = ("bounce");
		hitBallString = ("hitBall");
		serveMeterString = ("serveMeterPS");
		tennisBallString = ("Tennis_Ball");
		tennisBallBigString = ("Tennis_Ball_Bigger");
		showSpeedString = ("showSpeed");
		
	}
	
	/// <summary>
	/// Chooses the speed unit once: only the stored Language value "English" turns on miles per
	/// hour, and every other value, a missing key included, gives kilometres per hour in showSpeed.
	/// PlayerPrefs.GetInt returns 0 for a missing difficulty key.
	/// </summary>
	public virtual void Start () {
		// Iniitalize difficulty
		difficultyIndex = PlayerPrefs.GetInt("difficultyIndex");
		
		if (PlayerPrefs.GetString("Language") == "English")
		{
			useMilesPerHour = true;	
		}
		else if (PlayerPrefs.GetString("Language") == "French")
		{
			useMilesPerHour = false;
			
		}
		else if (PlayerPrefs.GetString("Language") == "Italian")
		{
			useMilesPerHour = false;
		}
		else if (PlayerPrefs.GetString("Language") == "Spanish")
		{
			useMilesPerHour = false;	
		}
		else if (PlayerPrefs.GetString("Language") == "German")
		{
			useMilesPerHour = false;	
		}
		else if (PlayerPrefs.GetString("Language") == "Japanese")
		{
			useMilesPerHour = false;	
		}
		else if (PlayerPrefs.GetString("Language") == "Korean")
		{
			useMilesPerHour = false;	
		}
		else if (PlayerPrefs.GetString("Language") == "Chinese")
		{
			useMilesPerHour = false;	
		}
		else if (PlayerPrefs.GetString("Language") == "Arabic")
		{
			useMilesPerHour = false;	
		}
		else if (PlayerPrefs.GetString("Language") == "Russian")
		{
			useMilesPerHour = false;	
		}
		else
		{
			useMilesPerHour = false; 
		}
	}
	
	/// <summary>
	/// Runs the serve phases once per frame in a fixed order, so the stance wait, the position snap
	/// and serve input each take effect on separate frames.
	/// </summary>
	public virtual void Update () {
		// Serve stance animation
		if (needServePrepAnim) {
			// Keeps strokeIndex at 1 until the animator is inside the transition to serveIdle,
			// then clears it so the stance is not requested again once the transition ends.
			baseLayerCurrentTransition = anim.GetAnimatorTransitionInfo(0);
			
			if (baseLayerCurrentTransition.nameHash == serveStanceTransition) {
				resetStrokeParameter();
				needServePrepAnim = false;
				checkPosition = true;
			}
			else {
				anim.SetInteger(strokeIndexParameter, 1);
			}
		}
		
		// Check player position
		if (checkPosition) {
		// Snaps the player to the stored spot; the next frame finds the distance under 0.1 and
		// calls allowServeMode, so serve mode begins one frame after the snap.
		getPlayerPosition();
			if (Vector3.Distance(playerTransform.position, targetPlayerPosition) > 0.1f) {
				playerTransform.position = targetPlayerPosition;
			}
			else {
				checkPosition = false;
				allowServeMode();
			}
		} 
		
		if (serveMode && ! challengeInProcess) {
			// Get base state
			baseLayerState = anim.GetCurrentAnimatorStateInfo(0);
			
			// Receive inputs
			topspinButtonPressed = strokeController.topspinButtonPressed;
			sliceButtonPressed = strokeController.sliceButtonPressed;
			
			// Serve aiming
			aimServe();
			
			// Receive player input during toss
			if (tossed) {
		
				// Serve
				serveTimer += Time.deltaTime;
				if (topspinButtonPressed) {
					if (serveTimer < 1) {
						allowServe = true;	
					}
					topspinServe = true;
					sliceServe = false;
					topspin = 1;
					servePowerMeter.Pause();
				}
				if (sliceButtonPressed) {
					if (serveTimer < 1) {
						allowServe = true;	
					}
					topspinServe = false;
					sliceServe = true;
					slice = 1;
					servePowerMeter.Pause();
				}
				
				// Set serves disallowed
				if (serveTimer > 1.72f) {
					// When a swing starts, the block below clears tossed before 1 s and the timer
					// stops; otherwise this fires after 1.72 s and serveEnd resets everything and
					// replays the stance.
					serveEnd();
				}
			}
			
			// Initiate ball serve
			if (baseLayerState.nameHash == serveState) {
				// serveCurve is an animator parameter; crossing 0.9 fires the hit. serveBall
				// clears serveMode, so this block stops running and the hit happens once.
				float serveCurve = anim.GetFloat(serveCurveParameter);
				
				// Serve ball when close to middle of serve animation
				if (serveCurve > 0.9f) {
					serveBall();
				}
			}
			
			// Leave serve stance if user releases button before the ball is hit
			if (allowServe && tossed && serveTimer < 1 && serveTimer > 0.7f) {
				// Between 0.7 and 1 s, strokeIndex is held at 802 until the animator enters the
				// transition to kickServe; then tossed is cleared, stopping the timer and the
				// timeout, and the parameter is reset so the swing plays once.
				baseLayerCurrentTransition = anim.GetAnimatorTransitionInfo(0);
				
				if (baseLayerCurrentTransition.nameHash == serveTransition) {
					tossed = false;
					resetStrokeParameter();
					IKscript.disableServeIK();
				}
				else {
					anim.SetInteger(strokeIndexParameter, 802);
				}
			}
			
			// Start the toss, display serve meter after transition into toss component
			if (startToss) {
					// The meter appears 0.5 s after the toss transition is first seen, and
					// serveMeterInstanced keeps it to one instance per serve.
					if (allowServeMeter) {
					startServeMeterTimer += Time.deltaTime;
					
					if (startServeMeterTimer > 0.5) {
						if (!serveMeterInstanced) {
							instanceServeMeter();
							serveMeterInstanced = true;
						}
					}
				}
				
				// Allow serve meter instantiation, hiding player names
				baseLayerCurrentTransition = anim.GetAnimatorTransitionInfo(0);
				if (baseLayerCurrentTransition.nameHash == tossTransition) {
					allowServeMeter = true;	
					if (!servedYet) {
						assetControlFSM.Fsm.Event("hideNames");
						servedYet = true;
					}
				}
				
				// Begin ball toss in animation and start timer for serve speed
				if (baseLayerCurrentTransition.nameHash == tossHoldTransition) {
					// At the hold transition the real ball is spawned and tossed and the timer
					// starts; clearing startToss makes this run once.
					startToss = false;
					tossed = true;
					resetStrokeParameter();
					instanceBall();
					IKscript.serveToss();
				}
			}
			
			// Locomotion controls before ball toss
			analogX = locomotionScript.analogX;
			analogY = locomotionScript.analogY;
			
			if (! tossed) {
				// Realign z position of player when releasing service locomotion
				if (Mathf.Abs(playerTransform.position.z - targetPlayerPosition.z) > 0.15f) {
					playerTransform.position = new Vector3(playerTransform.position.x, playerTransform.position.y, targetPlayerPosition.z);	
				}
				
				// Get service square edge locomotion limits
				getLocomotionLimits();
				
				// Allow service locomotion
				if ((analogX > 0) || (analogX < 0)) {
					// The stick value is reduced to its sign, so the step animation runs at one
					// rate; left-handers get the mirrored sign.
					float xAnimInput = 0;
					if (analogX < 0) {
						xAnimInput = -1;	
					} else if (analogX > 0) {
						xAnimInput = 1;
					}
					anim.SetBool(serveLocoEnableParameter, true);
					if (isRightHanded) {
						anim.SetFloat(serveLocoXparameter, xAnimInput);
					}
					else {
						anim.SetFloat(serveLocoXparameter, -xAnimInput);
					}
					anim.SetFloat(serveLocoZparameter, 0);
					
					// Writes the current x back to matchController so the next stance snap keeps
					// the spot the player walked to.
					setNewServePosition();
				}
				else {
					// Reset locomotion if player isn't using analog stick
					anim.SetBool(serveLocoEnableParameter, false);
					anim.SetFloat(serveLocoXparameter, 0);
					anim.SetFloat(serveLocoZparameter, 0);
				}
			}
						

			// Simulate bouncing the ball
			if (baseLayerState.nameHash == serveIdleState) {
				// ballBounceCurve is read from the animator; below -0.1 the dummy is detached from
				// the wrist and lowered.
				float ballBounceCurve = anim.GetFloat(ballBounceCurveParameter);
				
				if (ballBounceCurve < -0.1f) {
					// Lower ball, play sound of ball bounce
					if (matchController.ballSizeIndex == 0) {
						tennisBallDummyTransform.parent = null;
						tennisBallDummyTransform.eulerAngles = new Vector3(0, 0, 0);
						
						if (isRightHanded) {
							// Height is wrist y plus ballBounceHeight times the curve, kept
							// between 0 and wrist y. With wrist y and ballBounceHeight both 1.0, a
							// curve of -0.5 gives 0.5 and -1 gives 0.
							float clampedYvalue = Mathf.Clamp(playerLeftWrist.position.y + ballBounceHeight * ballBounceCurve, 0, playerLeftWrist.position.y);
							tennisBallDummyTransform.position = new Vector3(tennisBallDummyTransform.position.x, clampedYvalue,
																		tennisBallDummyTransform.position.z);
						}
						else {
							float clampedYvalue = Mathf.Clamp(playerRightWrist.position.y + ballBounceHeight * ballBounceCurve, 0, playerRightWrist.position.y);
							tennisBallDummyTransform.position = new Vector3(tennisBallDummyTransform.position.x, clampedYvalue,
																		tennisBallDummyTransform.position.z);	
						}
					} else if (matchController.ballSizeIndex == 1) {
						tennisBallBiggerDummyTransform.parent = null;
						tennisBallBiggerDummyTransform.eulerAngles = new Vector3(0, 0, 0);
						
						if (isRightHanded) {
							float clampedYvalue = Mathf.Clamp(playerLeftWrist.position.y + ballBounceHeight * ballBounceCurve, 0, playerLeftWrist.position.y);
							tennisBallBiggerDummyTransform.position = new Vector3(tennisBallBiggerDummyTransform.position.x, clampedYvalue,
																		tennisBallBiggerDummyTransform.position.z);
						}
						else {
							float clampedYvalue = Mathf.Clamp(playerRightWrist.position.y + ballBounceHeight * ballBounceCurve, 0, playerRightWrist.position.y);
							tennisBallBiggerDummyTransform.position = new Vector3(tennisBallBiggerDummyTransform.position.x, clampedYvalue,
																		tennisBallBiggerDummyTransform.position.z);	
						}
					}
					
					// Play audio, prevent audio from replaying more than once per animation
					if (! playedBounceSound) {
						// The sound is sent once per bounce, near the lowest point of the curve;
						// the flag is cleared when the ball returns to the hand.
						if (ballBounceCurve < -0.95f) {
							audioFSM.Fsm.Event(bounce);
							playedBounceSound = true;
						}
					}
					
				}
				else {
					// Set ball in hand at end of ball bounce animation
					if (matchController.ballSizeIndex == 0) {
						if (isRightHanded) {
							tennisBallDummyTransform.parent = playerLeftWrist;
							tennisBallDummyTransform.localPosition = new Vector3(0.0262f, -0.0567f, 0.1403f);
						}
						else {
							tennisBallDummyTransform.parent = playerRightWrist;
							tennisBallDummyTransform.localPosition = new Vector3(-0.014f, -0.0455f, 0.098f);
						}
					}
					else if (matchController.ballSizeIndex == 1) {
							if (isRightHanded) {
								tennisBallBiggerDummyTransform.parent = playerLeftWrist;
								tennisBallBiggerDummyTransform.localPosition = new Vector3(0.0262f, -0.0567f, 0.1403f);
							}
							else {
								tennisBallBiggerDummyTransform.parent = playerRightWrist;
								tennisBallBiggerDummyTransform.localPosition = new Vector3(-0.014f, -0.0455f, 0.098f);
							}
						}
					
					// Recorded every frame the ball is in the hand, so the next bounce starts from
					// the current wrist height.
					if (isRightHanded) {
						ballBounceHeight = playerLeftWrist.position.y;
					}
					else {
						ballBounceHeight = playerRightWrist.position.y;
					}
					

					
					// Allow another audio sound to be played
					playedBounceSound = false;
				}
				
				// Initiate serve animation
				if (! tossed && ! preventServe) {
					// Either stroke button starts the toss; which stroke it becomes is decided
					// later while tossed.
					if (topspinButtonPressed) {
						startToss = true;
					}
					if (sliceButtonPressed) {
						startToss = true;
					}
				}
				
				// Reset ball into hand when serve is cancelled
				if (startToss) {
					// Repeats every frame that startToss is set in the idle state; strokeIndex 801
					// stays set until the hold transition resets it.
					if (matchController.ballSizeIndex == 0) {
						tennisBallDummyTransform.localPosition = new Vector3(0.0262f, -0.0567f, 0.1403f);
					} else if (matchController.ballSizeIndex == 1) {
						tennisBallBiggerDummyTransform.localPosition = new Vector3(0.0262f, -0.0567f, 0.1403f);
					}
					anim.SetInteger(strokeIndexParameter, 801);
					playedBounceSound = false;
					matchController.pullOutScore();
				}
			}
			
		}
	}
	
	/// <summary>
	/// Starts a serve cycle: strokeIndex 1 asks for the stance and Update's needServePrepAnim
	/// branch waits for the transition. It passes aiTransform to IKscript, so registerAI must have
	/// run first.
	/// </summary>
	public virtual void setServeStance () {
		playedBounceSound = false;
		anim.SetInteger(strokeIndexParameter, 1);
		needServePrepAnim = true;
		IKscript.setLookPosition(aiTransform);
	}
	
	/// <summary>
	/// Ends the position snap; shows the dummy matching ballSizeIndex 0 or 1, and any other index
	/// shows none.
	/// </summary>
	public virtual void allowServeMode () {
		serveMode = true;
		
		if (matchController.ballSizeIndex == 0) {
			tennisBallDummy.SetActive(true);
		}
		else if (matchController.ballSizeIndex == 1) {
				tennisBallBiggerDummy.SetActive(true);
		}
	}
	
	public virtual void disableServeMode () {
		serveMode = false;
	}
	
	/// <summary>
	/// strokeIndex 0 clears the current request; 1, 801 and 802 are the stance, toss and swing
	/// requests sent in this class.
	/// </summary>
	public virtual void resetStrokeParameter () {
		anim.SetInteger(strokeIndexParameter, 0);
	}
	
	/// <summary>
	/// Fills the limit fields only for courtSideIndex 0 with serveBoxIndex 0, as x from 0.25 to 3
	/// and z from -12.5 to -12; other combinations keep whatever the fields held.
	/// </summary>
	public virtual void getLocomotionLimits () {
		// Locomotion limits
		float maxX = 3;
		float minX = 0.25f;
		float maxZ = 12.5f;
		float minZ = 12;
		
		
		if (courtSideIndex == 0 && serveBoxIndex == 0) {
			maxXpos = maxX;
			minXpos = minX;
			maxZpos = -minZ;
			minZpos = -maxZ;
		}
	}
	
	/// <summary>
	/// matchController keeps four stored positions, one per end and box; indices outside 0 and 1
	/// leave targetPlayerPosition unchanged.
	/// </summary>
	public virtual void getPlayerPosition () {
		if (courtSideIndex == 0) {
			if (serveBoxIndex == 0) {
				targetPlayerPosition = matchController.servePositionDeuce0;
			} else if (serveBoxIndex == 1) {
				targetPlayerPosition = matchController.servePositionAd0;
			}
		} else if (courtSideIndex == 1) {
			if (serveBoxIndex == 0) {
				targetPlayerPosition = matchController.servePositionDeuce1;
			} else if (serveBoxIndex == 1) {
				targetPlayerPosition = matchController.servePositionAd1;
			}
		}
		
	}
	
	/// <summary>
	/// Only the x of the court-side-0 positions is written; positions for courtSideIndex 1 stay as
	/// matchController holds them.
	/// </summary>
	public virtual void setNewServePosition () {
		if (courtSideIndex == 0) {
			if (serveBoxIndex == 0) {
				matchController.servePositionDeuce0.x = playerTransform.position.x;
			} else if (serveBoxIndex == 1) {
				matchController.servePositionAd0.x = playerTransform.position.x;
			}
		}
	}
	
	/// <summary>
	/// serveBall reads tennisBallTransform, which only this method sets, so it must run after
	/// instanceBall creates a new ball for the distances to refer to that ball.
	/// </summary>
	public virtual void assignBall () {
		tennisBallTransform = tennisBall.transform;
	}
	
	/// <summary>
	/// Spawns the physics ball at the hand, hides the matching dummy, pushes the ball up with a
	/// small sideways drift, and hands it to matchController before centring the aim. If
	/// ballSizeIndex is neither 0 nor 1, no ball is spawned.
	/// </summary>
	public virtual void instanceBall () {
		if (matchController.ballSizeIndex == 0) {

			// Place Tennis ball near hand anchor
			if (isRightHanded) {
				tennisBallDummyTransform.position = playerLeftWrist.position;
				tennisBallDummyTransform.parent = playerLeftWrist;
				tennisBallDummyTransform.localPosition = new Vector3(0.0262f, -0.0567f, 0.1403f);
			}
			else {
				tennisBallDummyTransform.position = playerRightWrist.position;
				tennisBallDummyTransform.parent = playerRightWrist;
				tennisBallDummyTransform.localPosition = new Vector3(-0.014f, -0.0455f, 0.098f);
			}
			
			// Resources.Load finds the prefab by name in a Resources folder.
			tennisBall = (GameObject)Instantiate(Resources.Load(tennisBallString), tennisBallDummyTransform.position, Quaternion.Euler(0, 0, 0));
			
			// Hide dummy ball
			tennisBallDummy.SetActive(false);
		} else if (matchController.ballSizeIndex == 1) {
			// Place Tennis ball near hand anchor
			if (isRightHanded) {
				tennisBallBiggerDummyTransform.position = playerLeftWrist.position;
				tennisBallBiggerDummyTransform.parent = playerLeftWrist;
				tennisBallBiggerDummyTransform.localPosition = new Vector3(0.0262f, -0.0567f, 0.1403f);
			}
			else {
				tennisBallBiggerDummyTransform.position = playerRightWrist.position;
				tennisBallBiggerDummyTransform.parent = playerRightWrist;
				tennisBallBiggerDummyTransform.localPosition = new Vector3(-0.014f, -0.0455f, 0.098f);
			}
			
			tennisBall = (GameObject)Instantiate(Resources.Load(tennisBallBigString), tennisBallBiggerDummyTransform.position, Quaternion.Euler(0, 0, 0));
			
			// Hide dummy ball
			tennisBallBiggerDummy.SetActive(false);
		}
		
		// Ball toss physics
		float ballTossForce = 22 * (0.01f/Time.fixedDeltaTime);
		float ballTossSpin = 2.5f * (0.01f/Time.fixedDeltaTime);
		
		// The x sign flips between court ends and again for left-handers.
		if (isRightHanded) {
			if (courtSideIndex == 0) {
				tennisBall.rigidbody.AddForce(-ballTossSpin, ballTossForce, 0);
			}
			if (courtSideIndex == 1) {
				tennisBall.rigidbody.AddForce(ballTossSpin, ballTossForce, 0);
			}		
		} else {
			if (courtSideIndex == 0) {
				tennisBall.rigidbody.AddForce(ballTossSpin, ballTossForce, 0);
			}
			if (courtSideIndex == 1) {
				tennisBall.rigidbody.AddForce(-ballTossSpin, ballTossForce, 0);
			}				
		}
		
		// The prefab needs a ConstantForce component; its y is set to 0.35 during the toss, and
		// serveBall zeroes it before adding the spin forces.
		float tossWeightForce = 0.35f; 
		ConstantForce tossConstantForce = (ConstantForce)tennisBall.GetComponent(typeof(ConstantForce));
		Vector3 tossForce = tossConstantForce.force;
		tossForce.y = tossWeightForce;
		tossConstantForce.force = tossForce;
		
		// Assign ball to matchController
		matchController.tennisBall = tennisBall;
		matchController.assignBall();
		
		// Default aiming of serve at center of service square
		centerAimServe();
	}
	
	/// <summary>
	/// Places the meter 1 m up and 1.1 m toward -x when the player is at negative z, and toward +x
	/// otherwise.
	/// </summary>
	public virtual void instanceServeMeter () {
		if (playerTransform.position.z < 0) {
			serveMeterGO = (GameObject)Instantiate(Resources.Load(serveMeterString), playerTransform.position + new Vector3(-1.1f, 1, 0), Quaternion.Euler(0, 0, 0));
		}
		else {
			serveMeterGO = (GameObject)Instantiate(Resources.Load(serveMeterString), playerTransform.position + new Vector3(1.1f, 1, 0), Quaternion.Euler(0, 0, 0));
		}
		
		servePowerMeter = (ParticleSystem)serveMeterGO.GetComponent(typeof(ParticleSystem));
	}
	
	/// <summary>
	/// Abandons a toss that timed out: restores the matching dummy, destroys the live ball and
	/// meter, clears every toss flag and timer, then calls setServeStance so the cycle replays
	/// while serveMode stays on.
	/// </summary>
	public virtual void serveEnd () {
		// End service animation
		IKscript.disableServeIK();
		if (matchController.ballSizeIndex == 0) {
			tennisBallDummy.SetActive(true);
		} else if (matchController.ballSizeIndex == 1) {
			tennisBallBiggerDummy.SetActive(true);
		}
		Destroy(tennisBall);
		Destroy(serveMeterGO);
		allowServe = false;
		topspinServe = false;
		sliceServe = false;
		startToss = false;
		tossed = false;
		serveMeterInstanced = false;
		allowServeMeter = false;
		serveTimer = 0;
		startServeMeterTimer = 0;
		playedBounceSound = false;
		setServeStance();
	}
	
	/// <summary>
	/// Acts only in serve mode. Reads where the paused meter stopped, converts it into a speed goal
	/// and spin forces, solves the launch velocity toward ballTargetTransform, then plays hit
	/// audio, resets every serve flag and notifies matchController.
	/// </summary>
	public virtual void serveBall () {
		if (serveMode) {
		ConstantForce ballConstantForce = (ConstantForce)tennisBall.GetComponent(typeof(ConstantForce));
		Vector3 ballForce;
		
		// Reset vertical tossing force
		ballForce = ballConstantForce.force;
		ballForce.y = 0;
		ballConstantForce.force = ballForce;
		
		// Assign destination of ball along timing gauge
		float gaugeTimeLimit = servePowerMeter.duration;
		float gaugeParticleTime = servePowerMeter.time;
		float gaugeSpeed = 0;
		if (gaugeParticleTime <= (0.5f * gaugeTimeLimit)) {
			gaugeSpeed = gaugeParticleTime / (0.5f * gaugeTimeLimit);
		}
		else {
			gaugeSpeed = (gaugeTimeLimit - gaugeParticleTime) / (0.5f * gaugeTimeLimit);
		}
		
		// Special variables
		float topspinForce = 0;
		float sliceForce = 0;
		
		// Later assignments win: servePowerSkill 1 or 2 replaces the base cap, and serveIndex 1
		// overrides both. With gaugeSpeed 1 and skill 1 the goal is 47; with gaugeSpeed 0.5 it is
		// 23.5, raised to the floor of 28.
		if (topspinServe) {
			ballSpeedGoal = Mathf.Clamp(gaugeSpeed * 41, 28, 45);
			if (servePowerSkill == 1) {
				ballSpeedGoal = Mathf.Clamp(gaugeSpeed * 47, 28, 49);
			}
			else if (servePowerSkill == 2) {
				ballSpeedGoal = Mathf.Clamp(gaugeSpeed * 53, 28, 53);
			}
			
			if (serveIndex == 1) {
				ballSpeedGoal = Mathf.Clamp(gaugeSpeed * 48, 25, 32);	
			}
			
			// Calculate topspin
			topspin = Mathf.Clamp((ballSpeedGoal - 15)/9, 0, 1);
			
			// Topspin box cox transformation
			topspinForce = topspin * 8;
			
			// Apply topspin
			ballForce = ballConstantForce.force;
			// A downward constant force of 8 x 0.06 = 0.48 on the ball.
			ballForce.y = (-topspinForce * 0.06f);
			ballConstantForce.force = ballForce;
			
			// Sidespin
			slice = 0;
			// Topspin sidespin is -2.3, flipped when the player is at positive z and flipped again
			// for left-handers.
			sidespin = -2.3f * topspin;
			if (playerTransform.position.z > 0) {
				sidespin = -sidespin;	
			}
			if (! isRightHanded) {
				sidespin = -sidespin;
			}
		}
		
		if (sliceServe) {
			ballSpeedGoal = Mathf.Clamp(gaugeSpeed * 40, 28, 43);
			if (servePowerSkill == 1) {
				ballSpeedGoal = Mathf.Clamp(gaugeSpeed * 45, 28, 46.5f);
			}
			else if (servePowerSkill == 2) {
				ballSpeedGoal = Mathf.Clamp(gaugeSpeed * 50, 28, 50);
			}
			
			if (serveIndex == 1) {
				ballSpeedGoal = Mathf.Clamp(gaugeSpeed * 45, 25, 32);	
			}
			
			// Calculate slice
			topspin = 0;
			slice = -1;
			
			// Slice box cox transformation
			sliceForce = slice * 1.875f;
			
			// Slice
			ballForce = ballConstantForce.force;
			ballForce.y = (-sliceForce * 0.06f);
			ballConstantForce.force = ballForce;
			
			// Sidespin
			sidespin = 3 * slice;
			if (playerTransform.position.z > 0) {
				sidespin = -sidespin;	
			}
			if (! isRightHanded) {
				sidespin = -sidespin;
			}
		}
		
		// Sidespin force
		float sidespinForce = sidespin * 1.7f;
		
		// Sidespin
		ballForce = ballConstantForce.force;
		ballForce.x = (sidespinForce * 0.06f);
		ballConstantForce.force = ballForce;

		// Calculate Ball Speed
		zDistanceToTravel = ballTargetTransform.position.z - tennisBallTransform.position.z;
		xDistanceToTravel = ballTargetTransform.position.x - tennisBallTransform.position.x;
		yDistanceToTravel = tennisBallTransform.position.y - ballTargetTransform.position.y;
		// Flight time comes from the z distance alone: 16 m at a goal of 40 gives 0.4 s.
		ballTimeInAirGoal = Mathf.Abs(zDistanceToTravel / ballSpeedGoal);
		

		// Solves d = v t + a t^2 / 2 for v with sidespinForce as the x acceleration: v = (dx -
		// sidespinForce t^2 / 2) / t. z has no acceleration term, so v = dz / t.
		initBallXvelocity = -(-xDistanceToTravel - -sidespinForce * Mathf.Pow(ballTimeInAirGoal, 2)/2)/ballTimeInAirGoal;
		initBallZvelocity = (zDistanceToTravel)/ballTimeInAirGoal;
		
		if (topspinServe) {
			// y takes 9.81 plus the spin force as downward acceleration, with yDistanceToTravel as
			// the height above the target: v = (-dy + (9.81 + topspinForce) t^2 / 2) / t. For dy
			// 2.7, t 0.4 and topspinForce 8 this is about -3.19.
			initBallYvelocity = (-yDistanceToTravel - -(9.81f + topspinForce) * Mathf.Pow(ballTimeInAirGoal, 2)/2)/ballTimeInAirGoal;
		}
		else if (sliceServe) {
			initBallYvelocity = (-yDistanceToTravel - -(9.81f + sliceForce) * Mathf.Pow(ballTimeInAirGoal, 2)/2)/ballTimeInAirGoal;
		}
		
		tennisBall.rigidbody.velocity = new Vector3(initBallXvelocity, initBallYvelocity, initBallZvelocity);
		
		// Play hit sound
			
			matchController.ballHitVolume = Mathf.Clamp(ballSpeedGoal/45, 0.5f, 1);
			
			audioFSM.Fsm.Event(hitBallString);
			
			if (ballSpeedGoal > 40) {
				audioFSM.Fsm.Event(malePowerHits1);
			}
		
		playedBounceSound = false;
		
		// Clearing serveMode stops Update's serve block, so the hit cannot repeat on later frames
		// while serveCurve stays above 0.9.
		serveMode = false;
		tossed = false;
		resetStrokeParameter();
		IKscript.disableServeIK();
		matchController.playerServed();
		
		allowServe = false;
		topspinServe = false;
		sliceServe = false;
		startToss = false;
		serveMeterInstanced = false;
		allowServeMeter = false;
		serveTimer = 0;
		startServeMeterTimer = 0;
		
		// Set player new last serve position
		setNewServePosition();
		
		
		
		// Destroy the serve power meter gameObject
		Destroy(serveMeterGO);
		
		debug();
		
		// showSpeed waits one frame before it shows the speed.
		StartCoroutine(showSpeed());
		
		}
		
	}
	
	/// <summary>
	/// Treats ballSpeedGoal as metres per second, 0.44704 m/s being one mile per hour, builds a
	/// rounded speed string with small random jitter below a threshold, and passes it to the speed
	/// FSM.
	/// </summary>
	public virtual IEnumerator showSpeed () {
		yield return null;
		
		// For a goal of 40, 1.15 x 40 / 0.44704 is about 102.9 and shows as 103 mph; the kph line
		// gives 1.850741 x 40 / 0.44704, about 165.6, shown as 166.
		if (useMilesPerHour) {
			// Convert ball speed to miles per hour for display
			serveSpeedAdjusted = Mathf.Round((1.15f * ballSpeedGoal / 0.44704f));
			// Adjust serve speed display to resemble server's skill
			if (serveSpeedAdjusted < 76) {
				// The int overload of Random.Range excludes its max, so the jitter is -2, -1, 0 or
				// 1.
				serveSpeedAdjusted += Random.Range(-2, 2);	
			}
			serveSpeedString = serveSpeedAdjusted + " mph";
		}
		else {
			// Convert ball speed to kph for display
			serveSpeedAdjusted = Mathf.Round((1.850741f * ballSpeedGoal / 0.44704f));
			// Adjust serve speed display to resemble server's skill
			if (serveSpeedAdjusted < 122.30984f) {
				serveSpeedAdjusted += Random.Range(-2, 2);	
			}
			serveSpeedString = serveSpeedAdjusted + " kph";
		}
				
		// Assign serveSpeedString to FSM passVariable	
		passServeSpeedScript.stringInfo = serveSpeedString;
		serveSpeedFSM.Fsm.Event(showSpeedString);
	}
	
	/// <summary>
	/// Acts only in serve mode; sets the aim target to a fixed box centre at x of plus or minus
	/// 2.0575 and z of plus or minus 4.48.
	/// </summary>
	public virtual void centerAimServe () {
		if (serveMode) {
			float distanceToCenterXline = 1.92f;
			float distanceToCenterZline = 2.0575f;
			
			// The target is the center of the diagonally opposite service box. The x sign follows
			// serveBoxIndex and the court end, and the z sign follows the court end.
			if (courtSideIndex == 0) {
				if (serveBoxIndex == 0) {
					oppositeBoxCenter = new Vector3(-distanceToCenterZline, 0, 4.48f);
				}
				else if (serveBoxIndex == 1) {
					oppositeBoxCenter = new Vector3(distanceToCenterZline, 0, 4.48f);
				}
			} else if (courtSideIndex == 1) {
				if (serveBoxIndex == 0) {
					oppositeBoxCenter = new Vector3(distanceToCenterZline, 0, -4.48f);
				}
				else if (serveBoxIndex == 1) {
					oppositeBoxCenter = new Vector3(-distanceToCenterZline, 0, -4.48f);
				}
			}
			
			ballTargetTransform.position = oppositeBoxCenter;
		}
	}
	
	/// <summary>
	/// Moves the aim target by stick input at a speed set by difficulty and serve index, then
	/// clamps it inside the target box. On difficulty 1 with serveIndex 0 it moves 2.5 m/s at full
	/// stick; unknown difficulty values keep the default 2.
	/// </summary>
	public virtual void aimServe () {
		if (serveMode) {
			float serveDisplacementSpeed = 2;
			if (difficultyIndex == 0) {
				serveDisplacementSpeed = 2.1f;
				if (serveIndex == 1) {
					serveDisplacementSpeed = 1.9f;
				}
			} else if (difficultyIndex == 1) {
				serveDisplacementSpeed = 2.5f;
				if (serveIndex == 1) {
					serveDisplacementSpeed = 2.2f;
				}
			} else if (difficultyIndex == 2) {
				serveDisplacementSpeed = 3;
				if (serveIndex == 1) {
					serveDisplacementSpeed = 2.5f;
				}
			}
			if (courtSideIndex == 0) {
				// Translate defaults to the target's local space, so motion follows the target's
				// own axes.
				ballTargetTransform.Translate(serveDisplacementSpeed * analogX * Time.deltaTime, 0 , serveDisplacementSpeed * analogY * Time.deltaTime);
			}
			else if (courtSideIndex == 1) {
				ballTargetTransform.Translate(serveDisplacementSpeed * analogX * Time.deltaTime, 0 , serveDisplacementSpeed * analogY * Time.deltaTime);
			}
			
			// Keep service aim within service squares
			float distanceToCenterXline = 0.5f;
			float distanceToCenterZlineLong = 4.615f;
			float distanceToCenterZlineFar = 6.9f;
			float distanceToCenterZlineNear = 2.5f;
			

			if (courtSideIndex == 0) {
				if (serveBoxIndex == 0) {
					// For court side 0, box 0 the target is held to x from -4.615 to 0.5 and z
					// from 2.5 to 6.9, and y is forced to 0.
					ballTargetTransform.position = new Vector3(Mathf.Clamp(ballTargetTransform.position.x, -distanceToCenterZlineLong, distanceToCenterXline), 0, 
												Mathf.Clamp(ballTargetTransform.position.z, distanceToCenterZlineNear, distanceToCenterZlineFar));
					
					// Stop aiming sequence if ballTarget passes serve boundaries
					if (ballTargetTransform.position.x < oppositeBoxCenter.x - 0.25f) {
						if (analogX > 0) {
							centerAimServe();
						}
					}
					else if (ballTargetTransform.position.x > oppositeBoxCenter.x + 0.25f){
						if (analogX < 0) {
							centerAimServe();
						}
					}
				}
				else if (serveBoxIndex == 1) {	
					ballTargetTransform.position = new Vector3(Mathf.Clamp(ballTargetTransform.position.x, -distanceToCenterXline, distanceToCenterZlineLong), 0, 
												Mathf.Clamp(ballTargetTransform.position.z, distanceToCenterZlineNear, distanceToCenterZlineFar));
					
						// Stop aiming sequence if ballTarget passes serve boundaries
					if (ballTargetTransform.position.x < oppositeBoxCenter.x - 0.25f) {
						if (analogX > 0) {
							centerAimServe();
						}
					}
					else if (ballTargetTransform.position.x > oppositeBoxCenter.x + 0.25f){
						if (analogX < 0) {
							centerAimServe();	
						}
					}
				}
			} else if (courtSideIndex == 1) {
				if (serveBoxIndex == 0) {
					ballTargetTransform.position = new Vector3(Mathf.Clamp(ballTargetTransform.position.x, -distanceToCenterXline, distanceToCenterZlineLong), 0, 
					Mathf.Clamp(ballTargetTransform.position.z, -distanceToCenterZlineFar, -distanceToCenterZlineNear));
					
					// Stop aiming sequence if ballTarget passes serve boundaries
					if (ballTargetTransform.position.x > oppositeBoxCenter.x + 0.25f) {
						if (analogX > 0) {
							centerAimServe();
						}
					}
					else if (ballTargetTransform.position.x < oppositeBoxCenter.x - 0.25f){
						if (analogX < 0) {
							centerAimServe();
						}
					}
				}
				else if (serveBoxIndex == 1) {
					ballTargetTransform.position = new Vector3(Mathf.Clamp(ballTargetTransform.position.x, -distanceToCenterZlineLong, distanceToCenterXline), 0, 
					Mathf.Clamp(ballTargetTransform.position.z, -distanceToCenterZlineFar, -distanceToCenterZlineNear));
					
						// Stop aiming sequence if ballTarget passes serve boundaries
					if (ballTargetTransform.position.x > oppositeBoxCenter.x + 0.25f) {
						if (analogX > 0) {
							centerAimServe();	
						}
					}
					else if (ballTargetTransform.position.x < oppositeBoxCenter.x - 0.25f){
						if (analogX < 0) {
							centerAimServe();	
						}
					}
				}
			}
		}
	}
	
	/// <summary>
	/// Binds the player: finds the tagged player, wrists, animator and IK script, computes every
	/// animator hash, spawns both dummies hidden in the throwing hand, and reports to the asset
	/// control FSM. Handedness must be set before this call, since it picks the wrist the dummies
	/// are parented to.
	/// </summary>
	public virtual void registerPlayer () {
		// Animator call
		playerObject = GameObject.FindWithTag("Player");
		playerTransform = playerObject.transform;
		
		anim = (Animator)playerObject.GetComponent(typeof(Animator));
		
		playerRightWrist = GameObject.FindWithTag("rightWrist").transform;
		playerLeftWrist = GameObject.FindWithTag("leftWrist").transform;
		
		// Animator triggers (moved into registerPlayer to register animator)
		strokeIndexParameter = Animator.StringToHash("strokeIndex");
		// These strings must match the animator's transition and state names; if they do not, the
		// hash checks in Update never match and the stance and toss waits never end.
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
		
		// IKscript call
		IKscript = (AnimatorIKControl)playerObject.GetComponent(typeof(AnimatorIKControl));
		
		// serveSpeedFSM initialization to call serveSpeedFSM to display ball speed
		passServeSpeedScript = (passVariable)GameObject.FindWithTag("serveSpeed").GetComponent(typeof(passVariable));
		serveSpeedFSM = (PlayMakerFSM)GameObject.FindWithTag("serveSpeed").GetComponent(typeof(PlayMakerFSM));
		
		// Instance serve balls
		tennisBallDummy = (GameObject)Instantiate(Resources.Load("Tennis_Ball_Dummy"), playerTransform.position + new Vector3(-1.1f, 1, 0), Quaternion.Euler(0, 0, 0));
		tennisBallDummyTransform = tennisBallDummy.transform;
		
		tennisBallBiggerDummy = (GameObject)Instantiate(Resources.Load("Tennis_Ball_Bigger_Dummy"), playerTransform.position + new Vector3(-1.1f, 1, 0), Quaternion.Euler(0, 0, 0));
		tennisBallBiggerDummyTransform = tennisBallBiggerDummy.transform;
		
		// Place Tennis ball near hand anchor
		if (isRightHanded) {
			tennisBallDummyTransform.position = playerLeftWrist.position;
			tennisBallDummyTransform.parent = playerLeftWrist;
			tennisBallDummyTransform.localPosition = new Vector3(0.0262f, -0.0567f, 0.1403f);
			
			tennisBallBiggerDummyTransform.position = playerLeftWrist.position;
			tennisBallBiggerDummyTransform.parent = playerLeftWrist;
			tennisBallBiggerDummyTransform.localPosition = new Vector3(0.0262f, -0.0567f, 0.1403f);
		}
		else {
			tennisBallDummyTransform.position = playerRightWrist.position;
			tennisBallDummyTransform.parent = playerRightWrist;
			tennisBallDummyTransform.localPosition = new Vector3(-0.014f, -0.0455f, 0.098f);	
			
			tennisBallBiggerDummyTransform.position = playerRightWrist.position;
			tennisBallBiggerDummyTransform.parent = playerRightWrist;
			tennisBallBiggerDummyTransform.localPosition = new Vector3(-0.014f, -0.0455f, 0.098f);	
		}
		
		// Initially hide dummy ball
		tennisBallDummy.SetActive(false);
		tennisBallBiggerDummy.SetActive(false);
		
		// Call assetControl FSM
		assetControlFSM.Fsm.Event("serveControlRegisteredPlayer");
	}
	
	/// <summary>
	/// Finds the tagged AI, whose transform setServeStance passes to the IK look target, then
	/// reports to the asset control FSM.
	/// </summary>
	public virtual void registerAI () {
		aiObject = GameObject.FindWithTag("AI");
		aiTransform = aiObject.transform;
		
		assetControlFSM.Fsm.Event("playerServeRegisteredAI");
	}
	
	public virtual void hideDummyBalls () {
		tennisBallDummy.SetActive(false);
		tennisBallBiggerDummy.SetActive(false);
	}
	
	/// <summary>
	/// Cancels serve handling without a hit: the same flag and timer reset as the end of serveBall,
	/// plus destroying the meter, while tennisBall and the dummies' visibility are left as they
	/// are.
	/// </summary>
	public virtual void stopServe () {
		playedBounceSound = false;
		serveMode = false;
		tossed = false;
		resetStrokeParameter();
		IKscript.disableServeIK();
		allowServe = false;
		topspinServe = false;
		sliceServe = false;
		startToss = false;
		serveMeterInstanced = false;
		allowServeMeter = false;
		serveTimer = 0;
		startServeMeterTimer = 0;
		Destroy(serveMeterGO);
	}
	
	public virtual void debug () {
	}
	
	public virtual void Main () {}
	
}
