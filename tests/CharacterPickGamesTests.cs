/*
 * Plays the games that start each round by clicking a Player_N character, then checks lives, wins
 * and the end ranking. Wrong picks are made twice in a row to check that a repeated wrong pick
 * costs only one life, then the right objects are clicked until the game ends. Helper functions
 * re-query the scene each call because the shown indices change from round to round.
 */
using System.Linq;
using System.Reflection;
using EduUtils.Visual;
using UnityEngine;
using Xunit;

public class CharacterPickGamesTests
{
	/// <summary>
	/// Lives are read from the LifeHUD on the object named "Lives".
	/// </summary>
	static int Lives() => GameObject.Find("Lives").GetComponent<LifeHUD>().lifes;

	[Fact]
	public void ArrowGame_ZeroScoredCharacterRanksLastAndPickedOneIsIgnored()
	{
		var game = Play.Load<ArrowGame>(Scenes.ArrowGame);
		// A word is right when its slot shows the schema's current index. The clickable object is
		// the current child of the slot's saved ObjectSequence.
		GameObject[] Words(bool right) => game.wordsOnBoard.Where(s => s.gameObject.activeSelf && (s.CurrentChildIndex == game.schema.CurrentChildIndex) == right)
			.Select(s => s.GetCurrentSavedComponent<ObjectSequence>().CurrentChild).ToArray();
		for (int set = 0; set < 3; set++)
		{
			Host.Step(1);
			if (set > 0) { Play.Click("Player_2"); Host.Step(1.5f); }
			// (set + 2) % 3 picks Player_2, then Player_0, then Player_1 for sets 0, 1 and 2.
			Play.Click("Player_" + (set + 2) % 3);
			Host.Step(1.5f);
			if (set == 0)
			{
				// Two wrong words (the repeat is ignored) leave Player_2 with 0 points: it must rank last.
				var bad = Words(false);
				Host.Click(bad[0]);
				Host.Click(bad[0]);
				Host.Click(bad[1]);
				Assert.Equal(1, Lives());
			}
			foreach (var word in Words(true)) { Host.Click(word); Host.Step(2); }
		}
		Assert.True(Play.Until(() => game.isOver));
		Assert.True(game.won);
		// The ranks must show indices 0, 1, 2 in order.
		Assert.Equal(new[] { 0, 1, 2 }, game.endScreen.ranks.Select(r => r.CurrentChildIndex));
	}

	[Fact]
	public void MellalioWordsGame_WrongLilyCostsOneLifeThenAskedGroupWins()
	{
		var game = Play.Load<MellalioWordsGame>(Scenes.MellalioWordsGame);
		// The asked group is read through reflection from the private goodGroupIndex field on
		// every call, since it changes between rounds.
		var asked = typeof(MellalioWordsGame).GetField("goodGroupIndex", BindingFlags.NonPublic | BindingFlags.Instance);
		GameObject[] Lilies(bool right) => game.WaterLily.Where(l => (l.CurrentChildIndex == (int)asked.GetValue(game)) == right).Select(l => l.gameObject).ToArray();
		for (int round = 0; round < 6; round++)
		{
			// On even rounds the character is picked: round / 2 gives Player_0, Player_1 and
			// Player_2 for rounds 0, 2 and 4, clicked until the game accepts input.
			if (round % 2 == 0) Assert.True(Play.Until(() => { Play.Click("Player_" + round / 2); return game.canClick; }));
			Assert.True(Play.Until(() => game.canClick));
			Host.Step(1.5f);
			if (round == 0)
			{
				Host.Click(Lilies(false)[0]);
				Host.Click(Lilies(false)[0]);
				// Two clicks on the same wrong lily leave 2 lives, so only the first one counts.
				Assert.Equal(2, Lives());
			}
			foreach (var lily in Lilies(true)) { Assert.True(Play.Until(() => game.canClick)); Host.Click(lily); }
		}
		Assert.True(Play.Until(() => game.isOver));
		Assert.True(game.won);
	}

	[Fact]
	public void StoneLetterGame_SameTypeTwiceCostsOneLifeThenAlternatingWins()
	{
		var game = Play.Load<StoneLetterGame>(Scenes.StoneLetterGame);
		// The first active stone whose sequence shows the given type.
		GameObject Stone(int type) => game.StoneSequence.First(s => s.gameObject.activeSelf && s.CurrentChildIndex == type).gameObject;
		for (int round = 0; round < 3; round++)
		{
			// The player is clicked repeatedly until input is accepted and all four stones are
			// active again.
			Assert.True(Play.Until(() => { Play.Click("Player_" + round); return game.canClick && game.StoneSequence.All(s => s.gameObject.activeSelf); }));
			for (int n = 0; n < 4; n++)
			{
				if (round == 0 && n == 1)
				{
					Host.Click(Stone(0));
					// Right after the type 0 stone clicked at n = 0, two more type 0 clicks cost
					// just one life. The loop then goes on with type 1, keeping the order 0, 1, 0,
					// 1.
					Host.Click(Stone(0));
					Assert.Equal(2, Lives());
				}
				Host.Click(Stone(n % 2));
			}
		}
		Assert.True(Play.Until(() => game.isOver));
		Assert.True(game.won);
	}

	[Fact]
	public void WordsGroupdDetector_WrongLogCostsOneLifeThenAskedGroupWinsEachRace()
	{
		var game = Play.Load<WordsGroupdDetector>(Scenes.WordsGroupdDetector);
		// Logs come in pairs, one pair per row: Skip(2 * row).Take(2) selects row 1 as elements 2
		// and 3. Of the two, the one whose index matches the asked word group is the right one.
		GameObject Log(int row, bool right) => game.LogsWordsSequence.Skip(2 * row).Take(2).First(l => (l.CurrentChildIndex == game.WordGroups.CurrentChildIndex) == right).gameObject;
		Host.Step(0.1f);
		for (int race = 0; race < 3; race++)
		{
			// The selector comes back while the fade still runs; the pick is made at once.
			Assert.True(Play.Until(() => game.animal.gameObject.activeSelf));
			Play.Click("Player_" + race);
			// The wait also needs the first log's PolygonCollider2D to be enabled before clicking.
			Assert.True(Play.Until(() => game.canClick && game.LogsWordsSequence[0].GetComponent<PolygonCollider2D>().enabled));
			if (race == 0)
			{
				Host.Click(Log(0, false));
				Host.Click(Log(0, false));
				Assert.Equal(2, Lives());
			}
			for (int row = 0; row < 3; row++)
			{
				Assert.True(Play.Until(() => game.canClick));
				Host.Click(Log(row, true));
			}
		}
		Assert.True(Play.Until(() => game.isOver));
		Assert.True(game.won);
	}
}
