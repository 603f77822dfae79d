/*
 * Pulses the object's scale. ChangeSize flips Grow every HowFast seconds, and Update moves the
 * scale toward targetScale or StartScale each frame by speed × deltaTime of the gap that remains.
 */
using UnityEngine;

public class GrowGacha : MonoBehaviour {

    public Vector3 targetScale;
	public Vector3 StartScale;

    public float speed = 2.0f;
    public bool Grow = true;
    public float HowFast = 0.6f;
    void Start()
    {
        transform.localScale = transform.localScale;
        InvokeRepeating("ChangeSize", HowFast, HowFast);
        

    }

    void Update()
    {

        if (Grow)
        {
            // At speed 2 and 60 frames per second that is about 3.3% of the gap a frame, so in 0.6
            // seconds it closes roughly 70% of the gap before it turns back.
            transform.localScale = Vector3.Lerp(transform.localScale, targetScale, speed * Time.deltaTime);
        }

        if (!Grow)
        {
            transform.localScale = Vector3.Lerp(transform.localScale, StartScale, speed * Time.deltaTime);
        }






    }

    void ChangeSize()
    {

        if (Grow)
        {
           Grow = false;
            return;
        }
        if (!Grow)
        {
            Grow = true;
            return;
        }

    }
}
