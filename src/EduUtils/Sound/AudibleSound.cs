using UnityEngine;

namespace EduUtils.Sound
{
	/// <summary>
	/// One play of a SoundClip. SoundComplete is raised when the clip has played to its end, not
	/// when it is stopped.
	/// </summary>
	public class AudibleSound
	{
		public delegate void AudibleSoundDelegate(AudibleSound sound);

		public event AudibleSoundDelegate SoundComplete;

		public SoundClip SoundClip { get; private set; }

		internal AudioSource source;
		internal bool done;

		internal AudibleSound(SoundClip soundClip, AudioSource source)
		{
			SoundClip = soundClip;
			this.source = source;
		}

		public bool isPlaying
		{
			get { return !done && source != null && source.isPlaying; }
		}

		public void Stop()
		{
			if (done)
			{
				return;
			}
			done = true;
			if (source != null)
			{
				source.Stop();
			}
		}

		internal void complete()
		{
			done = true;
			if (SoundComplete != null)
			{
				SoundComplete(this);
			}
		}
	}
}
