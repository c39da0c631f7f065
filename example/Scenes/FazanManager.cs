using EduUtils.Interface;
using EduUtils.Visual;
using UnityEngine;

public static partial class Scenes
{
	/// <summary>
	/// A question stone (Stone_0) and two answer stones (Stone_1, Stone_2), each a sequence of two
	/// sets of nine words in triples: question, 1_right, 2_wrong. click 1_right picks the stone
	/// showing the right word, 2_wrong the other; the frame above keeps the answered words.
	/// </summary>
	public static MainGameScript FazanManager()
	{
		MainCamera();
		var game = Add<FazanManager>("Game");
		game.goodFX = Clip("GoodFX");
		game.badFX = Clip("BadFX");
		game.life = Lives();
		game.hand = Add<ObjectSequence>("Hand", null, 0, 4);
		Obj("Hand_0", game.hand.transform);
		Seq("Hand_1", 2, game.hand.transform);
		Seq("Hand_2", 2, game.hand.transform);
		game.handLion = Obj("Lion", null, 0, -1).transform;
		game.frameCorrectWords = Obj("Frame", null, -5, 2.5f).transform;
		for (int i = 0; i < 6; i++) FazanWords("Frame_" + i, game.frameCorrectWords, 2 * i, false);
		game.stoneWords = new ObjectSequence[3];
		for (int i = 0; i < 3; i++) game.stoneWords[i] = FazanWords("Stone_" + i, null, new[] { 0, -3, 3 }[i], i > 0);
		game.toAsk = 2;
		return game;
	}

	/// <summary>A sequence of two word sets, nine words each, faded out until shown; answer stones' words carry colliders.</summary>
	static ObjectSequence FazanWords(string name, Transform parent, float x, bool answers)
	{
		var sets = Add<ObjectSequence>(name, parent, x, parent == null ? -2 : 0);
		for (int s = 0; s < 2; s++)
		{
			var set = Add<ObjectSequence>(name + "_set" + s, sets.transform);
			for (int w = 0; w < 9; w++)
			{
				var word = Obj(answers ? new[] { "0_question", "1_right", "2_wrong" }[w % 3] : name + "_" + w, set.transform);
				word.GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, 0);
				if (answers) word.AddComponent<BoxCollider2D>();
			}
		}
		return sets;
	}
}
