using UnityEngine;

/// <summary>
/// One square of the board path. A token waits waitSeconds on arrival and leaves at speedOut when
/// either is above zero.
/// </summary>
public class Waypoint : MonoBehaviour {
	public float waitSeconds;
	public float speedOut;
}
