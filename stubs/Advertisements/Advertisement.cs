// Stand-in for Unity Ads: no ad is served here, so none is ready unless a test's own call makes one
// ready (SetReady) and says how it ends; a shown ad ends on the next frame with that result.
namespace UnityEngine.Advertisements
{
    public static class Advertisement
    {
        static bool ready;
        static ShowResult readyResult;
        static bool showing;

        static Advertisement()
        {
            Player.AtReset(Clear);
        }

        public static bool isShowing
        {
            get { return showing; }
        }

        // Test-facing: one ad becomes ready; showing it ends with this result.
        public static void SetReady(ShowResult result)
        {
            ready = true;
            readyResult = result;
        }

        public static void Initialize(string appId, bool testMode = false)
        {
            Debug.Log("Advertisement.Initialize: " + appId + (testMode ? " (test mode)" : ""));
        }

        public static bool isReady(string zoneId = null)
        {
            return ready && !showing;
        }

        public static void Show(string zoneId = null, ShowOptions options = null)
        {
            if (!isReady(zoneId))
            {
                Debug.Log("Advertisement.Show: no ad ready for " + (zoneId ?? "the default zone"));
                return;
            }
            Debug.Log("Advertisement.Show: " + (zoneId ?? "the default zone"));
            ShowResult result = readyResult;
            ready = false;
            showing = true;
            Player.Later(() => End(result, options));
        }

        static void End(ShowResult result, ShowOptions options)
        {
            showing = false;
            Debug.Log("Advertisement: ad ended, " + result);
            if (options != null && options.resultCallback != null)
                options.resultCallback(result);
        }

        static void Clear()
        {
            ready = false;
            showing = false;
            readyResult = ShowResult.Failed;
        }
    }
}
