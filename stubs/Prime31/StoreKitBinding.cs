// Stand-in for Prime31's StoreKitBinding (the store's billing plug-in). Answers go, as the
// plug-in's do, by message to the GameObject named "StoreKit". Nothing is paid: a purchase
// fails unless mark_paid (called by a test) has marked that product; the catalogue holds only
// what the host or a test adds with add_product.
using System.Collections.Generic;
using UnityEngine;

public static class StoreKitBinding
{
    private const string LISTENER = "StoreKit";

    private static List<StoreKitProduct> s_catalogue = new List<StoreKitProduct>();
    internal static HashSet<string> s_paid = new HashSet<string>();

    public static void add_product(StoreKitProduct product)
    {
        s_catalogue.Add(product);
    }

    /// <summary>Test hook: the next purchases of product_id go through.</summary>
    public static void mark_paid(string product_id)
    {
        s_paid.Add(product_id);
    }

    /// <summary>Test hook: empties the catalogue and forgets the paid products.</summary>
    public static void reset()
    {
        s_catalogue.Clear();
        s_paid.Clear();
    }

    public static void requestProductData(string[] product_ids)
    {
        List<StoreKitProduct> found = s_catalogue.FindAll(p => System.Array.IndexOf(product_ids, p.productIdentifier) >= 0);
        send("product_list_received", found);
    }

    public static void purchaseProduct(string product_id, int quantity)
    {
        if (!s_paid.Contains(product_id))
        {
            Debug.Log("StoreKit: purchase of " + product_id + " not paid");
            send("purchaseFailed", product_id);
            return;
        }
        send("purchaseSucceeded", new StoreKitTransaction { productIdentifier = product_id });
    }

    /// <summary>The stand-in store keeps no purchase history, so there is nothing to restore.</summary>
    public static void restoreCompletedTransactions()
    {
        send("transactionsRestored", null);
    }

    private static void send(string method, object value)
    {
        GameObject listener = GameObject.Find(LISTENER);
        if (listener == null)
            Debug.Log("StoreKit: no " + LISTENER + " object for " + method);
        else
            listener.SendMessage(method, value, SendMessageOptions.DontRequireReceiver);
    }
}
