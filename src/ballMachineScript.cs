using UnityEngine;

[System.Serializable]
public class ballMachineScript : MonoBehaviour
{
	public float ballTiming;
	public float ballSidelineAimMin;
	public float ballSidelineAimMax;
	public float ballDepthAimMin;
	public float ballDepthAimMax;
	public int ballSpeedIndex;
	public int ballShotIndex;
	public int aggressiveIndex;
	public int courtHalfIndex;
	public bool alternateSides;
	public bool randomShots;
	public bool forceForehand;
	public bool forceBackhand;
	public bool forceAggressive;

	public virtual void getPlayerTransform()
	{
	}
}
