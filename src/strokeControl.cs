using UnityEngine;
using System.Collections;

[System.Serializable]
public class strokeControl : MonoBehaviour
{
	public GameObject tennisBall;
	public float analogX;
	public float analogY;
	public float reactionWaitTime;
	public bool getDropshot;
	public bool useDropshotGet;
	public bool isPlayerTurn;
	public bool isReturning;
	public bool needPassingShot;
	public bool outOfPosition;
	public bool pointOn;
	public bool sliceButtonPressed;
	public bool topspinButtonPressed;

	// rig, targets and other scripts
	private GameObject playerObject;
	private Transform playerTransform;
	private Animator anim;
	private Transform tennisBallTransform;
	private Transform runTargetTransform;
	private Transform ballTargetTransform;
	private locomotionControlTwo locomotionScript;
	private matchControlScript matchController;
	private aiStrokeControl aiStrokeController;
	private PlayMakerFSM audioFSM;
	private PlayMakerFSM assetControlFSM;

	// animator parameters and stroke indexes (serves use 1, 801 and 802)
	private int strokeIndexParameter;
	private int casualIdleParameter;
	private int prepBlendParameter;
	private int trophyParameter;
	private int forehandTopspin = 2;
	private int backhandTopspin = 3;
	private int forehandSlice = 4;
	private int backhandSlice = 5;
	private int wonReaction = 901;
	private int lostReaction = 902;

	// where and when the ball can be met
	private Vector3 meetPoint;
	private float timeToMeet;
	private Vector3 netCordPoint;
	private bool hasNetCordPoint;
	private bool planned;
	private bool isForehand;
	private bool sideChosen;
	private bool selectSideCalc;

	// the stroke
	private bool shotChosen;
	private bool sliceShot;
	private bool swinging;
	private float swingTimer;

	// the rig's full running pace, the side gap from player to ball at contact, the swing's lead on the
	// ball and its length with the follow-through, the height the ball is met at, the ball's bounce off the court
	private float runSpeed = 5.5f;
	private float strokeReach = 0.7f;
	private float swingLeadTime = 0.3f;
	private float swingTime = 0.7f;
	private float hitHeight = 1;
	private float courtBounce = 0.375f;

	public virtual void Awake()
	{
		runTargetTransform = GameObject.FindWithTag("runTarget").transform;
		ballTargetTransform = GameObject.FindWithTag("playerHitTarget").transform;
		locomotionScript = (locomotionControlTwo)GameObject.FindWithTag("playerLocomotion").GetComponent(typeof(locomotionControlTwo));
		matchController = (matchControlScript)GameObject.FindWithTag("matchController").GetComponent(typeof(matchControlScript));
		aiStrokeController = (aiStrokeControl)GameObject.FindWithTag("aiStrokes").GetComponent(typeof(aiStrokeControl));
		audioFSM = (PlayMakerFSM)GameObject.FindWithTag("audioHits").GetComponent(typeof(PlayMakerFSM));
		assetControlFSM = (PlayMakerFSM)GameObject.FindWithTag("assetControl").GetComponent(typeof(PlayMakerFSM));
	}

	public virtual void Update()
	{
		// the swing and its follow-through are over
		if (swinging)
		{
			swingTimer += Time.deltaTime;
			if (swingTimer > swingTime)
			{
				endStroke();
			}
		}

		// the ball is coming to the player: run to where it can be met, swing when it gets there
		if (pointOn && isPlayerTurn && tennisBall != null)
		{
			if (topspinButtonPressed || sliceButtonPressed)
			{
				shotChosen = true;
				sliceShot = sliceButtonPressed;
			}

			// planned once as the ball comes, again once it has landed (its flight then is known)
			if (!swinging && (!planned || matchController.bounceCount > 0))
			{
				getMeetPoint();
				placeRunTarget();
				planned = true;
				locomotionScript.calcedYet = true;
			}
			else
			{
				timeToMeet -= Time.deltaTime;
			}

			if (shotChosen && !swinging && timeToMeet <= swingLeadTime)
			{
				startSwing();
			}
		}
	}

