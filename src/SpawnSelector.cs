using UnityEngine;
using System;
using System.Reflection;

// This component is for Restricting spawns at one spawnpoint to a certain landmark
// It will only restrict these Landmarks to the message spawn. However other spawnpoints
// can still use the landmark
	
public class SpawnSelector : MonoBehaviour {
	BindingFlags bindingFlags = BindingFlags.Public|BindingFlags.Instance;
	public Boolean Landmark_S_Canoe;
	public Boolean Landmark_S_Car;
	public Boolean Landmark_S_Outhouse;
	public Boolean Landmark_S_ParkSign;
	public Boolean Landmark_S_SUV;
	public Boolean Landmark_S_Tent;
	public Boolean Landmark_S_Tower;
	public Boolean Landmark_S_WaterTower;
	int landmarkcount;
	// Use this for initialization
	void Awake () {
		// Counts ticked fields once; zero means the point accepts any landmark.
		foreach(FieldInfo fi in this.GetType().GetFields(bindingFlags))
		{
			if ((bool)fi.GetValue(this)){
				landmarkcount+=1;
			}
		}
	}
	public Boolean isAllowed(string landmark){
		if (landmarkcount==0){
			return true;
		}else{
			foreach (FieldInfo fi in this.GetType().GetFields(bindingFlags))
			{
				if (fi.Name==landmark){
					return (bool)fi.GetValue(this);
				}
			}
		}
		// Names with no matching field are allowed even when restrictions are set.
		return true;
	}
}
