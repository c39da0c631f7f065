/*
 * How stereo views share a frame: none, stacked, side by side, or custom UVs.
 */
namespace RenderHeads.Media.AVProVideo
{
    public enum StereoPacking
	{
		None,
		TopBottom,
		LeftRight,
		CustomUV
	}
}
