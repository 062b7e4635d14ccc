/*
 * Flies a seagull around a wandering point near targetTransform, creating an empty target object
 * at its start position when none is assigned. Each Update, AnimationControl swaps between fly and
 * glide clips once the current clip has run its length, randomly blends look-around and squeak
 * clips, and sometimes picks a new offset. MoveControl then yaws, pitches and banks toward the
 * target at a fixed turn rate, lets tilt decay when aligned, and flies forward at a random speed
 * between 6 and 7.
 */
using UnityEngine;

public class SeagullControl : MonoBehaviour
{

	public Transform targetTransform;

	public float radius = 10;
	public float radiusY = 5;
	
	private float speed = 7;
	
	private Vector3 angles = Vector3.zero;

	private Animation anim;
	private float lastAnimStart;
	private float animLength;
	private Vector3 targetOffset;
	
	
	// Use this for initialization
	void Start ()
	{
		anim = GetComponentInChildren<Animation> ();
		// The first swap waits for the length of the default clip.
		animLength = anim.clip.length;

		lastAnimStart = Time.time;
		
		anim ["seagull_001_fly_1_60"].speed = Random.Range (1f, 2.5f);
		anim ["seagull_002_glide_1_150"].speed = Random.Range (1f, 3f);
		
		
		speed = Random.Range (6f, 7f);
		
		angles.y = Random.Range (0, 360);
		transform.rotation = Quaternion.Euler (angles);
		
		
		targetOffset = new Vector3 (Random.Range (-radius, radius), Random.Range (-radiusY, radiusY), Random.Range (-radius, radius));

		if (targetTransform == null) {
			GameObject temp = new GameObject (name + "Target");
			
			temp.transform.position = transform.position;
			
			targetTransform = temp.transform;
		}
	}

	private void AnimationControl ()
	{
		float rand = Random.Range (0, 1f);

		float newSqueakChance = 10f;
		float newStretchChance = 6f;
		float newMoveChance = 20f;

		float normalBlend = 0.8f;
		
		// Uses the same rand as the checks below, giving glide a 20% chance and fly 80%.
		if (Time.time - lastAnimStart > animLength) {
			if (rand < 0.2f) {
				anim.CrossFade ("seagull_002_glide_1_150", normalBlend);
				animLength = anim ["seagull_002_glide_1_150"].length;
			} else {
				anim.CrossFade ("seagull_001_fly_1_60", normalBlend);
				animLength = anim ["seagull_001_fly_1_60"].length;
			}
			lastAnimStart = Time.time;
		}
		// Every check compares one rand per frame, so a retarget (deltaTime/20) always coincides
		// with a look-around (deltaTime/6) and with a squeak when none is already playing.
		if (rand < Time.deltaTime / newStretchChance) {
			anim.Blend ("seagull_004_lookAround_1_95");
		}
		if (rand < Time.deltaTime / newSqueakChance &&
			!anim.IsPlaying ("seagull_003_squeak_1_31") &&
		    !audio.isPlaying) {
			anim.Blend ("seagull_003_squeak_1_31");
			audio.pitch = Random.Range (0.5f, 1.5f);
			audio.volume = Random.Range (0.1f, 1);
			audio.Play ();
		}
		if (rand < Time.deltaTime / newMoveChance) {
			targetOffset = new Vector3 (Random.Range (-radius, radius), Random.Range (-radiusY, radiusY), Random.Range (-radius, radius));
		}
	}

	private void MoveControlOld ()
	{
		// Steers by slerping slowly toward a look rotation at the target.
		Vector3 oldForward = transform.forward;
		
		Vector3 target = targetTransform.position + targetOffset - transform.position;
		target.Normalize ();
		
		Vector3 cross = Vector3.Cross (oldForward, target);
		float dot = Vector3.Dot (cross, transform.up);
		
		if (dot > 0.7f) {
			dot = 0.7f;
		}
		if (dot < -0.7f) {
			dot = -0.7f;
		}
		
		Debug.Log (dot);
		
		Quaternion newRotation = Quaternion.LookRotation (target);
		
		transform.rotation = Quaternion.Slerp (transform.rotation, newRotation, Time.deltaTime * 0.25f);
		transform.position += transform.forward * Time.deltaTime * speed;
	}
	
	private void MoveControl ()
	{
		float turnSpeed = 90.0f;
		
		float verticalMove;
		float horizontalMove;
		
		Vector3 target = targetTransform.position + targetOffset;
		
		// Keeps the target at least 1 unit high.
		if (target.y < 1) {
			target.y = 1;
		}
		Vector3 targetDirection = target - transform.position;
		targetDirection.Normalize ();


		
		// A positive Euler x pitches the nose down in Unity, so a lower target gives +1.
		if (target.y < transform.position.y - 0.1f) {
			verticalMove = 1;
		} else if (target.y > transform.position.y + 0.1f) {
			verticalMove = -1;
		} else {
			verticalMove = 0;
		}

		if (Vector3.Dot (transform.right, targetDirection) < -0.05f || Vector3.Dot (transform.forward, targetDirection) < -0.9f) {
			horizontalMove = -1;
		} else if (Vector3.Dot (transform.right, targetDirection) > 0.05f) {
			horizontalMove = 1;
		} else {
			horizontalMove = 0;
		}
		
		verticalMove = Mathf.Clamp (verticalMove, -1, 1);
		horizontalMove = Mathf.Clamp (horizontalMove, -1, 1);
		
		
		
		if (verticalMove != 0) {
			angles.x += verticalMove * turnSpeed * Time.deltaTime;
		} else {
			// Without a pitch need, the pitch decays 8% per frame (40 becomes 36.8), and it is
			// clamped to ±40 below.
			angles.x *= 0.92f;
		}
		if (horizontalMove != 0) {
			// Banks opposite in sign to the yaw change, within ±30.
			angles.z -= horizontalMove * turnSpeed * Time.deltaTime;
		} else {
			angles.z *= 0.92f;
		}
		
		
		angles.x = Mathf.Clamp (angles.x, -40, 40);
		angles.z = Mathf.Clamp (angles.z, -30, 30);
		
		angles.y += horizontalMove * Time.deltaTime * turnSpeed;
		if (angles.y > 360)
			angles.y -= 360;
		if (angles.y < -360)
			angles.y += 360;
		
		
		
		// Moves along the pitched forward, so altitude changes only through pitch.
		transform.position += transform.forward * Time.deltaTime * speed;
		
		transform.rotation = Quaternion.Slerp (transform.rotation, Quaternion.Euler (angles), 0.2f);
	}
	
	// Update is called once per frame
	void Update ()
	{
		AnimationControl ();

		MoveControl ();
	}

}
