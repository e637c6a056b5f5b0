// Stand-in for the virtual-controls kit's VCAnalogJoystickPlaymakerUpdater: the stick's axis, set by the example or a test.
using UnityEngine;

public class VCAnalogJoystickPlaymakerUpdater : MonoBehaviour
{
	public Vector2 axis;
}
