using UnityEngine;

public class SimpleRotate : MonoBehaviour {

	private float ry;

	public float speed = 0.2f;

	void Start () {
		ry = Random.Range(0f, 360f);
		Quaternion qt = transform.rotation;
		// The result is discarded, so the start angle affects only the value ry begins from.
		Quaternion.Euler(qt.x, ry, transform.rotation.z);
	}

	void Update () {
		ry += speed * Time.deltaTime;
		// Quaternion x and z are passed as if they were Euler angles.
		transform.rotation = Quaternion.Euler (transform.rotation.x, ry, transform.rotation.z);
	}
}
