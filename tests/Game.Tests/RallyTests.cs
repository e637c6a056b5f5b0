/*
 * Plays single points with RallyScene and checks the outcome against the scoring rules.
 * RallyScene.Build takes a number and key=value strings. RallyScene.Point returns the shots of one
 * point, each with its hitter, where it came down and whether the hitter was out of position.
 * RallyScene.pointTo names who won the point. Some tests move the ball by hand and then read the
 * AI's run target and BounceLog.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class RallyTests
{
	/// <summary>
	/// A ball is out when |x| is above 4.15 or |z| is above 11.92; a value exactly on a limit
	/// counts as in. For example, (4.15, 0, 5) is in and (0, 0, 12) is out.
	/// </summary>
	static bool Out(Vector3 p) { return Mathf.Abs(p.x) > 4.15f || Mathf.Abs(p.z) > 11.92f; }

	[Fact]
	public void RallyEndsWithThePointTheRulesGive()
	{
		Match m = RallyScene.Build(2, new string[0]);
		List<Shot> shots = RallyScene.Point(m);
		Assert.True(shots.Count >= 3);
		// The player hits first, and the hitters alternate after that.
		Assert.Equal(new[] { "player", "AI", "player" }, shots.Take(3).Select(s => s.who));
		// every ball but the last came down in; the last one decides: out, the other side's point; in, the hitter's
		Assert.All(shots.Take(shots.Count - 1), s => Assert.False(Out(s.cameDown)));
		Shot last = shots.Last();
		// For example, an AI ball that came down out gives the point to the player, and an AI ball
		// that came down in gives it to the AI.
		string winner = Out(last.cameDown) ? (last.who == "player" ? "AI" : "player") : last.who;
		Assert.Equal(winner, RallyScene.pointTo);
		// The player's score string reads "15" after winning this first point and "0" after losing
		// it.
		Assert.Equal(winner == "player" ? "15" : "0", m.mc.pointsStringPlayer);
	}

	[Fact]
	public void AIGoesBackToCoverTheCourtAfterEachOfItsServes()
	{
		Match m = RallyScene.Build(1, new[] { "matchIndex=100", "matchInProgress=22222", "player1_aiGames=1" });
		RallyScene.Point(m);
		Engine.RunUntil(() => m.mc.pointOn, 10);
		// The run target is read one step after pointOn turns true, so it reflects the new point.
		Engine.Step();
		Vector3 ai = m.ai.transform.position;
		// The run target sits at x 0 and at the AI's height, on the AI's side of the net. Its z is
		// 4.5 with net play and 12.3 without. For example, an AI at z -11 without net play gives a
		// target at z -12.3.
		Assert.Equal(new Vector3(0, ai.y, Mathf.Sign(ai.z) * (m.aiStrokes.netPlay ? 4.5f : 12.3f)), GameObject.FindWithTag("aiRunTarget").transform.position);
	}

	[Fact]
	public void BallThePlayerCannotReachMakesAForcedError()
	{
		// the AI's short wide ball leaves the player out of position; the stretched reply goes wide
		Match m = RallyScene.Build(3, new string[0]);
		Shot last = RallyScene.Point(m).Last();
		Assert.Equal("player", last.who);
		Assert.True(last.outOfPosition);
		Assert.True(Out(last.cameDown));
		Assert.Equal("AI", RallyScene.pointTo);
		// The player's out-of-position miss loses the point but leaves unforcedErrorPlayer at 0.
		Assert.Equal(0, m.Get<int>(m.mc, "unforcedErrorPlayer"));
	}

	[Fact]
	public void StickLetGoAndPushedBackAtOnceStartsFromRestWithoutAPlantOrFlip()
	{
		Match m = MatchScene.Start(new string[0]);
		var stick = m.loco.joystickControl.GetComponent<VCAnalogJoystickPlaymakerUpdater>();
		Animator anim = m.player.GetComponent<Animator>();
		stick.axis = new Vector2(0.3f, 1);
		Engine.Run(1);
		stick.axis = new Vector2();
		Engine.Step();
		// The stick goes forward and right for one second, is centred for one step, then is pulled
		// back and left on the very next step.
		stick.axis = new Vector2(-1, -0.5f);
		Engine.Step();
		Assert.False(anim.GetBool("flipBack"));
		Assert.False(anim.GetBool("plantRight"));
	}

	[Fact]
	public void NetCordBallIsRunForWhereItLandsOnTheReceiversSide()
	{
		Match m = RallyScene.Build(1, new string[0]);
		Engine.RunUntil(() => m.mc.pointOn, 10);
		// the serve clips the tape as it drops over it
		Rigidbody ball = GameObject.FindWithTag("tennisBall").rigidbody;
		ball.position = new Vector3(0.5f, 0.97f, 0.03f);
		// The ball starts just past the tape at height 0.97 and z 0.03, moving down and toward
		// positive z.
		ball.velocity = new Vector3(0, -3, 12);
		Engine.RunUntil(() => m.mc.isNetCord, 0.1f);
		// The extra step lets the AI set its run target after isNetCord turns true.
		Engine.Step();
		Vector3 runTarget = GameObject.FindWithTag("aiRunTarget").transform.position;
		Engine.RunUntil(() => BounceLog.contacts.Any(c => c.what == "court"), 1);
		Vector3 landed = BounceLog.contacts.First(c => c.what == "court").at;
		Assert.True(landed.z > 0.03f);
		// The landing must be on the far side of 0.03 in z, and the run target's z must lie within
		// 0.3 of it.
		Assert.Equal(landed.z, runTarget.z, 0.3f);
	}
}
