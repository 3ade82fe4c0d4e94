/*
 * A falling entity that drifts sideways away from the side it started on. Each move step goes down
 * at Rain.speed and sideways at deviation, both scaled by Control.globalMult. Past the far edge
 * plus a margin, or when the drop is lost, its first child particle system is set free.
 */
using System;
using UnityEngine;

public class Drop : Entity
{
	private const float margin = 0.5f;

	public float deviation;

	private void Start()
	{
		// Drops on the left get a positive deviation of 0.5–2.5 and drift right; drops on the
		// right drift left.
		this.deviation = UnityEngine.Random.Range(0.5f, 2.5f) * ((base.transform.position.x < 0f) ? 1f : -1f);
		base.onLost += this.Detach;
	}

	public override Vector3 MoveUpdate()
	{
		Vector3 next = base.transform.position + Vector3.up * -1f * Rain.speed * Time.fixedDeltaTime * Control.globalMult + Vector3.right * this.deviation * Time.fixedDeltaTime * Control.globalMult;
		// Only the edge the drop is moving toward is checked, with 0.5 of margin past
		// Control.limit.
		if ((this.deviation >= 0f && next.x > Control.limit + Drop.margin) || (this.deviation <= 0f && next.x < -1f * (Control.limit + Drop.margin)))
		{
			this.Detach(null);
			UnityEngine.Object.Destroy(base.gameObject);
		}
		return next;
	}

	private void Detach(Entity _ent = null)
	{
		// The particles stop looping and are unparented, so they are not destroyed along with the
		// drop.
		base.transform.GetChild(0).GetComponent<ParticleSystem>().loop = false;
		base.transform.GetChild(0).parent = null;
	}
}
