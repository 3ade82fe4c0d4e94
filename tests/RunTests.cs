/*
 * Tests the end of a run: death opens the revive menu, and from there come paid and free revives,
 * video and interstitial ads, the runes popup, the results screen and the ways out of it. The ad
 * stubs are steered through fields such as Advertisement.nextResult, Chartboost.skipNext and
 * Vungle.watched. The game's printed output is captured to see which network or interstitial ran.
 * Deaths reuse one chain per test, so a run can die several times.
 */
using System;
using System.IO;
using ChartboostSDK;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.UI;
using Xunit;

public class RunTests : SceneTest
{
	/// <summary>
	/// Set by the first Die in a test and touched again on every later death.
	/// </summary>
	private GameObject chain;

	private SavemeMenu saveme
	{
		get { return store.saveme; }
	}

	private Results results
	{
		get { return Results.instance; }
	}

	// The player runs into a fireball chain, and the engine runs a frame.
	private void Die()
	{
		// The chain is spawned only on the first death and reused after that.
		chain = chain ?? PoolMaster.SpawnReference("Entities", "chain", Vector3.zero, Quaternion.identity);
		Scene.Touch(chain.transform.Find("1"), "PlayerBrick");
		Engine.Frames(1);
	}

	private void Dash()
	{
		GameObject brick = PoolMaster.SpawnReference("Entities", "brick", Vector3.zero, Quaternion.identity);
		// The dash flag is set only around the touch, so the brick breaks for 100 points and later
		// touches are ordinary.
		control.onSuperDash = true;
		Scene.Touch(brick.GetComponent<Brick>(), "PlayerBrick");
		control.onSuperDash = false;
	}

	private static bool On(Component _c, string _path = "")
	{
		// An empty path means the component's own object.
		return (_path == "" ? _c.transform : _c.transform.Find(_path)).gameObject.activeSelf;
	}

	private string Price()
	{
		return Scene.Read(saveme, "saveme2/price");
	}

	// What the game prints while the button is handled.
	private static string Log(Action _press)
	{
		// Debug.Log writes to the console, so swapping Console.Out captures everything printed
		// while the action runs. The old writer is put back afterwards.
		TextWriter screen = Console.Out;
		StringWriter log = new StringWriter();
		Console.SetOut(log);
		_press();
		Console.SetOut(screen);
		return log.ToString();
	}

	[Fact]
	public void DeathOpensTheReviveMenuAndOverEndsTheRun()
	{
		Die();
		Assert.True(On(saveme));
		Assert.True(On(saveme, "saveme_free"));
		Assert.False(On(store.hud));
		// The first paid revive costs 1.
		Assert.Equal("1", Scene.Read(saveme, "saveme1/price"));
		saveme.Over();
		Assert.False(StoreGeneral.inGame);
		Assert.False(On(saveme));
		Assert.True(On(results));
	}

	[Fact]
	public void AWatchedVideoRevives()
	{
		Die();
		saveme.FreeRestart();
		Assert.Equal(1, control.restarts);
		Assert.True(control.free_restart);
		Assert.Equal(1f, Time.timeScale);
		Assert.False(Control.dead);
		Assert.False(On(saveme));
		Assert.False(On(store.jackpot));
		Assert.True(On(store.hud));
	}

	[Fact]
	public void TheResultsShowAnInterstitialAtMostEvery300Seconds()
	{
		// The first death comes 1000 seconds in, so an interstitial shows. A second one 299
		// seconds later is held back. After 2 more seconds, 301 have passed since the last one and
		// it shows again.
		Engine.Frames(1, 1000f);
		Die();
		Assert.Contains("interstitial shown", Log(saveme.Over));
		Engine.Frames(1, 299f);
		Assert.DoesNotContain("interstitial", Log(saveme.Over));
		Engine.Frames(1, 2f);
		Assert.Contains("interstitial shown", Log(saveme.Over));
	}

	[Fact]
	public void TheRunesPopupOpensTheStoreOverTheReviveMenu()
	{
		Die();
		// With no feathers, paying opens the runes popup on top of the still-visible revive menu.
		saveme.PayFeathers();
		Assert.True(On(store.buyRunes));
		Assert.True(On(saveme));
		store.buyRunes.Buy();
		Assert.True(On(store.store));
		Assert.False(On(saveme));
		Assert.False(On(store.buyRunes, "panel"));
		store.store.Back();
		Assert.True(On(store.buyRunes, "panel"));
		Assert.True(On(saveme));
		store.buyRunes.Later();
		Assert.False(On(store.buyRunes));
		Assert.True(On(saveme));
		Assert.True(On(store.hud));
	}

