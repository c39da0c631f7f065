using EduUtils.Interface;
using EduUtils.Visual;
using UnityEngine;

public static partial class Scenes
{
	/// <summary>
	/// The lion launches the Hedgehog when the mouse is released (down, point, up); then touch
	/// Hedgehog with the level's Gate (next level), Obstacle (a life) or Springboard. Reload resets it.
	/// </summary>
	public static MainGameScript HedgehodManager()
	{
		MainCamera();
		// The manager comes first: its Start adds the reload button's MouseEventSystem the lion reads.
		var game = Add<HedgehodManager>("Game");
		game.goodFX = Clip("GoodFX");
		game.badFX = Clip("BadFX");
		game.life = Lives();
		game.toAsk = 2;
		game.reloadButton = Obj("Reload", null, 8, 4);
		game.reloadButton.AddComponent<BoxCollider2D>();
		game.projectile = Add<HedgehodProjectile>("Hedgehog", null, -7.41f, -4.39f);
		game.projectile.jumpPower = 8;
		game.projectile.gameObject.AddComponent<Rigidbody2D>();
		game.projectile.gameObject.AddComponent<CircleCollider2D>();
		game.lion = Add<HedgehogLion>("Lion", null, -8.5f, -3.5f);
		game.lion.gameObject.AddComponent<Animator>();
		game.lion.projectile = game.projectile;
		game.lion.restartButton = game.reloadButton;
		game.levels = Add<ObjectSequence>("Levels");
		for (int i = 0; i < game.toAsk; i++)
		{
			var level = Obj("Level_" + i, game.levels.transform).transform;
			void Trigger(string name, string tag, float x, float y)
			{
				var g = Obj(name, level, x, y);
				g.tag = tag;
				g.AddComponent<BoxCollider2D>().isTrigger = true;
			}
			Trigger("Gate", "poarta", 6, 2 - 2 * i);
			Trigger("Obstacle", "obstacle", 1 + i, 1);
			Trigger("Springboard", "trambulina", 3, -4);
		}
		var trajectory = Add<HedgehodTrajectory>("Trajectory");
		trajectory.lion = game.lion;
		trajectory.trajectoryDotPrefab = Prefab("Dot");
		trajectory.projectileX = -7.41f;
		trajectory.projectileY = -4.39f;
		trajectory.spaceBetweenDots = 0.1f;
		var walker = Add<HedgehogSpawner>("Walker", null, 0, -4.5f);
		walker.gameObject.AddComponent<Rigidbody2D>().isKinematic = true; // moved by its tween
		return game;
	}
}
