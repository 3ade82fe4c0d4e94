/*
 * A pickup that chooses one entry of contents each time it is enabled and, when touched by the
 * player, a pet or a picker, spawns that entry at its own position and then despawns itself.
 * Spawned entities are carried to a fixed height.
 */
using System;
using UnityEngine;

public class Box : Entity
{
	public string[] contents;

	public string res;

	public GameObject pet;

	public override void OnEnable()
	{
		base.OnEnable();
		this.res = this.contents[UnityEngine.Random.Range(0, this.contents.Length)];
		// The draw above is replaced by the "pinataingame" entry for about 2% of activations.
		if (UnityEngine.Random.value < 0.02f)
		{
			this.res = "pinataingame";
		}
		if (StoreGeneral.inGame)
		{
			int availablePets = PetStats.GetAvailablePets().Length;
			// Pets count as full at three out, at every available pet out, or when none are
			// available; a "pet" draw is then redrawn until something else comes up.
			bool petsFull = Pet.pets.Count >= 3 || Pet.pets.Count >= availablePets || availablePets == 0;
			while (this.res == "pet" && petsFull)
			{
				this.res = this.contents[UnityEngine.Random.Range(0, this.contents.Length)];
			}
		}
	}

	public void Spawn()
	{
		if (this.res == "pet")
		{
			UnityEngine.Object.Instantiate(this.pet, base.transform.position, Quaternion.identity);
		}
		else
		{
			GameObject spawned = PoolMaster.SpawnReference("Entities", this.res, base.transform.position, Quaternion.identity);
			if (spawned.GetComponent<Entity>() != null)
			{
				float posX = Flow.GetPos(UnityEngine.Random.Range(0, 3));
				// Both soul kinds are carried to x = 0; any other entity goes to one of three x
				// positions from Flow.GetPos.
				if (this.res == "demonsoul" || this.res == "goldensoul")
				{
					posX = 0f;
				}
				spawned.GetComponent<Entity>().Carry(new Vector3(posX, 4.3f, 0f));
			}
		}
	}

	public void OnTriggerEnter2D(Collider2D _info)
	{
		if (_info.gameObject.tag == "Player" || _info.gameObject.tag == "Pet" || _info.gameObject.tag == "Picker")
		{
			Audio.instance.Play(Audio.Clips.Powerup, 1f, 0f);
			this.Spawn();
			PoolMaster.Despawn(base.gameObject);
		}
	}
}
