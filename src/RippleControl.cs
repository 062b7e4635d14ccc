/*
 * A water ripple that spins and grows. It fades from opaque and destroys itself after delay
 * seconds.
 */
using UnityEngine;

public class RippleControl : MonoBehaviour {

	private GameObject mesh;
	public float delay;
	public float scaleSpeed = 1.0f;

	private float rotationSpeed;
	private float angle;

	void Start () {
		Destroy(gameObject, delay);
		rotationSpeed = Random.Range(-60f, 60f);
		// This is the integer overload, so the angle is a whole number of degrees from 0 to 359.
		angle =  Random.Range(0, 360); 
		transform.rotation = Quaternion.Euler (0, angle, 0);
		transform.localScale =  Vector3.one * 0.5f;
		mesh = transform.Find("waterRipples").gameObject;
		mesh.renderer.material.color =  new Vector4(1.0f, 1.0f, 1.0f, 1.0f);
	}
	
	void Update () {
		Color c = mesh.renderer.material.color;
		// The alpha drops by 1 every delay seconds. It reaches 0 at about the moment Destroy runs.
		c.a  -= Time.deltaTime / delay;
		mesh.renderer.material.color = c;
		angle += rotationSpeed * Time.deltaTime;
		transform.rotation = Quaternion.Euler (0, angle, 0);
		transform.localScale += scaleSpeed * Time.deltaTime * Vector3.one;
	}
}
