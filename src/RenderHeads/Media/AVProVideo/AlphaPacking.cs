/*
 * Layout of packed alpha in a video frame: none, top-bottom or left-right.
 */
using UnityEngine;

namespace RenderHeads.Media.AVProVideo
{
    public enum AlphaPacking
	{
		None,
		TopBottom,
		LeftRight
	}
}
