namespace RenderHeads.Media.AVProVideo
{
	public static class Android
	{
		public enum VideoApi
		{
			/// <summary>
			/// No member is 0, so default(VideoApi) is none of these names.
			/// </summary>
			MediaPlayer = 0x1, // This should match values defined in the native plugin
			ExoPlayer = 0x2
		}
	}
}
