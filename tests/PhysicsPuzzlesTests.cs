/*
 * Plays the physics puzzle scenes by sending simulated touches, clicks and mouse drags through
 * Host, and by polling state with Play.Until. The parrot test steps through each interactive part
 * in turn, forces a death to check that the level is rebuilt, and finally reaches Finish. The
 * squirrel test draws a line, costs one life by dropping the squirrel in mud, and then clears
 * every level with the same drawn line and the same touches.
 */
using System.Linq;
using EduUtils.Visual;
using UnityEngine;
using Xunit;

public class PhysicsPuzzlesTests
{
	static GameObject Find(string name) => GameObject.Find(name);

	/// <summary>
	/// Looks both objects up by name, so each must be active and uniquely named when the touch
	/// happens.
	/// </summary>
	static void Touch(string a, string b) => Host.Touch(Find(a), Find(b));

	/// <summary>Presses at one world point, drags to the other and releases.</summary>
	static void Drag(float x0, float y0, float x1, float y1)
	{
		// Each phase (press, move, release) gets its own frame, so the scene sees the press at the
		// first point before the pointer moves.
		Host.MouseAt(new Vector3(x0, y0));
		Host.Mouse(0, true);
		Host.Step(Host.FrameTime);
		Host.MouseAt(new Vector3(x1, y1));
		Host.Step(Host.FrameTime);
		Host.Mouse(0, false);
		Host.Step(Host.FrameTime);
	}

	[Fact]
	public void HappyParrot_PartsWork_DeathAndReloadRebuild_FinishWins()
	{
		var game = Play.Load<HappyParrotMainScript>(Scenes.HappyParrotMainScript);
		var parrot = game.parrot;
		var body = parrot.GetComponent<Rigidbody2D>();
		// Waits until the parrot is active and falling, so that the board bounce can be measured
		// as a change to upward velocity.
		Assert.True(Play.Until(() => parrot.gameObject.activeSelf && body.velocity.y < 0));
		Touch("papagal", "star");
		Touch("papagal", "board");
		Assert.True(body.velocity.y > 0);
		Assert.True(Play.Until(() => Find("star") == null));

		Play.Click("fan");
		Assert.NotNull(Find("wind"));
		Play.Click("fan");
		Assert.Null(Find("wind"));
		Play.Click("button");
		// Two clicks open door_0 and leave the button's sequence on index 1.
		Play.Click("button");
		Assert.Null(Find("door_0"));
		Assert.Equal(1, Find("button").GetComponent<ObjectSequence>().CurrentChildIndex);

		Touch("papagal", "Chain");
		Assert.Equal("lastChain", parrot.transform.parent.name);
		// The drag across the chain spawns a "Cut(Clone)" object; touching it to the chain frees
		// the parrot and turns its physics back on.
		Drag(-1, 3.5f, 1, 2.5f);
		Touch("Cut(Clone)", "Chain");
		Assert.Null(parrot.transform.parent);
		Assert.True(body.simulated);

		// The mistake: the obstacle kills the parrot and the level is rebuilt, star and all.
		Touch("papagal", "obstacle");
		Assert.True(parrot.isKilled);
		// The kill is followed by a rebuild that restores the star collected earlier.
		Assert.True(Play.Until(() => !parrot.isKilled && Find("star") != null));
		Host.Step(0.1f);
		Touch("bomb", "obstacle");
		Assert.True(Play.Until(() => Find("obstacle") == null && Find("bomb") == null));
		// Reload brings back the obstacle that the bomb destroyed.
		Play.Click("reload");
		Assert.True(Play.Until(() => Find("obstacle") != null));
		Assert.True(Play.Until(() => Find("rock") == null));

		Touch("papagal", "Finish");
		Assert.False(game.canClick);
		Assert.True(Play.Until(() => game.isOver));
		Assert.True(game.won);
	}

	[Fact]
	public void SquirrelPuzzle_SquirrelInMudCostsALife_ThenBothLevelsWin()
	{
		var game = Play.Load<SquirrelPuzzleManager>(Scenes.SquirrelPuzzleManager);
		var lines = game.lineManager.GetComponent<LineCollider>();
		GameObject[] Shown() => game.levels.CurrentChild.GetComponent<SquirrelPuzzleLevel>().characters.Select(c => c.CurrentChild).ToArray();
		GameObject[] Kind(string tag) => Shown().Where(c => c.tag == tag).ToArray();
		Host.Step(0.1f);
		// The horizontal drag from x=-4 to 4 leaves exactly one line collider.
		Drag(-4, 0, 4, 0);
		Assert.Single(lines.linesColliderList);
		Play.Click("start");
		Host.Touch(Kind("squirrel")[0], Find("mud"));
		// Losing the squirrel costs a life and also wipes the drawn lines, so each level has to be
		// drawn again.
		Assert.Equal(2, game.life.lifes);
		Assert.Empty(lines.linesColliderList);

		// Every pass solves the current level: it draws the line, starts, and makes the success
		// touches for squirrel, zebras and rhinos. It then waits for the level index to rise or
		// the game to end.
		while (!game.isOver)
		{
			int level = game.currentLevel;
			Drag(-4, 0, 4, 0);
			Play.Click("start");
			Host.Touch(Kind("squirrel")[0], Find("ghinda"));
			Host.Touch(Kind("zebra")[0], Kind("zebra")[1]);
			foreach (var rhino in Kind("rhino")) Host.Touch(rhino, Find("mud"));
			Assert.True(Play.Until(() => game.currentLevel > level || game.isOver));
			Host.Step(0.5f); // the level changes under the fade, then it uncovers
		}
		Assert.True(game.won);
		// The success touches cost no life, so the count is still the 2 left after the mud.
		Assert.Equal(2, game.life.lifes);
	}
}
