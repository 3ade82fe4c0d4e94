// The start: the engine's part for one run of the game, played as a player would, printing what
// the screen shows at each step.
using System;
using UnityEngine;

public static class Program
{
	public static void Main()
	{
		// Builds and loads the scene with the random seed fixed at 7, then runs one frame so the
		// objects have woken before their instances are read.
		Scene.Build();
		StoreGeneral store = StoreGeneral.instance;
		Control control = Control.instance;
		// Lets the run go on for 100 frames so distance and points build up.
		Engine.Frames(100);
		Console.WriteLine("Run on: " + LevelSystem.instance.metros.ToString("0.0") + " m, " + control.points + " points");

		GameObject brick = PoolMaster.SpawnReference("Entities", "brick", control.player.transform.position, Quaternion.identity);
		// The dash flag is on only for this one touch.
		control.onSuperDash = true;
		// PlayerBrick is the tag Build gives the player's dash collider.
		Scene.Touch(brick.GetComponent<Brick>(), "PlayerBrick");
		control.onSuperDash = false;
		Console.WriteLine("Dash into a brick: " + control.points + " points, brick " + (brick.activeSelf ? "standing" : "broken"));

		foreach (string kind in new[] { "demonsoul", "goldensoul" })
		{
			// Build gives demonsoul a value of 1 and goldensoul a value of 5; each is touched by a
			// Player-tagged collider, as the body would touch it.
			Scene.Touch(PoolMaster.SpawnReference("Entities", kind, control.player.transform.position, Quaternion.identity).transform, "Player");
		}
		Console.WriteLine("Souls picked up: " + control.total);

		Engine.Frames(50);
		GameObject chain = PoolMaster.SpawnReference("Entities", "chain", control.player.transform.position, Quaternion.identity);
		// Child "1" is the first of the 18 BrickFireball pieces that Build puts under the chain.
		Scene.Touch(chain.transform.Find("1"), "PlayerBrick");
		ShowRevive(store.saveme);

		store.saveme.FreeRestart();
		Console.WriteLine("Free revive by video: restarts " + control.restarts + ", time scale " + Time.timeScale + ", revive menu " + (store.saveme.gameObject.activeSelf ? "open" : "closed"));

		Engine.Frames(50);
		Scene.Touch(chain.transform.Find("1"), "PlayerBrick");
		ShowRevive(store.saveme);

		store.saveme.Over();
		// Runs 400 frames so the results screen's delayed steps can finish before its texts are
		// read.
		Engine.Frames(400);
		Results results = Results.instance;
		Console.WriteLine("Results: " + Scene.Read(results, "c/c/stats/score_title") + " " + Scene.Read(results, "c/c/stats/score")
			+ ", distance " + Scene.Read(results, "c/c/stats/distance") + ", souls " + Scene.Read(results, "c/c/stats/souls")
			+ ", combo " + Scene.Read(results, "c/c/stats/combo"));
		Transform missions = results.transform.Find("c/c/missions");
		for (int i = 0; i < missions.childCount; i++)
		{
			Transform row = missions.GetChild(i);
			// Only rows whose names start with gMission are printed; the other children of
			// missions, such as stats and bar, are skipped.
			if (row.name.StartsWith("gMission"))
			{
				Console.WriteLine("  mission: " + Scene.Read(row, "text") + "  " + Scene.Read(row, "progress"));
			}
		}
		Console.WriteLine("  " + Scene.Read(results, "c/c/missions/text_level") + "; tip: " + Scene.Read(results, "tip"));
		Console.WriteLine("Souls kept: " + Stats.souls);
	}

	private static void ShowRevive(SavemeMenu _saveme)
	{
		// One frame passes first so the death can show on screen.
		Engine.Frames(1);
		Console.WriteLine("Dead: revive menu " + (_saveme.gameObject.activeSelf ? "open" : "closed")
			+ (_saveme.transform.Find("saveme_free").gameObject.activeSelf ? ", free by video" : "")
			+ ", price " + Scene.Read(_saveme, "saveme2/price") + " feathers (you have " + Scene.Read(_saveme, "total_feather/text") + ")");
	}
}
