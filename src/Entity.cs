using System;
using UnityEngine;

/// <summary>
/// Anything that falls through the play field: bricks, chains, boxes, drops and pick-ups.
/// </summary>
public class Entity : MonoBehaviour
{
	/// <summary>
	/// World units fallen per second at speedProp 1.
	/// </summary>
	public const float speed = 5f;

	/// <summary>
	/// Below this height the entity has left the screen.
	/// </summary>
	public const float bottom = -6f;

	public Action<Entity> onLost;

	public virtual void OnEnable()
	{
	}

	public virtual Vector3 MoveUpdate()
	{
		return base.transform.position + Vector3.up * -1f * Entity.speed * Control.speedProp * Control.globalMult * Time.fixedDeltaTime;
	}

	public virtual void GameUpdate()
	{
	}

	public virtual void OnLost()
	{
	}

	public void Carry(Vector3 _position)
	{
		base.transform.position = _position;
	}

	public void FixedUpdate()
	{
		base.transform.position = this.MoveUpdate();
		this.GameUpdate();
		if (base.transform.position.y < Entity.bottom)
		{
			this.OnLost();
			if (this.onLost != null)
			{
				this.onLost(this);
			}
			PoolMaster.Despawn(base.gameObject);
		}
	}
}
