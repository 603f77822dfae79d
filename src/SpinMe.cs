/*
 * While Controls.ButtonIsHeld is true, rotates the object about Z at Controls.spinSpeed degrees
 * per second. Controls.RotateReverse sets the direction, and Switched flips it. Releasing the
 * button resets the shared speed to 80.
 */
using UnityEngine;

public class SpinMe : MonoBehaviour {

	public bool Switched;

	
	// Update is called once per frame
	void Update (){

		if (Switched==false) {
			if (Controls.RotateReverse == false && Controls.ButtonIsHeld==true){
				// spinSpeed is a shared static that grows by 3 per frame, not per second. From 80,
				// a single spinner reaches 353 after 91 frames and stops there.
				if (Controls.spinSpeed<351){Controls.spinSpeed += 3;}
				transform.Rotate(Vector3.forward * Time.deltaTime * Controls.spinSpeed); 
			
			}
			
			if (Controls.RotateReverse==true && Controls.ButtonIsHeld==true){
				if (Controls.spinSpeed<351){Controls.spinSpeed += 3;}
				transform.Rotate(-Vector3.forward * Time.deltaTime * Controls.spinSpeed);
			}
			
		}
		
		if (Switched==true) {
			if (Controls.RotateReverse == false && Controls.ButtonIsHeld==true){
				if (Controls.spinSpeed<351){Controls.spinSpeed += 3;}
				transform.Rotate(-Vector3.forward * Time.deltaTime * Controls.spinSpeed);
			}
			
			if (Controls.RotateReverse==true && Controls.ButtonIsHeld==true){
				if (Controls.spinSpeed<351){Controls.spinSpeed += 3;}
				transform.Rotate(Vector3.forward * Time.deltaTime * Controls.spinSpeed);
			}
			
		}
		if (Controls.ButtonIsHeld==false){
			Controls.spinSpeed = 80;
		}
	}
}
