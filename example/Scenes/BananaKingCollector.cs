/*
 * Builds the banana scene: Tarzan with an Animator and a head, a basket, a banana prefab with good
 * and bad looks, and three trees. Each tree holds a banana spot and a 27-child sentence sequence.
 * Tuning values are set at the end.
 */
using EduUtils.Interface;
using EduUtils.Visual;
using UnityEngine;

public static partial class Scenes
{
	/// <summary>Three trees (Tree_0..2); click the one showing a good sentence (child 0..9).</summary>
	public static MainGameScript BananaKingCollector()
	{
		MainCamera();
		var game = Add<BananaKingCollector>("Game");
		game.lifeHud = Lives();
		game.ClickFX = Clip("ClickFX", 0.1f);
		game.GoodFX = Clip("GoodFX");
		game.BadFX = Clip("BadFX");
		game.Tarzan = Obj("Tarzan", null, -8, -3).transform;
		game.Tarzan.gameObject.AddComponent<Animator>();
		game.Cos = Obj("Cos", null, 8, -3).transform;
		game.Head = Obj("Head", game.Tarzan, 0, 1).transform;
		// The prefab's ObjectSequence holds two looks in order: Banana_Good is child 0 and
		// Banana_Bad is child 1.
		game.Banana = Prefab("Banana").AddComponent<ObjectSequence>();
		Obj("Banana_Good", game.Banana.transform);
		Obj("Banana_Bad", game.Banana.transform);
		game.Banane = new Transform[3];
		game.TreeSentenceSequence = new ObjectSequence[3];
		for (int i = 0; i < 3; i++)
		{
			// The tree bases stand at x -5, 0 and 5. Their banana spot and sentence sequence are
			// their children, so both move with them.
			var tree = Obj("TreeBase_" + i, null, -5 + 5 * i, 0).transform;
			game.Banane[i] = Obj("Bananas_" + i, tree, 0, 2).transform;
			game.TreeSentenceSequence[i] = Seq("Tree_" + i, 27, tree);
			// The polygon collider on the sentence sequence, not the tree base, is what a click on
			// Tree_i hits.
			game.TreeSentenceSequence[i].gameObject.AddComponent<PolygonCollider2D>();
		}
		game.ToAsk = 3;
		game.posY = 2;
		game.d = 0.5f;
		game.str = 30;
		game.vibr = 10;
		return game;
	}
}
