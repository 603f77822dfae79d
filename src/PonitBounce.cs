/*
 * Gives the attached Rigidbody2D a single upward push of boucey on Start, using the default force
 * mode.
 */
using UnityEngine;

public class PonitBounce : MonoBehaviour {

	public float boucey = 100f;

    void Start ()
    {
		gameObject.GetComponent<Rigidbody2D>().AddForce(Vector2.up * boucey);
	}
	
  void Update ()
  {
  }
}
