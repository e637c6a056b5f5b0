// The rally: the match scene with what its animation controllers did for the rally (root motion from speed and
// direction, the serve's states, transitions and curves, the swing bringing the racquet to the ball), the AI
// serve's state machine, and a player at the controls. The job plays a point from the serve and prints each shot.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

// The animation controller of a rig, as far as the rally needs it.
public class RigAnimation : MonoBehaviour
{
	public float pace = 6;        // metres a second at full speed
	public float side = 1;        // world x of a positive direction: +1 for the player, -1 for the AI (as their scripts signed it)
	public Transform racquet;     // the player's: brought to the ball in a swing
	public float reach = 1.7f;    // from the shoulder
	Animator anim;
	Vector3 racquetRest;
	string state = "idle";
	float stateTime;

	void Start()
	{
		anim = GetComponent<Animator>();
		if (racquet != null) racquetRest = racquet.localPosition;
		if (state == "idle") anim.Enter("Base Layer.idle");
	}

	void Transition(string name) { anim.currentTransition = new AnimatorTransitionInfo { nameHash = Animator.StringToHash(name) }; anim.inTransition = true; }

	void To(string next, string enter = null) { state = next; stateTime = 0; if (enter != null) anim.Enter(enter); }

	void LateUpdate()
	{
		int stroke = anim.GetInteger("strokeIndex");
		stateTime += Time.deltaTime;

		// The serve: stance, toss, toss hold, the kick serve with its curve.
		if (stroke == 1 && state != "stance") { Transition("AnyState -> Serves.serveIdle"); To("stance"); }
		else if (state == "stance" && stroke != 1) To("serveIdle", "Serves.serveIdle");
		else if (state == "serveIdle" && stroke == 801) { Transition("Serves.serveIdle -> Serves.ballToss"); To("toss"); }
		else if (state == "toss" && stateTime > 0.6f) { Transition("Serves.ballToss -> Serves.ballTossHold"); To("tossHold"); }
		else if (state == "tossHold" && stroke == 0) To("hold", "Serves.ballTossHold");
		else if (stroke == 802 && state != "kickTransition") { Transition("AnyState -> Serves.kickServe"); To("kickTransition"); }
		else if (state == "kickTransition" && stroke != 802) To("kick", "Serves.kickServe");
		else if (state == "kick" && stateTime > 0.6f) To("idle", "Base Layer.idle");
		if (state == "kick") anim.SetFloat("serveCurve", stateTime / 0.4f);

		// Root motion: speed forward (negative back), direction the share of the pace that goes sideways.
		if (state == "idle" && anim.enabled && !anim.GetBool("stop") && stroke < 900)
		{
			float speed = anim.GetFloat("speed"), direction = anim.GetFloat("direction");
			float angle = Mathf.Abs(direction) * (float)Math.PI / 2;
			Vector3 move = transform.forward * (speed * Mathf.Cos(angle)) + new Vector3(side * Mathf.Sign(direction) * Mathf.Abs(speed) * Mathf.Sin(angle), 0, 0);
			transform.position += move * pace * Time.deltaTime;
		}

		// The swing (strokes 2 to 5) brings the racquet to the ball when it is within reach.
		if (racquet != null)
		{
			GameObject ball = GameObject.FindWithTag("tennisBall");
			if (stroke >= 2 && stroke <= 5 && ball != null && Vector3.Distance(ball.transform.position, transform.position + new Vector3(0, 1.3f, 0)) <= reach)
				racquet.position = ball.transform.position;
			else
				racquet.localPosition = racquetRest;
		}
	}
}

// A shot as the job prints it: who hit it, from where, toward which target, where it came down (court or net).
public class Shot
{
	public string who, cameDownOn;
	public bool outOfPosition;
	public Vector3 from, target, cameDown;
	public override string ToString() { return who + (outOfPosition ? " (out of position)" : "") + " from " + Scene.F(from) + " to " + Scene.F(target) + ", came down: " + (cameDownOn == null ? "-" : cameDownOn + " " + Scene.F(cameDown)); }
}

// The ball's contacts, for the job's record.
public class BounceLog : MonoBehaviour
{
	public static List<(string what, Vector3 at)> contacts = new List<(string, Vector3)>();

	public void OnCollisionEnter(Collision c)
	{
		contacts.Add((c.collider.gameObject.name == "ground" ? "court" : c.collider.gameObject.name, transform.position));
	}
}

// A player at the controls: presses topspin to toss and again to serve; in the rally holds the stick toward the
// ball and presses topspin as it comes, and between shots steers back to the middle of the baseline.
public class RallyPlayer : MonoBehaviour
{
	public Match m;
	VCAnalogJoystickPlaymakerUpdater stick;
	float pressTimer;
	bool pressedThisTurn;

	void Start() { stick = m.loco.joystickControl.GetComponent<VCAnalogJoystickPlaymakerUpdater>(); }

