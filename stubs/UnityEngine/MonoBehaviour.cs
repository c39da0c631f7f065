// Engine stand-in: MonoBehaviour with its messages found by reflection, coroutines and invokes.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public class MonoBehaviour : Behaviour
	{
		[NonSerialized] internal bool awoken, started;

		/// <summary>
		/// On an inactive owner, Advance marks the routine done before it runs a single step, and
		/// nothing is logged. Unity instead logs an error that the coroutine could not be started
		/// because the object is inactive.
		/// </summary>
		public Coroutine StartCoroutine(IEnumerator routine)
		{
			var co = new Coroutine(this, routine);
			Engine.coroutines.Add(co);
			co.Advance();
			return co;
		}

		public void StopCoroutine(Coroutine routine) { if (routine != null) routine.done = true; }

		/// <summary>Stops the coroutine running this very enumerator.</summary>
		public void StopCoroutine(IEnumerator routine)
		{
			foreach (var co in Engine.coroutines)
				if (co.owner == this && co.Runs(routine)) co.done = true;
		}

		public void StopAllCoroutines()
		{
			foreach (var co in Engine.coroutines)
				if (co.owner == this) co.done = true;
		}

		public void Invoke(string methodName, float time) => InvokeRepeating(methodName, time, -1);

		public void InvokeRepeating(string methodName, float time, float repeatRate) =>
			Engine.invokes.Add(new Engine.Invocation { owner = this, method = methodName, at = Time.time + time, repeat = repeatRate });

		public void CancelInvoke() => Engine.invokes.RemoveAll(i => i.owner == this);
		public void CancelInvoke(string methodName) => Engine.invokes.RemoveAll(i => i.owner == this && i.method == methodName);

		static readonly Dictionary<(Type, string), MethodInfo> messages = new Dictionary<(Type, string), MethodInfo>();

		/// <summary>The method of that name on the most derived type that declares one, private ones included.</summary>
		internal static MethodInfo FindMessage(Type type, string name)
		{
			if (messages.TryGetValue((type, name), out var found)) return found;
			for (var t = type; t != null && t != typeof(MonoBehaviour) && found == null; t = t.BaseType)
				foreach (var m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (m.Name == name && m.GetParameters().Length <= 1) { found = m; break; }
			return messages[(type, name)] = found;
		}

		/// <summary>Calls the message if the behaviour has it; an exception is logged, as the engine does.</summary>
		internal bool Send(string name, object arg = null)
		{
			var m = FindMessage(GetType(), name);
			if (m == null) return false;
			try
			{
				var result = m.Invoke(this, m.GetParameters().Length == 0 ? null : new[] { arg });
				if (result is IEnumerator routine) StartCoroutine(routine);
			}
			catch (TargetInvocationException e)
			{
				Debug.LogError(e.InnerException);
			}
			return true;
		}
	}

	public class YieldInstruction { }

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal readonly float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public sealed class WaitForEndOfFrame : YieldInstruction { }

	/// <summary>A running routine: a stack of enumerators, resumed by the frame loop.</summary>
	public sealed class Coroutine : YieldInstruction
	{
		internal readonly MonoBehaviour owner;
		readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
		internal bool done, atEndOfFrame;
		float resumeAt;
		Coroutine waitingFor;

		internal Coroutine(MonoBehaviour owner, IEnumerator routine) { this.owner = owner; stack.Push(routine); }

		internal bool Runs(IEnumerator routine) => stack.Contains(routine);

		internal bool Ready(bool endOfFrame) =>
			!done && endOfFrame == atEndOfFrame && Time.time >= resumeAt - 1e-4f && (waitingFor == null || waitingFor.done);

		internal void Advance()
		{
			atEndOfFrame = false;
			waitingFor = null;
			while (!done)
			{
				if (owner == null || !owner.gameObject.activeInHierarchy) { done = true; return; }
				var top = stack.Peek();
				bool more;
				try { more = top.MoveNext(); }
				catch (Exception e) { Debug.LogError(e); done = true; return; }
				if (!more)
				{
					stack.Pop();
					if (stack.Count == 0) done = true;
					continue;
				}
				switch (top.Current)
				{
					case IEnumerator nested: stack.Push(nested); continue;
					case WaitForSeconds w: resumeAt = Time.time + w.seconds; return;
					case WaitForEndOfFrame _: atEndOfFrame = true; return;
					case Coroutine c: waitingFor = c; return;
					default: resumeAt = Time.time + Time.deltaTime; return;
				}
			}
		}
	}
}
