/*
 * Base for the presentations; complete is raised when a sequence finishes.
 */
using UnityEngine;

public class Presentation : MonoBehaviour {
	
	[System.NonSerialized]
	public bool complete;
}
