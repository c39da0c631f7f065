/*
 * Builds the lily pad word game: a character selector, a final stage with three ranks, question
 * clips per word group, six lilies, three animated characters, a frog prefab and a poof effect.
 * Each lily carries a sequence for each of the three groups. Each of those holds three clickable
 * words named after the group, so those names show up in Find's list of choices.
 */
using EduUtils.Interface;
using EduUtils.Visual;
using UnityEngine;

public static partial class Scenes
{
	/// <summary>Pick a character (Player_0..2); the log names the asked group (Fruits, Animals or Colors), and three of
	/// the six lilies (Lily_0..5) show one of its words (named &lt;Group&gt;_&lt;i&gt;, clickable by name). Two rounds per
	/// character, then the stage.</summary>
	public static MainGameScript MellalioWordsGame()
	{
		MainCamera();
		var game = Add<MellalioWordsGame>("Game");
		Set(game, "life", Lives());
		game.goodFX = Clip("GoodFX");
		game.badFX = Clip("BadFX");
		game.reloadButton = Obj("Reload", null, 7, 4);
		game.reloadButton.AddComponent<BoxCollider2D>();
		game.SelectorMain = Selector();
		game.stage = Add<MellalioStage>("Stage");
		// The stage's three character entries and ranks line up by index. The ranks stand at x -4,
		// 0 and 4, and the stage starts inactive.
		game.stage.characters = new[] { new MellalioCharacters(), new MellalioCharacters(), new MellalioCharacters() };
		game.stage.ranks = new ObjectSequence[3];
		for (int i = 0; i < 3; i++) game.stage.ranks[i] = Seq("Rank_" + i, 3, game.stage.transform, -4 + 4 * i);
		game.stage.gameObject.SetActive(false);
		string[] groups = { "Fruits", "Animals", "Colors" };
		game.questionsFX = new AudioArray[groups.Length];
		// Each group has its own AudioArray of question clips, in the same order as groups.
		for (int g = 0; g < groups.Length; g++) game.questionsFX[g] = new AudioArray { sounds = Clips("Ask" + groups[g], 2, 1) };
		game.WaterLily = new ObjectSequence[6];
		for (int i = 0; i < 6; i++)
		{
			// The lilies stand at x -5 to 5, two units apart, at y -3.
			game.WaterLily[i] = Add<ObjectSequence>("Lily_" + i, null, -5 + 2 * i, -3);
			game.WaterLily[i].gameObject.AddComponent<BoxCollider2D>();
			// Both the lily and each of its nine words get a collider, so either can be clicked by
			// name.
			foreach (var group in groups)
				foreach (var word in Seq(group, 3, game.WaterLily[i].transform).children) word.AddComponent<BoxCollider2D>();
		}
		game.Characters = Add<ObjectSequence>("Characters", null, -7, 1);
		for (int i = 0; i < 3; i++)
		{
			// Each character gets a Hand and an InstancePoint child, placed relative to itself.
			var anim = Add<CharacterAnimController>("Char_" + i, game.Characters.transform);
			anim.Hand = Obj("Hand", anim.transform, 0.5f, 0).transform;
			anim.InstancePoint = Obj("Point", anim.transform, 0, -1).transform;
		}
		game.Frog = Prefab("Frog").transform;
		game.poofFX = Prefab("Poof").AddComponent<ParticleSystemCleaner>();
		// Two games for each of three characters gives six, the same as toAsk.
		game.gamesPerCharacter = 2;
		game.toAsk = 6;
		return game;
	}
}
