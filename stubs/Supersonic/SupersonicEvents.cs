// Stand-in for the Supersonic SDK's event listener: the static rewarded-video events that Supersonic raises.
using System;
using System.Collections.Generic;

public static class SupersonicEvents
{
    // Init never fails here, so onRVInitFailEvent is never raised.
#pragma warning disable CS0414
    public static event Action<Dictionary<string, object>> onRVInitSuccessEvent;
    public static event Action<string> onRVInitFailEvent;
    public static event Action<int> onRVAdCreditedEvent;
    public static event Action onRVNoMoreOffersEvent;
    public static event Action onRVWillOpenEvent;
    public static event Action onRVDidCloseEvent;
#pragma warning restore CS0414

    static SupersonicEvents()
    {
        UnityEngine.Player.AtReset(ClearHandlers);
    }

    internal static void RaiseInitSuccess(Dictionary<string, object> adUnits)
    {
        if (onRVInitSuccessEvent != null)
            onRVInitSuccessEvent(adUnits);
    }

    internal static void RaiseAdCredited(int credits)
    {
        if (onRVAdCreditedEvent != null)
            onRVAdCreditedEvent(credits);
    }

    internal static void RaiseNoMoreOffers()
    {
        if (onRVNoMoreOffersEvent != null)
            onRVNoMoreOffersEvent();
    }

    internal static void RaiseWillOpen()
    {
        if (onRVWillOpenEvent != null)
            onRVWillOpenEvent();
    }

    internal static void RaiseDidClose()
    {
        if (onRVDidCloseEvent != null)
            onRVDidCloseEvent();
    }

    // Handlers left by objects of an earlier test must not hear this test's answers.
    static void ClearHandlers()
    {
        onRVInitSuccessEvent = null;
        onRVInitFailEvent = null;
        onRVAdCreditedEvent = null;
        onRVNoMoreOffersEvent = null;
        onRVWillOpenEvent = null;
        onRVDidCloseEvent = null;
    }
}
