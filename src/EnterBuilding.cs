/*
 * Runs when the player steps into the building. Dust, fire and sunlight go out, Slender is
 * disabled, the flashlight is forced on, and the door hinge swings shut with a slam. After a
 * random delay the battery display starts blinking. Half the time, knocking also starts and
 * repeats for as long as a coin flip keeps succeeding.
 */
using UnityEngine;
using System.Collections;

public class EnterBuilding : MonoBehaviour {
	
	public GameObject dust;
	public GameObject hinge;
	public GameObject fire1;
	public GameObject fire2;
	public GameObject fire3;
	private GameObject[] battery;
	private camera_effects_tween tween;
	private ClipContainer scream;
	void Awake()
	{
		scream = new ClipContainer(Resources.LoadAll("Sounds/Camera/staticscream"), Game.values.audioEngine.Sanity, 1, new Vector2(0,0), true);
	}

	void Start()
	{
		battery = new GameObject[2];
		battery[0] = Game.values.guicam.transform.FindChild("GUI_Bat").gameObject;
		battery[1] = Game.values.guicam.transform.FindChild("GUI_BatLife").gameObject;
		tween = GetComponent<camera_effects_tween>();
	}
	
	void OnTriggerEnter(Collider other)
	{
		if(other.gameObject == Game.values.player)
		{
			Game.values.audioEngine.san3.Stop();
			// The sanity slot's current clip is stopped and replaced with the static scream built
			// in Awake, so later san3 plays use the scream.
			Game.values.audioEngine.san3 = scream;
			Game.values.audioEngine.san3.Play();
			dust.SetActive(false);
			ObjectiveManager.SetObjective(ObjectiveManager.objectives.FINDKATESHORT);
			fire1.SetActive(false);
			fire2.SetActive(false);
			fire3.SetActive(false);
			RenderSettings.ambientLight = Color.black;
			Game.values.sun.light.enabled = false;
			tween.currentDistance = -1;
			tween.enabled = false;

			collider.enabled = false;
			Game.values.slender.isEnabled(false);
			Game.values.slender.TentacleFullCleanup();
			Game.values.audioEngine.music4.Stop();
			Game.values.ambiance.fire = false;
			
			Game.values.ambiance.ToggleOutside(false);
			
			if(!Game.values.flashlight.isOn())
			{
				Game.values.flashlight.ToggleFlashlight();
			}
			//Block Door
			iTween.RotateTo(hinge, iTween.Hash("y", -258, "islocal", true, "time", 0.5f, "easetype", iTween.EaseType.easeOutBounce, "oncomplete", "SlamDoor", "oncompletetarget", gameObject));
			// Integer Random.Range excludes its upper bound, so the battery failure comes after 3
			// to 6 whole seconds.
			Invoke("Battery", Random.Range(3,7));

			if(Random.value > 0.5f)
				Invoke("DoorKnock", Random.Range(3,7));
		}
	}
	
	void SlamDoor()
	{
		Game.values.audioEngine.doorSlam.Play(1f, hinge);
		Game.values.audioEngine.jarringknock.Play(1f, hinge);
	}

	void DoorKnock()
	{
		Game.values.audioEngine.jarringknock.Play(1f, hinge);
		
		if(Random.value > 0.5f)
			Invoke("DoorKnock", Random.Range(2,5));
	}

	void Battery()
	{
		// The battery life bar is hidden, and the battery icon then blinks every half second
		// without end, starting hidden.
		battery[1].SetActive(false);
		StartCoroutine(BlinkBattery(false));
	}
	
	IEnumerator BlinkBattery(bool toggle)
	{
		while(true)
		{
			battery[0].SetActive(toggle);
			toggle = !toggle;
			yield return new WaitForSeconds(0.5f);
		}
	}
	
}
