// Stand-in for the Tapjoy offer-wall plug-in: calls are printed; it shows nothing and pays nothing.
using UnityEngine;

public static class TapjoyPlugin
{
    public static void actionComplete(string action_id)
    {
        Debug.Log("Tapjoy: actionComplete " + action_id);
    }

    public static void getConnectedAppRewards()
    {
        Debug.Log("Tapjoy: getConnectedAppRewards (none)");
    }

    public static void showOffers()
    {
        Debug.Log("Tapjoy: showOffers (nothing shown)");
    }
}
