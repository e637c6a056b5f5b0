/*
 * Lets a touch drag this object around in local space. Start derives per-axis scale factors from
 * the screen size. Update raycasts each active touch and grabs the object once the ray hits
 * myCollider. While grabbed, the object follows the touch's offset from where the drag began, and
 * an ended or cancelled touch releases it.
 */
using System;

[Serializable]
public class moveDummyControls : UnityEngine.MonoBehaviour
{
	private UnityEngine.Ray raySwipe;
	
	private UnityEngine.RaycastHit hitPoint;
	
	public UnityEngine.Camera cameraForRay;
	
	public UnityEngine.LayerMask layerMask;
	
	public UnityEngine.Collider myCollider;
	
	private bool gotIt;
	
	private UnityEngine.Vector3 initButtonPos;
	
	private UnityEngine.Vector3 initTouchPos;
	
	private float moveFactorX;
	
	private float moveFactorY;
	
	/// <summary>
	/// The factors map screen pixels onto a 960x640 layout. On a 1920x1280 screen both are 0.5, so
	/// a 100-pixel swipe moves the object 50 units.
	/// </summary>
	public virtual void Start()
	{
		float screenWidth = UnityEngine.Screen.width;
		float screenHeight = UnityEngine.Screen.height;
		this.moveFactorX = 960 / screenWidth;
		this.moveFactorY = 640 / screenHeight;
	}
	
	public virtual void Update()
	{
		float deltaX;
		float deltaY;
		int touchIndex = 0;
		UnityEngine.Touch[] touches = UnityEngine.Input.touches;
		for (int touchTotal = touches.Length; touchIndex < touchTotal; touchIndex++)
		{
			if ((touches[touchIndex].phase != UnityEngine.TouchPhase.Ended) && (touches[touchIndex].phase != UnityEngine.TouchPhase.Canceled))
			{
				this.raySwipe = this.cameraForRay.ScreenPointToRay(touches[touchIndex].position);
				if (!this.gotIt)
				{
					// The start positions are recorded whenever the ray hits anything in
					// layerMask, not only myCollider.
					if (UnityEngine.Physics.Raycast(this.raySwipe, out this.hitPoint, 1000, this.layerMask.value))
					{
						if (this.hitPoint.collider == this.myCollider)
						{
							this.gotIt = true;
						}
						this.initButtonPos = this.transform.localPosition;
						this.initTouchPos = touches[touchIndex].position;
					}
				}
				else
				{
					// The offset is measured from the stored touch start, not from the last frame,
					// so the object's motion does not drift.
					deltaX = touches[touchIndex].position.x - this.initTouchPos.x;
					deltaY = touches[touchIndex].position.y - this.initTouchPos.y;
					UnityEngine.Vector3 position = this.transform.localPosition;
					position.x = this.initButtonPos.x + (this.moveFactorX * deltaX);
					this.transform.localPosition = position;
					position = this.transform.localPosition;
					position.y = this.initButtonPos.y + (this.moveFactorY * deltaY);
					this.transform.localPosition = position;
				}
			}
			else
			{
				// Every touch in the array shares the same gotIt flag, so any ending touch ends
				// the drag.
				this.gotIt = false;
			}
			if (UnityEngine.Input.touchCount == 0)
			{
				this.gotIt = false;
			}
		}
	}
}
