/*
 * Keeps four PowerupLabel rows under this container, one for each Boost value from 0 to 3. Restart
 * creates any missing "powerup0".."powerup3" child from the label prefab and repopulates every
 * row. Start registers the static instance and sizes the container before the first Restart.
 */
using UnityEngine;

public class PowerupList : MonoBehaviour
{
	public GameObject label;

	public static PowerupList instance;

	private float margin = 10f;

	private void Start()
	{
		instance = this;

		// The height is the prefab's bottom offset times four rows, minus four margins less one.
		float height = label.GetComponent<RectTransform>().offsetMin.y * 4f - (margin * 4f - 1f);

		this.GetComponent<RectTransform>().offsetMin = new Vector2(0, height);
		
		Restart();
	}

	public void Restart()
	{
		for (int i = 0; i < 4; i++)
		{
			if (transform.Find("powerup" + i) == null)
			{
				GameObject _ni = Instantiate(label);
				_ni.name = "powerup" + i;

				RectTransform _t = _ni.GetComponent<RectTransform>();
				_t.SetParent(transform);
				_t.localScale = Vector3.one;
				
				// Row i is anchored at 1 - i/4 from the top, so row 1 sits at 0.75.
				_t.anchorMax = new Vector2(0.967f, 1f - i / 4f);
				_t.anchorMin = new Vector2(0.029f, 1f - i / 4f);

				_t.offsetMin = new Vector2(0, 0);
				_t.offsetMax = new Vector2(0, 138f);

				_t.anchoredPosition3D = new Vector3(0, -69f, 0);
			}

			transform.Find("powerup" + i).GetComponent<PowerupLabel>().Poblate((BoostsStats.Boost)i);
		}
	}
}
