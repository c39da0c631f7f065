using System.Reflection;
using EduUtils.Visual;
using UnityEngine;

/// <summary>
/// Builds each game's scene in code, with blank art: one static method per game, named after its
/// MainGameScript class, returns the game's main script. This file holds the shared builders.
/// </summary>
public static partial class Scenes
{
	static Transform prefabs;

	/// <summary>An object with a SpriteRenderer, under parent (or at the scene root), at a local position.</summary>
	public static GameObject Obj(string name, Transform parent = null, float x = 0, float y = 0)
	{
		var g = new GameObject(name);
		g.AddComponent<SpriteRenderer>();
		g.transform.SetParent(parent, false);
		g.transform.localPosition = new Vector3(x, y);
		return g;
	}

	public static T Add<T>(string name, Transform parent = null, float x = 0, float y = 0) where T : Component =>
		Obj(name, parent, x, y).AddComponent<T>();

	/// <summary>A sequence with count children named name_0, name_1, ...</summary>
	public static ObjectSequence Seq(string name, int count, Transform parent = null, float x = 0, float y = 0)
	{
		var s = Add<ObjectSequence>(name, parent, x, y);
		for (int i = 0; i < count; i++) Obj(name + "_" + i, s.transform);
		return s;
	}

	/// <summary>A silent clip of that length.</summary>
	public static AudioClip Clip(string name, float length = 0.5f)
	{
		var c = AudioClip.Create(name, (int)(length * 1000), 1, 1000, false);
		return c;
	}

	public static AudioClip[] Clips(string name, int count, float length = 0.5f)
	{
		var clips = new AudioClip[count];
		for (int i = 0; i < count; i++) clips[i] = Clip(name + "_" + i, length);
		return clips;
	}

	/// <summary>A life HUD with one icon per life.</summary>
	public static LifeHUD Lives(int lifes = 3)
	{
		var hud = Add<LifeHUD>("Lives", null, -8, 4.5f);
		hud.lifes = lifes;
		for (int i = 0; i < lifes; i++) Obj("Life_" + i, hud.transform, i);
		return hud;
	}

	/// <summary>Three character buttons name_0..2 under parent, each with a child sprite and a box collider.</summary>
	public static GameObject[] Buttons(string name, Transform parent)
	{
		var buttons = new GameObject[3];
		for (int i = 0; i < 3; i++)
		{
			buttons[i] = Obj(name + "_" + i, parent, -4 + 4 * i);
			Obj("Motif", buttons[i].transform);
			buttons[i].AddComponent<BoxCollider2D>();
		}
		return buttons;
	}

	/// <summary>The character selector panel: an overlay and three buttons Player_0..2.</summary>
	public static CharacterSelectorContent Selector()
	{
		var selector = Add<CharacterSelectorContent>("Selector");
		selector.overlay = Obj("Overlay", selector.transform).GetComponent<SpriteRenderer>();
		selector.buttons = Buttons("Player", selector.transform);
		return selector;
	}

	public static Camera MainCamera()
	{
		var cam = new GameObject("Main Camera") { tag = "MainCamera" };
		cam.transform.position = new Vector3(0, 0, -10);
		return cam.AddComponent<Camera>();
	}

	/// <summary>An object under the inactive Prefabs root, so it never runs; Instantiate makes active clones.</summary>
	public static GameObject Prefab(string name)
	{
		if (prefabs == null)
		{
			prefabs = new GameObject("Prefabs").transform;
			prefabs.gameObject.SetActive(false);
		}
		return Obj(name, prefabs);
	}

	/// <summary>Sets a private serialized field, as the inspector would.</summary>
	public static void Set(object target, string field, object value) =>
		target.GetType().GetField(field, BindingFlags.NonPublic | BindingFlags.Instance).SetValue(target, value);
}
