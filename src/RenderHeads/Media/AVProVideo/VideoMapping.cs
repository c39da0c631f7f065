/*
 * Projection of video content: normal, 360 or 180 equirectangular, or cube map.
 */
namespace RenderHeads.Media.AVProVideo
{
    public enum VideoMapping
	{
		Unknown = 0,			// Determine from resolution
		Normal = 1,
		EquiRectangular360 = 2,
		EquiRectangular180 = 3,
		CubeMap3x2 = 4
	}
}
