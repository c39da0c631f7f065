/*
 * Plays the sorting and path scenes by clicking objects named by index or by cell. State is read
 * from sequences, colliders and, for ParrotFeatherGame, a private canClick field. Each test first
 * makes a mistake to check that it costs one life, then plays the correct moves until isOver, and
 * asserts a win.
 */
using System;
using System.Linq;
using System.Reflection;
using EduUtils.Visual;
using UnityEngine;
using Xunit;

public class SortingGamesTests
{
	[Fact]
	public void ParrotFeatherGame_WrongParrotCostsOneLifeThenRightOnesWin()
	{
		var game = Play.Load<ParrotFeatherGame>(Scenes.ParrotFeatherGame);
		// canClick is not public here, so readiness is read through reflection.
		var canClick = typeof(ParrotFeatherGame).GetField("canClick", BindingFlags.NonPublic | BindingFlags.Instance);
		bool Ready() => (bool)canClick.GetValue(game);
		// The right parrot is the one whose currently selected answer sits on child index 0.
		int Right() => Array.FindIndex(game.variante, p => p.answers[p.answerSequence.CurrentChildIndex].CurrentChildIndex == 0);
		Assert.True(Play.Until(Ready));
		Play.Click("Parrot_" + (Right() + 1) % 3);
		// The repeated wrong click leaves lives at 2, so it is charged only once.
		Play.Click("Parrot_" + (Right() + 1) % 3);
		Assert.Equal(2, game.lifeHUD.lifes);
		while (!game.isOver)
		{
			Assert.True(Play.Until(() => Ready() || game.isOver));
			if (!game.isOver) Play.Click("Parrot_" + Right());
		}
		Assert.True(game.won);
	}

	[Fact]
	public void PlayingWithWordsGame_WrongPickIsEatenOnceThenAscendingPicksWin()
	{
		var game = Play.Load<PlayingWithWordsGame>(Scenes.PlayingWithWordsGame);
		var platforms = Enumerable.Range(0, game.Platforms.Length);
		int Shown(int i) => game.Platforms[i].GetComponentInChildren<ObjectSequence>().CurrentChildIndex;
		bool Open(int i) => game.Platforms[i].GetComponent<PolygonCollider2D>().enabled;
		Host.Step(0.1f);
		// Picks are expected in ascending order, so the platform with the largest shown index is a
		// wrong first pick.
		int largest = platforms.OrderBy(Shown).Last();
		Play.Click("Platform_" + largest);
		Assert.True(Play.Until(() => game.canClick));
		Assert.Equal(2, game.lifeHud.lifes);
		Play.Click("Platform_" + largest);
		// The repeat pick of that platform costs no life and leaves input open.
		Assert.True(game.canClick);
		while (!game.isOver)
		{
			Assert.True(Play.Until(() => (game.canClick && platforms.Any(Open)) || game.isOver));
			// Open platforms are the ones whose collider is still enabled; the smallest shown
			// value among them is clicked.
			if (!game.isOver) Play.Click("Platform_" + platforms.Where(Open).OrderBy(Shown).First());
		}
		Assert.True(game.won);
	}

	[Fact]
	public void ElefantController_RunningOutOfStepsResetsTheLevelThenPoolsWin()
	{
		var game = Play.Load<ElefantController>(Scenes.ElefantController);
		void Walk(params string[] cells)
		{
			// Each click is followed by 0.6 s so the move can finish before the next cell.
			foreach (var c in cells) { Play.Click(c); Host.Step(0.6f); }
		}
		Host.Step(0.1f);
		// This three-cell walk uses up the steps: it costs a life, and the 2 s step after it lets
		// the level reset.
		Walk("L0_1_1", "L0_1_0", "L0_2_0");
		Assert.Equal(2, game.lifeHUD.lifes);
		Host.Step(2);
		Walk("L0_0_1", "L0_0_2", "L0_1_2", "L0_2_2");
		Assert.True(Play.Until(() => GameObject.Find("L1_1_0") != null));
		Walk("L1_1_0", "L1_2_0");
		Assert.True(Play.Until(() => game.isOver));
		Assert.True(game.won);
	}
}
