using System;
using System.Linq;

/// <summary>
/// The eight pets: which are available, and the souls each brings at its own pace.
/// </summary>
public static class PetStats
{
	public const int count = 8;

	private static bool[] available = new bool[count];

	public static void Initialize()
	{
		for (int i = 0; i < count; i++)
		{
			available[i] = SPlayerPrefs.GetInt("pet" + i, 0) == 1;
		}
	}

	public static bool PetAvailable(int _pet)
	{
		return available[_pet];
	}

	public static int[] GetAvailablePets()
	{
		return Enumerable.Range(0, count).Where(PetAvailable).ToArray();
	}

	public static string GetName(int _pet)
	{
		return Localization.GetText(20 + _pet);
	}

	public static int NowSeconds()
	{
		return (int)(DateTime.Now - DailyRewardStats.origin).TotalSeconds;
	}

	/// <summary>
	/// When the pet's reward was last collected.
	/// </summary>
	public static int GetPetTime(int _pet)
	{
		return SPlayerPrefs.GetInt("petT" + _pet, 0);
	}

	/// <summary>
	/// Seconds between two rewards: one hour more for each pet.
	/// </summary>
	public static int GetRewardTime(int _pet)
	{
		return 3600 * (_pet + 1);
	}

	public static bool CollectAvailable(int _pet)
	{
		return PetAvailable(_pet) && NowSeconds() - GetPetTime(_pet) >= GetRewardTime(_pet);
	}

	/// <summary>
	/// Gives the pet's souls, 100 for each hour it waits, and starts its time again.
	/// </summary>
	public static void Collect(int _pet)
	{
		if (CollectAvailable(_pet))
		{
			Stats.AddSouls(100 * (_pet + 1));
			SPlayerPrefs.SetInt("petT" + _pet, NowSeconds());
		}
	}
}
