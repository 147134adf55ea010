/*
 * Stand-in for the Unity Ads service: no video is played and nothing is reached over the network.
 * It keeps each placement shown for the host to show, and hands the options' callback the result
 * the host set for the viewer of the next ad (Finished unless set to Skipped or Failed).
 */
using System;
using System.Collections.Generic;

namespace UnityEngine.Advertisements {
    public enum ShowResult { Failed, Skipped, Finished }

    public class ShowOptions {
        public Action<ShowResult> resultCallback;
    }

    public static class Advertisement {
        public static readonly List<string> shown = new List<string>();
        public static ShowResult nextResult = ShowResult.Finished;

        public static bool isSupported { get { return true; } }
        public static bool isInitialized { get; private set; }

        public static void Initialize(string gameId, bool testMode) {
            isInitialized = true;
        }

        public static bool IsReady(string placementId) {
            return isInitialized;
        }

        public static void Show(string placementId) {
            Show(placementId, null);
        }

        public static void Show(string placementId, ShowOptions options) {
            shown.Add(placementId);
            ShowResult result = nextResult;
            nextResult = ShowResult.Finished;
            if (options != null && options.resultCallback != null) options.resultCallback(result);
        }
    }
}
