// Stand-in for the GC purchase API's GCProductManager: billing confirms a product paid only when
// StoreKitBinding.mark_paid (a test) has marked it.
using System;

public static class GCProductManager
{
    public static event Action<StoreKitTransaction> purchaseFinishedEvent;

    /// <summary>Whether billing confirms the product paid (only a test marks it).</summary>
    public static bool is_paid(string product_id)
    {
        return StoreKitBinding.s_paid.Contains(product_id);
    }
}
