using System.Collections;
using System.Collections.Generic;
using EduUtils.Common;
using UnityEngine;

namespace EduUtils.GameUtil
{
	/// <summary>
	/// A grid of cells kept as serialized rows: grid[x] is a row and grid[x][y] a cell.
	/// Enumerating it gives every cell, row by row.
	/// </summary>
	public class GridRepGenereic<TCell, TArray> : MonoBehaviour, IEnumerable<TCell> where TArray : MultiDimensionalArray<TCell>
	{
		public TArray[] grid;

		public TArray this[int x]
		{
			get { return grid[x]; }
		}

		/// <summary>
		/// Where the cell sits in the grid, or null when it is not in it.
		/// </summary>
		public GridPoint getPositionOfDirectChild(TCell cell)
		{
			for (int x = 0; x < grid.Length; x++)
			{
				for (int y = 0; y < grid[x].Length; y++)
				{
					if (Equals(grid[x][y], cell))
					{
						return new GridPoint(x, y);
					}
				}
			}
			return null;
		}

		/// <summary>
		/// The positions next to point that are inside the grid: left, right, down and up, and
		/// with diagonals also the four corners.
		/// </summary>
		public GridPoint[] getNeighbors(GridPoint point, bool diagonals)
		{
			List<GridPoint> result = new List<GridPoint>();
			for (int dx = -1; dx <= 1; dx++)
			{
				for (int dy = -1; dy <= 1; dy++)
				{
					if ((dx == 0 && dy == 0) || (!diagonals && dx != 0 && dy != 0))
					{
						continue;
					}
					int x = point.x + dx;
					int y = point.y + dy;
					if (x >= 0 && x < grid.Length && y >= 0 && y < grid[x].Length)
					{
						result.Add(new GridPoint(x, y));
					}
				}
			}
			return result.ToArray();
		}

		public IEnumerator<TCell> GetEnumerator()
		{
			foreach (TArray row in grid)
			{
				for (int y = 0; y < row.Length; y++)
				{
					yield return row[y];
				}
			}
		}

		IEnumerator IEnumerable.GetEnumerator()
		{
			return GetEnumerator();
		}
	}
}
