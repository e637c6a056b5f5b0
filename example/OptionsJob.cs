// The options job: the pause menu's and options screen's buttons on the match scene, each a message sent by name to
// the match controller as the UI's buttons sent it, and after each what the game shows: the PlayerPrefs it wrote,
// the time scale, the panels, the camera, shadows and detail, the resolution and frame rate, the on-screen buttons.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;

public static class OptionsJob
{
	// The free build with its upsell ad, and the default control size the game's start-up saved.
	public static readonly string[] defaults = { "useUpsellAd=12345", "controlSizeFactor=0.5" };

	// A button of the pause menu or the options screen: its message, by name, to the match controller.
	public static void Press(Match m, string button) { m.mc.gameObject.SendMessage(button); }

	// The back key (Escape) released for one frame.
	public static void Escape()
	{
		Input.keyCodesUp.Add(KeyCode.Escape);
		Engine.Step();
	}

	// The PlayerPrefs as the next start of the scene gets them (floats keep their point so they stay floats).
	public static string[] Kept()
	{
		return PlayerPrefs.All.Select(p => p.Key + "=" + (p.Value is float f ? f.ToString("0.0######", CultureInfo.InvariantCulture) : "" + p.Value)).ToArray();
	}

	// The next point set up as the match does it between points; then the player's animator enters the serve stance as
	// its controller did on stroke index 1, and the server takes the ball in serve mode.
	public static void NextPoint(Match m)
	{
		m.mc.resetPoint();
		Engine.RunUntil(() => !m.mc.resetting, 5);
		m.player.GetComponent<Animator>().currentTransition = new AnimatorTransitionInfo { nameHash = Animator.StringToHash("AnyState -> Serves.serveIdle") };
		Engine.RunUntil(() => m.Get<bool>(m.serve, "serveMode"), 1);
	}

	static string Layout(setButtonPositions b)
	{
		return string.Join(" ", b.buttons.Select(t => t.gameObject.name + " " + t.localScale.x.ToString("F2") + " (" + t.localPosition.x.ToString("F0") + ", " + t.localPosition.y.ToString("F0") + ")"));
	}

	static Dictionary<string, string> lastPrefs = new Dictionary<string, string>();
	static int lastAdCall;

	static void Show(Match m, string step)
	{
		matchControlScript mc = m.mc;
		var prefs = PlayerPrefs.All.ToDictionary(p => p.Key, p => p.Value is float f ? f.ToString("0.###", CultureInfo.InvariantCulture) : "" + p.Value);
		var wrote = prefs.Where(p => !lastPrefs.TryGetValue(p.Key, out string v) || v != p.Value).Select(p => p.Key + "=" + p.Value).ToList();
		lastPrefs = prefs;
		var banner = AdMobAndroid.calls.Skip(lastAdCall).ToList();
		lastAdCall = AdMobAndroid.calls.Count;
		var panels = new[] { ("pause", mc.pauseScreenPanel), ("game", mc.gameScreenPanel), ("joystick", mc.joystickControls), ("dummy", mc.dummyControls), ("upsell", mc.upsellAd), ("challenge", mc.challengeParent) };
		var shadows = GameObject.FindGameObjectsWithTag("shadow").Concat(new[] { GameObject.FindWithTag("playerRacquet") }).Select(g => (FS_ShadowSimple)g.GetComponent(typeof(FS_ShadowSimple))).ToList();
		var lod = (manageLOD)GameObject.FindWithTag("manageLODs").GetComponent(typeof(manageLOD));
		var light = (Light)GameObject.FindWithTag("playerLight").GetComponent(typeof(Light));
		Console.WriteLine("> " + step);
		Console.WriteLine("  prefs written: " + (wrote.Any() ? string.Join(" ", wrote) : "-") + (banner.Count > 0 ? "; AdMob: " + string.Join(", ", banner) : ""));
		Console.WriteLine("  timeScale " + Time.timeScale + ", shown: " + string.Join(" ", panels.Where(p => p.Item2.activeSelf).Select(p => p.Item1)) +
			"; hidden: " + string.Join(" ", panels.Where(p => !p.Item2.activeSelf).Select(p => p.Item1)) +
			(mc.dummyControls.activeSelf ? "; dummy stick: " + (m.loco.dummyJoystick.activeSelf ? "joystick" : m.loco.dummyDpad.activeSelf ? "d-pad" : "none") : ""));
		Console.WriteLine("  camera " + Scene.F(m.camera.transform.position) + " tilt " + m.camera.transform.eulerAngles.x.ToString("F0") +
			", shadows on " + shadows.Count(s => s.enabled) + "/" + shadows.Count + ", LOD " + (lod.highLOD_parent.activeSelf ? "high" : "") + (lod.lowLOD_parent.activeSelf ? "low" : "") +
			", " + Screen.width + "x" + Screen.height + " @" + Application.targetFrameRate + " fps, fixed step " + Time.fixedDeltaTime + ", light " + light.intensity + ", volume " + AudioListener.volume);
		Console.WriteLine("  buttons: " + Layout((setButtonPositions)GameObject.FindWithTag("resizeButtons").GetComponent(typeof(setButtonPositions))) +
			"; size slider " + ((UISlider)GameObject.FindWithTag("sizeSlider").GetComponent(typeof(UISlider))).sliderValue.ToString("0.##") + ", actual stick " + (m.loco.joystickControl.activeSelf ? "joystick" : m.loco.dpadControl.activeSelf ? "d-pad" : "none"));
	}

