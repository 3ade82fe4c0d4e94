/*
 * Popup that asks for a rating on every third Show call made while the home screen is active,
 * keeping its count in the PlayerPrefs key "numRate".
 */
using UnityEngine;

public class RateMePopup : Section
{
	public override void Show()
	{
		if (!StoreGeneral.instance.home.isActiveAndEnabled)
		{
			return;
		}

		int _num = PlayerPrefs.GetInt("numRate", 0);

		// Rate stores -1, which stops the count for good.
		if (_num >= 0)
		{
			_num++;

			PlayerPrefs.SetInt("numRate", _num);

			// On the third call the count resets to 0 and the popup appears.
			if (_num >= 3)
			{
				PlayerPrefs.SetInt("numRate", 0);

				gameObject.SetActive(true);
			}
		}
	}

	public void Later()
	{
		Hide();
	}

	public void Rate()
	{
		Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.sweetsins");

		PlayerPrefs.SetInt("numRate", -1);

		Hide();
	}
}
