// Stand-in for the EasyJoystick on-screen stick plug-in: no touch screen here, so the host or a test
// sets the stick's axis.
using UnityEngine;

public class EasyJoystick : MonoBehaviour {
	/// <summary>The stick's deflection, each axis from -1 to 1.</summary>
	public Vector2 JoystickAxis;
}
