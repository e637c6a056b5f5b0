// Training drills and the tutorial: the match scene with the point's serve and the rally's rig parts, and the parts
// their state machines did — the ball machine's timer ("startBallMachine" feeds every ballTiming seconds,
// "singleShot" once, "stopBallMachine" stops), the training set-up's resets, the drill's start and verdict, the
// tutorial's steps and target — and a player at the controls who plays the returns.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using HutongGames.PlayMaker;
using UnityEngine;

public class Training
{
	public Match m;
	public ballMachineScript machine;
	public Returner returner;
	public List<string> labels = new List<string>(), speeds = new List<string>();
	public int fed, hits;
	public bool resetting, settingUp;
	public HashSet<int> resets = new HashSet<int>();
	public int eventsFrom;
	public List<Vector3> aims = new List<Vector3>();
}

// The player at the controls: presses topspin once each time the ball comes to him (the stroke script runs him to
// it and swings), but lets go a fed ball whose number is on the miss list; between balls steers back to where the
// drill put him.
public class Returner : MonoBehaviour
{
	public Match m;
	public Vector3? home;
	public HashSet<int> misses = new HashSet<int>(), returned = new HashSet<int>();
	bool pressed;

	public void Update()
	{
		GameObject ball = m.mc.tennisBall;
		var stick = m.loco.joystickControl.GetComponent<VCAnalogJoystickPlaymakerUpdater>();
		Vector3 back = (home ?? m.player.transform.position) - m.player.transform.position;
		stick.axis = !m.strokes.isPlayerTurn && back.magnitude > 0.5f ? new Vector2(back.x, back.z) * (1 / back.magnitude) : new Vector2(0, 0);
		m.strokes.topspinButtonPressed = false;
		if (!m.strokes.isPlayerTurn) pressed = false;
		if (ball == null || !m.strokes.isPlayerTurn || pressed || misses.Contains(m.mc.ballMachineCount)) return;
		m.strokes.topspinButtonPressed = pressed = true;
	}
}

// The animation controller's way out of the serve stance: once the serve script has dropped it (stopServe, with no
// stance being taken), the rig goes back to the idle state.
public class ServeStanceExit : MonoBehaviour
{
	public Match m;

	public void LateUpdate()
	{
		Animator anim = m.player.GetComponent<Animator>();
		if (anim.GetCurrentAnimatorStateInfo(0).IsName("Serves.serveIdle") && !anim.inTransition && !m.Get<bool>(m.serve, "serveMode") && !m.Get<bool>(m.serve, "checkPosition") && !m.Get<bool>(m.serve, "needServePrepAnim"))
			anim.Enter("Base Layer.idle");
	}
}

// Where each ball (numbered as it comes into play) first came down on the far side from where it set off (the
// example's record, on the ball prefabs).
public class LandingLog : MonoBehaviour
{
	public static Dictionary<int, Vector3> landings = new Dictionary<int, Vector3>();
	public static int balls;
	int n;
	float from;
	public void Start() { n = ++balls; from = transform.position.z; }
	public void OnCollisionEnter(Collision c)
	{
		Vector3 p = c.contacts[0].point;
		if (c.collider.gameObject.name == "ground" && p.z * from < 0 && !landings.ContainsKey(n)) landings[n] = p;
	}
}

// The tutorial's serve target (a prop at the T of the deuce box): its state machine tells the match controller when
// a ball goes through it.
public class PropFsm : MonoBehaviour
{
	public void OnTriggerEnter(Collider c)
	{
		if (c.gameObject.tag == "tennisBall") ((matchControlScript)GameObject.FindWithTag("matchController").GetComponent(typeof(matchControlScript))).propCollision();
	}
}

public static class TrainingScene
{
	// The drill set-up that each matchIndex's state machine calls (drills without their own share the one before).
	public static int Setup(int matchIndex)
	{
		switch (matchIndex)
		{
			case 1002: case 1003: return 1001;
			case 1005: case 1006: return 1004;
			case 1008: return 1007;
			case 1010: return 1009;
			case 1012: case 1013: return 1011;
			case 1020: return 1017;
			default: return matchIndex;
		}
	}

