using UnityEngine;

/// <summary>
/// The player's run: points, danger, power-ups, death and revive.
/// </summary>
public class Control : MonoBehaviour
{
	public static Control instance;

	/// <summary>
	/// Half the play field's width.
	/// </summary>
	public static float limit = 2f;

	public static float speedProp = 1f;

	public static float speedMult = 1f;

	public static float globalMult = 1f;

	public static bool dead;

	public GameObject player;

	public bool danger;

	public bool onSuperDash;

	public bool onJump;

	public bool wings;

	public bool free_restart;

	public int restarts;

	public int points;

	public int bonusPoints;

	public int total;

	private void Awake()
	{
		Control.instance = this;
	}

	private void Start()
	{
		Control.dead = false;
		StoreGeneral.inGame = true;
		MissionManagement.StartGame();
	}

	public void HitBrick()
	{
		if (this.danger)
		{
			this.Die();
		}
		else
		{
			this.danger = true;
		}
	}

	public void HitMegaBrick()
	{
		this.Die();
	}

	private void Die()
	{
		if (DebugMenu.inmortal || Control.dead)
		{
			return;
		}
		Control.dead = true;
		StoreGeneral.instance.saveme.Show();
	}

	public void BrickBonus(int _points)
	{
		this.points += _points;
		this.bonusPoints += _points;
	}

	public void GenericBonus(int _points, Vector3 _position)
	{
		this.points += _points;
	}

	public void PickWings()
	{
		this.wings = true;
	}

	/// <summary>
	/// Turns on the player's picker, which picks up what it touches.
	/// </summary>
	public void PickMagnet()
	{
		this.player.transform.Find("picker").gameObject.SetActive(true);
	}

	public void PickThunder()
	{
		foreach (Brick brick in Object.FindObjectsOfType<Brick>())
		{
			brick.ThunderStruck();
		}
		foreach (BrickRotate chain in Object.FindObjectsOfType<BrickRotate>())
		{
			chain.ThunderStruck();
		}
	}

	public void PickFreeRevive()
	{
		this.free_restart = true;
	}

	public void Revive()
	{
		this.restarts++;
		Control.dead = false;
		this.danger = false;
		StoreGeneral.instance.hud.Show();
	}

	/// <summary>
	/// The player gave up the revive: the run ends on the results screen, and its souls are kept,
	/// doubled with Double stars.
	/// </summary>
	public void Decline()
	{
		StoreGeneral.inGame = false;
		Stats.AddSouls(Stats.doubleStars ? this.total * 2 : this.total);
		if (this.points > Stats.best)
		{
			Results.record = true;
			Stats.best = this.points;
			Stats.Save();
		}
		Results.instance.GetValues();
		Results.instance.Show();
	}
}
