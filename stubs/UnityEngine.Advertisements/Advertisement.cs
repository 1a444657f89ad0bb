// Stand-in for the ad service SDK (UnityEngine.Advertisements): ads are not rebuilt.
// A plain stand-in: after Initialize a placement is ready, and a shown ad "plays" and ends as
// finished; a test may set the next result to skipped or failed, or make no ad ready.
using System;
using System.Collections.Generic;

namespace UnityEngine.Advertisements
{
    public enum ShowResult { Failed, Skipped, Finished }

    public class ShowOptions
    {
        public Action<ShowResult> resultCallback { get; set; }
    }

    public static class Advertisement
    {
        static bool initialized;

        /// <summary>The stand-in's controls and record: whether an ad is loaded, how the next one ends, what was shown.</summary>
        public static bool StandInAdsLoaded = true;
        public static ShowResult StandInNextResult = ShowResult.Finished;
        public static readonly List<string> StandInShown = new List<string>();

        public static void Initialize(string gameId, bool testMode) => initialized = true;

        public static bool IsReady(string placementId) => initialized && StandInAdsLoaded;

        public static void Show(string placementId, ShowOptions showOptions)
        {
            StandInShown.Add(placementId);
            var result = IsReady(placementId) ? StandInNextResult : ShowResult.Failed;
            StandInNextResult = ShowResult.Finished;
            showOptions?.resultCallback?.Invoke(result);
        }
    }
}
