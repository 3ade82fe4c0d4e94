using UnityEngine;

/// <summary>
/// A soul that falls through the play field; picked up, it adds its value to the run's souls.
/// </summary>
public class Soul : Entity
{
	public int value;

	public void OnTriggerEnter2D(Collider2D _info)
	{
		if (_info.gameObject.tag == "Player" || _info.gameObject.tag == "Pet" || _info.gameObject.tag == "Picker")
		{
			Control.instance.total += this.value;
			PoolMaster.Despawn(base.gameObject);
		}
	}
}
