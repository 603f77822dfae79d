/*
 * Spins the object about its Z axis at speed degrees per second, in the negative direction while
 * ChangeDirection is set.
 */
using UnityEngine;

public class JustRotate : MonoBehaviour {
	
	public float speed = 3;
	public bool ChangeDirection;

	void Update (){
		if (ChangeDirection==false) {
			transform.Rotate(Vector3.forward * Time.deltaTime * speed); 
		}
		if (ChangeDirection==true) {
			transform.Rotate(-Vector3.forward * Time.deltaTime * speed);
		}
	}
}
