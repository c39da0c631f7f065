// Engine stand-in: the frame loop, Time, Input, Debug and the host's part (Host) that loads a scene and feeds input.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	internal static partial class Engine
	{
		internal class Invocation { public MonoBehaviour owner; public string method; public float at, repeat; }

		internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
		internal static readonly List<Invocation> invokes = new List<Invocation>();
		static readonly List<(Object obj, float at)> destroys = new List<(Object, float)>();
		internal static int suspended;

		internal static void QueueDestroy(Object obj, float delay)
		{
			if ((object)obj != null) destroys.Add((obj, Time.time + delay));
		}

		/// <summary>Awake and OnEnable for the behaviours under g that are now active, and the built-in components' start.</summary>
		internal static void ComeAlive(GameObject g)
		{
			if (suspended > 0 || !g.activeInHierarchy) return;
			WakeSelf(g);
			foreach (Transform child in g.transform) ComeAlive(child.gameObject);
		}

		internal static void WakeSelf(GameObject g)
		{
			foreach (var c in g.components.ToArray())
			{
				if (c.destroyed) continue;
				if (c is MonoBehaviour m)
				{
					if (!m.awoken) { m.awoken = true; m.Send("Awake"); }
					if (m.enabled && g.activeInHierarchy) m.Send("OnEnable");
				}
				else c.Wake();
			}
		}

		static IEnumerable<MonoBehaviour> Live() =>
			objects.Where(g => g.activeInHierarchy).SelectMany(g => g.components).OfType<MonoBehaviour>()
				.Where(m => m.awoken && m.enabled && !m.destroyed).ToList();

		static void Each(string message, IEnumerable<MonoBehaviour> behaviours)
		{
			foreach (var m in behaviours)
				if (!m.destroyed && m.enabled && m.gameObject.activeInHierarchy) m.Send(message);
		}

		internal static void Frame()
		{
			Time.time += Time.deltaTime;
			Input.BeginFrame();
			var live = Live();
			foreach (var m in live.Where(m => !m.started).ToList()) { m.started = true; m.Send("Start"); }
			Each("FixedUpdate", live);
			foreach (var body in objects.Where(g => g.activeInHierarchy).SelectMany(g => g.components).OfType<Rigidbody2D>().ToList())
				body.Step(Time.fixedDeltaTime);
			Each("Update", live);
			RunCoroutines(false);
			foreach (var i in invokes.Where(i => Time.time >= i.at - 1e-4f).ToList())
			{
				if (i.repeat >= 0) i.at += Math.Max(i.repeat, Time.deltaTime); else invokes.Remove(i);
				if (i.owner == null) { invokes.Remove(i); continue; }
				if (!i.owner.Send(i.method)) Debug.LogError("Invoke: no method " + i.method + " on " + i.owner.GetType().Name);
			}
			Each("LateUpdate", live);
			RunCoroutines(true);
			foreach (var d in destroys.Where(d => Time.time >= d.at - 1e-4f).ToList())
			{
				destroys.Remove(d);
				DestroyNow(d.obj);
			}
			coroutines.RemoveAll(c => c.done);
		}

		static void RunCoroutines(bool endOfFrame)
		{
			foreach (var co in coroutines.Where(c => c.Ready(endOfFrame)).ToList()) co.Advance();
		}

		static void DestroyNow(Object obj)
		{
			if (obj.destroyed) return;
			if (obj is GameObject g)
			{
				foreach (Transform child in g.transform) DestroyNow(child.gameObject);
				foreach (var c in g.components.ToList()) DestroyNow(c);
				g.transform.Detach();
				objects.Remove(g);
			}
			else if (obj is Component c) c.gameObject.components.Remove(c);
			obj.destroyed = true;
		}

		internal static void Clear()
		{
			foreach (var g in objects.ToList()) DestroyNow(g);
			coroutines.Clear();
			invokes.Clear();
			destroys.Clear();
		}
	}

	/// <summary>The host's part: loads a scene built in code, runs frames and feeds input.</summary>
	public static class Host
	{
		public const float FrameTime = 0.02f;

		/// <summary>Empties the scene, runs build without messages, then Awake/OnEnable in creation order.</summary>
		public static void Load(Action build)
		{
			Engine.Clear();
			Time.time = 0;
			Input.Reset();
			Engine.suspended++;
			try { build(); }
			finally { Engine.suspended--; }
			foreach (var g in Engine.objects.ToList())
				if (g.activeInHierarchy) Engine.WakeSelf(g);
		}

		/// <summary>Runs whole frames until that time has passed.</summary>
		public static void Step(float seconds)
		{
			int frames = (int)Math.Round(seconds / FrameTime);
			for (int i = 0; i < frames; i++) Engine.Frame();
		}

		/// <summary>Pointer over the target's position, button 0 down for one frame, up the next.</summary>
		public static void Click(GameObject target)
		{
			MouseAt(target.transform.position);
			Mouse(0, true);
			Step(FrameTime);
			Mouse(0, false);
			Step(FrameTime);
		}

		/// <summary>Holds a key for that time, then releases it for one frame.</summary>
		public static void Press(KeyCode key, float seconds)
		{
			Input.keys.Add(key);
			Step(seconds);
			Input.keys.Remove(key);
			Step(FrameTime);
		}

		public static void MouseAt(Vector3 world)
		{
			var cam = Camera.main;
			Input.mousePosition = cam != null ? cam.WorldToScreenPoint(world) : Camera.ToScreen(world, Vector3.zero);
		}

		public static void Mouse(int button, bool down)
		{
			if (down) Input.buttons.Add(button); else Input.buttons.Remove(button);
		}

		/// <summary>Stands in for physics: reports a contact between a's and b's colliders to both, when both can touch; returns whether it did.</summary>
		public static bool Touch(GameObject a, GameObject b)
		{
			Collider2D ca = ActiveCollider(a), cb = ActiveCollider(b);
			if (ca == null || cb == null) return false;
			bool trigger = ca.isTrigger || cb.isTrigger;
			Report(ca, cb, trigger);
			Report(cb, ca, trigger);
			return true;
		}

		/// <summary>The object's first enabled collider while it is active, else null: only those can touch.</summary>
		public static Collider2D ActiveCollider(GameObject o)
		{
			return o.activeInHierarchy ? o.GetComponents<Collider2D>().FirstOrDefault(c => c.enabled) : null;
		}

		static void Report(Collider2D self, Collider2D other, bool trigger)
		{
			object arg = trigger ? (object)other : new Collision2D(other);
			foreach (var m in self.GetComponents<MonoBehaviour>())
				m.Send(trigger ? "OnTriggerEnter2D" : "OnCollisionEnter2D", arg);
		}
	}

	public static class Time
	{
		public static float time { get; internal set; }
		public static float deltaTime => Host.FrameTime;
		public static float fixedDeltaTime => Host.FrameTime;
	}

	public static class Debug
	{
		public static void Log(object message) => Console.WriteLine(message);
		public static void LogWarning(object message) => Console.WriteLine("Warning: " + message);
		public static void LogError(object message) => Console.WriteLine("Error: " + message);
	}

	public enum KeyCode { Space, A, D, UpArrow, LeftArrow, RightArrow }

	/// <summary>Pointer and keys as the host sets them; the down and up edges hold for one frame.</summary>
	public static class Input
	{
		internal static readonly HashSet<int> buttons = new HashSet<int>();
		internal static readonly HashSet<KeyCode> keys = new HashSet<KeyCode>();
		static HashSet<int> buttonsBefore = new HashSet<int>(), buttonsNow = new HashSet<int>();
		static HashSet<KeyCode> keysBefore = new HashSet<KeyCode>(), keysNow = new HashSet<KeyCode>();

		public static Vector3 mousePosition { get; internal set; }

		internal static void Reset()
		{
			buttons.Clear(); keys.Clear();
			buttonsBefore.Clear(); buttonsNow.Clear(); keysBefore.Clear(); keysNow.Clear();
		}

		internal static void BeginFrame()
		{
			buttonsBefore = buttonsNow; buttonsNow = new HashSet<int>(buttons);
			keysBefore = keysNow; keysNow = new HashSet<KeyCode>(keys);
		}

		public static bool GetMouseButton(int button) => buttonsNow.Contains(button);
		public static bool GetMouseButtonDown(int button) => buttonsNow.Contains(button) && !buttonsBefore.Contains(button);
		public static bool GetMouseButtonUp(int button) => !buttonsNow.Contains(button) && buttonsBefore.Contains(button);
		public static bool GetKey(KeyCode key) => keysNow.Contains(key);
		public static bool GetKeyDown(KeyCode key) => keysNow.Contains(key) && !keysBefore.Contains(key);
		public static bool GetKeyUp(KeyCode key) => !keysNow.Contains(key) && keysBefore.Contains(key);
	}
}
