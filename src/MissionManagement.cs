using System.Linq;

public static class MissionManagement
{
	/// <summary>
	/// Missions completed to go up one level; seven levels.
	/// </summary>
	private const int perLevel = 7;

	public const int topLevel = 7;

	public static Mission[] missions = Enumerable.Range(0, perLevel * topLevel).Select(i => new Mission(i, Session.Events.KillBrick, 5 * (i + 1))).ToArray();

	/// <summary>
	/// This run's missions.
	/// </summary>
	public static Mission[] sessionMissions = new Mission[0];

	public static void MEvent(Session.Events _event, int _count)
	{
		foreach (Mission mission in sessionMissions.Where(m => m.type == _event))
		{
			mission.Add(_count);
		}
	}

	public static Mission[] GetComplete()
	{
		return missions.Where(m => m.completed).ToArray();
	}

	/// <summary>
	/// The first three missions not completed.
	/// </summary>
	public static Mission[] GetCurrent()
	{
		return missions.Where(m => !m.completed).Take(3).ToArray();
	}

	public static void StartGame()
	{
		sessionMissions = GetCurrent();
		foreach (Mission mission in sessionMissions)
		{
			mission.NoteProgress();
		}
	}

	public static int GetLevel(int _completed)
	{
		return System.Math.Min(_completed / perLevel + 1, topLevel);
	}

	public static int GetLevel()
	{
		return GetLevel(GetComplete().Length);
	}

	/// <summary>
	/// How far into its level that count of completed missions is, from 0 to 1; full at the top.
	/// </summary>
	public static float GetLevelProgress(int _completed)
	{
		return GetLevel(_completed) == topLevel ? 1f : (_completed % perLevel) / (float)perLevel;
	}
}
