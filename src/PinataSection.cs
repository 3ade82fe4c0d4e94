/*
 * Section that, when shown, turns on the pinata camera object and narrows its viewport, and shows
 * the doubler only while Stats.doubleStars is set. Its notification count is Stats.pinatas.
 */
using UnityEngine;

public class PinataSection : Section
{
	public GameObject pinata;

	public override void Show()
	{
		base.Show();

		pinata.SetActive(true);

		// The viewport width is 88% of the width a 9:16 frame takes at the screen's aspect,
		// centred. On a 9:16 screen the width is 0.88 and x is 0.06.
		float target = 9f / 16f / Camera.main.aspect * 0.88f;
		float origin = (1f - target) / 2f;

		Rect _rect = pinata.GetComponent<Camera>().rect;
		_rect.width = target;
		_rect.x = origin;

		pinata.GetComponent<Camera>().rect = _rect;

		transform.Find("doubler").gameObject.SetActive(Stats.doubleStars);
		transform.Find("confirm_button").gameObject.SetActive(false);
		transform.Find("buy_button").gameObject.SetActive(true);
	}

	public override int Notifications()
	{
		return Stats.pinatas;
	}

	public override void Hide()
	{
		base.Hide();

		pinata.SetActive(false);
	}
}
