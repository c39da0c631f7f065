using System.Linq;
using EduUtils.Interface;
using EduUtils.Visual;
using UnityEngine;

public static partial class Scenes
{
	/// <summary>Pick an animal (Player_0..2); the asked group shows as Ask_&lt;Group&gt;. Each of three rows holds two logs
	/// (Log_0..5, from the bottom), one with a word of the asked group (words named &lt;Group&gt;_&lt;i&gt;, clickable by
	/// name); hedgehogs (Hedgehog_0..2) hit the racer (Character) through `touch`. One race per animal, then the podium.</summary>
	public static MainGameScript WordsGroupdDetector()
	{
		MainCamera();
		var game = Add<WordsGroupdDetector>("Game");
		Set(game, "life", Lives());
		game.goodFX = Clip("GoodFX");
		game.badFX = Clip("BadFX");
		string[] groups = { "Fruits", "Animals", "Colors", "Tools" }, animals = { "Bear", "Fox", "Owl" };
		game.Competitors = Add<ObjectSequence>("Character", null, 0, -4.5f);
		game.Competitors.gameObject.AddComponent<BoxCollider2D>();
		game.Character = game.Competitors.transform;
		foreach (var animal in animals) Add<PodiumStatistics>(animal, game.Character);
		game.Captains = Add<ObjectSequence>("Captains", null, -7, 3);
		foreach (var animal in animals) Seq("Captain" + animal, groups.Length, game.Captains.transform);
		var board = Obj("Board", null, 6, 4);
		game.WordGroups = Add<ObjectSequence>("WordGroups", board.transform);
		foreach (var group in groups) Obj("Ask_" + group, game.WordGroups.transform).AddComponent<BoxCollider2D>();
		board.SetActive(false);
		game.animal = Add<AnimalSelector>("Selector", null, 0, 4);
		game.animal.Buttons = Buttons("Player", game.animal.transform).Select(b => b.transform).ToArray();
		game.animal.Main = Obj("Race").transform;
		game.LogsWordsSequence = new ObjectSequence[6];
		for (int i = 0; i < 6; i++)
		{
			game.LogsWordsSequence[i] = Add<ObjectSequence>("Log_" + i, null, i % 2 == 0 ? -2 : 2, -2 + 2 * (i / 2));
			game.LogsWordsSequence[i].gameObject.AddComponent<PolygonCollider2D>();
			foreach (var group in groups)
				foreach (var word in Seq(group, 4, game.LogsWordsSequence[i].transform).children) word.AddComponent<BoxCollider2D>();
		}
		game.Hedgehogs = new Transform[3];
		for (int i = 0; i < 3; i++)
		{
			game.Hedgehogs[i] = Obj("Hedgehog_" + i, null, 0, -1 + 2 * i).transform;
			game.Hedgehogs[i].gameObject.AddComponent<CircleCollider2D>().isTrigger = true;
		}
		game.Podium = Obj("Podium").transform;
		for (int i = 0; i < 3; i++) Seq("Place_" + i, 3, game.Podium, -4 + 4 * i);
		game.Podium.gameObject.SetActive(false);
		return game;
	}
}
