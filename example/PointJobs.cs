// A point: the scene parts the serve scripts leave to the rigs' animation controller, the AI serve state
// machine and the serve speed readout, joined to the match scene; and the serve and score jobs.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using HutongGames.PlayMaker;
using UnityEngine;
using Object = UnityEngine.Object;

// The serve part of a rig's animation controller. strokeIndex 1 takes any state into Serves.serveIdle, 801
// tosses (serveIdle -> ballToss -> ballTossHold) and 802 swings (AnyState -> kickServe, then Base Layer.idle). In serveIdle
// ballBounceCurve bounces the ball every 2 s and serveLocoX walks the rig sideways; the ballToss clip raises the
// tossing hand; in kickServe serveCurve peaks at 1 when the racquet meets the ball.
public class ServeAnimator : MonoBehaviour
{
	public Transform tossHand;
	Animator anim;
	Vector3 handDown;
	string state = "", target;
	float t, tt, length;

	public void Start() { anim = GetComponent<Animator>(); handDown = tossHand.localPosition; }

	void Transition(string from, string to, float seconds)
	{
		anim.currentTransition = new AnimatorTransitionInfo { nameHash = Animator.StringToHash(from + " -> " + to) };
		anim.inTransition = true;
		target = to; length = seconds; tt = 0;
	}

	void Enter(string to) { anim.Enter(to); state = to; target = null; t = 0; }

	public void LateUpdate()
	{
		t += Time.deltaTime; tt += Time.deltaTime;
		if (target != null && tt >= length) Enter(target);
		int stroke = anim.GetInteger("strokeIndex");
		if (stroke == 1 && target != "Serves.serveIdle") Transition("AnyState", "Serves.serveIdle", 0.1f);
		else if (stroke == 802 && target != "Serves.kickServe" && state != "Serves.kickServe") Transition("AnyState", "Serves.kickServe", 0.1f);
		else if (stroke == 801 && state == "Serves.serveIdle" && target == null) Transition("Serves.serveIdle", "Serves.ballToss", 0.25f);
		else if (state == "Serves.ballToss" && target == null && t >= 0.45f) Transition("Serves.ballToss", "Serves.ballTossHold", 0.1f);
		else if (state == "Serves.kickServe" && t >= 0.8f) Enter("Base Layer.idle");

		float p = t % 2, bounce = 0, swing = 0;
		if (state == "Serves.serveIdle" && p >= 1 && p < 1.6f) bounce = -Mathf.Sin(Mathf.PI * (p - 1) / 0.6f);
		if (state == "Serves.kickServe") swing = t < 0.5f ? t / 0.5f : Mathf.Max(0, (0.8f - t) / 0.3f);
		anim.SetFloat("ballBounceCurve", bounce);
		anim.SetFloat("serveCurve", swing);
		float raised = state == "Serves.ballToss" ? Mathf.Clamp01(t / 0.45f) : state == "Serves.ballTossHold" || state == "Serves.kickServe" ? 1 : 0;
		tossHand.localPosition = handDown + new Vector3(0, 0.8f * raised, 0);
		if (state == "Serves.serveIdle" && target == null && anim.GetBool("serveLocoEnabled"))
			transform.position += transform.right * anim.GetFloat("serveLocoX") * 1.5f * Time.deltaTime;
	}
}

public static class PointScene
{
	// Joins the serve parts to a started match: each rig's serve animation, the AI serve state machine on
	// "startServe" (walk to the spot getServeInfo chose, toss once there, swing once the ball is up), and the
	// serve speed readout that shows the passVariable's text on "showSpeed".
	public static void Join(Match m)
	{
		m.player.AddComponent<ServeAnimator>().tossHand = m.player.transform.Find("leftWrist");
		m.ai.AddComponent<ServeAnimator>().tossHand = m.ai.transform.Find("leftWristAI");
		m.aiServeFSM.Fsm.On("startServe", () => m.aiServeFSM.StartCoroutine(AiServe(m.aiServe)));
		GameObject speed = GameObject.FindWithTag("serveSpeed");
		UILabel label = speed.AddComponent<UILabel>();
		speed.GetComponent<PlayMakerFSM>().Fsm.On("showSpeed", () => label.text = speed.GetComponent<passVariable>().stringInfo);
	}

