/// <summary>
/// The player's saved currencies, purchases and records.
/// </summary>
public static class Stats
{
	public static int souls;

	public static int feathers;

	public static int pinatas;

	public static int best;

	public static int supporterBought;

	public static bool doubleStars;

	public static bool noAds;

	public static int totalSavemes
	{
		get { return SPlayerPrefs.GetInt("totalSavemes", 0); }
		set { SPlayerPrefs.SetInt("totalSavemes", value); }
	}

	public static void Load()
	{
		souls = SPlayerPrefs.GetInt("souls", 0);
		feathers = SPlayerPrefs.GetInt("feathers", 0);
		pinatas = SPlayerPrefs.GetInt("pinatas", 0);
		best = SPlayerPrefs.GetInt("best", 0);
		supporterBought = SPlayerPrefs.GetInt("supporterBought", 0);
		doubleStars = SPlayerPrefs.GetInt("doubleStars", 0) == 1;
		noAds = SPlayerPrefs.GetInt("noAds", 0) == 1;
	}

	public static void Save()
	{
		SPlayerPrefs.SetInt("souls", souls);
		SPlayerPrefs.SetInt("feathers", feathers);
		SPlayerPrefs.SetInt("pinatas", pinatas);
		SPlayerPrefs.SetInt("best", best);
		SPlayerPrefs.SetInt("supporterBought", supporterBought);
		SPlayerPrefs.SetInt("doubleStars", doubleStars ? 1 : 0);
		SPlayerPrefs.SetInt("noAds", noAds ? 1 : 0);
	}

	public static void AddSouls(int _souls)
	{
		souls += _souls;
		Save();
	}

	public static void AddFeathers(int _feathers)
	{
		feathers += _feathers;
		Save();
	}

	public static void AddPinata(int _pinatas)
	{
		pinatas += _pinatas;
		Save();
	}
}
