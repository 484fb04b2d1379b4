/*
 * Shared base for AI characters. Awake looks up the optional path network, the test object and the
 * head and hand points, and the visibility checks that subclasses call cast rays from those
 * points. isHidden combines the renderer's camera visibility with line-of-sight rays and a sweep
 * of rays from the camera. isIlluminated sweeps rays only while the flashlight is on and focused.
 * Ground is a coroutine that pushes the controller down until it lands and then fires
 * _OnGroundedEvent. GetNodeNear snaps a point to the nearest child of the path network.
 */
using UnityEngine;
using System.Collections;

public class AIBaseScript : BaseScript {
	public LayerMask hiddenMask;
	protected TestingObject tos;
	protected MoveInstantly tosnav;
	protected Material transmat;
	private Transform pathnetwork;
	protected CharacterController charcontroller;
	/// <summary>
	/// Ground invokes this with true on landing; it stays null unless something assigns it.
	/// </summary>
	protected delegate void OnGroundedEvent(bool toggle);
	protected OnGroundedEvent _OnGroundedEvent;
	
	internal Renderer model;
	
	internal Transform head, rhand, lhand;

    protected void Awake(){
		base.Awake();
		// The network is optional; if it is absent, pathnetwork stays null and GetNodeNear returns
		// its input unchanged.
		if(GameObject.Find("Pathing Network")!=null){
		pathnetwork = GameObject.Find("Pathing Network").transform;
		}
		charcontroller = transform.GetComponent<CharacterController>();
		tosnav = GameObject.Find("Testing Object").GetComponent<MoveInstantly>();
		tos = GameObject.Find("Testing Object").GetComponent<TestingObject>();

		head = transform.FindChild("Head");
		rhand = transform.FindChild("RightSide");
		lhand = transform.FindChild("LeftSide");

		// A fully transparent black material that subclasses can reach through transmat.
		transmat = new Material(Shader.Find("Transparent/Diffuse"));
		transmat.color = new Color(0f,0f,0f,0f);
	}
	
	protected void Start () {
		if(controller.enabled){
			// This expects the view's parent to carry a CharacterController; the AI and the
			// player's controller then pass through each other.
			Physics.IgnoreCollision(charcontroller, view.transform.parent.GetComponent<CharacterController>());
		}
	}
		
	/// <summary>
	/// gravity is a per-frame displacement that starts upward and drops by 9.81·deltaTime each
	/// frame; at 60 fps the default 0.01 becomes about -0.15 after one frame. The loop ends only
	/// when landing sets it to exactly zero.
	/// </summary>
	public IEnumerator Ground(float gravity = 0.01f){
		while(gravity != 0f){
			gravity -= 9.81f * Time.deltaTime;
			if(charcontroller.isGrounded){
				if(_OnGroundedEvent != null)
					_OnGroundedEvent(true);
				DebugScript.DebugConsole.Print("Grounded AI", false);
				gravity = 0f;
				yield return null;
			}
			charcontroller.Move(new Vector3(0f, gravity, 0f));
			yield return null;
		}
	} 
	
	protected void isEnabled(bool toggle){
		DebugScript.DebugConsole.Print(gameObject.name + "'s renderer is: " + toggle, false);
		enabled = toggle;
		foreach(Renderer r in GetComponentsInChildren<Renderer>()){
			r.enabled = toggle;
		}
		foreach(Renderer r in GetComponentsInChildren<SkinnedMeshRenderer>()){
			r.enabled = toggle;
		}
	}
	
	/// <summary>
	/// A disabled AI counts as hidden. A visible renderer is not enough to count as seen: a
	/// line-of-sight ray or the camera sweep must also hit.
	/// </summary>
	public bool isHidden(){
		if(!enabled)
			return true;
		if(model.isVisible){
			if(CanSeePlayer()){
				return false;
			}
			if(PlayerConeTest()){
				return false;
			}
		}
		return true;
	}
	
