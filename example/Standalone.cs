// The scenes of the scripts that stand alone: the breakable screen, the rolling ball, the physics calibration,
// the detail levels, the ad space, the dummy drag controls and the trigger target, each with its job.
using System;
using System.Linq;
using UnityEngine;

// The breakable screen: a box-collided screen with its looping audio, its audio state machine (it plays
// crashSound on "playAudio") and a child "screen"; a ball is thrown at it and a camera clicks it.
public class BreakableScreenScene
{
	/// <summary>
	/// The component under test; Show reads its broken flag and Build sets its durability,
	/// materials, colours and sounds.
	/// </summary>
	public ixdalioBreakableScreen script;
	public Renderer screen;
	public AudioSource audio;
	public PlayMakerFSM fsm;
	public Rigidbody ball;
	public Camera camera;

	/// <summary>
	/// Every part is set up before any frame runs, because Scene.New has just reset the engine. The
	/// durability argument goes straight onto the script, and the job's default is 5.
	/// </summary>
	public static BreakableScreenScene Build(float durability = 5)
	{
		Scene.New();
		var s = new BreakableScreenScene();
		// Sits 5 m in front of the screen at the same height. With Unity's default facing of +z,
		// the ray through the middle of the view meets the screen's box at (0, 1, 0).
		s.camera = Scene.Add<Camera>(Scene.Make("Main Camera", "MainCamera", null, new Vector3(0, 1, -5)));
		GameObject g = Scene.Make("breakableScreen", null, null, new Vector3(0, 1, 0));
		Scene.Add<BoxCollider>(g).size = new Vector3(2, 1.2f, 0.1f);
		s.audio = Scene.Add<AudioSource>(g);
		// The loop is set playing before the script is added, so the scene starts with the
		// screen's sound already running. Show then lists the audio calls made after that.
		s.audio.loop = true;
		s.audio.Play();
		s.fsm = Scene.Add<PlayMakerFSM>(g);
		s.fsm.FsmName = "screenAudio";
		s.screen = Scene.Add<MeshRenderer>(Scene.Make("screen", null, g.transform, new Vector3(0, 1, -0.06f)));
		s.screen.sharedMaterial = new Material { name = "screen" };
		s.script = Scene.Add<ixdalioBreakableScreen>(g);
		s.script.durability = durability;
		s.script.brokenScreen = new Material { name = "brokenScreen" };
		s.script.colorChoices = new[] { Color.white, new Color(1, 0, 0), new Color(0, 1, 0), new Color(0, 0, 1) };
		s.script.stopOnCrash = s.script.randomFlipTexture = true;
		s.script.crashSound = new AudioClip { name = "crash" };
		s.script.impactSound = new AudioClip { name = "impact" };
		// The state machine's answer to "playAudio" is given here as a one-shot of crashSound. It
		// lands in audio.calls, where Show prints it.
		s.fsm.Fsm.On("playAudio", () => s.audio.PlayOneShot(s.script.crashSound));
		// Parked at (3, 1, -2), to the side of the screen, and kinematic. It cannot touch the
		// screen until Throw frees it.
		GameObject b = Scene.Make("ball", null, null, new Vector3(3, 1, -2));
		Scene.Add<SphereCollider>(b).radius = 0.1f;
		s.ball = Scene.Add<Rigidbody>(b);
		s.ball.mass = 0.2f;
		s.ball.isKinematic = true;
		return s;
	}

	// Throws the ball straight at the screen from 0.3 m in front of it, and runs until it has rebounded.
	public void Throw(float speed)
	{
		// Freed only for the throw. The ball starts 0.15 m from the box's front face at z = -0.05,
		// since the ball's radius is 0.1. At speed 2 it reaches the face in about 0.075 s.
		ball.isKinematic = false;
		ball.position = new Vector3(0, 1, -0.3f);
		ball.velocity = new Vector3(0, 0, speed);
		// A negative z velocity means the ball has bounced back off the screen. The limit of 1
		// ends the run if it never does, for example when the script stops it.
		Engine.RunUntil(() => ball.velocity.z < 0, 1);
		// Made kinematic and parked again, so the next throw starts clean and the ball cannot
		// drift into the screen between throws.
		ball.isKinematic = true;
		ball.position = new Vector3(3, 1, -2);
	}

