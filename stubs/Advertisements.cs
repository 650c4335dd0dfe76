// Stand-in for the Unity Ads service (UnityEngine.Advertisements): no ad is fetched or shown; a
// shown ad is printed and answers with the result that a test sets (Finished unless set).
using System;

namespace UnityEngine.Advertisements
{
    public enum ShowResult
    {
        Failed,
        Skipped,
        Finished
    }

    public class ShowOptions
    {
        public Action<ShowResult> resultCallback;
    }

    public static class Advertisement
    {
        public static bool ready = true;
        public static ShowResult result = ShowResult.Finished;

        public static bool IsReady(string placementId) => ready;

        public static void Show(string placementId) => Show(placementId, null);

        public static void Show(string placementId, ShowOptions showOptions)
        {
            Debug.Log("Ad shown: " + placementId + ", " + result);
            showOptions?.resultCallback?.Invoke(result);
        }

        public static class Banner
        {
            public static void Show(string placementId) => Debug.Log("Banner shown: " + placementId);
        }
    }
}
