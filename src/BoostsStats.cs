using System.Collections.Generic;

/// <summary>
/// Boosts taken into a run: each belongs to a character, and is equipped in one of up to three
/// slots.
/// </summary>
public static class BoostsStats
{
	public enum Boost
	{
		Magnet,
		Wings,
		Thunder,
		Revive
	}

	public const int slotPrice = 25000;

	public const int slotPrice2 = 50000;

	public static string GetName(Boost _boost)
	{
		return Localization.GetText(100 + (int)_boost);
	}

	public static string GetDescription(Boost _boost)
	{
		return Localization.GetText(110 + (int)_boost);
	}

	public static int GetCharacter(Boost _boost)
	{
		return (int)_boost;
	}

	/// <summary>
	/// The first character is always there; the others once unlocked.
	/// </summary>
	public static bool GetUnlocked(Boost _boost)
	{
		int character = GetCharacter(_boost);
		return character == 0 || SPlayerPrefs.GetInt("character" + character, 0) == 1;
	}

	public static bool slotExtra
	{
		get { return SPlayerPrefs.GetInt("slotExtra", 0) == 1; }
		set { SPlayerPrefs.SetInt("slotExtra", value ? 1 : 0); }
	}

	public static bool slotExtra2
	{
		get { return SPlayerPrefs.GetInt("slotExtra2", 0) == 1; }
		set { SPlayerPrefs.SetInt("slotExtra2", value ? 1 : 0); }
	}

	/// <summary>
	/// The equipped boosts in slot order, read from the saved slots.
	/// </summary>
	public static List<Boost> m_equip
	{
		get
		{
			List<Boost> equipped = new List<Boost>();
			for (int i = 0; i < 3; i++)
			{
				int saved = SPlayerPrefs.GetInt("equip" + i, -1);
				if (saved >= 0)
				{
					equipped.Add((Boost)saved);
				}
			}
			return equipped;
		}
	}

	public static List<Boost> equip { get { return m_equip; } }

	public static void Equip(Boost _boost)
	{
		List<Boost> equipped = m_equip;
		int slots = 1 + (slotExtra ? 1 : 0) + (slotExtra2 ? 1 : 0);
		if (GetUnlocked(_boost) && !equipped.Contains(_boost) && equipped.Count < slots)
		{
			equipped.Add(_boost);
			SaveEquip(equipped);
		}
	}

	public static void UnEquip(int _slot)
	{
		List<Boost> equipped = m_equip;
		if (_slot < equipped.Count)
		{
			equipped.RemoveAt(_slot);
			SaveEquip(equipped);
		}
	}

	public static void BuyExtraSlot()
	{
		if (!slotExtra && Stats.souls >= slotPrice)
		{
			Stats.AddSouls(-slotPrice);
			slotExtra = true;
		}
	}

	public static void BuyExtraSlot2()
	{
		if (!slotExtra2 && Stats.souls >= slotPrice2)
		{
			Stats.AddSouls(-slotPrice2);
			slotExtra2 = true;
		}
	}

	private static void SaveEquip(List<Boost> _equipped)
	{
		for (int i = 0; i < 3; i++)
		{
			SPlayerPrefs.SetInt("equip" + i, i < _equipped.Count ? (int)_equipped[i] : -1);
		}
	}
}
