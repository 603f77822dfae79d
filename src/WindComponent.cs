/*
 * Pushes every 2D body inside the trigger with a constant Force each physics step. After a random
 * 4.3 to 6.1 s from enabling, new entrants are no longer added, though bodies already inside keep
 * being pushed until they leave.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
 
public class WindComponent : MonoBehaviour
{
	private int TurnedOff = 0;		
	public Vector2 Force = Vector2.zero;
	private List<Collider2D> objects = new List<Collider2D>();
 	

	void OnEnable () 
	{
		TurnedOff = 0;
		StartCoroutine (FlipOff ());
	}

	IEnumerator FlipOff ()
	{
		// The delay is drawn anew on each enable.
		yield return new WaitForSeconds (Random.Range (4.3f, 6.1f));
		TurnedOff = 1;
	}

	void FixedUpdate () 
	{
		for (int i=0; i<objects.Count; i++) {
			Rigidbody2D obj = objects[i].attachedRigidbody;
			// Uses the collider's attached Rigidbody2D.
			obj.AddForce(Force);
		}
	}	

   	void OnTriggerEnter2D (Collider2D other)
	{
		if (TurnedOff == 0) 
		{
			// Only colliders entering before FlipOff fires are tracked.
			objects.Add (other);
		}
    }
	
  	void OnTriggerExit2D (Collider2D other) 
	{
		objects.Remove (other);
	}
	
}