	// A mouse click at a screen point: Unity sends OnMouseDown to the collider the camera's ray meets.
	public void Click(Vector3 at)
	{
		// Only the first collider within 100 m gets the message. A click that meets nothing does
		// nothing, and DontRequireReceiver keeps a target without OnMouseDown from raising an
		// error.
		if (Physics.Raycast(camera.ScreenPointToRay(at), out RaycastHit hit, 100)) hit.collider.gameObject.SendMessage("OnMouseDown", SendMessageOptions.DontRequireReceiver);
	}

	public string Show()
	{
		Material m = screen.sharedMaterial;
		// Colour and texture scale and offset are read from the shared material. This shows
		// whatever material the script has put on the screen, such as brokenScreen.
		string shown = string.Format("material {0}, colour {1}, scale ({2}, {3}), offset ({4:F3}, {5:F3}), broken {6}; audio [{7}]; events [{8}]",
			m.name, m.color, m.mainTextureScale.x, m.mainTextureScale.y, m.mainTextureOffset.x, m.mainTextureOffset.y, script.broken, string.Join(", ", audio.calls), string.Join(", ", fsm.Fsm.events));
		// The audio calls and events are cleared after printing. Each printed line then shows only
		// what happened since the previous Show.
		audio.calls.Clear();
		fsm.Fsm.events.Clear();
		return shown;
	}

	[Job("breakable-screen", "[soft=2] [hard=8] [durability=5]: throws a ball softly and hard at the screen, then clicks it")]
	public static void Run(string[] args)
	{
		// Each argument falls back to its default when absent. For example, no durability=
		// argument builds with 5.
		var s = Build(float.Parse(Scene.Arg(args, "durability", "5")));
		// Lets the scene run for 0.2 s before the first print, so the start line shows the state
		// after its first frames.
		Engine.Run(0.2f);
		Console.WriteLine("start:        " + s.Show());
		s.Throw(float.Parse(Scene.Arg(args, "soft", "2")));
		Console.WriteLine("soft hit:     " + s.Show());
		s.Throw(float.Parse(Scene.Arg(args, "hard", "8")));
		Console.WriteLine("hard hit:     " + s.Show());
		// Three 0.1 s steps after the hard hit show how the screen's look changes over time, not
		// just at the moment of impact.
		for (int i = 0; i < 3; i++) { Engine.Run(0.1f); Console.WriteLine("  flicker:    " + s.Show()); }
		// The middle of the screen, which the camera's ray carries onto the breakable screen's
		// box.
		s.Click(new Vector3(Screen.width / 2, Screen.height / 2));
		Console.WriteLine("click:        " + s.Show());
		Engine.Run(0.2f);
		Console.WriteLine("0.2 s later:  " + s.Show());
		// The hard throw is repeated after the click and the wait, to show how the screen answers
		// a hit in that later state.
		s.Throw(float.Parse(Scene.Arg(args, "hard", "8")));
		Console.WriteLine("hard again:   " + s.Show());
	}
}

// The rolling ball on a floor, the main camera orbiting it, and a Respawner watching a pin; the pin's prefab
// waits under an inactive holder, as a prefab outside the scene.
public class RollingBallScene
{
	public Rigidbody ball;
	public chipOffBallOrbit orbit;
	public Respawner respawner;

