/*
 * Sets the shared static input flags from hold and release handlers. ButtonIsHeld and
 * RotateReverse record the held direction, NotHeld resets spinSpeed to 80, and a hold also sets
 * TutorialScript.RotatingStarted while TutorialScript.CanTutRotate is true.
 */
using UnityEngine;

public class Controls : MonoBehaviour {

	public static float spinSpeed = 80;
	public static bool ButtonIsHeld;
	public static bool RotateReverse;

	public void HeldRight () 
	{
		ButtonIsHeld = true;
		RotateReverse = false;
		
		if (TutorialScript.CanTutRotate) 
		{
			TutorialScript.RotatingStarted = true;
		}
	}

	public void HeldLeft () 
	{
		ButtonIsHeld = true;
		RotateReverse = true;
		
		if (TutorialScript.CanTutRotate) 
		{
			TutorialScript.RotatingStarted = true;
		}
	}

	public void NotHeld () 
	{
		ButtonIsHeld = false;
		spinSpeed = 80;
	}

	void Update () 
	{
	
	}
}
