using EduUtils.Interface;
using EduUtils.Visual;
using UnityEngine;

public static partial class Scenes
{
	/// <summary>Pick a character (Player_0..2), then click the two words of the schema's category (Ask_C_&lt;category&gt;)
	/// among six slots (words named C&lt;category&gt;_W&lt;word&gt;); one set per character, then the end screen ranks them.</summary>
	public static MainGameScript ArrowGame()
	{
		MainCamera();
		var game = Add<ArrowGame>("Game");
		Set(game, "life", Lives());
		game.goodFX = Clip("GoodFX");
		game.badFX = Clip("BadFX");
		game.correctWords = 2;
		game.gamePerCharacter = 1;
		game.toAsk = 3;
		game.selector = Add<PlayerSelectionScreen>("Selector", null, 0, 10);
		game.selector.buttons = Buttons("Player", game.selector.transform);
		game.endScreen = Add<RaceEndScreen>("EndScreen");
		game.endScreen.characters = new[] { new ArrowCharacters(), new ArrowCharacters(), new ArrowCharacters() };
		game.endScreen.ranks = new ObjectSequence[3];
		for (int i = 0; i < 3; i++) game.endScreen.ranks[i] = Seq("Rank_" + i, 3, game.endScreen.transform, -4 + 4 * i);
		game.endScreen.gameObject.SetActive(false);
		game.schema = Seq("Ask_C", 3, null, 0, 3);
		foreach (var ask in game.schema.children) ask.AddComponent<BoxCollider2D>(); // only so `click ?` lists the one shown
		game.arrow = Obj("Arrow", null, 0, -4.5f).transform;
		game.wordsOnBoard = new ObjectSequence[6];
		for (int s = 0; s < 6; s++)
		{
			game.wordsOnBoard[s] = Add<ObjectSequence>("Slot_" + s, null, -5 + 2 * s, -2);
			for (int c = 0; c < 3; c++)
			{
				// The category holder's first component must be its ObjectSequence (the game reads SavedComponents).
				var cat = new GameObject("C" + c).AddComponent<ObjectSequence>();
				cat.transform.SetParent(game.wordsOnBoard[s].transform, false);
				for (int w = 0; w < 3; w++) Obj("C" + c + "_W" + w, cat.transform).AddComponent<BoxCollider2D>();
			}
		}
		return game;
	}
}
