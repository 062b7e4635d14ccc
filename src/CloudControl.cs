/*
 * Keeps one cloud circling a target, usually the main camera, on a horizontal ring at its parent's
 * height. The cloud turns to face the target, with a fixed random roll and a random size and
 * material. The parent is required, since Update reads the parent's height.
 */
using UnityEngine;

public class CloudControl : MonoBehaviour {

	public Transform target;

	private float ry;
	private float rz;
	public float scaleFactor = 1.0f;
	public float speedFactor = 1.0f;

	private float speedInit = 0.2f;
	private float scaleInit = 1.0f;
	private float radius = 800.0f;

	void Start () {
		speedInit = Random.Range(0.02f, 1.0f);
		radius = Random.Range(700.0f, 800.0f);
		ry = Random.Range(0f, 360f);
		rz = Random.Range(0f, 360f); 
		scaleInit = Random.Range(50.0f, 100.0f);
		if(target==null){
			target = GameObject.FindGameObjectWithTag("MainCamera").transform;
		}
		// The integer overload of Random.Range leaves out the upper bound, so the suffix is 2, 3
		// or 4.
		string mpath = "Materials/clouds" + Random.Range(2,5);
		Debug.Log(mpath);
		GetComponentInChildren<MeshRenderer>().sharedMaterial = (Material)Resources.Load(mpath);
	}

	void Update () {
		transform.localScale = new Vector3(scaleInit*scaleFactor ,scaleInit*scaleFactor ,scaleInit*scaleFactor );
		// ry grows in degrees per second; at an effective speed of 0.5 a full orbit takes 720
		// seconds.
		ry += speedInit * speedFactor * Time.deltaTime;
		// The yaw must be set before the next line, because transform.forward is read from it to
		// push the cloud radius units back from the target.
		transform.rotation = Quaternion.Euler(0 , ry , 0);
		transform.position = new Vector3(target.position.x, transform.parent.position.y, target.position.z) + radius * -transform.forward;
		transform.LookAt (target);
		// The roll is applied after LookAt, so facing the target is kept while the cloud sprite is
		// spun by rz.
		transform.rotation *= Quaternion.Euler (0, 0, rz);

	}
}
