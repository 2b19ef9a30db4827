// Stand-in for the MoPub banner-ad plug-in: calls are printed; no banner is shown.
using UnityEngine;

public static class MoPub
{
    public static void createBanner(string ad_unit_id)
    {
        Debug.Log("MoPub: createBanner " + ad_unit_id + " (nothing shown)");
    }

    public static void showBanner(bool show)
    {
        Debug.Log("MoPub: showBanner " + show + " (nothing shown)");
    }

    public static void destroyBanner()
    {
        Debug.Log("MoPub: destroyBanner");
    }
}
