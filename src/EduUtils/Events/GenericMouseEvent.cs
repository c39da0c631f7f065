using UnityEngine;

namespace EduUtils.Events
{
	/// <summary>
	/// Receives the pointer events MouseEventProccessor finds for its object and raises MouseEvent
	/// with the target: the game object itself when T is GameObject, else the object's T component.
	/// </summary>
	public class GenericMouseEvent<T> : MonoBehaviour, IMouseEventSystem
	{
		public delegate void MouseDelegate(T target, MouseEventType type);

		public event MouseDelegate MouseEvent;

		public bool entered { get; set; }

		/// <summary>
		/// Only an enabled component on an active object gets events.
		/// </summary>
		public bool canProces
		{
			get { return this != null && enabled && gameObject.activeInHierarchy; }
		}

		protected virtual void Awake()
		{
			// Makes sure a processor reads the pointer for this scene.
			_ = MouseEventProccessor.Instance;
		}

		public void dispatchMouse(MouseEventType type)
		{
			if (MouseEvent == null)
			{
				return;
			}
			T target = typeof(T) == typeof(GameObject) ? (T)(object)gameObject : GetComponent<T>();
			MouseEvent(target, type);
		}
	}

	/// <summary>
	/// Mouse events that report the game object.
	/// </summary>
	public class MouseEventSystem : GenericMouseEvent<GameObject>
	{
	}
}
