using EduUtils.Interface;
using EduUtils.Visual;
using UnityEngine;

public static partial class Scenes
{
	/// <summary>
	/// The boy runs over Ground while the background scrolls: click (any object) or Space jumps, touch
	/// Boy with Ground or Grass to land; Obstacle_0..2 cost a life, Coin_0..2 give a star.
	/// </summary>
	public static MainGameScript TarzanJumping()
	{
		MainCamera();
		var game = Add<TarzanJumping>("Game");
		game.boomFX = Clip("BoomFX");
		game.jumpFX = Clip("JumpFX");
		game.goodFX = Clip("GoodFX");

		var bg = Obj("Background").transform;
		Body(Obj("Ground", bg, 0, -4), "ground");
		Body(Obj("Grass", bg, 20, -4), "grass");
		for (int i = 0; i < 3; i++)
		{
			Body(Obj("Obstacle_" + i, bg, 10 + 20 * i, -3), "obstacle");
			Body(Obj("Coin_" + i, bg, 15 + 20 * i, 0), "coin").isTrigger = true;
		}

		var boy = Add<TarzanJumpController>("Boy", null, -5, -3);
		boy.mainScript = game;
		boy.lifeHUD = Lives();
		boy.boyAnimator = boy.gameObject.AddComponent<Animator>();
		boy.boyRigidbody2D = boy.gameObject.AddComponent<Rigidbody2D>();
		// No ground holds him in the stand-in, so the body keeps its height; landings come by touch.
		boy.boyRigidbody2D.constraints = RigidbodyConstraints2D.FreezePositionY | RigidbodyConstraints2D.FreezeRotation;
		boy.boyBoxCollider2D = boy.gameObject.AddComponent<BoxCollider2D>();
		boy.bgTransform = bg;
		boy.cloudsTransform = Obj("Clouds", null, 0, 4).transform;
		boy.progressBarTarnsform = Obj("ProgressBar", null, 0, 4.5f).transform;
		boy.progressBarTarnsform.localScale = new Vector3(1, 0, 1);
		boy.bgMoveSpeed = 20;
		boy.bgMoveEndX = -60;
		boy.explosionEffectPrefab = Prefab("Explosion").AddComponent<ParticleSystemCleaner>();
		boy.goodEffectPrefab = Prefab("Star").AddComponent<ParticleSystemCleaner>();
		return game;

		Collider2D Body(GameObject g, string tag)
		{
			g.tag = tag;
			return g.AddComponent<BoxCollider2D>();
		}
	}
}
