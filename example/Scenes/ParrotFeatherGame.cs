using EduUtils.Interface;
using EduUtils.Visual;
using UnityEngine;

public static partial class Scenes
{
	/// <summary>
	/// Three parrots (Parrot_0..2) fly in under the question; each shows, for the question asked, one
	/// of its three answers (Answer_p_q_0 is the right one). SoundButton replays the answer voice.
	/// </summary>
	public static MainGameScript ParrotFeatherGame()
	{
		const int questions = 4;
		MainCamera();
		var game = Add<ParrotFeatherGame>("Game");
		game.lifeHUD = Lives();
		game.goodFX = Clip("GoodFX");
		game.badFX = Clip("BadFX");
		game.questionsFX = Clips("QuestionFX", questions, 1);
		game.answersFX = Clips("AnswerFX", questions, 1);
		var button = Obj("SoundButton", null, 7, -4);
		button.AddComponent<BoxCollider2D>();
		Set(game, "soundButton", button);
		game.finalAnswerCadru = Obj("FinalFrame", null, 5, 3).GetComponent<SpriteRenderer>();
		game.finalAnswerWords = Seq("FinalWords", questions, game.finalAnswerCadru.transform);
		game.answer = Seq("Question", questions, null, 0, 6.5f);
		game.flyToTarget = Obj("FlyTarget", null, 5, 3).transform;
		game.variante = new ParrotAnswerQuestion[3];
		for (int p = 0; p < 3; p++)
		{
			var parrot = Add<ParrotAnswerQuestion>("Parrot_" + p, null, -17.29f, 4.29f - 1.555f * p);
			parrot.gameObject.AddComponent<BoxCollider2D>();
			parrot.feather = Seq("Feather_" + p, 3, parrot.transform);
			parrot.answerSequence = Add<ObjectSequence>("AnswerSet_" + p, parrot.transform);
			parrot.answers = new ObjectSequence[questions];
			for (int q = 0; q < questions; q++)
				parrot.answers[q] = Seq("Answer_" + p + "_" + q, 3, parrot.answerSequence.transform);
			game.variante[p] = parrot;
		}
		game.toAsk = 3;
		return game;
	}
}
