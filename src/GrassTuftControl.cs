/*
 * Slows the child wind animation clip to half speed and gives each tuft a random uniform scale.
 */
using UnityEngine;

public class GrassTuftControl : MonoBehaviour {

	void Start () { 
		Animation anim = GetComponentInChildren<Animation>();
		anim["grassTuft_001_wind_1_250"].speed = 0.5f;

		float scale  = Random.Range(0.5f, 1.5f);
		transform.localScale = new Vector3(scale, scale, scale);
	}

	void Update () {
	
	}
}