	[Fact]
	public void TheResultsShowTheRun()
	{
		// The dash scores 100 and the golden soul shows 5 souls. With doubleStars the saved souls
		// come to 10.
		Stats.doubleStars = true;
		Dash();
		Scene.Touch(PoolMaster.SpawnReference("Entities", "goldensoul", Vector3.zero, Quaternion.identity).transform, "Player");
		Engine.Frames(50);
		Die();
		saveme.Over();
		Assert.Equal("100", Scene.Read(results, "c/c/stats/score"));
		Assert.Equal("100", Scene.Read(results, "c/c/stats/combo"));
		Assert.Equal("5", Scene.Read(results, "c/c/stats/souls"));
		Assert.Equal(10, Stats.souls);
		Assert.True(On(results, "c/c/stats/doubler"));
		Assert.Equal(LevelSystem.instance.metros.ToString("0.0"), Scene.Read(results, "c/c/stats/distance"));
		Assert.Equal("NEW RECORD!", Scene.Read(results, "c/c/stats/score_title"));
		Assert.True(results.transform.Find("c/c/stats/new_record").GetComponent<Image>().enabled);
		Transform row = results.transform.Find("c/c/missions/gMission0");
		Assert.Equal("Break 5 bricks", Scene.Read(row, "text"));
		Assert.Equal("0/5", Scene.Read(row, "progress"));
		// The mission progress counts up on screen, so it reads 0/5 until frames pass.
		Engine.Frames(100);
		Assert.Equal("1/5", Scene.Read(row, "progress"));
		Assert.Equal("LEVEL 1", Scene.Read(results, "c/c/missions/text_level"));
		Assert.NotEqual("", Scene.Read(results, "tip"));
		results.Menu();
		Assert.False(On(results));
		Assert.True(On(store.menu));
	}

	[Fact]
	public void ThePaidPriceDoublesAndShortOfFeathersOpensTheRunes()
	{
		// With 10 feathers the prices run 1, 2, 4 and 8. Paying 1 + 2 + 4 = 7 leaves 3, too few
		// for 8, so the runes popup opens and the restarts stay at 3.
		Stats.AddFeathers(10);
		Die();
		saveme.PayFeathers();
		Assert.Equal(1, control.restarts);
		Die();
		Assert.False(On(saveme, "saveme_free"));
		Assert.Equal("2", Price());
		saveme.PayFeathers();
		Die();
		Assert.Equal("4", Price());
		saveme.PayFeathers();
		Die();
		Assert.Equal("8", Price());
		saveme.PayFeathers();
		Assert.Equal(3, Stats.feathers);
		Assert.Equal(3, control.restarts);
		Assert.True(On(store.buyRunes));
		Assert.True(On(saveme));
	}

	[Fact]
	public void AFreeReviveComesOnceAndDoesNotRaiseThePrice()
	{
		// The free revive does not raise the price, which stays at 1. A second free revive is
		// refused and the player stays dead.
		Stats.AddFeathers(10);
		Die();
		saveme.FreeRestart();
		Die();
		Assert.False(On(saveme, "saveme_free"));
		Assert.Equal("1", Price());
		saveme.FreeRestart();
		Assert.True(Control.dead);
		saveme.PayFeathers();
		Die();
		Assert.Equal("2", Price());
		Assert.Equal(2, control.restarts);
	}

	[Fact]
	public void VideosPlayOnTheFirstReadyNetworkAndGiveNothingUnlessWatched()
	{
		Die();
		// Each call prints the network it used, which moves from UnityAds to ChartBoost to Vungle
		// as the stubs are set. A skipped advert or 5 of Vungle's 15 seconds gives no revive. Only
		// a fully watched Vungle advert revives.
		Advertisement.nextResult = ShowResult.Skipped;
		Assert.Contains("SaveMeFree UnityAds", Log(saveme.FreeRestart));
		Chartboost.skipNext = true;
		Chartboost.noFill = true;
		Assert.Contains("SaveMeFree ChartBoost", Log(saveme.FreeRestart));
		Vungle.watched = 5;
		Assert.Contains("SaveMeFree Vungle", Log(saveme.FreeRestart));
		Assert.Equal(0, control.restarts);
		Assert.True(On(saveme));
		Assert.Equal(1f, Time.timeScale);
		Assert.Contains("SaveMeFree Vungle", Log(saveme.FreeRestart));
		Assert.Equal(1, control.restarts);
	}

