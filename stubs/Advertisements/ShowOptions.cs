// Stand-in for Unity Ads' show options: holds the callback that Advertisement calls when the ad ends.
using System;

namespace UnityEngine.Advertisements
{
    public class ShowOptions
    {
        public Action<ShowResult> resultCallback { get; set; }
    }
}
