/*
 * A breakable brick, either alone or linked into a BrickHive. Contact while Control is
 * super-dashing or winged, or a Jumper contact during a jump, breaks it, reports a KillBrick event
 * and gives a bonus. Without that power, a PlayerBrick contact, or a Player contact on a hived
 * brick, calls HitBrick and may show the broken sprite. A hived brick breaks its whole group
 * through hive.Hit instead of dying on its own.
 */
using UnityEngine;

public class Brick : Entity
{
	public GameObject destroy;

	public GameObject miniDestroy;

	public BrickHive hive;

	public Sprite normal;

	public Sprite broken;

	/// <summary>
	/// Pooled bricks are reused, so each activation restores the unbroken sprite left over from an
	/// earlier broken state.
	/// </summary>
	public void OnEnable()
	{
		base.GetComponent<SpriteRenderer>().sprite = this.normal;
	}

	private void DoBroken()
	{
		base.GetComponent<SpriteRenderer>().sprite = this.broken;
		// Pan is the x position over Control.limit, so a brick at the right limit plays fully on
		// the right.
		Audio.instance.Play(Audio.Clips.BreakWall, 1f, base.transform.position.x / Control.limit);
	}

	private void HiveGoodBreak()
	{
		// The hive kills every member, this one included, so this path does not call Die itself.
		this.hive.Hit(this, false);
		if (Tutorial.running)
		{
			StoreGeneral.instance.tutorial.Step3Enemy();
		}
		MissionManagement.MEvent(Session.Events.KillBrick, 1);
		// A hive break pays 200, twice the 100 of a lone brick.
		Control.instance.BrickBonus(200);
	}

	private void GoodBreak()
	{
		if (Tutorial.running && StoreGeneral.instance.tutorial.step == 1)
		{
			StoreGeneral.instance.tutorial.Step3Enemy();
		}
		MissionManagement.MEvent(Session.Events.KillBrick, 1);
		Control.instance.BrickBonus(100);
		this.Die(true);
	}

	private void BadBreak()
	{
		// Danger is read before HitBrick runs, so the broken sprite depends on the state from
		// before this hit.
		bool danger = Control.instance.danger;
		Control.instance.HitBrick();
		if (!danger)
		{
			this.DoBroken();
		}
	}

	/// <summary>
	/// Losing a hived brick dissolves its whole group through VJump; a lone brick does nothing
	/// here.
	/// </summary>
	public override void OnLost()
	{
		if (this.hive != null)
		{
			this.hive.VJump(this);
		}
	}

	public void OnTriggerEnter2D(Collider2D _info)
	{
		if (_info.gameObject.tag == "Hazard")
		{
			// Hazards break the brick whether or not it is hived.
			this.Die(true);
			return;
		}
		if (this.hive != null)
		{
			// In a hive, a plain Player contact without power counts as a bad break, while for a
			// lone brick it does nothing.
			if (_info.gameObject.tag == "PlayerBrick" || _info.gameObject.tag == "Player")
			{
				if (Control.instance.onSuperDash || Control.instance.wings)
				{
					this.HiveGoodBreak();
				}
				else
				{
					this.BadBreak();
				}
			}
			else if (_info.gameObject.tag == "Jumper" && Control.instance.onJump)
			{
				this.HiveGoodBreak();
			}
		}
		else if (_info.gameObject.tag == "PlayerBrick")
		{
			if (Control.instance.onSuperDash || Control.instance.wings)
			{
				this.GoodBreak();
			}
			else
			{
				this.BadBreak();
			}
		}
		else if (_info.gameObject.tag == "Player")
		{
			if (Control.instance.onSuperDash || Control.instance.wings)
			{
				this.GoodBreak();
			}
		}
		else if (_info.gameObject.tag == "Jumper" && Control.instance.onJump)
		{
			this.GoodBreak();
		}
	}

	public override void GameUpdate()
	{
	}

	public void ThunderStruck()
	{
		if (this.hive == null)
		{
			// A lone brick pays 100; a hived one pays 40 and first leaves its hive, so the rest of
			// the group is not broken with it.
			Control.instance.GenericBonus(100, base.transform.position);
			this.Die(true);
		}
		else
		{
			Control.instance.GenericBonus(40, base.transform.position);
			this.hive.Leave(this);
			this.Die(true);
		}
	}

	public void Die(bool _doSound = true)
	{
		if (_doSound)
		{
			Audio.instance.Play(Audio.Clips.BreakWall, 1f, base.transform.position.x / Control.limit);
		}
		// The break effect is spawned from the pool by the destroy prefab's name.
		PoolMaster.Spawn("Entities", this.destroy.name, base.transform.position);
		PoolMaster.Despawn(base.gameObject);
	}
}
