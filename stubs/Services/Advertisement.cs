// Stand-in for the phone's ad network: no ads are fetched or shown; a rewarded video is ready
// unless a setting says otherwise, and one shown reports at once that it was watched to the end.
using System;
using System.Collections.Generic;

namespace UnityEngine.Advertisements
{
    public enum ShowResult
    {
        Failed,
        Skipped,
        Finished,
    }

    public class ShowOptions
    {
        public Action<ShowResult> resultCallback;
    }

    public static class Advertisement
    {
        /// <summary>Setting: whether a rewarded video is ready.</summary>
        public static bool RewardedVideoReady = true;
        static readonly HashSet<string> loaded = new HashSet<string>();

        public static void Load(string placementId)
        {
            loaded.Add(placementId);
        }

        public static bool IsReady(string placementId)
        {
            return placementId == "rewardedVideo" ? RewardedVideoReady : loaded.Contains(placementId);
        }

        public static void Show(string placementId, ShowOptions options)
        {
            ShowResult result = IsReady(placementId) ? ShowResult.Finished : ShowResult.Failed;
            loaded.Remove(placementId);
            if (options != null && options.resultCallback != null) options.resultCallback(result);
        }
    }
}
