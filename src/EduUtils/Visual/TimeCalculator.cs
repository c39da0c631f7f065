using System;
using UnityEngine;

namespace EduUtils.Visual
{
	/// <summary>
	/// Keeps a reference distance and time and scales time linearly with distance.
	/// </summary>
	[Serializable]
	public class TimeCalculator
	{
		[ReadOnly]
		[SerializeField]
		private float _distance=0;
		
		[ReadOnly]
		[SerializeField]
		private float _time=0;

		public TimeCalculator(Vector3 refPoint1, Vector3 refPoint2, float time) : this(Vector3.Distance( refPoint1, refPoint2),time)
		{
			
		}
		public TimeCalculator(float distance, float time)
		{
			this._distance=distance;
			this._time=time;
		}
		/// <summary>
		/// The distance that the time is calculated from
		/// </summary>
		/// <returns>
		/// The distance.
		/// </returns>
		public float Distance{
			get{ return this._distance;}
		}
		/// <summary>
		/// Reference time for the distance
		/// </summary>
		/// <returns>
		/// The time.
		/// </returns>
		public float Time
		{
			get{ return this._time;}
		}
		/// <summary>
		/// Calculates the time from the reference points
		/// </summary>
		/// <returns>
		/// The new time.
		/// </returns>
		/// <param name='point1'>
		/// Point1.
		/// </param>
		/// <param name='point2'>
		/// Point2.
		/// </param>
		public float calcTime(Vector3 point1, Vector3 point2)
		{
			return calcTime(Vector3.Distance(point1, point2));
		}
		/// <summary>
		/// Linar time calculation from reference distance and time to the requested time
		/// </summary>
		/// <returns>
		/// The time.
		/// </returns>
		/// <param name='newDistance'>
		/// New distance.
		/// </param>
		public float calcTime(float newDistance)
		{
			// With 4 units in 2 s, 6 units give 3 s. A zero reference distance gives infinity, or
			// NaN when newDistance is also 0.
			return newDistance*_time/_distance;
		}
	}
}
