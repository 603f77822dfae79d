using UnityEngine;

/// <summary>
/// Provides AddExplosionForce for Rigidbody2D, with a force that falls off linearly with distance.
/// </summary>
public static class Rigidbody2DExtension {
    
	public static void AddExplosionForce(this Rigidbody2D body, float explosionForce, Vector3 explosionPosition, float explosionRadius) {
		var dir = (body.transform.position - explosionPosition);
		// With a radius of 5, a body 2 units away gets 1 - 2/5 = 0.6 of the force. A body beyond
		// the radius gets none. A body at the exact centre gets no push.
		float wearoff = Mathf.Clamp01 (1 - (dir.magnitude / explosionRadius));
		body.AddForce(dir.normalized * explosionForce * wearoff);
	}

	public static void AddExplosionForce(this Rigidbody2D body, float explosionForce, Vector3 explosionPosition, float explosionRadius, float upliftModifier) {
		var dir = (body.transform.position - explosionPosition);
		float wearoff = Mathf.Clamp01 (1 - (dir.magnitude / explosionRadius));
		Vector3 baseForce = dir.normalized * explosionForce * wearoff;
		body.AddForce(baseForce);
		
		// The uplift does not depend on distance. With a modifier of 3 and a radius of 5, every
		// body gets 0.4 times the force straight up.
		float upliftWearoff = 1 - upliftModifier / explosionRadius;
		body.AddForce(Vector2.up * explosionForce * upliftWearoff);
	}


  
}
