/*
 * Links a group of bricks so they break or come apart together. The constructor sets each brick's
 * hive field to this group. Hit kills every member silently under a single sound. Vanish, also
 * reached through VJump, clears every brick's link and drops the list.
 */
using System.Collections.Generic;
using UnityEngine;

public class BrickHive
{
	private List<Brick> hive;

	public BrickHive(GameObject[] _bricks)
	{
		this.hive = new List<Brick>();
		foreach (GameObject brickObject in _bricks)
		{
			Brick brick = brickObject.GetComponent<Brick>();
			this.hive.Add(brick);
			brick.hive = this;
		}
	}

	public void VJump(Entity _e)
	{
		if (Tutorial.running)
		{
			StoreGeneral.instance.tutorial.Step1EnemyVoid();
		}
		this.Vanish();
	}

	/// <summary>
	/// Takes one brick out of the group; the rest stay linked.
	/// </summary>
	public void Leave(Brick _brick)
	{
		this.hive.Remove(_brick);
		_brick.hive = null;
	}

	public void Vanish()
	{
		foreach (Brick brick in this.hive)
		{
			brick.hive = null;
		}
		this.hive = null;
	}

	public void Hit(Brick _brick, bool _firstHit = false)
	{
		// One sound is played for the whole group, which is why each member dies with _doSound set
		// to false.
		Audio.instance.Play(Audio.Clips.BreakWall, 1f, 0f);
		foreach (Brick brick in this.hive)
		{
			brick.Die(false);
		}
		this.Vanish();
	}
}
