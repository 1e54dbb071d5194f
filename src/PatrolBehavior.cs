/*
 * Moves toward the current waypoint at speed units per second; within 0.01 of it, aims at the
 * next, wrapping to the first after the last.
 */
using UnityEngine;

[System.Serializable]
public class PatrolBehavior : MonoBehaviour
{
	public Transform[] waypoints;
	public float speed = 2;
	private int nextWaypoint;

	// Walks from waypoint to waypoint in turn while enabled.
	public virtual void Update ()
	{
		Vector3 target = waypoints[nextWaypoint].position;
		transform.position = Vector3.MoveTowards(transform.position, target, speed * Time.deltaTime);
		if (Vector3.Distance(transform.position, target) < 0.01f)
			nextWaypoint = (nextWaypoint + 1) % waypoints.Length;
	}
}
