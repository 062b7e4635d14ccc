using UnityEngine;

public class Agent : MonoBehaviour
{
	public Transform dest;

	// Use this for initialization
	void Start ()
	{
		// The destination is set once, so later moves of dest are not followed.
		GetComponent<NavMeshAgent> ().destination = dest.position;
	}
	
	// Update is called once per frame
	void Update ()
	{
	
	}
}
