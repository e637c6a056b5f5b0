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
		t.returner.misses.UnionWith(Enumerable.Range(1, 9));
		TrainingScene.Run(t, 30);
		Assert.Equal(7, t.aims.Count);
		Assert.All(t.aims, a => Assert.True(a.x >= 0 && a.x <= 1.5f && a.z >= -10 && a.z <= -8));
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
		Assert.Equal(-15, t.m.player.transform.position.z);
		Engine.Run(2.1f);
		Assert.Equal(2, t.m.mc.ballMachineCount);
		Assert.True(t.m.mc.trainingOn && !t.m.mc.resetting && t.m.mc.isPlayerTurn);
	}
}
