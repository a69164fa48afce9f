/*
 * Stand-in for the Unity Ads service (UnityEngine.Advertisements), which cannot be had here: a
 * rewarded ad is always ready and, once shown, prints one line and reports that it has finished.
 */
using System;

namespace UnityEngine.Advertisements {
	public enum ShowResult { Failed, Skipped, Finished }

	public class ShowOptions {
		public Action<ShowResult> resultCallback;
	}

	public static class Advertisement {
		public static bool IsReady() { return true; }

		public static void Show(string placementId, ShowOptions options) {
			Console.WriteLine("[ad] " + placementId + " played to the end");
			if (options != null && options.resultCallback != null)
				options.resultCallback(ShowResult.Finished);
		}
	}
}
