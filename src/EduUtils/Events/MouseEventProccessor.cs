using System.Collections.Generic;
using UnityEngine;

namespace EduUtils.Events
{
	/// <summary>
	/// Reads the pointer each frame and sends the mouse events to the IMouseEventSystem components
	/// of the colliders under it. One lives in the scene, made on first use.
	/// </summary>
	public class MouseEventProccessor : MonoBehaviour
	{
		private static MouseEventProccessor instance;

		/// <summary>
		/// When on, ENTER, OVER (every frame) and EXIT are sent as well.
		/// </summary>
		public bool captureMouseMouveEvents;

		private List<IMouseEventSystem> pressed = new List<IMouseEventSystem>();
		private List<IMouseEventSystem> over = new List<IMouseEventSystem>();

		public static MouseEventProccessor Instance
		{
			get
			{
				if (instance == null)
				{
					instance = new GameObject("MouseEventProccessor").AddComponent<MouseEventProccessor>();
				}
				return instance;
			}
		}

		void Update()
		{
			List<IMouseEventSystem> hits = findUnderPointer();
			if (Input.GetMouseButtonDown(0))
			{
				pressed = new List<IMouseEventSystem>(hits);
				send(hits, MouseEventType.DOWN);
			}
			else if (Input.GetMouseButton(0))
			{
				send(hits, MouseEventType.PRESSED);
			}
			if (Input.GetMouseButtonUp(0))
			{
				send(hits, MouseEventType.UP);
				send(hits.FindAll(pressed.Contains), MouseEventType.CLICK);
				pressed.Clear();
			}
			if (captureMouseMouveEvents)
			{
				updateOver(hits);
			}
		}

		private void updateOver(List<IMouseEventSystem> hits)
		{
			foreach (IMouseEventSystem target in over)
			{
				if (!hits.Contains(target) && isLive(target))
				{
					target.entered = false;
					target.dispatchMouse(MouseEventType.EXIT);
				}
			}
			over = hits;
			foreach (IMouseEventSystem target in hits)
			{
				if (!target.entered && isLive(target))
				{
					target.entered = true;
					target.dispatchMouse(MouseEventType.ENTER);
				}
			}
			send(hits, MouseEventType.OVER);
		}

		private static void send(List<IMouseEventSystem> targets, MouseEventType type)
		{
			foreach (IMouseEventSystem target in targets)
			{
				// A handler may have hidden or destroyed a target already this frame.
				if (isLive(target))
				{
					target.dispatchMouse(type);
				}
			}
		}

		private static bool isLive(IMouseEventSystem target)
		{
			Object o = target as Object;
			return o != null && target.canProces;
		}

		/// <summary>
		/// The components that can process, on the enabled colliders of active objects at the
		/// pointer's world point.
		/// </summary>
		private static List<IMouseEventSystem> findUnderPointer()
		{
			List<IMouseEventSystem> result = new List<IMouseEventSystem>();
			Camera cam = Camera.main;
			if (cam == null)
			{
				return result;
			}
			Vector3 point = cam.ScreenToWorldPoint(Input.mousePosition);
			foreach (Collider2D hit in Physics2D.OverlapPointAll(new Vector2(point.x, point.y)))
			{
				if (hit == null || !hit.enabled || !hit.gameObject.activeInHierarchy)
				{
					continue;
				}
				foreach (IMouseEventSystem target in hit.GetComponents<IMouseEventSystem>())
				{
					if (target.canProces && !result.Contains(target))
					{
						result.Add(target);
					}
				}
			}
			return result;
		}
	}
}
