/*
 * Returns the object of the waypoint nearest the target, keeping the earlier one on ties.
 * waypoints[0] seeds the search, so the array must not be empty.
 */
using System;
using UnityEngine;

[Serializable]
public class WaypointController : MonoBehaviour
{
	public Waypoint[] waypoints;

	public virtual GameObject FindClosestWaypoint(Transform target)
	{
		Waypoint closest = this.waypoints[0];
		foreach (Waypoint waypoint in this.waypoints)
		{
			if (Vector3.Distance(waypoint.transform.position, target.position) < Vector3.Distance(closest.transform.position, target.position))
			{
				closest = waypoint;
			}
		}
		return closest.gameObject;
	}
}
