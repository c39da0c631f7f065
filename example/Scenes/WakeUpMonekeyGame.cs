using EduUtils.Interface;
using UnityEngine;

public static partial class Scenes
{
	/// <summary>
	/// Two levels, each a cannon (its nut "nuca") and a Monkey: aim with point, down/up to fire,
	/// then touch nuca Monkey; Reload reloads the level.
	/// </summary>
	public static MainGameScript WakeUpMonekeyGame()
	{
		MainCamera();
		var game = Add<WakeUpMonekeyGame>("Game");
		game.goodFX = Clip("GoodFX");
		game.ReloadBtn = Obj("Reload", null, -8, 4).transform;
		game.ReloadBtn.gameObject.AddComponent<BoxCollider2D>();
		game.Levels = new Transform[2];
		for (int i = 0; i < game.Levels.Length; i++)
		{
			var level = Prefab("Level_" + i).transform;
			var cannon = Add<CannonController>("Cannon", level, -6, -3);
			cannon.minBottom = 0;
			cannon.maxTop = 80;
			cannon.minForce = 500;
			cannon.maxForce = 1500;
			cannon.cannonPoint = Obj("CannonPoint", cannon.transform, 1, 0).transform;
			cannon.LaunchTarget = Obj("LaunchTarget", cannon.transform, 2, 0).transform;
			cannon.barIndicator = Obj("PowerBar", level, -8, -1).transform;
			var nut = Obj("nuca", cannon.transform, 1, 0);
			nut.AddComponent<Rigidbody2D>().simulated = false;
			nut.AddComponent<CircleCollider2D>().isTrigger = true;
			cannon.Nut = nut.transform;
			var monkey = Obj("Monkey", level, 3 + i, 1 + i);
			monkey.tag = "monkey";
			monkey.AddComponent<BoxCollider2D>();
			Seq("MonkeyState", 3, monkey.transform);
			game.Levels[i] = level;
		}
		return game;
	}
}
