/*
 * Calls Control.instance.HitMegaBrick when a PlayerBrick contact arrives without wings.
 */
using UnityEngine;

public class BrickFireball : MonoBehaviour
{
	public void OnTriggerEnter2D(Collider2D _info)
	{
		if (_info.gameObject.tag == "PlayerBrick" && !Control.instance.wings)
		{
			Control.instance.HitMegaBrick();
		}
	}

	private void Die()
	{
	}
}
