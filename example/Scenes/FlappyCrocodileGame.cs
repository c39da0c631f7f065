/*
 * Builds the flappy crocodile scene: three sky slots, a progress bar, a bird spawner, the
 * crocodile with head, bodies and wings, and three particle prefabs. Every sky look and the bird
 * prefab goes through the local Trigger helper. Trigger gives each one a tag and a trigger
 * collider, so contacts with Croco are told apart by tag.
 */
using EduUtils.Interface;
using EduUtils.Visual;
using UnityEngine;

public static partial class Scenes
{
	/// <summary>
	/// Three sky objects (Sky_0..2) each show one of Food_i, Cloud_i, Bird_i; touch Croco with food to
	/// eat it, a cloud or a bird (also Bird(Clone) from the spawner) costs a life. Won when the bar fills.
	/// </summary>
	public static MainGameScript FlappyCrocodileGame()
	{
		MainCamera();
		var game = Add<FlappyCrocodileGame>("Game");
		game.goodFX = Clip("GoodFX");
		game.badFX = Clip("BadFX");
		game.lifeHUD = Lives();
		var sky = Obj("Sky").transform;
		game.SkyObjects = new ObjectSequence[3];
		for (int i = 0; i < 3; i++)
		{
			// The slots sit at x -5, 0 and 5, at y 2. Each one is an ObjectSequence whose children
			// are, in order, Food_i, Cloud_i and Bird_i.
			var s = game.SkyObjects[i] = Add<ObjectSequence>("Sky_" + i, sky, -5 + 5 * i, 2);
			// The tag is the lower-cased kind, so Food_1 is tagged "food".
			foreach (var kind in new[] { "Food", "Cloud", "Bird" }) Trigger(Obj(kind + "_" + i, s.transform), kind.ToLower());
		}
		var bar = Obj("Bar", null, 8, -4).transform;
		game.barIndicator = Obj("BarIndicator", bar).transform;
		// The indicator starts under Bar at (8, -4), and BarEnd marks (8, 4).
		game.point = Obj("BarEnd", null, 8, 4).transform;
		game.indicatorMoveDuration = 20;

		game.bird = Add<BirdSpawner>("BirdSpawner");
		game.bird.sky = sky;
		game.bird.spawnRate = 4;
		// The spawned bird prefab gets the same "bird" tag and trigger as the sky birds, and two
		// looks follow as its sequence children.
		game.bird.Birds = Trigger(Prefab("Bird"), "bird").AddComponent<ObjectSequence>();
		Obj("BirdLook_0", game.bird.Birds.transform);
		Obj("BirdLook_1", game.bird.Birds.transform);

		var croco = game.croco = Add<CrocoController>("Croco", null, -6, 0);
		croco.gameObject.AddComponent<BoxCollider2D>();
		croco.CrocoHead = Seq("CrocoHead", 5, croco.transform);
		croco.Body = new[] { Obj("Body_0", croco.transform).transform, Obj("Body_1", croco.transform).transform };
		croco.ElectrocutedBody = Obj("ElectrocutedBody", croco.transform).transform;
		// Both body sprites and the electrocuted body start inactive.
		foreach (var t in new[] { croco.Body[0], croco.Body[1], croco.ElectrocutedBody }) t.gameObject.SetActive(false);
		croco.Wings = new[] { Obj("Wing_0", croco.transform).transform, Obj("Wing_1", croco.transform).transform };
		croco.wingsAnimDuration = 0.3f;

		game.starsFX = Prefab("Stars").AddComponent<ParticleSystemCleaner>();
		game.bzzFx = Prefab("Bzz").AddComponent<ParticleSystemCleaner>();
		game.poofFX = Prefab("Poof").AddComponent<ParticleSystemCleaner>();
		return game;

		// The helper returns the same object it was given, so calls can chain, as with
		// AddComponent on the bird prefab.
		GameObject Trigger(GameObject g, string tag)
		{
			g.tag = tag;
			g.AddComponent<BoxCollider2D>().isTrigger = true;
			return g;
		}
	}
}
