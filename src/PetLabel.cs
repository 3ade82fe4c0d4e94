/*
 * Shows one pet row in a list. Poblate stores the row's index and fills its name, icon and
 * background from PetStats and from the parent PetList's icons. Update then switches the row,
 * every frame, between a collect button and a countdown. Start caches the "collect" and "temp"
 * children, so Update depends on Start having run first.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class PetLabel : MonoBehaviour
{
	public Sprite enabled;
	public Sprite disabled;

	public static int selected = 0;

	private int index;

	private bool available;

	private GameObject collect;

	private GameObject counter;

	public void Collect()
	{
		PetStats.Collect(index);
	}

	public void Poblate(int _index)
	{
		index = _index;

		available = PetStats.PetAvailable(index);

		transform.Find("name").GetComponent<Text>().text = PetStats.GetName(index).ToUpper();
		// The sprite is taken from the parent's PetList icons at this row's index, so the row must
		// already sit under a PetList, and icons needs an entry for every index.
		transform.Find("avatar").GetComponent<Image>().sprite = transform.parent.GetComponent<PetList>().icons[index];
		// Unavailable pets show their icon tinted black as a silhouette.
		transform.Find("avatar").GetComponent<Image>().color = available ? Color.white : Color.black;
		transform.Find("avatar_back").GetComponent<Image>().sprite = available ? enabled : disabled;
	}

	private void Start()
	{
		collect = transform.Find("collect").gameObject;
		counter = transform.Find("temp").gameObject;
	}

	public void Update()
	{
		// Availability is read again here rather than taken from the flag cached in Poblate, so a
		// pet that becomes available updates without another Poblate call.
		if (PetStats.PetAvailable(index))
		{
			if (PetStats.CollectAvailable(index))
			{
				collect.SetActive(true);
				counter.SetActive(false);
			}
			else
			{
				collect.SetActive(false);

				transform.Find("temp/text").GetComponent<Text>().text = GetCounter();
				counter.SetActive(true);
			}
		}
		else
		{
			collect.SetActive(false);
			counter.SetActive(false);
		}
	}

	private string GetCounter()
	{
		string result = "???";

		// Remaining seconds are the reward time minus the time elapsed since the pet's stored
		// time. For example, a reward time of 3600 with 1000 elapsed leaves 2600, shown as
		// "00:43:20". A negative result keeps "???".
		int _now = PetStats.NowSeconds();
		int _count = _now - PetStats.GetPetTime(index);
		_count = PetStats.GetRewardTime(index) - _count;

		if (_count >= 0)
		{
			result = (_count / 60 / 60).ToString("00") + ":";
			result = result + ((_count / 60) % 60).ToString("00") + ":";
			result = result + (_count % 60).ToString("00");
		}

		return result;
	}
}
