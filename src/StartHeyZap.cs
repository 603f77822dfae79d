/*
 * Starts the Heyzap ads SDK with the no-options flag when this object starts.
 */
using UnityEngine;

public class StartHeyZap : MonoBehaviour {
	
	void Start () {
		Heyzap.HeyzapAds.Start("YOUR_HEYZAP_PUBLISHER_ID", Heyzap.HeyzapAds.FLAG_NO_OPTIONS);
	}
}
