using EduUtils.Interface;
using EduUtils.Visual;
using UnityEngine;

public static partial class Scenes
{
	/// <summary>
	/// The word box (Word_0..13 under WordBox) names the round's word; flags (Flag(Clone)) rise showing
	/// FlagWord_0..13; touch Tarzan with a flag to collect it. A and D (or the arrows) turn Tarzan.
	/// </summary>
	public static MainGameScript BananaRaceGame()
	{
		MainCamera();
		var game = Add<BananaRaceGame>("Game");
		game.goodFX = Clip("GoodFX");
		game.badFX = Clip("BadFX");
		game.wordsSound = Clips("WordFX", 14, 1);
		game.lifeHUD = Lives();
		game.bg = Add<BgRepeater>("Background");
		game.bg.speed = 0.1f;
		game.tarzan = Seq("Tarzan", 3, null, 0, -2);
		game.tarzan.gameObject.AddComponent<BoxCollider2D>();
		game.boxWord = Seq("Word", 14, Obj("WordBox", null, -12, 3.5f).transform);

		var flag = Prefab("Flag");
		flag.AddComponent<BoxCollider2D>().isTrigger = true;
		var words = Seq("FlagWord", 14, flag.transform);
		foreach (Transform word in words.transform)
		{
			word.gameObject.AddComponent<ObjectSequence>();
			for (int i = 0; i < 3; i++) Obj("Look_" + i, word);
		}
		flag.AddComponent<FlagNumberSequence>().FlagWordSequence = words;
		game.FlagWordsPrefab = flag.transform;
		game.starsFX = Prefab("Stars").AddComponent<ParticleSystemCleaner>();
		game.poofFX = Prefab("Poof").AddComponent<ParticleSystemCleaner>();

		game.toAsk = 5;
		game.maxFlagsPerRound = 4;
		game.spawnDelay = 1;
		game.moveDuration = 6;
		return game;
	}
}
