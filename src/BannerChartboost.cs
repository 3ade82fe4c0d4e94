/*
 * Wraps the Chartboost SDK for rewarded videos and interstitials at the default location, and
 * draws a debug panel for them. Start registers the static instance, caches both ad kinds and
 * hooks the dismiss and complete events. VerVideo marks a video as in progress; the complete event
 * sets videoOK, and the dismiss event then calls Publi.Return only if that flag was set. Update
 * counts a 60-second timer down and calls HandleError each time it runs out.
 */
using UnityEngine;
using ChartboostSDK;

public class BannerChartboost : MonoBehaviour {

	public static BannerChartboost instance;
	public static bool initialised=false;

	public bool error;

	/// <summary>
	/// Seconds between HandleError checks, counted down by Update and reset when it reaches zero.
	/// </summary>
	const float maxtime = 60;

	bool onVideo;

	float time;

	/// <summary>
	/// Availability is asked of the SDK on every read; the setter discards assignments, so writing
	/// false in VerVideo changes nothing.
	/// </summary>
	public bool videoDisponible{get{return Chartboost.hasRewardedVideo(CBLocation.Default);}set{}}
	public bool interstitialDisponible{get{return Chartboost.hasInterstitial(CBLocation.Default);}set{}}

	bool videoOK;

	bool rew;
	bool first = true;



	void Start()
	{
		instance = this;
		time = maxtime;

		Chartboost.cacheRewardedVideo (CBLocation.Default);
		Chartboost.cacheInterstitial (CBLocation.Default);

		SetListeners ();
	}

	void Update(){

		time -= Time.deltaTime;

		if(time<=0)
		{
			time = maxtime;

			HandleError ();
		}
	}

	void HandleError (){
		if(!videoDisponible && !onVideo){

		}
	}

	void VideoOK()
	{
		videoOK = true;
	}

	void SetListeners()
	{
		Chartboost.didDismissRewardedVideo += VideoNoVisto;
		Chartboost.didCompleteRewardedVideo += VideoVisto;
	}

	public void VideoVisto(CBLocation _location, int _reward)
	{
		VideoOK ();
	}
	/// <summary>
	/// Runs on every dismiss, so the reward depends only on whether VideoVisto set videoOK before
	/// this point; the flag is then cleared, game time is resumed and the next video is cached.
	/// </summary>
	public void VideoNoVisto(CBLocation _location)
	{
		if (videoOK) {
			Publi.Return ();
		}
		videoOK = false;
		Time.timeScale = 1;
		Chartboost.cacheRewardedVideo (CBLocation.Default);
		onVideo = false;
	}





	public void VerVideo()
	{
		videoOK = false;
		onVideo = true;

		videoDisponible = false;

		Chartboost.showRewardedVideo (CBLocation.Default);
	}


	public void VerInterstitial()
	{
		Chartboost.showInterstitial (CBLocation.Default);
		// Caching straight after showing queues up the next interstitial.
		Chartboost.cacheInterstitial (CBLocation.Default);
	}

	public void OnGUI(){
		float pos = 0.1f;
		float pos2 = 0;

		float sizeBoton = Screen.width / DebugMenu.sections;
		float posX = 0 * Screen.width / DebugMenu.sections;

		if (DebugMenu.mode == DebugMenu.Mode.Publi) {


			// rew is sampled once, on the first debug frame, and is refreshed afterwards only by
			// the cache button.
			if (first) {
				first = false;
				rew = videoDisponible;
			}
			GUI.Label (new Rect (0, Screen.height * pos, Screen.width / DebugMenu.sections, Screen.height * 0.025f), "CHARTBOOST");

			pos += 0.025f;
			if (GUI.Button (new Rect (0, Screen.height * (pos), Screen.width / DebugMenu.sections, Screen.width / DebugMenu.sections), "Cache video\n" + rew.ToString ())) {
				Chartboost.cacheRewardedVideo (CBLocation.Default);
				rew = Chartboost.hasRewardedVideo (CBLocation.Default);
			}

			pos2 += 0.2f;
			if (GUI.Button (new Rect (posX, pos * Screen.height + pos2 * Screen.width, sizeBoton, sizeBoton), "Interstitial\n" + interstitialDisponible.ToString ())) {
				Chartboost.cacheInterstitial (CBLocation.Default);
			}

		}

	}

}
