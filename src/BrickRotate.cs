/*
 * A rotating obstacle made of child balls. On enable it lays out some of its children named "1" to
 * "18" along a line with one empty slot, or in a four-armed cross, and hides the rest. It also
 * picks a spin direction, a speed and a starting angle set apart from the previous rotator's
 * angle, which is kept in static fields. GameUpdate spins the whole object and each ball. A
 * PlayerBrick contact without wings calls HitMegaBrick, and Hazards or thunder destroy it.
 */
using System;
using UnityEngine;

public class BrickRotate : Entity
{
	private const float originalRotSpeed = 100f;

	public GameObject destroy;

	private Audio.Loop audio;

	private float rotSpeed = originalRotSpeed;

	private static float lastSpeed = 1f;

	private bool sound;

	private int balls;

	/// <summary>
	/// Shared by every instance: the angle of the most recently enabled rotator, so that the next
	/// one starts at an angle well apart from it.
	/// </summary>
	private static float lastRot = 0f;

	public override void OnEnable()
	{
		base.OnEnable();
		this.sound = false;
		this.rotSpeed = BrickRotate.originalRotSpeed;
		bool reverse = UnityEngine.Random.Range(0f, 1f) < 0.5f;
		// Past 10000 metros the ball count rises from 3–5 to 4–6; the +1 is there because the
		// integer Random.Range excludes its maximum.
		int maxBalls = (!(LevelSystem.instance.metros > 10000f)) ? 5 : 6;
		int minBalls = (!(LevelSystem.instance.metros > 10000f)) ? 3 : 4;
		bool cross = LevelSystem.instance.metros > 10000f && UnityEngine.Random.value < 0.25f;
		this.balls = UnityEngine.Random.Range(minBalls, maxBalls + 1);
		// There are balls + 1 slots, and slot gap stays empty. With balls = 4, slots run 0..4, and
		// gap = 2 leaves two balls on each side.
		int gap = UnityEngine.Random.Range(0, this.balls);
		if (LevelSystem.instance.metros > 10000f && Mathf.Abs(base.transform.position.x) > 0.2f)
		{
			// Off-centre rotators keep at least two balls on each side of the gap; centred ones
			// instead keep the gap within slots 0..2.
			gap = Mathf.Clamp(gap, 2, this.balls - 2);
		}
		if (Mathf.Abs(base.transform.position.x) < 0.2f)
		{
			gap = Mathf.Clamp(gap, 0, 2);
		}
		if (cross)
		{
			this.balls = 4;
			gap = 2;
		}
		float spacing = 0.74f;
		int childIndex = 0;
		for (int i = 0; i < this.balls + 1; i++)
		{
			float distance = 0f;
			if (i != gap)
			{
				childIndex++;
				// The offset from the centre is (slot − gap) × 0.74, scaled by aspect / 0.625,
				// which is 1 at that aspect. For i = 0 and gap = 2 that gives −1.48 at aspect
				// 0.625.
				distance = (i - gap) * spacing * Camera.main.aspect / 0.625f;
				// In a cross, slots before the gap lie along x and slots after it along y. Each
				// ball has a mirror child named childIndex + balls on the opposite side, which
				// gives four arms of two balls.
				if (cross)
				{
					Transform ball = base.transform.Find(childIndex.ToString());
					ball.gameObject.SetActive(true);
					Vector3 shift = Vector3.right * distance;
					if (i > gap)
					{
						shift = Vector3.up * distance;
					}
					ball.position = base.transform.position + shift;
					ball.localScale = Vector3.one * Camera.main.aspect / 0.625f;
					ball.localRotation = Quaternion.Euler(0f, 0f, UnityEngine.Random.Range(0f, 360f));
					Transform mirror = base.transform.Find((childIndex + this.balls).ToString());
					mirror.gameObject.SetActive(true);
					mirror.position = base.transform.position - shift;
					mirror.localScale = Vector3.one * Camera.main.aspect / 0.625f;
					mirror.localRotation = Quaternion.Euler(0f, 0f, UnityEngine.Random.Range(0f, 360f));
				}
				else
				{
					Transform ball = base.transform.Find(childIndex.ToString());
					ball.gameObject.SetActive(true);
					ball.position = base.transform.position + Vector3.right * distance;
					ball.localScale = Vector3.one * Camera.main.aspect / 0.625f;
					ball.localRotation = Quaternion.Euler(0f, 0f, UnityEngine.Random.Range(0f, 360f));
				}
			}
		}
		if (cross)
		{
			// Cross mirrors use names balls + 1 to 2 × balls, so the hiding starts after them.
			// Without a cross and with balls = 5, children 6 to 18 are hidden.
			childIndex += this.balls;
		}
		childIndex++;
		int j = childIndex;
		while (j <= 18)
		{
			base.transform.Find(j.ToString()).gameObject.SetActive(false);
			j++;
		}
		if (reverse)
		{
			this.rotSpeed *= -1f;
		}
		// A random factor of 0.9–1.1 plus half of Control.speedProp's excess over 1. At speedProp
		// 1.4 the speed multiplier is 1.1–1.3.
		float speedMult = UnityEngine.Random.Range(0.9f, 1.1f) + (Control.speedProp - 1f) / 2f;
		this.rotSpeed *= speedMult;
		float minAngle = 50f;
		// Either side keeps the new angle 50 to 130 degrees from lastRot, and a coin flip chooses
		// the side.
		float leftRot = UnityEngine.Random.Range(BrickRotate.lastRot - minAngle, BrickRotate.lastRot - (180f - minAngle));
		float rightRot = UnityEngine.Random.Range(BrickRotate.lastRot + minAngle, BrickRotate.lastRot + (180f - minAngle));
		float z = (UnityEngine.Random.value >= 0.5f) ? rightRot : leftRot;
		base.transform.rotation = Quaternion.Euler(0f, 0f, z);
		BrickRotate.lastSpeed = speedMult * Control.speedProp;
		BrickRotate.lastRot = z;
	}

