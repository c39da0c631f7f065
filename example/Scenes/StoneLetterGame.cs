using EduUtils.Interface;
using EduUtils.Visual;
using UnityEngine;

public static partial class Scenes
{
	/// <summary>Pick a character (Player_0..2), then clear the four stones (Stone_0..3) alternating vowel and
	/// consonant; each stone shows a letter (A, E, I or B, C, D, clickable by name). Three rounds, then the podium.</summary>
	public static MainGameScript StoneLetterGame()
	{
		MainCamera();
		var game = Add<StoneLetterGame>("Game");
		Set(game, "life", Lives());
		game.goodFX = Clip("GoodFX");
		game.badFX = Clip("BadFX");
		game.selector = Selector();
		game.poofFX = Prefab("Poof").AddComponent<ParticleSystemCleaner>();
		game.AnimalSequence = Add<ObjectSequence>("Animals", null, -7, 1);
		foreach (var animal in new[] { "Bear", "Fox", "Owl" }) Seq(animal, 3, game.AnimalSequence.transform);
		game.StoneSequence = new ObjectSequence[4];
		for (int i = 0; i < 4; i++)
		{
			game.StoneSequence[i] = Add<ObjectSequence>("Stone_" + i, null, -3 + 2 * i, -3);
			game.StoneSequence[i].gameObject.AddComponent<BoxCollider2D>();
			foreach (var letters in new[] { "AEI", "BCD" })
			{
				var type = Add<ObjectSequence>(letters == "AEI" ? "Vowels" : "Consonants", game.StoneSequence[i].transform);
				foreach (char letter in letters) Obj(letter.ToString(), type.transform).AddComponent<BoxCollider2D>();
			}
		}
		game.Podium = Obj("Podium").transform;
		for (int i = 0; i < 3; i++) Seq("Place_" + i, 3, game.Podium, -4 + 4 * i);
		game.Podium.gameObject.SetActive(false);
		return game;
	}
}
