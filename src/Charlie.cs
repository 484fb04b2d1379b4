/*
 * A full-screen scare image that flashes when the player enters this trigger. The component's
 * enabled flag controls OnGUI drawing: Start turns it off and encounters toggle it. Encounters one
 * and two flash briefly and re-trigger after 2 s if the player is still inside. The third runs
 * Death, which strobes for about a second and then reports a loss, or, when endgame is set, cuts
 * to black and runs Ending after 3 s.
 */
using UnityEngine;
using System.Collections;

public class Charlie: MonoBehaviour {
	[System.NonSerialized]
	public bool endgame;
	public Texture[] ScaryImages;
	private int timesEncountered, lastimage;
	private bool encountered, gameover;
	private GameObject death;
	private Texture2D texture;
	private Texture show;

	// Use this for initialization
	void Start () {		
		death = GameObject.Find("Death");
		// An opaque black 2×2 texture that OnGUI stretches over the screen once gameover is set.
		texture = new Texture2D(2,2, TextureFormat.ARGB32, false);
		texture.SetPixel(0,0, new Color(0f,0f,0f,1f));
		texture.SetPixel(1,0, new Color(0f,0f,0f,1f));
		texture.SetPixel(0,1, new Color(0f,0f,0f,1f));
		texture.SetPixel(1,1, new Color(0f,0f,0f,1f));
		texture.Apply();
		// Disabling stops OnGUI from drawing, while the trigger callbacks still arrive and start
		// encounters.
		enabled = false;
	}
	
	void OnTriggerEnter(Collider other){
		if(other.gameObject == Game.values.player){
			Encounter();
		}
	}
	
	
	void OnTriggerExit(Collider other){
		if(other.gameObject == Game.values.player){
			encountered = false;
		}
	}
	
	private void Encounter(){
		Game.values.glitch.GlitchEffect(0.2f, 500f);
		timesEncountered++;
		encountered = true;
		enabled = true;
		// The counter is incremented before this test, so the first encounter sees 1 and the third
		// is fatal.
		if(timesEncountered <= 2)
			StartCoroutine(InitialEncounterLogic());
		else
			StartCoroutine(Death());
	}
	
	private IEnumerator InitialEncounterLogic(){
		Game.values.camscript.DoEarthQuake(0.5f, 0.6f,0.5f, 2f, 2f);
		if(timesEncountered == 0)
			yield return new WaitForSeconds(0.08f);
		else
			yield return new WaitForSeconds(0.15f);
		
		enabled = false;
		
		yield return new WaitForSeconds(2f);
		// OnTriggerExit clears encountered; if the player is still inside, Encounter runs again
		// and raises the count.
		if(encountered){
			Encounter();
		}
	}
	
	private IEnumerator Death(){
		Game.values.glitch.GlitchEffect(1f, 500f);
		Game.values.camscript.DoEarthQuake(0.1f, 0.2f, 6f, 0.5f, 0.5f);
		float seconds = 0f;
		// The loop runs in steps of 0.1 s, so roughly ten toggles flash the image on and off.
		while(seconds < 1f){
			seconds+= 0.1f;
			enabled = !enabled;
			yield return new WaitForSeconds(0.1f);
		}
		enabled = false;
		if(!endgame)
			Game.values.endgame.PlayerLost(false);
		else
			Cutoff();
	}
	
	void OnGUI(){
		int i;
		// When there is more than one image, this re-rolls until the index differs from the last
		// one. It runs on every OnGUI call, so the image changes each time it is drawn.
		do {i = Random.Range(0, ScaryImages.Length);}while(i == lastimage && ScaryImages.Length > 1);
		lastimage = i;
		if(!gameover)
			show = ScaryImages[i];
		else
			show = texture;
		GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), show, ScaleMode.StretchToFill);	
	}
	
	//NEW ENDGAME LOGIC
	
	private void Cutoff(){
		enabled = true;
		gameover = true;
		Game.values.controls.TogglePlayerControls(false);
		// This mutes all audio; the hardcore branch of Ending restores it to 1.
		AudioListener.volume = 0;
		Invoke("Ending", 3f);
	}
	
	private void Ending(){
		//drop player in void
		//if hardcore, take through ending
		if(GameManager.isHardcore()){
			enabled = false;
			AudioListener.volume = 1;
			RenderSettings.ambientLight = new Color(0.63f, 0.145f, 0f, 0f);
			Game.values.wepcam.camera.enabled = false;
			Game.values.glitch.GlitchEffect(5f,70f);
			// The camera is detached, given physics and an EndHitGround component, placed at the
			// Death object and thrown downward at 100 units per second.
			Game.values.cam.transform.parent = null;
			Game.values.cam.AddComponent<BoxCollider>();
			Game.values.cam.AddComponent<Rigidbody>();
			Game.values.cam.AddComponent<EndHitGround>();
			Game.values.cam.transform.position = death.transform.position;
			Game.values.cam.transform.rotation = death.transform.rotation;
			Game.values.cam.rigidbody.velocity = new Vector3(0f,-100f,0f);
		}else
			Application.LoadLevel(GameManager.lvl_credits);
	}
}
