/*
 * Generates the forest layout when the level wakes. Shuffled landmark prefabs are placed on
 * Finish- and Spawn-tagged markers, and each landmark may receive the next shuffled page; only
 * then is the pathing network rescanned and the player placed. Used prefabs are nulled in their
 * arrays, with landmarkindex as the shared cursor, and every landmark passes through SetHardcore
 * into the DistanceCull slots.
 */
using UnityEngine;
using System.Collections;
using static DebugScript;

public class SpawnController : BaseScript {
	AstarPath nav;
	int pageindex;
	int landmarkindex;
	int cullindex;
	Object[] largelandmarks;
	Object[] smalllandmarks;
	Object[] pages;
	GameObject gate;
	Object[] largelandmarkcache;

	// Use this for initialization
	void Awake () {
		base.Awake();
		DistanceCull.dynamicCullGroup=new GameObject[20];
		DistanceCull.dynamicCullDistance=new float[20];
		nav = GameObject.Find("Pathing Network").GetComponent<AstarPath>();
		largelandmarks = ShuffleArrayObject(Resources.LoadAll("Prefabs/ForestLandmarks/Large",typeof(GameObject)));
		smalllandmarks = ShuffleArrayObject(Resources.LoadAll ("Prefabs/ForestLandmarks/Small",typeof(GameObject)));
		pages = ShuffleArrayObject(Resources.LoadAll ("Prefabs/ForestPages",typeof(GameObject)));
		LimitLargeLandmarks();
		SpawnLandMarks();
		// Scanning comes after the landmarks are instantiated so the graph covers them.
		nav.Scan();
		SpawnPlayer();
		// Delayed so it runs after each landmark's 0.2 s SetHardcore pass.
		Invoke("SetLights",0.5f);
	}

