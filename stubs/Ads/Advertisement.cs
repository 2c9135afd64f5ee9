// Stands in for Unity Ads (UnityEngine.Advertisements): content is always ready and each ad plays to its end at once.
using System;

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
        public Action<ShowResult> resultCallback { get; set; }
    }

    public static class Advertisement
    {
        /// <summary>Shows the default (interstitial) placement.</summary>
        public static void Show()
        {
            Show(null, null);
        }

        /// <summary>The ad plays to its end; the result (Finished) reaches the callback on the frame loop.</summary>
        public static void Show(string placementId, ShowOptions showOptions)
        {
            Debug.Log("Unity Ads: ad shown" + (placementId == null ? string.Empty : " (" + placementId + ")"));
            if (showOptions != null && showOptions.resultCallback != null)
            {
                Action<ShowResult> callback = showOptions.resultCallback;
                StandInPlayer.Post(() => callback(ShowResult.Finished));
            }
        }

        public static bool IsReady(string placementId)
        {
            return true;
        }
    }
}
