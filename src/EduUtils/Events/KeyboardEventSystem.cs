using System.Collections.Generic;
using UnityEngine;

namespace EduUtils.Events
{
	/// <summary>
	/// Watches the keys it is given and raises KeyBoardEvent: DOWN when one goes down, PRESSED each
	/// frame it is held, UP when it is released. A mapped key is reported as its target key.
	/// One lives in the scene, made on first use.
	/// </summary>
	public class KeyboardEventSystem : MonoBehaviour
	{
		public delegate void KeyboardDelegate(KeyboardEventType type, KeyCode key);

		public event KeyboardDelegate KeyBoardEvent;

		private static KeyboardEventSystem instance;

		private List<KeyCode> keys = new List<KeyCode>();
		private Dictionary<KeyCode, KeyCode> maps = new Dictionary<KeyCode, KeyCode>();

		public static KeyboardEventSystem getInstance()
		{
			if (instance == null)
			{
				instance = new GameObject("KeyboardEventSystem").AddComponent<KeyboardEventSystem>();
			}
			return instance;
		}

		public void addKey(params KeyCode[] newKeys)
		{
			foreach (KeyCode key in newKeys)
			{
				if (!keys.Contains(key))
				{
					keys.Add(key);
				}
			}
		}

		/// <summary>
		/// Watches from and reports it as to.
		/// </summary>
		public void addMap(KeyCode from, KeyCode to)
		{
			maps[from] = to;
		}

		void Update()
		{
			foreach (KeyCode key in keys)
			{
				check(key, key);
			}
			foreach (KeyValuePair<KeyCode, KeyCode> map in maps)
			{
				check(map.Key, map.Value);
			}
		}

		private void check(KeyCode key, KeyCode reported)
		{
			if (KeyBoardEvent == null)
			{
				return;
			}
			if (Input.GetKeyDown(key))
			{
				KeyBoardEvent(KeyboardEventType.DOWN, reported);
			}
			if (Input.GetKey(key))
			{
				KeyBoardEvent(KeyboardEventType.PRESSED, reported);
			}
			if (Input.GetKeyUp(key))
			{
				KeyBoardEvent(KeyboardEventType.UP, reported);
			}
		}
	}
}
