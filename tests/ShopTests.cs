/*
 * Tests the store, boost, pet, product, rate-me and rune sections on the scene built by SceneTest,
 * each time seeding Stats and SPlayerPrefs first and then showing a section. After showing, most
 * tests advance an engine frame and look up children by path under the section's transform. They
 * then assert on three things: whether an object is active, whether its Image is enabled, and the
 * text that Scene.Read returns.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class ShopTests : SceneTest
{
	/// <summary>
	/// Shows the store and runs one engine frame before the lookup, so the returned child is read
	/// as it stands after that frame.
	/// </summary>
	private Transform Open(string _path)
	{
		store.store.Show();
		Engine.Frames(1);
		return store.store.transform.Find(_path);
	}

	private Transform OpenBoosts()
	{
		Scene.powerups.Show();
		Engine.Frames(1);
		return Scene.powerups.transform;
	}

	/// <summary>
	/// Reads the child's own activeSelf flag and ignores its parents. A path that is not found
	/// throws instead of returning false.
	/// </summary>
	private static bool On(Transform _parent, string _path)
	{
		return _parent.Find(_path).gameObject.activeSelf;
	}

	private static bool Lit(Transform _parent, string _path)
	{
		// Checks whether the child's Image component is enabled, which is separate from whether
		// its object is active.
		return _parent.Find(_path).GetComponent<Image>().enabled;
	}

	private static void Use(Transform _boosts, int _row)
	{
		_boosts.Find("powerups/container/powerup" + _row).GetComponent<PowerupLabel>().Use();
	}

	/// <summary>
	/// Calls Show _times times and reports visibility only after the last call, so the result
	/// depends on the count of calls in a row; with zero calls it just reads the current state.
	/// </summary>
	private static bool ShowRateMe(int _times)
	{
		for (int i = 0; i < _times; i++)
		{
			Scene.rateme.Show();
		}
		return Scene.rateme.gameObject.activeSelf;
	}

	[Fact]
	public void SkillBuyThenConfirmPaysSoulsAndLevelsUp()
	{
		// 600 souls against a cost of 500 leaves 100 once Confirm runs; Buy alone only swaps the
		// buy button away and pays nothing, and the next level shows a cost of 1000.
		Stats.AddSouls(600);
		Transform skill = Open("skills/skill0");
		Assert.Equal("500", Scene.Read(skill, "buy/text"));
		skill.GetComponent<SkillButton>().Buy();
		Assert.False(On(skill, "buy"));
		skill.GetComponent<SkillButton>().Confirm();
		Assert.Equal(100, Stats.souls);
		Assert.Equal("1000", Scene.Read(skill, "buy/text"));
		Assert.True(Lit(skill, "token0"));
	}

	[Fact]
	public void SkillCostTurnsToFeathersShortOpensRunesMaxedAndLockedHideBuy()
	{
		// At the seeded level the cost is 20 and the rune icon replaces the star. With 5 feathers,
		// Buy opens the rune shop and keeps the buy button. Adding 15 makes exactly 20, so Confirm
		// leaves 0 feathers and hides both buttons.
		SPlayerPrefs.SetInt("skill0", 7);
		Stats.AddFeathers(5);
		Transform skill = Open("skills/skill0");
		SkillButton button = skill.GetComponent<SkillButton>();
		Assert.Equal("20", Scene.Read(skill, "buy/text"));
		Assert.True(On(skill, "buy/rune"));
		Assert.False(On(skill, "buy/star"));
		button.Buy();
		Assert.True(store.buyRunes.gameObject.activeSelf);
		Assert.True(On(skill, "buy"));
		Stats.AddFeathers(15);
		button.Buy();
		button.Confirm();
		Assert.Equal(0, Stats.feathers);
		Assert.False(On(skill, "buy"));
		Assert.False(On(skill, "confirm"));
		Assert.True(Lit(skill, "token6"));
		// A locked skill shows only its unlock text and hides its description and buy button.
		Transform locked = store.store.transform.Find("skills/skill1");
		Assert.Equal("Reach level 2 to unlock", Scene.Read(locked, "description_unlock"));
		Assert.False(On(locked, "description"));
		Assert.False(On(locked, "buy"));
	}

	[Fact]
	public void BoostRowsShowUnlockHintsAndUseEquipsClearUnequips()
	{
		Transform boosts = OpenBoosts();
		Transform rows = boosts.Find("powerups/container");
		Assert.Equal(new[] { "Magnet", "Wings", "Thunder", "Revive" }, Enumerable.Range(0, 4).Select(i => Scene.Read(rows, "powerup" + i + "/name")));
		Assert.Equal("<color=#000000>Fly over the bricks</color>\nPlay <color=#FF0000>JADE</color> to unlock", Scene.Read(rows, "powerup1/description"));
		Assert.False(On(rows, "powerup1/use"));
		Use(boosts, 0);
		Assert.True(On(rows, "powerup0/check"));
		Assert.True(Lit(boosts, "icon1"));
		// Clear(0) reverses the equip from row 0, turning off both its check and the icon1 image.
		Scene.powerups.Clear(0);
		Assert.False(On(rows, "powerup0/check"));
		Assert.False(Lit(boosts, "icon1"));
	}

	[Fact]
	public void ExtraSlotsCostSoulsAndNotificationsCountFreeSlotsOrAnAffordableOne()
	{
		// Seeding character1 gives one free slot, so Notifications starts at 1. Using row 0 fills
		// it, row 1 then fails to equip and the count drops to 0.
		SPlayerPrefs.SetInt("character1", 1);
		Transform boosts = OpenBoosts();
		PowerupsSection section = Scene.powerups;
		Assert.Equal(1, section.Notifications());
		Use(boosts, 0);
		Use(boosts, 1);
		Assert.False(On(boosts, "powerups/container/powerup1/check"));
		Assert.Equal(0, section.Notifications());
		// 24999 souls is one short of 25000, so Buy1 keeps its button. At exactly 25000
		// Notifications returns -1, marking an affordable slot, and Confirm1 spends it all down to
		// 0.
		Stats.AddSouls(24999);
		section.Buy1();
		Assert.True(On(boosts, "buy1_button"));
		Stats.AddSouls(1);
		Assert.Equal(-1, section.Notifications());
		section.Buy1();
		Assert.False(On(boosts, "buy1_button"));
		section.Confirm1();
		Assert.Equal(0, Stats.souls);
		Assert.False(Lit(boosts, "lock2"));
		Assert.Equal(1, section.Notifications());
		Use(boosts, 1);
		Assert.True(On(boosts, "powerups/container/powerup1/check"));
		// The second slot costs 50000, which Confirm2 also spends down to 0.
		Stats.AddSouls(50000);
		Assert.Equal(-1, section.Notifications());
		section.Buy2();
		section.Confirm2();
		Assert.Equal(0, Stats.souls);
		Assert.False(On(boosts, "confirm2_button"));
		Use(boosts, 2);
		Assert.False(On(boosts, "powerups/container/powerup2/check"));
		Assert.Equal(0, section.Notifications());
	}

	[Fact]
	public void PetRowsShowAvailableOrLockedAndCollectGivesTheReward()
	{
		// PetStats.Initialize re-reads the seeded pet0 flag before the section opens.
		SPlayerPrefs.SetInt("pet0", 1);
		PetStats.Initialize();
		Transform pets = Open("pets");
		Engine.Frames(1);
		Assert.Equal(8, pets.childCount);
		Assert.Equal("BAT", Scene.Read(pets, "pet0/name"));
		Assert.True(On(pets, "pet0/collect"));
		// A pet that is not owned shows a black avatar with neither a collect button nor a
		// countdown.
		Assert.Equal(Color.black, pets.Find("pet1/avatar").GetComponent<Image>().color);
		Assert.False(On(pets, "pet1/collect"));
		Assert.False(On(pets, "pet1/temp"));
		pets.Find("pet0").GetComponent<PetLabel>().Collect();
		Engine.Frames(1);
		Assert.Equal(100, Stats.souls);
		Assert.False(On(pets, "pet0/collect"));
		Assert.True(On(pets, "pet0/temp"));
	}

	[Fact]
	public void PetCountdownShowsTheTimeLeftWithHoursUnwrapped()
	{
		SPlayerPrefs.SetInt("pet2", 1);
		SPlayerPrefs.SetInt("pet7", 1);
		// pet2's timer started 600 seconds ago and shows 02:50:00, ten minutes under three hours.
		// pet7 shows 108 hours, not days, and each pair of values allows one second to tick
		// between seeding and reading.
		SPlayerPrefs.SetInt("petT2", PetStats.NowSeconds() - 600);
		SPlayerPrefs.SetInt("petT7", PetStats.NowSeconds() + 100 * 3600);
		PetStats.Initialize();
		Transform pets = Open("pets");
		Engine.Frames(1);
		Assert.Contains(Scene.Read(pets, "pet2/temp/text"), new[] { "02:50:00", "02:49:59" });
		Assert.Contains(Scene.Read(pets, "pet7/temp/text"), new[] { "108:00:00", "107:59:59" });
	}

	[Fact]
	public void PinataShowsItsViewAndHideClosesIt()
	{
		Stats.AddPinata(2);
		store.pinata.Show();
		Camera view = store.pinata.pinata.GetComponent<Camera>();
		Assert.True(view.gameObject.activeSelf);
		// With x at 0.104 and width 0.792, the view leaves 0.104 on each side, since 0.104 + 0.792
		// + 0.104 = 1.
		Assert.Equal(0.792, view.rect.width, 3);
		Assert.Equal(0.104, view.rect.x, 3);
		Assert.False(On(store.pinata.transform, "doubler"));
		Assert.False(On(store.pinata.transform, "confirm_button"));
		// Two pinatas count as two notifications.
		Assert.Equal(2, store.pinata.Notifications());
		store.pinata.Hide();
		Assert.False(view.gameObject.activeSelf);
	}

	[Fact]
	public void ProductsShowPricesAndAPaidPurchaseTakesEffect()
	{
		Transform products = Open("products");
		Assert.Equal("Double stars", Scene.Read(products, "DoubleStars/name"));
		Assert.Equal("1.99 €", Scene.Read(products, "DoubleStars/temp/text"));
		Assert.Equal("0 packs left", Scene.Read(products, "Supporter/left"));
		// Purchases succeed only after SetPaying(true). Supporter adds a pack and sets noAds, and
		// DoubleStars brings up the pinata doubler.
		Billing.SetPaying(true);
		products.Find("DoubleStars").GetComponent<ProductLabel>().Purchase();
		products.Find("Supporter").GetComponent<ProductLabel>().Purchase();
		Assert.True(On(products, "DoubleStars/check"));
		Assert.False(On(products, "DoubleStars/temp"));
		Assert.Equal("1 pack left", Scene.Read(products, "Supporter/left"));
		Assert.True(Stats.noAds);
		store.pinata.Show();
		Assert.True(On(store.pinata.transform, "doubler"));
		// The test expects a newly added StoreGeneral to set the purchased flag again after it is
		// cleared here.
		Purchases.products[Purchases.Products.DoubleStars].purchased = false;
		new GameObject("restart").AddComponent<StoreGeneral>();
		Assert.True(Purchases.products[Purchases.Products.DoubleStars].purchased);
	}

	[Fact]
	public void AnUnpaidPurchaseChangesNothing()
	{
		Transform products = Open("products");
		products.Find("DoubleStars").GetComponent<ProductLabel>().Purchase();
		products.Find("Supporter").GetComponent<ProductLabel>().Purchase();
		Assert.False(On(products, "DoubleStars/check"));
		Assert.True(On(products, "DoubleStars/temp"));
		Assert.Equal("Doubles the stars you collect", Scene.Read(products, "DoubleStars/description"));
		Assert.Equal("0 packs left", Scene.Read(products, "Supporter/left"));
		Assert.False(Stats.doubleStars);
		Assert.False(Stats.noAds);
	}

	[Fact]
	public void RateMeCountsOnlyOnHomeReturnsAfterLaterAndNeverAfterRate()
	{
		// openedURLs is static, so it is emptied to let the single-URL check below count only this
		// test's URL.
		Application.openedURLs.Clear();
		// Three calls before a return to home show nothing. After home.Show, three calls show the
		// prompt, Later requires three more, and after Rate it never shows again.
		Assert.False(ShowRateMe(3));
		store.home.Show();
		Assert.True(ShowRateMe(3));
		Scene.rateme.Later();
		Assert.False(ShowRateMe(2));
		Assert.True(ShowRateMe(1));
		Scene.rateme.Rate();
		Assert.StartsWith("https://play.google.com/store/apps/details?id=", Assert.Single(Application.openedURLs));
		Assert.False(ShowRateMe(6));
	}

	[Fact]
	public void ClickingTheRuneTurnsIt()
	{
		store.home.Show();
		Transform rune = store.home.transform.Find("rune");
		// Each click turns the rune 180 degrees about y, so a second click brings it back to 0.
		rune.gameObject.SendMessage("OnMouseDown");
		Assert.Equal(180f, rune.localRotation.eulerAngles.y);
		rune.gameObject.SendMessage("OnMouseDown");
		Assert.Equal(0f, rune.localRotation.eulerAngles.y);
	}

	[Fact]
	public void SectionsGoBackInTheOrderShown()
	{
		// Showing daily and then pinata records menu and then daily in previousSection. Each Back
		// hides its section and shows the last one recorded, leaving the record empty after two
		// steps.
		store.menu.Show();
		store.daily.Show();
		store.pinata.Show();
		store.pinata.Back();
		Assert.False(store.pinata.gameObject.activeSelf);
		Assert.True(store.daily.gameObject.activeSelf);
		store.daily.Back();
		Assert.False(store.daily.gameObject.activeSelf);
		Assert.True(store.menu.gameObject.activeSelf);
		Assert.Empty(store.previousSection);
	}
}
