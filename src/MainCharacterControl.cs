/*
 * Holds a walk-or-climb state, which GetState reads back unchanged.
 */
using UnityEngine;

public class MainCharacterControl : MonoBehaviour
{
	public enum State
	{
		Walk,
		Climb
	}

	public State state = State.Walk;

	public State GetState ()
	{
		return state;
	}
}
