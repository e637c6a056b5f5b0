/*
 * Each physics step, arrow or WASD keys push the ball along the main camera's forward axis, harder
 * forward than back, or rotate it in world space using the camera's up vector.
 */
using UnityEngine;

[System.Serializable]
public class RollingBall : MonoBehaviour
{
    public void FixedUpdate()
    {
        if (Input.GetKey("up") || Input.GetKey("w")) rigidbody.AddForce(Camera.main.transform.forward * 450);
        if (Input.GetKey("down") || Input.GetKey("s")) rigidbody.AddForce(Camera.main.transform.forward * -250);
        if (Input.GetKey("right") || Input.GetKey("d")) transform.Rotate(Camera.main.transform.up, Space.World);
        if (Input.GetKey("left") || Input.GetKey("a")) transform.Rotate(-Camera.main.transform.up, Space.World);
    }
}