	[Job("options", "[key=value ...]  the pause and options buttons on the match scene (free build, control size 0.5)")]
	public static void Run(string[] args)
	{
		Match m = MatchScene.Start(defaults.Concat(args).ToArray());
		matchControlScript mc = m.mc;
		lastPrefs = PlayerPrefs.All.ToDictionary(p => p.Key, p => p.Value is float f ? f.ToString("0.###", CultureInfo.InvariantCulture) : "" + p.Value);
		lastAdCall = 0;
		Show(m, "match started");
		// Each button as the screen sends it; a slider's or selector's value is set first, as the widget set it.
		foreach (string button in new[] { "pauseGame", "cameraBehind", "cameraAbove", "setLargeBall", "setSmallBall", "setLargeBall", "audioLevel=0.4 audioLevelAdjust",
			"graphicsMinimum", "graphicsMedium", "graphicsMaximum", "adjustControls", "controlsIndex=1 setControls", "controlSizeFactor=0.8 controlSize", "resetSize",
			"controlSizeFactor=0.7 controlSize", "resetControlSize", "controlSizeFactor=0.8 controlSize", "adjustControlsDone", "makeRoomForAd", "useAdSpace", "unpauseGame" })
		{
			if (button.StartsWith("audioLevel=")) mc.audioLevel = 0.4f;
			if (button.StartsWith("controlsIndex=")) PlayerPrefs.SetInt("controlsIndex", 1);
			if (button.StartsWith("controlSizeFactor=")) mc.controlSizeFactor = float.Parse(button.Substring(18, 3), CultureInfo.InvariantCulture);
			Press(m, button.Split(' ').Last());
			Show(m, button);
		}

		NextPoint(m);
		Console.WriteLine("> next point: ballSizeIndex " + mc.ballSizeIndex + ", the server holds " +
			(m.Get<GameObject>(m.serve, "tennisBallBiggerDummy").activeSelf ? "Tennis_Ball_Bigger_Dummy" : m.Get<GameObject>(m.serve, "tennisBallDummy").activeSelf ? "Tennis_Ball_Dummy" : "no ball") +
			"; the camera follows the player at " + Scene.F(m.player.transform.position) + " to " + Scene.F(m.camera.transform.position));
		m.serve.instanceBall();
		Console.WriteLine("  toss: " + mc.tennisBall.name);

		Press(m, "pauseGame");
		Escape();
		mc.quitQuestion = true;
		Escape();
		Console.WriteLine("> pauseGame, Escape, (quit question up) Escape: GUIscorePauseFSM " + string.Join(" ", mc.GUIscorePauseFSM.Fsm.events) + ", quitYesFSM " + string.Join(" ", mc.quitYesFSM.Fsm.events) + ", timeScale " + Time.timeScale);
		Press(m, "quitMatch");
		Console.WriteLine("> quitMatch: timeScale " + Time.timeScale);

		m = MatchScene.Start(Kept());
		lastAdCall = 0;
		Show(m, "the scene started again with the PlayerPrefs kept");
	}
}