	// The ball machine's state machine: the interval read on "getBallInterval", a feed now and every interval on
	// "startBallMachine", one feed on "singleShot", none after "stopBallMachine".
	public static void MachineFsm(ballMachineScript machine)
	{
		PlayMakerFSM fsm = machine.GetComponent<PlayMakerFSM>();
		float interval = 0;
		IEnumerator Feed()
		{
			while (true) { machine.shootBall(); yield return new WaitForSeconds(interval); }
		}
		fsm.Fsm.On("getBallInterval", () => interval = machine.ballTiming);
		fsm.Fsm.On("startBallMachine", () => { fsm.StopAllCoroutines(); fsm.StartCoroutine(Feed()); });
		fsm.Fsm.On("singleShot", () => machine.shootBall());
		fsm.Fsm.On("stopBallMachine", () => fsm.StopAllCoroutines());
	}

	// The training set-up's state machine: after a reset (a frame on) it clears the balls, puts the player back
	// (trainingPosIndex 0 behind the baseline, 1 at the net; the AI left out) and re-feeds the single-shot drills, or
	// sets up the next serve; "cancel" drops a pending reset.
	public static void SetupFsm(Match m)
	{
		matchControlScript mc = m.mc;
		PlayMakerFSM fsm = mc.setupTrainingFSM;
		IEnumerator NextServe()
		{
			yield return new WaitForSeconds(1.5f);
			mc.destroyBalls();
			mc.resetting = false;
			GameObject.FindWithTag("Player").transform.position = mc.servePositionDeuce0;
			m.Get<GameObject>(mc, "serveContainerDeuce0").SetActive(true);
			m.serve.setServeStance();
		}
		IEnumerator PlayerOnly()
		{
			yield return null;
			mc.destroyBalls();
			m.aiStrokes.aiRegistered = m.aiLoco.aiRegistered = false;
			m.player.transform.position = new Vector3(0, 0, mc.trainingPosIndex == 0 ? -15 : -6);
			fsm.StartCoroutine(mc.resetDropshotTraining());
			fsm.StartCoroutine(mc.resetOverheadTraining());
		}
		fsm.Fsm.On("resetPlayerOnlyRally", () => fsm.StartCoroutine(PlayerOnly()));
		fsm.Fsm.On("resetPlayerOnlyServe", () => fsm.StartCoroutine(NextServe()));
		fsm.Fsm.On("cancel", () => fsm.StopAllCoroutines());
	}

	// The match scene at matchIndex (1000 and up) with the training parts attached, the point's serve and the rally's
	// rig parts, and the fences behind the baselines; nothing started yet.
	public static Training Build(string[] prefs)
	{
		Match m = MatchScene.Start(prefs);
		((GameObject)Resources.prefabs["Tennis_Ball"]).AddComponent<LandingLog>();
		((GameObject)Resources.prefabs["Tennis_Ball_Bigger"]).AddComponent<LandingLog>();
		LandingLog.landings.Clear();
		LandingLog.balls = 0;
		var t = new Training { m = m, machine = (ballMachineScript)GameObject.FindWithTag("ballMachine").GetComponent(typeof(ballMachineScript)) };
		MachineFsm(t.machine);
		SetupFsm(m);
		PointScene.Join(m);
		foreach (float z in new[] { -20f, 20f })
		{
			var fence = Scene.Make("fence", null, null, new Vector3(0, 2, z)).AddComponent<BoxCollider>();
			fence.size = new Vector3(40, 4, 0.2f);
		}
		GameObject speed = GameObject.FindWithTag("serveSpeed");
		speed.GetComponent<PlayMakerFSM>().Fsm.On("showSpeed", () => t.speeds.Add(speed.GetComponent<passVariable>().stringInfo));
		m.player.AddComponent<RigAnimation>().racquet = GameObject.FindWithTag("playerRacquet").transform;
		m.ai.AddComponent<RigAnimation>().side = -1;
		m.player.AddComponent<ServeStanceExit>().m = m;
		t.returner = Scene.Make("returner").AddComponent<Returner>();
		t.returner.m = m;
		Engine.frameEnd += () => Record(t);
		return t;
	}

