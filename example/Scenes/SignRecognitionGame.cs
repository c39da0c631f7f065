/*
 * Builds the sign recognition scene: three lives, 36 sentence clips, a Relisten button and three
 * clickable signs, each carrying its punctuation mark through SignIndex and a three-child head
 * sequence above it.
 */
using EduUtils.Interface;
using UnityEngine;

public static partial class Scenes
{
	/// <summary>A spoken sentence, then click the sign that ends it: Question, Exclamation or Dot; Relisten replays it.</summary>
	public static MainGameScript SignRecognitionGame()
	{
		MainCamera();
		var game = Add<SignRecognitionGame>("Game");
		game.lifeHud = Lives();
		// Each clip is 1000 samples at 1000 Hz, so one second long: Sentence_0 to Sentence_35.
		game.Songs = Clips("Sentence", 36, 1);
		game.GoodFX = Clip("GoodFX");
		game.BadFX = Clip("BadFX");
		game.RelistenButton = Obj("Relisten", null, 0, 3);
		game.RelistenButton.AddComponent<CircleCollider2D>();
		string[] names = { "Question", "Exclamation", "Dot" }, signs = { "?", "!", "." };
		game.Signs = new GameObject[3];
		for (int i = 0; i < 3; i++)
		{
			// Spaced five units apart at x = -5, 0 and 5.
			game.Signs[i] = Obj(names[i], null, -5 + 5 * i, -2);
			game.Signs[i].AddComponent<SignIndex>().sign = signs[i];
			game.Signs[i].AddComponent<BoxCollider2D>();
			Seq(names[i] + "Head", 3, game.Signs[i].transform, 0, 1.5f);
		}
		game.canClick = true;
		game.ToAsk = 5;
		return game;
	}
}
