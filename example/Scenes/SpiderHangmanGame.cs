using EduUtils.Interface;
using EduUtils.Visual;
using UnityEngine;

public static partial class Scenes
{
	/// <summary>
	/// A picture named by its word (CAPRA, ZEBRA, LUP, MELC) over six letter lines; eight balls roll
	/// along the bottom, each showing a letter child named by the letter (J U N G L Ă P R Â C O A E M
	/// T B Z I S D). click a ball's letter while it rolls (all roll 4 s after a word starts).
	/// </summary>
	public static MainGameScript SpiderHangmanGame()
	{
		const string map = "JUNGLĂPRÂCOAEMTBZISD";
		MainCamera();
		var game = Add<SpiderHangmanGame>("Game");
		game.lifeHUD = Lives();
		game.goodFX = Clip("GoodFX");
		game.badFX = Clip("BadFX");
		game.spider = Add<ObjectSequence>("Spider", null, 0, 4.79f);
		game.spiders = new[] { Seq("SpiderLook", 2, game.spider.transform) };
		game.picture = Add<ObjectSequence>("Picture", null, -7, 6.5f);
		foreach (var word in new[] { "CAPRA", "ZEBRA", "LUP", "MELC" }) Obj(word, game.picture.transform);
		game.lines = new GameObject[6];
		game.pictureLetters = new ObjectSequence[6];
		game.letterTargets = new Transform[6];
		for (int i = 0; i < 6; i++)
		{
			game.lines[i] = Obj("Line_" + i, null, -4 + 2 * i, 6);
			game.pictureLetters[i] = Seq("Slot_" + i, map.Length, null, -4 + 2 * i, 6.5f);
			game.letterTargets[i] = game.pictureLetters[i].transform;
		}
		game.letterSpawn = Obj("LetterSpawn", null, -12, -4.5f).transform;
		game.letterExit = Obj("LetterExit", null, 14, -4.5f).transform;
		var ball = Prefab("Ball").AddComponent<SpiderLetterBall>();
		ball.gameObject.AddComponent<CircleCollider2D>();
		ball.ballSequence = Seq("BallLook", 2, ball.transform);
		ball.letter = Add<ObjectSequence>("Letter", ball.transform);
		foreach (char c in map) Obj(c.ToString(), ball.letter.transform);
		ball.spawnPosX = -12;
		ball.exitPosY = 12;
		ball.duration = 4;
		game.ballPrefab = ball;
		game.defaultDelay = 0.5f;
		game.toAsk = 3;
		return game;
	}
}
