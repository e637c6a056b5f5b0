using UnityEngine;

[System.Serializable]
public class smoothCameraFollow : MonoBehaviour
{
	// Each view is a place relative to the player and a downward tilt: behind the player's back, or high above.
	public Vector3 behindOffset = new Vector3(0, 4.5f, -6.8f);
	public float behindAngle = 13;
	public Vector3 aboveOffset = new Vector3(0, 9, -4.5f);
	public float aboveAngle = 35;
	// While the top banner shows, the camera sits this much higher, so the court moves down the screen below it.
	public float adRoomY = 0.6f;
	public float followSpeed = 4;

	// The player the camera follows, found by its tag at Start.
	private Transform target;
	private Vector3 viewOffset;
	private float adOffsetY;

	/// <summary>
	/// The saved cameraPref picks the first view: 1 is above, anything else behind.
	/// </summary>
	public virtual void Start()
	{
		target = GameObject.FindWithTag("Player").transform;
		if (PlayerPrefs.GetInt("cameraPref") == 1) {
			setCameraAbove();
		}
		else {
			setCameraBehind();
		}
	}

	/// <summary>
	/// Eases toward the view's place each frame, so it stands still while time is paused.
	/// </summary>
	public virtual void LateUpdate()
	{
		transform.position = Vector3.Lerp(transform.position, viewPosition(), followSpeed * Time.deltaTime);
	}

	/// <summary>
	/// A new view is taken at once, so it shows even from the paused options screen.
	/// </summary>
	public virtual void setCameraAbove()
	{
		viewOffset = aboveOffset;
		transform.rotation = Quaternion.Euler(aboveAngle, 0, 0);
		transform.position = viewPosition();
	}

	public virtual void setCameraBehind()
	{
		viewOffset = behindOffset;
		transform.rotation = Quaternion.Euler(behindAngle, 0, 0);
		transform.position = viewPosition();
	}

	/// <summary>
	/// Raises the camera by adRoomY; a repeated call does not stack. useAdSpace lowers it back.
	/// </summary>
	public virtual void makeRoomForAd()
	{
		transform.position = transform.position + new Vector3(0, adRoomY - adOffsetY, 0);
		adOffsetY = adRoomY;
	}

	public virtual void useAdSpace()
	{
		transform.position = transform.position - new Vector3(0, adOffsetY, 0);
		adOffsetY = 0;
	}

	private Vector3 viewPosition()
	{
		return target.position + viewOffset + new Vector3(0, adOffsetY, 0);
	}
}
