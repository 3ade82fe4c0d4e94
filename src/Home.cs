using UnityEngine;

public class Home : Section
{
	/// <summary>
	/// One text colour per character.
	/// </summary>
	public Color[] textColorsClear;

	public static string RGBToHex(Color _color)
	{
		return ((int)(_color.r * 255f)).ToString("X2") + ((int)(_color.g * 255f)).ToString("X2") + ((int)(_color.b * 255f)).ToString("X2");
	}

	/// <summary>
	/// Turns the two-faced rune to its other face.
	/// </summary>
	public void OnMouseDownCollider()
	{
		transform.Find("rune").Rotate(new Vector3(0f, 180f, 0f));
	}
}