	public void OnTriggerEnter2D(Collider2D _info)
	{
		if (_info.gameObject.tag == "PlayerBrick" && !Control.instance.wings)
		{
			Control.instance.HitMegaBrick();
		}
		if (_info.gameObject.tag == "Hazard")
		{
			this.Die();
		}
	}

	public void ThunderStruck()
	{
		Control.instance.GenericBonus(300, base.transform.position);
		this.Die();
	}

	public override void GameUpdate()
	{
		// Rotation advances by rotSpeed degrees per second using fixedDeltaTime, so that rate
		// holds only if GameUpdate runs once per fixed step.
		float z = base.transform.rotation.eulerAngles.z;
		z += this.rotSpeed * Time.fixedDeltaTime;
		base.transform.rotation = Quaternion.Euler(0f, 0f, z);
		// The fireball sound plays once per activation, when the rotator first drops below y = 0,
		// panned by x / Control.limit.
		if (base.transform.position.y < 0f && !this.sound)
		{
			this.sound = true;
			Audio.instance.Play(Audio.Clips.Fireball, 1f, base.transform.position.x / Control.limit);
		}
		for (int i = 0; i < this.balls + 1; i++)
		{
			Transform ball = base.transform.Find((i + 1).ToString());
			// Each ball's x scale is flipped to match the sign of rotSpeed, and the sign of that
			// scale then sets which way the ball spins at 300 degrees per second.
			if (ball.localScale.x * ((this.rotSpeed >= 0f) ? 1f : -1f) < 0f)
			{
				ball.localScale = new Vector3(-ball.localScale.x, ball.localScale.y, ball.localScale.z);
			}
			ball.localRotation = Quaternion.Euler(0f, 0f, ball.localRotation.eulerAngles.z - ((!(ball.localScale.x > 0f)) ? -300f : 300f) * Time.fixedDeltaTime);
		}
	}

	public void Die()
	{
		// The break effect comes from the pool by the destroy prefab's name; the rotator itself
		// goes back to the pool.
		PoolMaster.Spawn("Entities", this.destroy.name, base.transform.position, Quaternion.identity);
		PoolMaster.Despawn(base.gameObject);
	}
}
