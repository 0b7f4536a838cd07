using UnityEngine;

/// <summary>
/// Flight mode: the ship flies in front of the 3D camera; the left stick moves the camera, the
/// right stick turns it.
/// </summary>
public class Spaceship : MonoBehaviour {
	public static Spaceship me;

	public Camera cam;
	public float moveSpeed = 50f;
	public float turnSpeed = 60f;
	public Vector3 offset = new Vector3(0f, -0.5f, 3f);

	void Awake() {
		me = this;
	}

	public static void EnableFlightMode(bool enable) {
		me.gameObject.SetActive(enable);
		if (enable) me.FollowCamera();
	}

	public static void DoUpdate() {
		Transform cam = me.cam.transform;
		EasyJoystick move = UIManager.me.leftStick;
		EasyJoystick turn = UIManager.me.rightStick;
		float dt = Time.fixedDeltaTime;
		if (move.enabled) {
			Vector3 dir = cam.rotation * new Vector3(move.JoystickAxis.x, 0f, move.JoystickAxis.y);
			cam.position = cam.position + dir * me.moveSpeed * dt;
		}
		if (turn.enabled) {
			cam.Rotate(new Vector3(-turn.JoystickAxis.y, turn.JoystickAxis.x, 0f) * me.turnSpeed * dt);
		}
		me.FollowCamera();
	}

	private void FollowCamera() {
		transform.position = cam.transform.position + cam.transform.rotation * offset;
		transform.rotation = cam.transform.rotation;
	}
}
