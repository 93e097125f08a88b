// Stand-in for the Unity Ads SDK (UnityEngine.Advertisements; no ad network here): once initialised every placement is ready, and a shown ad finishes.
using System;

namespace UnityEngine.Advertisements
{
	public enum ShowResult
	{
		Failed,
		Finished
	}

	public class ShowOptions
	{
		public Action<ShowResult> resultCallback { get; set; }
	}

	public static class Advertisement
	{
		private static bool isInitialized;

		public static void Initialize(string gameId, bool testMode)
		{
			isInitialized = true;
		}

		public static bool IsReady(string placementId)
		{
			return isInitialized;
		}

		// The ad plays to its end at once; an uninitialised SDK reports Failed.
		public static void Show(string placementId, ShowOptions options)
		{
			ShowResult result = isInitialized ? ShowResult.Finished : ShowResult.Failed;
			if (options != null && options.resultCallback != null)
				options.resultCallback(result);
		}
	}
}
