// Replacement for the car-controller asset's AI car: drives along a waypoint path, looping from
// the last waypoint back to the first.
using UnityEngine;

public class RCCAICarController : MonoBehaviour {

	public float speed = 10f;
	public RCCAIWaypointsContainer waypointsContainer;
	public int currentWaypoint;

	public void setPath(RCCAIWaypointsContainer container, int index){
		waypointsContainer = container;
		currentWaypoint = index;
	}

	void Update(){
		if (!waypointsContainer)
			return;
		Transform target = waypointsContainer.waypoints [currentWaypoint];
		transform.position = Vector3.MoveTowards (transform.position, target.position, speed * Time.deltaTime);
		if (transform.position == target.position)
			currentWaypoint = (currentWaypoint + 1) % waypointsContainer.waypoints.Count;
		else
			transform.LookAt (target);
	}
}