	public bool PlayerConeTest(){
		if( Vector3.Distance(player.transform.position, transform.position) < 20f ){
			// Within 20 units, the z component of the camera's forward is shifted from -0.4 to 0.4
			// in 0.02 steps (about 40 rays). A hit counts only when the first collider in
			// hiddenMask is this object.
			for(float h = -0.4f; h <= 0.4; h += 0.02f){
				RaycastHit playerray;
				if(Physics.Raycast(cam.transform.position, new Vector3(cam.transform.forward.x, cam.transform.forward.y, cam.transform.forward.z + h), out playerray, 50f, hiddenMask)){
					if(playerray.collider.gameObject == gameObject){
						return true;
					}
				}
			}
		}
		return false;
	}

	protected bool CanSeePlayer(){
		RaycastHit hit;
		
		// Rays go from the body, each hand and the head toward the player, and any hiddenMask
		// collider in between blocks them. Absent hand or head points are skipped.
		if(Physics.Raycast(transform.position, (player.transform.position-transform.position).normalized, out hit, 500, hiddenMask)){
			if(hit.collider.gameObject == player){
				return true;
			}
		}
		
		if(lhand != null){
			if(Physics.Raycast(lhand.position, (player.transform.position-lhand.position).normalized, out hit, 500, hiddenMask)){
				if(hit.collider.gameObject == player){
					return true;
				}
			}
		}
		
		if(rhand != null){
			if(Physics.Raycast(rhand.position, (player.transform.position-rhand.position).normalized, out hit, 500, hiddenMask)){
				if(hit.collider.gameObject == player){
					return true;
				}
			}
		}
		
		if(head != null){
			if(Physics.Raycast(head.position, (player.transform.position-head.position).normalized, out hit, 500, hiddenMask)){
				if(hit.collider.gameObject == player){
					return true;
				}
			}
			
			// This is the reverse check: a ray from the camera toward the head that succeeds when
			// it strikes this object.
			if(Physics.Raycast(cam.transform.position, (head.position-cam.transform.position).normalized, out hit, 500, hiddenMask)){
				if(hit.collider.gameObject==gameObject){
					return true;
				}
			}
		}
		return false;
	}

	protected bool isIlluminated(){
		if(flashlight.isOnAndFocused()){
			// The same sweep as PlayerConeTest but over ±0.2, with two rays per step, one
			// offsetting z and one offsetting y.
			for(float h = -0.2f; h <= 0.2; h+=0.02f){
				RaycastHit centerray;
				if(Physics.Raycast(cam.transform.position, new Vector3(cam.transform.forward.x, cam.transform.forward.y, cam.transform.forward.z + h), out centerray, 50f, hiddenMask)){
					if(centerray.collider.gameObject == gameObject){
						return true;
					}
				}
				RaycastHit centerray2;
				if(Physics.Raycast(cam.transform.position, new Vector3(cam.transform.forward.x, cam.transform.forward.y + h, cam.transform.forward.z), out centerray2, 50f, hiddenMask)){
					if(centerray2.collider.gameObject == gameObject){
						return true;
					}
				}
			}
		}
		return false;
	}
	
	public void lookAtPlayer(){
		Quaternion lookrotation = Quaternion.LookRotation(player.transform.position-transform.position, Vector3.up);
		// For a LookRotation built with up = Vector3.up, dropping x and z leaves a scaled copy of
		// the yaw part, so only the turn about the vertical axis remains.
		lookrotation.x = 0f;
		lookrotation.z = 0f;
		transform.rotation = lookrotation;
	}

	/// <summary>
	/// Returns the destination itself when there is no network or it has no nodes. The sentinel at
	/// -500 on each axis loses to any node closer than that.
	/// </summary>
	public Vector3 GetNodeNear(Vector3 destination){
		Vector3 nearest = new Vector3(-500f,-500f,-500f);
		if(pathnetwork == null || pathnetwork.GetChildCount() == 0)
			return destination;
		// Iterating a Transform visits its direct children; the strict comparison keeps the
		// earlier child on ties.
		foreach(Transform n in pathnetwork){
			if(Vector3.Distance(n.position, destination) < Vector3.Distance(nearest, destination)){
				nearest = n.position;
			}
		}
		return nearest;
	}
}
