// Stand-in for the Appodeal ads SDK (not the real thing): it shows nothing and reaches no network;
// it keeps what was asked so that a test can read it.
namespace AppodealAds.Unity.Api
{
    public class Appodeal
    {
        public const int INTERSTITIAL = 1;
        public const int BANNER = 2;
        public const int BANNER_BOTTOM = 4;

        public static int initializedTypes;
        public static bool bannerShown;
        public static int interstitialsShown;
        public static int resumeCount;

        public static void disableLocationPermissionCheck() { }

        public static void initialize(string appKey, int adTypes) { initializedTypes |= adTypes; }

        public static void onResume() { resumeCount++; }

        /// <summary>True only for a type that was initialized.</summary>
        public static bool isLoaded(int adTypes) => (initializedTypes & adTypes) == adTypes;

        public static bool show(int adTypes)
        {
            if ((adTypes & INTERSTITIAL) != 0) interstitialsShown++;
            if ((adTypes & (BANNER | BANNER_BOTTOM)) != 0) bannerShown = true;
            return true;
        }

        public static void hide(int adTypes)
        {
            if ((adTypes & (BANNER | BANNER_BOTTOM)) != 0) bannerShown = false;
        }
    }
}
