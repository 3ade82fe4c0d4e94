using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A pet out in the run; the live ones are listed in pets.
/// </summary>
public class Pet : MonoBehaviour
{
	public static List<Pet> pets = new List<Pet>();

	private void OnEnable()
	{
		Pet.pets.Add(this);
	}

	private void OnDisable()
	{
		Pet.pets.Remove(this);
	}
}
