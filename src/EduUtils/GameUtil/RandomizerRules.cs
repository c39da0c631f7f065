using System.Collections.Generic;

namespace EduUtils.GameUtil
{
	/// <summary>
	/// The rules a Randomizer draws by. A rule holds the range and the numbers it has blocked.
	/// </summary>
	public static class RandomizerRules
	{
		/// <summary>
		/// Base rule: a blocked number cannot be drawn until Reset.
		/// </summary>
		public abstract class RandomRule
		{
			protected int min, max;
			protected List<int> blocks = new List<int>();

			/// <summary>
			/// Sets the inclusive range and clears the blocks.
			/// </summary>
			public void setRange(int min, int max)
			{
				this.min = min;
				this.max = max;
				Reset();
			}

			public virtual void addBlock(int number)
			{
				blocks.Add(number);
			}

			/// <summary>
			/// The number blocked last, or -1 when nothing is blocked.
			/// </summary>
			public int getLastBlock()
			{
				return blocks.Count == 0 ? -1 : blocks[blocks.Count - 1];
			}

			/// <summary>
			/// The numbers of the range that may still be drawn.
			/// </summary>
			public List<int> numbersLeft()
			{
				List<int> left = new List<int>();
				for (int i = min; i <= max; i++)
				{
					if (!blocks.Contains(i))
					{
						left.Add(i);
					}
				}
				return left;
			}

			public bool hasNumbersLeft()
			{
				return numbersLeft().Count > 0;
			}

			public void Reset()
			{
				blocks.Clear();
			}
		}

		/// <summary>
		/// The default rule: no number comes twice until the rule is reset.
		/// </summary>
		public class NoRepeat : RandomRule
		{
		}

		/// <summary>
		/// Only the last number is kept out, so a number never comes twice in a row.
		/// </summary>
		public class SemiRandom : RandomRule
		{
			public override void addBlock(int number)
			{
				blocks.Clear();
				blocks.Add(number);
			}
		}
	}
}