	[Fact]
	public void AStoreVideoGivesAFeatherAndUsesOneOfTheDaysVideos()
	{
		// Setting the video date to yesterday starts a new day's count. A watched video gives a
		// feather and brings the count to 4, a skipped one changes nothing, and the next brings it
		// to 3.
		PlayerPrefs.SetInt("vdDate", DailyRewardStats.GetToday() - 1);
		store.store.Show();
		Publi.VerVideo();
		Assert.Equal(1, Stats.feathers);
		Assert.Equal(4, PlayerPrefs.GetInt("seenVideos"));
		Chartboost.skipNext = true;
		Publi.VerVideo();
		Assert.Equal(1, Stats.feathers);
		Publi.VerVideo();
		Assert.Equal(2, Stats.feathers);
		Assert.Equal(3, PlayerPrefs.GetInt("seenVideos"));
		Assert.Equal(0, control.restarts);
	}

	[Fact]
	public void NoInterstitialWithNoAds()
	{
		// Even after 5000 seconds, noAds stops the interstitial.
		Engine.Frames(1, 5000f);
		Stats.noAds = true;
		Die();
		Assert.DoesNotContain("interstitial", Log(saveme.Over));
	}

	[Fact]
	public void TheRunesPopupOverThePinataRestoresIt()
	{
		// The runes popup hides the pinata. Going to the store and back shows the pinata again,
		// and Later restores it.
		store.pinata.Show();
		store.buyRunes.Show();
		Assert.False(store.pinata.pinata.activeSelf);
		store.buyRunes.Free();
		Assert.True(On(store.store));
		Assert.False(On(store.pinata));
		store.store.Back();
		Assert.True(On(store.pinata));
		store.buyRunes.Later();
		Assert.False(On(store.buyRunes));
		Assert.True(store.pinata.pinata.activeSelf);
		// After the pinata is hidden, opening the runes popup over the store and going back must
		// not bring the pinata back.
		store.buyRunes.Show();
		store.buyRunes.Back();
		store.pinata.Hide();
		store.store.Show();
		store.buyRunes.Show();
		store.buyRunes.Back();
		Assert.False(store.pinata.pinata.activeSelf);
	}

	[Fact]
	public void CompletedMissionsAreReplacedAndALevelUpGivesAReward()
	{
		// Completing seven missions fills the level. The results show replacement missions sliding
		// in from x = -621, which reach 0 once another 150 frames have passed. The level-2 reward
		// appears after 360 frames.
		for (int i = 0; i < 7; i++)
		{
			MissionManagement.missions[i].Complete();
		}
		Die();
		saveme.Over();
		Assert.Equal("SCORE", Scene.Read(results, "c/c/stats/score_title"));
		Transform row = results.transform.Find("c/c/missions/gMissionNew0");
		Assert.Equal("Break 40 bricks", Scene.Read(row, "text"));
		Assert.Equal(-621f, row.localPosition.x);
		Assert.False(On(results, "new_button"));
		Engine.Frames(360);
		Assert.True(On(store.getReward));
		Assert.True(On(results, "new_button"));
		Assert.Equal("LEVEL 2", Scene.Read(results, "c/c/missions/text_level"));
		Engine.Frames(150);
		Assert.Equal(0f, row.localPosition.x);
	}

	[Fact]
	public void TheResultsDragBetweenPanelsShareAndGoOn()
	{
		Dash();
		Die();
		saveme.Over();
		ScrollRect c = results.transform.Find("c").GetComponent<ScrollRect>();
		// The same halfway release settles at 1 the first time and at 0 the second. Where it
		// settles depends on the panel the drag began on.
		results.StartDrag();
		c.normalizedPosition = new Vector2(0.5f, 0f);
		results.StopDrag();
		Engine.Frames(100);
		Assert.True(c.normalizedPosition.x > 0.99f);
		Assert.True(On(results, "share_button"));
		results.StartDrag();
		c.normalizedPosition = new Vector2(0.5f, 0f);
		results.StopDrag();
		Engine.Frames(100);
		Assert.True(c.normalizedPosition.x < 0.01f);
		// Share jumps to position 1 and hides the play button, and UnShare returns to 0.
		results.Share();
		Assert.False(On(results, "c/c/stats/play_button"));
		Assert.Equal(1f, c.normalizedPosition.x);
		results.UnShare();
		Assert.True(On(results, "c/c/stats/play_button"));
		Assert.Equal(0f, c.normalizedPosition.x, 2);
		results.GoStats();
		Engine.Frames(100);
		Assert.True(c.normalizedPosition.x > 0.99f);
		results.GoChallenges();
		Engine.Frames(100);
		Assert.True(c.normalizedPosition.x < 0.01f);
		// GoUpdates leaves the results for the home screen.
		results.GoUpdates();
		Assert.False(On(results));
		Assert.True(On(store.home));
	}
}
