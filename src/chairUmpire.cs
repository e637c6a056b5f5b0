using UnityEngine;

[System.Serializable]
public class chairUmpire : MonoBehaviour
{
	public GameObject tennisBall;
	public bool preventHeadLooks;

	public virtual void assignBall()
	{
	}
}
