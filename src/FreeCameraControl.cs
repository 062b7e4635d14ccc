/*
 * Flies the camera each LateUpdate: the vertical axis moves it along its facing at speed units per
 * second, and mouse motion times 2 adds to pitch and yaw while roll stays zero.
 */
using UnityEngine;

public class FreeCameraControl : MonoBehaviour
{
	public float speed = 20;
	
	// Use this for initialization
	void Start ()
	{
	}
	
	private void LateUpdate()
	{
		float mouseSpeed = 2;
		
		//Vertical Movement
		transform.position += Input.GetAxis("Vertical") * transform.forward * Time.deltaTime * speed;

		Vector3 cameraAngles = transform.rotation.eulerAngles;
		
		float mouseX = Input.GetAxis("Mouse X") * mouseSpeed;
		float mouseY = -Input.GetAxis("Mouse Y") * mouseSpeed;
		
		Quaternion newRotation = Quaternion.Euler(cameraAngles.x + mouseY, cameraAngles.y + mouseX, 0);
		
		transform.rotation = newRotation;
	}
}
