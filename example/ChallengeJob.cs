// The line-call challenge: a point whose last ball, the player's, is called out near a line, the player's tap on
// the challenge button, and the replay prefab's state machine part (ChallengeReplay below).
using System;
using System.Collections;
using System.Linq;
using UnityEngine;

public static class ChallengeJob
{
	// Starts a match (matchIndex 3 unless the prefs say otherwise) and plays the point of OutCall.
	public static Match PlayOutCall(string[] prefs, float x, float z, float aiZ)
	{
		Match m = MatchScene.Start(new[] { "matchIndex=3" }.Concat(prefs).ToArray());
		((GameObject)Resources.prefabs["challengeReplayPrefab"]).AddComponent<ChallengeReplay>();
		OutCall(m, x, z, aiZ);
		return m;
	}

	// Plays a point to its last ball, the player's, hit from the player's end to land at (x, z) with the AI at aiZ,
	// and runs until that bounce has ended the point. The challenge button, if it shows, is tapped a frame later,
	// while the players' reaction holds the next point back.
	public static void OutCall(Match m, float x, float z, float aiZ)
	{
		matchControlScript mc = m.mc;
		mc.destroyBalls();
		mc.playerServed();
		mc.aiHitBall();
		mc.playerHitBall();
		m.ai.transform.position = new Vector3(0, 0, aiZ);
		var ball = (GameObject)UnityEngine.Object.Instantiate(Resources.Load("Tennis_Ball"), new Vector3(x, 1, -11), Quaternion.identity);
		float r = ball.GetComponent<SphereCollider>().radius, dt = Time.fixedDeltaTime, t = Mathf.Round(1 / dt) * dt;
		ball.rigidbody.velocity = new Vector3(0, (r - 0.001f - 1 + 0.5f * 9.81f * t * (t + dt)) / t, (z + 11) / t);
		mc.tennisBall = ball;
		mc.assignBall();
		Engine.RunUntil(() => !mc.pointOn, 2);
		Engine.Step();
		if (mc.challengeShowing) mc.startChallenge();
	}

	// Runs until the replay has handed back and the next point is set up.
	public static void Finish(Match m)
	{
		Engine.RunUntil(() => !m.Get<bool>(m.mc, "challengeInProcess") && !m.mc.resetting, 10);
	}

	static string Score(Match m) { return m.mc.gamesPlayer + "-" + m.mc.gamesAI + " games, points " + m.Get<int>(m.mc, "internalPointsPlayer") + "-" + m.Get<int>(m.mc, "internalPointsAI"); }