	void SpawnPlayer(){
		// Needs at least one PlayerSpawn. After shuffling, the first one wins and supplies the yaw
		// while the camera keeps its pitch; its gate is hidden for CloseGate, and then every
		// marker is destroyed.
		GameObject[] spawns = ShuffleArrayGameObject(GameObject.FindGameObjectsWithTag("PlayerSpawn"));
		player.transform.position = spawns[0].transform.position;		
		camscript.SetAngle(spawns[0].transform.localEulerAngles.y,camscript.Angle.y);
		ForestSpawnSettings settings = spawns[0].GetComponent<ForestSpawnSettings>();
		if (settings.gate!=null){
			gate = settings.gate;
			settings.gate.SetActive(false);
		}
		foreach (GameObject _spawn in spawns) {
					Destroy(_spawn);
		}
	}
	void SpawnLandMarks() {
		GameObject[] finishes = ShuffleArrayGameObject(GameObject.FindGameObjectsWithTag("Finish"));
		foreach (GameObject _spawn in finishes) {
			
			bool result = false;
			int i=0;
			do{
				result = RandomizeLandMarks(largelandmarks,_spawn);
				i += 1;
				if (i>5){
					Debug.LogError("Couldn't spawn all large landmarks");
					break;
				}
			}while(result==false);
		}
		GameObject[] spawns = ShuffleArrayGameObject(GameObject.FindGameObjectsWithTag("Spawn"));
		foreach (GameObject _spawn in spawns) {
			// Each small marker scans from slot 0, skipping used (null) and disallowed prefabs;
			// any placement ends the loop.
			landmarkindex=0;
			SpawnSelector restrict = _spawn.GetComponent<SpawnSelector>();
			bool impossible;
			do{
				impossible = false;
				if (smalllandmarks[landmarkindex]!=null){
					if(restrict.isAllowed(smalllandmarks[landmarkindex].name)){
						RandomizeLandMarks(smalllandmarks,_spawn);				
					}else{
						impossible = true;
						landmarkindex += 1;
					}	
				}else{
					impossible = true;
					landmarkindex += 1;
				}
				// Reaching the end without a match destroys the marker; the message tells whether
				// every prefab is used or only restricted ones remain.
				if (impossible && landmarkindex >= smalllandmarks.Length){
					if (ArrayIsEmpty(smalllandmarks)){
						Debug.LogWarning ("Spawn Failure: No more landmarks to spawn. Destroying spawn point.");
					}else{
						Debug.LogWarning ("Spawn Failure: Spawn node is being restricted to a landmark that already spawned at a different point. Destroying spawn point.");
					}
					Destroy (_spawn);
					break;
				}
			}while(impossible);
			
		}	
		if (pageindex<pages.Length){
		Debug.LogError ("Page Error: Not all Pages have spawned");
		}
	}
	/// <summary>
	/// Returns true when it placed the prefab at the cursor, and false on a null slot or past the
	/// end. The marker is destroyed unless the slot was null.
	/// </summary>
	bool RandomizeLandMarks(Object[] landmark,GameObject Spawn){
		if (landmarkindex < landmark.Length){
			if (landmark[landmarkindex]==null){
				landmarkindex+=1;
				return false;
			}
			GameObject LandMark = Instantiate(landmark[landmarkindex],Spawn.transform.position,Spawn.transform.rotation) as GameObject;
			StartCoroutine(SetHardcore(LandMark));
			landmark[landmarkindex]=null;
			landmarkindex+=1;			
			SpawnPage(LandMark);
			Destroy(Spawn);
		}else{
			Debug.LogWarning ("Spawn Failure: More Spawn points exist than prefabs");
			Destroy(Spawn);
			return false;
		}
		return true;
	}
	void SpawnPage(GameObject landmark){
		if (pageindex < pages.Length){
			FindPageSpawn(pages[pageindex],landmark);
			pageindex+=1;
		}else{
			CleanupPageSpawns(landmark);
		}
	}
	/// <summary>
	/// Sweeps the Finish children repeatedly, giving each a 25% chance, until one is picked, so the
	/// landmark needs at least one Finish child. The page is parented there with the child's local
	/// pose, then all Finish children are removed.
	/// </summary>
	void FindPageSpawn(Object Page,GameObject landmark){
		while(true){
			foreach (Transform _child in landmark.transform){
				if (_child.tag=="Finish"){
					if (UnityEngine.Random.value > 0.75){
						GameObject page = Instantiate(Page, landmark.transform.position, landmark.transform.rotation) as GameObject;
						page.transform.parent = landmark.transform;
						page.transform.localPosition = _child.transform.localPosition;
						page.transform.localRotation = _child.transform.localRotation;
						DebugConsole.Print("Spawned Page "+(pageindex+1)+" at: "+landmark.transform.name+" - "+landmark.transform.position);
						CleanupPageSpawns(landmark);
						return;
					}
				}
			}
		}
	}
	void CleanupPageSpawns(GameObject landmark){
		foreach (Transform _child in landmark.transform){
			if (_child.tag == "Finish"){
				Destroy (_child.gameObject);
			}
		}
	}
	/// <summary>
	/// Shuffles in place and returns the same array. Range(i, Length) excludes Length, so each slot
	/// swaps with itself or a later slot.
	/// </summary>
	public static Object[] ShuffleArrayObject(Object[] vals) {
		for (int i = 0; i < vals.Length; i++) {
			Object temp = vals[i];
			int randomIndex = UnityEngine.Random.Range(i, vals.Length);
			vals[i] = vals[randomIndex];
			vals[randomIndex] = temp;
		}
		
		return vals;
	}
	public static GameObject[] ShuffleArrayGameObject(GameObject[] vals) {
		for (int i = 0; i < vals.Length; i++) {
			GameObject temp = vals[i];
			int randomIndex = UnityEngine.Random.Range(i, vals.Length);
			vals[i] = vals[randomIndex];
			vals[randomIndex] = temp;
		}
		
		return vals;
	}
	public static bool ArrayIsEmpty(Object[] thearray){
		foreach (Object thisthing in thearray){
			if (thisthing != null){
				return false;
			}
		}
		return true;
	}
	public void CloseGate(){
		if (gate!=null){
			gate.SetActive(true);
		}
	}
	public void SetLights(){
		if (GameManager.isHardcore()&&Application.loadedLevel==GameManager.lvl_forest){	
			Light[] lights=FindObjectsOfType(typeof(Light)) as Light[];
			foreach (Light light in lights) {
				// Keeps the sun, the player flashlight and lights directly under YouLose; every
				// other light's object is destroyed.
				if (light.gameObject.name!="Sun"&&light.gameObject.name!="Player Flashlight"&& (light.transform.parent==null||light.transform.parent.name!="YouLose")){	
					Destroy(light.gameObject);
				}
			}
		}
	}
	/// <summary>
	/// Each landmark takes the next cull slot; arrays hold 20 entries and a 21st landmark throws.
	/// </summary>
	IEnumerator SetHardcore(GameObject SpawnedLandMark){
		yield return new WaitForSeconds(0.2f);
		// Lights, VLights and particle systems lose their whole GameObjects, while audio sources
		// are removed as components only.
		if (GameManager.isHardcore()){
			Light[] lights = SpawnedLandMark.GetComponentsInChildren<Light>();
			foreach (Light iLight in lights) {
				Destroy(iLight.gameObject);
			}
			VLight[] vlights = SpawnedLandMark.GetComponentsInChildren<VLight>();
			foreach (VLight vlight in vlights) {
				Destroy(vlight.gameObject);
			}
			ParticleSystem[] pSystems = SpawnedLandMark.GetComponentsInChildren<ParticleSystem>();
			foreach (ParticleSystem pSystem in pSystems) {
				Destroy(pSystem.gameObject);
			}
			AudioSource[] aSources = SpawnedLandMark.GetComponentsInChildren<AudioSource>();
			foreach (AudioSource aSource in aSources) {
				Destroy(aSource);
			}
		}
		DistanceCull.dynamicCullGroup[cullindex]=SpawnedLandMark;
		DistanceCull.dynamicCullDistance[cullindex++]=100f;
	}
	/// <summary>
	/// Keeps slots 0 and 1 plus the info centre, clearing slot 0 instead when the info centre lies
	/// beyond slot 1. With five entries and the info centre at 3, the result is [null, e1, null,
	/// e3, null]; not finding it acts like slot 0.
	/// </summary>
	void LimitLargeLandmarks(){
		int informationcentre=0;
		for(int i=0;i<largelandmarks.Length;i++){
			print(largelandmarks[i].name);
			if (largelandmarks[i].name=="Landmark_L_InfoCentre"){
			informationcentre=i;
			}
		}
		for(int i=0;i<largelandmarks.Length;i++){
			if(i<2){continue;}
			if (i == informationcentre){
				largelandmarks[0]=null;
			}else{
				largelandmarks[i]=null;
			}
		}
	}
}
