using UnityEngine;

/// <summary>
/// The orbit camera: its transform is the pivot, camAxis turns around it and cam looks at the pivot
/// from distance behind camAxis. A target flight moves the pivot and the distance a share of the
/// way on every fixed step, then the pivot follows the target and the scroll wheel, times
/// pinchMultiplier, zooms the distance between the min and max of the last SetTarget.
/// </summary>
public class OrbitCam : MonoBehaviour {
	public static OrbitCam me;

	public Camera cam;
	public GameObject camAxis;
	public GameObject camDstObject;
	public float distance = 4f;
	public float minDistance = 2f;
	public float maxDistance = 20f;
	public float pinchMultiplier = 1f;
	// Share of the remaining way covered per fixed step, plus a minimum step so the flight ends.
	private const float approach = 0.1f;
	private const float minStep = 0.002f;
	private const float arrivedDistance = 0.001f;

	private float wantedDistance;
	private bool travelling;
	private System.Action<float> onTravelling;
	private System.Action onArrived;

	void Awake() {
		me = this;
		wantedDistance = distance;
		if (camDstObject != null) Place(camDstObject.transform.position);
	}

	/// <summary>
	/// Binds the camera to target at distance, held between min and max, and returns the distance
	/// still to travel: the pivot's way to the target plus the change of camera distance. The
	/// distance starts from where the camera is now, so the flight begins without a jump.
	/// </summary>
	public static float SetTarget(GameObject target, float distance, float min, float max, System.Action<float> onTravelling, System.Action onArrived) {
		me.camDstObject = target;
		me.minDistance = min;
		me.maxDistance = max;
		me.wantedDistance = Mathf.Clamp(distance, min, max);
		me.distance = Vector3.Distance(me.cam.transform.position, me.transform.position);
		me.onTravelling = onTravelling;
		me.onArrived = onArrived;
		me.travelling = true;
		return me.Remaining(me.transform.position);
	}

	public static void ClearTarget() {
		me.camDstObject = null;
		me.travelling = false;
		me.onTravelling = null;
		me.onArrived = null;
	}

	/// <summary>
	/// onTravelling gets the distance still to travel after each step; onArrived is called once,
	/// after the last step, and may set the next target.
	/// </summary>
	public static void DoUpdate() {
		if (me.camDstObject == null) return;
		Vector3 target = me.camDstObject.transform.position;
		if (!me.travelling) {
			me.distance = Mathf.Clamp(me.distance - Input.GetAxis("Mouse ScrollWheel") * me.pinchMultiplier, me.minDistance, me.maxDistance);
			me.Place(target);
			return;
		}
		Vector3 pivot = me.transform.position;
		pivot = Vector3.MoveTowards(pivot, target, me.Step(Vector3.Distance(pivot, target)));
		float gap = me.wantedDistance - me.distance;
		float step = me.Step(Mathf.Abs(gap));
		me.distance += Mathf.Clamp(gap, -step, step);
		float remaining = me.Remaining(pivot);
		if (remaining < arrivedDistance) {
			me.distance = me.wantedDistance;
			me.travelling = false;
			me.Place(target);
			System.Action arrived = me.onArrived;
			me.onTravelling = null;
			me.onArrived = null;
			if (arrived != null) arrived();
		}
		else {
			me.Place(pivot);
			if (me.onTravelling != null) me.onTravelling(remaining);
		}
	}

	private float Step(float gap) {
		return gap * approach + minStep;
	}

	private float Remaining(Vector3 pivot) {
		return Vector3.Distance(pivot, camDstObject.transform.position) + Mathf.Abs(distance - wantedDistance);
	}

	// World positions are set, not local ones: GalaxyManager re-parents the camera on its way into
	// and out of a system. The pivot goes first, as camAxis is its child.
	private void Place(Vector3 pivot) {
		transform.position = pivot;
		camAxis.transform.position = pivot;
		cam.transform.position = pivot - camAxis.transform.forward * distance;
		cam.transform.rotation = camAxis.transform.rotation;
	}
}
