// Stand-in for the Unity Ads service: no ad is fetched or shown. Initialize marks it ready (unless the host set
// Host.AdAvailable false) and logs it, and Show ends the ad at once the way the host set in Host.AdResult (Finished unless set otherwise).
// Not Unity's code: written from the scripts' calls.
using System;

namespace UnityEngine.Advertisements
{
    public enum ShowResult { Failed, Skipped, Finished }

    public class ShowOptions
    {
        public Action<ShowResult> resultCallback;
    }

    public static class Advertisement
    {
        public static bool isInitialized { get; internal set; }
        public static void Initialize(string gameId, bool testMode)
        {
            isInitialized = true;
            Host.Log.Add("ads " + gameId + (testMode ? " test" : ""));
        }
        public static bool IsReady() => isInitialized && Host.AdAvailable;
        public static void Show(string placementId, ShowOptions showOptions) => showOptions.resultCallback(Host.AdResult);
    }
}