	// The drill's state machine: startTraining, then the drill's own set-up.
	public static Training StartDrill(string[] prefs)
	{
		Training t = Build(prefs);
		t.eventsFrom = Fsm.all.Count;
		t.m.mc.startTraining();
		t.m.mc.SendMessage("startTraining" + Setup(PlayerPrefs.GetInt("matchIndex")));
		if (Setup(PlayerPrefs.GetInt("matchIndex")) != 1007) t.returner.home = t.m.player.transform.position;
		return t;
	}

	// Notes, each frame, a newly fed or served ball's aim, the drill's resets and the label's changes.
	static void Record(Training t)
	{
		matchControlScript mc = t.m.mc;
		if (mc.ballMachineCount + mc.serveCount > t.fed)
		{
			t.fed = mc.ballMachineCount + mc.serveCount;
			t.aims.Add(mc.serveCount > 0 ? GameObject.FindWithTag("playerHitTarget").transform.position : t.m.Get<Vector3>(t.machine, "ballTarget"));
		}
		if (mc.numHits > t.hits && mc.isAIturn) t.returner.returned.Add(t.fed);
		t.hits = mc.numHits;
		if (mc.resetting && !t.resetting) t.resets.Add(t.fed);
		t.resetting = mc.resetting;
		if (mc.duringPointLabel.text != (t.labels.Count > 0 ? t.labels[^1] : "")) t.labels.Add(mc.duringPointLabel.text);
	}

	// Serves (power pressed 0.4 s after the meter shows, aimed with the stick when aim is given), then waits for the
	// next serve stance.
	public static void Serve(Training t, Vector2? aim)
	{
		PointScene.PlayerServe(t.m, aim, 0.4f);
		Engine.RunUntil(() => !t.m.mc.resetting && t.m.Get<bool>(t.m.serve, "serveMode"), 8);
	}

	// Prints the state machines' events since the drill or tutorial started, by state machine.
	public static void Events(Training t)
	{
		foreach (var g in Fsm.all.Skip(t.eventsFrom).GroupBy(e => e.Substring(0, e.IndexOf(':'))))
		{
			var runs = new List<(string e, int n)>();
			foreach (string e in g.Select(e => e.Substring(e.IndexOf(':') + 1)))
				if (runs.Count > 0 && runs[^1].e == e) runs[^1] = (e, runs[^1].n + 1); else runs.Add((e, 1));
			Console.WriteLine("  " + g.Key + ": " + string.Join(" ", runs.Select(r => r.n > 1 ? r.e + " x" + r.n : r.e)));
		}
		t.eventsFrom = Fsm.all.Count;
	}

