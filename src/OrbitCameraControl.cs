/*
 * Orbits a camera around the inspector-set target, with yaw and pitch from ControlManager's second
 * stick and distance from the mouse scroll wheel, never nearer than 0.5. Start places the camera
 * behind and above the target. Each LateUpdate rebuilds the rotation from the accumulated angles,
 * casts a ray from the look-at point back toward the camera, and puts the camera in front of any
 * hit other than the player.
 */
using UnityEngine;

public class OrbitCameraControl : MonoBehaviour
{

	// Use this for initialization
	private void Start ()
	{
		controlManager = GameObject.FindGameObjectWithTag ("ControlManager").GetComponent<ControlManager> ();
		// The occlusion ray does not stop on the player.
		player = GameObject.FindGameObjectWithTag ("Player");
		// target must be assigned before Start runs.
		x = target.rotation.eulerAngles.y;
		y = 0;
		
		Vector3 negDistance = target.transform.forward - 0.5f * target.transform.up;
		negDistance.Normalize ();
		
		lookAt = target.transform.position + yOffset * target.transform.up;
		transform.position = lookAt - negDistance * distance;
		transform.LookAt (lookAt);

	}

	// Update is called once per frame
	void Update ()
	{	
		
	}

	private void LateUpdate ()
	{
		x += controlManager.GetHorizontal2 () * xSpeed;
		y -= controlManager.GetVertical2 () * ySpeed;
		if (x > 360) 
			x -= 360;
		if (x < -360)
			x += 360;

		if (y > 360) 
			y -= 360;
		if (y < -360)
			y += 360;

		float localX = x;
		float localY = y;
		
		y = ClampAngle (y, yMinLimit, yMaxLimit);
		localY = y;
		
		
		// Scrolling forward moves the camera closer; a scroll of 0.1 with wheelSpeed 10 cuts the
		// distance by 1.
		distance -= Input.GetAxis ("Mouse ScrollWheel") * wheelSpeed;
		
		if (distance < 0.5f)
			distance = 0.5f;
		
		Quaternion rotation = Quaternion.Euler (localY, localX, 0);
		
		Vector3 negDistance = rotation * Vector3.forward;
		
		lookAt = target.transform.position + yOffset * target.transform.up;

		RaycastHit hit;
		
		// Inverting the mask makes the ray ignore layer 9.
		LayerMask layerMask = 1 << 9;
		if (Physics.Raycast (lookAt, -negDistance, out hit, distance, ~layerMask) &&
			hit.collider.gameObject != player) {
			negDistance = hit.point + hit.normal * 0.15f;
		} else {
			negDistance = lookAt - negDistance * distance;
		}
		
		transform.position = Vector3.Lerp (transform.position, negDistance, 0.2f);
		transform.position = negDistance;
		transform.LookAt (lookAt);
	}

	public float DistanceToTarget ()
	{
		return distance;
	}
	
	/// <summary>
	/// Wraps one turn, then clamps; for example, -370 becomes -10, which lies within -20..80.
	/// </summary>
	private float ClampAngle (float angle, float min, float max)
	{
		if (angle < -360)
			angle += 360;
		
		if (angle > 360) 
			angle -= 360;

		return Mathf.Clamp (angle, min, max);
	}
	
	private float x = 0.0f;
	private float y = 0.0f;
	
	public float distance = 5.0f;
	public float wheelSpeed = 10.0f;
	public float xSpeed = 6.0f;
	public float ySpeed = 6.0f;
	public float yOffset = 1.5f;
	public float yMinLimit = -20f;
	public float yMaxLimit = 80f;
	
	public float xClimbLimit = 80f;
	
	private Vector3 lookAt;
	
	public Transform target;

	private GameObject player;
	private MainCharacterControl playerScript;
	private MainCharacterControl.State playerLastState;

	private ControlManager controlManager;
}
