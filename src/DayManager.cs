/*
 * Runs a looping day cycle. normalizedTime goes from 0 to 1 over period seconds, and its value
 * drives the skybox blend, the sun and moon positions and both light intensities. Start must find
 * children named "sun" and "moon" that carry Light components, the camera tagged MainCamera, and
 * the skybox material, because Update uses all of these.
 */
using UnityEngine;

public class DayManager : MonoBehaviour {

	public float normalizedTime;

	public float period = 60; // secondes

	public float normalizedTransitionTime = 0.2f;

	public float sunAngleY;
	public float sunScale = 100.0f;
	public float sunDistance = 700.0f ;
	public float moonAngleY;
	public float moonScale = 150.0f;
	public float moonDistance = 700.0f ;

	public float sunMaxIntensity = 1.0f;
	public float moonMaxIntensity = 0.5f;

	public Color ambientLight = new Color(0.2f, 0.2f, 0.2f, 1.0f);

	private GameObject camera;
	private Transform sun;
	private Transform moon;
	private Light sunLight;
	private Light moonLight;

	void Start () {
		sun = transform.Find("sun");
		sunLight = sun.GetComponent<Light> ();
		moon = transform.Find("moon");
		moonLight = moon.GetComponent<Light> ();
		RenderSettings.ambientLight = ambientLight;
		camera = GameObject.FindGameObjectWithTag ("MainCamera");
		RenderSettings.skybox = (Material)Resources.Load("Materials/skybox");
	
	}

	void Update () {

		normalizedTime += Time.deltaTime / period;
		if(normalizedTime > 1.0f){
			// Subtracting 1 keeps the small amount of overshoot, so the cycle doesn't jump.
			normalizedTime--;
		}

		// Day Night Transtion
		float blend = 1.0f;
		// With a transition of 0.2 the bounds are 0.15, 0.35, 0.65 and 0.85. At t=0.25 the blend
		// is 1-(0.1/0.2)=0.5. From 0.85 up to 1 the blend keeps its default of 1.
		float i0 = 0.25f - 0.5f * normalizedTransitionTime;
		float i1 = 0.25f + 0.5f * normalizedTransitionTime;
		float i2 = 0.75f - 0.5f * normalizedTransitionTime;
		float i3 = 0.75f + 0.5f * normalizedTransitionTime;
		// 4 transition periods, day to sunset to night to sunrise to day
		if (normalizedTime < i0) {
			blend = 1.0f; // day time;
		} else if (normalizedTime < i1) {
			blend = 1.0f - (normalizedTime - i0) / normalizedTransitionTime;
		} else if (normalizedTime < i2) {
			blend = 0.0f; // night;
		} else if (normalizedTime < i3) {
			blend = (normalizedTime - i2) / normalizedTransitionTime;
		}
		RenderSettings.skybox.SetFloat ("_Blend", blend);
		
		// Both bodies are centered on the camera's horizontal position at height 0. Each is
		// pitched by the cycle angle and then pushed back along its forward axis, so it orbits the
		// viewer.
		sun.position = new Vector3 (camera.transform.position.x , 0,  camera.transform.position.z);
		sun.rotation = Quaternion.Euler (normalizedTime * 360f - 90f, sunAngleY, 0);
		sun.position -= sun.transform.forward * sunDistance;
		sun.localScale = new Vector3 (sunScale, sunScale, sunScale);

		moon.position = new Vector3 (camera.transform.position.x , 0,  camera.transform.position.z);
		// The extra -180 degrees keeps the moon opposite the sun.
		moon.rotation = Quaternion.Euler (normalizedTime * 360f - 270f, moonAngleY, 0);
		moon.position -= moon.transform.forward * moonDistance;
		moon.localScale = new Vector3 (moonScale, moonScale, moonScale);

		// brightness
		sunLight.intensity = (1f - blend) * sunMaxIntensity;
		moonLight.intensity = blend * moonMaxIntensity;

	}
}
