using UnityEngine;

public class WindCurlGenerator : MonoBehaviour {

	public GameObject windCurl;
	public float period = 10.0f;
	public int maxCurls = 20;
	public float radiusX;
	public float radiusY;
	public float radiusZ;
	private GameObject camera;

	void Start () {		
		camera = GameObject.FindGameObjectWithTag("MainCamera");
		// Half-extents of the spawn box come from this object's scale.
		radiusX = transform.localScale.x;
		radiusY = transform.localScale.y;
		radiusZ = transform.localScale.z;
	}
	
	void Update () {
		float rnd = Random.Range (0.0f, 1.0f);
		// Spawn chance per frame is deltaTime/period, about one curl per period. Spawned curls
		// are put under this object, so childCount caps them at maxCurls.
		if (rnd < Time.deltaTime / period && transform.childCount < maxCurls) {
			Vector3 offset = new Vector3(Random.Range(-radiusX, radiusX), Random.Range(-radiusY, radiusY), Random.Range(-radiusZ, radiusZ));
			Quaternion qrot = Quaternion.Euler(0.0f, Random.Range(-20.0f, 20.0f), 0.0f);
			// The int range excludes 4, so clips windCurl1 to windCurl3 are used.
			string anim = "windCurl" + Random.Range(1,4);
			GameObject c = (GameObject) Instantiate(windCurl, transform.position + offset, transform.rotation * qrot);
			c.transform.parent = transform;
			c.GetComponentInChildren<Animation>().Play(anim);
		}
	
	}
}
