using EduUtils.Interface;
using EduUtils.Visual;
using UnityEngine;

public static partial class Scenes
{
	/// <summary>
	/// Tarzan on the start rock, six rows of rocks to the right. Words are named row_choice: click
	/// r_1 crosses row r, r_2 is the wrong word. PutWordOnStone shows word indexes up to 8 only, so
	/// each set of nine words holds two pairs and four single-word rows (their second rock hidden).
	/// Each rock lists its two word sets; its last child is the frame hidden once its row is crossed.
	/// </summary>
	public static MainGameScript RockWordsManager()
	{
		MainCamera();
		var game = Add<RockWordsManager>("Game");
		game.goodFX = Clip("GoodFX");
		game.badFX = Clip("BadFX");
		game.life = Lives();
		game.tarzan = Obj("Tarzan", null, -8, -0.62f).transform;
		game.tarzanAnim = game.tarzan.gameObject.AddComponent<Animator>();
		game.rockPositions = new GameObject("RockPositions").transform;
		new GameObject("RockPosition_0").transform.SetParent(game.rockPositions);
		game.rockPositions.GetChild(0).position = new Vector3(-8, -1.12f);
		for (int i = 1; i < 13; i++)
		{
			var p = new GameObject("RockPosition_" + i).transform;
			p.SetParent(game.rockPositions);
			p.position = new Vector3(-8 + 2.2f * ((i + 1) / 2), i % 2 == 1 ? 0.5f : -2.5f);
		}
		game.firstWord = new GameObject("FirstWord").transform;
		game.firstWord.position = new Vector3(-7, 4);
		game.beach = Obj("Beach", null, -10, 0).transform;
		game.rockPrefab = Prefab("Rock").AddComponent<ObjectSequence>();
		var sets = new[] { "0_0 1_1 1_2 2_1 2_2 3_1 4_1 5_1 6_1", "0_0 1_1 1_2 2_1 3_1 3_2 4_1 5_1 6_1" };
		var listed = new GameObject[sets.Length];
		for (int s = 0; s < sets.Length; s++)
		{
			var set = Add<ObjectSequence>("Set_" + s, game.rockPrefab.transform);
			foreach (var word in sets[s].Split(' ')) Obj(word, set.transform).AddComponent<BoxCollider2D>();
			listed[s] = set.gameObject;
		}
		Set(game.rockPrefab, "objects", listed);
		Obj("Frame", game.rockPrefab.transform);
		game.toAsk = 2;
		return game;
	}
}
