/*
 * Holds a running-or-paused state, which GetGameState reads back unchanged.
 */
using UnityEngine;

public class GameManager : MonoBehaviour
{
	public enum State
	{
		Running,
		Paused
	}

	public State state = State.Running;

	public State GetGameState ()
	{
		return state;
	}
}
