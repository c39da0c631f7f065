using EduUtils.Interface;
using EduUtils.Visual;
using UnityEngine;

public static partial class Scenes
{
	/// <summary>
	/// Nuts fall in two rows: the top row shows a word's syllables shuffled, the bottom row holds them
	/// in order and blinks the one asked, first to last. Click the top nut showing it (syllables are
	/// named, e.g. CA MI ON; the top row lands at y 2, x -3 0 3, or x -4.5 -1.5 1.5 4.5 for four).
	/// </summary>
	public static MainGameScript CoconutSylableGame()
	{
		MainCamera();
		var game = Add<CoconutSylableGame>("Game");
		game.lifeHUD = Lives();
		game.goodFX = Clip("GoodFX");
		game.badFX = Clip("BadFX");
		var nut = Prefab("Nut").AddComponent<Coconut>();
		nut.gameObject.AddComponent<BoxCollider2D>();
		nut.wordSequence = Add<ObjectSequence>("Words", nut.transform);
		var words = new[] { "CA MI ON", "PI JA MA", "BI CI CLE TA", "A VI OA NE" };
		nut.words = new ObjectSequence[words.Length];
		for (int w = 0; w < words.Length; w++)
		{
			nut.words[w] = new GameObject("Word_" + w).AddComponent<ObjectSequence>();
			nut.words[w].transform.SetParent(nut.wordSequence.transform, false);
			foreach (var s in words[w].Split(' ')) Obj(s, nut.words[w].transform);
		}
		nut.selected = Obj("Selected", nut.transform);
		nut.selected.SetActive(false);
		game.nutPrefab = nut;
		// Both rows fall 6 units, so the bottom row lands (and the first syllable is asked) as clicks open.
		game.word3SpawnTop = NutRow(3, 8); game.word3TargetTop = NutRow(3, 2);
		game.word3SpawnBottom = NutRow(3, 4); game.word3TargetBottom = NutRow(3, -2); game.word3ExitBottom = NutRow(3, -8);
		game.word4SpawnTop = NutRow(4, 8); game.word4TargetTop = NutRow(4, 2);
		game.word4SpawnBottom = NutRow(4, 4); game.word4TargetBottom = NutRow(4, -2); game.word4ExitBottom = NutRow(4, -8);
		game.toAsk = 3;
		return game;
	}

	/// <summary>count points 3 apart, centred, at height y.</summary>
	static Transform[] NutRow(int count, float y)
	{
		var row = new Transform[count];
		for (int i = 0; i < count; i++)
		{
			row[i] = new GameObject("NutPoint").transform;
			row[i].position = new Vector3(3 * i - 1.5f * (count - 1), y);
		}
		return row;
	}
}
