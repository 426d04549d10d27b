// Stand-in for the Unity Ads service (UnityEngine.Advertisements), not rebuilt: an ad is ready once
// Initialize had a non-empty game id, and Show writes a line and reports a viewer who watched it
// to the end.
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
        internal static string gameId;

        public static void Initialize(string gameId, bool testMode)
        {
            if (!string.IsNullOrEmpty(gameId)) Advertisement.gameId = gameId;
        }

        public static bool IsReady(string placementId) { return gameId != null; }

        public static void Show(string placementId, ShowOptions options = null)
        {
            Engine.Say("Unity ad shown: " + placementId);
            options?.resultCallback?.Invoke(ShowResult.Finished);
        }
    }
}
