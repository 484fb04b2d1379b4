/*
 * Shows unlocked collectables one at a time on a scrapbook page. scrapbook_manager loads every
 * collectable prefab, keeps those whose name is a saved preference key, and spawns a copy of the
 * one at index. The arrows call Next or Prev, which slide the current copy out toward one arrow
 * and bring a new copy in from the other; a busy flag blocks further turns until the outgoing copy
 * is destroyed. The slider classes turn a dragged knob's position into gamma or volume.
 */
using UnityEngine;

public class scrapbook_arrow : tab_base 
{
	public bool direction=false;
	public scrapbook_manager scrapbook;
	
	protected void Awake()
	{
		base.Awake();
		hoverer = Resources.Load("Textures/Menu/arrowover", typeof(Texture)) as Texture; 
		scrapbook=transform.parent.GetComponent<scrapbook_manager>();
	}
	
	void OnMouseDown(){
		if(direction){
			scrapbook.Prev();
		}
		else{
			scrapbook.Next();
		}
	}
}


public class scrapbook_manager : MonoBehaviour 
{
	[System.NonSerialized]
	public Object[] left;
	[System.NonSerialized]
	public Object[] right;
	[System.NonSerialized]
	public Object[] disp;
	
	[System.NonSerialized]
	public GameObject center;
	[System.NonSerialized]
	public GameObject focused;
	[System.NonSerialized]
	public GameObject gone;
	[System.NonSerialized]
	public GameObject view;
	[System.NonSerialized]
	public GameObject info;
	
	[System.NonSerialized]
	public AudioSource sound;
	
	private interaction_player_readable item;
	private Object[] collectables;
	/// <summary>
	/// After Awake this array keeps the full prefab count as its length, although every entry is
	/// null; Create uses that length as the total in its label.
	/// </summary>
	private Object[] collectablescache;
	private TextMesh infotext;
	private Transform arrowleft;
	private Transform arrowright;
	private int index=0;
	private bool busy=false;

	public void Awake(){
		arrowleft=transform.FindChild("Button - ArrowLeft");
		arrowright=transform.FindChild("Button - ArrowRight");
		view=transform.FindChild("Button - View").gameObject;
		info=transform.FindChild("Info").gameObject;
		center=transform.FindChild("Empty").gameObject;
		infotext=info.GetComponent<TextMesh>();
		sound=GetComponent<AudioSource>();
		left = Resources.LoadAll("Sounds/Player/Effects/PageLeft", typeof(AudioClip));
		right = Resources.LoadAll("Sounds/Player/Effects/PageRight", typeof(AudioClip));
		disp = Resources.LoadAll("Sounds/Player/Effects/PageGrab", typeof(AudioClip));
		collectables = Resources.LoadAll("Prefabs/Collectable", typeof(GameObject));
		int unlocked=collectables.Length;
		for(int i=0;i<collectables.Length;i++){
			if(DebugScript.unlockscrapbook)
				continue;
			// A collectable counts as unlocked when a preference key with its name exists, with
			// any (Clone) suffix removed. The debug flag keeps every collectable.
			if(!PlayerPrefs.HasKey(collectables[i].name.Replace("(Clone)",string.Empty))){
				unlocked--;
				collectables[i]=null;
			}
		}
		collectablescache=collectables;
		// Packs the unlocked prefabs in their original order. For example, with five prefabs and
		// only indices 1 and 3 unlocked, slot 0 takes prefab 1 and slot 1 takes prefab 3. Each
		// taken entry is cleared so the next search skips it.
		collectables=new Object[unlocked];
		for(int i=0;i<collectables.Length;i++){
			for(int j=0;j<collectablescache.Length;j++){
				if(collectablescache[j]!=null){
					collectables[i]=collectablescache[j];
					collectablescache[j]=null;
					break;
				}
			}
		}
	}
	
	private void OnEnable(){
		// With nothing unlocked, only the center renderer shows and no item is spawned. Otherwise
		// the page reuses the copy from an earlier opening, or creates one at the center.
		if(collectables.Length>0){
			info.GetComponent<Renderer>().enabled = true;
			view.GetComponent<Renderer>().enabled = true;
			view.transform.GetChild(0).GetComponent<Renderer>().enabled = true;
			center.GetComponent<Renderer>().enabled = false;
			if(focused==null){
				Create(false,center.transform);
			}
			Positioned();
		}
		else{
			center.GetComponent<Renderer>().enabled = true;
			view.transform.GetChild(0).GetComponent<Renderer>().enabled = false;
			view.GetComponent<Renderer>().enabled = false;
			info.GetComponent<Renderer>().enabled = false;
		}
	}
	
