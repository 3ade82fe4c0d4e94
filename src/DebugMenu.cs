/*
 * An in-game IMGUI debug overlay opened and closed with the E key. The static mode selects the
 * tab. Every frame OnGUI draws the tab bar and calls every section method, and each section draws
 * only when mode matches it, in its own fifth-of-the-screen column. Cheat sections change saved
 * currencies, player prefs, missions, power-ups, time scale and the static inmortal flag, and the
 * Console tab captures and shares the screen. While any tab is open, the scene's EventSystem is
 * switched off.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class DebugMenu : MonoBehaviour
{
    /// <summary>
    /// OnGUI casts a tab index straight to Mode, so this order must match the tabs array, where the
    /// fifth button, Close, maps to Disabled.
    /// </summary>
    public enum Mode
    {
        Audio,
        Publi,
        Console,
        Cheats,
        Disabled
    }

    /// <summary>
    /// The menu starts hidden until E is pressed.
    /// </summary>
    public static DebugMenu.Mode mode = DebugMenu.Mode.Disabled;

    /// <summary>
    /// Every menu lays out five equal columns of Screen.width / sections, one per tab or section.
    /// </summary>
    public const int sections = 5;

    public static DebugMenu instance;

    /// <summary>
    /// Found by name and cached; it is active exactly while the menu is Disabled.
    /// </summary>
    private GameObject eventSystem;

    /// <summary>
    /// Holds the first click of the two-click Clean All confirmation.
    /// </summary>
    private bool sure;

    /// <summary>
    /// Toggled by the Inmortal button; nothing in this class reads it.
    /// </summary>
    public static bool inmortal;

    private void Awake()
    {
        DebugMenu.instance = this;
    }

    private void Update()
    {
        // Find runs again every frame until an object named EventSystem is found.
        if (this.eventSystem == null)
        {
            this.eventSystem = GameObject.Find("EventSystem");
        }
        // The active state is written only when it differs, so the normal UI input is off exactly
        // while a tab is showing.
        if (this.eventSystem.activeSelf != (DebugMenu.mode == DebugMenu.Mode.Disabled))
        {
            this.eventSystem.SetActive(DebugMenu.mode == DebugMenu.Mode.Disabled);
        }
        if (Input.GetKeyDown(KeyCode.E))
        {
            // From Disabled, E opens the Audio tab; in any other mode it closes the menu.
            if (DebugMenu.mode == DebugMenu.Mode.Disabled)
            {
                DebugMenu.mode = DebugMenu.Mode.Audio;
            }
            else
            {
                DebugMenu.mode = DebugMenu.Mode.Disabled;
            }
        }
    }

    private void OnGUI()
    {
        if (DebugMenu.mode != DebugMenu.Mode.Disabled)
        {
            // A top label shows LevelSystem's greenFireEnemies count whenever the menu is open.
            GUI.Label(new Rect(0f, 0f, Screen.width, Screen.height * 0.05f), LevelSystem.instance.greenFireEnemies.ToString());
            string[] tabs = new string[] { "Audio", "Publi", "Console", "Cheats", "Close" };
            for (int tab = 0; tab < tabs.Length; tab++)
            {
                // Column x is tab × Screen.width / sections in integer arithmetic. At a width of
                // 1080 each column is 216 wide, and tab 3 starts at 648.
                if (GUI.Button(new Rect(tab * Screen.width / sections, Screen.height * 0.025f, Screen.width / sections, Screen.height * 0.05f), tabs[tab]))
                {
                    DebugMenu.mode = (DebugMenu.Mode)tab;
                }
            }
        }
        // These sections check mode themselves, so they are called every frame whatever the mode;
        // in Disabled none of them draws.
        this.ResourcesMenu();
        this.CleanMenu();
        this.GeneralPubli();
        this.SocialMenu();
        this.TweakMenu();
        this.UberMenu();
        if (DebugMenu.mode == DebugMenu.Mode.Audio)
        {
            VolumeFilter.DoMenu();
        }
        // The Capture button is a square one column wide at 12.5% of the screen height; the
        // capture runs as a coroutine so it can wait for the end of the frame.
        if (DebugMenu.mode == DebugMenu.Mode.Console && GUI.Button(new Rect(0f, Screen.height * 0.125f, Screen.width / sections, Screen.width / sections), "Capture"))
        {
            this.StartCoroutine(DebugMenu.CaptureScreen());
        }
    }

    private void GeneralPubli()
    {
        if (DebugMenu.mode == DebugMenu.Mode.Publi)
        {
            // The only button in this column has no action.
            float top = 0.1f;
            float row = 0f;
            float size = Screen.width / sections;
            float left = 1 * Screen.width / sections;
            GUI.Label(new Rect(left, Screen.height * top, Screen.width / sections, Screen.height * 0.025f), "General");
            top += 0.025f;
            if (GUI.Button(new Rect(left, top * Screen.height + row * Screen.width, size, size), "PlaceHolder"))
            {
            }
        }
    }

    private void SocialMenu()
    {
        if (DebugMenu.mode == DebugMenu.Mode.Publi)
        {
            float top = 0.1f;
            float row = 0f;
            float size = Screen.width / sections;
            // This column is the fifth, the rightmost.
            float left = 4 * Screen.width / sections;
            GUI.Label(new Rect(left, Screen.height * top, Screen.width / sections, Screen.height * 0.025f), "SOCIAL");
            top += 0.025f;
            if (GUI.Button(new Rect(left, top * Screen.height + row * Screen.width, size, size), "Share Text"))
            {
                // Opens the Android share sheet with fixed text and an empty string as the last
                // argument.
                AndroidSocialGate.StartShareIntent("title", "desc", string.Empty);
            }
        }
    }

    private void ResourcesMenu()
    {
        if (DebugMenu.mode == DebugMenu.Mode.Cheats)
        {
            // Top is a fraction of screen height and row a fraction of screen width. Buttons are
            // squares of width / 5, so a row step of 0.2 × width moves down exactly one button,
            // below a label 2.5% of the height tall.
            float top = 0.1f;
            float row = 0f;
            float size = Screen.width / sections;
            float left = 0 * Screen.width / sections;
            GUI.Label(new Rect(left, Screen.height * top, Screen.width / sections, Screen.height * 0.025f), "RESOURCES");
            top += 0.025f;
            // Each label shows the current total under the action, so the effect shows on the next
            // frame.
            if (GUI.Button(new Rect(left, top * Screen.height + row * Screen.width, size, size), "+100 Souls\n" + Stats.souls.ToString()))
            {
                Stats.AddSouls(100);
            }
            row += 0.2f;
            if (GUI.Button(new Rect(left, top * Screen.height + row * Screen.width, size, size), "+1000 Souls\n" + Stats.souls.ToString()))
            {
                Stats.AddSouls(1000);
            }
            row += 0.2f;
            if (GUI.Button(new Rect(left, top * Screen.height + row * Screen.width, size, size), "+10000 Souls\n" + Stats.souls.ToString()))
            {
                Stats.AddSouls(10000);
            }
            row += 0.2f;
            if (GUI.Button(new Rect(left, top * Screen.height + row * Screen.width, size, size), "+1 Feather\n" + Stats.feathers.ToString()))
            {
                Stats.AddFeathers(1);
            }
            row += 0.2f;
            if (GUI.Button(new Rect(left, top * Screen.height + row * Screen.width, size, size), "+10 Feathers\n" + Stats.feathers.ToString()))
            {
                Stats.AddFeathers(10);
            }
            row += 0.2f;
            if (GUI.Button(new Rect(left, top * Screen.height + row * Screen.width, size, size), "+1 Piñata\n" + Stats.pinatas.ToString()))
            {
                Stats.AddPinata(1);
            }
        }
    }

    private void CleanMenu()
    {
        if (DebugMenu.mode == DebugMenu.Mode.Cheats)
        {
            float top = 0.1f;
            float row = 0f;
            float size = Screen.width / sections;
            float left = 1 * Screen.width / sections;
            GUI.Label(new Rect(left, Screen.height * top, Screen.width / sections, Screen.height * 0.025f), "CLEAN");
            top += 0.025f;
            // The button reads True while the stored "tutorial" value is 0, and a click toggles
            // the value between 0 and 1.
            if (GUI.Button(new Rect(left, top * Screen.height + row * Screen.width, size, size), "Tutorial\n" + (PlayerPrefs.GetInt("tutorial", 0) == 0).ToString()))
            {
                if (PlayerPrefs.GetInt("tutorial", 0) == 0)
                {
                    PlayerPrefs.SetInt("tutorial", 1);
                }
                else
                {
                    PlayerPrefs.SetInt("tutorial", 0);
                }
            }
            row += 0.2f;
            if (GUI.Button(new Rect(left, top * Screen.height + row * Screen.width, size, size), "0 Souls\n" + Stats.souls.ToString()))
            {
                // Totals are zeroed by adding the negative of the current value, through the same
                // Add methods the plus buttons use.
                Stats.AddSouls(-1 * Stats.souls);
            }
            row += 0.2f;
            if (GUI.Button(new Rect(left, top * Screen.height + row * Screen.width, size, size), "0 Feathers\n" + Stats.feathers.ToString()))
            {
                Stats.AddFeathers(-1 * Stats.feathers);
            }
            row += 0.2f;
            if (GUI.Button(new Rect(left, top * Screen.height + row * Screen.width, size, size), "0 Piñatas\n" + Stats.pinatas.ToString()))
            {
                Stats.AddPinata(-1 * Stats.pinatas);
            }
            row += 0.2f;
            if (GUI.Button(new Rect(left, top * Screen.height + row * Screen.width, size, size), "Erase Pets\n" + PetStats.GetAvailablePets().Length.ToString()))
            {
                // Clears keys "pet0" to "pet7" in SPlayerPrefs, calls PetStats.Initialize, and
                // restarts the PetList if one exists.
                for (int petIndex = 0; petIndex < 8; petIndex++)
                {
                    SPlayerPrefs.SetInt("pet" + petIndex.ToString(), 0);
                }
                PetStats.Initialize();
                if (PetList.instance)
                {
                    PetList.instance.Restart();
                }
            }
            row += 0.2f;
            if (GUI.Button(new Rect(left, top * Screen.height + row * Screen.width, size, size), "0 Pet Times"))
            {
                // Sets keys "petT0" to "petT7" to 0 in the same way, without reinitialising
                // PetStats.
                for (int petIndex = 0; petIndex < 8; petIndex++)
                {
                    SPlayerPrefs.SetInt("petT" + petIndex.ToString(), 0);
                }
                if (PetList.instance)
                {
                    PetList.instance.Restart();
                }
            }
            row += 0.2f;
            // The first click only arms the button. The second click, on "Sure?!", deletes every
            // PlayerPrefs key and reloads Stats. Until then the armed state persists across frames
            // and tab switches.
            if (!this.sure)
            {
                if (GUI.Button(new Rect(left, top * Screen.height + row * Screen.width, size, size), "Clean All"))
                {
                    this.sure = true;
                }
            }
            else if (GUI.Button(new Rect(left, top * Screen.height + row * Screen.width, size, size), "Sure?!"))
            {
                this.sure = false;
                PlayerPrefs.DeleteAll();
                Stats.Load();
            }
        }
    }

    private static IEnumerator CaptureScreen()
    {
        Debug.Log("CAPTURING SCREEN...");
        // Waiting for the end of the frame lets rendering finish before ReadPixels copies the
        // screen.
        yield return new WaitForEndOfFrame();
        int width = Screen.width;
        int height = Screen.height;
        // The RGB24 texture without mipmaps matches the full screen size; Apply uploads the pixels
        // before the texture is shared.
        Texture2D capture = new Texture2D(width, height, TextureFormat.RGB24, false);
        capture.ReadPixels(new Rect(0f, 0f, width, height), 0, 0);
        capture.Apply();
        AndroidSocialGate.StartShareIntent("He encontrado un bug!", "Te mando un bug con cariño :)", capture, string.Empty);
    }

    private void TweakMenu()
    {
        if (DebugMenu.mode == DebugMenu.Mode.Cheats)
        {
            float top = 0.1f;
            float row = 0f;
            float size = Screen.width / sections;
            float left = 2 * Screen.width / sections;
            GUI.Label(new Rect(left, Screen.height * top, Screen.width / sections, Screen.height * 0.025f), "TWEAK");
            top += 0.025f;
            // Shows whether the "Entities" pool has loaded, and preloads it on click.
            if (GUI.Button(new Rect(left, top * Screen.height + row * Screen.width, size, size), "Pool\n" + PoolMaster.GetPool("Entities").hasLoaded))
            {
                PoolMaster.Preload("Entities");
            }
            row += 0.2f;
            if (GUI.Button(new Rect(left, top * Screen.height + row * Screen.width, size, size), "Missions C"))
            {
                // Completes missions 0 to 48, sets "totalmetros" to 399900, and refreshes the
                // challenges view.
                for (int missionIndex = 0; missionIndex < 49; missionIndex++)
                {
                    MissionManagement.missions[missionIndex].Complete();
                }
                SPlayerPrefs.SetInt("totalmetros", 399900);
                StoreGeneral.instance.challenges.Refresh();
            }
            row += 0.2f;
            if (GUI.Button(new Rect(left, top * Screen.height + row * Screen.width, size, size), "Magnetism"))
            {
                // These buttons give power-ups directly through Control's pick methods.
                Control.instance.PickMagnet();
            }
            row += 0.2f;
            if (GUI.Button(new Rect(left, top * Screen.height + row * Screen.width, size, size), "Wings"))
            {
                Control.instance.PickWings();
            }
            row += 0.2f;
            if (GUI.Button(new Rect(left, top * Screen.height + row * Screen.width, size, size), "Thunder"))
            {
                Control.instance.PickThunder();
            }
            row += 0.2f;
            if (GUI.Button(new Rect(left, top * Screen.height + row * Screen.width, size, size), "Clear"))
            {
                // Completes only the missions of the current session.
                foreach (Mission sessionMission in MissionManagement.sessionMissions)
                {
                    sessionMission.Complete();
                }
            }
        }
    }

    private void UberMenu()
    {
        if (DebugMenu.mode == DebugMenu.Mode.Cheats)
        {
            float top = 0.1f;
            float row = 0f;
            float size = Screen.width / sections;
            float left = 3 * Screen.width / sections;
            GUI.Label(new Rect(left, Screen.height * top, Screen.width / sections, Screen.height * 0.025f), "UBERCHEATS");
            top += 0.025f;
            // The top half shows the time scale and resets it to 1. The lower halves double or
            // halve it, so two "+" clicks from 1 give 4.
            if (GUI.Button(new Rect(left, top * Screen.height + row * Screen.width, size, size / 2f), "DeLorean:\n" + Time.timeScale.ToString("0.0")))
            {
                Time.timeScale = 1f;
            }
            if (GUI.Button(new Rect(left, top * Screen.height + row * Screen.width + size / 2f, size / 2f, size / 2f), "+"))
            {
                Time.timeScale *= 2f;
            }
            if (GUI.Button(new Rect(left + size / 2f, top * Screen.height + row * Screen.width + size / 2f, size / 2f, size / 2f), "-"))
            {
                Time.timeScale /= 2f;
            }
            row += 0.2f;
            if (GUI.Button(new Rect(left, top * Screen.height + row * Screen.width, size, size), "Inmortal\n" + DebugMenu.inmortal.ToString()))
            {
                DebugMenu.inmortal = !DebugMenu.inmortal;
            }
            row += 0.2f;
            if (GUI.Button(new Rect(left, top * Screen.height + row * Screen.width, size, size), " Daily\n" + DailyRewardStats.doStreak))
            {
                // Stores "days" as today − 1 and then shows the daily panel.
                SPlayerPrefs.SetInt("days", DailyRewardStats.GetToday() - 1);
                StoreGeneral.instance.daily.Show();
            }
        }
    }
}
