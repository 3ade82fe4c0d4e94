/*
 * Builds eight PetLabel rows as children of this container, creating any missing "pet0".."pet7"
 * child from the pet prefab and then repopulating every row. The first instance registers itself
 * as the static instance and resizes the container from the prefab's bottom offset.
 */
using UnityEngine;

public class PetList : MonoBehaviour
{
	public GameObject pet;

	public Sprite[] icons;

	public static PetList instance;

	private float margin = 10f;

	private void Start()
	{
		Initialize();
	}

	private void Initialize()
	{
		if (instance == null)
		{
			instance = this;

			// The height is the prefab's bottom offset times eight rows, minus eight margins less
			// one.
			float height = pet.GetComponent<RectTransform>().offsetMin.y * 8f - (margin * 8f - 1f);

			this.GetComponent<RectTransform>().offsetMin = new Vector2(0, height);
		}

		Restart();
	}

	public void Restart()
	{
		// When Restart runs before Initialize, it goes through Initialize, which calls Restart
		// again with instance set; the return stops the rows from being built twice.
		if (instance == null)
		{
			Initialize();

			return;
		}

		for (int i = 0; i < 8; i++)
		{
			if (transform.Find("pet" + i) == null)
			{
				GameObject _ni = Instantiate(pet);
				_ni.name = "pet" + i;

				RectTransform _t = _ni.GetComponent<RectTransform>();
				_t.SetParent(transform);
				_t.localScale = Vector3.one;

				// Each row is anchored at its own eighth from the top, so row 2 sits at 1 - 2/8 =
				// 0.75. It is given a 138-unit height and moved down by 69.
				_t.anchorMax = new Vector2(0.96839f, 1f - i / 8f);
				_t.anchorMin = new Vector2(0.031f, 1f - i / 8f);

				_t.offsetMin = new Vector2(0, 0);
				_t.offsetMax = new Vector2(0, 138f);

				_t.anchoredPosition3D = new Vector3(0, -69f, 0);
			}

			transform.Find("pet" + i).GetComponent<PetLabel>().Poblate(i);
		}
	}
}
