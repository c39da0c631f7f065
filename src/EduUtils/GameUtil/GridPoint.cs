using System;

namespace EduUtils.GameUtil
{
	/// <summary>
	/// A cell position in a grid. Two points are equal when x and y are.
	/// </summary>
	[Serializable]
	public class GridPoint
	{
		public int x;
		public int y;

		public GridPoint(int x, int y)
		{
			this.x = x;
			this.y = y;
		}

		public static GridPoint operator -(GridPoint a, GridPoint b)
		{
			return new GridPoint(a.x - b.x, a.y - b.y);
		}

		public override bool Equals(object obj)
		{
			GridPoint other = obj as GridPoint;
			return other != null && other.x == x && other.y == y;
		}

		public override int GetHashCode()
		{
			return x * 397 ^ y;
		}

		public override string ToString()
		{
			return "(" + x + ", " + y + ")";
		}
	}
}
