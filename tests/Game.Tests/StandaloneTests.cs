// The stand-alone scripts through their scenes: breakable screen, rolling ball, calibration, detail levels,
// ad space, dummy drag controls, trigger target.
using System.Linq;
using UnityEngine;
using Xunit;

public class StandaloneTests
{
	[Fact]
	public void BreakableScreen_SoftHitOnlySounds_HardHitBreaks_ClickResets()
	{
		var s = BreakableScreenScene.Build(5);
		Engine.Run(0.1f);
		// The log is cleared after 0.1 seconds so that only the sounds of the throws are checked.
		s.audio.calls.Clear();
		s.Throw(2);
		Assert.Equal("screen (Instance)", s.screen.sharedMaterial.name);
		// A throw of 2 keeps the screen material and plays exactly one impact sound.
		Assert.StartsWith("PlayOneShot impact 0.6", Assert.Single(s.audio.calls));
		s.audio.calls.Clear();
		Material original = s.screen.sharedMaterial;
		s.Throw(8);
		// The texture offset of the unbroken material is captured just as it is swapped out.
		Vector2 frozen = original.mainTextureOffset;
		Assert.Equal("brokenScreen (Instance)", s.screen.sharedMaterial.name);
		// A throw of 8 breaks the screen: playback stops before the crash one-shot plays.
		Assert.Equal(new[] { "Stop", "PlayOneShot crash 1" }, s.audio.calls);
		Engine.Run(0.3f);
		// After 0.3 seconds the broken material's colour is no longer white.
		Assert.NotEqual(Color.white.ToString(), s.screen.sharedMaterial.color.ToString());
		s.Throw(8);
		Assert.Equal(new[] { "playAudio" }, s.fsm.Fsm.events);
		// A hard throw on a broken screen only sends playAudio to the FSM, and the old material's
		// offset stays frozen.
		Assert.Equal(frozen, original.mainTextureOffset);
		s.Click(new Vector3(Screen.width / 2, Screen.height / 2));
		Assert.False(s.script.broken);
		Assert.Equal("screen (Instance)", s.screen.sharedMaterial.name);
		Assert.Equal("Play", s.audio.calls.Last());
		Engine.Step();
		// A click at the screen centre restores the material and plays audio, and the offset
		// starts moving again on the next step.
		Assert.NotEqual(frozen, s.screen.sharedMaterial.mainTextureOffset);
	}

	[Fact]
	public void RollingBall_KeysPushAndYaw_CameraFollowsAndClampsPitch_RespawnerReplacesTarget()
	{
		var s = RollingBallScene.Build();
		Engine.Step();
		Input.keys.Add("up");
		Engine.Run(0.5f);
		Assert.True(s.ball.position.z > 1 && Mathf.Abs(s.ball.position.x) < 1e-3f);
		// Holding up drives the ball along +z with x within 0.001 of zero. The orbit stays 10
		// units behind in z, within 1.
		Assert.Equal(-10, s.orbit.transform.position.z - s.ball.position.z, 1);
		Input.keys.Add("right");
		Engine.Step();
		// A single step with right held turns the yaw by 5 degrees.
		Assert.Equal(5, s.orbit.transform.eulerAngles.y, 1);
		Input.keys.Clear();
		Input.mouseDown.Add(2);
		Input.axes["Mouse Y"] = -10;
		Engine.Run(0.2f);
		// Mouse button 2 with Mouse Y at -10 drives the pitch only as far as 80 degrees.
		Assert.Equal(80, s.orbit.transform.eulerAngles.x, 1);
		Transform pin = s.respawner.target;
		Object.Destroy(pin.gameObject);
		Engine.Step();
		Assert.Equal("pin(Clone)", s.respawner.target.gameObject.name);
		Assert.Equal(pin.position, s.respawner.target.position);
		// One step after the target is destroyed, the respawner holds a pin clone with the
		// destroyed pin's position and scale.
		Assert.Equal(pin.localScale, s.respawner.target.localScale);
	}

	[Fact]
	public void Calibrate_BallComesDownNearTarget_BounceHalvesLiftAndDropsSideForces()
	{
		var s = CalibrationScene.Build(2, 10);
		Engine.Step();
		s.Launch(1, 1, false);
		Assert.Equal(new[] { "createBall:instanceBall" }, HutongGames.PlayMaker.Fsm.all);
		Assert.True((s.landed - s.target.transform.position).magnitude < 0.5f);
		Assert.Equal(s.script.ballTimeInAirGoal, s.flight, 1);
		Assert.Equal(new Vector3(0.18f, -0.9f, 0), s.launchForce);
		// The bounce halves the vertical force from -0.9 to -0.45 and drops the 0.18 side force to
		// zero.
		Assert.Equal(new Vector3(0, -0.45f, 0), s.ball.constantForce.force);
		Assert.EndsWith("mph", s.speed.text);
	}

