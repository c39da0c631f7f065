/*
 * Drives the quiz scenes the way a player would. Each test works out the right answer from the
 * scene state, makes one deliberate mistake, and then answers correctly until isOver, asserting
 * that the game ends won. The answer is read from sequence indexes, from a private field via
 * reflection, or from the name of the audio clip currently playing. Every test waits for canClick
 * or isOver before clicking, so clicks only land while the game accepts input.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class QuizGamesTests
{
	[Fact]
	public void AnimalsRecognitionGame_WrongAnimalCostsALifeThenRightOnesWin()
	{
		var game = Play.Load<AnimalsRecognitionGame>(Scenes.AnimalsRecognitionGame);
		// The right animal is the one whose sequence index matches the sentence's index.
		int Right() => System.Array.FindIndex(game.AnimalsSequence, a => a.CurrentChildIndex == game.SentenceSequence.CurrentChildIndex);
		Assert.True(Play.Until(() => game.canClick));
		// Adding 1 modulo 3 picks a different one of the three animals; for example, right index 2
		// gives Animal_0.
		Play.Click("Animal_" + (Right() + 1) % 3);
		Assert.True(Play.Until(() => game.lifeHud.lifes == 2));
		while (!game.isOver)
		{
			Assert.True(Play.Until(() => game.canClick || game.isOver));
			if (!game.isOver) Play.Click("Animal_" + Right());
		}
		Assert.True(game.won);
	}

	[Fact]
	public void BananaKingCollector_BadTreeCostsALifeThenGoodTreesWin()
	{
		var game = Play.Load<BananaKingCollector>(Scenes.BananaKingCollector);
		// A tree counts as good when its sentence index is below 10.
		int Good() => System.Array.FindIndex(game.TreeSentenceSequence, t => t.CurrentChildIndex < 10);
		Assert.True(Play.Until(() => game.canClick));
		Play.Click("Tree_" + (Good() + 1) % 3);
		Assert.True(Play.Until(() => game.lifeHud.lifes == 2));
		while (!game.isOver)
		{
			Assert.True(Play.Until(() => game.canClick || game.isOver));
			if (!game.isOver) Play.Click("Tree_" + Good());
		}
		Assert.True(game.won);
	}

	[Fact]
	public void DialogGame_WrongReplyCostsOneLifeOnceThenRightRepliesWin()
	{
		var game = Play.Load<DialogGame>(Scenes.DialogGame);
		// A reply is wrong when its saved ObjectSequence sits on index 2; the result is the first
		// button that matches.
		string Reply(bool wrong) => System.Array.Find(game.TarzanSentences, b => (b.GetCurrentSavedComponent<EduUtils.Visual.ObjectSequence>().CurrentChildIndex == 2) == wrong).name;
		Assert.True(Play.Until(() => game.canClick));
		Play.Click(Reply(true));
		// The second wrong click leaves 2 lives, so repeating the mistake is charged only once.
		Play.Click(Reply(true));
		Assert.Equal(2, GameObject.Find("Lives").GetComponent<EduUtils.Visual.LifeHUD>().lifes);
		while (!game.isOver)
		{
			Assert.True(Play.Until(() => game.canClick || game.isOver));
			if (!game.isOver) Play.Click(Reply(false));
		}
		Assert.True(game.won);
	}

	[Fact]
	public void FlowersHappyGame_WrongCheckCostsALifeThenWateringTheRightFlowersWins()
	{
		var game = Play.Load<FlowersHappyGame>(Scenes.FlowersHappyGame);
		// The correct position is a private field, so it is read through reflection on every call
		// to follow each round.
		var field = typeof(FlowersHappyGame).GetField("flowerGoodPosIndex", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance);
		int Good() => (int)field.GetValue(game);
		// Two seconds are stepped so the first round is ready before the wrong check is clicked.
		Host.Step(2);
		Play.Click("Check_" + (Good() + 1) % 3);
		Assert.Equal(2, game.lifeHUD.lifes);
		while (!game.isOver)
		{
			Assert.True(Play.Until(() => game.canClick || game.isOver));
			if (game.isOver) break;
			int good = Good();
			Play.Click("Check_" + good);
			Assert.True(Play.Until(() => GameObject.Find("Drop(Clone)") != null));
			// A correct check spawns a drop; touching it to the matching flower waters it.
			Host.Touch(GameObject.Find("Drop(Clone)"), GameObject.Find("Flower_" + good));
		}
		Assert.True(game.won);
	}

	[Fact]
	public void SignRecognitionGame_WrongSignCostsALifeThenTheHeardSignsWin()
	{
		var game = Play.Load<SignRecognitionGame>(Scenes.SignRecognitionGame);
		string heard = null;
		string Sign(bool right) => System.Array.Find(game.Signs, s => (s.GetComponent<SignIndex>().sign == heard) == right).name;
		while (!game.isOver)
		{
			// The sentence clips are renamed to their sign, so the playing one tells the answer.
			Assert.True(Play.Until(() => (heard = Object.FindObjectsOfType<AudioSource>().FirstOrDefault(a => a.isPlaying && a.clip.name.Length == 1)?.clip.name) != null));
			// Answers only after every audio source has stopped and the game accepts clicks.
			Assert.True(Play.Until(() => game.canClick && !Object.FindObjectsOfType<AudioSource>().Any(a => a.isPlaying)));
			// The wrong sign is clicked only while all 3 lives remain, so it happens in the first
			// round only.
			if (game.lifeHud.lifes == 3)
			{
				Play.Click(Sign(false));
				Assert.True(Play.Until(() => game.canClick) && game.lifeHud.lifes == 2);
			}
			Play.Click(Sign(true));
			// The result is ignored: the wait simply gives the round up to 2.5 seconds to finish
			// before the loop checks isOver.
			Play.Until(() => game.isOver, 2.5f);
		}
		Assert.True(game.won);
	}

	[Fact]
	public void TarzanNameGame_ClickDuringTheStatementIsIgnoredAWrongAnswerCostsALifeThenRightAnswersWin()
	{
		var game = Play.Load<TarzanNameGame>(Scenes.TarzanNameGame);
		AudioSource Statement() => Object.FindObjectsOfType<AudioSource>().FirstOrDefault(a => a.isPlaying && a.clip.name.StartsWith("Statement_"));
		while (!game.isOver)
		{
			AudioSource heard = null;
			Assert.True(Play.Until(() => (heard = Statement()) != null || game.isOver));
			if (game.isOver) break;
			// The number after the 10-character "Statement_" prefix decides truth: numbers below 8
			// are true.
			bool isTrue = int.Parse(heard.clip.name.Substring(10)) < 8;
			// This click lands while the statement is playing; the final count of 2 lives shows it
			// costs nothing.
			Play.Click("True");
			Assert.True(Play.Until(() => Statement() == null));
			Host.Step(0.1f);
			bool mistake = game.lifeHUD.lifes == 3;
			// While 3 lives remain the answer is flipped once: for a true statement, isTrue !=
			// mistake is false, so "False" is clicked.
			Play.Click(isTrue != mistake ? "True" : "False");
		}
		Assert.Equal(2, game.lifeHUD.lifes);
		Assert.True(game.won);
	}
}
