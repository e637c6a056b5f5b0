using UnityEngine;
using System.Collections;

[System.Serializable]
public class aiStrokeControl : MonoBehaviour
{
	public GameObject tennisBall;
	public int courtSideIndex;
	public int serveBoxIndex;
	public int serveIndex;
	public float impactDistance;
	public float reactionWaitTime;
	public bool aiReacting;
	public bool aiRegistered;
	public bool getDropshot;
	public bool useDropshotGet;
	public bool isAIturn;
	public bool isReturning;
	public bool isServing;
	public bool netPlay;
	public bool outOfPositionAI;
	public bool pointOn;

	// rig, targets and other scripts
	private GameObject aiObject;
	private Transform aiTransform;
	private Animator anim;
	private Transform tennisBallTransform;
	private Transform aiRunTargetTransform;
	private Transform aiHitTargetTransform;
	private aiLocomotionControl aiLocomotionScript;
	private matchControlScript matchController;
	private strokeControl playerStrokeController;
	private PlayMakerFSM audioFSM;
	private PlayMakerFSM assetControlFSM;
	private GameObject ballMarker;

	// animator parameters and stroke indexes (serves use 1, 801 and 802)
	private int strokeIndexParameter;
	private int casualIdleParameter;
	private int prepBlendParameter;
	private int forehandTopspin = 2;
	private int backhandTopspin = 3;
	private int forehandSlice = 4;
	private int backhandSlice = 5;
	private int wonReaction = 901;
	private int lostReaction = 902;

	// where and when the ball can be met
	private Vector3 meetPoint;
	private Vector3 landingPoint;
	private Vector3 netCordPoint;
	private bool hasNetCordPoint;
	private bool planned;
	private bool volleyPlan;
	private bool isForehand;
	private bool sideChosen;
	private bool selectSideCalc;
	private bool missed;
	private bool recovered;
	private bool covering;
	private float swingTimer;

	// the strategy's next ball
	private int difficultyIndex;
	private int shotCount;
	private float strategySide = 1;
	private Vector3 strategyTarget;
	private float strategySpeed;
	private bool strategySlice;

	// the side gap from AI to ball at contact, the reach and the stretch, the height the ball is met at, the
	// ball's bounce off the court
	private float strokeReach = 0.7f;
	private float aiReach = 1.5f;
	private float stretchReach = 2.2f;
	private float hitHeight = 1;
	private float courtBounce = 0.375f;

	public virtual void Awake()
	{
		aiRunTargetTransform = GameObject.FindWithTag("aiRunTarget").transform;
		aiHitTargetTransform = GameObject.FindWithTag("aiHitTarget").transform;
		aiLocomotionScript = (aiLocomotionControl)GameObject.FindWithTag("aiLocomotion").GetComponent(typeof(aiLocomotionControl));
		matchController = (matchControlScript)GameObject.FindWithTag("matchController").GetComponent(typeof(matchControlScript));
		playerStrokeController = (strokeControl)GameObject.FindWithTag("playerStrokes").GetComponent(typeof(strokeControl));
		audioFSM = (PlayMakerFSM)GameObject.FindWithTag("audioHits").GetComponent(typeof(PlayMakerFSM));
		assetControlFSM = (PlayMakerFSM)GameObject.FindWithTag("assetControl").GetComponent(typeof(PlayMakerFSM));
	}

	public virtual void Start()
	{
		difficultyIndex = PlayerPrefs.GetInt("difficultyIndex");
	}