	[Job("training", "matchIndex=N [seconds=S] [miss=a,b] [goal=G]  run drill N for S seconds (default 30), the example returning every fed ball but those numbered in miss (serving, in the serve drills); then passed if G returns (serves in the box) were made (default 4), else failed")]
	public static void RunJob(string[] args)
	{
		Training t = StartDrill(args);
		matchControlScript mc = t.m.mc;
		ballMachineScript b = t.machine;
		bool serves = Setup(PlayerPrefs.GetInt("matchIndex")) == 1007;
		foreach (string n in Scene.Arg(args, "miss", "").Split(',', StringSplitOptions.RemoveEmptyEntries)) t.returner.misses.Add(int.Parse(n));
		int goal = int.Parse(Scene.Arg(args, "goal", "4"));
		Console.WriteLine("drill " + PlayerPrefs.GetInt("matchIndex") + " (set-up startTraining" + Setup(PlayerPrefs.GetInt("matchIndex")) + "), player at " + Scene.F(t.m.player.transform.position));
		if (!serves)
			Console.WriteLine("machine: every " + b.ballTiming + " s, sideline " + b.ballSidelineAimMin + " to " + b.ballSidelineAimMax + ", depth " + b.ballDepthAimMin + " to " + b.ballDepthAimMax +
				", speed " + b.ballSpeedIndex + ", shot " + b.ballShotIndex + ", alternate " + b.alternateSides + ", forehand " + b.forceForehand + ", backhand " + b.forceBackhand +
				", aggressive " + b.forceAggressive + " (" + b.aggressiveIndex + "), random " + b.randomShots);
		float end = Time.time + float.Parse(Scene.Arg(args, "seconds", "30"), System.Globalization.CultureInfo.InvariantCulture);
		while (Time.time < end - 1e-4f)
			if (serves) Serve(t, null); else Engine.Step();
		int made = 0;
		for (int i = 1; i <= t.aims.Count; i++)
		{
			bool landed = LandingLog.landings.TryGetValue(i, out Vector3 l);
			bool inBox = landed && l.x <= 0 && l.x >= -MatchScene.sideline && l.z <= MatchScene.serviceLine;
			if (serves ? inBox : t.returner.returned.Contains(i)) made++;
			Console.WriteLine((serves ? "serve " : "ball ") + i + ": aimed " + Scene.F(t.aims[i - 1]) + ", came down " + (landed ? Scene.F(l) : "-") +
				(serves ? (i <= t.speeds.Count ? " at " + t.speeds[i - 1] : "") + (!landed ? ", in play" : inBox ? ", in" : ", out") : t.returner.misses.Contains(i) ? ", missed" : t.returner.returned.Contains(i) ? ", returned" : t.resets.Contains(i) ? ", not reached" : ", in play") +
				(t.resets.Contains(i) ? ", drill reset" : ""));
		}
		Console.WriteLine((serves ? "serves counted (serveCount): " + mc.serveCount : "returns: " + made + ", hits counted (numHits): " + mc.numHits) + ", label: '" + mc.duringPointLabel.text + "'" +
			(t.labels.Count > 0 ? " (shown: " + string.Join(" | ", t.labels.Select(l => "'" + l + "'")) + ")" : ""));
		if (made >= goal) mc.trainingPassed(); else mc.trainingFailed();
		Engine.Run(0.5f);
		Console.WriteLine("result: " + (made >= goal ? "passed" : "failed") + " (goal " + goal + (serves ? " serves in)" : " returns)"));
		Console.WriteLine("events:");
		Events(t);
	}

	// The tutorial: the training scene at matchIndex 1000 with its serve target, the reset of both players for the
	// rally (the AI registered again, both out of their reactions), and the tutorial state machine's own part (its
	// first aim reminder marks serveReminderDone).
	public static Training Tutorial(string[] prefs)
	{
		Training t = Build(prefs.Append("matchIndex=1000").ToArray());
		matchControlScript mc = t.m.mc;
		GameObject prop = Scene.Make("target", "prop", null, new Vector3(-0.6f, 0.3f, 6));
		var box = prop.AddComponent<BoxCollider>();
		box.isTrigger = true;
		box.size = new Vector3(1.2f, 0.6f, 1);
		prop.AddComponent<PropFsm>();
		IEnumerator ResetBoth()
		{
			t.settingUp = true;
			yield return new WaitForSeconds(mc.delayResetPoint);
			mc.destroyBalls();
			mc.resetting = false;
			t.m.player.transform.position = new Vector3(0, 0, -12.2f);
			t.m.ai.transform.position = new Vector3(0, 0, 12.2f);
			t.m.aiStrokes.registerAI();
			t.m.aiLoco.registerAI();
			t.m.loco.needReactionIdle = t.m.aiLoco.needReactionIdle = false;
			t.settingUp = false;
		}
		mc.setupTrainingFSM.Fsm.On("resetBothRally", () => { mc.setupTrainingFSM.StopAllCoroutines(); mc.setupTrainingFSM.StartCoroutine(ResetBoth()); });
		mc.tutorialControlFSM.Fsm.On("aimReminder", () => mc.serveReminderDone = true);
		t.eventsFrom = Fsm.all.Count;
		return t;
	}