	[Fact]
	public void Calibrate_DropShotSlowsTheBallAndStillLandsNearTarget()
	{
		var s = CalibrationScene.Build(-3, 4);
		Engine.Step();
		s.Launch(0, 0, true);
		// The drop shot sets a speed goal between 3 and 12 and pushes along -z, yet it still lands
		// within 0.5 of the target.
		Assert.InRange(s.script.ballSpeedGoal, 3, 12);
		Assert.True(s.launchForce.z < 0);
		Assert.True((s.landed - s.target.transform.position).magnitude < 0.5f);
	}

	[Fact]
	public void Lod_BroadcastSwitchesParents_ButtonsFollowGraphicsPref()
	{
		var s = LodScene.Build();
		s.court.BroadcastMessage("lowLOD");
		Assert.True(!s.high.activeSelf && s.low.activeSelf);
		s.court.BroadcastMessage("highLOD");
		Assert.True(s.high.activeSelf && !s.low.activeSelf);
		var b = LodScene.Button(1, false);
		Assert.True(!b.sprite.enabled && b.lowLOD.activeSelf);
		b = LodScene.Button(2, false);
		Assert.True(b.sprite.enabled && !b.lowLOD.activeSelf);
		b = LodScene.Button(0, true);
		// Button(1, false) shows lowLOD with no sprite, while Button(2, false) and Button(0, true)
		// show the sprite without lowLOD.
		Assert.True(b.sprite.enabled && !b.lowLOD.activeSelf);
	}

	[Fact]
	public void AdSpace_ShiftsOnceByKeyAndIpad_UseAdSpacePutsBack()
	{
		Scene.New();
		PlayerPrefs.SetInt("isIpad", 1111);
		makeAdSpace a = AdSpaceScene.Panel(0), b = AdSpaceScene.Panel(1);
		// A second makeRoomForAd on a gives no further shift: a ends at 35 and b at 20.
		a.makeRoomForAd(); a.makeRoomForAd(); b.makeRoomForAd();
		Assert.Equal(35, a.transform.localPosition.y);
		Assert.Equal(20, b.transform.localPosition.y);
		a.useAdSpace();
		// useAdSpace moves a to 100.
		Assert.Equal(100, a.transform.localPosition.y);
	}

	[Fact]
	public void DragControls_TouchOnColliderDragsScaled_EndReleases_MissMovesNothing()
	{
		try
		{
			var s = DragControlsScene.Build();
			Engine.Step();
			DragControlsScene.Touch(TouchPhase.Began, 960, 640);
			DragControlsScene.Touch(TouchPhase.Moved, 1060, 690);
			// A touch that starts on the collider and moves by (100, 50) pixels moves the control
			// by (50, 25), half the pixel distance.
			Assert.Equal(new Vector3(50, 25, 0), s.control.transform.localPosition);
			DragControlsScene.Touch(TouchPhase.Ended, 1060, 690);
			DragControlsScene.Lift();
			DragControlsScene.Touch(TouchPhase.Began, 100, 100);
			DragControlsScene.Touch(TouchPhase.Moved, 400, 300);
			// After the touch ends and the finger lifts, a touch that starts at (100, 100) misses,
			// and dragging it leaves the control where it was.
			Assert.Equal(new Vector3(50, 25, 0), s.control.transform.localPosition);
		}
		finally { Screen.width = 960; Screen.height = 640; }
	}

	[Fact]
	public void Target_FirstEntryOnlyPlaysAndHides_StrokeDistancePrintsX()
	{
		var s = TargetScene.Build();
		s.Throw();
		Assert.Equal(new[] { "Play" }, s.target.audio.calls);
		// The first entry plays the sound once and hides the renderer.
		Assert.False(s.target.renderer.enabled);
		s.target.renderer.enabled = true;
		Debug.log.Clear();
		s.Throw();
		Assert.Single(s.target.audio.calls);
		Assert.True(s.target.renderer.enabled);
		Assert.Equal(40, Debug.log.Count);
		// A second entry plays nothing more and leaves the renderer on. It writes 40 log lines,
		// the last being the ball's x.
		Assert.Equal(s.ball.position.x.ToString(), Debug.log.Last());
	}
}
