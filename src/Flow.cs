using UnityEngine;

public static class Flow
{
	/// <summary>
	/// The x of lane 0, 1 or 2 across the play field; lane 1 is the centre.
	/// </summary>
	public static float GetPos(int _lane)
	{
		return (_lane - 1) * Control.limit * 2f / 3f;
	}
}
