using UnityEngine;

/// <summary>
/// A volume factor for each clip, tuned from the debug menu's Audio tab.
/// </summary>
public static class VolumeFilter
{
	public static float[] volumes = { 1f, 1f, 1f, 1f, 1f };

	/// <summary>
	/// One column for each clip: its name and factor, with - and + below.
	/// </summary>
	public static void DoMenu()
	{
		float top = 0.1f;
		float size = Screen.width / DebugMenu.sections;
		for (int i = 0; i < volumes.Length; i++)
		{
			float left = i * Screen.width / DebugMenu.sections;
			GUI.Label(new Rect(left, Screen.height * top, size, Screen.height * 0.025f), ((Audio.Clips)i).ToString() + "\n" + volumes[i].ToString("0.0"));
			if (GUI.Button(new Rect(left, Screen.height * (top + 0.025f), size / 2f, size / 2f), "-"))
			{
				volumes[i] -= 0.1f;
			}
			if (GUI.Button(new Rect(left + size / 2f, Screen.height * (top + 0.025f), size / 2f, size / 2f), "+"))
			{
				volumes[i] += 0.1f;
			}
		}
	}
}
