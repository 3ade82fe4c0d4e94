/*
 * Reports revive events by writing them to Unity's debug log.
 */
using UnityEngine;

public static class Analytics
{
	public static void SaveMeFree(string _network)
	{
		Debug.Log("Analytics: SaveMeFree " + _network);
	}

	public static void SaveMe()
	{
		Debug.Log("Analytics: SaveMe");
	}
}
