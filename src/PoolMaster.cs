/*
 * Keeps the pools by name and hands out reused copies of their prefabs. A pool adds itself here in
 * Awake. SpawnReference takes an inactive copy of the named prefab, or makes a new one, then
 * places and activates it. Despawn deactivates the copy so it can be taken again.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public static class PoolMaster
{
	public static Dictionary<string, Pool> pools = new Dictionary<string, Pool>();

	public static Pool GetPool(string _pool)
	{
		return pools[_pool];
	}

	/// <summary>
	/// Makes an inactive copy of each prefab that has none yet.
	/// </summary>
	public static void Preload(string _pool)
	{
		Pool pool = pools[_pool];
		foreach (GameObject prefab in pool.prefabs)
		{
			// Any copy with that name counts, active or not, so a second Preload makes nothing
			// new.
			if (!pool.copies.Any(c => c.name == prefab.name))
			{
				MakeCopy(pool, prefab.name);
			}
		}
		pool.hasLoaded = true;
	}

	public static GameObject SpawnReference(string _pool, string _prefab, Vector3 _position, Quaternion _rotation)
	{
		Pool pool = pools[_pool];
		// An active copy is in use, so a new one is made when every copy of that name is out.
		GameObject spawned = pool.copies.FirstOrDefault(c => c != null && c.name == _prefab && !c.activeSelf) ?? MakeCopy(pool, _prefab);
		spawned.transform.position = _position;
		spawned.transform.rotation = _rotation;
		spawned.SetActive(true);
		return spawned;
	}

	public static void Spawn(string _pool, string _prefab, Vector3 _position)
	{
		SpawnReference(_pool, _prefab, _position, Quaternion.identity);
	}

	public static void Spawn(string _pool, string _prefab, Vector3 _position, Quaternion _rotation)
	{
		SpawnReference(_pool, _prefab, _position, _rotation);
	}

	/// <summary>
	/// Deactivates a pool's copy; destroys an object that no pool holds.
	/// </summary>
	public static void Despawn(GameObject _spawned)
	{
		// Scans every pool's copy list to decide.
		if (pools.Values.Any(p => p.copies.Contains(_spawned)))
		{
			_spawned.SetActive(false);
		}
		else
		{
			Object.Destroy(_spawned);
		}
	}

	private static GameObject MakeCopy(Pool _pool, string _prefab)
	{
		// First throws if no prefab has that name.
		GameObject copy = Object.Instantiate(_pool.prefabs.First(p => p.name == _prefab));
		copy.name = _prefab;
		copy.SetActive(false);
		_pool.copies.Add(copy);
		return copy;
	}
}
