// Stand-in for the Google Play billing plug-in: no store here, so it answers unpaid (a purchase fails
// unless a test's own call lets that product succeed) and lists only the products a test has set;
// every answer comes on the next frame through GoogleIABManager's events, as the plug-in's would.
using System.Collections.Generic;
using UnityEngine;

public static class GoogleIAB
{
    const int ItemUnavailable = 4;

    static readonly List<GoogleSkuInfo> products = new List<GoogleSkuInfo>();
    static readonly HashSet<string> succeeding = new HashSet<string>();
    static readonly List<GooglePurchase> unconsumed = new List<GooglePurchase>();
    static int orderCount;

    static GoogleIAB()
    {
        Player.AtReset(Clear);
    }

    // Test-facing: the products the store lists (replaces any set before).
    public static void SetProducts(params GoogleSkuInfo[] items)
    {
        products.Clear();
        products.AddRange(items);
    }

    // Test-facing: purchases of this product succeed from now on.
    public static void SetPurchaseSucceeds(string sku)
    {
        succeeding.Add(sku);
    }

    public static void init(string publicKey)
    {
        Debug.Log("GoogleIAB.init: billing supported (no store here)");
        Player.Later(GoogleIABManager.RaiseBillingSupported);
    }

    public static void queryInventory(string[] skus)
    {
        Debug.Log("GoogleIAB.queryInventory: " + string.Join(", ", skus));
        List<GoogleSkuInfo> found = products.FindAll(p => System.Array.IndexOf(skus, p.productId) >= 0);
        List<GooglePurchase> purchases = new List<GooglePurchase>();
        Player.Later(() => GoogleIABManager.RaiseQueryInventorySucceeded(purchases, found));
    }

    public static void purchaseProduct(string sku)
    {
        Debug.Log("GoogleIAB.purchaseProduct: " + sku);
        if (!succeeding.Contains(sku))
        {
            string error = "Item unavailable: " + sku + " cannot be bought here (nothing was charged)";
            Player.Later(() => GoogleIABManager.RaisePurchaseFailed(error, ItemUnavailable));
            return;
        }
        orderCount++;
        GooglePurchase purchase = new GooglePurchase("order." + orderCount, sku);
        unconsumed.Add(purchase);
        Player.Later(() => GoogleIABManager.RaisePurchaseSucceeded(purchase));
    }

    public static void consumeProduct(string sku)
    {
        Debug.Log("GoogleIAB.consumeProduct: " + sku);
        GooglePurchase purchase = unconsumed.Find(p => p.productId == sku);
        if (purchase == null)
        {
            string error = "Item not owned: no unconsumed purchase of " + sku;
            Player.Later(() => GoogleIABManager.RaiseConsumePurchaseFailed(error));
            return;
        }
        unconsumed.Remove(purchase);
        Player.Later(() => GoogleIABManager.RaiseConsumePurchaseSucceeded(purchase));
    }

    static void Clear()
    {
        products.Clear();
        succeeding.Clear();
        unconsumed.Clear();
        orderCount = 0;
    }
}
