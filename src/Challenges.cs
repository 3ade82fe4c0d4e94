using UnityEngine;

/// <summary>
/// The missions screen: one row for each current mission, the rows without one hidden.
/// </summary>
public class Challenges : Section
{
	public void Refresh()
	{
		Mission[] current = MissionManagement.GetCurrent();
		for (int i = 0; i < 3; i++)
		{
			Transform row = transform.Find("mission" + (i + 1));
			row.gameObject.SetActive(i < current.Length);
			if (i < current.Length)
			{
				row.GetComponent<MissionLabel>().Poblate(current[i]);
			}
		}
	}
}
