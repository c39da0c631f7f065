using System;

namespace EduUtils.Common
{
	/// <summary>
	/// One serializable row of T, so rows can be nested in a serialized array.
	/// </summary>
	[Serializable]
	public class MultiDimensionalArray<T>
	{
		public T[] array;

		public MultiDimensionalArray(int size)
		{
			array = new T[size];
		}

		public T this[int index]
		{
			get { return array[index]; }
			set { array[index] = value; }
		}

		public int Length
		{
			get { return array.Length; }
		}
	}
}
