/*
 * Spins the object about Y from a random starting yaw and keeps its current X and Z angles.
 */
using UnityEngine;

public class SimpleRotate : MonoBehaviour {

	private float ry;

	public float speed = 0.2f;

	void Start () {
		ry = Random.Range(0f, 360f);
		Quaternion.Euler(transform.rotation.eulerAngles.x, ry, transform.rotation.eulerAngles.z);
	}

	void Update () {
		// speed is in degrees per second; the default of 0.2 needs 1800 seconds per turn.
		ry += speed * Time.deltaTime;
		transform.rotation = Quaternion.Euler (transform.rotation.eulerAngles.x, ry, transform.rotation.eulerAngles.z);
	}
}
