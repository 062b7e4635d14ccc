/*
 * Turns the object about its local X axis once every period seconds.
 */
using UnityEngine;

public class SunControl : MonoBehaviour {

	public float period = 10.0f;

	void Start () {
	
	}

	void Update () {
		transform.Rotate(Vector3.right * Time.deltaTime * 360.0f / period);
	
	}
}
