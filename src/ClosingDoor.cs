/*
 * Holds only a designer-set closedDegrees value and has no behaviour of its own.
 */
using UnityEngine;

public class ClosingDoor : MonoBehaviour 
{
	public float closedDegrees;
}
