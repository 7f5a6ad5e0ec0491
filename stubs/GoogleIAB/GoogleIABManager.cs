// Stand-in for the billing plug-in's event manager: the static events that GoogleIAB raises on a later frame.
using System;
using System.Collections.Generic;

public static class GoogleIABManager
{
    // Billing is always supported and queries always answer here, so some events are never raised.
#pragma warning disable CS0414
    public static event Action billingSupportedEvent;
    public static event Action<string> billingNotSupportedEvent;
    public static event Action<List<GooglePurchase>, List<GoogleSkuInfo>> queryInventorySucceededEvent;
    public static event Action<string> queryInventoryFailedEvent;
    public static event Action<string, string> purchaseCompleteAwaitingVerificationEvent;
    public static event Action<GooglePurchase> purchaseSucceededEvent;
    public static event Action<string, int> purchaseFailedEvent;
    public static event Action<GooglePurchase> consumePurchaseSucceededEvent;
    public static event Action<string> consumePurchaseFailedEvent;
#pragma warning restore CS0414

    /// <summary>
    /// The plug-in's manager is a MonoBehaviour that turns native messages into these events. Here
    /// the class is static, and the events fire only through GoogleIAB's calls, one frame after
    /// each call.
    /// </summary>
    static GoogleIABManager()
    {
        UnityEngine.Player.AtReset(ClearHandlers);
    }

    internal static void RaiseBillingSupported()
    {
        if (billingSupportedEvent != null)
            billingSupportedEvent();
    }

    internal static void RaiseQueryInventorySucceeded(List<GooglePurchase> purchases, List<GoogleSkuInfo> skus)
    {
        if (queryInventorySucceededEvent != null)
            queryInventorySucceededEvent(purchases, skus);
    }

    internal static void RaisePurchaseSucceeded(GooglePurchase purchase)
    {
        if (purchaseSucceededEvent != null)
            purchaseSucceededEvent(purchase);
    }

    internal static void RaisePurchaseFailed(string error, int response)
    {
        if (purchaseFailedEvent != null)
            purchaseFailedEvent(error, response);
    }

    internal static void RaiseConsumePurchaseSucceeded(GooglePurchase purchase)
    {
        if (consumePurchaseSucceededEvent != null)
            consumePurchaseSucceededEvent(purchase);
    }

    internal static void RaiseConsumePurchaseFailed(string error)
    {
        if (consumePurchaseFailedEvent != null)
            consumePurchaseFailedEvent(error);
    }

    // Handlers left by objects of an earlier test must not hear this test's answers.
    static void ClearHandlers()
    {
        billingSupportedEvent = null;
        billingNotSupportedEvent = null;
        queryInventorySucceededEvent = null;
        queryInventoryFailedEvent = null;
        purchaseCompleteAwaitingVerificationEvent = null;
        purchaseSucceededEvent = null;
        purchaseFailedEvent = null;
        consumePurchaseSucceededEvent = null;
        consumePurchaseFailedEvent = null;
    }
}
