// Engine stand-in: the built-in components (camera, renderers, audio, particles, animator) as plain values; nothing is drawn or heard.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	/// <summary>Orthographic, size 5, on a 1920x1080 screen.</summary>
	public class Camera : Behaviour
	{
		public const float ScreenWidth = 1920, ScreenHeight = 1080;
		public float orthographicSize = 5;
		public float aspect => ScreenWidth / ScreenHeight;

		public static Camera main =>
			Engine.objects.Where(g => g.activeInHierarchy && g.tag == "MainCamera").Select(g => g.GetComponent<Camera>()).FirstOrDefault(c => c != null);

		float unitsPerPixel => orthographicSize * 2 / ScreenHeight;

		public Vector3 ScreenToWorldPoint(Vector3 p) => transform.position +
			new Vector3((p.x - ScreenWidth / 2) * unitsPerPixel, (p.y - ScreenHeight / 2) * unitsPerPixel, p.z);

		public Vector3 WorldToScreenPoint(Vector3 p) => ToScreen(p, transform.position, orthographicSize);

		internal static Vector3 ToScreen(Vector3 p, Vector3 cameraPosition, float size = 5)
		{
			Vector3 d = (p - cameraPosition) * (ScreenHeight / (size * 2));
			return new Vector3(d.x + ScreenWidth / 2, d.y + ScreenHeight / 2, p.z - cameraPosition.z);
		}
	}

	public class Texture : Object { }

	public class Material : Object
	{
		public Vector2 mainTextureOffset;
	}

	public struct Resolution { }

	public class AsyncOperation : YieldInstruction { }

	public class Renderer : Component
	{
		public bool enabled = true;
		public string sortingLayerName = "Default";
		public int sortingOrder;
		public Material material = new Material();

		/// <summary>A 1x1 unit box at the transform, times its lossy scale.</summary>
		public Bounds bounds => new Bounds(transform.position, transform.lossyScale);
	}

	public class SpriteRenderer : Renderer
	{
		public Color color = Color.white;
		public bool flipX;
	}

	public class LineRenderer : Renderer
	{
		List<Vector3> points = new List<Vector3>();

		public int positionCount
		{
			get { return points.Count; }
			set { while (points.Count < value) points.Add(Vector3.zero); points.RemoveRange(value, points.Count - value); }
		}

		public void SetPosition(int index, Vector3 position) { points[index] = position; }
	}

	/// <summary>Records the state it was told to play.</summary>
	public class Animator : Behaviour
	{
		public string currentState { get; private set; }

		public void Play(string stateName, int layer = -1) { currentState = stateName; }
	}

	/// <summary>A silent clip of a set length.</summary>
	public class AudioClip : Object
	{
		public float length { get; private set; }

		public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream) =>
			new AudioClip { name = name, length = (float)lengthSamples / frequency };
	}

	/// <summary>Plays for the clip's length.</summary>
	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float volume = 1;
		[NonSerialized] float endsAt = -1;

		public bool isPlaying => clip != null && Time.time < endsAt - 1e-4f;

		public void Play() { endsAt = clip == null ? -1 : Time.time + clip.length; }
		public void Stop() { endsAt = -1; }
	}

	/// <summary>Alive for duration seconds from the moment its object becomes active.</summary>
	public class ParticleSystem : Component
	{
		public float duration = 1;
		[NonSerialized] float endsAt = -1;

		internal override void Wake() { Play(); }

		public bool isPlaying => Time.time < endsAt - 1e-4f;
		public bool isStopped => !isPlaying;

		public void Play() { endsAt = Time.time + duration; }
		public void Stop() { endsAt = -1; }
	}
}
