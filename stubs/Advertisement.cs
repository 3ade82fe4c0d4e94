// Stand-in for the Unity Ads service (namespace UnityEngine.Advertisements): after Initialize a
// video is ready; Show uses it up and answers through the callback. The host sets
// Advertisement.nextResult to make the next video end otherwise than Finished.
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
		public bool pause;

		public Action<ShowResult> resultCallback;
	}

	public static class Advertisement
	{
		public static bool allowPrecache;

		public static ShowResult nextResult = ShowResult.Finished;

		private static bool ready;

		public static bool isSupported { get { return true; } }

		public static void Initialize(string _appId, bool _testMode)
		{
			ready = true;
		}

		public static bool isReady()
		{
			return ready;
		}

		public static void Show(string _zoneId, ShowOptions _options)
		{
			ready = false;
			ShowResult result = nextResult;
			nextResult = ShowResult.Finished;
			_options.resultCallback(result);
		}

		internal static void Reset()
		{
			ready = false;
			nextResult = ShowResult.Finished;
		}
	}
}
