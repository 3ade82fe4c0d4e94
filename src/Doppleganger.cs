/*
 * Mirrors the player on the other side of the screen. Every LateUpdate it copies the sprite from
 * the player's "graph" child, moves 2 × Control.limit across x from the player toward the far
 * side, turns to face away from the camera, and hides the sprite while Control.dead is set.
 */
using UnityEngine;

public class Doppleganger : MonoBehaviour
{
	public static Doppleganger instance;

	private void Awake()
	{
		Doppleganger.instance = this;
	}

	private void LateUpdate()
	{
		// Nothing is done until a Control and its player exist.
		if (Control.instance == null || Control.instance.player == null)
		{
			return;
		}
		// The sprite is assigned only when it differs from the player's current one.
		if (base.transform.Find("graph").GetComponent<SpriteRenderer>().sprite != Control.instance.player.transform.Find("graph").GetComponent<SpriteRenderer>().sprite)
		{
			base.transform.Find("graph").GetComponent<SpriteRenderer>().sprite = Control.instance.player.transform.Find("graph").GetComponent<SpriteRenderer>().sprite;
		}
		// With limit 3 and the player at x = −1 the copy sits at x = 5; at x = 1 it sits at −5.
		base.transform.position = Control.instance.player.transform.position + Vector3.right * Control.limit * 2f * ((Control.instance.player.transform.position.x < 0f) ? 1f : -1f);
		base.transform.rotation = Quaternion.LookRotation(base.transform.position - Camera.main.transform.position);
		base.transform.Find("graph").GetComponent<SpriteRenderer>().enabled = !Control.dead;
	}
}
