using EduUtils.Interface;
using UnityEngine;

public static partial class Scenes
{
	/// <summary>A spoken statement (clips Statement_0..7 true, 8..15 false), then click True or False; Replay repeats it.</summary>
	public static MainGameScript TarzanNameGame()
	{
		MainCamera();
		var game = Add<TarzanNameGame>("Game");
		game.face = Seq("Face", 3, null, 0, 2);
		game.questionSounds = Clips("Statement", 16, 1);
		game.goodFX = Clip("GoodFX");
		game.badFX = Clip("BadFX");
		game.replayBtn = Obj("Replay", null, 0, -1);
		game.trueButton = Obj("True", null, -3, -3);
		game.falseButton = Obj("False", null, 3, -3);
		foreach (var button in new[] { game.replayBtn, game.trueButton, game.falseButton }) button.AddComponent<CircleCollider2D>();
		game.lifeHUD = Lives();
		game.toAsk = 7;
		return game;
	}
}