	public virtual void Update()
	{
		if (!aiRegistered)
		{
			return;
		}

		// the swing is over
		if (swingTimer > 0)
		{
			swingTimer -= Time.deltaTime;
			if (swingTimer <= 0)
			{
				anim.SetInteger(strokeIndexParameter, 0);
			}
		}

		if (isAIturn && tennisBall != null)
		{
			// planned once as the ball comes, again once it has landed (its flight then is known)
			if (!planned || matchController.bounceCount > 0)
			{
				getMeetPoint();
				planned = true;
			}

			// the closest the AI has been to the ball
			Vector3 gap = tennisBallTransform.position - aiTransform.position;
			gap.y = 0;
			float distance = gap.magnitude;
			bool closing = distance < impactDistance;
			if (closing)
			{
				impactDistance = distance;
			}

			// the ball is played once it has landed, or on the volley when it would land in
			bool playable = tennisBallTransform.position.y < 2.6f && (matchController.bounceCount == 1 || (volleyPlan && matchController.bounceCount == 0));
			if (playable && !missed)
			{
				if (distance <= aiReach)
				{
					returnBall(false);
				}
				else if (!closing)
				{
					// the ball is going past: a stretch if it came near enough, else it is gone
					outOfPositionAI = true;
					if (impactDistance <= stretchReach)
					{
						returnBall(true);
					}
					else
					{
						missed = true;
					}
				}
			}
		}
		else if (pointOn)
		{
			// after its shot the AI goes back to cover the court, at the net if it is playing there
			if (!recovered)
			{
				float side = aiTransform.position.z < 0 ? -1 : 1;
				aiRunTargetTransform.position = new Vector3(0, aiTransform.position.y, side * (netPlay ? 4.5f : 12.3f));
				aiLocomotionScript.metTarget = false;
				recovered = true;
			}
		}
		else if (!covering)
		{
			// between points the AI stays where its serve or the state machine puts it
			aiRunTargetTransform.position = aiTransform.position;
		}
	}

	// Follows the ball as the physics moves it (gravity and the constant force over its mass; a bounce that keeps
	// its pace and, as ballBounce does, halves the spin) to where the AI meets it: past the bounce where it falls to
	// hitting height (or, deep, as it reaches 1.6 past the baseline), or, playing at the net and not returning a
	// serve, where it crosses the AI's depth before it lands.
	private void getMeetPoint()
	{
		Vector3 position = tennisBallTransform.position;
		Vector3 velocity = tennisBall.rigidbody.velocity;
		Vector3 force = tennisBall.constantForce.force;
		bool bounced = matchController.bounceCount > 0;
		volleyPlan = !bounced && !isReturning && netPlay && Mathf.Abs(aiTransform.position.z) < 7;
		landingPoint = new Vector3(0, 0, 100);
		float dt = Time.fixedDeltaTime;

		// after a net cord the ball is run for where the match controller said it lands
		if (hasNetCordPoint && !bounced)
		{
			volleyPlan = false;
			meetPoint = netCordPoint;
		}
		else
		{
			Vector3 volleyPoint = position;
			bool volleyFound = false;
			float time = 0;
			while (time < 4)
			{
				velocity += (Physics.gravity + force / tennisBall.rigidbody.mass) * dt;
				position += velocity * dt;
				time += dt;
				if (position.y < 0.035f && velocity.y < 0)
				{
					if (bounced)
					{
						break;
					}
					bounced = true;
					landingPoint = position;
					velocity.y = -courtBounce * velocity.y;
					force = new Vector3(0, 0.5f * force.y, 0.5f * force.z);
				}
				else if (bounced && ((velocity.y <= 0 && position.y <= hitHeight) || Mathf.Abs(position.z) >= 13.5f))
				{
					break;
				}
				else if (volleyPlan && !bounced && !volleyFound && (position.z - aiTransform.position.z) * velocity.z >= 0 && position.y < 2.2f)
				{
					volleyPoint = position;
					volleyFound = true;
				}
			}
			// only a ball that would land in is volleyed
			volleyPlan = volleyFound && landsIn();
			meetPoint = volleyPlan ? volleyPoint : position;
		}

		// the AI stands beside the ball, racquet side to it
		float facing = aiTransform.position.z < 0 ? 1 : -1;
		if (!sideChosen || selectSideCalc)
		{
			isForehand = (meetPoint.x - aiTransform.position.x) * facing >= 0;
			sideChosen = true;
		}
		float sideOffset = isForehand ? -strokeReach : strokeReach;
		aiRunTargetTransform.position = new Vector3(meetPoint.x + facing * sideOffset, aiTransform.position.y, meetPoint.z);
	}

	private bool landsIn()
	{
		return Mathf.Abs(landingPoint.x) <= 4.115f && Mathf.Abs(landingPoint.z) <= 11.885f;
	}

