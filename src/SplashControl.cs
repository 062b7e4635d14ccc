/*
 * A water splash shaped like a projectile thrown straight up at 4 m/s. It rises and falls, widens,
 * tips over, fades and drifts forward, then destroys itself after a fixed time.
 */
using UnityEngine;

public class SplashControl : MonoBehaviour {
	
	private GameObject mesh;
	private float delay;
	private float rotationSpeed;
	private float angleX;
	private float maxHeight;
	private float speed;
	private float timeStart;

	public float scale = 1.0f;

	void Start () {
		float u = 4.0f;
		// maxHeight = 16/19.62 ≈ 0.82, and the flight time delay = 8/9.81 ≈ 0.82 s.
		maxHeight = u*u / (9.81f * 2.0f);
		delay = 2f * u / 9.81f ;
		Destroy(gameObject, delay + 1.0f);
		speed = Random.Range(0f, 1.0f);
		rotationSpeed = Random.Range(0f, 10.0f);
		// This is the integer overload, so the tilt is 0 to 19 whole degrees.
		angleX =  Random.Range(0, 20); 
		transform.rotation = transform.rotation *  Quaternion.Euler (angleX, 0, 0);
		transform.localScale =  Vector3.zero;
		mesh = transform.Find("waterSplash").gameObject;
		mesh.renderer.material.color =  new Vector4(1.0f, 1.0f, 1.0f, 1.0f);
		timeStart = Time.time;
	}
	
	void Update () {
		float tSinceStart = (Time.time - timeStart) / delay;
		Color c = mesh.renderer.material.color;
		// The alpha reaches 0 at about 0.83 of the flight time.
		c.a = 1 - 1.2f * tSinceStart;
		mesh.renderer.material.color = c;
		transform.rotation *= Quaternion.Euler (rotationSpeed * Time.deltaTime, 0, 0);

		// This parabola is 0 at t=0 and t=1 and peaks at t=0.5, where it equals maxHeight
		// (0.25/0.25).
		float h = -tSinceStart * (tSinceStart-1.0f) / 0.25f * maxHeight;
		// The width grows linearly from 0.1.
		float w = tSinceStart * maxHeight * 0.75f + 0.1f;
		transform.localScale = new Vector3(w, h, 1.0f);
		transform.position += transform.forward * speed * Time.deltaTime;
	}
}
