/*
 * Builds the animal recognition scene: a camera, the game with its clips and lives, Roco with a
 * two-frame head, a sentence frame with 11 sentences, and three clickable 11-picture animal
 * sequences. ToAsk is 3.
 */
using EduUtils.Interface;
using EduUtils.Visual;
using UnityEngine;

public static partial class Scenes
{
	/// <summary>Three animals (Animal_0..2) below the sentence; click the one showing the sentence's child.</summary>
	public static MainGameScript AnimalsRecognitionGame()
	{
		MainCamera();
		var game = Add<AnimalsRecognitionGame>("Game");
		game.AnimalsFX = Clips("AnimalFX", 11);
		game.ClickFX = Clip("ClickFX", 0.1f);
		game.badsFX = Clips("BadFX", 2);
		game.goodsFX = Clips("GoodFX", 2);
		game.lifeHud = Lives();
		game.Roco = Obj("Roco", null, -7, 0);
		Seq("RocoHead", 2, game.Roco.transform);
		game.Cadru = Obj("Cadru", null, 0, 6.8f).transform;
		game.SentenceSequence = Seq("Sentence", 11, game.Cadru);
		game.AnimalsSequence = new ObjectSequence[3];
		for (int i = 0; i < 3; i++)
		{
			// The animals stand at x -4, 0 and 4, at y -9.15.
			game.AnimalsSequence[i] = Seq("Animal_" + i, 11, null, -4 + 4 * i, -9.15f);
			// The collider makes each animal clickable and lists it among Find's choices.
			game.AnimalsSequence[i].gameObject.AddComponent<BoxCollider2D>();
		}
		game.ToAsk = 3;
		return game;
	}
}
