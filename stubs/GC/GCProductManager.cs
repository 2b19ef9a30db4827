// Stand-in for the GC purchase API's GCProductManager: a purchase finishes (purchaseFinishedEvent)
// only for a product that StoreKitBinding.mark_paid (a test) has marked; otherwise it fails
// (purchaseFailedEvent).
using System;
using UnityEngine;

public static class GCProductManager
{
    public static event Action<StoreKitTransaction> purchaseFinishedEvent;
    public static event Action<string> purchaseFailedEvent;

    /// <summary>Whether billing confirms the product paid (only a test marks it).</summary>
    public static bool is_paid(string product_id)
    {
        return StoreKitBinding.s_paid.Contains(product_id);
    }

    public static void purchaseProduct(string product_id)
    {
        if (!StoreKitBinding.s_paid.Contains(product_id))
        {
            Debug.Log("GCProductManager: purchase of " + product_id + " not paid");
            if (purchaseFailedEvent != null)
                purchaseFailedEvent(product_id);
            return;
        }
        if (purchaseFinishedEvent != null)
            purchaseFinishedEvent(StoreKitBinding.transaction(product_id, 1));
    }
}
