using UnityEngine;

/// <summary>
/// The game's saved values, kept in PlayerPrefs.
/// </summary>
public static class SPlayerPrefs
{
	public static int GetInt(string _key, int _default)
	{
		return PlayerPrefs.GetInt(_key, _default);
	}

	public static void SetInt(string _key, int _value)
	{
		PlayerPrefs.SetInt(_key, _value);
	}
}