	// The tutorial's rally stage: tutorialStep5d begins a rally with the AI; after each rally's reset the tutorial
	// begins another (tutorialStep5c, tutorialStep5d), until a rally reaches the hits given (or ten rallies have
	// been played). The hits of each rally.
	public static List<int> Rallies(Training t, int hits)
	{
		matchControlScript mc = t.m.mc;
		var rallies = new List<int> { 0 };
		mc.tutorialStep5d();
		for (float s = 0; s < 300 && rallies.Count <= 10 && rallies[^1] < hits; s += Engine.frameStep)
		{
			bool settingUp = t.settingUp;
			Engine.Step();
			rallies[^1] = Math.Max(rallies[^1], mc.numHits);
			if (settingUp && !t.settingUp)
			{
				rallies.Add(0);
				mc.tutorialStep5c();
				mc.tutorialStep5d();
			}
		}
		Engine.Step();
		return rallies;
	}

	[Job("tutorial", "[Language=...]  step through the tutorial as its state machine calls the steps, printing each step's state and events")]
	public static void TutorialJob(string[] args)
	{
		Training t = Tutorial(args);
		matchControlScript mc = t.m.mc;
		Match m = t.m;
		void Step(string name)
		{
			Console.WriteLine(name + ": serving " + m.Get<bool>(mc, "practiceServing") + ", machine " + m.Get<bool>(mc, "practiceBallMachine") + ", rally " + m.Get<bool>(mc, "practiceRally") +
				", preventServe " + m.serve.preventServe + ", serves " + mc.serveCount + ", target hits " + mc.propHitCount + ", machine balls " + mc.ballMachineCount + ", hits " + mc.numHits +
				", player at " + Scene.F(m.player.transform.position) + ", slice button " + (m.loco.sliceButtonHighLOD.activeSelf ? "shown" : "hidden") + ", label '" + mc.duringPointLabel.text + "'");
			Events(t);
		}
		mc.startTraining();
		Engine.Run(1);
		Step("startTraining");
		mc.tutorialStep2();
		Step("tutorialStep2");
		for (int i = 1; i <= 6; i++)
		{
			Serve(t, i == 4 ? new Vector2(-0.6f, 6) : (Vector2?)null);
			Step("serve " + i + (i == 4 ? " (aimed at the target)" : ""));
		}
		mc.tutorialStep3();
		t.returner.home = new Vector3(0, 0, -15);
		Engine.Run(1);
		Step("tutorialStep3");
		mc.tutorialStep4a();
		mc.tutorialStep4b();
		Engine.RunUntil(() => mc.tutorialControlFSM.Fsm.events.Count(e => e == "nextStep") == 2, 20);
		Step("tutorialStep4a, tutorialStep4b, two returns");
		mc.tutorialStep5();
		t.returner.home = new Vector3(0, 0, -12.2f);
		Engine.Run(0.1f);
		mc.tutorial5b();
		mc.tutorialStep5c();
		Engine.RunUntil(() => !t.settingUp, 6);
		Step("tutorialStep5, tutorial5b, tutorialStep5c");
		Console.WriteLine("rallies (hits in each, a new rally begun with tutorialStep5c and tutorialStep5d after each reset): " + string.Join(", ", Rallies(t, 10)));
		Step("the rallies with the AI");
		mc.bringInSlice();
		Engine.Run(0.2f);
		Step("bringInSlice");
		for (int i = 0; i < 3; i++) mc.lateHit();
		mc.needAimReminder();
		mc.propCollision();
		Step("lateHit x3, needAimReminder, propCollision");
		mc.tutorial6();
		Engine.Run(1.2f);
		Step("tutorial6");
	}
}
