/*
 * Holds the game's texts in a table keyed by number, with a second table of plural forms for the
 * few numbers that have one.
 */
using System.Collections.Generic;

/// <summary>
/// The game's texts by number; some have a plural form.
/// </summary>
public static class Localization
{
	/// <summary>
	/// Callers read ids by offset: pet names from 20, mission texts from 60, boost names from 100,
	/// boost descriptions from 110 and product names from 180.
	/// </summary>
	private static readonly Dictionary<int, string> texts = new Dictionary<int, string>
	{
		{ 1, "Ruby" }, { 2, "Jade" }, { 3, "Onyx" }, { 4, "Pearl" },
		{ 20, "Bat" }, { 21, "Cat" }, { 22, "Crow" }, { 23, "Toad" },
		{ 24, "Owl" }, { 25, "Snake" }, { 26, "Spider" }, { 27, "Goat" },
		{ 60, "Break {0} bricks" },
		{ 70, "LEVEL" }, { 71, "TOP" }, { 78, "SCORE" }, { 90, "NEW RECORD!" },
		{ 100, "Magnet" }, { 101, "Wings" }, { 102, "Thunder" }, { 103, "Revive" },
		{ 110, "Souls fly to you" }, { 111, "Fly over the bricks" },
		{ 112, "Breaks every brick on screen" }, { 113, "One free revive" },
		{ 120, "Dash" }, { 121, "Jump" }, { 122, "Magnet" }, { 123, "Wings" },
		{ 130, "A longer dash" }, { 131, "A higher jump" },
		{ 132, "The magnet lasts longer" }, { 133, "The wings last longer" },
		{ 140, "Reach level {0} to unlock" },
		{ 170, "Not available" }, { 171, "Pending" },
		{ 180, "Double stars" }, { 181, "Supporter pack" },
		{ 251, "Play {0} to unlock" },
		{ 266, "{0} pack left" },
		{ 270, "Dash into bricks to break them" }, { 271, "Jump over a chain of fire" },
		{ 272, "Bricks in a hive break together" }, { 273, "Boxes hold souls, power-ups and pets" },
		{ 274, "Thank you for your support!" }, { 275, "Feathers buy a revive" },
		{ 276, "Missions raise your level" }, { 277, "Pets bring souls while you are away" },
		{ 291, "Doubles the stars you collect" }
	};

	private static readonly Dictionary<int, string> plurals = new Dictionary<int, string>
	{
		{ 266, "{0} packs left" }
	};

	public static string GetText(int _id)
	{
		// An id missing from the table throws KeyNotFoundException, because the indexer is used
		// and not TryGetValue.
		return texts[_id];
	}

	public static string GetText(int _id, bool _plural)
	{
		// Falls back to the singular text when there is no plural: 266 with _plural gives "{0}
		// packs left", but 60 with _plural still gives "Break {0} bricks".
		return _plural && plurals.ContainsKey(_id) ? plurals[_id] : texts[_id];
	}
}
