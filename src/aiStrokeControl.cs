using UnityEngine;
using System.Collections;

[System.Serializable]
public class aiStrokeControl : MonoBehaviour
{
	public GameObject tennisBall;
	public int courtSideIndex;
	public int serveBoxIndex;
	public int serveIndex;
	public float impactDistance;
	public float reactionWaitTime;
	public bool aiReacting;
	public bool aiRegistered;
	public bool getDropshot;
	public bool useDropshotGet;
	public bool isAIturn;
	public bool isReturning;
	public bool isServing;
	public bool netPlay;
	public bool outOfPositionAI;
	public bool pointOn;

	public virtual void allowLocomotionControl()
	{
	}

	public virtual void allowSelectSideCalc()
	{
	}

	public virtual void assignBall()
	{
	}

	public virtual IEnumerator beginPracticeRally()
	{
		yield return null;
	}

	public virtual IEnumerator createBallMarker()
	{
		yield return null;
	}

	public virtual IEnumerator destroyBallMarker()
	{
		yield return null;
	}

	public virtual void disableCasualIdle()
	{
	}

	public virtual void disablePrepBlend()
	{
	}

	public virtual void forceCasualIdle()
	{
	}

	public virtual IEnumerator forceNormalIdle()
	{
		yield return null;
	}

	public virtual void getInitialBallPosition()
	{
	}

	public virtual void idleAI()
	{
	}

	public virtual void netCord(Vector3 landingPoint)
	{
	}

	public virtual void nextStrategy()
	{
	}

	public virtual void pointEndReaction()
	{
	}

	public virtual void resetAI()
	{
	}

	public virtual IEnumerator resetAnimator()
	{
		yield return null;
	}

	public virtual void resetStrategy()
	{
	}

	public virtual IEnumerator returnCoverage()
	{
		yield return null;
	}
}
