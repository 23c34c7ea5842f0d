/*
 * Waypoints linked by neighbours form a graph. getPlayerLocation searches it breadth-first from
 * one waypoint and returns the route to the reached waypoint nearest the player.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class Waypoint : MonoBehaviour
{
	public Waypoint[] neighbours = new Waypoint[0];

	/// <summary>
	/// The chain of waypoints, by links, from this one to the one nearest the player, both ends
	/// included.
	/// </summary>
	public virtual List<Transform> getPlayerLocation()
	{
		Vector3 player = GameObject.FindWithTag("Player").transform.position;
		Dictionary<Waypoint, Waypoint> cameFrom = new Dictionary<Waypoint, Waypoint>();
		List<Waypoint> reached = new List<Waypoint>();
		cameFrom[this] = null;
		reached.Add(this);
		Waypoint nearest = this;
		// reached grows while the loop runs and serves as the queue; cameFrom keeps any waypoint
		// from being added twice.
		for (int i = 0; i < reached.Count; i++)
		{
			if (Vector3.Distance(reached[i].transform.position, player) < Vector3.Distance(nearest.transform.position, player))
			{
				nearest = reached[i];
			}
			foreach (Waypoint next in reached[i].neighbours)
			{
				if (!cameFrom.ContainsKey(next))
				{
					cameFrom[next] = reached[i];
					reached.Add(next);
				}
			}
		}
		List<Transform> path = new List<Transform>();
		for (Waypoint waypoint = nearest; waypoint != null; waypoint = cameFrom[waypoint])
		{
			// Walking cameFrom back to the start's null and inserting at the front puts this
			// waypoint first. From Waypoint1 with the player by Waypoint3, the result is 1, 2, 3.
			path.Insert(0, waypoint.transform);
		}
		return path;
	}
}
