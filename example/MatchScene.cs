// The match scene: what the Unity scene held for the match scripts (the court's lines and serve containers, the
// player and AI rigs with their run targets, wrists and forward markers, the stroke, locomotion and serve
// controllers, the state machines, the UI panels and labels, the ball prefabs), and the state machines' parts that
// the scripts leave to them: the asset control's registration hand-shake and the set-up of each point.
using System;
using System.Collections;
using System.Linq;
using System.Reflection;
using HutongGames.PlayMaker;
using UnityEngine;

/// <summary>
/// Holds the scene objects and controllers that Build creates, so a job can reach them without
/// searching the scene; Build assigns every field, aiServeFSM last among them, copied from the AI
/// serve controller once Fill has made it.
/// </summary>
public class Match
{
	public matchControlScript mc;
	public serveControl serve;
	public aiServeControl aiServe;
	public locomotionControlTwo loco;
	public aiLocomotionControl aiLoco;
	public strokeControl strokes;
	public aiStrokeControl aiStrokes;
	public GameObject player, ai, camera, joystick;
	public PlayMakerFSM assetControl, audio, umpire, cheering, aiServeFSM;

	/// <summary>
	/// Reads an instance field by name, public or not, from the runtime type of o and casts it to
	/// T, so a job can print a script's private state such as "bouncePosition"; a name with no such
	/// field makes GetField return null and the call throw.
	/// </summary>
	public T Get<T>(object o, string field) { return (T)o.GetType().GetField(field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).GetValue(o); }
}

/// <summary>
/// Builds the objects the match scripts look up by tag or name, then starts them in the order they
/// expect; the constants below are half-widths and half-lengths measured from the court's centre.
/// </summary>
public static class MatchScene
{
	// Court lines (singles), in metres: the player's end is -z, the deuce side of that end +x.
	public const float sideline = 4.115f, baseline = 11.885f, serviceLine = 6.4f, lineWidth = 0.05f;

	/// <summary>
	/// Adds a named state machine; a GameObject may carry several next to its script, as the ball
	/// machine and the serve speed readout do.
	/// </summary>
	public static PlayMakerFSM Fsm(GameObject g, string name)
	{
		var f = g.AddComponent<PlayMakerFSM>();
		f.FsmName = name;
		return f;
	}

	/// <summary>
	/// The object's name and tag are both the tag, so FindWithTag and Transform.Find by name reach
	/// it alike, as the racquet's parent lookup of "rightWrist" relies on.
	/// </summary>
	static GameObject Tagged(string tag, Vector3? position = null, Transform parent = null) { return Scene.Make(tag, tag, parent, position); }