	// Follows the ball as the physics moves it (gravity and the constant force over its mass; a bounce that keeps
	// its pace and, as ballBounce does, halves the spin) to where the player meets it: past the bounce where it
	// falls to hitting height (or, deep, as it reaches 1.6 past the baseline), or, near the net and not returning
	// a serve, where it crosses the player's depth before it lands.
	private void getMeetPoint()
	{
		Vector3 position = tennisBallTransform.position;
		Vector3 velocity = tennisBall.rigidbody.velocity;
		Vector3 force = tennisBall.constantForce.force;
		bool bounced = matchController.bounceCount > 0;
		bool volley = !bounced && !isReturning && Mathf.Abs(playerTransform.position.z) < 6.4f;
		float dt = Time.fixedDeltaTime;

		// after a net cord the ball is run for where the match controller said it lands
		if (hasNetCordPoint && !bounced)
		{
			meetPoint = netCordPoint;
			timeToMeet = Mathf.Abs((netCordPoint.z - position.z) / velocity.z);
			return;
		}

		timeToMeet = 0;
		while (timeToMeet < 4)
		{
			velocity += (Physics.gravity + force / tennisBall.rigidbody.mass) * dt;
			position += velocity * dt;
			timeToMeet += dt;
			if (position.y < 0.035f && velocity.y < 0)
			{
				if (bounced)
				{
					break;
				}
				bounced = true;
				volley = false;
				velocity.y = -courtBounce * velocity.y;
				force = new Vector3(0, 0.5f * force.y, 0.5f * force.z);
			}
			else if (bounced && ((velocity.y <= 0 && position.y <= hitHeight) || Mathf.Abs(position.z) >= 13.5f))
			{
				break;
			}
			else if (volley && (position.z - playerTransform.position.z) * velocity.z >= 0 && position.y < 2.2f)
			{
				break;
			}
		}
		meetPoint = position;
	}

	// The player stands beside the ball, racquet side to it, and is out of position if he can't get there in time.
	private void placeRunTarget()
	{
		float facing = playerTransform.position.z < 0 ? 1 : -1;
		if (!sideChosen || selectSideCalc)
		{
			isForehand = (meetPoint.x - playerTransform.position.x) * facing >= 0;
			sideChosen = true;
		}
		float sideOffset = isForehand ? -strokeReach : strokeReach;
		runTargetTransform.position = new Vector3(meetPoint.x + facing * sideOffset, playerTransform.position.y, meetPoint.z);

		Vector3 run = runTargetTransform.position - playerTransform.position;
		run.y = 0;
		if (run.magnitude > runSpeed * timeToMeet + 0.5f)
		{
			outOfPosition = true;
		}
	}

	private void startSwing()
	{
		swinging = true;
		shotChosen = false;
		swingTimer = 0;
		locomotionScript.stopUpdating = true;
		locomotionScript.preventJerkyTransitions = true;
		if (sliceShot)
		{
			anim.SetInteger(strokeIndexParameter, isForehand ? forehandSlice : backhandSlice);
		}
		else
		{
			anim.SetInteger(strokeIndexParameter, isForehand ? forehandTopspin : backhandTopspin);
		}
	}

	private void endStroke()
	{
		swinging = false;
		anim.SetInteger(strokeIndexParameter, 0);
		locomotionScript.stopUpdating = false;
		locomotionScript.preventJerkyTransitions = false;
		// once the ball is away the stick has the player again
		if (!isPlayerTurn)
		{
			locomotionScript.strokeOverride = false;
		}
	}

	public virtual void hitBall()
	{
		// only the ball coming to the player
		if (!isPlayerTurn || tennisBall == null)
		{
			return;
		}

		// the stick aims: sideways across the court, forward for depth (as seen from the player's end)
		float facing = playerTransform.position.z < 0 ? 1 : -1;
		float targetX = facing * Mathf.Clamp(analogX, -1, 1) * 3.6f;
		float targetZ = facing * (9 + Mathf.Clamp(analogY, -1, 1) * 2.5f);
		if (needPassingShot)
		{
			// down the line, away from the AI at the net
			targetX = GameObject.FindWithTag("AI").transform.position.x > 0 ? -3.5f : 3.5f;
			targetZ = facing * 10;
		}
		float speedGoal = 22;
		float topspinForce = 8;
		if (sliceShot)
		{
			speedGoal = 17;
			topspinForce = -1.875f;
		}
		// a ball reached at a stretch goes where it will
		if (outOfPosition)
		{
			targetX += Random.Range(-2.5f, 2.5f);
			targetZ += facing * Random.Range(-1f, 3.5f);
			speedGoal = 15;
		}
		ballTargetTransform.position = new Vector3(targetX, 0, targetZ);
		launchBall(tennisBall, ballTargetTransform, speedGoal, topspinForce);

		matchController.ballHitVolume = Mathf.Clamp(speedGoal / 45, 0.5f, 1);
		audioFSM.Fsm.Event("hitBall");

		anim.SetBool(prepBlendParameter, false);
		isPlayerTurn = false;
		isReturning = false;
		hasNetCordPoint = false;
		matchController.playerHitBall();
		aiStrokeController.isAIturn = true;
		aiStrokeController.getInitialBallPosition();
	}