	static IEnumerator AiServe(aiServeControl s)
	{
		s.serveMode = true;
		s.gettingInPosition = true;
		while (s.moveDistanceX > 0.05f) yield return null;
		s.gettingInPosition = false;
		yield return new WaitForSeconds(0.5f);
		s.startToss = true;
		while (s.startToss) yield return null;
		s.allowServe = true;
	}

	static void Press(Match m)
	{
		m.strokes.topspinButtonPressed = true;
		Engine.Step();
		m.strokes.topspinButtonPressed = false;
	}

	// The player's serve as a player plays it: once in the stance, topspin starts the toss, a second press
	// `press` seconds after the serve meter shows sets the power, and the stick steers the aim to `aim` (x, z)
	// once the ball is up. True when the ball was served; false when the toss timed out.
	public static bool PlayerServe(Match m, Vector2? aim, float press)
	{
		Animator anim = m.player.GetComponent<Animator>();
		Engine.RunUntil(() => m.Get<bool>(m.serve, "serveMode") && anim.GetCurrentAnimatorStateInfo(0).IsName("Serves.serveIdle"), 5);
		Press(m);
		Transform target = GameObject.FindWithTag("playerHitTarget").transform;
		var stick = m.loco.joystickControl.GetComponent<VCAnalogJoystickPlaymakerUpdater>();
		float meterAt = -1;
		bool pressed = false, up = false;
		Vector2 way = new Vector2();
		for (float t = 0; t < 4 && !m.mc.pointOn; t += Engine.frameStep)
		{
			bool meter = m.Get<GameObject>(m.serve, "serveMeterGO") != null;
			if (meterAt >= 0 && !meter) break;
			if (meterAt < 0 && meter) meterAt = Time.time;
			if (!pressed && meterAt >= 0 && Time.time - meterAt >= press - 1e-4f) m.strokes.topspinButtonPressed = pressed = true;
			up |= m.Get<bool>(m.serve, "tossed");
			if (up && aim != null)
			{
				// Toward the aim, never back: pulling back once past it would recentre the aim.
				Vector2 d = aim.Value - new Vector2(target.position.x, target.position.z);
				if (way.magnitude == 0) way = d;
				d = d * (1 / Mathf.Max(d.magnitude, 3 * Engine.frameStep));
				stick.axis = new Vector2(d.x * way.x > 0 ? d.x : 0, d.y * way.y > 0 ? d.y : 0);
			}
			Engine.Step();
			m.strokes.topspinButtonPressed = false;
		}
		stick.axis = new Vector2();
		return m.mc.pointOn;
	}

	// Runs a served ball until the next point is set up (or the match ends); the first bounce, if any.
	public static Vector3? Follow(Match m)
	{
		matchControlScript mc = m.mc;
		int points = mc.setupPointFSM.Fsm.events.Count;
		Engine.RunUntil(() => mc.bounceCount > 0 || !mc.pointOn, 5);
		Vector3? bounce = mc.bounceCount > 0 ? m.Get<Vector3>(mc, "bouncePosition") : (Vector3?)null;
		Engine.RunUntil(() => mc.setupPointFSM.Fsm.events.Count > points || Ended(m), 5);
		Engine.RunUntil(() => !mc.resetting || Ended(m), 5);
		Engine.Step();
		return bounce;
	}

	public static bool Ended(Match m) { return m.mc.matchEndFSM.Fsm.events.Contains("endMatch"); }

	static string Calls(int from)
	{
		var calls = Fsm.all.Skip(from).Where(e => e.StartsWith("audioHits:") && e != "audioHits:audioReset" || e.StartsWith("chairUmp:")).Select(e => e.Substring(e.IndexOf(':') + 1));
		return string.Join(" ", calls);
	}

	static string Board(Match m)
	{
		matchControlScript mc = m.mc;
		return "'" + mc.pointsString.Replace("\n", " / ") + "' (player " + mc.pointsStringPlayer + ", AI " + mc.pointsStringAI + "), games " + mc.gamesPlayer + "-" + mc.gamesAI +
			", next: " + (mc.whoServesIndex == 0 ? "player" : "AI") + " serves " + (mc.serveBoxIndex == 0 ? "deuce" : "ad");
	}

