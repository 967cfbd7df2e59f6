// Stand-in for the Unity Ads service (UnityEngine.Advertisements), which can't be reached here: no
// network and no ad. It reports itself supported, is ready once initialized, and Show counts the ad
// and reports it finished.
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
		public bool pause;
		public System.Action<ShowResult> resultCallback;
	}

	public static class Advertisement
	{
		public static bool isSupported = true;
		public static bool allowPrecache;
		public static bool isInitialized;
		public static int shown;

		public static void Initialize (string appId, bool testMode)
		{
			isInitialized = true;
		}

		public static bool isReady ()
		{
			return isInitialized;
		}

		public static void Show (string zoneId, ShowOptions options)
		{
			shown++;
			if (options.resultCallback != null)
				options.resultCallback (ShowResult.Finished);
		}
	}
}