	// The serve's launch solve, for the player's and the AI's strokes: the time in the air from the z distance at
	// the speed goal, then the x and y speeds that land the ball on the target with the topspin force (over the
	// ball's mass, 0.06) acting on it.
	public static void launchBall(GameObject tennisBall, Transform ballTargetTransform, float speedGoal, float topspinForce)
	{
		Transform tennisBallTransform = tennisBall.transform;
		ConstantForce ballConstantForce = tennisBall.constantForce;
		Vector3 ballForce = ballConstantForce.force;
		ballForce.x = 0;
		ballForce.y = -topspinForce * 0.06f;
		ballConstantForce.force = ballForce;

		float zDistanceToTravel = ballTargetTransform.position.z - tennisBallTransform.position.z;
		float xDistanceToTravel = ballTargetTransform.position.x - tennisBallTransform.position.x;
		float yDistanceToTravel = tennisBallTransform.position.y - ballTargetTransform.position.y;
		float ballTimeInAirGoal = Mathf.Abs(zDistanceToTravel / speedGoal);
		float initBallYvelocity = (-yDistanceToTravel - -(9.81f + topspinForce) * Mathf.Pow(ballTimeInAirGoal, 2) / 2) / ballTimeInAirGoal;

		// a ball that would not clear the net tape (0.914 high) goes slower, with more air under it
		float timeToNet = Mathf.Abs(tennisBallTransform.position.z / zDistanceToTravel) * ballTimeInAirGoal;
		while (tennisBallTransform.position.y + initBallYvelocity * timeToNet - (9.81f + topspinForce) * timeToNet * timeToNet / 2 < 1.2f && speedGoal > 10)
		{
			speedGoal -= 1;
			ballTimeInAirGoal = Mathf.Abs(zDistanceToTravel / speedGoal);
			timeToNet = Mathf.Abs(tennisBallTransform.position.z / zDistanceToTravel) * ballTimeInAirGoal;
			initBallYvelocity = (-yDistanceToTravel - -(9.81f + topspinForce) * Mathf.Pow(ballTimeInAirGoal, 2) / 2) / ballTimeInAirGoal;
		}

		float initBallXvelocity = xDistanceToTravel / ballTimeInAirGoal;
		float initBallZvelocity = zDistanceToTravel / ballTimeInAirGoal;
		tennisBall.rigidbody.velocity = new Vector3(initBallXvelocity, initBallYvelocity, initBallZvelocity);
	}

	public virtual void registerPlayer()
	{
		playerObject = GameObject.FindWithTag("Player");
		playerTransform = playerObject.transform;
		anim = (Animator)playerObject.GetComponent(typeof(Animator));
		strokeIndexParameter = Animator.StringToHash("strokeIndex");
		casualIdleParameter = Animator.StringToHash("casualIdle");
		prepBlendParameter = Animator.StringToHash("prepBlend");
		trophyParameter = Animator.StringToHash("trophy");
		assetControlFSM.Fsm.Event("strokesRegisteredPlayer");
	}

	public virtual void allowLocomotionControl()
	{
		// the stick has the player
		swinging = false;
		locomotionScript.strokeOverride = false;
		locomotionScript.stopUpdating = false;
		locomotionScript.preventJerkyTransitions = false;
		locomotionScript.disableAnimatorUpdates = false;
		anim.SetInteger(strokeIndexParameter, 0);
	}

	public virtual void allowSelectSideCalc()
	{
		// forehand or backhand is worked out again each time the run is, not once per ball
		selectSideCalc = true;
	}

