using UnityEngine;

public class LoopMusic : MonoBehaviour {

	// Use this for initialization
	void Awake() {
		// The count includes this object, so any earlier music object makes this one a duplicate
		// to destroy; the first survives scene loads.
		if (GameObject.FindGameObjectsWithTag ("Music").Length > 1) {
			Destroy (gameObject);
		}
	    DontDestroyOnLoad (transform.gameObject);
	}
	
	// Update is called once per frame
	void Update () {
	}
}
