/*
 * A serializable ObjectSequence version of the common multidimensional array, sized through the
 * base constructor.
 */
using System;
using UnityEngine;


namespace EduUtils.Visual
{
	[Serializable]
	public class MultiDimensionalSpriteArray : EduUtils.Common.MultiDimensionalArray<ObjectSequence>
	{
	
		public MultiDimensionalSpriteArray(int size):base(size)
		{

		}



	}

}
