using System.Linq;
using UnityEngine;
using Xunit;

public class WordGamesTests
{
	/// <summary>Clicks the object when there is one (nothing is shown before the first frame or between rounds).</summary>
	static void ClickIf(GameObject target) { if (target != null) Host.Click(target); }

	[Fact]
	public void FazanManager_WrongWordCostsALifeThenRightWordsWin()
	{
		var game = Play.Load<FazanManager>(Scenes.FazanManager);
		Assert.True(Play.Until(() => { ClickIf(GameObject.Find("2_wrong")); return game.life.lifes == 2; }));
		Assert.True(Play.Until(() => { ClickIf(GameObject.Find("1_right")); return game.isOver; }, 60));
		Assert.True(game.won);
	}

	[Fact]
	public void RockWordsManager_WrongWordCostsALifeThenEachRowsRightWordWins()
	{
		var game = Play.Load<RockWordsManager>(Scenes.RockWordsManager);
		Assert.True(Play.Until(() => { ClickIf(GameObject.Find("1_2")); return game.life.lifes == 2; }));
		Assert.True(Play.Until(() => { ClickIf(GameObject.Find(game.currentRow + "_1")); return game.currentRow == 4; }));
		Host.Step(1);
		// Crossed words stay shown and end on the sentence line.
		Assert.All(new[] { "1_1", "2_1", "3_1" }, w => Assert.Equal(game.firstWord.position.y, GameObject.Find(w).transform.position.y, 2));
		Assert.True(Play.Until(() => { ClickIf(GameObject.Find(game.currentRow + "_1")); return game.isOver; }, 60));
		Assert.True(game.won);
	}

	[Fact]
	public void BridgeWordsManager_WrongBoardCostsALifeThenTheAskedGroupsBoardsWin()
	{
		var game = Play.Load<BridgeWordsManager>(Scenes.BridgeWordsManager);
		// The lowest row whose boards still hold their words is the row asked.
		GameObject Board(bool good) => Object.FindObjectsOfType<BridgeBoardWords>().Where(b => b.transform.childCount > 0)
			.OrderBy(b => b.row).FirstOrDefault(b => b.goodQuestionIndex >= 0 == good)?.gameObject;
		Assert.True(Play.Until(() => { ClickIf(Board(false)); return game.life.lifes == 2; }));
		Assert.True(Play.Until(() => { ClickIf(Board(true)); return game.isOver; }, 60));
		Assert.True(game.won);
	}

	[Fact]
	public void CoconutSylableGame_WrongNutCostsALifeThenTheAskedSyllablesWin()
	{
		var game = Play.Load<CoconutSylableGame>(Scenes.CoconutSylableGame);
		Coconut[] Row(bool top) => Object.FindObjectsOfType<Coconut>().Where(n => n.GetComponent<CoconutMouseEvent>() != null == top)
			.OrderBy(n => n.transform.position.x).ToArray();
		GameObject Syllable(Coconut nut) => nut.words[nut.wordSequence.CurrentChildIndex].CurrentChild;
		// Asked in order: the first bottom syllable not yet faded in.
		string Asked() => Row(false).Select(Syllable).FirstOrDefault(s => s.GetComponent<SpriteRenderer>().color.a == 0)?.name;
		// The bottom rows fall 3 units further: the top row lands (0.9 s) and clicks open before the question is asked (1.35 s).
		foreach (var p in game.word3SpawnBottom.Concat(game.word4SpawnBottom)) p.position += Vector3.up * 3;
		Host.Step(1);
		Host.Click(Row(true).First(n => Syllable(n).name != Asked()).gameObject);
		Assert.Equal(2, game.lifeHUD.lifes);
		Host.Step(1);
		Assert.True(Play.Until(() => { ClickIf(Row(true).FirstOrDefault(n => Syllable(n).name == Asked())?.gameObject); return game.isOver; }, 60));
		Assert.True(game.won);
	}

	[Fact]
	public void SpiderHangmanGame_WrongBallCostsALifeThenTheWordsLettersWin()
	{
		var game = Play.Load<SpiderHangmanGame>(Scenes.SpiderHangmanGame);
		// A ball rolling on screen (not caught, not waiting at the spawn) whose letter is or is not in the word.
		GameObject Ball(bool inWord) => Object.FindObjectsOfType<SpiderLetterBall>().FirstOrDefault(b => b.transform.parent == null
			&& Mathf.Abs(b.transform.position.x) < 8 && game.picture.CurrentChild.name.Contains(b.letter.CurrentChild.name) == inWord)?.gameObject;
		Assert.True(Play.Until(() => Ball(false) != null));
		Host.Click(Ball(false));
		Assert.Equal(2, game.lifeHUD.lifes);
		Assert.True(Play.Until(() => { ClickIf(Ball(true)); return game.isOver; }, 90));
		Assert.True(game.won);
	}
}
