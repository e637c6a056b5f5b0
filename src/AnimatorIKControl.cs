/*
 * Points the character's head at a target during the Animator's IK pass. Other code sets the
 * target state through assignBall, serveToss, disableServeIK and setLookPosition, and OnAnimatorIK
 * reads that state on each IK pass.
 */
using UnityEngine;

[System.Serializable]
public class AnimatorIKControl : MonoBehaviour
{
	public GameObject tennisBall;
	public bool isLooking;

	private Animator anim;
	private Transform tennisBallTransform;
	private Transform lookTarget;
	private bool serveIK;

	public virtual void Awake()
	{
		anim = (Animator)GetComponent(typeof(Animator));
	}

	public virtual void assignBall()
	{
		// Set tennisBall before this call; the ball is tracked through this cached transform.
		tennisBallTransform = tennisBall.transform;
	}

	public virtual void disableServeIK()
	{
		serveIK = false;
	}

	public virtual void serveToss()
	{
		serveIK = true;
	}

	public virtual void setLookPosition(Transform target)
	{
		lookTarget = target;
		isLooking = true;
	}

	// The head follows the tossed ball through the serve, the opponent while isLooking, else the ball in play.
	public virtual void OnAnimatorIK(int layerIndex)
	{
		if (serveIK && tennisBallTransform != null)
		{
			anim.SetLookAtWeight(1);
			anim.SetLookAtPosition(tennisBallTransform.position);
		}
		else if (isLooking)
		{
			anim.SetLookAtWeight(1);
			// lookTarget is read without a null check, so setLookPosition must have run first; the
			// gaze goes 1.6 units above the target's origin.
			anim.SetLookAtPosition(lookTarget.position + new Vector3(0, 1.6f, 0));
		}
		else if (tennisBallTransform != null)
		{
			anim.SetLookAtWeight(1);
			anim.SetLookAtPosition(tennisBallTransform.position);
		}
		else
		{
			// Weight 0 leaves the head to the animation alone.
			anim.SetLookAtWeight(0);
		}
	}
}
