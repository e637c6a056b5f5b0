using UnityEngine;
using System.Collections;

[System.Serializable]
public class strokeControl : MonoBehaviour
{
	public GameObject tennisBall;
	public float analogX;
	public float analogY;
	public float reactionWaitTime;
	public bool getDropshot;
	public bool useDropshotGet;
	public bool isPlayerTurn;
	public bool isReturning;
	public bool needPassingShot;
	public bool outOfPosition;
	public bool pointOn;
	public bool sliceButtonPressed;
	public bool topspinButtonPressed;

	public virtual void allowLocomotionControl()
	{
	}

	public virtual void allowSelectSideCalc()
	{
	}

	public virtual void assignBall()
	{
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

	public virtual void hitBall()
	{
	}

	public virtual void idlePlayer()
	{
	}

	public virtual void netCord(Vector3 landingPoint)
	{
	}

	public virtual void onscreenFeedback(int feedbackIndex, bool show)
	{
	}

	public virtual void pointEndReaction()
	{
	}

	public virtual void renderPlayer()
	{
	}

	public virtual IEnumerator resetAnimator()
	{
		yield return null;
	}

	public virtual void resetPlayer()
	{
	}

	public virtual IEnumerator resetStroke()
	{
		yield return null;
	}

	public virtual void trainingFailedReaction()
	{
	}

	public virtual void trainingPassedReaction()
	{
	}

	public virtual void trophyInHand()
	{
	}
}
