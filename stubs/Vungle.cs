// Stand-in for the Vungle ad plug-in: after init an advert is always available, and playAd fires
// onAdViewedEvent with the seconds watched and the advert's length. The host sets Vungle.watched
// to have the next advert left after that many seconds.
using System;

public static class Vungle
{
	public const double length = 15.0;

	public static double? watched;

	private static bool available;

	public static event Action<double, double> onAdViewedEvent;

	public static void init(string _androidAppId, string _iosAppId)
	{
		available = true;
	}

	public static bool isAdvertAvailable()
	{
		return available;
	}

	public static void playAd(bool _incentivized, string _user)
	{
		double seen = watched ?? length;
		watched = null;
		if (onAdViewedEvent != null)
		{
			onAdViewedEvent(seen, length);
		}
	}

	internal static void Reset()
	{
		available = false;
		watched = null;
		onAdViewedEvent = null;
	}
}
