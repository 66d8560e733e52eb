using UnityEngine;

/// <summary>
/// A car; breakzone flags whether it is in the player's zone or in a brake zone.
/// </summary>
public class Car : MonoBehaviour{
	public bool inPlayerZone, inBrakeZone;
}
