/*
 * Chooses which ad network plays a rewarded video or an interstitial, and applies the reward.
 * VerVideo tries Unity Ads, then Chartboost, then Vungle, and returns the name of the one it used.
 * The networks call Return after a fully watched video. Return grants a free revive during play,
 * or, while the store is open, spends one daily rune video for a feather reward.
 */
using UnityEngine;

public static class Publi {

	const int maxVideos = 5;


	public const int runeReward = 1;

	public static bool videoDisponible{get{return BannerUnity.instance.videoDisponible||BannerChartboost.instance.videoDisponible||BannerVungle.instance.videoDisponible;}set{}}
	static float time = 0;

	public static int runeVideos
	{
		get{		
			// On the first read of a new day, as counted by DailyRewardStats.GetDays, the day is
			// stored and the allowance is reset to maxVideos (5).
			if (SPlayerPrefs.GetInt ("vdDate", 0) < DailyRewardStats.GetDays (System.DateTime.Now)) {
				SPlayerPrefs.SetInt ("vdDate", DailyRewardStats.GetDays (System.DateTime.Now));
				SPlayerPrefs.SetInt ("seenVideos", maxVideos);
			}
			return SPlayerPrefs.GetInt ("seenVideos", 0);
		}
		set{
			SPlayerPrefs.SetInt("seenVideos", value);
		}
	}

	public static string VerVideo()
	{
		if (BannerUnity.instance.videoDisponible) {
			BannerUnity.instance.VerVideo ();
			return "UnityAds";
		} else if (BannerChartboost.instance.videoDisponible) {
			BannerChartboost.instance.VerVideo ();
			return "ChartBoost";
		} else if (BannerVungle.instance.videoDisponible) {
			BannerVungle.instance.VerVideo ();
			return "Vungle";
		}
		return "None";
	}

	public static string CheckInterstitial()
	{
		if (Stats.noAds) {
			return "None";
		} else {

			// Interstitials are limited to one per 300 seconds of real time; because time starts
			// at 0, none are shown in the first five minutes.
			if (Time.realtimeSinceStartup - time < 300) {
				return "None";
			} else if (BannerChartboost.instance.interstitialDisponible) {
				BannerChartboost.instance.VerInterstitial ();
				time = Time.realtimeSinceStartup;
				return "ChartBoost";

			}
		}
		return "None";
	}

	public static void GoIngame()
	{
		
	}


	static void VideoStore ()
	{
		runeVideos--;
		Stats.AddFeathers (runeReward);
	}

	public static void Return ()
	{
		if (!StoreGeneral.instance.store.gameObject.activeSelf) {
			StoreGeneral.instance.saveme.Hide ();
			Control.instance.PickFreeRevive ();

			StoreGeneral.instance.jackpot.Show ();
		} else {
			VideoStore ();
		}
	}
}
