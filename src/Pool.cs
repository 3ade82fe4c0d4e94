using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A named set of prefabs whose copies are reused; registered under its object's name.
/// </summary>
public class Pool : MonoBehaviour
{
	public GameObject[] prefabs;

	public bool hasLoaded;

	public List<GameObject> copies = new List<GameObject>();

	private void Awake()
	{
		PoolMaster.pools[name] = this;
	}
}
