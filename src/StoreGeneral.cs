using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Holds the menu sections and the order in which they were shown, so Back can return.
/// </summary>
public class StoreGeneral : MonoBehaviour
{
	public static StoreGeneral instance;

	public static bool inGame;

	public Tutorial tutorial;

	public Challenges challenges;

	public Section daily;

	public Section store;

	public Section menu;

	public Section getReward;

	public Section hud;

	public Jackpot jackpot;

	public Home home;

	public General general;

	public PinataSection pinata;

	public SavemeMenu saveme;

	public RunesPopup buyRunes;

	public List<Section> previousSection = new List<Section>();

	private Section current;

	private bool goingBack;

	private void Awake()
	{
		StoreGeneral.instance = this;
		Stats.Load();
		PetStats.Initialize();
		Purchases.products[Purchases.Products.DoubleStars].purchased = Stats.doubleStars;
	}

	/// <summary>
	/// The section that was current goes on previousSection, except while going back.
	/// </summary>
	public void Shown(Section _section)
	{
		if (!this.goingBack && this.current != null && this.current != _section)
		{
			this.previousSection.Add(this.current);
		}
		this.current = _section;
	}

	public void Back()
	{
		this.current.Hide();
		Section last = this.previousSection[this.previousSection.Count - 1];
		this.previousSection.RemoveAt(this.previousSection.Count - 1);
		this.goingBack = true;
		last.Show();
		this.goingBack = false;
	}
}
