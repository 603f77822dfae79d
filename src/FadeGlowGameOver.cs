/*
 * Fades the SpriteRenderer alpha from minimum to maximum over duration seconds after each enable,
 * keeping its colour. With Movingup set, it also drifts along negative local z at speed units per
 * second.
 */
using UnityEngine;
using UnityEngine.UI; 
 
public class FadeGlowGameOver : MonoBehaviour {
 
    public SpriteRenderer sprite;
	public float speed = 3;
	public bool Movingup;
    public float maximum = 1;
    public float minimum = 0;
    private float startTime;
    public float duration = 5;
	
  void OnEnable () {
    startTime = Time.time;
  }
 
  void Update () {
		if (Movingup == true) 
		{
		transform.Translate(-Vector3.forward * speed * Time.deltaTime);
		}
	  
    // Restarts at minimum on every enable because OnEnable resets startTime.
    float t = (Time.time - startTime) / duration;
        sprite.color = new Color(sprite.color.r, sprite.color.g, sprite.color.b, Mathf.SmoothStep(minimum, maximum, t));
  }
}