	void Update()
	{
		strokeControl strokes = m.strokes;
		strokes.topspinButtonPressed = false;
		Transform player = m.player.transform;
		GameObject ball = GameObject.FindWithTag("tennisBall");
		pressTimer += Time.deltaTime;
		if (!m.mc.pointOn)
		{
			stick.axis = new Vector2(0, 0);
			pressedThisTurn = false;
			if (m.mc.whoServesIndex == 0 && pressTimer > 0.25f)
			{
				strokes.topspinButtonPressed = true;
				pressTimer = 0;
			}
		}
		else if (strokes.isPlayerTurn && ball != null)
		{
			stick.axis = Flat(ball.transform.position - player.position);
			if (!pressedThisTurn) { strokes.topspinButtonPressed = true; pressedThisTurn = true; }
		}
		else
		{
			pressedThisTurn = false;
			Vector3 home = new Vector3(0, 0, -12) - player.position;
			stick.axis = home.magnitude > 1 ? Flat(home) * 0.7f : new Vector2(0, 0);
		}
	}

	// The stick pushed along a direction on the court, seen from the player's end.
	static Vector2 Flat(Vector3 d) { Vector3 n = new Vector3(d.x, d.z, 0).normalized; return new Vector2(n.x, n.y); }
}

public static class RallyScene
{
	// Who the last point went to, as the match controller had it when the point ended.
	public static string pointTo;

	// The match scene, started, with the rally's animation stand-ins, the AI serve's state machine and the player
	// at the controls (or not: a test may play the player itself).
	public static Match Build(int seed, string[] prefs, bool player = true)
	{
		Match m = MatchScene.Start(prefs);
		UnityEngine.Random.InitState(seed);
		foreach (string name in new[] { "Tennis_Ball", "Tennis_Ball_Bigger" })
		{
			((GameObject)Resources.prefabs[name]).AddComponent<BounceLog>();
		}
		BounceLog.contacts.Clear();
		RigAnimation playerAnimation = m.player.AddComponent<RigAnimation>();
		playerAnimation.racquet = GameObject.FindWithTag("playerRacquet").transform;
		m.ai.AddComponent<RigAnimation>().side = -1;
		// The AI serve's state machine: serve mode, and a second later the toss.
		m.aiServeFSM.Fsm.On("startServe", () => m.aiServe.StartCoroutine(Toss(m.aiServe)));
		if (player) Scene.Make("rallyPlayer").AddComponent<RallyPlayer>().m = m;
		return m;
	}

	static IEnumerator Toss(aiServeControl aiServe)
	{
		aiServe.serveMode = true;
		yield return new WaitForSeconds(1);
		aiServe.startToss = true;
		aiServe.allowServe = true;
	}

	// Plays the point from the serve to the call and the next point's set-up; returns its shots.
	public static List<Shot> Point(Match m)
	{
		var shots = new List<Shot>();
		matchControlScript mc = m.mc;
		int hits = mc.numHits, logged = 0;
		Shot pending = null;
		Engine.RunUntil(() => mc.pointOn, 10);
		pointTo = null;
		for (float t = 0; t < 120 && (mc.pointOn || mc.resetting); t += Engine.frameStep)
		{
			if (pending != null && BounceLog.contacts.Count > logged)
			{
				(pending.cameDownOn, pending.cameDown) = BounceLog.contacts[logged];
				pending = null;
			}
			if (mc.numHits != hits)
			{
				hits = mc.numHits;
				bool byPlayer = mc.isAIturn;
				pending = new Shot { who = byPlayer ? "player" : "AI", outOfPosition = byPlayer ? m.strokes.outOfPosition : m.aiStrokes.outOfPositionAI,
					from = (byPlayer ? m.player : m.ai).transform.position, target = GameObject.FindWithTag(byPlayer ? "playerHitTarget" : "aiHitTarget").transform.position };
				shots.Add(pending);
				logged = BounceLog.contacts.Count;
			}
			if (!mc.pointOn && pointTo == null) pointTo = mc.playerWonPoint ? "player" : mc.aiWonPoint ? "AI" : "nobody";
			Engine.Step();
		}
		return shots;
	}

	[Job("rally", "[seed=N] [key=value ...]  play a point: the serve, the rally until a miss or an out ball, the call and the score")]
	public static void Run(string[] args)
	{
		Match m = Build(int.Parse(Scene.Arg(args, "seed", "1")), args.Where(a => !a.StartsWith("seed=")).ToArray());
		int events = HutongGames.PlayMaker.Fsm.all.Count;
		List<Shot> shots = Point(m);
		for (int i = 0; i < shots.Count; i++) Console.WriteLine("shot " + (i + 1) + ": " + shots[i]);
		matchControlScript mc = m.mc;
		Console.WriteLine("calls: " + string.Join(" ", HutongGames.PlayMaker.Fsm.all.Skip(events).Where(e => e.StartsWith("audioHits:") || e.StartsWith("chairUmp:")).Select(e => e.Substring(e.IndexOf(':') + 1)).Where(e => e != "hitBall" && e != "audioReset")));
		Console.WriteLine("point to: " + pointTo + ", the AI's closest to the last ball: " + m.aiStrokes.impactDistance.ToString("F2"));
		Console.WriteLine("winners player/AI " + m.Get<int>(mc, "winnerPlayer") + "/" + m.Get<int>(mc, "winnerAI") + ", unforced errors player/AI " + m.Get<int>(mc, "unforcedErrorPlayer") + "/" + m.Get<int>(mc, "unforcedErrorAI"));
		Console.WriteLine("score: '" + mc.pointsString.Replace("\n", " ") + "' player " + mc.pointsStringPlayer + " AI " + mc.pointsStringAI + ", games " + mc.gamesPlayer + "-" + mc.gamesAI);
	}
}
