/*
 * Sets up interstitial and banner ads through Appodeal when GameManager's ad flag is on, and
 * resumes the SDK when the app regains focus. Static helpers show an interstitial if one is loaded
 * and show or hide the bottom banner.
 */
using UnityEngine;
using AppodealAds.Unity.Api;

public class advertController : MonoBehaviour
{
    // Use this for initialization
    void Start()
    {
        if (GameManager.Instance.AdIsWorking)
        {
            const string appKey = "YOUR_APPODEAL_APP_KEY";
            Appodeal.disableLocationPermissionCheck();
            // The ad types are combined with bitwise OR, so both formats are initialized in one
            // call.
            Appodeal.initialize(appKey, Appodeal.INTERSTITIAL | Appodeal.BANNER);
        }
    }

    void OnApplicationFocus(bool hasFocus)
    {
        if (hasFocus)
        {
            Appodeal.onResume();
        }
    }
    public static void ShowInterstitial()
    {
       

        // An interstitial is shown only if one has already loaded; otherwise the call does
        // nothing.
        if (Appodeal.isLoaded(Appodeal.INTERSTITIAL))
        {
            Appodeal.show(Appodeal.INTERSTITIAL);
        }

    }
    public static void ShowBanner()
    {
        // Unlike the interstitial, the banner is shown without a loaded check.
        Appodeal.show(Appodeal.BANNER_BOTTOM);
    }

    public static void HideBanner()
    {
        Appodeal.hide(Appodeal.BANNER);
    }

}
