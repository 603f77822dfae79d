/*
 * Eases the object's scale toward targetScale while it is inside a trigger tagged InView, and back
 * toward StartScale otherwise. Entering such a trigger also sets the camera's
 * MoveCamChar.closestObject to GiveInfo. Triggers are ignored until WaitABit sets StartDelay 0.3 s
 * after enabling, and the flag is never cleared again.
 */
using UnityEngine;
using System.Collections;

public class GrowGlowUpFront : MonoBehaviour {
	
	public Vector3 targetScale;
	public Vector3 StartScale;
	public float speed=2;
	public bool Selected;
	public bool StartDelay;
	public GameObject Cam;
	public Vector3 GiveInfo;

	void OnEnable() {
		StartCoroutine(WaitABit());
	}
	// Update is called once per frame
	void Update ()  {
		if (Selected==false) {
			// A factor of 10*deltaTime closes about a sixth of the remaining gap per frame at 60
			// fps (10/60 ≈ 0.17); speed plays no part in it.
			transform.localScale = Vector3.Lerp(transform.localScale, StartScale, 10*Time.deltaTime);
		}

		if  (Selected & StartDelay) {
			transform.localScale = Vector3.Lerp(transform.localScale, targetScale, 10*Time.deltaTime);
		}

	}

	void	OnTriggerEnter2D(Collider2D thing) {
		if (thing.tag=="InView" & StartDelay){
			Selected=true;

			Cam.GetComponent<MoveCamChar>().closestObject = GiveInfo;

		}
	}
	void	OnTriggerStay2D(Collider2D thing) {
		if (thing.tag=="InView" & StartDelay){
			Selected=true;
		}
	}
	void	OnTriggerExit2D(Collider2D thing) {
		if (thing.tag=="InView" & StartDelay){
			Selected=false;
		}
	}


	IEnumerator WaitABit() {
		yield return new WaitForSeconds(.3f);
		StartDelay = true;
	}
}
