using UnityEngine;

/// <summary>
/// The skill shop: its SkillButton children, one for each skill in order.
/// </summary>
public class SkillList : MonoBehaviour
{
	public static SkillList instance;

	public Sprite[] icons;

	private void Start()
	{
		instance = this;
		Poblate();
	}

	/// <summary>
	/// Pays for the skill's next level and levels it up, when affordable.
	/// </summary>
	public void Buy(int _index)
	{
		Skills.VisualInfo info = Skills.GetInfo((Skills.Skill)_index);
		if (info.available && (info.feathers ? Stats.feathers : Stats.souls) >= info.cost)
		{
			if (info.feathers)
			{
				Stats.AddFeathers(-info.cost);
			}
			else
			{
				Stats.AddSouls(-info.cost);
			}
			Skills.LevelUp((Skills.Skill)_index);
		}
		Poblate();
	}

	private void Poblate()
	{
		for (int i = 0; i < transform.childCount; i++)
		{
			transform.GetChild(i).GetComponent<SkillButton>().Poblate(i);
		}
	}
}