	private void OnDisable(){
		iTween.StopByName("focused");
		if(focused!=null){
			focused.transform.rotation=Quaternion.Euler(Vector3.zero);
		}
	}
	
	private void Gone(){
		busy=false;
		Destroy(gone);
	}
	/// <summary>
	/// Called by OnEnable and as the move-in tween's callback. Puts the copy in its scrapbook
	/// rotation and centres its box collider on it.
	/// </summary>
	private void Positioned(){
		focused.transform.localEulerAngles=item.scrapbookRotation;
		BoxCollider temp=focused.GetComponent<Collider>() as BoxCollider;
		temp.center=new Vector3(0f,0f,0f);
		temp.enabled=false;
		temp.enabled=true;
	}
	private bool Create(bool anim, Transform target){
		// The label shows index plus one over the full prefab count. So the first of 3 unlocked
		// items, out of 10 prefabs, reads FOUND ITEM 1 OF 10.
		infotext.text = "FOUND ITEM "+ (index+1) + " OF " + collectablescache.Length;
		GameObject temp=collectables[index] as GameObject;
		if(temp==null){
			return false;
		}
		item=temp.GetComponent<interaction_player_readable>();
		Vector3 position;
		if(Application.loadedLevel==GameManager.lvl_mainMenu){
			position=item.scrapbookPositionMenu;
		}
		else{
			position=item.scrapbookPosition;
		}
		focused= Instantiate(temp, target.position + position, Quaternion.Euler(item.scrapbookRotation)) as GameObject;
		// In these gameplay levels the copy goes on layer 15 and is shrunk to 0.14 of its summed
		// scale; for example, (1,1,1) plus (0.5,0.5,0.5) gives 0.21 on each axis. It also moves in
		// world space with ignoretimescale set. Elsewhere it keeps the summed scale and moves in
		// local space.
		if(Application.loadedLevel==GameManager.lvl_intro || Application.loadedLevel==GameManager.lvl_forest || Application.loadedLevel==GameManager.lvl_facility || Application.loadedLevel==GameManager.lvl_flashback || Application.loadedLevel==GameManager.lvl_mountains){
			focused.layer=15;
			focused.transform.localScale=(focused.transform.localScale+item.scrapbookScale)*0.14f;
			if(anim){
				iTween.MoveTo(focused, iTween.Hash("name","movein","x",center.transform.position.x,"islocal",false,"time",0.2f,"oncomplete","Positioned","oncompletetarget",gameObject,"ignoretimescale",true));
			}
		}
		else{
			focused.transform.localScale=focused.transform.localScale+item.scrapbookScale;
			if(anim){
				iTween.MoveTo(focused, iTween.Hash("name","movein","x",center.transform.localPosition.x,"islocal",true,"time",0.2f,"oncomplete","Positioned","oncompletetarget",gameObject));
			}
		}
		// DestroyImmediate removes the old collider at once. This way, GetComponent on the
		// following lines finds the new box rather than the old collider, which Destroy would
		// leave in place until the frame ends.
		DestroyImmediate(focused.GetComponent<Collider>());
		focused.AddComponent<BoxCollider>();
		focused.GetComponent<Collider>().isTrigger=true; 
		focused.transform.parent=transform;
		focused.GetComponent<Renderer>().material.SetColor("_Color",new Color(0.2f,0.2f,0.2f,1f));
		return true;
	}
	private void Remove(Transform dir){
		busy=true;
		iTween.StopByName("focused");
		gone=focused;
		gone.GetComponent<Collider>().enabled=false;
		if(Application.loadedLevel==GameManager.lvl_intro || Application.loadedLevel==GameManager.lvl_forest || Application.loadedLevel==GameManager.lvl_facility || Application.loadedLevel==GameManager.lvl_flashback || Application.loadedLevel==GameManager.lvl_mountains){
			iTween.MoveTo(gone, iTween.Hash("name","moveout","x",dir.position.x,"islocal",false,"time",0.2f,"oncomplete","Gone","oncompletetarget",gameObject,"ignoretimescale",true));
		}
		else{
			iTween.MoveTo(gone, iTween.Hash("name","moveout","x",dir.localPosition.x,"islocal",true,"time",0.2f,"oncomplete","Gone","oncompletetarget",gameObject));
		}
	}
	public void Next(){
		// Stops at the last unlocked item and while a turn is in progress. With none unlocked,
		// Length-1 is -1, so index 0 already returns.
		if(index>=collectables.Length-1 || busy)
			return;
		sound.PlayOneShot(left[Random.Range(0,left.Length)] as AudioClip);
		// The current copy slides out to the left arrow. The new copy starts at the right arrow
		// and moves to the center through Create's tween.
		Remove(arrowleft);
		index++;
		Create(true, arrowright);
	}
	public void Prev(){
		if(index<=0 || busy)
			return;
		sound.PlayOneShot(right[Random.Range(0,right.Length)] as AudioClip);
		Remove(arrowright);
		index--;
		Create(true, arrowleft);
	}
}


