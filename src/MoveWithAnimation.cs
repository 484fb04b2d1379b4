/*
 * Moves the creature along Seeker paths and picks idle, walk or sprint from the controller's
 * actual velocity. SetDestination marks it busy, and OnPathComplete accepts every error-free path,
 * while an error relocates the chaser. FixedUpdate moves, turns and advances waypoints, and at the
 * end OnTargetReached clears the path and returns the chaser to OPEN.
 */
using UnityEngine;
using Pathfinding;

public class MoveWithAnimation : AIBaseScript
{
	private Seeker seeker;
	public Path path;
	public float speed = 100;
	public float turningSpeed = 5;
	public float nextWaypointDistance = 3;
	private int currentWaypoint = 0;
	[System.NonSerialized]
	public Animation anim;
	public Vector3 dir;

	public float sleepVelocity = 0.4F;		
	public float animationSpeed = 1f;

	private float gravity;
	private bool busy;
			
	private void Start () 
	{
		seeker = GetComponent<Seeker>();
		anim = transform.FindChild("ChaserMesh").GetComponent<Animation>();

		if (anim != null)
		{
			anim.Play("idle2");
		}
	}

	public void SetDestination (Vector3 destination)
	{
		busy = true;
		seeker.StartPath (transform.position, destination, OnPathComplete);
	}

	public bool isBusy ()
	{
		return busy;
	}

	public void OnTargetReached()
	{
		path = null;
		busy = false;
		// Stunned, peeking and caught animations are driven by Chaser, so this code leaves them
		// and the state alone.
		if (chaser.aistate != Chaser.aistates.STUNNED && chaser.aistate != Chaser.aistates.PEEKING && chaser.aistate != Chaser.aistates.CAUGHT)
		{
			if (anim != null)
				anim.CrossFade("idle", 0.2F);
			chaser.SetState(Chaser.aistates.OPEN);
		}
	}

	private void OnPathComplete (Path p) 
	{
		if (!p.error) 
		{
			path = p;
			currentWaypoint = 0;
		}
		else
		{
			chaser.Reset();
		}
	}

	private void FixedUpdate () 
	{
		if (path == null) 
		{
			return;
		}

		if (currentWaypoint >= path.vectorPath.Length) 
		{
			Debug.Log ("End Of Path Reached at: " + transform.position);
			OnTargetReached();
			return;
		}

		dir = (path.vectorPath[currentWaypoint]-transform.position).normalized;
		// Inside FixedUpdate, Time.deltaTime equals the fixed step, so speed is in units per
		// second.
		dir *= speed * Time.deltaTime;

		gravity -= 9.81f * Time.deltaTime;


		if (charcontroller.isGrounded)
		{
			gravity = 0;
		}


		charcontroller.Move(new Vector3(dir.x, gravity, dir.z));
		RotateTowards(dir);

		if (Vector3.Distance (transform.position, path.vectorPath[currentWaypoint]) < nextWaypointDistance) 
		{
			currentWaypoint ++;
		} 

		Vector3 velocity = charcontroller.velocity;

		if (anim != null && chaser.aistate != Chaser.aistates.STUNNED && chaser.aistate != Chaser.aistates.PEEKING && chaser.aistate != Chaser.aistates.CAUGHT)
		{
			// With sleepVelocity 0.4, speeds up to 0.4 idle, and a squared speed above 0.4 * 25 =
			// 10 (about 3.16 units/s) sprints. In between it walks at a playback rate of squared
			// speed / 3.5, e.g. 9 / 3.5 ≈ 2.57 at speed 3.
			if (velocity.sqrMagnitude <= sleepVelocity * sleepVelocity)
			{
				anim.CrossFade ("idle", 0.2f);
			}
			else if (velocity.sqrMagnitude > sleepVelocity * 5 * 5)
			{
				anim.CrossFade ("sprint", 0.2f);
				anim["sprint"].speed = 1.0f * animationSpeed;
			}
			else
			{
				anim.CrossFade ("walk", 0.2f);
				float speed = velocity.sqrMagnitude / (3.5f);
				anim["walk"].speed = speed * animationSpeed;
			}
		}
	}

	/// <summary>
	/// Turns part way toward dir each call, scaled by turningSpeed, and keeps only yaw so the body
	/// stays upright.
	/// </summary>
	public void RotateTowards (Vector3 dir)
	{
		Quaternion rot = transform.rotation;
		Quaternion target = Quaternion.LookRotation(dir);
		rot = Quaternion.Slerp(rot, target, turningSpeed * Time.fixedDeltaTime);
		Vector3 euler = rot.eulerAngles;
		euler.z = 0;
		euler.x = 0;
		rot = Quaternion.Euler(euler);
		transform.rotation = rot;
	}
}
