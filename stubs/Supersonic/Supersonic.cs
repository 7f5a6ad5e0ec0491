// Stand-in for the Supersonic rewarded-video SDK: no video is served here unless a test's own call
// makes one ready (SetReady) with its credits. Availability is told the way the game listens for it:
// the init-success (ad units) event says a video is there, no-more-offers says none is (sent right
// after init when none is ready, and after the ready video has been watched).
using System.Collections.Generic;
using UnityEngine;

public static class Supersonic
{
    static bool initialized;
    static bool ready;
    static int readyCredits;
    static bool showing;

    static Supersonic()
    {
        Player.AtReset(Clear);
    }

    // Test-facing: one video becomes ready; watching it credits this amount.
    public static void SetReady(int credits)
    {
        ready = true;
        readyCredits = credits;
        if (initialized)
            Player.Later(Announce);
    }

    public static void init()
    {
        Debug.Log("Supersonic.init");
    }

    public static void initRewardedVideo(string appKey, string userId, Dictionary<string, object> optionalParams)
    {
        Debug.Log("Supersonic.initRewardedVideo: app " + appKey + ", user " + (userId ?? "null"));
        initialized = true;
        Player.Later(Announce);
    }

    public static void showRewardedVideo()
    {
        if (!ready || showing)
        {
            Debug.Log("Supersonic.showRewardedVideo: no video ready");
            Player.Later(SupersonicEvents.RaiseNoMoreOffers);
            return;
        }
        Debug.Log("Supersonic.showRewardedVideo: " + readyCredits + " credits");
        int credits = readyCredits;
        ready = false;
        showing = true;
        SupersonicEvents.RaiseWillOpen();
        Player.Later(() => Finish(credits));
    }

    static void Announce()
    {
        int units = ready ? 1 : 0;
        int credits = ready ? readyCredits : 0;
        Dictionary<string, object> adUnits = new Dictionary<string, object>();
        adUnits["numOfAdUnits"] = units;
        adUnits["totalNumberCredits"] = credits;
        adUnits["firstCampaignCredits"] = credits;
        SupersonicEvents.RaiseInitSuccess(adUnits);
        if (!ready)
            SupersonicEvents.RaiseNoMoreOffers();
    }

    static void Finish(int credits)
    {
        showing = false;
        SupersonicEvents.RaiseAdCredited(credits);
        SupersonicEvents.RaiseDidClose();
        if (!ready)
            SupersonicEvents.RaiseNoMoreOffers();
    }

    static void Clear()
    {
        initialized = false;
        ready = false;
        readyCredits = 0;
        showing = false;
    }
}
