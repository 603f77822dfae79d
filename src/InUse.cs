/*
 * Occupancy flag for a spawn point, set and cleared by SpawnScripts and MoveIn.
 */
using UnityEngine;

public class InUse : MonoBehaviour {
	
	public bool IsInUse;

}
