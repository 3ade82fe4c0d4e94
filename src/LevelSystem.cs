/*
 * Adds up the metres run while a game is on and the player is alive.
 */
using UnityEngine;

public class LevelSystem : MonoBehaviour
{
	public static LevelSystem instance;

	/// <summary>
	/// Metres run per second at speedProp 1.
	/// </summary>
	private const float metrosPerSecond = 10f;

	public float metros;

	public int greenFireEnemies;

	private void Awake()
	{
		LevelSystem.instance = this;
	}

	private void Update()
	{
		if (StoreGeneral.inGame && !Control.dead)
		{
			// At speedProp 1, one second adds 10 metres.
			metros += Time.deltaTime * metrosPerSecond * Control.speedProp;
		}
	}
}
