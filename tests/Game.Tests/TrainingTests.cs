/*
 * Runs drills and tutorial steps through TrainingScene and advances engine time. Results are read
 * from FSM event logs, ball machine counts and the flags on t.m.mc. Seeds such as matchIndex
 * choose the drill, and TrainingScene.Serve and TrainingScene.Rallies play the player's part.
 */
using System.Linq;
using HutongGames.PlayMaker;
using UnityEngine;
using Xunit;

public class TrainingTests
{
	[Fact]
	public void ForehandOnlyDrillFeedsEveryBallToTheForehandSideWithinItsAimRanges()
	{
		Training t = TrainingScene.StartDrill(new[] { "matchIndex=1001" });
		// Returns 1 to 9 are marked as misses, and seven balls are fed in the 30 seconds that
		// follow.
		t.returner.misses.UnionWith(Enumerable.Range(1, 9));
		Engine.Run(30);
		Assert.Equal(7, t.aims.Count);
		Assert.All(t.aims, a => Assert.True(a.x >= 0 && a.x <= 1.5f && a.z >= -10 && a.z <= -8));
		// Every aim has x in [0, 1.5] and z in [-10, -8], and every landing has x of at least 0
		// and z below -7.5.
		Assert.All(LandingLog.landings.Values, l => Assert.True(l.x >= 0 && l.z < -7.5f));
		Assert.Equal(new[] { "getBallInterval", "startBallMachine" }, t.machine.GetComponent<PlayMakerFSM>().Fsm.events);
	}

	[Fact]
	public void MissedDropShotResetsTheDrillAndTheMachineFeedsAgain()
	{
		Training t = TrainingScene.StartDrill(new[] { "matchIndex=1016" });
		t.returner.misses.Add(1);
		Assert.True(Engine.RunUntil(() => t.m.mc.resetting, 6));
		Assert.False(t.m.mc.trainingOn);
		Assert.Contains("setupTrainingFSM:resetPlayerOnlyRally", Fsm.all);
		Engine.Run(2.1f);
		Assert.Equal(2, t.m.mc.ballMachineCount);
		// One missed return starts a reset within 6 seconds. About 2.1 seconds later the second
		// ball is fed and the player has the turn again.
		Assert.True(t.m.mc.trainingOn && !t.m.mc.resetting && t.m.mc.isPlayerTurn);
	}

	[Fact]
	public void DrillVerdictStopsTheMachineOrEndsTheServeDrill()
	{
		Training t = TrainingScene.StartDrill(new[] { "matchIndex=1001" });
		Engine.Run(5);
		t.m.mc.trainingPassed();
		int fed = t.m.mc.ballMachineCount;
		Engine.Run(10);
		// After trainingPassed the feed count stops rising, but training stays on.
		Assert.Equal(fed, t.m.mc.ballMachineCount);
		Assert.True(t.m.mc.trainingOn);

		t = TrainingScene.StartDrill(new[] { "matchIndex=1007" });
		Assert.True(Engine.RunUntil(() => t.m.Get<bool>(t.m.serve, "serveMode"), 5));
		t.m.mc.trainingFailed();
		Assert.False(t.m.mc.trainingOn || t.m.Get<bool>(t.m.serve, "serveMode"));
		// trainingFailed clears both training and serveMode, and the last setup event is cancel.
		Assert.Equal("cancel", t.m.mc.setupTrainingFSM.Fsm.events.Last());
	}

	[Fact]
	public void TutorialServingGivesTheAimReminderAfterThreeMissedServesThenAfterTwo()
	{
		Training t = TrainingScene.Tutorial(new string[0]);
		t.m.mc.startTraining();
		t.m.mc.tutorialStep2();
		// Six serves are played; only the fourth is aimed, at (-0.6, 6).
		for (int i = 1; i <= 6; i++) TrainingScene.Serve(t, i == 4 ? new Vector2(-0.6f, 6) : (Vector2?)null);
		Fsm tutorial = t.m.mc.tutorialControlFSM.Fsm;
		// Six serves give one nextStep and two aimReminder events, and each serve sends
		// resetPlayerOnlyServe.
		Assert.Equal(new[] { "nextStep", "aimReminder", "aimReminder" }, tutorial.events);
		Assert.Equal(6, t.m.mc.setupTrainingFSM.Fsm.events.Count(e => e == "resetPlayerOnlyServe"));
		Assert.True(t.m.mc.serveReminderDone);
	}

	[Fact]
	public void TutorialBallMachineStepFeedsThePlayerAndMovesOnAfterTwoReturns()
	{
		Training t = TrainingScene.Tutorial(new string[0]);
		t.m.mc.startTraining();
		t.m.mc.tutorialStep3();
		Engine.Run(1);
		t.m.mc.tutorialStep4a();
		t.m.mc.tutorialStep4b();
		// ballTarget is read by name, and its z must lie beyond -7.9 on the negative side.
		Assert.True(t.m.Get<Vector3>(t.machine, "ballTarget").z < -7.9f);
		Assert.True(Engine.RunUntil(() => t.m.mc.tutorialControlFSM.Fsm.events.Contains("nextStep"), 12));
		// nextStep must arrive within 12 seconds, once two balls are hit.
		Assert.Equal(2, t.m.mc.numHits);
	}

	[Fact]
	public void TenRallyHitsInTheTutorialShowTheCountInTheSavedLanguage()
	{
		Training t = TrainingScene.Tutorial(new[] { "Language=French" });
		t.m.mc.startTraining();
		t.m.mc.tutorialStep5();
		t.m.mc.tutorialStep5c();
		Engine.RunUntil(() => !t.settingUp, 6);
		Assert.Equal(10, TrainingScene.Rallies(t, 10).Last());
		// With the French seed, the tenth rally hit shows "10 coups".
		Assert.Equal("10 coups", t.m.mc.duringPointLabel.text);
	}
}
