/*
 * Builds a star corona from copies of a plane prefab under the corona object and rotates them each
 * frame.
 */
using UnityEngine;

public class CustomCorona : MonoBehaviour
{
	public GameObject corona;
	public Transform pfbCoronaPlane;
	public float alpha = 1.0f;
	public int coronaCount = 6;
	public float rotateSpeed = 0.4f;
	
	void Start()
	{
		GenerateCorona();
	}

	void Update() {
		if (corona && rotateSpeed > 0f) {

			float angle = rotateSpeed * Time.deltaTime;
			// Spins the whole object about the world up axis at rotateSpeed, scaled by frame time.
			transform.RotateAround(Vector3.up, angle);

			foreach (Transform ray in corona.transform) {
				// Gives each ray its own small random twist, so the rays drift apart from one
				// another.
				ray.Rotate(new Vector3(0f, rotateSpeed * UnityEngine.Random.Range(-0.2f, 0.2f), 0f));
			}
		}
	}

	/// <summary>
	/// Does nothing when corona is unset. Otherwise it clears the old rays and adds coronaCount new
	/// planes, each with a random rotation.
	/// </summary>
	public void GenerateCorona() {
		if (corona) {
			foreach (Transform ray in corona.transform) {
				GameObject.Destroy(ray.gameObject);
			}
			for (int i = 0; i < coronaCount; ++i) {
				GameObject outer = (Instantiate(pfbCoronaPlane) as Transform).gameObject;
				outer.transform.parent = corona.transform;
				outer.transform.position = corona.transform.position;
				outer.transform.rotation = UnityEngine.Random.rotation;
				outer.transform.localScale = new Vector3(1f, 1f, 1f);
				outer.name = "corona" + i;
			}
		}
	}
}
