using UnityEngine;

//ball machine for training - its state machine calls shootBall every ballTiming seconds ("startBallMachine") or once ("singleShot")
//each ball is launched like a serve: a velocity solved toward the aim point with the spin as a constant force
[System.Serializable]
public class ballMachineScript : MonoBehaviour
{
	public float ballTiming;
	public float ballSidelineAimMin;
	public float ballSidelineAimMax;
	public float ballDepthAimMin;
	public float ballDepthAimMax;
	public int ballSpeedIndex;
	public int ballShotIndex;
	public int aggressiveIndex;
	public int courtHalfIndex;
	public bool alternateSides;
	public bool randomShots;
	public bool forceForehand;
	public bool forceBackhand;
	public bool forceAggressive;

	private GameObject tennisBall;
	private Transform playerTransform;
	private Vector3 ballTarget;
	private matchControlScript matchController;
	private strokeControl playerStrokeScript;

	public virtual void Awake()
	{
		matchController = (matchControlScript)GameObject.FindWithTag("matchController").GetComponent(typeof(matchControlScript));
		playerStrokeScript = (strokeControl)GameObject.FindWithTag("playerStrokes").GetComponent(typeof(strokeControl));
	}

	//the machine aims at the player's end of the court and mirrors the sides for it
	public virtual void getPlayerTransform()
	{
		playerTransform = GameObject.FindWithTag("Player").transform;
	}

	public virtual void shootBall()
	{
		//which half of the player's court: 0 forehand side, 1 backhand side
		if(forceForehand)
		{
			courtHalfIndex = 0;
		}
		else if(forceBackhand)
		{
			courtHalfIndex = 1;
		}
		else if(forceAggressive)
		{
			courtHalfIndex = aggressiveIndex;
		}
		else if(randomShots)
		{
			courtHalfIndex = Random.Range(0, 2);
		}

		//aim point: sideline distance from the centre line and depth from the net, within the set ranges
		float playerEnd = -1;
		if(playerTransform.position.z > 0) playerEnd = 1;
		float sidelineAim = Random.Range(ballSidelineAimMin, ballSidelineAimMax);
		float depthAim = Random.Range(ballDepthAimMin, ballDepthAimMax);
		if(courtHalfIndex == 1) sidelineAim = -sidelineAim;
		ballTarget = new Vector3(-playerEnd * sidelineAim, 0, playerEnd * depthAim);

		//remove the last ball and feed a new one from the machine
		if(tennisBall != null) Destroy(tennisBall);
		if(matchController.ballSizeIndex == 0)
		{
			tennisBall = (GameObject)Instantiate(Resources.Load("Tennis_Ball"), transform.position, Quaternion.Euler(0, 0, 0));
		}
		else
		{
			tennisBall = (GameObject)Instantiate(Resources.Load("Tennis_Ball_Bigger"), transform.position, Quaternion.Euler(0, 0, 0));
		}
		Transform tennisBallTransform = tennisBall.transform;

		//speed along the court by speed index; shot 0 a topspin drive, 1 a lob, 2 a drop shot with backspin
		float ballSpeedGoal = 22;
		if(ballSpeedIndex == 0) ballSpeedGoal = 14;
		else if(ballSpeedIndex == 1) ballSpeedGoal = 18;

		float zDistanceToTravel = ballTarget.z - tennisBallTransform.position.z;
		float xDistanceToTravel = ballTarget.x - tennisBallTransform.position.x;
		float yDistanceToTravel = tennisBallTransform.position.y - ballTarget.y;
		float spinAmp = 0;
		float ballTimeInAirGoal = Mathf.Abs(zDistanceToTravel/ballSpeedGoal);
		if(ballShotIndex == 0)
		{
			spinAmp = 4;
		}
		else if(ballShotIndex == 1)
		{
			ballTimeInAirGoal = 2.4f;
		}
		else if(ballShotIndex == 2)
		{
			spinAmp = -1.875f;
			ballTimeInAirGoal = 1.5f;
		}

		//spin as a constant force (ball mass 0.06), taken into the vertical solve
		tennisBall.GetComponent<ConstantForce>().force = new Vector3(0, -spinAmp * 0.06f, 0);

		float initBallXvelocity = xDistanceToTravel/ballTimeInAirGoal;
		float initBallZvelocity = zDistanceToTravel/ballTimeInAirGoal;
		float initBallYvelocity = (-yDistanceToTravel + (9.81f + spinAmp) * (ballTimeInAirGoal * ballTimeInAirGoal)/2)/ballTimeInAirGoal;
		tennisBall.rigidbody.velocity = new Vector3(initBallXvelocity, initBallYvelocity, initBallZvelocity);

		//alternate sides for the next ball
		if(alternateSides) courtHalfIndex = 1 - courtHalfIndex;

		//register the ball and give the player the turn
		matchController.tennisBall = tennisBall;
		matchController.assignBall();
		matchController.resetting = false;
		matchController.bounceCount = 0;
		matchController.isAIturn = false;
		matchController.isPlayerTurn = true;
		matchController.ballMachineCount++;
		playerStrokeScript.isPlayerTurn = true;
		playerStrokeScript.getInitialBallPosition();
	}
}
