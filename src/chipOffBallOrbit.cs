/*
 * Orbits the camera around a target. Keys and a middle-mouse drag change yaw and pitch, and the
 * scroll wheel changes distance. Each frame the camera is placed on a sphere around the target and
 * turned to the orbit rotation. Pitch is limited by ClampAngle.
 */
using UnityEngine;

[System.Serializable]
[AddComponentMenu("Camera-Control/Mouse Orbit")]
public class chipOffBallOrbit : MonoBehaviour
{
    public Transform target;
    public float distance;
    public float xSpeed;
    public float ySpeed;
    public int yMinLimit;
    public int yMaxLimit;
    public int zoomRate;
    public float displaceY;
    private bool mMouseDown;
    private float x;
    private float y;
    /// <summary>
    /// Inspector defaults: orbit distance 10, pitch limited to -20..80 degrees.
    /// </summary>
    public chipOffBallOrbit()
    {
        this.distance = 10f;
        this.xSpeed = 250f;
        this.ySpeed = 120f;
        this.yMinLimit = -20;
        this.yMaxLimit = 80;
        this.zoomRate = 25;
    }

    public void Start()
    {
        // Orbit angles start from the camera's Euler angles; y holds pitch (Euler x) and x holds
        // yaw (Euler y).
        var angles = transform.eulerAngles;
        x = angles.y;
        y = angles.x;
    }

    public void Update()
    {
        if (target)
        {
            if (Input.GetKey("right") || Input.GetKey("d")) this.x = this.x + this.xSpeed * 0.02f;
            if (Input.GetKey("left") || Input.GetKey("a")) this.x = this.x - this.xSpeed * 0.02f;
			
			// The middle button (index 2) sets mMouseDown, which persists between frames, so mouse
			// motion steers the orbit for as long as the button is held.
			if (Input.GetMouseButtonUp(2)){
				mMouseDown = false;
			}
			else if (Input.GetMouseButtonDown(2)){
				mMouseDown = true;
			}
			if (mMouseDown == true){
            	this.x = this.x + UnityEngine.Input.GetAxis("Mouse X") * this.xSpeed * 0.02f;
            	this.y = this.y - Input.GetAxis("Mouse Y") * this.ySpeed * 0.02f;
			}

            // Zoom is proportional to the current distance. For example, scroll 0.1, deltaTime
            // 0.02, zoomRate 25 and distance 10 give 10 - 0.1*0.02*25*10 = 9.5.
            this.distance = this.distance + -(Input.GetAxis("Mouse ScrollWheel") * Time.deltaTime) * this.zoomRate * Mathf.Abs(this.distance);
            this.y = ClampAngle(this.y, this.yMinLimit, this.yMaxLimit);
            var rotation = Quaternion.Euler(this.y, this.x, 0);
            // The offset (0, displaceY, -distance) is rotated by the orbit, so the camera sits
            // behind the target along its view direction and is raised by displaceY.
            var position = rotation * new Vector3(0.0f, this.displaceY, -this.distance) + this.target.position;
            transform.rotation = rotation;
            transform.position = position;
        }
    }

    /// <summary>
    /// Shifts the angle by at most one full turn when it passes ±360, then clamps it to [min, max].
    /// For example, 370 becomes 10 before clamping.
    /// </summary>
    public static float ClampAngle(float angle, float min, float max)
    {
        if (angle < -360) angle = angle + 360;
        if (angle > 360) angle = angle - 360;
        return Mathf.Clamp(angle, min, max);
    }
}
