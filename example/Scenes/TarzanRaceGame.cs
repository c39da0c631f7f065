using System.Collections.Generic;
using DG.Tweening;
using EduUtils.Interface;
using EduUtils.Visual;
using UnityEngine;

public static partial class Scenes
{
	/// <summary>
	/// The Car drives four laps round a rectangle; stones (Stone(Clone)) appear ahead of it on the
	/// track: click one to clear it; touch Car with one for a stone that reaches the car.
	/// </summary>
	public static MainGameScript TarzanRaceGame()
	{
		MainCamera();
		var game = Add<TarzanRaceGame>("Game");
		game.GoodFX = Clip("GoodFX");
		game.BadFX = Clip("BadFX");
		game.life = Lives();

		game.Car = Add<DOTweenPath>("Car", null, -6, -3);
		game.Car.wps = new List<Vector3> { new Vector3(6, -3), new Vector3(6, 3), new Vector3(-6, 3), new Vector3(-6, -3) };
		game.Car.duration = 8;
		game.Car.loops = 4;
		game.Car.gameObject.AddComponent<BoxCollider2D>();

		game.StonesSequence = Seq("Stone", 3, Prefab("Stones").transform);
		game.StonesSequence.gameObject.AddComponent<BoxCollider2D>().isTrigger = true;
		game.PoofFX = Prefab("Poof").AddComponent<ParticleSystemCleaner>();
		game.stoneSpawnDelayMinTime = 0.5f;
		game.stoneSpawnDelayMaxTime = 1.5f;
		game.bufferIndexMin = 0.1f;
		game.bufferIndexMax = 0.3f;
		game.maxStoneNumber = 3;
		return game;
	}
}
