// The rally: the match scene with the point's serve parts and what the rigs' animation controllers did for the
// rally (root motion from speed and direction, the swing bringing the racquet to the ball), and a player at the
// controls. The job plays a point from the serve and prints each shot.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

// The locomotion and stroke part of a rig's animation controller (the serve part is the point's ServeAnimator):
// in the idle state, root motion from speed and direction; the swing (strokes 2 to 5) brings the racquet to the
// ball when it is within reach.
public class RigAnimation : MonoBehaviour
{
	public float pace = 6;        // metres a second at full speed
	public float side = 1;        // world x of a positive direction: +1 for the player, -1 for the AI (as their scripts signed it)
	public Transform racquet;     // the player's
	public float reach = 1.7f;    // from the shoulder
	Animator anim;
	Vector3 racquetRest;
	int idle = Animator.StringToHash("Base Layer.idle");

	void Start()
	{
		anim = GetComponent<Animator>();
		if (racquet != null) racquetRest = racquet.localPosition;
		anim.Enter("Base Layer.idle");
	}

	void LateUpdate()
	{
		int stroke = anim.GetInteger("strokeIndex");
		if (anim.GetCurrentAnimatorStateInfo(0).nameHash == idle && anim.enabled && !anim.GetBool("stop") && stroke < 900)
		{
			float speed = anim.GetFloat("speed"), direction = anim.GetFloat("direction");
			float angle = Mathf.Abs(direction) * (float)Math.PI / 2;
			Vector3 move = transform.forward * (speed * Mathf.Cos(angle)) + new Vector3(side * Mathf.Sign(direction) * Mathf.Abs(speed) * Mathf.Sin(angle), 0, 0);
			transform.position += move * pace * Time.deltaTime;
		}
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

	// The match scene, started and joined to the point's serve parts, with the rigs' locomotion and strokes and the
	// player at the controls.
	public static Match Build(int seed, string[] prefs)
	{
		Match m = MatchScene.Start(prefs);
		UnityEngine.Random.InitState(seed);
		foreach (string name in new[] { "Tennis_Ball", "Tennis_Ball_Bigger" }) ((GameObject)Resources.prefabs[name]).AddComponent<BounceLog>();
		BounceLog.contacts.Clear();
		PointScene.Join(m);
		m.player.AddComponent<RigAnimation>().racquet = GameObject.FindWithTag("playerRacquet").transform;
		m.ai.AddComponent<RigAnimation>().side = -1;
		Scene.Make("rallyPlayer").AddComponent<RallyPlayer>().m = m;
		return m;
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
