/// <summary>
/// The frame shared by the store screens; the flag shows its back button.
/// </summary>
public class General : Section
{
	public void Show(bool _back = false)
	{
		base.Show();
		transform.Find("back_button").gameObject.SetActive(_back);
	}
}
