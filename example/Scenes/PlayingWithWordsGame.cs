using EduUtils.Interface;
using EduUtils.Visual;
using UnityEngine;

public static partial class Scenes
{
	/// <summary>
	/// Four platforms (Platform_0..3) each show one of 23 pictures, Pic_0..Pic_22, never the same
	/// one twice, so `click Pic_k` picks the platform showing k. Pick them in ascending order; each
	/// right pick is carried to a top slot (Slot_0..3), a wrong one has the chameleon eat the firefly.
	/// </summary>
	public static MainGameScript PlayingWithWordsGame()
	{
		MainCamera();
		var game = Add<PlayingWithWordsGame>("Game");
		game.ClickFX = Clip("ClickFX", 0.1f);
		game.GoodFX = Clip("GoodFX");
		game.BadFX = Clip("BadFX");
		game.lifeHud = Lives();
		game.Licurici = Obj("Firefly", null, 0, 0).transform;
		var body = Obj("ChameleonBody", null, 11, -1).transform;
		game.Cameleon = Seq("Chameleon", 2, body);
		game.Tongue = Obj("Tongue", body, -1, 0).transform;
		game.Tongue.gameObject.SetActive(false);
		game.Platforms = new GameObject[4];
		game.TopWordsSequence = new ObjectSequence[4];
		for (int i = 0; i < 4; i++)
		{
			game.Platforms[i] = Obj("Platform_" + i, null, -6 + 4 * i, -3);
			game.Platforms[i].AddComponent<PolygonCollider2D>();
			var pictures = Add<ObjectSequence>("Pictures_" + i, game.Platforms[i].transform);
			for (int k = 0; k < 23; k++) Obj("Pic_" + k, pictures.transform);
			game.TopWordsSequence[i] = Seq("Slot_" + i, 23, null, -4.5f + 3 * i, 3.5f);
		}
		game.mSpeed = 10;
		game.tongueSpeed = 15;
		return game;
	}
}
