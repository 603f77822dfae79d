using UnityEngine;

public class PingSound : MonoBehaviour {
    /// <summary>
    /// Any script can set this flag to ask for one play. It is cleared right away so each request
    /// plays once.
    /// </summary>
    public static bool MakeSound = false;
    // Use this for initialization
    void Start () {
		
	}

    // Update is called once per frame
    void Update()
    {
        if (MakeSound == true)
        {
            this.gameObject.GetComponent<AudioSource>().Play();
            MakeSound = false;
        }
    }
}
