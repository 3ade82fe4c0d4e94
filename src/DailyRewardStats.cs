using System;

public static class DailyRewardStats
{
	/// <summary>
	/// The fixed date that saved days and seconds count from.
	/// </summary>
	public static readonly DateTime origin = new DateTime(2015, 1, 1);

	public static int GetDays(DateTime _date)
	{
		return (int)(_date - origin).TotalDays;
	}

	public static int GetToday()
	{
		return GetDays(DateTime.Now);
	}

	/// <summary>
	/// The last reward was yesterday, so today's keeps the streak.
	/// </summary>
	public static bool doStreak { get { return SPlayerPrefs.GetInt("days", 0) == GetToday() - 1; } }
}