public class scrapbook_view : tab_base 
{
	void OnMouseDown(){
		// Forwards the click to whichever item is currently focused; with nothing unlocked there is none.
		GameObject focused=transform.parent.GetComponent<scrapbook_manager>().focused;
		if(focused!=null)
			focused.GetComponent<interaction_player_readable>().OnMouseDown();
	}
}

//sliders:
public class slider_base : MonoBehaviour
{
	public Transform slider;
	public Camera guiCAM;
	public float maxPosition = 5f;
	public float minPosition = -5f;
	public float positionToSettingRatio = 0.146f;
	/// <summary>
	/// Added after clamping, so with the default fields the knob's local x runs from 4 to 14.
	/// </summary>
	protected float offset=9.0f;
	
	protected void OnMouseDown(){
		UpdatePosition();
	}
	
	protected void OnMouseDrag(){
		UpdatePosition();
	}
	protected void UpdatePosition(){
		Ray ray = guiCAM.ScreenPointToRay(Input.mousePosition);
		RaycastHit hit;
		
		if(Physics.Raycast(ray, out hit, 10000)){
			var position = transform.InverseTransformPoint(hit.point);
			// The hit is taken into the track's local space and its x is mirrored. For example, a
			// local x of -3 becomes 3, stays 3 after clamping, and puts the knob at 12.
			position.x=-1*position.x;
			slider.localPosition = new Vector3(Mathf.Clamp(position.x, minPosition,maxPosition)+offset,slider.localPosition.y,slider.localPosition.z);
		}
	}
}

public class slider_gamma : slider_base 
{
	public GammaCorrectionEffect gammaSettings;
	/// <summary>
	/// Inverts the drag formula. A stored gamma of 1.0 gives 1/0.146 - 9 ≈ -2.15, which is within
	/// range; adding 9 back puts the knob at about 6.85, and 6.85 * 0.146 is 1.0 again.
	/// </summary>
	private void OnEnable(){
		if(gammaSettings==null){
			gammaSettings=GameObject.Find("GUICam").GetComponent<GammaCorrectionEffect>();
			if(gammaSettings==null&&Game.values!=null){
				gammaSettings=Game.values.textcam.GetComponent<GammaCorrectionEffect>();
			}
		}
		// The knob is placed as a drag places it: the position clamped, then offset added.
		slider.localPosition=new Vector3(Mathf.Clamp(PlayerPrefs.GetFloat("Gamma")/positionToSettingRatio-offset,minPosition,maxPosition)+offset,slider.localPosition.y,slider.localPosition.z);
	}
	
	private void OnMouseDrag(){
		base.OnMouseDrag();
		//set gamma:
		gammaSettings.gamma=slider.localPosition.x*positionToSettingRatio;
	}
	private void OnMouseUp(){
		PlayerPrefs.SetFloat("Gamma",Mathf.Clamp(gammaSettings.gamma,0f,2f));
	}
}
public class slider_volume : slider_base 
{
	private float max_local = 14f;
	private float min_local = 4f;
	private float distance = 10f;
	private void OnEnable(){
		slider.localPosition=new Vector3(Mathf.Clamp(PlayerPrefs.GetFloat("Volume")*distance+min_local,min_local,max_local),slider.localPosition.y,slider.localPosition.z);
	}
	
	private void OnMouseDrag(){
		base.OnMouseDrag();
		var value=GetValue();
		PlayerPrefs.SetFloat("Volume",value);
		GameManager.SetVolumeLevel(value);
	}
	
	private void OnMouseUp(){
		var value=GetValue();
		PlayerPrefs.SetFloat("Volume",value);
		GameManager.SetVolumeLevel(value);
	}
	
	/// <summary>
	/// Inverse of OnEnable's placement: a knob at x = 12 gives (12 - 4) / 10 = 0.8, and 0.8 * 10 +
	/// 4 puts it back at 12.
	/// </summary>
	private float GetValue(){
		return (slider.localPosition.x - min_local) / distance;
	}
}
