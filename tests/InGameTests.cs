/*
 * Tests gameplay objects spawned from the "Entities" pool: bricks and brick hives, fireball
 * chains, boxes, drops, the spawner and the doppleganger. Contacts are simulated with Scene.Touch
 * and a tag, and time passes with Engine.Frames. Results are read from control's points and flags,
 * from the first session mission's progress and from the clips recorded by Audio's AudioSource.
 * Each test starts from the scene that SceneTest sets up.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class InGameTests : SceneTest
{
	static GameObject S(string _name, float _x, float _y)
	{
		// Spawns at z = 0 with no rotation.
		return PoolMaster.SpawnReference("Entities", _name, new Vector3(_x, _y, 0f), Quaternion.identity);
	}

	static int Played(string _clip)
	{
		// Counts every play of the clip so far in this test, not only the last frame's.
		return Audio.instance.GetComponent<AudioSource>().played.Count(p => p.clip.name == _clip);
	}

	static int Kills()
	{
		// The tests read the first session mission's progress as the number of bricks broken.
		return MissionManagement.sessionMissions[0].GetProgress();
	}

	static int Balls(GameObject _chain)
	{
		// Counts only active children, so hidden balls are not included.
		return Enumerable.Range(0, _chain.transform.childCount).Count(i => _chain.transform.GetChild(i).gameObject.activeSelf);
	}

	[Fact]
	public void DashBreaksABrickAndAHazardDestroysOne()
	{
		GameObject brick = S("brick", 1f, 2f);
		// During a super dash a PlayerBrick touch breaks the brick. It gives 100 points and one
		// kill, and it moves the tutorial to step 3.
		control.onSuperDash = true;
		Scene.Touch(brick.transform, "PlayerBrick");
		Assert.False(brick.activeSelf);
		Assert.True(GameObject.Find("brick_destroy"));
		Assert.Equal(100, control.points);
		Assert.Equal(1, Kills());
		Assert.Equal(3, store.tutorial.step);
		Assert.Equal(1, Played("BreakWall"));
		brick = S("brick", 0f, 2f);
		// A Hazard removes a brick without scoring, so points stay at 100.
		Scene.Touch(brick.transform, "Hazard");
		Assert.False(brick.activeSelf);
		Assert.Equal(100, control.points);
	}

	[Fact]
	public void BreakingAHiveBrickBreaksAllAndLosingOneDissolvesIt()
	{
		GameObject[] hive = { S("brick", -1f, 3f), S("brick", 1f, 3f) };
		// The BrickHive is not kept; building it links the bricks, so breaking one breaks both.
		new BrickHive(hive);
		control.PickWings();
		Scene.Touch(hive[0].transform, "Player");
		Assert.All(hive, b => Assert.False(b.activeSelf));
		// Two bricks at 100 each give 200.
		Assert.Equal(200, control.points);
		// After one frame the brick at y = -5.95 is gone and its partner has no hive left.
		Brick low = S("brick", 0f, -5.95f).GetComponent<Brick>(), high = S("brick", 0f, 3f).GetComponent<Brick>();
		new BrickHive(new[] { low.gameObject, high.gameObject });
		Engine.Frames(1);
		Assert.False(low.gameObject.activeSelf);
		Assert.Null(high.hive);
	}

	[Fact]
	public void AChainIsSetUpSpunSoundedAndKillsOnTouch()
	{
		// With the screen 900 wide, the ball's x scale is 0.9. Abs is used because the sign of the
		// scale can vary.
		Screen.width = 900;
		GameObject chain = S("chain", 0f, 0.1f);
		Assert.InRange(Balls(chain), 3, 5);
		// Five frames are enough for the chain's z rotation to change.
		float z = chain.transform.rotation.eulerAngles.z;
		Engine.Frames(5);
		Assert.NotEqual(z, chain.transform.rotation.eulerAngles.z);
		Assert.Equal(0.9f, Mathf.Abs(chain.transform.Find("1").localScale.x), 3);
		Assert.Equal(1, Played("Fireball"));
		Scene.Touch(chain.transform, "PlayerBrick");
		Assert.True(Control.dead);
	}

	[Fact]
	public void AFireballKillsUnlessWinged()
	{
		Transform ball = S("chain", 0f, 3f).transform.Find("1");
		control.PickWings();
		Scene.Touch(ball, "PlayerBrick");
		Assert.False(Control.dead);
		control.wings = false;
		Scene.Touch(ball, "PlayerBrick");
		Assert.True(Control.dead);
		Assert.True(store.saveme.gameObject.activeSelf);
	}

	[Fact]
	public void ThunderStrikesEveryBrickAndChain()
	{
		// Thunder clears a two-brick hive, a lone brick and a chain, for 100 + 2 × 40 + 300 = 480
		// points.
		GameObject[] hive = { S("brick", -1f, 4f), S("brick", 1f, 4f) };
		new BrickHive(hive);
		GameObject[] all = hive.Append(S("brick", 0f, 3f)).Append(S("chain", 0f, 1f)).ToArray();
		control.PickThunder();
		Assert.Equal(100 + 2 * 40 + 300, control.points);
		Assert.All(all, g => Assert.False(g.activeSelf));
		// These new bricks are not in a hive, so a dash breaks only the touched one, adding 100 to
		// give 580.
		GameObject[] again = { S("brick", -1f, 4f), S("brick", 1f, 4f), S("brick", 0f, 3f) };
		control.onSuperDash = true;
		Scene.Touch(again[0].transform, "PlayerBrick");
		Assert.Equal(480 + 100, control.points);
		Assert.True(again[1].activeSelf && again[2].activeSelf);
	}

	[Fact]
	public void ATouchedBoxPutsItsContentInALane()
	{
		// Player, Pet and Picker all open a box. Its content appears at y = 4.3 in one of three
		// lanes 4/3 apart, and each opening plays Powerup, for 3 plays in all.
		foreach (string tag in new[] { "Player", "Pet", "Picker" })
		{
			Box box = S("box", 1f, 2f).GetComponent<Box>();
			Scene.Touch(box, tag);
			Assert.False(box.gameObject.activeSelf);
			Vector3 at = GameObject.Find(box.res).transform.position;
			Assert.Equal(4.3f, at.y);
			Assert.Contains(at.x, new[] { -4f / 3f, 0f, 4f / 3f });
		}
		Assert.Equal(3, Played("Powerup"));
	}

	[Fact]
	public void ADropFallsTowardTheCentreAndLeavesItsTrail()
	{
		GameObject drop = S("drop", -1.9f, 30f);
		Transform trail = drop.transform.Find("trail");
		Engine.Frames(1);
		Assert.True(drop.transform.position.x > -1.9f && drop.transform.position.y < 30f);
		// The loop stops once the drop is destroyed, or after 1000 frames, and a destroyed object
		// tests false.
		for (int i = 0; i < 1000 && drop; i++)
		{
			Engine.Frames(1);
		}
		Assert.False(drop);
		// The trail outlives the drop: it is detached and stops looping, so it fades out rather
		// than repeating.
		Assert.True(trail.gameObject);
		Assert.Null(trail.parent);
		Assert.False(trail.GetComponent<ParticleSystem>().loop);
	}

	[Fact]
	public void TheSpawnerMovesAndDropsSoulsBoxesAndBricks()
	{
		Transform spawner = GameObject.Find("Spawner").transform;
		HashSet<float> xs = new HashSet<float>();
		HashSet<Entity> seen = new HashSet<Entity>();
		// 150 samples of 50 frames each, 7500 frames in all, must show over 100 spawner x
		// positions and no entity type beyond the three named.
		for (int i = 0; i < 150; i++)
		{
			Engine.Frames(50);
			xs.Add(spawner.position.x);
			seen.UnionWith(Object.FindObjectsOfType<Entity>());
		}
		Assert.True(xs.Count > 100);
		Assert.Subset(seen.Select(e => e.name).ToHashSet(), new HashSet<string> { "demonsoul(Clone)", "box(Clone)", "brick(Clone)" });
		// Destroyed entities test false and are skipped, but no live one may be inactive.
		Assert.DoesNotContain(seen, e => e && !e.gameObject.activeSelf);
	}

	[Fact]
	public void TheDopplegangerMirrorsThePlayerAndHidesOnDeath()
	{
		Transform copy = Doppleganger.instance.transform;
		SpriteRenderer graph = copy.Find("graph").GetComponent<SpriteRenderer>();
		control.player.transform.position = new Vector3(-1.5f, -3f, 0f);
		Engine.Frames(1);
		// With y copied as it is, the copy's x mirrors the player's: -1.5 gives 2.5.
		Assert.Equal(2.5f, copy.position.x, 3);
		Assert.Equal(-3f, copy.position.y);
		Assert.Equal("player", graph.sprite.name);
		Assert.True(graph.enabled);
		control.player.transform.position = new Vector3(1f, -3f, 0f);
		// After a mega-brick hit and a frame, the copy sits at x = -3 with its sprite hidden.
		control.HitMegaBrick();
		Engine.Frames(1);
		Assert.Equal(-3f, copy.position.x, 3);
		Assert.False(graph.enabled);
	}

	[Fact]
	public void JumpsBreakSinglesAndWholeHivesWithOneKillEachAndAPlainTouchHarmsOnlyOnAHive()
	{
		GameObject single = S("brick", 0f, 3f);
		GameObject[] hive = { S("brick", -1f, 4f), S("brick", 1f, 4f) }, other = { S("brick", -1f, 5f), S("brick", 1f, 5f) };
		new BrickHive(hive);
		new BrickHive(other);
		// A plain touch on a lone brick, or a Jumper touch while not jumping, leaves the brick and
		// causes no danger.
		Scene.Touch(single.transform, "Player");
		Scene.Touch(single.transform, "Jumper");
		Assert.True(single.activeSelf);
		Assert.False(control.danger);
		control.onJump = true;
		Scene.Touch(single.transform, "Jumper");
		Assert.Equal(100, control.points);
		Assert.Equal(1, Kills());
		// A jump into one hive brick breaks both bricks and adds 200, for a total of 300, but
		// counts as a single kill, giving 2.
		Scene.Touch(hive[0].transform, "Jumper");
		Assert.All(hive.Append(single), b => Assert.False(b.activeSelf));
		Assert.Equal(300, control.points);
		Assert.Equal(2, Kills());
		// A plain touch on a hive brick puts the player in danger and leaves the brick standing.
		Scene.Touch(other[0].transform, "Player");
		Assert.True(control.danger);
		Assert.True(other[0].activeSelf);
	}

	[Fact]
	public void HitsCrackOutsideDangerAndKillInDangerButNeverWhileImmortal()
	{
		Brick a = S("brick", 0f, 3f).GetComponent<Brick>(), b = S("brick", 1f, 3f).GetComponent<Brick>();
		// The first hit cracks brick a and starts danger. While immortal, further hits kill
		// nothing and leave b uncracked.
		DebugMenu.inmortal = true;
		Scene.Touch(a, "PlayerBrick");
		Assert.True(control.danger);
		Assert.Equal("brick_broken", a.GetComponent<SpriteRenderer>().sprite.name);
		Scene.Touch(b, "PlayerBrick");
		Scene.Touch(S("chain", 0f, 3f).transform, "PlayerBrick");
		Assert.False(Control.dead);
		Assert.Equal("brick", b.GetComponent<SpriteRenderer>().sprite.name);
		DebugMenu.inmortal = false;
		// Once immortality ends, a hit in danger kills and opens the revive menu.
		Scene.Touch(b, "PlayerBrick");
		Assert.True(Control.dead);
		Assert.True(store.saveme.gameObject.activeSelf);
	}

	[Fact]
	public void ABoxGivesNoPetWhenPetsAreFull()
	{
		SPlayerPrefs.SetInt("pet0", 1);
		PetStats.Initialize();
		// First throws if none of the 50 boxes holds a pet.
		Box box = Enumerable.Range(0, 50).Select(i => S("box", 0f, 3f).GetComponent<Box>()).First(b => b.res == "pet");
		Scene.Touch(box, "Player");
		Assert.Single(Pet.pets);
		// Once the player has a pet and takes one more, no box out of 50 holds a pet again.
		Assert.DoesNotContain(Enumerable.Range(0, 50), i => S("box", 0f, 3f).GetComponent<Box>().res == "pet");
	}

	[Fact]
	public void ChainsHoldThreeToFiveBallsAndPast10000MetresFourToSixOrACross()
	{
		// The first pass uses the starting distance. The second runs after metros is set above
		// 10000, where a count of 8 also appears. The chains are spawned across three x positions,
		// and each is despawned so the pool can reuse it.
		foreach (int[] expected in new[] { new[] { 3, 4, 5 }, new[] { 4, 5, 6, 8 } })
		{
			HashSet<int> counts = new HashSet<int>();
			for (int i = 0; i < 60; i++)
			{
				GameObject chain = S("chain", (i % 3 - 1) * 1.3f, 3f);
				counts.Add(Balls(chain));
				PoolMaster.Despawn(chain);
			}
			Assert.Equal(expected, counts.OrderBy(n => n));
			LevelSystem.instance.metros = 10001f;
		}
	}
}
