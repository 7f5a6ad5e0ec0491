// Stand-in for the Google Analytics v3 component: nothing is sent; each hit is kept in Hits as a
// readable line ("event:category/action/label/value") and logged.
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;

public class GoogleAnalyticsV3 : MonoBehaviour
{
    readonly List<string> hits = new List<string>();

    // Test-facing: the hits so far, oldest first.
    public IReadOnlyList<string> Hits
    {
        get { return hits; }
    }

    public void StartSession()
    {
        Record("session:start");
    }

    public void StopSession()
    {
        Record("session:stop");
    }

    public void LogScreen(string title)
    {
        Record("screen:" + title);
    }

    public void LogEvent(string eventCategory, string eventAction, string eventLabel, long value)
    {
        Record("event:" + eventCategory + "/" + eventAction + "/" + eventLabel + "/" + value);
    }

    public void LogTiming(string timingCategory, long timingInterval, string timingName, string timingLabel)
    {
        Record("timing:" + timingCategory + "/" + timingInterval + "/" + timingName + "/" + timingLabel);
    }

    public void LogTransaction(string transID, string affiliation, double revenue, double tax,
        double shipping, string currencyCode)
    {
        Record("transaction:" + transID + "/" + affiliation + "/" + Amount(revenue) + "/" + Amount(tax)
            + "/" + Amount(shipping) + "/" + currencyCode);
    }

    public void LogItem(string transID, string name, string SKU, string category, double price,
        long quantity, string currencyCode)
    {
        Record("item:" + transID + "/" + name + "/" + SKU + "/" + category + "/" + Amount(price)
            + "/" + quantity + "/" + currencyCode);
    }

    static string Amount(double value)
    {
        return value.ToString(CultureInfo.InvariantCulture);
    }

    void Record(string hit)
    {
        hits.Add(hit);
        Debug.Log("GoogleAnalyticsV3 " + hit);
    }
}
