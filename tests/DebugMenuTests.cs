/*
 * Tests the debug menu by pressing E through the Input stub, running frames with Engine.Frames and
 * clicking buttons by label with Scene.Press, then checking game state such as Stats,
 * SPlayerPrefs, pets, missions, ad networks, time scale and saved files. Button labels are read
 * back from GUI.drawn, where each entry has a text and a rect. A label is the button name, a
 * newline and its current value, so the value can be checked after a click. Each test starts from
 * the scene that SceneTest sets up.
 */
using System.IO;
using System.Linq;
using ChartboostSDK;
using StbImageSharp;
using UnityEngine;
using UnityEngine.Advertisements;
using Xunit;

public class DebugMenuTests : SceneTest
{
	/// <summary>
	/// E opens the menu on the Audio tab and needs one frame to take effect, so the tab is pressed
	/// only after that frame.
	/// </summary>
	private void Open(string _tab)
	{
		Input.Press(KeyCode.E);
		Engine.Frames(1);
		Scene.Press(_tab);
	}

	/// <summary>
	/// Clicks the button with that text in that fifth of the screen.
	/// </summary>
	private void Press(string _text, int _column)
	{
		// StartsWith is used because labels carry their value after a newline. The rect's x must
		// be the fifth's left edge, with integer division: at width 1000, column 3 gives x = 600.
		// When several labels match, the last one drawn wins.
		Rect rect = GUI.drawn.Last(d => d.text.StartsWith(_text) && d.rect.x == _column * Screen.width / 5).rect;
		GUI.Click(rect.x + rect.width / 2f, rect.y + rect.height / 2f);
		// Runs a frame so the click is handled before the caller checks state.
		Engine.Frames(1);
	}

	/// <summary>
	/// Runs a frame: a button's text shows the state from before its own click.
	/// </summary>
	private bool Shows(string _text)
	{
		// The text must match in full, value included, so "Pool\nTrue" fails while the value is
		// still False.
		Engine.Frames(1);
		return GUI.drawn.Any(d => d.text == _text);
	}

	[Fact]
	public void KeyEOpensAndClosesTheMenuAndTheTabsSwitchTheMode()
	{
		// The EventSystem is looked up before the menu opens; the asserts below show it inactive
		// while the menu is open and active again once the menu closes.
		GameObject events = GameObject.Find("EventSystem");
		Input.Press(KeyCode.E);
		Engine.Frames(1);
		Assert.Equal(DebugMenu.Mode.Audio, DebugMenu.mode);
		string[] tabs = { "Audio", "Publi", "Console", "Cheats" };
		// The tabs are visited in reverse because the menu opens on Audio, so pressing Audio first
		// would not show a switch. Each mode's name is its tab label, "Publi" included.
		foreach (string tab in tabs.Reverse())
		{
			Scene.Press(tab);
			Assert.Equal(tab, DebugMenu.mode.ToString());
		}
		Assert.False(events.activeSelf);
		Scene.Press("Close");
		Engine.Frames(1);
		Assert.Equal(DebugMenu.Mode.Disabled, DebugMenu.mode);
		Assert.True(events.activeSelf);
		// Once the menu is closed, the frame draws no GUI items.
		Assert.Empty(GUI.drawn);
		Input.Press(KeyCode.E);
		Engine.Frames(2);
		Assert.False(events.activeSelf);
		Input.Press(KeyCode.E);
		Engine.Frames(2);
		Assert.Equal(DebugMenu.Mode.Disabled, DebugMenu.mode);
		Assert.True(events.activeSelf);
	}

	[Fact]
	public void CheatsRaiseAndZeroTheCurrenciesAndErasePets()
	{
		SPlayerPrefs.SetInt("pet0", 1);
		SPlayerPrefs.SetInt("petT0", PetStats.NowSeconds());
		PetStats.Initialize();
		store.store.Show();
		Open("Cheats");
		// Souls come to 100 + 1000 + 10000 = 11100, feathers to 1 + 10 = 11, and pinatas to 1.
		foreach (string button in new[] { "+100 Souls", "+1000 Souls", "+10000 Souls", "+1 Feather", "+10 Feathers", "+1 Pi" })
		{
			Scene.Press(button);
		}
		Assert.Equal(new[] { 11100, 11, 1 }, new[] { Stats.souls, Stats.feathers, Stats.pinatas });
		Assert.Equal(11100, SPlayerPrefs.GetInt("souls", 0));
		// The zero button's label shows the count it would clear.
		Assert.True(Shows("0 Souls\n11100"));
		foreach (string button in new[] { "0 Souls", "0 Feathers", "0 Pi" })
		{
			Scene.Press(button);
		}
		Assert.Equal(new[] { 0, 0, 0 }, new[] { Stats.souls, Stats.feathers, Stats.pinatas });
		Transform row = PetList.instance.transform.Find("pet0");
		// pet0 was given a time of now, so its collect button stays hidden until "0 Pet Times"
		// clears the time and a frame refreshes the row.
		Assert.False(row.Find("collect").gameObject.activeSelf);
		Scene.Press("0 Pet Times");
		Assert.Equal(0, PetStats.GetPetTime(0));
		Engine.Frames(1);
		Assert.True(row.Find("collect").gameObject.activeSelf);
		Assert.Equal(Color.white, row.Find("avatar").GetComponent<UnityEngine.UI.Image>().color);
		Scene.Press("Erase Pets");
		Assert.Empty(PetStats.GetAvailablePets());
		Assert.Equal(Color.black, row.Find("avatar").GetComponent<UnityEngine.UI.Image>().color);
		Assert.True(Shows("Erase Pets\n0"));
	}

