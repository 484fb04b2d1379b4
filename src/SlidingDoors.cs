/*
 * Slides this object on one local axis to OpenDist, an absolute local coordinate rather than an
 * offset, over time seconds with sine easing. The other two axes keep their current values, and
 * DoorOpen is the empty target of the tween's oncomplete.
 */
using UnityEngine;

public class SlidingDoors : MonoBehaviour {
	
	public enum axis { X, Y, Z };
	public axis Axis;
	
	public float OpenDist = -6.5f;
	public float time = 2.0f;
	
	public void OpenDoor () {
		Vector3 position = new Vector3();
		switch (Axis) {
			case axis.X: {
				// For example, with OpenDist -6.5, a local position of (1, 0, 2) moves to (-6.5,
				// 0, 2).
				position = new Vector3(OpenDist, transform.localPosition.y, transform.localPosition.z);
				break;
			}
			case axis.Y: {
				position = new Vector3(transform.localPosition.x, OpenDist, transform.localPosition.z);
				break;
			}
			case axis.Z: {
				position = new Vector3(transform.localPosition.x, transform.localPosition.y, OpenDist);
				break;
			}
		}
		// islocal makes iTween treat position as localPosition.
		iTween.MoveTo(gameObject, iTween.Hash("position", position, "time", time, "oncomplete", "DoorOpen", "islocal", true, "easetype", iTween.EaseType.easeInOutSine));
	}
	
	void DoorOpen () {}
}
