/*
 * Orbits a camera around the Player-tagged object, driven by ControlManager's second stick only
 * while GameManager reports Running. Yaw x and pitch y accumulate, and pitch is clamped to
 * yMinLimit..yMaxLimit. While the player climbs, yaw becomes an offset from the player's heading
 * limited to ±xClimbLimit, and it is turned back into an absolute yaw when climbing ends. Each
 * physics step casts a ray from the look-at point toward the desired camera spot and moves the
 * camera just in front of any blocking hit.
 */
using UnityEngine;

public class MouseCameraControl : MonoBehaviour
{
	
	// Use this for initialization
	private void Start ()
	{
		controlManager = GameObject.FindGameObjectWithTag ("ControlManager").GetComponent<ControlManager> ();
		gameManager = GameObject.FindGameObjectWithTag ("GameManager").GetComponent<GameManager> ();
		player = GameObject.FindGameObjectWithTag ("Player");
		playerScript = player.GetComponent<MainCharacterControl> ();
		target = player.transform;

		x = target.rotation.eulerAngles.y;
		y = 0;

		// The initial camera spot is behind and above the target, along its forward tilted by half
		// its up.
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

	private void FixedUpdate ()
	{
		MainCharacterControl.State playerState = playerScript.GetState ();
		
		if (gameManager.GetGameState () == GameManager.State.Running) {
			x += controlManager.GetHorizontal2 () * xSpeed;
			y -= controlManager.GetVertical2 () * ySpeed;
		}
		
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
		
		if (playerState == MainCharacterControl.State.Climb) {
			// Entering Climb zeroes the offset, so the camera swings to the player's heading.
			if (playerLastState != playerState) {
				x = 0;
			}
			
			x = ClampAngle (x, -xClimbLimit, xClimbLimit);
			localX = target.eulerAngles.y + x;
		}
		
		// On leaving Climb, the relative offset is added to the player's yaw so the view does not
		// jump.
		if ((playerLastState != playerState) && playerLastState == MainCharacterControl.State.Climb) {
			x = target.eulerAngles.y + x;
			localX = x;
		}
		
		y = ClampAngle (y, yMinLimit, yMaxLimit);
		localY = y;
		
		// Forces the orbit distance to 3 every step, whatever the inspector sets.
		distance = 3;
		
		
		Quaternion rotation = Quaternion.Euler (localY, localX, 0);
		
		
		Vector3 negDistance = rotation * Vector3.forward;
		
		lookAt = target.transform.position + yOffset * target.transform.up;
		RaycastHit hit;
		
		// Inverting the mask makes the ray ignore layer 9.
		LayerMask layerMask = 1 << 9;
		if (Physics.Raycast (lookAt, -negDistance, out hit, distance, ~layerMask) &&
		          hit.collider.gameObject != player) {
			// Steps 0.15 along the surface normal so the camera stays off the blocking surface.
			negDistance = hit.point + hit.normal * 0.15f;
		} else {
			negDistance = lookAt - negDistance * distance;
		}
		
		transform.position = Vector3.Lerp (transform.position, negDistance, 0.2f);
		transform.LookAt (lookAt);
		
		playerLastState = playerState;
		
	}
	
	public float DistanceToTarget ()
	{
		return distance;
	}
	
	public void EnableFirstPersonView ()
	{
		
		yOffset = 1.5f;
	}
	
	public void DisableFirstPersonView ()
	{
		yOffset = 1.5f;
	}
	
	/// <summary>
	/// Wraps one turn, then clamps; for example, 370 becomes 10 before clamping.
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
	private float yOffset = 1.5f;
	public float yMinLimit = -20f;
	public float yMaxLimit = 80f;
	
	public float xClimbLimit = 80f;
	
	private Vector3 lookAt;
	
	private GameObject player;
	private MainCharacterControl playerScript;
	private MainCharacterControl.State playerLastState;
	private Transform target;

	private ControlManager controlManager;
	private GameManager gameManager;
}
