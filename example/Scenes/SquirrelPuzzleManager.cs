using System.Collections.Generic;
using EduUtils.Interface;
using EduUtils.Visual;
using UnityEngine;

public static partial class Scenes
{
	/// <summary>
	/// Two levels (Level_0, Level_1); character i shows one of rhino{i}, squirrel{i}, zebra{i}.
	/// Drag a line (point, down, point, up), click start, then touch the squirrel and ghinda,
	/// the two zebras, and each rhino with mud.
	/// </summary>
	public static MainGameScript SquirrelPuzzleManager()
	{
		GameObject Body(string name, Transform parent, float x, float y, string tag, bool trigger = false)
		{
			var g = Obj(name, parent, x, y);
			g.tag = tag;
			g.AddComponent<BoxCollider2D>().isTrigger = trigger;
			return g;
		}

		MainCamera();
		var game = Add<SquirrelPuzzleManager>("Game");
		game.goodFX = Clip("GoodFX");
		game.badFX = Clip("BadFX");
		game.buttonStart = Body("start", null, 7.5f, -4, "Untagged");
		game.buttonRestart = Body("restart", null, 7.5f, -2.5f, "Untagged");
		game.lineManager = new GameObject("Lines");
		var draw = game.lineManager.AddComponent<DrawLine>();
		draw.lineRendererPrefab = Prefab("Line").AddComponent<LineRenderer>();
		draw.linesRendererList = new List<GameObject>();
		game.lineManager.AddComponent<LineCollider>().lineColliderPrefab = Prefab("LineCollider");
		game.life = Lives();
		game.toAsk = 2;
		game.levels = Add<ObjectSequence>("Levels");
		var splash = Prefab("Splash").AddComponent<Animator>();
		string[] kinds = { "rhino", "squirrel", "zebra" };
		// Per level, the kind index of each character: 0 rhino, 1 squirrel, 2 zebra.
		foreach (var level in new[] { new[] { 1, 2, 2, 0 }, new[] { 2, 0, 2, 1, 0 } })
		{
			var l = Add<SquirrelPuzzleLevel>("Level_" + game.levels.transform.childCount, game.levels.transform);
			l.mudSplash = splash;
			l.characters = new ObjectSequence[level.Length];
			for (int i = 0; i < level.Length; i++)
			{
				var c = l.characters[i] = Add<ObjectSequence>("character" + i, l.transform, -6 + 3 * i, 2);
				foreach (var kind in kinds)
					Body(kind + i, c.transform, 0, 0, kind).AddComponent<Rigidbody2D>().constraints = RigidbodyConstraints2D.FreezePosition;
				c.CurrentChildIndex = level[i];
			}
			l.ghinda = Body("ghinda", l.transform, 6, -1, "ghinda", true).transform;
			Body("mud", l.transform, 0, -4, "mud");
		}
		return game;
	}
}
