/*
 * Section for power-up slots. It shows up to three equipped boost icons with clear buttons, sells
 * a second and a third slot, and repopulates the power-up list after each change. Buying takes two
 * steps: Buy only hides the buy button when souls cover the price, and Confirm makes the purchase
 * and refreshes. Awake sets the static instance that PowerupLabel uses.
 */
using UnityEngine;
using UnityEngine.UI;

public class PowerupsSection : Section
{
	public static PowerupsSection instance;

	public Sprite[] icons;

	public Sprite[] avatars;

	private GameObject buy1;

	private GameObject buy2;

	private GameObject confirm1;

	private GameObject confirm2;

	private void Awake()
	{
		buy1 = transform.Find("buy1_button").gameObject;
		buy2 = transform.Find("buy2_button").gameObject;

		confirm1 = transform.Find("confirm1_button").gameObject;
		confirm2 = transform.Find("confirm2_button").gameObject;

		instance = this;
	}

	private void Start()
	{
		Refresh();
	}

	public override int Notifications()
	{
		// Slots owned are one base slot plus one for each bought extra, capped below by the number
		// of unlocked boosts.
		int _unlocks = 1 + (BoostsStats.slotExtra ? 1 : 0) + (BoostsStats.slotExtra2 ? 1 : 0);

		int _unlocked = 0;
		
		for (int i = 0; i < 4; i++)
		{
			if (BoostsStats.GetUnlocked((BoostsStats.Boost)i))
			{
				_unlocked++;
			}
		}

		_unlocks = Mathf.Clamp(_unlocks, 0, _unlocked);

		// A lock is false only when that slot is unbought and the player can afford it.
		bool _lock1 = BoostsStats.slotExtra == false && Stats.souls >= BoostsStats.slotPrice ? false : true;
		bool _lock2 = BoostsStats.slotExtra2 == false && Stats.souls >= BoostsStats.slotPrice2 ? false : true;

		// Returns -1 when either extra slot can be bought now. Otherwise it returns the fillable
		// slots left, e.g. two slots and three unlocked boosts with one equipped gives 2 - 1 = 1.
		if (_lock1 == false || _lock2 == false)
		{
			return -1;
		}
		else
		{
			return _unlocks - BoostsStats.m_equip.Count;
		}
	}

	public void Clear(int _index)
	{
		Audio.instance.Play(Audio.Clips.Button);

		BoostsStats.UnEquip(_index);

		Refresh();
	}

	public void Buy1()
	{
		Audio.instance.Play(Audio.Clips.Button);

		if (Stats.souls >= BoostsStats.slotPrice)
		{
			buy1.SetActive(false);
		}
	}

	public void Buy2()
	{
		Audio.instance.Play(Audio.Clips.Button);

		if (Stats.souls >= BoostsStats.slotPrice2)
		{
			buy2.SetActive(false);
		}
	}

	public void Confirm1()
	{
		Audio.instance.Play(Audio.Clips.ButtonBuy);

		BoostsStats.BuyExtraSlot();

		Refresh();
	}

	public void Confirm2()
	{
		Audio.instance.Play(Audio.Clips.ButtonBuy);

		BoostsStats.BuyExtraSlot2();

		Refresh();
	}

	public override void Show()
	{
		StoreGeneral.instance.general.Show(true);

		if (PowerupList.instance != null)
		{
			PowerupList.instance.Restart();
		}

		base.Show();
	}

	public void Refresh()
	{
		buy1.SetActive(!BoostsStats.slotExtra);
		confirm1.SetActive(!BoostsStats.slotExtra);
		transform.Find("lock2").GetComponent<Image>().enabled = !BoostsStats.slotExtra;

		buy2.SetActive(!BoostsStats.slotExtra2);
		confirm2.SetActive(!BoostsStats.slotExtra2);
		transform.Find("lock3").GetComponent<Image>().enabled = !BoostsStats.slotExtra2;

		// Maps each display slot to an equip index. With only the third slot bought, display slot
		// 2 points at index 3 and display slot 3 shows the second equipped boost. With neither
		// bought, they point at indices 3 and 2.
		for (int i = 0; i < 3; i++)
		{
			int _index = i;

			if (i == 1 && !BoostsStats.slotExtra)
			{
				_index = 3;
			}

			if (i == 2 && !BoostsStats.slotExtra && BoostsStats.slotExtra2)
			{
				_index = 1;
			}

			// A slot's clear button and icon show only when the equip list reaches that index.
			transform.Find("clear" + (i + 1).ToString()).GetComponent<Image>().enabled = BoostsStats.equip.Count > _index;

			transform.Find("icon" + (i + 1).ToString()).GetComponent<Image>().enabled = BoostsStats.equip.Count > _index;

			if (BoostsStats.equip.Count > _index)
			{
				transform.Find("icon" + (i + 1).ToString()).GetComponent<Image>().sprite = icons[(int)BoostsStats.equip[_index]];
			}
		}

		// Repopulates the rows so their use buttons and checks match the new equip state.
		transform.Find("powerups/container").GetComponent<PowerupList>().Restart();
	}
}
