using UnityEngine;

namespace RenderHeads.Media.AVProVideo
{
    /// <summary>
    /// Abstraction for a media player instance
    /// </summary>
    public interface IMediaPlayer
	{
		/// <summary>
		/// The player is driven through these three calls.
		/// </summary>
		void OnEnable();
		void Update();
		void Render();
	}
}
