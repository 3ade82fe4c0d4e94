/*
 * Fills one power-up row from BoostsStats and equips that boost when its use button is pressed.
 * Poblate sets the name, avatar, colours and description. It shows the use button only for
 * unlocked boosts that aren't equipped, and ticks those already equipped. Locked boosts get an
 * extra line naming their character. After equipping, Use asks PowerupsSection to refresh, which
 * repopulates the rows.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public class PowerupLabel : MonoBehaviour
{
	private BoostsStats.Boost boost;

	private GameObject useButton;

	public Color[] textColors;

	private void Awake()
	{
		useButton = transform.Find("use").gameObject;
	}

	public void Use()
	{
		Audio.instance.Play(Audio.Clips.Button);

		if (BoostsStats.GetUnlocked(boost))
		{
			BoostsStats.Equip(boost);

			PowerupsSection.instance.Refresh();
		}
	}

	public void Poblate(BoostsStats.Boost _boost)
	{
		boost = _boost;



		// Looked up again in case Poblate runs before Awake has set it.
		if (useButton == null)
		{
			useButton = transform.Find("use").gameObject;
		}

		transform.Find("name").GetComponent<Text>().text = BoostsStats.GetName(_boost);

		transform.Find("avatar").GetComponent<Image>().sprite = PowerupsSection.instance.avatars[(int)_boost];

		useButton.SetActive(BoostsStats.equip.Contains(_boost) == false && BoostsStats.GetUnlocked(_boost) == true);

		// textColors indices 0 and 1 serve the name and description of unlocked boosts, and 2 and
		// 3 those of locked boosts, so the array needs at least four entries.
		transform.Find("name").GetComponent<Text>().color = textColors[BoostsStats.GetUnlocked(_boost) ? 0 : 2];

		string _description = BoostsStats.GetDescription(_boost);

		Color _color = textColors[BoostsStats.GetUnlocked(_boost) ? 1 : 3];

		_description = "<color=#" + Home.RGBToHex(_color) + ">" + _description + "</color>";

		transform.Find("check").gameObject.SetActive(BoostsStats.equip.Contains(boost));

		if (!BoostsStats.GetUnlocked(_boost))
		{
			string _characterNotification = Localization.GetText(251);

			// Character names are the localization entry at the character's index plus one, and
			// their colour comes from Home's textColorsClear at that same index.
			string _characterName = Localization.GetText(BoostsStats.GetCharacter(_boost) + 1).ToUpper();

			Color _characterColor = StoreGeneral.instance.home.textColorsClear[BoostsStats.GetCharacter(_boost)];

			_characterName = "<color=#" + Home.RGBToHex(_characterColor) + ">" + _characterName + "</color>";

			// The localized notice holds a {0} placeholder, which is replaced by the coloured
			// character name.
			_characterNotification = _characterNotification.Replace("{0}", _characterName);

			_description = _description + "\n" + _characterNotification;
		}

		transform.Find("description").GetComponent<Text>().text = _description;
	}
}
