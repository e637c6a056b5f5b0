// Training drills and the tutorial: the match scene with the parts their state machines did — the ball machine's
// timer ("startBallMachine" feeds every ballTiming seconds, "singleShot" once, "stopBallMachine" stops), the
// training set-up's resets, the drill's start and verdict, and the tutorial's steps — and a returner in the
// example's hands that plays the player's returns.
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
	public int fed;
	public bool resetting;
	public HashSet<int> resets = new HashSet<int>();
	public int eventsFrom;
	public List<Vector3> aims = new List<Vector3>();
}

// The player's returns, as the example plays them: the player runs (at most 6 m/s) to about 2 m behind where a fed
// ball will come down, then follows its line, and meets it when it is within reach (1 m aside, under 2.6 m) and
// sends it back deep; a ball whose feed number is on the miss list is let go.
public class Returner : MonoBehaviour
{
	public matchControlScript mc;
	public Transform player;
	public HashSet<int> misses = new HashSet<int>(), returned = new HashSet<int>();

	public void Update()
	{
		GameObject ball = mc.tennisBall;
		if (ball == null || !mc.isPlayerTurn || misses.Contains(mc.ballMachineCount) || ball.rigidbody.velocity.z >= 0) return;
		Vector3 b = ball.transform.position, v = ball.rigidbody.velocity, p = player.position;
		Vector3 spot = new Vector3(b.x, 0, p.z);
		if (mc.bounceCount == 0)
		{
			float t = (v.y + Mathf.Sqrt(v.y * v.y + 2 * 9.81f * b.y)) / 9.81f;
			spot = new Vector3(b.x + v.x * t, 0, b.z + v.z * t - 2);
		}
		Vector3 run = spot - p;
		player.position = p + (run.magnitude > 6 * Time.deltaTime ? run.normalized * 6 * Time.deltaTime : run);
		if (b.z > 0 || new Vector2(b.x - p.x, b.z - p.z).magnitude > 1 || b.y > 2.6f) return;
		returned.Add(mc.ballMachineCount);
		mc.playerHitBall();
		Vector3 aim = new Vector3(-0.3f * b.x, 0, 9);
		float f = (aim.z - b.z) / 16;
		ball.GetComponent<ConstantForce>().force = new Vector3(0, -4 * 0.06f, 0);
		ball.rigidbody.velocity = new Vector3((aim.x - b.x) / f, (-b.y + (9.81f + 4) * f * f / 2) / f, (aim.z - b.z) / f);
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

	// The training set-up's state machine: after a reset it puts the player back (trainingPosIndex 0 behind the
	// baseline, 1 at the net) and re-feeds the single-shot drills, or sets up the next serve; "cancel" drops a wait.
	public static void SetupFsm(Match m)
	{
		matchControlScript mc = m.mc;
		PlayMakerFSM fsm = mc.setupTrainingFSM;
		IEnumerator NextServe()
		{
			yield return new WaitForSeconds(1.5f);
			mc.resetting = false;
			GameObject.FindWithTag("Player").transform.position = mc.servePositionDeuce0;
			m.Get<GameObject>(mc, "serveContainerDeuce0").SetActive(true);
			m.serve.setServeStance();
		}
		fsm.Fsm.On("resetPlayerOnlyRally", () =>
		{
			Transform p = GameObject.FindWithTag("Player").transform;
			p.position = new Vector3(0, 0, mc.trainingPosIndex == 0 ? -15 : -6);
			mc.StartCoroutine(mc.resetDropshotTraining());
			mc.StartCoroutine(mc.resetOverheadTraining());
		});
		fsm.Fsm.On("resetPlayerOnlyServe", () => fsm.StartCoroutine(NextServe()));
		fsm.Fsm.On("cancel", () => fsm.StopAllCoroutines());
	}

	// The match scene at matchIndex (1000 and up) with the training parts attached; nothing started yet.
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
		GameObject speed = GameObject.FindWithTag("serveSpeed");
		speed.GetComponent<PlayMakerFSM>().Fsm.On("showSpeed", () => t.speeds.Add(speed.GetComponent<passVariable>().stringInfo));
		t.returner = Scene.Make("returner").AddComponent<Returner>();
		t.returner.mc = m.mc;
		t.returner.player = m.player.transform;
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
	// rally, and the tutorial state machine's own part (its first aim reminder marks serveReminderDone).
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
			yield return new WaitForSeconds(mc.delayResetPoint);
			mc.resetting = false;
			t.m.player.transform.position = new Vector3(0, 0, -12.2f);
			t.m.ai.transform.position = new Vector3(0, 0, 12.2f);
		}
		mc.setupTrainingFSM.Fsm.On("resetBothRally", () => mc.setupTrainingFSM.StartCoroutine(ResetBoth()));
		mc.tutorialControlFSM.Fsm.On("aimReminder", () => mc.serveReminderDone = true);
		t.eventsFrom = Fsm.all.Count;
		return t;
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
		Engine.Run(1);
		Step("tutorialStep3");
		mc.tutorialStep4a();
		mc.tutorialStep4b();
		Engine.RunUntil(() => mc.tutorialControlFSM.Fsm.events.Contains("nextStep") && mc.numHits == 2, 20);
		Step("tutorialStep4a, tutorialStep4b, two returns");
		mc.tutorialStep5();
		Engine.Run(0.1f);
		mc.tutorial5b();
		mc.tutorialStep5c();
		Engine.RunUntil(() => !mc.resetting, 6);
		Step("tutorialStep5, tutorial5b, tutorialStep5c");
		mc.tutorialStep5d();
		for (int i = 0; i < 10; i++)
		{
			if (i % 2 == 0) mc.aiHitBall(); else mc.playerHitBall();
			Engine.Step();
		}
		Engine.Step();
		Step("tutorialStep5d, a rally of ten hits");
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
