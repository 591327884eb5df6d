// Stands in for Unity Ads (UnityEngine.Advertisements): no ad is shown. Initialize succeeds at once,
// every placement is then ready, and Show reports the view Finished through the options' callback on
// the next frame.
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
		public static bool isInitialized { get; private set; }

		public static bool isShowing { get; private set; }

		public static void Initialize(string gameId, bool testMode)
		{
			isInitialized = !string.IsNullOrEmpty(gameId);
		}

		public static bool IsReady(string placementId)
		{
			return isInitialized && !isShowing;
		}

		public static void Show(string placementId, ShowOptions showOptions)
		{
			if (!IsReady(placementId))
			{
				AdPlayer.Later(() => Answer(showOptions, ShowResult.Failed));
				return;
			}
			isShowing = true;
			AdPlayer.Later(() => {
				isShowing = false;
				Answer(showOptions, ShowResult.Finished);
			});
		}

		private static void Answer(ShowOptions showOptions, ShowResult result)
		{
			if (null != showOptions && null != showOptions.resultCallback)
			{
				showOptions.resultCallback(result);
			}
		}
	}
}