	// Creates an object for each empty public field that the Inspector filled: a GameObject, or one holding the
	// field's component (state machines named after the field; debug objects with their GUIText).
	public static void Fill(Component c, Transform under)
	{
		// Only public instance fields are visited; non-public ones stay as the script leaves them.
		foreach (FieldInfo f in c.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public))
		{
			// A field that already holds a value is left alone, so anything assigned before Fill
			// survives; the tennisBall fields stay null for the scripts to set, as a ball gets
			// assigned when it is put in play.
			if (f.GetValue(c) != null || f.Name.StartsWith("tennisBall")) continue;
			if (f.FieldType == typeof(GameObject))
			{
				GameObject g = Scene.Make(f.Name, null, under);
				// An object named for a debugOnScreen field gets a GUIText so that the script's
				// text writes have somewhere to go.
				if (f.Name.StartsWith("debugOnScreen")) g.AddComponent<GUIText>();
				f.SetValue(c, g);
			}
			else if (typeof(Component).IsAssignableFrom(f.FieldType) && f.FieldType != typeof(Transform))
			{
				// Transform fields are skipped because every GameObject already has its Transform
				// and a second cannot be added.
				Component k = Scene.Make(f.Name, null, under).AddComponent(f.FieldType);
				if (k is PlayMakerFSM fsm) fsm.FsmName = f.Name;
				f.SetValue(c, k);
			}
		}
	}

	/// <summary>
	/// A real ball is tagged tennisBall, weighs 0.06 kg, collides as a sphere of the given radius
	/// and carries BallFsm for its bounces; a dummy is a bare object with none of these, so it
	/// never moves or bounces.
	/// </summary>
	static GameObject Ball(string name, float radius, bool dummy)
	{
		GameObject b = new GameObject(name);
		if (!dummy)
		{
			b.tag = "tennisBall";
			var rb = b.AddComponent<Rigidbody>();
			rb.mass = 0.06f;
			b.AddComponent<SphereCollider>().radius = radius;
			b.AddComponent<ConstantForce>();
			b.AddComponent<BallFsm>();
			Fsm(b, "ballFSM");
		}
		return b.MakePrefab();
	}

	static GameObject Rig(string tag, float z, string suffix, string forwardTag, string runTargetTag)
	{
		GameObject rig = Tagged(tag, new Vector3(0, 0, z));
		// The far-end rig is turned 180 degrees about y so that both rigs face the net.
		if (z > 0) rig.transform.localEulerAngles = new Vector3(0, 180, 0);
		rig.AddComponent<Animator>();
		// Kinematic, so physics never moves the rig; only scripts and jobs place it, as OutCall
		// does with the AI's z.
		rig.AddComponent<Rigidbody>().isKinematic = true;
		rig.AddComponent<AnimatorIKControl>();
		Tagged("rightWrist" + suffix, new Vector3(0.3f, 1, z), rig.transform);
		Tagged("leftWrist" + suffix, new Vector3(-0.3f, 1, z), rig.transform);
		Tagged(forwardTag, new Vector3(0, 0, z));
		Tagged(runTargetTag, new Vector3(0, 0, z));
		// Each rig's shadow is tagged "shadow" so that the options job can count the enabled
		// FS_ShadowSimple components on them.
		Tagged("shadow", new Vector3(0, 0.01f, z), rig.transform).AddComponent<FS_ShadowSimple>();
		return rig;
	}

	// Builds the scene with the PlayerPrefs given (defaults: matchIndex 1, gamesPerSet 6, ballSize 0,
	// graphicsPref 2, Language English); nothing has run yet.
	public static Match Build(string[] prefs, string prefsPath = null)
	{
		// The defaults are written first and Scene.Prefs after them, so a caller's key=value wins:
		// PlayOutCall's matchIndex=3 replaces the 1 set here.
		Scene.New(prefsPath);
		PlayerPrefs.SetInt("matchIndex", 1);
		PlayerPrefs.SetInt("freeVersion", 22222);
		PlayerPrefs.SetInt("gamesPerSet", 6);
		PlayerPrefs.SetInt("ballSize", 0);
		PlayerPrefs.SetInt("graphicsPref", 2);
		PlayerPrefs.SetInt("nativeScreenWidth", 1920);
		PlayerPrefs.SetInt("nativeScreenHeight", 1080);
		PlayerPrefs.SetString("Language", "English");
		Scene.Prefs(prefs);
		var m = new Match();
		Engine.loading = true;

		// The court: ground, lines, serve containers, the net and its tape.
		GameObject court = Scene.Make("court");
		// The ground box is 1 m thick and centred half a metre down, so its top face is the court
		// plane at y = 0; BallFsm recognises it by its name.
		var ground = Scene.Make("ground", null, court.transform, new Vector3(0, -0.5f, 0)).AddComponent<BoxCollider>();
		ground.size = new Vector3(40, 1, 60);
		ground.bounciness = 0.75f;
		// Each line is a box lineWidth wide and 1 cm high, raised 1 mm to sit just above the
		// ground, with a scale of 23.77 (2 × 11.885) for the sidelines, 8.23 (2 × 4.115) for the
		// base and service lines and 12.8 for the centre line.
		void Line(string tag, float x, float z, float length) { Tagged(tag, new Vector3(x, 0.001f, z), court.transform).transform.localScale = new Vector3(lineWidth, 0.01f, length); }
		Line("alleyLinePosX", sideline, 0, 2 * baseline);
		Line("alleyLineNegX", -sideline, 0, 2 * baseline);
		Line("baseLinePosZ", 0, baseline, 2 * sideline);
		Line("baseLineNegZ", 0, -baseline, 2 * sideline);
		Line("serveLinePosZ", 0, serviceLine, 2 * sideline);
		Line("serveLineNegZ", 0, -serviceLine, 2 * sideline);
		Line("serveLineCenter", 0, 0, 2 * serviceLine);
		// The containers start active; the match job's report lists those FindWithTag still finds,
		// which only returns active objects.
		foreach (string t in new[] { "containerDeuce0", "containerAd0", "containerDeuce1", "containerAd1" }) Tagged(t, null, court.transform);
		GameObject net = Scene.Make("net", null, court.transform, new Vector3(0, 0.45f, 0));
		// Layer 8 is the layer the controller's layerMaskNet (1 << 8 = 256) selects.
		net.layer = 8;
		net.AddComponent<BoxCollider>().size = new Vector3(12.8f, 0.9f, 0.02f);
		// The net box spans y 0 to 0.9 and the tape box 0.90 to 0.96, so the tape sits on top of
		// the net, with a bounciness of only 0.2 and netCordCollision to react to touches.
		GameObject tape = Scene.Make("netTape", null, court.transform, new Vector3(0, 0.93f, 0));
		var tapeBox = tape.AddComponent<BoxCollider>();
		tapeBox.size = new Vector3(12.8f, 0.06f, 0.03f);
		tapeBox.bounciness = 0.2f;
		tape.AddComponent<netCordCollision>();

		// The state machines the scripts find by tag.
		m.assetControl = Fsm(Tagged("assetControl"), "assetControl");
		m.audio = Fsm(Tagged("audioHits"), "audioHits");
		m.cheering = Fsm(Tagged("cheeringAudio"), "cheeringAudio");
		// The umpire sits beside the net at x 7, outside the 4.115 m sideline.
		GameObject ump = Tagged("chairUmp", new Vector3(7, 2, 0));
		ump.AddComponent<chairUmpire>();
		m.umpire = Fsm(ump, "chairUmp");

		// The UI: panels, controls, the serve speed readout, the size slider, the scaled objects.
		GameObject ui = Scene.Make("UI");
		foreach (string t in new[] { "pauseScreen", "gameScreen", "messageUI", "trophy" }) Tagged(t, null, ui.transform);
		m.joystick = Tagged("joystickControls", null, ui.transform);
		Tagged("joystickDummy", null, ui.transform);
		GameObject speed = Tagged("serveSpeed", null, ui.transform);
		speed.AddComponent<passVariable>();
		Fsm(speed, "serveSpeed");
		Tagged("sizeSlider", null, ui.transform).AddComponent<UISlider>();
		var resize = Tagged("resizeButtons", null, ui.transform).AddComponent<setButtonPositions>();
		Tagged("pauseScale", new Vector3(0, 300, 0), ui.transform).AddComponent<makeAdSpace>();
		Tagged("scoreWaypoint", new Vector3(-400, 280, 0), ui.transform).AddComponent<makeAdSpace>();
		GameObject controls = Tagged("actualControl", null, ui.transform);
		// The on-screen stick and stroke buttons that setButtonPositions lays out.
		resize.buttons = new[] { Scene.Make("stick", null, controls.transform, new Vector3(-370, -210, 0)).transform,
			Scene.Make("topspinButton", null, controls.transform, new Vector3(390, -210, 0)).transform, Scene.Make("sliceButton", null, controls.transform, new Vector3(280, -250, 0)).transform };
		Tagged("dummyControl", null, ui.transform);

		// Lighting, camera and the level-of-detail parents.
		Tagged("playerLight", new Vector3(0, 10, -10)).AddComponent<Light>();
		// Tagged MainCamera so Camera.main finds it; it starts 19 m behind the player's end and
		// 4.5 m up, behind the player's rig at z -12.2.
		m.camera = Scene.Make("Main Camera", "MainCamera", null, new Vector3(0, 4.5f, -19));
		m.camera.AddComponent<Camera>();
		m.camera.AddComponent<AudioListener>();
		m.camera.AddComponent<smoothCameraFollow>();
		GameObject lods = Tagged("manageLODs");
		var lod = lods.AddComponent<manageLOD>();
		lod.highLOD_parent = Scene.Make("highLOD", null, lods.transform);
		lod.lowLOD_parent = Scene.Make("lowLOD", null, lods.transform);
		// Each LOD parent gets a Renderer; the options job reads which parent is active after each
		// graphics button.
		lod.highLOD_parent.AddComponent<Renderer>();
		lod.lowLOD_parent.AddComponent<Renderer>();

		// The player's and the AI's rigs.
		m.player = Rig("Player", -12.2f, "", "playerForward", "runTarget");
		m.ai = Rig("AI", 12.2f, "AI", "aiForward", "aiRunTarget");
		// The racquet hangs under the player's right wrist; a trigger box of 0.3 by 0.3 by 0.05 m
		// with playerHitTrigger on it detects the ball passing through.
		GameObject racquet = Tagged("playerRacquet", new Vector3(0.6f, 1, -12.2f), m.player.transform.Find("rightWrist"));
		racquet.AddComponent<FS_ShadowSimple>();
		var racquetBox = racquet.AddComponent<BoxCollider>();
		racquetBox.isTrigger = true;
		racquetBox.size = new Vector3(0.3f, 0.3f, 0.05f);
		racquet.AddComponent<playerHitTrigger>();
		// The hit targets sit 9 m into the opposite halves: the player's at +9, the AI's at -9.
		Tagged("playerHitTarget", new Vector3(0, 0, 9));
		Tagged("aiHitTarget", new Vector3(0, 0, -9));

		// The ball prefabs and the others the scripts load.
		Resources.prefabs["Tennis_Ball"] = Ball("Tennis_Ball", 0.0335f, false);
		Resources.prefabs["Tennis_Ball_Bigger"] = Ball("Tennis_Ball_Bigger", 0.05f, false);
		Resources.prefabs["Tennis_Ball_Dummy"] = Ball("Tennis_Ball_Dummy", 0.0335f, true);
		Resources.prefabs["Tennis_Ball_Bigger_Dummy"] = Ball("Tennis_Ball_Bigger_Dummy", 0.05f, true);
		GameObject meter = new GameObject("serveMeterPS") { tag = "powerMeter" };
		meter.AddComponent<ParticleSystem>().duration = 1;
		Resources.prefabs["serveMeterPS"] = meter.MakePrefab();
		// ChallengeReplay instantiates skidMarkPS, and the challenge job finds the copy by its
		// skidMark tag; the replay prefab is bare until ChallengeJob adds ChallengeReplay to it.
		Resources.prefabs["skidMarkPS"] = new GameObject("skidMarkPS") { tag = "skidMark" }.MakePrefab();
		Resources.prefabs["ballMarker"] = new GameObject("ballMarker") { tag = "ballMarker" }.MakePrefab();
		Resources.prefabs["challengeReplayPrefab"] = new GameObject("challengeReplayPrefab").MakePrefab();

		// The controllers.
		GameObject controllers = Scene.Make("controllers");
		GameObject strokesGo = Tagged("playerStrokes", null, controllers.transform);
		m.strokes = strokesGo.AddComponent<strokeControl>();
		GameObject aiStrokesGo = Tagged("aiStrokes", null, controllers.transform);
		m.aiStrokes = aiStrokesGo.AddComponent<aiStrokeControl>();
		GameObject locoGo = Tagged("playerLocomotion", null, controllers.transform);
		locoGo.AddComponent<AudioSource>();
		m.loco = locoGo.AddComponent<locomotionControlTwo>();
		m.loco.speedArray = new float[5];
		m.loco.directionArray = new float[5];
		// Fill has to run before the next line, which uses the joystick, d-pad and slice button
		// objects it creates.
		Fill(m.loco, locoGo.transform);
		foreach (GameObject stick in new[] { m.loco.joystickControl, m.loco.dpadControl }) stick.AddComponent<VCAnalogJoystickPlaymakerUpdater>();
		Fsm(m.loco.sliceButtonHighLOD, "sliceButton");
		GameObject aiLocoGo = Tagged("aiLocomotion", null, controllers.transform);
		aiLocoGo.AddComponent<AudioSource>();
		m.aiLoco = aiLocoGo.AddComponent<aiLocomotionControl>();
		m.aiLoco.speedArray = new float[5];
		Fill(m.aiLoco, aiLocoGo.transform);
		GameObject serveGo = Tagged("serveControl", null, controllers.transform);
		m.serve = serveGo.AddComponent<serveControl>();
		Fill(m.serve, serveGo.transform);
		GameObject aiServeGo = Tagged("aiServeControl", null, controllers.transform);
		m.aiServe = aiServeGo.AddComponent<aiServeControl>();
		Fill(m.aiServe, aiServeGo.transform);
		// The AI serve state machine exists only once Fill has created it, so it is copied after
		// Fill.
		m.aiServeFSM = m.aiServe.aiServeFSM;
		GameObject machine = Tagged("ballMachine", new Vector3(0, 1, 11), controllers.transform);
		machine.AddComponent<ballMachineScript>();
		Fsm(machine, "ballMachine");

		// The match controller, last: its Awake finds the objects above.
		GameObject matchGo = new GameObject("matchController") { tag = "matchController" };
		m.mc = matchGo.AddComponent<matchControlScript>();
		// Sixty levels falling by ten: 1000, 990, ... down to 1000 - 10 × 59 = 410.
		m.mc.playerLevelArray = Enumerable.Range(0, 60).Select(i => 1000 - 10 * i).ToArray();
		// Thirty-slot flight buffers; ChallengeReplay plays arrangedBeforePosArray back one
		// position per frame and reads its last two entries, so it needs at least two.
		m.mc.beforeBouncePosArray = new Vector3[30];
		m.mc.afterBouncePosArray = new Vector3[30];
		m.mc.arrangedBeforePosArray = new Vector3[30];
		m.mc.layerMaskNet = 1 << 8;
		// The deuce side of the player's end is +x, so the server stands at x +1 there and at x -1
		// at the far end, where the sides are mirrored; both positions are 12.25 m out, behind the
		// baseline.
		m.mc.servePositionDeuce0 = new Vector3(1, 0, -12.25f);
		m.mc.servePositionAd0 = new Vector3(-1, 0, -12.25f);
		m.mc.servePositionDeuce1 = new Vector3(-1, 0, 12.25f);
		m.mc.servePositionAd1 = new Vector3(1, 0, 12.25f);
		// Returners stand 2.8 m to the side of the centre at each end, mirrored the same way.
		m.mc.returnPositionDeuce0 = new Vector3(2.8f, 0, -12);
		m.mc.returnPositionAd0 = new Vector3(-2.8f, 0, -12);
		m.mc.returnPositionDeuce1 = new Vector3(-2.8f, 0, 12);
		m.mc.returnPositionAd1 = new Vector3(2.8f, 0, 12);
		m.mc.controlSizeFactor = 1;
		m.mc.audioLevel = 1;
		m.mc.playerNameString = PlayerPrefs.GetString("player1name");
		m.mc.aiNameString = "AI";
		// Fill runs after the assignments above so those values are kept; it creates the missing
		// objects, upsellAd among them, which then starts hidden.
		Fill(m.mc, matchGo.transform);
		m.mc.upsellAd.SetActive(false);

		// What the set-up-point state machine does after "resetPoint": wait out the reaction, then set up the next point.
		m.mc.setupPointFSM.Fsm.On("resetPoint", () => m.mc.StartCoroutine(SetupPoint(m.mc)));
		Engine.Loaded();
		return m;
	}

	// An "abortPlayerPositions" sent while it waits (a challenge starting) leaves the point unset.
	static IEnumerator SetupPoint(matchControlScript mc)
	{
		int sent = mc.setupPointFSM.Fsm.events.Count;
		yield return new WaitForSeconds(mc.delayResetPoint);
		// Returning here skips everything below, so resetting keeps its value and no returner or
		// stances are set.
		if (mc.setupPointFSM.Fsm.events.LastIndexOf("abortPlayerPositions") >= sent) yield break;
		mc.displayScore();
		mc.resetting = false;
		mc.setupReturner();
		mc.setServeStances();
	}

	// Runs Awake and Start, the asset control's registration hand-shake, lets setInitialGraphics finish, and
	// starts the match as the match's state machine did.
	public static Match Start(string[] prefs, string prefsPath = null) { return Start(Build(prefs, prefsPath)); }

	// The same for a scene built already (a test's own Inspector values set on it).
	public static Match Start(Match m)
	{
		// The first step comes before the register calls, and the controller registers before the
		// serve, locomotion and stroke controllers.
		Engine.Step();
		m.mc.registerPlayer();
		m.mc.registerAI();
		m.serve.registerPlayer();
		m.serve.registerAI();
		m.aiServe.registerPlayer();
		m.aiServe.registerAI();
		m.loco.registerPlayer();
		m.aiLoco.registerAI();
		m.strokes.registerPlayer();
		m.aiStrokes.registerAI();
		Engine.Run(0.6f);
		// A matchIndex of 1000 or more leaves the match unstarted; the defaults of 1, the
		// challenge's 3 and the career's 100 all start one.
		if (PlayerPrefs.GetInt("matchIndex") < 1000)
		{
			m.mc.startMatch();
			Engine.Step();
			// Waits up to five seconds for the first point's set-up to clear resetting.
			Engine.RunUntil(() => !m.mc.resetting, 5);
		}
		return m;
	}

	[Job("match", "[key=value ...]  start a match with those PlayerPrefs")]
	public static void Run(string[] args)
	{
		Match m = Start(args);
		matchControlScript mc = m.mc;
		// The line limits are the controller's private in/out thresholds, read by reflection.
		Console.WriteLine("line limits: alleyX +" + m.Get<float>(mc, "alleyLinePosXout").ToString("F3") + " " + m.Get<float>(mc, "alleyLineNegXout").ToString("F3") +
			", baseZ +" + m.Get<float>(mc, "baseLinePosZout").ToString("F3") + " " + m.Get<float>(mc, "baseLineNegZout").ToString("F3") +
			", serveZ +" + m.Get<float>(mc, "serveLinePosZout").ToString("F3") + " " + m.Get<float>(mc, "serveLineNegZout").ToString("F3") +
			", centreX +" + m.Get<float>(mc, "serveLineCenterPosXout").ToString("F3") + " " + m.Get<float>(mc, "serveLineCenterNegXout").ToString("F3"));
		Console.WriteLine("AI serve positions: deuce0 " + Scene.F(mc.aiServePositionDeuce0) + " ad0 " + Scene.F(mc.aiServePositionAd0) + " deuce1 " + Scene.F(mc.aiServePositionDeuce1) + " ad1 " + Scene.F(mc.aiServePositionAd1));
		Console.WriteLine("server: " + (mc.whoServesIndex == 0 ? "player" : "AI") + ", box " + (mc.serveBoxIndex == 0 ? "deuce" : "ad") + ", court side " + mc.courtSideIndex);
		Console.WriteLine("serve container shown: " + string.Join(",", new[] { "containerDeuce0", "containerAd0", "containerDeuce1", "containerAd1" }.Where(t => GameObject.FindWithTag(t) != null)));
		Console.WriteLine("career: " + m.Get<bool>(mc, "isCareerMatch") + ", tier: " + (m.Get<bool>(mc, "isFutures") ? "futures" : m.Get<bool>(mc, "isChallengers") ? "challengers" : m.Get<bool>(mc, "isPros") ? "pro1" : m.Get<bool>(mc, "isSlamsMatch") ? "slams" : "-") +
			", games " + mc.gamesPlayer + "-" + mc.gamesAI + ", training: " + m.Get<bool>(mc, "isTraining") + ", umpire looked up: " + (m.Get<chairUmpire>(mc, "chairUmpireScript") != null));
		Console.WriteLine("scoreboard: points '" + mc.pointsString + "' player '" + mc.pointsStringPlayer + "' AI '" + mc.pointsStringAI + "' set '" + mc.setScoreString + "'");
		Console.WriteLine("ads: unlocked " + m.Get<bool>(mc, "isUnlockedApp") + ", kindle " + m.Get<bool>(mc, "isKindle") + ", upsell " + m.Get<bool>(mc, "useUpsellAd") + ", AdMob calls [" + string.Join("; ", AdMobAndroid.calls) + "]");
		Console.WriteLine("stat keys: " + string.Join(" ", PlayerPrefs.All.Where(p => p.Key.Contains("AI") || p.Key.Contains("Player") || p.Key.StartsWith("player1_")).Select(p => p.Key + "=" + p.Value)));
		Console.WriteLine("events:");
		// Each event is recorded as "fsmName:event"; the text before the first colon groups them,
		// and only the part after it is printed.
		foreach (var g in HutongGames.PlayMaker.Fsm.all.GroupBy(e => e.Substring(0, e.IndexOf(':'))))
			Console.WriteLine("  " + g.Key + ": " + string.Join(" ", g.Select(e => e.Substring(e.IndexOf(':') + 1))));
	}
}

// The ball's state machine, the part that the scripts leave to it: each contact with the court calls ballBounce.
public class BallFsm : MonoBehaviour
{
	/// <summary>
	/// Only contacts with the object named "ground" count as bounces, so hitting the net, the tape
	/// or the racquet does not call ballBounce; the controller is looked up by its tag on each
	/// contact.
	/// </summary>
	public void OnCollisionEnter(Collision c)
	{
		if (c.collider.gameObject.name == "ground")
			((matchControlScript)GameObject.FindWithTag("matchController").GetComponent(typeof(matchControlScript))).ballBounce();
	}
}
