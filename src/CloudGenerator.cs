/*
 * Spawns nbClouds cloud instances as children at startup and copies the shared scale and speed
 * factors to each.
 */
using UnityEngine;

public class CloudGenerator : MonoBehaviour {

	public GameObject cloud;
	public int nbClouds = 500;
	public float scaleFactor = 1.0f;
	public float speedFactor = 1.0f;

	void Start () {

		for(int i = 0; i < nbClouds ; i++){
			GameObject c = (GameObject) Instantiate(cloud, Vector3.zero , Quaternion.identity);
			// Parenting matters because CloudControl reads its parent's height every frame.
			c.transform.parent = transform; 
			// The prefab needs a CloudControl component for the next lines to work.
			CloudControl cc = c.GetComponent<CloudControl>();
			cc.scaleFactor = this.scaleFactor;
			cc.speedFactor = this.speedFactor;
		}
	}

	void Update () {
	
	}
}
