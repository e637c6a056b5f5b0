/*
 * Checks the in-match options: pause and unpause, control size, camera view and ad space, each
 * pressed through OptionsJob.Press on a match started from OptionsJob.defaults plus extra
 * preferences. One test runs the whole options job and matches its printed report, and another
 * restarts from the kept preferences to show that a setting survives.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class OptionsTests
{
	static Match Start(params string[] prefs) { return MatchScene.Start(OptionsJob.defaults.Concat(prefs).ToArray()); }

	[Fact]
	public void JobShowsEachButtonAndTheKeptSettingsOnTheNextStart()
	{
		var output = new StringWriter();
		TextWriter before = Console.Out;
		Console.SetOut(output);
		try { OptionsJob.Run(new string[0]); }
		finally { Console.SetOut(before); }
		string o = output.ToString();
		// Carriage returns are stripped so the expected lines match under either newline
		// convention.
		Assert.Contains("> graphicsMinimum\n  prefs written: graphicsPref=0\n  timeScale 0, shown: pause challenge; hidden: game joystick dummy upsell\n" +
			"  camera (0.00, 9.00, -16.70) tilt 35, shadows on 0/3, LOD low, 960x540 @30 fps", o.Replace("\r", ""));
		Assert.Contains("the server holds Tennis_Ball_Bigger_Dummy", o);
		Assert.Contains("quitYesFSM quit, timeScale 0\n> quitMatch: timeScale 1", o.Replace("\r", ""));
		Assert.EndsWith("buttons: stick 1.30 (-337, -177) topspinButton 1.30 (363, -177) sliceButton 1.30 (220, -229); size slider 0, actual stick d-pad", o.Trim());
	}

	[Fact]
	public void PauseIsRefusedDuringStartUpAndUnpauseRestoresWhatPauseHid()
	{
		// Built and stepped once but not started, so the match is still starting up and the pause
		// press is ignored.
		Match early = MatchScene.Build(OptionsJob.defaults);
		Engine.Step();
		OptionsJob.Press(early, "pauseGame");
		Assert.Equal(1, Time.timeScale);

		Match m = Start();
		OptionsJob.Press(m, "pauseGame");
		Assert.Equal(0, Time.timeScale);
		Assert.True(m.mc.pauseScreenPanel.activeSelf);
		Assert.False(m.mc.joystickControls.activeSelf || m.mc.gameScreenPanel.activeSelf || m.mc.upsellAd.activeSelf);
		OptionsJob.Press(m, "unpauseGame");
		Assert.Equal(1, Time.timeScale);
		Assert.False(m.mc.pauseScreenPanel.activeSelf);
		Assert.True(m.mc.joystickControls.activeSelf && m.mc.gameScreenPanel.activeSelf && m.mc.upsellAd.activeSelf);
	}

	[Fact]
	public void SavedControlSizeLaysTheButtonsOutAgainAfterARestartUntilReset()
	{
		Match m = Start("isIpad=1111", "controlSizeFactorIpad=0.6");
		m.mc.controlSizeFactor = 0.95f;
		OptionsJob.Press(m, "controlSize");
		Assert.Equal(0.9f, PlayerPrefs.GetFloat("customControlSizeFactorIpad"));
		// Restarting from the kept preferences reapplies the saved size to the buttons; the reset
		// press then returns them to the default scale and position.
		m = MatchScene.Start(OptionsJob.Kept());
		var resize = (setButtonPositions)GameObject.FindWithTag("resizeButtons").GetComponent(typeof(setButtonPositions));
		Assert.Equal(1.4f, resize.buttons[0].localScale.x, 3);
		Assert.Equal(-326f, resize.buttons[0].localPosition.x, 3);
		OptionsJob.Press(m, "resetControlSize");
		Assert.Equal(1.1f, resize.buttons[0].localScale.x, 3);
		Assert.Equal(-359f, resize.buttons[0].localPosition.x, 3);
	}

	[Fact]
	public void CameraAboveTakesTheHighViewAndTheBannerRaisesItWithoutStacking()
	{
		Match m = Start();
		OptionsJob.Press(m, "cameraAbove");
		Assert.Equal(1, PlayerPrefs.GetInt("cameraPref"));
		Assert.Equal(9f, m.camera.transform.position.y, 3);
		Assert.Equal(35f, m.camera.transform.eulerAngles.x, 2);
		// Two presses raise the camera by 0.6 only once, and useAdSpace brings it back to 9.
		OptionsJob.Press(m, "makeRoomForAd");
		OptionsJob.Press(m, "makeRoomForAd");
		Assert.Equal(9.6f, m.camera.transform.position.y, 3);
		OptionsJob.Press(m, "useAdSpace");
		Assert.Equal(9f, m.camera.transform.position.y, 3);
	}
}
