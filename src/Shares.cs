/*
 * Button handlers that open the game's store listing through the Android market scheme and the
 * publisher's Facebook and Twitter pages.
 */
using UnityEngine;

public class Shares : MonoBehaviour {

    public void RateButton()
    {
        Application.OpenURL("market://details?id=com.galrelia.colorattack");
    }

    public void GoToFacebookPage()
    {
        Application.OpenURL("https://www.facebook.com/GalreliaLtd");
    }

    public void GoToTwitterPage()
    {
        Application.OpenURL("https://twitter.com/galrelialimited");
    }
}
