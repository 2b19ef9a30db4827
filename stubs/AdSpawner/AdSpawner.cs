// Stand-in for the AdSpawner ad plug-in: it shows nothing and pays nothing; calls are printed.
using System;
using UnityEngine;

public static class AdSpawner
{
    /// <summary>When set, ads ignore their minimum interval.</summary>
    public static bool ForceAdInterval;

    /// <summary>Raised when the ad network is ready for ads; nothing raises it on the host.</summary>
    public static event Action AdEvent;

    public static void setCanShowExternalAds(bool can_show)
    {
        Debug.Log("AdSpawner: can show external ads " + can_show);
    }
}
