/*
 * Moves a character controller along paths from an A* Pathfinding Seeker with no animation.
 * SetDestination requests a path, OnPathComplete accepts only the newest request, and FixedUpdate
 * steps toward waypoints until most of them are passed. An object named "Testing Object" then
 * notifies slender.
 */
using UnityEngine;
using Pathfinding;

public class MoveInstantly : AIBaseScript 
{
	private Seeker seeker;
	private Path requested;
	public Path path;
	public float speed = 100;
	public float nextWaypointDistance = 3;
	private int currentWaypoint = 0;
	private float gravity;

	private bool busy;

	private void Start () 
	{
		seeker = GetComponent<Seeker>();
	}

	/// <summary>
	/// busy is true until the path ends or fails; a path search already running may be replaced,
	/// and Stop drops it.
	/// </summary>
	public void SetDestination (Vector3 destination)
	{
		requested = seeker.StartPath (transform.position, destination, OnPathComplete);
		busy = true;
	}

	public bool isBusy ()
	{
		return busy;
	}

	public void Stop()
	{
		requested = null;
		path = null;
		busy = false;
		charcontroller.Move(Vector3.zero);
	}

	private void OnPathComplete (Path p) {
		// Results for superseded or stopped requests no longer match requested and are dropped.
		if (p != requested) return;
		if (!p.error) 
		{
			path = p;
			currentWaypoint = 0;
		}
		else 
		{
			busy = false;
			Debug.Log ("Path had an error: ");
		}
	}

	private void FixedUpdate () 
	{
		if (path == null) 
		{
			return;
		}

		// Ends early. With 20 waypoints the limit is 18, so the path finishes once currentWaypoint
		// reaches 19 and the last point is never targeted.
		if (currentWaypoint > Mathf.Clamp((int)(path.vectorPath.Length * 0.9f), 0, int.MaxValue)) 
		{
			Debug.Log ("End Of Path Reached at: " + transform.position);
			path = null;
			busy = false;

			if (name == "Testing Object")
			{
				slender.OnPathComplete();
			}
			return;
		}

		Vector3 dir = (path.vectorPath[currentWaypoint]-transform.position).normalized;
		dir *= speed * Time.fixedDeltaTime;

		// Fall speed builds each step while airborne, is zeroed when grounded, and is applied as
		// vertical displacement.
		gravity -= 9.81f * Time.deltaTime;


		if (charcontroller.isGrounded)
		{
			gravity = 0;
		}

		charcontroller.Move(new Vector3(dir.x, gravity, dir.z));

		if (Vector3.Distance (transform.position, path.vectorPath[currentWaypoint]) < nextWaypointDistance) 
		{
			currentWaypoint ++;
		}
	}
}
