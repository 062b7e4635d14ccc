using UnityEngine;

public class ControlManager : MonoBehaviour
{
	// The second stick turns the camera.
	public float GetHorizontal2 ()
	{
		return Input.GetAxis ("Mouse X");
	}

	public float GetVertical2 ()
	{
		return Input.GetAxis ("Mouse Y");
	}
}
