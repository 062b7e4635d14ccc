/*
 * Keeps facing target while it drifts along world X.
 */
using UnityEngine;

public class TrackTransform : MonoBehaviour {

	public Transform target;
	private float speed;

	void Start () {

		speed = Random.Range(0.02f, 0.06f);

	}

	void Update () {
		transform.LookAt (target); 
		// The step is per frame, so the drift speed depends on the frame rate.
		transform.position += Vector3.right * speed;
	}
}