	[Fact]
	public void TweakCheatsPreloadCompleteMissionsAndPickPowers()
	{
		Open("Cheats");
		Scene.Press("Pool");
		Assert.True(PoolMaster.GetPool("Entities").hasLoaded);
		Assert.True(Shows("Pool\nTrue"));
		Scene.Press("Clear");
		Assert.All(MissionManagement.sessionMissions, m => Assert.True(m.completed));
		// "Clear" completes only the three session missions, while "Missions C" completes 49 in
		// all and reaches level 7.
		Assert.Equal(3, MissionManagement.GetComplete().Length);
		Scene.Press("Missions C");
		Assert.Equal(49, MissionManagement.GetComplete().Length);
		Assert.Equal(7, MissionManagement.GetLevel());
		Assert.All(new[] { 1, 2, 3 }, i => Assert.False(store.challenges.transform.Find("mission" + i).gameObject.activeSelf));
		Scene.Press("Magnetism");
		Scene.Press("Wings");
		Assert.True(control.player.transform.Find("picker").gameObject.activeSelf && control.wings);
		Transform soul = PoolMaster.SpawnReference("Entities", "demonsoul", Vector3.zero, Quaternion.identity).transform;
		// A soul touched by a Hazard is not collected, but the picker that Magnetism turns on
		// collects it, giving a total of 1.
		Scene.Touch(soul, "Hazard");
		Scene.Touch(soul, "Picker");
		Assert.Equal(1, control.total);
		GameObject brick = PoolMaster.SpawnReference("Entities", "brick", Vector3.zero, Quaternion.identity);
		int points = control.points;
		// Thunder removes the brick and adds its 100 points.
		Scene.Press("Thunder");
		Assert.False(brick.activeSelf);
		Assert.Equal(points + 100, control.points);
	}

	[Fact]
	public void UberCheatsScaleTimeKeepThePlayerAliveAndMakeTheDailyDue()
	{
		Open("Cheats");
		// From a time scale of 1, two raises and one lowering end at 2, and the label shows one
		// decimal place.
		Scene.Press("+");
		Scene.Press("+");
		Scene.Press("-");
		Assert.Equal(2f, Time.timeScale);
		Assert.True(Shows("DeLorean:\n2.0"));
		Scene.Press("DeLorean");
		Assert.Equal(1f, Time.timeScale);
		Scene.Press("Inmortal");
		Assert.True(DebugMenu.inmortal);
		GameObject chain = PoolMaster.SpawnReference("Entities", "chain", Vector3.zero, Quaternion.identity);
		// Touching a fireball of a chain would kill the player, but Inmortal keeps the player
		// alive and the revive menu closed.
		Scene.Touch(chain.transform.Find("1"), "PlayerBrick");
		Assert.False(Control.dead);
		Assert.False(store.saveme.gameObject.activeSelf);
		Assert.False(DailyRewardStats.doStreak);
		Scene.Press(" Daily");
		Assert.True(DailyRewardStats.doStreak);
		Assert.True(store.daily.gameObject.activeSelf);
	}

	[Fact]
	public void PubliTabShowsAndCachesTheNetworksAndSharesText()
	{
		AndroidSocialGate.shared.Clear();
		// A Unity video and a Chartboost interstitial are shown before the tab opens, so the
		// networks begin in mixed states. This is why both "Video Ready" values are drawn.
		Advertisement.Show(null, new ShowOptions { resultCallback = r => { } });
		Chartboost.showInterstitial(CBLocation.Default);
		Open("Publi");
		Assert.True(Shows("UNITY") && Shows("CHARTBOOST") && Shows("VUNGLE") && Shows("General") && Shows("SOCIAL"));
		Assert.True(Shows("Video Ready\nFalse") && Shows("Video Ready\nTrue") && Shows("Cache video\nTrue"));
		// Clicks the "Video Ready" button in the fourth fifth, after which every "Video Ready"
		// label reads True.
		Press("Video Ready", 3);
		Assert.True(Advertisement.isReady());
		Scene.Press("Interstitial");
		Assert.True(Chartboost.hasInterstitial(CBLocation.Default));
		Assert.True(Shows("Interstitial\nTrue"));
		Assert.False(Shows("Video Ready\nFalse"));
		Press("PlaceHolder", 1);
		Scene.Press("Share Text");
		// Sharing with no title or description set gives "title | desc".
		Assert.Equal(new[] { "title | desc" }, AndroidSocialGate.shared);
	}

