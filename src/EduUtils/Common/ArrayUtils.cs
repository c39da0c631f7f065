/*
 * Shuffles arrays and lists in place with the Fisher–Yates walk from the last index down.
 */
using System.Collections.Generic;
using UnityEngine;

namespace EduUtils.Common
{
	/// <summary>
	/// In-place shuffles drawn with UnityEngine.Random.
	/// </summary>
	public static class ArrayUtils
	{
		public static void randomize<T>(ref T[] array)
		{
			for (int i = array.Length - 1; i > 0; i--)
			{
				// The int Range excludes its top, so j runs 0..i: for length 3, i = 2 picks from
				// 0..2 and i = 1 from 0..1; lengths 0 and 1 skip the loop.
				int j = Random.Range(0, i + 1);
				T temp = array[i];
				array[i] = array[j];
				array[j] = temp;
			}
		}

		public static void randomizeList<T>(ref List<T> list)
		{
			for (int i = list.Count - 1; i > 0; i--)
			{
				int j = Random.Range(0, i + 1);
				T temp = list[i];
				list[i] = list[j];
				list[j] = temp;
			}
		}
	}
}
