// Stand-in for the Chartboost ad service (namespace ChartboostSDK): caching makes an ad ready and
// showing uses it up. A rewarded video fires didCompleteRewardedVideo, then
// didDismissRewardedVideo; the host sets Chartboost.skipNext to have the next one only dismissed,
// and Chartboost.noFill to have caching find no rewarded video.
using System;

namespace ChartboostSDK
{
	public class CBLocation
	{
		public static readonly CBLocation Default = new CBLocation();
	}

	public static class Chartboost
	{
		public static bool skipNext;

		public static bool noFill;

		private static bool video;

		private static bool interstitial;

		public static event Action<CBLocation, int> didCompleteRewardedVideo;

		public static event Action<CBLocation> didDismissRewardedVideo;

		public static void cacheRewardedVideo(CBLocation _location)
		{
			video = video || !noFill;
		}

		public static void cacheInterstitial(CBLocation _location)
		{
			interstitial = true;
		}

		public static bool hasRewardedVideo(CBLocation _location)
		{
			return video;
		}

		public static bool hasInterstitial(CBLocation _location)
		{
			return interstitial;
		}

		public static void showRewardedVideo(CBLocation _location)
		{
			video = false;
			if (!skipNext && didCompleteRewardedVideo != null)
			{
				didCompleteRewardedVideo(_location, 1);
			}
			skipNext = false;
			if (didDismissRewardedVideo != null)
			{
				didDismissRewardedVideo(_location);
			}
		}

		public static void showInterstitial(CBLocation _location)
		{
			interstitial = false;
			Console.WriteLine("Chartboost: interstitial shown");
		}

		internal static void Reset()
		{
			skipNext = false;
			noFill = false;
			video = false;
			interstitial = false;
			didCompleteRewardedVideo = null;
			didDismissRewardedVideo = null;
		}
	}
}
