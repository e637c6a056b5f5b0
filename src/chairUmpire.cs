using UnityEngine;

[System.Serializable]
public class chairUmpire : MonoBehaviour
{
	public GameObject tennisBall;
	public bool preventHeadLooks;

	private Animator anim;
	private Transform tennisBallTransform;

	public virtual void Awake()
	{
		anim = (Animator)GetComponent(typeof(Animator));
	}

	public virtual void assignBall()
	{
		// a new ball is a new point: the head follows it again after a call
		tennisBallTransform = tennisBall.transform;
		preventHeadLooks = false;
	}

	// The umpire's head follows the ball, unless a call holds it.
	public virtual void OnAnimatorIK(int layerIndex)
	{
		if (!preventHeadLooks && tennisBallTransform != null)
		{
			anim.SetLookAtWeight(1);
			anim.SetLookAtPosition(tennisBallTransform.position);
		}
		else
		{
			anim.SetLookAtWeight(0);
		}
	}
}
