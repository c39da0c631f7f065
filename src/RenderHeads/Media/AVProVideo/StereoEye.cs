/*
 * Selects which stereo eye something applies to: both, left or right.
 */
using UnityEngine;

namespace RenderHeads.Media.AVProVideo
{
    public enum StereoEye
	{
		Both,
		Left,
		Right
	}
}
