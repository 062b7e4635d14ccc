/*
 * Drives a koi that swims around a point offset from targetTransform and now and then leaps out of
 * the water. Start gives it a random heading and size, and sinks it so its mesh top sits at the
 * surface height of 0. Each Update first runs AnimationControl, which may start a jump or pick a
 * new offset, then MoveControl, which steers by yaw, follows the jump arc from the jump clip's
 * normalized time and spawns ripple and splash effects as the fish crosses the surface.
 */
using UnityEngine;

public class KoiControl : MonoBehaviour
{
	
	public Transform targetTransform;
	
	public float radius = 10;
	private float speed = 2;
	private Vector3 angles = Vector3.zero;

	private float vSpeed;

	private float xAngleMax;

	private Vector3 targetOffset;

	private float y0;
	private float ySurface;

	private float scale;

	private Animation anim;
	private float jumpRollSpeed;
	private float jumpHeight;
	private int jumpStage;
	private SkinnedMeshRenderer skinRenderer;
	private float timeFade = 0.3f;
	
	// Use this for initialization
	void Start ()
	{
		anim = GetComponentInChildren<Animation> ();
		
		angles.y = Random.Range (0, 360);
		transform.rotation = Quaternion.Euler (angles);
		
		scale = Random.Range (1.0f, 1.5f);
		transform.localScale = new Vector3 (scale, scale, scale);
		
		ySurface = 0;
		skinRenderer = GetComponentInChildren<SkinnedMeshRenderer> ();
		// dist is the height of the mesh's top above the pivot, so y0 lowers the fish until its
		// top just touches the surface.
		float dist = skinRenderer.bounds.center.y - transform.position.y + skinRenderer.bounds.extents.y;
		y0 = ySurface - dist;
		transform.position = new Vector3 (transform.position.x, y0, transform.position.z);
		
		speed = Random.Range (2.0f, 2.0f);
		
		targetOffset = new Vector3 (Random.Range (-radius, radius), 0, Random.Range (-radius, radius));
	}
	
	private void AnimationControl ()
	{
		float newJumpChance = 10;
		float newMoveChance = 5;
		
		float rand = Random.Range (0, 1f);
		
		// Fire1 forces a jump; otherwise rand below deltaTime/10 gives about one jump every 10
		// seconds. Both are ignored while a jump is playing.
		if (Input.GetButton ("Fire1") || rand < Time.deltaTime / newJumpChance) {
			if (!anim.IsPlaying ("koi_001_jump_1_80")) {
				speed = Random.Range (3.0f, 4.0f);
				vSpeed = Random.Range (3.0f, 6.0f);
				
				// Launch pitch in degrees; for example, vSpeed 4 and speed 4 give 45.
				xAngleMax = Mathf.Atan2 (vSpeed, speed) / Mathf.PI * 180;
				
				// Ballistic peak v²/2g and flight time 2v/g: vSpeed 4.9 gives about 1.22 high and
				// 1.0 s, and the clip speed is scaled so the clip spans that time.
				jumpHeight = vSpeed * vSpeed / (2 * 9.81f);
				float totalTime = vSpeed * 2 / 9.81f;
				anim.CrossFade ("koi_001_jump_1_80", timeFade);
				anim ["koi_001_jump_1_80"].speed = anim ["koi_001_jump_1_80"].length / totalTime;
				
				jumpRollSpeed = Random.Range (-180f, 180f);
			}
		}
		// The same rand is tested, and because deltaTime/5 exceeds deltaTime/10, every random jump
		// also picks a new offset.
		if (rand < Time.deltaTime / newMoveChance) {
			targetOffset = new Vector3 (Random.Range (-radius, radius), 0, Random.Range (-radius, radius));
		}
	}
	
	private void MoveControl ()
	{
		float turnSpeed = 90.0f;
		
		float horizontalMove;
		
		Vector3 target = targetTransform.position + targetOffset;
	
		target.y = transform.position.y;

		Vector3 targetDirection = target - transform.position;
		targetDirection.Normalize ();
		
		// Turns left when the target lies left of a small deadband or almost straight behind, and
		// right when it is clearly to the right.
		if (Vector3.Dot (transform.right, targetDirection) < -0.05f || Vector3.Dot (transform.forward, targetDirection) < -0.9f) {
			horizontalMove = -1;
		} else if (Vector3.Dot (transform.right, targetDirection) > 0.05f) {
			horizontalMove = 1;
		} else {
			horizontalMove = 0;
		}
		
		horizontalMove = Mathf.Clamp (horizontalMove, -1, 1);
		
		float newY = y0;
		
		if (anim.IsPlaying ("koi_001_jump_1_80") &&
		    anim ["koi_001_jump_1_80"].normalizedTime < 1f) {
			float xTime = anim ["koi_001_jump_1_80"].normalizedTime;
			// -x(x-1) peaks at 0.25 when x is 0.5, so dividing by 0.25 lifts the fish exactly
			// jumpHeight above y0 at mid-jump.
			newY = y0 - xTime * (xTime - 1) * jumpHeight / 0.25f;
			angles.x = (xTime - 0.5f) * xAngleMax * 1.5f;

			angles.z = jumpRollSpeed * xTime;
			
			// Stage 0 goes to 1 when rising through the surface and spawns ripples. Stage 1 goes
			// to 2 when falling back, adding a randomized sound, ripples and a splash. The stage
			// returns to 0 once the jump ends.
			if (jumpStage == 0 && newY > ySurface) {
				jumpStage = 1;
				Vector3 position = transform.position;
				position.y = ySurface;

				GameObject ripples = (GameObject)Instantiate (Resources.Load ("Prefabs/Effects/waterRipples"), position, Quaternion.identity);
				ripples.GetComponent<RippleControl> ().scaleSpeed = scale * 0.7f;
			}
			if (jumpStage == 1 && newY < ySurface) {
				audio.pitch = Random.Range (0.5f, 1f);
				audio.volume = Random.Range (0.6f, 1f);
				audio.Play ();
				jumpStage = 2;
				Vector3 position = transform.position;
				position.y = ySurface;
				GameObject ripples = (GameObject)Instantiate (Resources.Load ("Prefabs/Effects/waterRipples"), position, Quaternion.identity);
				ripples.GetComponent<RippleControl> ().scaleSpeed = scale * 0.7f;
				ripples = (GameObject)Instantiate (Resources.Load ("Prefabs/Effects/waterSplash"), position, Quaternion.Euler (0, Random.Range (0, 360), 0));
				
				ripples.GetComponent<SplashControl> ().scale = 1.0f;
			}
			
		} else {
			jumpStage = 0;
			angles.y += horizontalMove * Time.deltaTime * turnSpeed;
			if (angles.y > 360)
				angles.y -= 360;
			if (angles.y < -360)
				angles.y += 360;
			
			angles.x = 0;
			angles.z = 0;
		}
		
		
		
		
		
		Vector3 moveDir = transform.forward;
		
		// Not renormalized, so the horizontal step shortens while the fish is pitched; height
		// comes only from newY.
		moveDir.y = 0;
		transform.position += moveDir * Time.deltaTime * speed;
		
		transform.position = new Vector3 (transform.position.x, newY, transform.position.z);
		
		transform.rotation = Quaternion.Slerp (transform.rotation, Quaternion.Euler (angles), 0.2f);

	}
	
	
	// Update is called once per frame
	void Update ()
	{
		AnimationControl ();
		
		MoveControl ();
		
		
		
	}

}
