/*
 * Moves a boat each physics step along the main camera's horizontal heading. The vertical axis
 * picks a target speed of 15, or 30 while Jump is held, and the current speed eases toward it.
 * Child particle systems emit according to input and speed. Start must run first to cache the
 * camera and the particle systems.
 */
using UnityEngine;

public class BoatControl : MonoBehaviour
{
	
	// Use this for initialization
	private void Start ()
	{
		camera = GameObject.FindGameObjectWithTag ("MainCamera");
		particleComponents = GetComponentsInChildren<ParticleSystem> ();
	}

	private GameObject camera;

	private Component[] particleComponents;
	
	private float currentSpeed = 0;
	private float speedGoal = 0;
	
	private Vector3 speedDirection = Vector3.zero;
	
	private void FixedUpdate ()
	{
		float fastSpeed = 15;
		if (Input.GetButton ("Jump")) {
			fastSpeed = 30;
		}
		
		float vertical = Input.GetAxisRaw ("Vertical");
		if (vertical == 0) {
			speedGoal = 0;
		} else {
			speedGoal = fastSpeed;
		}
		
		Vector3 heading = camera.transform.forward;
		heading = new Vector3 (heading.x, 0, camera.transform.forward.z);
		transform.rotation = Quaternion.Slerp (transform.rotation, Quaternion.LookRotation (heading), 0.1f);
		
		Vector3 forward = transform.forward;
		forward = new Vector3 (forward.x, 0, transform.forward.z);
		forward.Normalize ();
		
		// Speeds up by 10% of the gap each step but slows by only 2%: from 0 toward 15 the first
		// step adds 1.5, while coasting from 15 to 0 sheds 0.3.
		if (currentSpeed < speedGoal) {
			currentSpeed += (speedGoal - currentSpeed) * 0.1f;
		} else {
			currentSpeed += (speedGoal - currentSpeed) * 0.02f;
		}
		speedDirection = forward * Time.deltaTime * currentSpeed;
		
		transform.position += speedDirection;
		
		foreach (ParticleSystem p in particleComponents) {
			if (p.gameObject.name == "wakeParticles") {
				p.emissionRate = Mathf.Abs (vertical) * 10 + 2;
			} else {
				p.emissionRate = Mathf.Abs (currentSpeed) * 20 + 60;
			}
		}
	}
}
