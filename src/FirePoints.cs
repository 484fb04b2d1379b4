/*
 * Each emitter turns the shared markers of its own size into fires. SpawnFire spawns the fire
 * volume prefab at every matching child of the FirePoints container, registers an emission point
 * there and destroys the marker. The container itself is hidden 0.1 seconds after Start.
 */
using UnityEngine;

public class FirePoints : MonoBehaviour 
{
	public GameObject firevol;
	public types type;
	
	private Transform firePoints;
	private EffectTrackerBehaviour effectBehaviour;
	private float dist;
	private Vector3 dir;
	
	public enum types
	{
		SMALL,
		MEDIUM,
		LARGE
	}
	
	void Start()
	{
		effectBehaviour = GetComponent<EffectTrackerBehaviour>();
		firePoints = GameObject.Find("FirePoints").transform;
		Invoke("Cleanup", 0.1f);
	}
	
	void Cleanup()
	{
		firePoints.gameObject.SetActive(false);
	}
	
	public void SpawnFire()
	{
		foreach(Transform child in firePoints)
		{
			if((type == types.LARGE && child.name == "Fire Large") || (type == types.MEDIUM && child.name == "Fire Medium") || (type == types.SMALL && child.name == "Fire Small"))
			{
				Instantiate(firevol, child.position, Quaternion.identity);
				effectBehaviour.AddEmissionPoint(child.position, 10f);
				Destroy(child.gameObject);
			}
		}
	}
}
