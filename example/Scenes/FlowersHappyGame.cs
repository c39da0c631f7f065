using EduUtils.Interface;
using EduUtils.Visual;
using UnityEngine;

public static partial class Scenes
{
	/// <summary>
	/// Three flowers (Flower_0..2, click to hear their clip) each showing a picture Pic_0..42, and
	/// check buttons Check_0..2 below them. After the right check button the trunk lets fall
	/// Drop(Clone): `touch Drop(Clone) Flower_i` waters the flower.
	/// </summary>
	public static MainGameScript FlowersHappyGame()
	{
		MainCamera();
		var game = Add<FlowersHappyGame>("Game");
		game.lifeHUD = Lives();
		game.FlowersClips = Clips("FlowerClip", 43);
		game.GoodFX = Clip("GoodFX");
		game.BadFX = Clip("BadFX");
		game.Flowers = new ObjectSequence[3];
		game.FlowerSequence = new ObjectSequence[3];
		game.CheckButtons = new GameObject[3];
		for (int i = 0; i < 3; i++)
		{
			var stand = Obj("FlowerStand_" + i, null, -5 + 5 * i, -8.12f).transform;
			game.Flowers[i] = Seq("Flower_" + i, 3, stand);
			game.Flowers[i].gameObject.AddComponent<PolygonCollider2D>();
			game.FlowerSequence[i] = Add<ObjectSequence>("Picture_" + i, stand, 0, 1.5f);
			for (int k = 0; k < 43; k++) Obj("Pic_" + k, game.FlowerSequence[i].transform);
			game.CheckButtons[i] = Obj("Check_" + i, null, -5 + 5 * i, -4.5f);
			game.CheckButtons[i].AddComponent<CircleCollider2D>();
		}
		game.Trompa = Obj("Trompa", null, 0, 7.15f).transform;
		Obj("TrompaTip", game.Trompa, 0, -1);
		game.Picatura = Prefab("Drop").transform;
		game.Picatura.gameObject.AddComponent<CircleCollider2D>().isTrigger = true;
		game.HoneyGroupSequence = Seq("HoneyGroup", 5, null, 7, 4);
		return game;
	}
}
