/*
 * Every PulseTime seconds, starting at once, pushes each Rigidbody2D within radius away from this
 * object with the four-argument AddExplosionForce extension.
 */
using UnityEngine;



public class Exploder : MonoBehaviour {
    
	public float radius = 5f;
	public float power = 10f;
    public float PulseTime = 0.5f;

    void Start()
    {
        
        InvokeRepeating("Pulse", 0, PulseTime);
    }

    void Pulse()
    {
        Vector3 explosionPos = transform.position;
        Collider2D[] colliders = Physics2D.OverlapCircleAll(explosionPos, radius);
        foreach (Collider2D hit in colliders)
        {
            Rigidbody2D rb = hit.GetComponent<Rigidbody2D>();

            if (rb != null)
            {
				// With power 10, radius 5 and uplift 3, the upward part is 10 × (1 − 3/5) = 4,
				// whatever the distance.
				rb.AddExplosionForce (power, explosionPos, radius, 3.0F);
            }
        }
    }
}
