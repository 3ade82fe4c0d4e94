public static class Session
{
	/// <summary>
	/// What the game counts for the missions.
	/// </summary>
	public enum Events
	{
		KillBrick
	}
}