	public static RollingBallScene Build()
	{
		Scene.New();
		var s = new RollingBallScene();
		// The floor is 1 m thick and centred at y = -0.5, so its top is y = 0. The default sphere
		// collider of radius 0.5 at y = 0.5 rests on it.
		Scene.Add<BoxCollider>(Scene.Make("floor", null, null, new Vector3(0, -0.5f, 0))).size = new Vector3(200, 1, 200);
		GameObject b = Scene.Make("RollingBall", null, null, new Vector3(0, 0.5f, 0));
		Scene.Add<SphereCollider>(b);
		s.ball = Scene.Add<Rigidbody>(b);
		s.ball.mass = 10;
		// A mass of 10 and a drag of 3 set how fast the held keys can push the ball and how soon
		// it slows.
		s.ball.drag = 3;
		Scene.Add<RollingBall>(b);
		GameObject cam = Scene.Make("Main Camera", "MainCamera", null, new Vector3(0, 2.5f, -10));
		Scene.Add<Camera>(cam);
		s.orbit = Scene.Add<chipOffBallOrbit>(cam);
		s.orbit.target = b.transform;
		s.orbit.displaceY = 2;
		// The holder is inactive, so the prefab under it, placed at y = -50, takes no part in the
		// scene. It only serves as the Respawner's replace.
		GameObject holder = Scene.Make("prefabs");
		holder.SetActive(false);
		GameObject prefab = Scene.Make("pin", null, holder.transform, new Vector3(0, -50, 0));
		Scene.Add<BoxCollider>(prefab);
		GameObject pin = Scene.Make("pin", null, null, new Vector3(3, 1, 12));
		// The pin is scaled and turned 45 degrees. The printed scale and yaw before and after
		// respawning then show what the replacement keeps.
		pin.transform.localScale = new Vector3(0.5f, 2, 0.5f);
		pin.transform.rotation = Quaternion.Euler(0, 45, 0);
		Scene.Add<BoxCollider>(pin);
		s.respawner = Scene.Add<Respawner>(Scene.Make("respawner"));
		s.respawner.target = pin.transform;
		s.respawner.replace = prefab.transform;
		return s;
	}

	public string Show()
	{
		return string.Format("t={0:F2} ball {1} camera {2} yaw {3:F0} pitch {4:F0} distance {5:F2}", Time.time, Scene.F(ball.position),
			Scene.F(orbit.transform.position), orbit.transform.eulerAngles.y, orbit.transform.eulerAngles.x, orbit.distance);
	}

	[Job("rolling-ball", ": holds w, then w+d, drags the middle button, scrolls, and knocks the pin out")]
	public static void Run(string[] args)
	{
		var s = Build();
		// One frame first, so Start methods have run and the orbit camera has placed itself before
		// the start line.
		Engine.Step();
		Console.WriteLine("start          " + s.Show());
		// A key stays held as long as it is in Input.keys. Adding "d" later gives w+d, and Clear
		// releases both.
		Input.keys.Add("w");
		for (int i = 0; i < 4; i++) { Engine.Run(0.25f); Console.WriteLine("w              " + s.Show()); }
		Input.keys.Add("d");
		for (int i = 0; i < 2; i++) { Engine.Run(0.25f); Console.WriteLine("w+d            " + s.Show()); }
		Input.keys.Clear();
		// Middle button 2 goes down with the mouse axes set and is held for 0.2 s. The button-up
		// then gets its own Step, so the release is seen in a frame before the further run.
		Input.mouseDown.Add(2);
		Input.axes["Mouse X"] = 2; Input.axes["Mouse Y"] = -1;
		Engine.Run(0.2f);
		Input.mouseUp.Add(2);
		Engine.Step();
		Engine.Run(0.2f);
		Console.WriteLine("middle drag    " + s.Show());
		Input.axes.Clear();
		// The scroll wheel value is set for exactly one Step and then cleared, so one notch of 0.1
		// is applied once.
		Input.axes["Mouse ScrollWheel"] = 0.1f;
		Engine.Step();
		Input.axes.Clear();
		Console.WriteLine("scroll 0.1     " + s.Show());
		Transform pin = s.respawner.target;
		Console.WriteLine("pin            " + pin.gameObject.name + " at " + Scene.F(pin.position) + " scale " + Scene.F(pin.localScale) + " yaw " + pin.eulerAngles.y.ToString("F0"));
		// The pin is destroyed and one frame is run. The target is then read again, so the line
		// shows whatever the Respawner now points at.
		UnityEngine.Object.Destroy(pin.gameObject);
		Engine.Step();
		pin = s.respawner.target;
		Console.WriteLine("respawned      " + pin.gameObject.name + " at " + Scene.F(pin.position) + " scale " + Scene.F(pin.localScale) + " yaw " + pin.eulerAngles.y.ToString("F0"));
	}
}

