using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace EduUtils.GameUtil
{
	/// <summary>
	/// Draws whole numbers from an inclusive range by a rule (by default no repeats until reset).
	/// </summary>
	public class Randomizer
	{
		public RandomizerRules.RandomRule randomRule;
		public bool autoReset;
		private int min, max;

		/// <summary>
		/// Draws from min to max, both included.
		/// </summary>
		public Randomizer(int min, int max, bool autoReset = true)
		{
			this.min = min;
			this.max = max;
			this.autoReset = autoReset;
			setRule(new RandomizerRules.NoRepeat());
		}

		/// <summary>
		/// Draws the indexes of the collection, 0 to Count-1.
		/// </summary>
		public Randomizer(ICollection items, bool autoReset = true) : this(0, items.Count - 1, autoReset)
		{
		}

		/// <summary>
		/// A randomizer over the collection's indexes that draws by the rule TRule.
		/// </summary>
		public static Randomizer CreateRandomizer<TRule>(ICollection items, bool autoReset = true) where TRule : RandomizerRules.RandomRule, new()
		{
			Randomizer result = new Randomizer(items, autoReset);
			result.setRule(new TRule());
			return result;
		}

		private void setRule(RandomizerRules.RandomRule rule)
		{
			rule.setRange(min, max);
			randomRule = rule;
		}

		/// <summary>
		/// Draws by the rule and blocks the number drawn. When no number is left the blocks are
		/// cleared if autoReset is on, otherwise -1 is returned.
		/// </summary>
		public int getRandom()
		{
			return getRandom(false);
		}

		/// <summary>
		/// With ignoreRule the draw is from the whole range, repeats allowed, and nothing is blocked.
		/// </summary>
		public int getRandom(bool ignoreRule)
		{
			if (ignoreRule)
			{
				return max < min ? -1 : Random.Range(min, max + 1);
			}
			List<int> left = randomRule.numbersLeft();
			if (left.Count == 0 && autoReset)
			{
				randomRule.Reset();
				left = randomRule.numbersLeft();
			}
			if (left.Count == 0)
			{
				return -1;
			}
			int number = left[Random.Range(0, left.Count)];
			randomRule.addBlock(number);
			return number;
		}
	}
}
