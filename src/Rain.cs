public static class Rain
{
	/// <summary>
	/// The drops' fall speed, in world units per second.
	/// </summary>
	public static float speed = 3f;
}
