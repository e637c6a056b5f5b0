/*
 * Aims a tennis ball at a target by computing its launch velocity and setting its ConstantForce
 * for spin and drop shots. setTennisBall caches the ball's transform and calls hitBall, which runs
 * calcBallHitForces first, because that method fills the initBall velocity fields and writes the
 * spin forces. hitBall then assigns that velocity to the rigidbody and restarts a timer. Update
 * shows the ball's speed and the timer on two GUIText objects. ballBounce weakens the
 * ConstantForce after a bounce, and instanceBall only forwards an event to a PlayMaker FSM.
 */
using UnityEngine;

[System.Serializable]
public class physicsCalibrationScript : MonoBehaviour {
	public PlayMakerFSM createBallFSM;
	//variables for calculating ball trajectory
	public GameObject tennisBall;
	private Transform tennisBallTransform;
	public GameObject debugOnScreen;
	public GameObject debugOnScreen2;
	private Vector3 lastBouncePosition;
	private float countDownTimer;
	private bool startTimer;
		
	public float initialBallHeight;
	public float maxBallHeight;
	public float initalVerticalVelocity;
	public float ballTimeInAir;
	public float ballSpeedGoal = 20.1168f; //converted from mph to m/s
	public float zDistanceToTravel;
	public float xDistanceToTravel;
	public float yDistanceToTravel;
	public GameObject ballTarget;
	public float initBallXvelocity;
	public float initBallYvelocity;
	public float initBallZvelocity;
	public float ballTimeInAirGoal;
	public float topspin;
	public float sidespin;
	public bool isDropShot;

	// Use this for initialization
	void Start () {

	}
	
	// Update is called once per frame
	void Update () {

		if(tennisBall != null){
			// Multiplying by 2.23694 turns m/s into mph, so 10 m/s shows as 22.3694mph.
			float speedValueMPH = tennisBall.rigidbody.velocity.magnitude *2.23694f;
			debugOnScreen.guiText.text = speedValueMPH + "mph";
		}
		//for performance testing
		if(startTimer == true){
			// Counts up from the zero set in hitBall, so the text shows the time since the last
			// hit.
			countDownTimer += Time.deltaTime;
			debugOnScreen2.guiText.text = countDownTimer.ToString();
		}



		
	}

	//when tennis ball is set:
	void setTennisBall(){
		tennisBallTransform = tennisBall.transform;
		hitBall();
	}

	void ballBounce(Vector3 bounceLocation){
		
		lastBouncePosition = bounceLocation;
		//override applied forces
		float yBounceForce = ((ConstantForce)tennisBall.GetComponent(typeof(ConstantForce))).force.y;
		Vector3 bounceForce = ((ConstantForce)tennisBall.GetComponent(typeof(ConstantForce))).force;
		bounceForce.y = .5f * yBounceForce;
		((ConstantForce)tennisBall.GetComponent(typeof(ConstantForce))).force = bounceForce;

		bounceForce = ((ConstantForce)tennisBall.GetComponent(typeof(ConstantForce))).force;
		bounceForce.z = 0;
		((ConstantForce)tennisBall.GetComponent(typeof(ConstantForce))).force = bounceForce;
		bounceForce = ((ConstantForce)tennisBall.GetComponent(typeof(ConstantForce))).force;
		bounceForce.x = 0;
		((ConstantForce)tennisBall.GetComponent(typeof(ConstantForce))).force = bounceForce;

		
	}

	void hitBall(){
		
		calcBallHitForces();

		tennisBall.rigidbody.velocity = new Vector3(initBallXvelocity, initBallYvelocity, initBallZvelocity);
		startTimer = true;
		countDownTimer = 0;
	}

	void instanceBall(){
		createBallFSM.Fsm.Event("instanceBall");
		
	}

	void calcBallHitForces(){
		
		//calc spin
		float topSpinVariable = topspin * 15;
		// The vertical force is topspin*15*0.06, so topspin 2 gives -1.8.
		Vector3 spinForce = ((ConstantForce)tennisBall.GetComponent(typeof(ConstantForce))).force;
		spinForce.y = -topSpinVariable * .06f;
		((ConstantForce)tennisBall.GetComponent(typeof(ConstantForce))).force = spinForce;
		float sideSpinVariable = sidespin * 3;
		spinForce = ((ConstantForce)tennisBall.GetComponent(typeof(ConstantForce))).force;
		spinForce.x = sideSpinVariable * .06f;
		((ConstantForce)tennisBall.GetComponent(typeof(ConstantForce))).force = spinForce;

		float dropShotVariable = 0;
		if(isDropShot){
			//calc drop shot
			dropShotVariable = Mathf.Clamp(Mathf.Abs(tennisBall.transform.position.z * .75f), .5f, 8);
			if(tennisBall.transform.position.y < 1){
				dropShotVariable = Mathf.Clamp((tennisBall.transform.position.y * dropShotVariable), .5f, 8);
			}
			Vector3 dropShotForce = ((ConstantForce)tennisBall.GetComponent(typeof(ConstantForce))).force;
			dropShotForce.z = -dropShotVariable * .06f;
			((ConstantForce)tennisBall.GetComponent(typeof(ConstantForce))).force = dropShotForce;
			float dropShotZSpeed = Vector3.Distance(ballTarget.transform.position, tennisBall.transform.position);
			// Overwrites the public ballSpeedGoal, so later hits use it too. For a distance of 10
			// and an x offset of 4, the value is 0.66*(10-2)=5.28.
			ballSpeedGoal = Mathf.Clamp(.66f * (dropShotZSpeed - (Mathf.Abs(ballTarget.transform.position.x - tennisBall.transform.position.x) * .5f)), 3, 12);

		}
		zDistanceToTravel = ballTarget.transform.position.z - tennisBall.transform.position.z;
		xDistanceToTravel = ballTarget.transform.position.x - tennisBall.transform.position.x;
		// This is ball minus target, the reverse of x and z, so the y formula negates it.
		yDistanceToTravel = tennisBall.transform.position.y - ballTarget.transform.position.y;
		
		//time calculated from zDistanceToTravel
		ballTimeInAirGoal = Mathf.Abs(zDistanceToTravel / ballSpeedGoal);

		//d = vt + 1/2(at^2)
		//v = (d - 1/2(at^2))/(t)
		initBallXvelocity = -(-xDistanceToTravel - ((-sideSpinVariable * (ballTimeInAirGoal * ballTimeInAirGoal))/2))/(ballTimeInAirGoal);
		if(isDropShot){
			// Gives (z + dropShotVariable*t²/2)/t, so z 10, drop term 3 and t 2 give 8.
			initBallZvelocity = -(-zDistanceToTravel - ((dropShotVariable * (ballTimeInAirGoal * ballTimeInAirGoal))/2))/(ballTimeInAirGoal);
		}else{
			initBallZvelocity = zDistanceToTravel / ballTimeInAirGoal;
		}
		// Gives (-y + (9.81+topSpinVariable)*t²/2)/t, so with equal heights, no topspin and t 1
		// the result is 4.905 upward.
		initBallYvelocity = (-yDistanceToTravel - ((-9.81f - topSpinVariable) * (ballTimeInAirGoal * ballTimeInAirGoal))/2)/(ballTimeInAirGoal);

	}
}
