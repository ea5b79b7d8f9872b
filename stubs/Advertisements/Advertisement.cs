/*
 * Stand-in for Unity Ads (a plain stand-in, not the ad service; no ad is shown): IsReady answers
 * Ready (true unless the host or a test sets it false) and Show calls the options' resultCallback
 * at once with NextResult (Finished unless set otherwise), or with Failed when no ad is ready.
 */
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
		public Action<ShowResult> resultCallback { get; set; }
	}

	public static class Advertisement
	{
		public static bool Ready = true;
		public static ShowResult NextResult = ShowResult.Finished;

		public static bool IsReady(string placementId)
		{
			return Ready;
		}

		public static void Show(string placementId, ShowOptions options)
		{
			options?.resultCallback?.Invoke(Ready ? NextResult : ShowResult.Failed);
		}

		internal static void ResetState()
		{
			Ready = true;
			NextResult = ShowResult.Finished;
		}
	}
}
