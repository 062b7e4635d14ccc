using UnityEngine;

public class PlaneFollow : MonoBehaviour {

	GameObject camera;
	// Use this for initialization
	void Start () {
		camera = GameObject.FindGameObjectWithTag("MainCamera");
	
	}
	
	// Update is called once per frame
	void Update () {
		// Keeps its own height while tracking the camera horizontally, so the plane is always
		// under the viewer.
		transform.position = new Vector3(camera.transform.position.x, transform.position.y, camera.transform.position.z);
	}
}