	[Fact]
	public void AudioTabChangesTheVolumeThatAudioPlays()
	{
		// The menu opens on the Audio tab, so no tab press is needed.
		Input.Press(KeyCode.E);
		Engine.Frames(1);
		// One "-" in the third fifth leaves Fireball at 0.9, and the next Fireball sound is played
		// at that volume.
		Press("-", 2);
		Assert.True(Shows("Fireball\n0.9"));
		PoolMaster.SpawnReference("Entities", "chain", new Vector3(0f, -1f, 0f), Quaternion.identity);
		Engine.Frames(1);
		var played = Audio.instance.GetComponent<AudioSource>().played.Last();
		Assert.Equal("Fireball", played.clip.name);
		Assert.Equal(0.9f, played.volume, 4);
	}

	[Fact]
	public void ConsoleTabSharesAScreenshot()
	{
		AndroidSocialGate.shared.Clear();
		Open("Console");
		Scene.Press("Capture");
		Assert.Single(AndroidSocialGate.shared);
		// 1000x1600 is the stub Screen's default size.
		Assert.EndsWith("image 1000x1600", AndroidSocialGate.shared[0]);
	}

	[Fact]
	public void BlackToAlphaWritesTheTextureWithBlackTransparent()
	{
		// A fresh folder stands in for the project, and dataPath points at its Assets folder. The
		// texture is written to the folder above Assets, and the old dataPath is put back at the
		// end.
		string root = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
		string data = Application.dataPath;
		Directory.CreateDirectory(root + "/Assets");
		Application.dataPath = root + "/Assets";
		BlackToAlpha maker = new GameObject("maker").AddComponent<BlackToAlpha>();
		maker.tex = new Texture2D(5, 1);
		maker.tex.SetPixels(new[] { Color.black, new Color(1f, 0f, 0f), new Color(0f, 1f, 0f), new Color(0f, 0f, 1f), new Color(0.2f, 0.6f, 0.4f) });
		Engine.Frames(1);
		// Without make, a frame writes nothing.
		Assert.False(File.Exists(root + "/texture.png"));
		maker.make = true;
		Engine.Frames(1);
		ImageResult png = ImageResult.FromMemory(File.ReadAllBytes(root + "/texture.png"), ColorComponents.RedGreenBlueAlpha);
		// Alpha follows the brightest channel: black gives 0, each pure colour gives 255, and
		// (0.2, 0.6, 0.4) gives 0.6 × 255 = 153.
		Assert.Equal(new byte[] { 0, 255, 255, 255, 153 }, Enumerable.Range(0, 5).Select(i => png.Data[i * 4 + 3]).ToArray());
		// The fifth pixel begins at byte 16, and its colour keeps 0.2, 0.6 and 0.4 as 51, 153 and
		// 102.
		Assert.Equal(new byte[] { 51, 153, 102 }, png.Data.Skip(16).Take(3).ToArray());
		// make is cleared after writing, so the texture is written once.
		Assert.False(maker.make);
		Application.dataPath = data;
		Directory.Delete(root, true);
	}

	[Fact]
	public void CleanAllWipesTheSaveOnlyAfterSure()
	{
		Open("Cheats");
		Scene.Press("+100 Souls");
		Scene.Press("Clean All");
		// The first press only turns the button into "Sure?!", and the save is left as it was.
		Assert.Equal(100, SPlayerPrefs.GetInt("souls", 0));
		Assert.True(Shows("Sure?!") && !Shows("Clean All"));
		Scene.Press("Sure?!");
		// The -1 default comes back, so the key has been removed.
		Assert.Equal(-1, SPlayerPrefs.GetInt("souls", -1));
		Assert.Equal(0, Stats.souls);
		Assert.True(Shows("Clean All"));
	}

	[Fact]
	public void TutorialButtonFlipsTheFlag()
	{
		Open("Cheats");
		Assert.True(Shows("Tutorial\nTrue") && Tutorial.running);
		Scene.Press("Tutorial");
		Assert.False(Tutorial.running);
		Assert.True(Shows("Tutorial\nFalse"));
		Scene.Press("Tutorial");
		Assert.True(Tutorial.running);
		Assert.Equal(0, PlayerPrefs.GetInt("tutorial", -1));
	}
}