	[Job("challenge", "[in|out] [aiZ=6] [key=value ...]  a ball called out past the far baseline (lands at 11.93, or 12.1 with out), challenged")]
	public static void Run(string[] args)
	{
		bool isIn = !args.Contains("out");
		float aiZ = float.Parse(Scene.Arg(args, "aiZ", "6"));
		Match m = PlayOutCall(args.Where(a => a.Contains('=') && !a.StartsWith("aiZ=")).ToArray(), 1, isIn ? 11.93f : 12.1f, aiZ);
		matchControlScript mc = m.mc;
		Console.WriteLine("before the point: " + m.Get<int>(mc, "lastGamesPlayer") + "-" + m.Get<int>(mc, "lastGamesAI") + " games, points " + m.Get<int>(mc, "lastPointsPlayer") + "-" + m.Get<int>(mc, "lastPointsAI"));
		Console.WriteLine("bounce " + Scene.F(m.Get<Vector3>(mc, "bouncePosition")) + ", called out (baseline limit " + m.Get<float>(mc, "baseLinePosZout").ToString("F3") + "), close to line " + m.Get<bool>(mc, "closeToLine") + ", zone " + mc.challengeZoneIndex + ", AI at z " + aiZ);
		Console.WriteLine("after the call: " + Score(m) + ", challenge " + (mc.challengeFSM.Fsm.events.Contains("enableChallenge") ? "offered" : "not offered"));
		if (!m.Get<bool>(mc, "challengeInProcess")) return;
		Console.WriteLine("challenge: joystick " + m.joystick.activeSelf + ", game screen " + mc.gameScreenPanel.activeSelf + ", serve scripts in challenge " + m.serve.challengeInProcess + "/" + m.aiServe.challengeInProcess +
			", replay " + mc.arrangedBeforePosArray.Length + " frames " + Scene.F(mc.arrangedBeforePosArray[0]) + " to " + Scene.F(mc.arrangedBeforePosArray.Last()) + ", skid stretch " + mc.challengeSkidStretchFactor.ToString("F2"));
		Finish(m);
		GameObject mark = GameObject.FindWithTag("skidMark");
		Console.WriteLine("replay mark at " + Scene.F(mark.transform.position) + " length x" + mark.transform.localScale.z.ToString("F2") + ": ball " + (mc.ballIsIn ? "IN" : "OUT") + ", challenge " + (mc.playerWonChallenge ? "won" : "lost") +
			", challenges left " + PlayerPrefs.GetInt("challengesRemaining") + ", AI distance " + m.Get<float>(mc, "aiDistanceToBall").ToString("F2") + ", bounce behind AI " + m.Get<bool>(mc, "bounceBehindAI"));
		Console.WriteLine("after the challenge: " + Score(m) + ", scoreboard player '" + mc.pointsStringPlayer + "' AI '" + mc.pointsStringAI + "', server " + (mc.whoServesIndex == 0 ? "player" : "AI") + " box " + mc.serveBoxIndex);
		Console.WriteLine("controls: joystick " + m.joystick.activeSelf + ", game screen " + mc.gameScreenPanel.activeSelf + ", serve scripts in challenge " + m.serve.challengeInProcess + "/" + m.aiServe.challengeInProcess);
		Console.WriteLine("events: " + string.Join(" ", HutongGames.PlayMaker.Fsm.all.SkipWhile(e => !e.StartsWith("challengeFSM")).Where(e => !e.Contains("updateLabel"))));
	}
}

// The replay prefab's state machine: it plays the recorded flight back, lays the mark of the recorded bounce (the
// ball's print stretched along its flight by the skid stretch), rules it in if the mark reaches the line, and hands
// back: the outcome, the new score on a won challenge with the crowd's applause, play resumed, the controls back.
public class ChallengeReplay : MonoBehaviour
{
	IEnumerator Start()
	{
		var mc = (matchControlScript)GameObject.FindWithTag("matchController").GetComponent(typeof(matchControlScript));
		Vector3[] path = mc.arrangedBeforePosArray;
		foreach (Vector3 p in path)
		{
			transform.position = p;
			yield return null;
		}
		// The recorded flight carried on to the court: where its last step reaches the ball's radius above it.
		float r = mc.tennisBall.GetComponent<SphereCollider>().radius, s = mc.challengeSkidStretchFactor;
		Vector3 a = path[path.Length - 2], b = path[path.Length - 1], bounce = b + (b - a) * ((b.y - r) / (a.y - b.y));
		GameObject mark = (GameObject)Instantiate(Resources.Load("skidMarkPS"), new Vector3(bounce.x, 0.02f, bounce.z), Quaternion.identity);
		mark.transform.localScale = new Vector3(1, 1, s);
		yield return new WaitForSeconds(1);
		// A rally ball must reach the singles court; a serve (zones 2, 3, 5, 6) its box.
		int zone = mc.challengeZoneIndex;
		bool serve = zone == 2 || zone == 3 || zone == 5 || zone == 6;
		float edge = MatchScene.lineWidth / 2, side = zone == 2 || zone == 6 ? -bounce.x : bounce.x;
		bool inX = Mathf.Abs(bounce.x) - r <= MatchScene.sideline + edge && (!serve || side + r >= -edge);
		mc.ballIsIn = inX && Mathf.Abs(bounce.z) - r * s <= (serve ? MatchScene.serviceLine : MatchScene.baseline) + edge;
		mc.determineChallengeOutcome();
		if (mc.playerWonChallenge)
		{
			mc.newScore();
			mc.challengeApplause();
		}
		mc.beginMatchAgain();
		mc.showControlsAfterChallenge();
		Destroy(gameObject);
	}
}