// What the ball's own state machine does on landing: tells the calibration where it bounced (the first
// bounce is kept here for printing).
public class BallBounceReporter : MonoBehaviour
{
	public GameObject calibration;
	public Vector3 firstBounce;
	/// <summary>
	/// -1 means no bounce yet. Time.time is never negative, so the first collision always replaces
	/// it.
	/// </summary>
	public float firstBounceAt = -1;
	public void OnCollisionEnter(Collision c)
	{
		// Only the first contact point and time are kept. Every collision, including later
		// bounces, is still passed to the calibration as "ballBounce".
		if (firstBounceAt < 0) { firstBounce = c.contacts[0].point; firstBounceAt = Time.time; }
		calibration.SendMessage("ballBounce", c.contacts[0].point);
	}
}

// The calibration scene: a court floor, a target, the two debug texts, and the create-ball state machine, which
// on "instanceBall" makes a ball at the launcher from its prefab and hands it over with "setTennisBall".
public class CalibrationScene
{
	public physicsCalibrationScript script;
	public GameObject target, ball;
	public GUIText speed, timer;
	public Vector3 landed, launchForce;
	public float flight;

	public static CalibrationScene Build(float targetX = 2, float targetZ = 10)
	{
		Scene.New();
		var s = new CalibrationScene();
		// The court's top is y = 0, 30 m wide and 60 m long. The ball launched at z = -11 and a
		// target at the default z = 10 both lie on it.
		Scene.Add<BoxCollider>(Scene.Make("court", null, null, new Vector3(0, -0.5f, 0))).size = new Vector3(30, 1, 60);
		s.target = Scene.Make("ballTarget", null, null, new Vector3(targetX, 0, targetZ));
		s.speed = Scene.Add<GUIText>(Scene.Make("debugOnScreen"));
		s.timer = Scene.Add<GUIText>(Scene.Make("debugOnScreen2"));
		GameObject g = Scene.Make("calibration");
		PlayMakerFSM fsm = Scene.Add<PlayMakerFSM>(g);
		fsm.FsmName = "createBall";
		s.script = Scene.Add<physicsCalibrationScript>(g);
		s.script.createBallFSM = fsm;
		s.script.ballTarget = s.target;
		s.script.debugOnScreen = s.speed.gameObject;
		s.script.debugOnScreen2 = s.timer.gameObject;
		GameObject holder = Scene.Make("prefabs");
		holder.SetActive(false);
		GameObject prefab = Scene.Make("tennisBall", null, holder.transform);
		Scene.Add<SphereCollider>(prefab).radius = 0.033f;
		prefab.GetComponent<SphereCollider>().bounciness = 0.7f;
		// The ConstantForce is where the spin force shows. Launch reads it right after the ball is
		// made, and Run reads it again after the bounce.
		Scene.Add<Rigidbody>(prefab).mass = 0.06f;
		Scene.Add<ConstantForce>(prefab);
		Scene.Add<BallBounceReporter>(prefab).calibration = g;
		fsm.Fsm.On("instanceBall", () =>
		{
			// The ball is made at the launcher point (0, 1, -11). tennisBall is set before
			// "setTennisBall" is sent, so the script's handler finds the new ball.
			s.ball = (GameObject)UnityEngine.Object.Instantiate(prefab, new Vector3(0, 1, -11), Quaternion.identity);
			s.script.tennisBall = s.ball;
			g.SendMessage("setTennisBall");
		});
		return s;
	}

	// Sends "instanceBall" and runs until the ball first comes down.
	public void Launch(float topspin, float sidespin, bool dropShot)
	{
		// The spin and drop-shot settings must be in place before "instanceBall" is sent, since
		// the launch is computed from them.
		script.topspin = topspin; script.sidespin = sidespin; script.isDropShot = dropShot;
		float start = Time.time;
		script.gameObject.SendMessage("instanceBall");
		// The ball is read straight after the send. This depends on the instanceBall handler
		// having made the ball during that same SendMessage.
		launchForce = ball.constantForce.force;
		var bounce = ball.GetComponent<BallBounceReporter>();
		// The wait stops at the first bounce or after a limit of 5. Flight is measured from before
		// the launch, so it includes any frames the launch takes.
		Engine.RunUntil(() => bounce.firstBounceAt >= 0, 5);
		landed = bounce.firstBounce;
		flight = bounce.firstBounceAt - start;
	}

