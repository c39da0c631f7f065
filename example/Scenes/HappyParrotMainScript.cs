/*
 * Builds the parrot scene in code. Part makes a named object with a box collider, an optional
 * trigger flag and a tag. Fx makes a particle prefab with a 0.5 duration. The parrot starts
 * inactive and kinematic. Level parts go under an inactive OriginalLevel transform that the game
 * keeps as its level template. The drag cutter, the chain and the button are wired to the game or
 * the parrot through their fields.
 */
using DG.Tweening;
using EduUtils.Interface;
using EduUtils.Visual;
using UnityEngine;

public static partial class Scenes
{
	/// <summary>
	/// The parrot (papagal) falls into a level cloned from the inactive OriginalLevel: star, board,
	/// obstacle, reset, Finish, fan, button with doors, Chain (cut by a swipe), bomb, rock. Touch
	/// papagal with a part; click fan, button or reload.
	/// </summary>
	public static MainGameScript HappyParrotMainScript()
	{
		// Part's tag defaults to "Untagged", the tag Unity gives objects that have none.
		GameObject Part(string name, Transform parent, float x, float y, bool trigger = false, string tag = "Untagged")
		{
			var g = Obj(name, parent, x, y);
			g.AddComponent<BoxCollider2D>().isTrigger = trigger;
			g.tag = tag;
			return g;
		}
		ParticleSystemCleaner Fx(string name)
		{
			var fx = Prefab(name).AddComponent<ParticleSystemCleaner>();
			fx.GetComponent<ParticleSystem>().duration = 0.5f;
			return fx;
		}

		MainCamera();
		var game = Add<HappyParrotMainScript>("SCRIPT");
		// Each clip's name is also the name of the game field that Set fills.
		foreach (var clip in new[] { "bombFX", "boardFX", "starFX", "badFX", "clickFX" }) Set(game, clip, Clip(clip, 0.3f));
		var cutter = game.gameObject.AddComponent<DragCutController>();
		var cut = Prefab("Cut");
		// The cut prefab's line has two points, and a trigger edge collider lets a swipe reach the
		// chain.
		cut.AddComponent<LineRenderer>().positionCount = 2;
		cut.AddComponent<EdgeCollider2D>().isTrigger = true;
		Set(cutter, "cut", cut);
		Set(cutter, "cutDestroyTime", 1f);
		game.explodeFX = Fx("Explode");
		game.ReloadButton = Part("reload", null, 8, 4.3f).transform;

		var papagal = Part("papagal", null, -6, 4, false, "parrot");
		game.parrot = papagal.AddComponent<ParrotEventController>();
		game.parrot.main = game;
		game.parrot.starsFX = Fx("Stars");
		game.parrot.thrustForce = 5;
		// A kinematic body stops physics from moving the parrot. It stays inactive, like the level
		// template below.
		papagal.AddComponent<Rigidbody2D>().bodyType = RigidbodyType2D.Kinematic;
		papagal.SetActive(false);

		// Parts under this inactive root stay hidden and out of contact until the game uses the
		// template.
		var level = game.OriginalLevel = new GameObject("Level").transform;
		level.gameObject.SetActive(false);
		Part("star", level, -6, 2, true, "star");
		Obj("spring", Part("board", level, -6, -2, false, "board").transform);
		Part("obstacle", level, 6, -3, false, "obstacle");
		Part("reset", level, -3, 3, true, "reset");
		Part("Finish", level, 7, 3, true, "Finish");
		var fan = Part("fan", level, -3, -3).AddComponent<FanEventController>();
		// The blades tween toward -360 degrees on z. With loops at -1 DOTween repeats without end,
		// and autoPlay is off, so the tween waits to be played.
		var blades = Add<DOTweenAnimation>("blades", fan.transform);
		blades.endValue = new Vector3(0, 0, -360);
		blades.loops = -1;
		blades.autoPlay = false;
		fan.Effector = Obj("wind", fan.transform, 0, 1).transform;
		fan.Effector.gameObject.SetActive(false);
		// The button is a two-look sequence. Its collider makes it clickable, and its door Parts
		// sit at (3, 0) and (3, 1).
		var button = Seq("button", 2, level, 0, -4).gameObject.AddComponent<ButtonsActionController>();
		button.gameObject.AddComponent<BoxCollider2D>();
		button.main = game;
		button.IronDors = new[] { Part("door_0", level, 3, 0).transform, Part("door_1", level, 3, 1).transform };
		var chain = Part("Chain", level, 0, 3, true).AddComponent<ChainLinkActionControll>();
		chain.cutMain = cutter;
		chain.Parrot = papagal.transform;
		chain.Link = Obj("link", chain.transform).transform;
		chain.Link.gameObject.SetActive(false);
		chain.lastChain = Obj("lastChain", chain.transform, 0, -1).transform;
		// lastChain gets a kinematic body, like the parrot's.
		chain.lastChain.gameObject.AddComponent<Rigidbody2D>().bodyType = RigidbodyType2D.Kinematic;
		chain.canMove = true;
		chain.ChainMovetToX = 2;
		chain.moveDuration = 2;
		Part("bomb", level, 4, -3).AddComponent<BombActionDestroyer>();
		// The rock's Rigidbody2D keeps the default dynamic body type, so gravity acts on it.
		Part("rock", level, 5, 2).AddComponent<ScreenOffsetObjectDestroyer>().gameObject.AddComponent<Rigidbody2D>();
		return game;
	}
}
