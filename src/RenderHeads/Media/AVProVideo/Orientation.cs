/*
 * Frame orientation: landscape or portrait, each optionally flipped.
 */
using UnityEngine;

namespace RenderHeads.Media.AVProVideo
{
	public enum Orientation
	{
		Landscape = 0,
		LandscapeFlipped = 1,
		Portrait = 2,
		PortraitFlipped = 3
	}
}
