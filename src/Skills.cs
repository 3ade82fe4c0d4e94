/// <summary>
/// The skills bought in the shop: levels 1 to 8, paid in souls, then in feathers.
/// </summary>
public static class Skills
{
	public enum Skill
	{
		Dash,
		Jump,
		Magnet,
		Wings
	}

	public const int maxLevel = 8;

	/// <summary>
	/// The price of going up from each level; the first four in souls, the rest in feathers.
	/// </summary>
	private static readonly int[] costs = { 500, 1000, 2500, 5000, 5, 10, 20 };

	private const int soulLevels = 4;

	public class VisualInfo
	{
		public string title;
		public string description;
		public string unlockDescription;
		public int cost;
		public bool feathers;
		public int lvl;
		public bool maxed;
		public bool available;
		public bool unlocked;
	}

	public static int GetLevel(Skill _skill)
	{
		return SPlayerPrefs.GetInt("skill" + (int)_skill, 1);
	}

	public static void LevelUp(Skill _skill)
	{
		SPlayerPrefs.SetInt("skill" + (int)_skill, GetLevel(_skill) + 1);
	}

	/// <summary>
	/// Skill i is unlocked from mission level i + 1.
	/// </summary>
	public static VisualInfo GetInfo(Skill _skill)
	{
		VisualInfo info = new VisualInfo();
		info.title = Localization.GetText(120 + (int)_skill);
		info.description = Localization.GetText(130 + (int)_skill);
		info.unlockDescription = Localization.GetText(140).Replace("{0}", ((int)_skill + 1).ToString());
		info.lvl = GetLevel(_skill);
		info.maxed = info.lvl >= maxLevel;
		info.available = !info.maxed;
		info.unlocked = MissionManagement.GetLevel() > (int)_skill;
		info.feathers = info.lvl > soulLevels;
		info.cost = info.maxed ? 0 : costs[info.lvl - 1];
		return info;
	}
}
