/*
 * Spins the object about Z at speed degrees per second, in the opposite direction while Switched
 * is set.
 */
using UnityEngine;

public class SpinButt : MonoBehaviour {
	
	public float speed = 3;

	public bool Switched;

	
	// Update is called once per frame
	void Update (){
			
		if (Switched==false) {
			transform.Rotate(Vector3.forward * Time.deltaTime * speed); 
		}
		
		if (Switched==true) {
			transform.Rotate(-Vector3.forward * Time.deltaTime * speed);
		}
	}
}
