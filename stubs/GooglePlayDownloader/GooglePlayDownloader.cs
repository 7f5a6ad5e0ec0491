// Stand-in for the Google Play expansion-file (OBB) downloader: there is no external storage here, so
// no path is known (null) and a fetch only logs.
using UnityEngine;

public static class GooglePlayDownloader
{
    public static string GetExpansionFilePath()
    {
        return null;
    }

    public static string GetMainOBBPath(string expansionFilePath)
    {
        return null;
    }

    public static void FetchOBB()
    {
        Debug.Log("GooglePlayDownloader.FetchOBB: no external storage here, nothing to fetch");
    }
}
