// Stands in for Unity Ads: an ad is always ready and reports that it was watched to the end.
using System;

namespace UnityEngine.Advertisements
{
	public enum ShowResult
	{
		Failed = 0,
		Skipped = 1,
		Finished = 2,
	}

	public class ShowOptions
	{
		public Action<ShowResult> resultCallback { get; set; }
		public string gamerSid { get; set; }
	}

	public static class Advertisement
	{
		public static bool isInitialized => true;
		public static bool isShowing => false;

		public static bool IsReady() => true;
		public static bool IsReady(string placementId) => true;

		public static void Show()
		{
			Show(null, null);
		}

		public static void Show(string placementId)
		{
			Show(placementId, null);
		}

		public static void Show(string placementId, ShowOptions options)
		{
			Debug.Log("[engine] ad shown: " + (placementId ?? "default"));
			options?.resultCallback?.Invoke(ShowResult.Finished);
		}
	}
}
