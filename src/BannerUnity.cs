/*
 * Plays Unity Ads rewarded videos and shows a debug button for them. Awake sets the static
 * instance before Start initialises the SDK on supported platforms. VerVideo clears videoOK and
 * shows the default placement without pausing. Its result callback sends Finished to VideoVisto
 * and any other result to FinVisto. FinVisto calls Publi.Return only when videoOK is set, then
 * clears it, restores timeScale to 1 and clears onVideo.
 */
using UnityEngine;
using UnityEngine.Advertisements;
using ChartboostSDK;

public class BannerUnity : MonoBehaviour {

	public static BannerUnity instance;
	public static bool initialised = false;

	public bool error;
	bool onVideo;
	public bool videoDisponible{get{return Advertisement.isReady();}set{}}

	bool videoOK;

	bool rew;
	bool first = true;


	void Awake()
	{
		instance = this;
	}


	void Start()
	{
		if (Advertisement.isSupported) {
			Advertisement.allowPrecache = true;
			Advertisement.Initialize ("YOUR_UNITY_ADS_GAME_ID", false);
		} else {
			Debug.Log ("UnityAds: Platform not supported");
		}
	}

	void VideoOK()
	{
		videoOK = true;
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
		ShowOptions options = new ShowOptions();
		options.pause = false;
		// Skipped or failed results reach FinVisto with videoOK still false, so Publi.Return is
		// not called for them.
		options.resultCallback = result =>
		{
			Debug.Log("Callback video Unity " + result.ToString());
			if(result == ShowResult.Finished)
			{
				VideoVisto();
			}
			else
			{
				FinVisto();
			}
		};

		Advertisement.Show(null, options);
	}




	public void OnGUI(){
		float pos = 0.1f;
		float posX = 3 * Screen.width / DebugMenu.sections;

		if (DebugMenu.mode == DebugMenu.Mode.Publi) {
			GUI.Label (new Rect (posX, Screen.height * pos, Screen.width / DebugMenu.sections, Screen.height * 0.025f), "UNITY");
			pos += 0.025f;
			// The button runs initialisation again with the debug game ID instead of playing a
			// video.
			if (GUI.Button (new Rect (posX, Screen.height * (pos), Screen.width / DebugMenu.sections, Screen.width / DebugMenu.sections), "Video Ready\n" + videoDisponible.ToString ())) {
				if (Advertisement.isSupported) {									
					Advertisement.allowPrecache = true;
					Advertisement.Initialize ("YOUR_DEBUG_UNITY_ADS_GAME_ID", false);
				} else {
					Debug.Log ("Platform not supported");
				}
			}
		}
	}

}