	[Job("serve", "[aim=x,z] [press=seconds] [key=value ...]  one player serve (aimed with the stick, power pressed that long after the meter shows) and one AI serve")]
	public static void Serve(string[] args)
	{
		string[] aimArg = Scene.Arg(args, "aim", "").Split(',');
		Vector2? aim = aimArg.Length == 2 ? new Vector2(float.Parse(aimArg[0]), float.Parse(aimArg[1])) : (Vector2?)null;
		float press = float.Parse(Scene.Arg(args, "press", "0.4"));
		string[] prefs = args.Where(a => !a.StartsWith("aim=") && !a.StartsWith("press=")).ToArray();

		Match m = MatchScene.Start(prefs);
		PointScene.Join(m);
		Transform player = m.player.transform;
		Engine.RunUntil(() => m.Get<bool>(m.serve, "serveMode"), 5);
		Console.WriteLine("player serves " + (m.mc.serveBoxIndex == 0 ? "deuce" : "ad") + " from " + Scene.F(player.position) + "; aim " + (aim == null ? "box centre" : Scene.F(new Vector3(aim.Value.x, 0, aim.Value.y))) + ", press " + press + " s after the meter shows");
		int from = Fsm.all.Count;
		if (!PlayerServe(m, aim, press))
		{
			Engine.Step();
			Console.WriteLine("  the toss timed out (serveEnd): no fault; calls [" + Calls(from) + "], serve index " + m.Get<int>(m.mc, "serveIndex") + ", ball in hand again " + m.serve.tennisBallDummy.activeSelf);
		}
		else Report(m, m.serve.tennisBall, GameObject.FindWithTag("playerHitTarget").transform.position, from);

		// The AI serves first in a resumed career match whose game count is odd.
		m = MatchScene.Start(new[] { "matchIndex=100", "matchInProgress=22222", "player1_aiGames=1" });
		PointScene.Join(m);
		string info = "";
		m.aiServeFSM.Fsm.On("startServe", () => info = (m.Get<bool>(m.aiServe, "topspinServe") ? "topspin" : "slice") + ", speed " + m.Get<float>(m.aiServe, "ballSpeedGoal") +
			" m/s, target (" + m.Get<float>(m.aiServe, "serveXpos").ToString("F2") + ", " + m.Get<float>(m.aiServe, "serveZpos").ToString("F2") + "), walks to x " + m.aiServe.servePositionX.ToString("F2"));
		Console.WriteLine("AI serves " + (m.mc.serveBoxIndex == 0 ? "deuce" : "ad") + " (resumed match, games " + m.mc.gamesPlayer + "-" + m.mc.gamesAI + ")");
		Engine.RunUntil(() => m.mc.pointOn, 10);
		Console.WriteLine("  getServeInfo: " + info + "; served from x " + m.ai.transform.position.x.ToString("F2"));
		Report(m, m.aiServe.tennisBall, GameObject.FindWithTag("aiHitTarget").transform.position, Fsm.all.Count - 3);
	}

	static void Report(Match m, GameObject ball, Vector3 target, int from)
	{
		Console.WriteLine("  launch from " + Scene.F(ball.transform.position) + " at " + Scene.F(ball.rigidbody.velocity) + " m/s toward " + Scene.F(target) + ", spin force " + Scene.F(ball.constantForce.force));
		Vector3? bounce = Follow(m);
		Console.WriteLine("  came down at " + (bounce == null ? "- (no bounce: the point ended first)" : Scene.F(bounce.Value)) + ", skid mark " + string.Join(" ", GameObject.FindGameObjectsWithTag("skidMark").Select(s => Scene.F(s.transform.position))));
		UILabel speed = GameObject.FindWithTag("serveSpeed").GetComponent<UILabel>();
		if (speed.text != "") Console.WriteLine("  speed readout: " + speed.text);
		Console.WriteLine("  calls: [" + Calls(from) + "]");
		Console.WriteLine("  score: " + Board(m) + "; aces player " + m.Get<int>(m.mc, "acesPlayer") + " AI " + m.Get<int>(m.mc, "acesAI"));
	}