	private void returnBall(bool stretched)
	{
		nextStrategy();
		float facing = aiTransform.position.z < 0 ? 1 : -1;
		Vector3 target = strategyTarget;
		float speedGoal = strategySpeed;
		bool slice = strategySlice;
		// at a stretch: a slice sent back deep, where it will
		if (stretched)
		{
			slice = true;
			speedGoal = 15;
			target = new Vector3(Random.Range(-4.5f, 4.5f), 0, facing * Random.Range(7f, 13f));
		}
		aiHitTargetTransform.position = target;
		strokeControl.launchBall(tennisBall, aiHitTargetTransform, speedGoal, slice ? -1.875f : 8);

		if (slice)
		{
			anim.SetInteger(strokeIndexParameter, isForehand ? forehandSlice : backhandSlice);
		}
		else
		{
			anim.SetInteger(strokeIndexParameter, isForehand ? forehandTopspin : backhandTopspin);
		}
		swingTimer = 0.6f;
		anim.SetBool(prepBlendParameter, false);

		matchController.ballHitVolume = Mathf.Clamp(speedGoal / 45, 0.5f, 1);
		audioFSM.Fsm.Event("hitBall");

		isAIturn = false;
		isReturning = false;
		hasNetCordPoint = false;
		recovered = false;
		matchController.aiHitBall();
		playerStrokeController.getInitialBallPosition();
		playerStrokeController.isPlayerTurn = true;
		StartCoroutine(createBallMarker());
	}

	public virtual void registerAI()
	{
		aiObject = GameObject.FindWithTag("AI");
		aiTransform = aiObject.transform;
		anim = (Animator)aiObject.GetComponent(typeof(Animator));
		strokeIndexParameter = Animator.StringToHash("strokeIndex");
		casualIdleParameter = Animator.StringToHash("casualIdle");
		prepBlendParameter = Animator.StringToHash("prepBlend");
		aiRegistered = true;
		assetControlFSM.Fsm.Event("aiStrokesRegisteredAI");
	}

