using System;
using EduUtils.Interface;
using UnityEngine;

/// <summary>Small shared steps for the game tests: load a scene, click by name, wait for a state.</summary>
static class Play
{
	public static T Load<T>(Func<MainGameScript> build) where T : MainGameScript
	{
		MainGameScript game = null;
		Host.Load(() => game = build());
		return (T)game;
	}

	public static void Click(string name) => Host.Click(GameObject.Find(name) ?? throw new ArgumentException("no active object " + name));

	/// <summary>Runs frames until the condition holds; false when it still fails after max seconds.</summary>
	public static bool Until(Func<bool> condition, float max = 30)
	{
		for (float t = 0; t < max; t += Host.FrameTime)
		{
			if (condition()) return true;
			Host.Step(Host.FrameTime);
		}
		return condition();
	}
}