	public virtual void assignBall()
	{
		tennisBallTransform = tennisBall.transform;
	}

	public virtual void disableCasualIdle()
	{
		anim.SetBool(casualIdleParameter, false);
	}

	public virtual void disablePrepBlend()
	{
		anim.SetBool(prepBlendParameter, false);
	}

	public virtual void forceCasualIdle()
	{
		anim.SetBool(casualIdleParameter, true);
	}

	public virtual IEnumerator forceNormalIdle()
	{
		// out of any stroke or casual pose, then the stop state, a frame later
		anim.SetBool(casualIdleParameter, false);
		anim.SetInteger(strokeIndexParameter, 0);
		yield return null;
		locomotionScript.idlePlayer();
	}

	public virtual void getInitialBallPosition()
	{
		// the ball is coming to the player: the run is the stroke's, worked out in Update
		planned = false;
		sideChosen = false;
		shotChosen = false;
		hasNetCordPoint = false;
		outOfPosition = false;
		locomotionScript.strokeOverride = true;
		locomotionScript.metTarget = false;
		locomotionScript.stopUpdating = false;
		locomotionScript.calcedYet = false;
		anim.SetBool(prepBlendParameter, true);
	}

	public virtual void idlePlayer()
	{
		runTargetTransform.position = playerTransform.position;
		locomotionScript.idlePlayer();
	}

	public virtual void netCord(Vector3 landingPoint)
	{
		// the ball came off the tape: run for where it now lands
		netCordPoint = landingPoint;
		hasNetCordPoint = true;
		planned = false;
		locomotionScript.metTarget = false;
	}

	public virtual void onscreenFeedback(int feedbackIndex, bool show)
	{
		if (show)
		{
			assetControlFSM.Fsm.Event("showFeedback" + feedbackIndex);
		}
		else
		{
			assetControlFSM.Fsm.Event("hideFeedback" + feedbackIndex);
		}
	}

	public virtual void pointEndReaction()
	{
		// the player stops where he is and reacts to how the point went
		locomotionScript.needReactionIdle = true;
		locomotionScript.strokeOverride = false;
		swinging = false;
		if (matchController.playerWonPoint)
		{
			anim.SetInteger(strokeIndexParameter, wonReaction);
			reactionWaitTime = 2;
		}
		else if (matchController.aiWonPoint)
		{
			anim.SetInteger(strokeIndexParameter, lostReaction);
			reactionWaitTime = 1.5f;
		}
		else
		{
			reactionWaitTime = 1;
		}
	}

	public virtual void renderPlayer()
	{
		showRenderers(playerTransform);
	}

	private void showRenderers(Transform part)
	{
		Renderer partRenderer = part.gameObject.renderer;
		if (partRenderer != null)
		{
			partRenderer.enabled = true;
		}
		foreach (Transform child in part)
		{
			showRenderers(child);
		}
	}

	public virtual IEnumerator resetAnimator()
	{
		// back to the default state: parameters at rest, the animator off for a frame
		anim.SetInteger(strokeIndexParameter, 0);
		anim.SetBool(prepBlendParameter, false);
		anim.enabled = false;
		yield return null;
		anim.enabled = true;
	}

	public virtual void resetPlayer()
	{
		// the rally is over: no run, no stroke
		planned = false;
		shotChosen = false;
		hasNetCordPoint = false;
		locomotionScript.strokeOverride = false;
		locomotionScript.stopUpdating = false;
		runTargetTransform.position = playerTransform.position;
		anim.SetBool(prepBlendParameter, false);
	}

	public virtual IEnumerator resetStroke()
	{
		// a plant or turn has ended: the run is worked out again from where the ball is
		yield return null;
		if (isPlayerTurn && !swinging)
		{
			planned = false;
		}
	}

	public virtual void trainingFailedReaction()
	{
		locomotionScript.needReactionIdle = true;
		anim.SetInteger(strokeIndexParameter, lostReaction);
		reactionWaitTime = 1.5f;
	}

	public virtual void trainingPassedReaction()
	{
		locomotionScript.needReactionIdle = true;
		anim.SetInteger(strokeIndexParameter, wonReaction);
		reactionWaitTime = 2;
	}

	public virtual void trophyInHand()
	{
		locomotionScript.disableAnimatorUpdates = true;
		anim.SetBool(trophyParameter, true);
	}
}
