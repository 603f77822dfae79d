/*
 * Like ShrinkGlow but unconditional: from the first frame it enables SpinnersFade and eases the
 * scale toward targetScale.
 */
using UnityEngine;

public class ShrinkGlowLevels : MonoBehaviour {
	
	public Vector3 targetScale;
	public Vector3 StartScale;
	public float speed=2;
	
	// Update is called once per frame
	void Update ()  {
		
		// Enabling an already enabled component has no effect, so SpinnersFade's OnEnable timer
		// starts only once.
		gameObject.GetComponent<SpinnersFade>().enabled =true;
		
		transform.localScale = Vector3.Lerp(transform.localScale, targetScale, speed * Time.deltaTime);
		
	}
}
