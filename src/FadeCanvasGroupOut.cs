/*
 * Eases the CanvasGroup alpha from minimum to maximum over duration seconds after each enable. A
 * fade-out comes from setting minimum above maximum.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI; 
 
public class FadeCanvasGroupOut : MonoBehaviour {
 
    public CanvasGroup sprite;
	public float speed = 3;
	public bool FadeOut;
    public float maximum = 1;
    public float minimum = 0;
    private float startTime;
    public float duration = 5;
	
  void OnEnable () {
    startTime = Time.time;
		if(FadeOut == true)
		{
		// Runs only if FadeOut was set before enabling, and deactivates the object once the fade
		// time has passed.
		StartCoroutine (KillSprite());
		}
  }
 
  void Update () {
    float t = (Time.time - startTime) / duration;
        sprite.alpha = Mathf.SmoothStep (minimum, maximum, t);
  }
  IEnumerator KillSprite () 
  {
		yield return new WaitForSeconds (duration);
	    	gameObject.SetActive(false);
  }
}
