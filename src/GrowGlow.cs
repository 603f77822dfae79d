/*
 * Snaps the object to StartScale on each enable, then eases its scale toward targetScale every
 * frame. Once GameManager.GameOver is true, it keeps growing only if GameOverObjectPanel is set.
 */
using UnityEngine;
using UnityEngine.UI;

public class GrowGlow : MonoBehaviour {

	public Vector3 targetScale;
	public Vector3 StartScale;
	public float speed = 2;
	public bool GameOverObjectPanel;

	void OnEnable ()
	{
		transform.localScale = StartScale;
	}

	void Update () 
	{
		if (GameManager.GameOver == false) 
		{
			// The lerp closes speed*deltaTime of the remaining gap per frame: at speed 2 and 60
			// fps, about 3.3%, so the scale nears the target without reaching it exactly.
			transform.localScale = Vector3.Lerp (transform.localScale, targetScale, speed * Time.deltaTime);
		}
	
		if (GameManager.GameOver == true) 
		{
			if (GameOverObjectPanel == true) 
			{
				transform.localScale = Vector3.Lerp (transform.localScale, targetScale, speed * Time.deltaTime);
			}
		}

	}
}
