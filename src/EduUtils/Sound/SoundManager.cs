using System.Collections.Generic;
using UnityEngine;

namespace EduUtils.Sound
{
	/// <summary>
	/// Registers clips on layers and plays them through AudioSources on its own object. One lives
	/// in the scene, made on first use; reset drops it so the next getInstance makes a fresh one.
	/// </summary>
	public class SoundManager : MonoBehaviour
	{
		private static SoundManager instance;

		private List<SoundLayer> layers = new List<SoundLayer>();
		private List<AudibleSound> sounds = new List<AudibleSound>();
		private List<AudioSource> freeSources = new List<AudioSource>();

		public static SoundManager getInstance()
		{
			if (instance == null)
			{
				instance = new GameObject("SoundManager").AddComponent<SoundManager>();
			}
			return instance;
		}

		/// <summary>
		/// Stops the current manager's sounds and drops it.
		/// </summary>
		public static void reset()
		{
			if (instance != null)
			{
				instance.StopAll();
				Destroy(instance.gameObject);
			}
			instance = null;
		}

		/// <summary>
		/// The layer of that name, made when it does not exist yet.
		/// </summary>
		public SoundLayer getLayerByName(string name)
		{
			SoundLayer layer = layers.Find(l => l.name == name);
			if (layer == null)
			{
				layer = new SoundLayer(name);
				layers.Add(layer);
			}
			return layer;
		}

		public SoundClip addSound(AudioClip clip, string layerName = "SFX")
		{
			return addSound(clip, getLayerByName(layerName));
		}

		public SoundClip addSound(AudioClip clip, soundType type)
		{
			return addSound(clip, type.ToString());
		}

		public SoundClip addSound(AudioClip clip, SoundLayer layer)
		{
			return new SoundClip(clip, layer);
		}

		public List<SoundClip> addSounds(IEnumerable<AudioClip> clips, string layerName)
		{
			return addSounds(clips, getLayerByName(layerName));
		}

		public List<SoundClip> addSounds(IEnumerable<AudioClip> clips, soundType type)
		{
			return addSounds(clips, type.ToString());
		}

		public List<SoundClip> addSounds(IEnumerable<AudioClip> clips, SoundLayer layer)
		{
			List<SoundClip> result = new List<SoundClip>();
			foreach (AudioClip clip in clips)
			{
				result.Add(addSound(clip, layer));
			}
			return result;
		}

		/// <summary>
		/// Starts the clip on a free AudioSource at its layer's volume.
		/// </summary>
		public AudibleSound Play(SoundClip soundClip)
		{
			AudioSource source;
			if (freeSources.Count > 0)
			{
				source = freeSources[0];
				freeSources.RemoveAt(0);
			}
			else
			{
				source = gameObject.AddComponent<AudioSource>();
			}
			source.clip = soundClip.Clip;
			source.volume = soundClip.Layer.volume;
			source.Play();
			AudibleSound sound = new AudibleSound(soundClip, source);
			sounds.Add(sound);
			return sound;
		}

		public bool IsPlaying(SoundClip soundClip)
		{
			return sounds.Exists(s => s.SoundClip == soundClip && s.isPlaying);
		}

		public void StopAll()
		{
			foreach (AudibleSound sound in sounds.ToArray())
			{
				sound.Stop();
			}
		}

		/// <summary>
		/// Frees the sources of finished sounds and raises SoundComplete for those that played to
		/// the end.
		/// </summary>
		void Update()
		{
			foreach (AudibleSound sound in sounds.ToArray())
			{
				if (!sound.done && sound.source.isPlaying)
				{
					continue;
				}
				sounds.Remove(sound);
				freeSources.Add(sound.source);
				if (!sound.done)
				{
					sound.complete();
				}
			}
		}
	}

	/// <summary>
	/// A named group of sounds that share a volume.
	/// </summary>
	public class SoundLayer
	{
		public string name;
		public float volume = 1f;

		public SoundLayer(string name)
		{
			this.name = name;
		}
	}
}
