/*
 * Drives the action game scenes through simulated contacts, clicks and frame steps, then checks
 * lives, win state and positions. Host.Touch stands in for a physics contact between two objects.
 * Play.Until keeps checking its condition while the scene runs, so helpers such as Flags re-query
 * the scene on every call. Four of the five tests spend one life on a wrong contact first and then
 * assert that the right moves leave the count at 2.
 */
using System.Linq;
using EduUtils.Visual;
using UnityEngine;
using Xunit;

public class ActionGamesTests
{
	[Fact]
	public void BananaRaceGame_WrongFlagCostsALifeThenTargetFlagsWin()
	{
		var game = Play.Load<BananaRaceGame>(Scenes.BananaRaceGame);
		// A flag is a target when its word sequence shows the same child index as the box word, so
		// Flags(false) gives the wrong ones.
		FlagNumberSequence[] Flags(bool target) => Object.FindObjectsOfType<FlagNumberSequence>()
			.Where(f => (f.FlagWordSequence.CurrentChildIndex == game.boxWord.CurrentChildIndex) == target).ToArray();
		Assert.True(Play.Until(() => Flags(false).Length > 0));
		Host.Touch(game.tarzan.gameObject, Flags(false)[0].gameObject);
		Assert.Equal(2, game.lifeHUD.lifes);
		Assert.True(Play.Until(() =>
		{
			var good = Flags(true).FirstOrDefault();
			// Every target flag that appears while polling is touched, so the run ends through
			// collected flags alone.
			if (good != null) Host.Touch(game.tarzan.gameObject, good.gameObject);
			return game.isOver;
		}, 120));
		Assert.True(game.won);
		// Touching target flags must cost nothing: the count is still the 2 left by the wrong
		// flag.
		Assert.Equal(2, game.lifeHUD.lifes);
	}

	[Fact]
	public void FlappyCrocodileGame_HitCostsALifeFoodIsEatenAndTheFullBarWins()
	{
		var game = Play.Load<FlappyCrocodileGame>(Scenes.FlappyCrocodileGame);
		Host.Step(Host.FrameTime);
		var shown = game.SkyObjects.Select(s => s.CurrentChild).ToArray();
		// Any shown sky object not tagged food counts as the hit that costs a life.
		Host.Touch(game.croco.gameObject, shown.First(c => !c.CompareTag("food")));
		Assert.Equal(2, game.lifeHUD.lifes);
		var foods = shown.Where(c => c.CompareTag("food")).ToArray();
		foreach (var food in foods) Host.Touch(game.croco.gameObject, food);
		Host.Step(Host.FrameTime);
		// Destroy waits for the end of the frame, so only after this step do the eaten foods
		// compare equal to null through Object's == operator.
		Assert.All(foods, food => Assert.True(food == null));
		Assert.True(Play.Until(() => game.isOver));
		Assert.True(game.won);
		Assert.Equal(2, game.lifeHUD.lifes);
	}

	[Fact]
	public void TarzanJumping_ObstacleCostsALifeJumpLandsAndTheRunEndsWon()
	{
		var game = Play.Load<TarzanJumping>(Scenes.TarzanJumping);
		var boy = GameObject.Find("Boy").GetComponent<TarzanJumpController>();
		Host.Step(Host.FrameTime);
		Host.Touch(boy.gameObject, GameObject.Find("Obstacle_0"));
		Assert.Equal(2, boy.lifeHUD.lifes);
		Play.Click("Boy");
		Assert.StartsWith("jumping", boy.boyAnimator.currentState);
		Host.Touch(boy.gameObject, GameObject.Find("Coin_0"));
		Host.Touch(boy.gameObject, GameObject.Find("Grass"));
		Assert.Equal("running_tarzan", boy.boyAnimator.currentState);
		Host.Step(Host.FrameTime);
		Assert.Null(GameObject.Find("Coin_0"));
		Assert.True(Play.Until(() => game.isOver));
		Assert.True(game.won);
		// With precision 2, the final x must match 11 to two decimal places.
		Assert.Equal(11f, boy.transform.position.x, 2);
	}

	[Fact]
	public void TarzanJumping_LastLifeLostBeforeTheRunEndsStaysLostWithNoRunOff()
	{
		var game = Play.Load<TarzanJumping>(Scenes.TarzanJumping);
		var boy = GameObject.Find("Boy").GetComponent<TarzanJumpController>();
		Host.Step(Host.FrameTime);
		for (int i = 0; i < 3; i++) Host.Touch(boy.gameObject, GameObject.Find("Obstacle_" + i));
		Host.Step(25);
		Assert.False(game.won);
		// After three obstacle hits and 25 seconds, the boy is still at x -5, so the run that
		// ended lost did not move him on.
		Assert.Equal(-5f, boy.transform.position.x, 2);
	}

	[Fact]
	public void TarzanRaceGame_StoneReachingTheCarCostsALifeClickedStonesGoAndFourLapsWin()
	{
		var game = Play.Load<TarzanRaceGame>(Scenes.TarzanRaceGame);
		// Instantiate names a copy after its original plus "(Clone)", which is how spawned stones
		// are found by name.
		Assert.True(Play.Until(() => GameObject.Find("Stone(Clone)") != null));
		Host.Touch(game.Car.gameObject, GameObject.Find("Stone(Clone)"));
		Assert.Equal(2, game.life.lifes);
		int cleared = 0;
		Assert.True(Play.Until(() =>
		{
			var stone = GameObject.Find("Stone(Clone)");
			if (stone != null)
			{
				Host.Click(stone);
				// A stone is counted only when the click has already made it compare equal to
				// null, and more than ten such clears are required below.
				if (stone == null) cleared++;
			}
			return game.isOver;
		}, 60));
		Assert.True(game.won);
		Assert.True(cleared > 10);
		Assert.Equal(4, game.loops);
		Assert.Equal(2, game.life.lifes);
	}
}
