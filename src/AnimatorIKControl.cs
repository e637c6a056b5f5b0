using UnityEngine;

[System.Serializable]
public class AnimatorIKControl : MonoBehaviour
{
	public GameObject tennisBall;
	public bool isLooking;

	public virtual void assignBall()
	{
	}

	public virtual void disableServeIK()
	{
	}

	public virtual void serveToss()
	{
	}

	public virtual void setLookPosition(Transform target)
	{
	}
}