	[Job("calibrate", "[topspin=0] [sidespin=0] [drop=0] [x=2] [z=10]: launches a ball toward the target and shows where it came down")]
	public static void Run(string[] args)
	{
		var s = Build(float.Parse(Scene.Arg(args, "x", "2")), float.Parse(Scene.Arg(args, "z", "10")));
		Engine.Step();
		// Only "drop=1" makes a drop shot. Any other value, including none, gives a normal shot.
		s.Launch(float.Parse(Scene.Arg(args, "topspin", "0")), float.Parse(Scene.Arg(args, "sidespin", "0")), Scene.Arg(args, "drop", "0") == "1");
		var p = s.script;
		Console.WriteLine("events: " + string.Join(", ", HutongGames.PlayMaker.Fsm.all));
		Console.WriteLine("target " + Scene.F(s.target.transform.position) + ", time in air goal " + p.ballTimeInAirGoal.ToString("F3") + " s, speed goal " + p.ballSpeedGoal.ToString("F2") + " m/s");
		Console.WriteLine("launch velocity " + Scene.F(new Vector3(p.initBallXvelocity, p.initBallYvelocity, p.initBallZvelocity)) + ", spin force " + Scene.F(s.launchForce));
		// The miss distance is the straight-line gap. For example, landing at (2.3, 0, 10.4) with
		// the target at (2, 0, 10) prints 0.50.
		Console.WriteLine("came down at " + Scene.F(s.landed) + " after " + s.flight.ToString("F2") + " s, " + (s.landed - s.target.transform.position).magnitude.ToString("F2") + " m from the target");
		Console.WriteLine("after the bounce: spin force " + Scene.F(s.ball.constantForce.force) + ", speed shown " + s.speed.text);
	}
}

// The detail levels: a court holding manageLOD with its two parents, and NGUI buttons with nguiLOD_manage.
public class LodScene
{
	public GameObject court, high, low;

	public static LodScene Build()
	{
		Scene.New();
		var s = new LodScene();
		s.court = Scene.Make("court");
		// The court stays inactive while it is built. Unity holds back Awake and OnEnable of
		// manageLOD until the SetActive(true) below, when both parents are assigned.
		s.court.SetActive(false);
		GameObject holder = Scene.Make("stadium", null, s.court.transform);
		s.high = Scene.Make("highLOD", null, holder.transform);
		s.low = Scene.Make("lowLOD", null, holder.transform);
		Scene.Add<MeshRenderer>(s.high).sharedMaterial = new Material { name = "stadiumHigh" };
		Scene.Add<MeshRenderer>(s.low).sharedMaterial = new Material { name = "stadiumLow" };
		manageLOD m = Scene.Add<manageLOD>(holder);
		m.highLOD_parent = s.high;
		m.lowLOD_parent = s.low;
		s.court.SetActive(true);
		return s;
	}

	// A button with its sprite and its low-detail stand-in, enabled once graphicsPref is set.
	public static (UISprite sprite, GameObject lowLOD) Button(int graphicsPref, bool disableMe)
	{
		// graphicsPref is saved before the button is activated. The button's scripts start only on
		// that activation, so they can read the value.
		PlayerPrefs.SetInt("graphicsPref", graphicsPref);
		GameObject g = Scene.Make("button");
		// The button is inactive while built, for the same reason as the court: nguiLOD_manage
		// wakes only once its sprite, low-detail object and disableMe are set.
		g.SetActive(false);
		GameObject low = Scene.Make("buttonLow", null, g.transform);
		var n = Scene.Add<nguiLOD_manage>(g);
		n.NGUI_sprite = Scene.Add<UISprite>(g);
		n.lowLOD_go = low;
		n.disableMe = disableMe;
		g.SetActive(true);
		return (n.NGUI_sprite, low);
	}

	public string Show() { return "highLOD active " + high.activeSelf + ", lowLOD active " + low.activeSelf; }

