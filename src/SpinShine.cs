using UnityEngine;

public class SpinShine : MonoBehaviour {

	public float speed = 10;

	void Update () 
	{
		// Spins about the z axis at speed degrees per second.
		transform.Rotate(Vector3.forward * speed * Time.deltaTime);
	}
}
