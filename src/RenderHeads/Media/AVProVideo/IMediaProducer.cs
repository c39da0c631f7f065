using UnityEngine;

namespace RenderHeads.Media.AVProVideo
{
    /// <summary>
    /// Abstracts the concept of a video producer
    /// For example, a video media player or web cam.
    /// </summary>
    public interface IMediaProducer
	{
		/// <summary>
		/// Gets how many texture buffers are available (1 or more)
		/// The index can then be passed to GetTexture()
		/// </summary>
		int GetTextureCount();

		/// <summary>
		/// Gets the texture handle of a video frame
		/// </summary>
		Texture GetTexture(int index = 0);

		/// <summary>
		/// Gets the frame count of the texture on the GPU
		/// This can only be called from the main thread!
		/// </summary>
		int GetTextureFrameCount();

		/// <summary>
		/// Returns true if the GetTextureFrameCount function is supported
		/// </summary>
		bool SupportsTextureFrameCount();

		/// <summary>
		/// Gets the timestamp in nanoseconds of the current texture
		/// DO NOT RELY ON THIS BEING SUPPORTED ON ALL PLATFORMS (e.g. WebGL or tvOS) USE GetTextureFrameCount() instead!
		/// </summary>
		long GetTextureTimeStamp();

		/// <summary>
		/// True when the texture from GetTexture is stored upside down and must be flipped for
		/// display.
		/// </summary>
		bool RequiresVerticalFlip();
	}
}
