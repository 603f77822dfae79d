/*
 * Destroys its own object 1.2 seconds after Start.
 */
using UnityEngine;
using System.Collections;

public class KillFlashesOff : MonoBehaviour {
	
	void Start() {
		StartCoroutine(KillFlash());
	}
	IEnumerator KillFlash() {
		yield return new WaitForSeconds(1.2f);
		Destroy(this.gameObject);
	}
}
