// Replacement for the car-controller asset's AI path: the waypoints an enemy car drives along.
using UnityEngine;
using System.Collections.Generic;

public class RCCAIWaypointsContainer : MonoBehaviour {

	public List<Transform> waypoints = new List<Transform>();
}