	[Job("lod", ": broadcasts lowLOD and highLOD over the court, and enables NGUI buttons at each graphicsPref")]
	public static void Run(string[] args)
	{
		var s = Build();
		Console.WriteLine("start:            " + s.Show() + "; materials " + s.high.renderer.sharedMaterial.name + ", " + s.low.renderer.sharedMaterial.name);
		s.court.BroadcastMessage("lowLOD");
		Console.WriteLine("lowLOD broadcast:  " + s.Show());
		s.court.BroadcastMessage("highLOD");
		Console.WriteLine("highLOD broadcast: " + s.Show());
		// Tries graphicsPref 0, 1 and 2 without disableMe, then 0 with it. Each button is a new
		// object, so earlier ones do not affect later lines.
		foreach (var (pref, disable) in new[] { (0, false), (1, false), (2, false), (0, true) })
		{
			var b = Button(pref, disable);
			Console.WriteLine("button graphicsPref " + pref + (disable ? " disableMe" : "") + ": sprite enabled " + b.sprite.enabled + ", low-detail active " + b.lowLOD.activeSelf);
		}
	}
}

// The ad space: a panel with makeAdSpace per keyInt, moved for the banner and put back.
public static class AdSpaceScene
{
	public static makeAdSpace Panel(int keyInt, float y = 100)
	{
		var a = Scene.Add<makeAdSpace>(Scene.Make("panel" + keyInt, null, null, new Vector3(0, y, 0)));
		a.keyInt = keyInt;
		return a;
	}

	[Job("ad-space", ": makes room for the banner (keyInt 0 with and without isIpad 1111, keyInt 1), twice, then puts the panels back")]
	public static void Run(string[] args)
	{
		foreach (var (key, ipad) in new[] { (0, 0), (0, 1111), (1, 0) })
		{
			// Each case starts from a fresh scene and fresh PlayerPrefs, so isIpad and the panel's
			// position cannot carry over.
			Scene.New();
			PlayerPrefs.SetInt("isIpad", ipad);
			makeAdSpace a = Panel(key);
			string ys = "y " + a.transform.localPosition.y;
			a.SendMessage("makeRoomForAd");
			ys += ", makeRoomForAd " + a.transform.localPosition.y;
			// Sent a second time to show whether a repeated request moves the panel again or
			// leaves it.
			a.SendMessage("makeRoomForAd");
			ys += ", again " + a.transform.localPosition.y;
			a.SendMessage("useAdSpace");
			Console.WriteLine("keyInt " + key + " isIpad " + ipad + ": " + ys + ", useAdSpace " + a.transform.localPosition.y);
		}
	}
}

// The dummy controls: a perspective camera over an NGUI root (960x640 units scaled to the screen) holding a
// draggable control with its collider on layer 8; the screen is 1920x1280.
public class DragControlsScene
{
	public moveDummyControls control;

	public static DragControlsScene Build()
	{
		Scene.New();
		Screen.width = 1920; Screen.height = 1280;
		var s = new DragControlsScene();
		Camera cam = Scene.Add<Camera>(Scene.Make("uiCamera", null, null, new Vector3(0, 0, -1)));
		GameObject root = Scene.Make("UIRoot");
		// The scale is 2/640 = 0.003125. The root's 640 units of height become 2 world units, and
		// the 100-unit box becomes 0.3125 m across.
		root.transform.localScale = Vector3.one * (2f / 640);
		GameObject g = Scene.Make("dummyStick", null, root.transform);
		g.layer = 8;
		BoxCollider box = Scene.Add<BoxCollider>(g);
		box.size = new Vector3(100, 100, 1);
		s.control = Scene.Add<moveDummyControls>(g);
		s.control.cameraForRay = cam;
		// 1 << 8 = 256, the bit for layer 8, the control's layer. Rays cast with this mask ignore
		// everything else.
		s.control.layerMask = 1 << 8;
		s.control.myCollider = box;
		return s;
	}