	public virtual void allowLocomotionControl()
	{
		aiLocomotionScript.stopUpdating = false;
		aiLocomotionScript.disableAnimatorUpdates = false;
		aiRunTargetTransform.position = aiTransform.position;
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

	public virtual IEnumerator beginPracticeRally()
	{
		// the AI feeds a ball from its hand to the player's side to start the rally
		yield return new WaitForSeconds(1);
		string ballName = "Tennis_Ball";
		if (matchController.ballSizeIndex == 1)
		{
			ballName = "Tennis_Ball_Bigger";
		}
		tennisBall = (GameObject)Instantiate(Resources.Load(ballName), aiTransform.position + new Vector3(0, 1, 0), Quaternion.Euler(0, 0, 0));
		matchController.tennisBall = tennisBall;
		matchController.assignBall();

		float facing = aiTransform.position.z < 0 ? 1 : -1;
		aiHitTargetTransform.position = new Vector3(Random.Range(-2f, 2f), 0, facing * 9);
		strokeControl.launchBall(tennisBall, aiHitTargetTransform, 14, 8);
		matchController.ballHitVolume = 0.5f;
		audioFSM.Fsm.Event("hitBall");

		isAIturn = false;
		recovered = false;
		matchController.aiHitBall();
		playerStrokeController.getInitialBallPosition();
		playerStrokeController.isPlayerTurn = true;
	}

	public virtual IEnumerator createBallMarker()
	{
		// one marker where the AI's ball will land, in place of the last one
		yield return null;
		if (ballMarker != null)
		{
			Destroy(ballMarker);
		}
		ballMarker = (GameObject)Instantiate(Resources.Load("ballMarker"), new Vector3(aiHitTargetTransform.position.x, 0.02f, aiHitTargetTransform.position.z), Quaternion.Euler(0, 0, 0));
	}

	public virtual IEnumerator destroyBallMarker()
	{
		yield return null;
		if (ballMarker != null)
		{
			Destroy(ballMarker);
		}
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
		aiLocomotionScript.idleAI();
	}

	public virtual void getInitialBallPosition()
	{
		// the ball is coming to the AI: worked out in Update
		planned = false;
		sideChosen = false;
		missed = false;
		covering = false;
		hasNetCordPoint = false;
		outOfPositionAI = false;
		impactDistance = 100;
		aiLocomotionScript.metTarget = false;
		anim.SetBool(prepBlendParameter, true);
	}

	public virtual void idleAI()
	{
		aiRunTargetTransform.position = aiTransform.position;
		aiLocomotionScript.idleAI();
	}

	public virtual void netCord(Vector3 landingPoint)
	{
		// the ball came off the tape: run for where it now lands
		netCordPoint = landingPoint;
		hasNetCordPoint = true;
		planned = false;
		aiLocomotionScript.metTarget = false;
	}

	public virtual void nextStrategy()
	{
		// serving: now and then the AI follows its serve to the net, and recovers after it
		if (isServing)
		{
			recovered = false;
			netPlay = Random.value < 0.1f + 0.05f * difficultyIndex;
			return;
		}

		// in the rally: corner to corner, deep, now and then short and wide, faster and with fewer errors at the
		// harder levels; a short ball brings the AI in to the net
		shotCount++;
		float facing = aiTransform.position.z < 0 ? 1 : -1;
		if (Mathf.Abs(meetPoint.z) < 7)
		{
			netPlay = true;
		}
		strategySide = -strategySide;
		strategyTarget = new Vector3(strategySide * Random.Range(1.5f, 3.5f), 0, facing * Random.Range(8f, 11f));
		strategySpeed = Random.Range(16f, 20f) + 3 * difficultyIndex;
		strategySlice = Random.value < 0.2f;
		if (shotCount > 2 && Random.value < 0.25f)
		{
			// the attack: short and wide, away from the player
			strategyTarget = new Vector3(strategySide * Random.Range(3.3f, 3.9f), 0, facing * Random.Range(5.5f, 7.5f));
			strategySpeed += 3;
		}
		if (Random.value < 0.2f - 0.06f * difficultyIndex)
		{
			// the error: long or wide
			if (Random.value < 0.5f)
			{
				strategyTarget.z = facing * Random.Range(12.3f, 13.5f);
			}
			else
			{
				strategyTarget.x = strategySide * Random.Range(4.5f, 5.5f);
			}
		}
	}

	public virtual void pointEndReaction()
	{
		// the AI stops where it is and reacts to how the point went
		aiReacting = true;
		aiLocomotionScript.needReactionIdle = true;
		if (matchController.aiWonPoint)
		{
			anim.SetInteger(strokeIndexParameter, wonReaction);
			reactionWaitTime = 2;
		}
		else if (matchController.playerWonPoint)
		{
			anim.SetInteger(strokeIndexParameter, lostReaction);
			reactionWaitTime = 1.5f;
		}
		else
		{
			reactionWaitTime = 1;
		}
	}

	public virtual void resetAI()
	{
		// the rally is over: no run, no stroke (impactDistance is kept for a challenge of the last ball)
		planned = false;
		missed = false;
		covering = false;
		hasNetCordPoint = false;
		aiRunTargetTransform.position = aiTransform.position;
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

	public virtual void resetStrategy()
	{
		// the plan starts over: the first rally ball goes to the +x corner
		shotCount = 0;
		strategySide = -1;
	}

	public virtual IEnumerator returnCoverage()
	{
		// once the serve stances are set, the AI takes the return position for the box served to, a step in
		// against a second serve
		covering = true;
		yield return null;
		Vector3 returnPosition;
		if (courtSideIndex == 0)
		{
			returnPosition = serveBoxIndex == 0 ? matchController.returnPositionDeuce1 : matchController.returnPositionAd1;
		}
		else
		{
			returnPosition = serveBoxIndex == 0 ? matchController.returnPositionDeuce0 : matchController.returnPositionAd0;
		}
		if (serveIndex == 1)
		{
			returnPosition.z -= Mathf.Sign(returnPosition.z);
		}
		aiRunTargetTransform.position = new Vector3(returnPosition.x, aiTransform.position.y, returnPosition.z);
		aiLocomotionScript.metTarget = false;
	}
}
