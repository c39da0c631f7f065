// Engine stand-in: Object with its null-after-Destroy equality, Destroy, Instantiate and the finds.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		string objectName;
		[NonSerialized] internal bool destroyed;

		public virtual string name { get { return objectName; } set { objectName = value; } }

		public static bool operator ==(Object a, Object b)
		{
			bool aNull = (object)a == null || a.destroyed, bNull = (object)b == null || b.destroyed;
			if (aNull || bNull) return aNull && bNull;
			return ReferenceEquals(a, b);
		}
		public static bool operator !=(Object a, Object b) => !(a == b);
		public static implicit operator bool(Object o) => o != null;
		public override bool Equals(object o) => o is Object u ? this == u : o == null && destroyed;
		public override int GetHashCode() => base.GetHashCode();
		/// <summary>
		/// This gives the short type name, as in "Box (BoxCollider2D)". Unity's ToString gives the
		/// full name with its namespace, as in "Box (UnityEngine.BoxCollider2D)".
		/// </summary>
		public override string ToString() => name + " (" + GetType().Name + ")";

		/// <summary>Takes effect at the end of the frame, or after delay seconds.</summary>
		public static void Destroy(Object obj, float delay = 0) => Engine.QueueDestroy(obj, delay);

		public static T Instantiate<T>(T original) where T : Object => Engine.Clone(original, null);
		public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object =>
			Engine.Clone(original, t => { t.position = position; t.rotation = rotation; });
		public static T Instantiate<T>(T original, Transform parent) where T : Object =>
			Engine.Clone(original, t => t.SetParent(parent, false));

		public static T[] FindObjectsOfType<T>() where T : Object =>
			Engine.objects.Where(g => g.activeInHierarchy).SelectMany(g => g.components).OfType<T>().ToArray();
	}

	internal static partial class Engine
	{
		/// <summary>Every live GameObject, in creation order.</summary>
		internal static readonly List<GameObject> objects = new List<GameObject>();

		/// <summary>Clones the whole hierarchy of the original, re-pointing references inside it.</summary>
		internal static T Clone<T>(T original, Action<Transform> place) where T : Object
		{
			var source = original as GameObject ?? ((Component)(Object)original).gameObject;
			var map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
			suspended++;
			var clone = CloneObjects(source, map);
			clone.name = source.name + "(Clone)";
			foreach (var pair in map.ToList())
				if (pair.Key is Component c && !(c is Transform)) CopyFields(c, pair.Value, map);
			place?.Invoke(clone.transform);
			suspended--;
			ComeAlive(clone);
			return (T)map[original];
		}

		static GameObject CloneObjects(GameObject source, Dictionary<object, object> map)
		{
			var g = new GameObject(source.name) { tag = source.tag, activeSelfField = source.activeSelf };
			map[source] = g;
			map[source.transform] = g.transform;
			g.transform.localPosition = source.transform.localPosition;
			g.transform.localRotation = source.transform.localRotation;
			g.transform.localScale = source.transform.localScale;
			foreach (var c in source.components)
				if (!(c is Transform)) map[c] = g.AttachComponent(c.GetType());
			foreach (Transform child in source.transform)
				CloneObjects(child.gameObject, map).transform.SetParent(g.transform, false);
			return g;
		}

		static void CopyFields(object from, object to, Dictionary<object, object> map)
		{
			for (var t = from.GetType(); t != null && t != typeof(Object); t = t.BaseType)
				foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (f.IsNotSerialized || f.IsInitOnly || typeof(Delegate).IsAssignableFrom(f.FieldType)) continue;
					if (t.Assembly != typeof(Object).Assembly && !f.IsPublic && f.GetCustomAttribute<SerializeField>() == null) continue;
					f.SetValue(to, CopyValue(f.GetValue(from), map));
				}
		}

		static object CopyValue(object v, Dictionary<object, object> map)
		{
			if (v == null || v is string || v.GetType().IsPrimitive || v.GetType().IsEnum) return v;
			if (v is Object) return map.TryGetValue(v, out var m) ? m : v;
			if (v is Array a)
			{
				var copy = Array.CreateInstance(a.GetType().GetElementType(), a.Length);
				for (int i = 0; i < a.Length; i++) copy.SetValue(CopyValue(a.GetValue(i), map), i);
				return copy;
			}
			if (v is IList list && v.GetType().IsGenericType)
			{
				var copy = (IList)Activator.CreateInstance(v.GetType());
				foreach (var item in list) copy.Add(CopyValue(item, map));
				return copy;
			}
			if (v.GetType().IsDefined(typeof(SerializableAttribute), false) && !v.GetType().IsValueType)
			{
				var copy = Activator.CreateInstance(v.GetType(), true);
				CopyFields(v, copy, map);
				return copy;
			}
			// A value of any other class, such as a Dictionary, is shared by reference between the
			// original and the clone. Unity does not serialize such a field, so in Unity the clone
			// keeps whatever the new component's initializer set.
			return v;
		}
	}
}
