/*
 * Builds the paintball scene: two tagged character bodies, a word prefab with good and bad looks,
 * a gun with a bullet prefab, and four boxes on a shelf. The colours constant sets both the
 * bullet's colour children and each box's splash looks, so bullet colour i and splash i share an
 * index.
 */
using EduUtils.Interface;
using EduUtils.Visual;
using UnityEngine;

public static partial class Scenes
{
	/// <summary>
	/// A gun (Gun) left, four boxes (Box_0..3) right, each with a word: aim with point, down/up to
	/// shoot, then touch Bullet(Clone) with a box. Bad-word boxes are the targets.
	/// </summary>
	public static MainGameScript PaintBallMain()
	{
		// Bullet colours and box splashes both use this count. The three BoxPart children use a
		// literal 3 instead.
		const int colours = 3;
		MainCamera();
		var game = Add<PaintBallMain>("Game");
		game.goodFX = Clip("GoodFX");
		game.badFX = Clip("BadFX");
		game.lifeHUD = Lives();
		game.force = 10;
		game.maxRounds = 2;
		game.Characters = Add<ObjectSequence>("Characters", null, -4, -3);
		game.Bodyes = new Transform[2];
		for (int i = 0; i < 2; i++)
		{
			// The bodies are three-look sequences under Character_0 and Character_1, tagged
			// "body", with trigger colliders.
			var body = Seq("Body_" + i, 3, Obj("Character_" + i, game.Characters.transform).transform);
			body.tag = "body";
			body.gameObject.AddComponent<BoxCollider2D>().isTrigger = true;
			game.Bodyes[i] = body.transform;
		}
		// The Words prefab's sequence has two children: "good" with 3 looks first, then "bad" with
		// 4.
		game.Words = Prefab("Words").AddComponent<ObjectSequence>();
		Seq("good", 3, game.Words.transform);
		Seq("bad", 4, game.Words.transform);
		var stars = Prefab("Stars");
		// The particle system is added here on the Stars prefab, and its duration set to 0.5.
		stars.AddComponent<ParticleSystem>().duration = 0.5f;
		game.starsFX = stars.AddComponent<ParticleSystemCleaner>();

		game.gun = Add<GunController>("Gun", null, -7, -1);
		game.gun.origin = Obj("GunOrigin", game.gun.transform, 1, 0).transform;
		game.gun.vel = 1000;
		game.gun.minBottom = -45;
		game.gun.maxTop = 60;
		// The bullet is tagged "bullet" and has a trigger circle collider on a Rigidbody2D. Its
		// ObjectSequence, added last, picks among the Colour_i children.
		var bullet = Prefab("Bullet");
		bullet.tag = "bullet";
		for (int i = 0; i < colours; i++) Obj("Colour_" + i, bullet.transform);
		bullet.AddComponent<Rigidbody2D>();
		bullet.AddComponent<CircleCollider2D>().isTrigger = true;
		bullet.AddComponent<BulletEventSystem>();
		game.gun.Bullet = bullet.AddComponent<ObjectSequence>();

		game.Boxes = new Transform[4];
		// The boxes sit at x 0, 2, 4 and 6, at y 0. Each holds three parts and a splash sequence
		// with one look per colour.
		for (int i = 0; i < game.Boxes.Length; i++)
		{
			var box = Obj("Box_" + i, null, 2 * i, 0).transform;
			for (int c = 0; c < 3; c++) Obj("BoxPart_" + c, box);
			Seq("Splash_" + i, colours, box);
			box.gameObject.AddComponent<PolygonCollider2D>();
			box.gameObject.AddComponent<Rigidbody2D>().gravityScale = 0; // the shelf holds it
			game.Boxes[i] = box;
		}
		return game;
	}
}
