/*
 * Serializable time span given as a start time plus a duration.
 */
using System;

namespace RenderHeads.Media.AVProVideo
{
	[System.Serializable]
	public struct TimeRange{
		public float startTime;
		public float duration;
	}
}
