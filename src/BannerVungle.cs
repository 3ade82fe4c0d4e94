/*
 * Plays Vungle rewarded videos and shows a debug button with their availability. Start initialises
 * the SDK and subscribes VideoViewed to the viewed event. VideoViewed compares watched time with
 * ad length: a full watch goes through VideoVisto to set videoOK, and both paths end in FinVisto,
 * which calls Publi.Return only when videoOK is set.
 */
using UnityEngine;

public class BannerVungle : MonoBehaviour {

	public static BannerVungle instance;
	public static bool initialised = false;

	bool onVideo;
	public bool videoDisponible{get{return Vungle.isAdvertAvailable();}set{}}

	bool videoOK;

	bool rew;
	bool first = true;


	void Awake()
	{
		instance = this;
	}


	void Start()
	{
		Vungle.init("YOUR_VUNGLE_ANDROID_APP_ID", "YOUR_VUNGLE_IOS_APP_ID");
		Vungle.onAdViewedEvent += VideoViewed;
	}

	void VideoOK()
	{
		videoOK = true;
	}

	void VideoViewed(double total, double length)
	{
		// For example, total 12 with length 30 ends without a reward, while 30 with 30 counts as
		// fully watched.
		if(total < length)
		{
			FinVisto ();
		}
		else
		{
			VideoVisto ();
		}
	}


	public void VideoVisto()
	{
		VideoOK ();
		FinVisto ();
	}
	public void FinVisto()
	{
		if (videoOK) {
			Publi.Return ();
		}
		videoOK = false;
		Time.timeScale = 1;
		onVideo = false;
	}





	public void VerVideo()
	{
		videoOK = false;
		onVideo = true;

		videoDisponible = false;

		Vungle.playAd (true, string.Empty);
	}




	public void OnGUI(){
		float pos = 0.1f;
		float posX = 2 * Screen.width / DebugMenu.sections;

		if (DebugMenu.mode == DebugMenu.Mode.Publi) {
			GUI.Label (new Rect (posX, Screen.height * pos, Screen.width / DebugMenu.sections, Screen.height * 0.025f), "VUNGLE");
			pos += 0.025f;
			if (GUI.Button (new Rect (posX, Screen.height * (pos), Screen.width / DebugMenu.sections, Screen.width / DebugMenu.sections), "Video Ready\n" + videoDisponible.ToString ())) {

			}
		}

	}

}