	// One serve of the score job from the contacts the example picks, as the ball would make them: the
	// server's racquet (served), the net tape (let), the court (ballBounce) and the receiver's racquet (hit).
	// Kinds: ace, fault (long), let (clips the tape, lands in), winner (the receiver's return), error (the return, long).
	public static string Play(Match m, string kind)
	{
		matchControlScript mc = m.mc;
		bool player = mc.whoServesIndex == 0;
		float side = player ? 1 : -1;
		Vector3 box = new Vector3((mc.serveBoxIndex == 0 ? -2 : 2) * side, 0, 4.5f * side);
		var ball = (GameObject)Object.Instantiate(Resources.Load("Tennis_Ball"));
		ball.rigidbody.isKinematic = true;
		mc.tennisBall = ball;
		mc.assignBall();
		int from = Fsm.all.Count;
		if (player) mc.playerServed(); else mc.aiServed();
		if (kind == "let")
		{
			ball.transform.position = new Vector3(box.x / 2, 0.95f, 0);
			ball.rigidbody.velocity = new Vector3(0, -1, 10 * side);
			mc.netCord();
		}
		Bounce(mc, ball, kind == "fault" ? new Vector3(box.x, 0, 8 * side) : box);
		if (kind == "ace") Bounce(mc, ball, new Vector3(box.x, 0, 9 * side));
		if (kind == "winner" || kind == "error")
		{
			if (player) mc.aiHitBall(); else mc.playerHitBall();
			Bounce(mc, ball, new Vector3(0, 0, (kind == "winner" ? -9 : -13) * side));
			if (kind == "winner") Bounce(mc, ball, new Vector3(0, 0, -10 * side));
		}
		Engine.RunUntil(() => !mc.resetting || Ended(m), 5);
		Object.Destroy(ball);
		return Calls(from);
	}

	static void Bounce(matchControlScript mc, GameObject ball, Vector3 p)
	{
		ball.transform.position = p;
		mc.ballBounce();
	}

	// Game 1 (the player serves) through two deuces, game 2 (the AI) to 1-1, and a tiebreak won 8-6.
	public static readonly string[] Serves = ("ace fault fault fault ace winner error fault fault let ace winner ace error " +
		"ace ace let winner ace ace " +
		"ace ace winner winner ace ace fault ace fault fault ace ace winner ace winner ace").Split(' ');

	[Job("score", "[gamesPerSet=1] [Language=English] [key=value ...]  serves from picked contacts through ballBounce until the set ends")]
	public static void Score(string[] args)
	{
		Match m = MatchScene.Start(new[] { "gamesPerSet=1", "player1name=Alex" }.Concat(args).ToArray());
		matchControlScript mc = m.mc;
		mc.matchEndFSM.Fsm.On("endMatch", mc.showStats);
		Console.WriteLine("gamesPerSet " + m.Get<int>(mc, "gamesPerSet") + ", Language " + PlayerPrefs.GetString("Language") + ": " + Board(m));
		for (int i = 0; i < 500 && !Ended(m); i++)
		{
			string who = mc.whoServesIndex == 0 ? "player" : "AI", box = mc.serveBoxIndex == 0 ? "deuce" : "ad", kind = Serves[i % Serves.Length];
			string calls = Play(m, kind);
			Console.WriteLine(string.Format("{0,3} {1,-6} {2,-5} {3,-6} [{4}] -> {5}", i + 1, who, box, kind, calls, Ended(m) ? "match over" : Board(m)));
		}
		Console.WriteLine("end: " + mc.finalScoreLabel.text + "; games " + mc.gamesPlayer + "-" + mc.gamesAI + ", events [" + string.Join(" ", mc.matchEndFSM.Fsm.events) + "]");
		Console.WriteLine("stats player/AI: aces " + mc.acesPlayerLabel.text + "/" + mc.acesAIlabel.text + ", double faults " + mc.doubleFaultPlayerLabel.text + "/" + mc.doubleFaultAIlabel.text +
			", winners " + mc.winnersPlayerLabel.text + "/" + mc.winnersAIlabel.text + ", unforced errors " + mc.unforcedErrorsPlayerLabel.text + "/" + mc.unforcedErrorsAIlabel.text +
			", first-serve points won " + mc.firstServePercPlayerLabel.text + "/" + mc.firstServePercAIlabel.text);
	}
}
