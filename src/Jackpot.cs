/// <summary>
/// Shown when a revive is granted; it brings the player back and hides.
/// </summary>
public class Jackpot : Section
{
	public override void Show()
	{
		base.Show();
		Control.instance.Revive();
		this.Hide();
	}
}