	// One frame with one touch in the given phase at a screen point, or with no touch.
	public static void Touch(TouchPhase phase, float x, float y)
	{
		// Sets exactly one touch for the coming frame. It stays in Input.touches until replaced,
		// which is why Lift clears it.
		Input.touches = new[] { new Touch { phase = phase, position = new Vector2(x, y) } };
		Engine.Step();
	}
	public static void Lift() { Input.touches = new Touch[0]; Engine.Step(); }

	[Job("drag-controls", ": drags the dummy control with a touch, lets go, then drags from a point that misses it")]
	public static void Run(string[] args)
	{
		var s = Build();
		Func<string> at = () => "control at " + Scene.F(s.control.transform.localPosition);
		Engine.Step();
		Console.WriteLine("screen " + Screen.width + "x" + Screen.height + ", " + at());
		// (960, 640) is the middle of the 1920x1280 screen. The camera at z = -1 sends that ray
		// through the control at the root's origin.
		Touch(TouchPhase.Began, 960, 640);
		Console.WriteLine("touch began on it at (960, 640):   " + at());
		Touch(TouchPhase.Moved, 1060, 690);
		Console.WriteLine("moved to (1060, 690):              " + at());
		Touch(TouchPhase.Moved, 900, 540);
		Console.WriteLine("moved to (900, 540):               " + at());
		Touch(TouchPhase.Ended, 900, 540);
		// Ended is followed by a frame with no touch, so the control sees the finger gone before
		// the next touch begins.
		Lift();
		Console.WriteLine("ended:                             " + at());
		// (100, 100) lies far outside the control's 0.3125 m box, so this drag begins on nothing.
		Touch(TouchPhase.Began, 100, 100);
		Touch(TouchPhase.Moved, 400, 300);
		Console.WriteLine("touch at (100, 100) moved (400, 300): " + at());
	}
}

// The target: a trigger box with its audio and renderer, and a ball carrying strokeDistance thrown through it.
public class TargetScene
{
	public targetTriggered target;
	public Rigidbody ball;

	public static TargetScene Build()
	{
		Scene.New();
		var s = new TargetScene();
		GameObject g = Scene.Make("target", null, null, new Vector3(0, 1, 5));
		// A 2 x 2 x 1 trigger centred at (0, 1, 5). The ball passes through it and is not stopped.
		Scene.Add<BoxCollider>(g).isTrigger = true;
		g.GetComponent<BoxCollider>().size = new Vector3(2, 2, 1);
		Scene.Add<MeshRenderer>(g);
		Scene.Add<AudioSource>(g);
		s.target = Scene.Add<targetTriggered>(g);
		GameObject b = Scene.Make("ball");
		Scene.Add<SphereCollider>(b).radius = 0.1f;
		s.ball = Scene.Add<Rigidbody>(b);
		// Without gravity and drag-free, the thrown ball flies in a straight line at constant
		// speed.
		s.ball.useGravity = false;
		s.ball.isKinematic = true;
		Scene.Add<strokeDistance>(b);
		return s;
	}

	// Throws the ball from x=-1 through the target and on for 0.8 s.
	public void Throw()
	{
		ball.isKinematic = false;
		ball.position = new Vector3(-1, 1, 0);
		// From x = -1, at 2 m/s across and 10 m/s forward, it reaches z = 5 after 0.5 s at x = 0,
		// the target's centre. After 0.8 s it ends at (0.6, 1, 8).
		ball.velocity = new Vector3(2, 0, 10);
		Engine.Run(0.8f);
	}

	[Job("target", ": throws a ball carrying strokeDistance through the trigger target twice")]
	public static void Run(string[] args)
	{
		var s = Build();
		for (int i = 1; i <= 2; i++)
		{
			// The log and the audio calls are cleared before each throw, so the second throw's
			// line does not include the first's.
			Debug.log.Clear();
			s.target.audio.calls.Clear();
			s.Throw();
			// Shows the first eight logged values, then how many entries the throw left.
			Console.WriteLine("throw " + i + ": strokeDistance printed x " + string.Join(" ", Debug.log.Take(8)) + " ... (" + Debug.log.Count + " frames)");
			Console.WriteLine("  audio [" + string.Join(", ", s.target.audio.calls) + "], renderer enabled " + s.target.renderer.enabled + ", triggered " + s.target.triggered);
		}
	}
}
