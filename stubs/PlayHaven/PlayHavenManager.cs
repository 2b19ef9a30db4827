// Stand-in for the PlayHaven content (interstitial and more-games) plug-in: a request is printed,
// nothing is shown, so it never reports a display and is dismissed at once.
using System;
using UnityEngine;

public static class PlayHavenManager
{
    public static void ContentRequest(string placement, Action did_display, Action did_dismiss)
    {
        Debug.Log("PlayHaven: content request " + placement + " (nothing shown)");
        if (did_dismiss != null)
            did_dismiss();
    }
}
