/// <summary>
/// The missions screen: one row for each current mission.
/// </summary>
public class Challenges : Section
{
	public void Refresh()
	{
		Mission[] current = MissionManagement.GetCurrent();
		for (int i = 0; i < current.Length; i++)
		{
			transform.Find("mission" + (i + 1)).GetComponent<MissionLabel>().Poblate(current[i]);
		}
	}
}
