/*
 * Fades the alpha of every non-null listed sprite from minimum to maximum over duration seconds,
 * timed from each OnEnable.
 */
using UnityEngine;

public class SpinnersFade : MonoBehaviour {
	
	public SpriteRenderer[] sprite; 
	public float duration = 5.0f;
	
	public float	maximum = 1.0f;
	float	startTime;
	public float speed =3;
	public float minimum;
	
	void	OnEnable ()
	{
		startTime	= Time.time;
	}
	
	void	Update ()
	{
		// SmoothStep clamps t, so alpha holds at maximum after duration. With duration 5, alpha is
		// halfway 2.5 s after enabling.
		float	t	= (Time.time - startTime) / duration;
		
		for (int i=0; i<sprite.Length; i++){
			if (sprite[i] != null) {
				sprite[i].color = new Color(sprite[i].color.r, sprite[i].color.g, sprite[i].color.b, Mathf.SmoothStep(minimum, maximum, t));
			}
		}
	}
}
