using UnityEngine;

/// <summary>
/// The first run's lesson: break a brick. Runs while the saved "tutorial" flag is 0.
/// </summary>
public class Tutorial : MonoBehaviour
{
	public static bool running { get { return PlayerPrefs.GetInt("tutorial", 0) == 0; } }

	public int step = 1;

	public void Step3Enemy()
	{
		step = 3;
		PlayerPrefs.SetInt("tutorial", 1);
	}

	public void Step1EnemyVoid()
	{
		step = 1;
	}
}
