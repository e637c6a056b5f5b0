using UnityEngine;

[System.Serializable]
public class smoothCameraFollow : MonoBehaviour
{

	public virtual void makeRoomForAd()
	{
	}

	public virtual void useAdSpace()
	{
	}
}
