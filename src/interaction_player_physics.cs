using UnityEngine;

[RequireComponent(typeof(Rigidbody))]
public class interaction_player_physics : interaction_player_object 
{
	float dist; //transform distance
	float cameravelocity; //test swing velocity
	
	Vector3 lastframeforward; //the opposite of lastframe forward
	Vector3 playerforward; //constantly update the position infront of the player.
	
	Quaternion objectrotation;
	
	Rigidbody rigidbod;
	
	private void OnEnable()
	{
		cHighlightColor = cInteractableColor;
		rigidbod = transform.GetComponent<Rigidbody>();
		this._ObjectClicked = new ObjectClickedEvent(OnObjectClicked);
	}
	
	/// <summary>
	/// On release, the object is thrown along the view with a force based on the last frame's
	/// camera turn in degrees divided by the frame time, so faster turns throw harder.
	/// </summary>
	private void OnObjectClicked( bool pbClicked)
	{
		if (pbClicked)
		{
			rigidbod.useGravity = false;
			// Stops coroutines on this component only.
			StopAllCoroutines();
			
			dist = Vector3.Distance(transform.position, player.transform.position); //distance of object and player
			playerforward = view.transform.forward;
			objectrotation = transform.rotation; //store the rotation so we can do physics
			}
		else
		{
			rigidbod.useGravity = true;
			rigidbod.AddForce(view.transform.forward*(cameravelocity/Time.deltaTime));
		}
	}
	
	private void Update()
	{
		if (bPlayerControllingObject)
		{
			// Degrees turned since last frame; this becomes the throw strength on release.
			cameravelocity = Vector3.Angle(view.transform.forward, lastframeforward);
			Quaternion qtemp = Quaternion.FromToRotation(playerforward, view.transform.forward);
			rigidbod.MovePosition(view.transform.position + view.transform.forward * dist); //play interact with bobing
			// Keeps the grab-time orientation and turns it by how far the view has moved since the
			// grab.
			transform.rotation = qtemp * objectrotation; //add the temporary rotation to the objectrotation
			
			lastframeforward = view.transform.forward;
		}
	}
}
