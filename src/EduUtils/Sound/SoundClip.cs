using UnityEngine;

namespace EduUtils.Sound
{
	/// <summary>
	/// A clip registered with the SoundManager on a layer.
	/// </summary>
	public class SoundClip
	{
		public AudioClip Clip { get; private set; }
		public SoundLayer Layer { get; private set; }

		public SoundClip(AudioClip clip, SoundLayer layer)
		{
			Clip = clip;
			Layer = layer;
		}

		/// <summary>
		/// Plays the clip through the scene's SoundManager.
		/// </summary>
		public AudibleSound Play()
		{
			return SoundManager.getInstance().Play(this);
		}
	}
}
