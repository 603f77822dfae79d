/*
 * Holds an ordered array of colors set in the Inspector and has no behavior of its own.
 */
using UnityEngine;

public class SetList : MonoBehaviour {
	public Color[] OrderOfColors;
	
}
