using System;
using System.Collections;

namespace EduUtils.GameUtil
{
    /// <summary>
    /// Draws the values of a range, both ends included, without repeating one until all were drawn.
    /// </summary>
    public class Randomizer
    {
        public RandomizerRules.RandomRule randomRule;

        public Randomizer(int min, int max) : this(new RandomizerRules.NoRepeat(), min, max)
        {
        }

        /// <summary>
        /// Draws the indices of the collection, 0 to Count - 1.
        /// </summary>
        public Randomizer(ICollection items) : this(0, items.Count - 1)
        {
        }

        private Randomizer(RandomizerRules.RandomRule rule, int min, int max)
        {
            randomRule = rule;
            randomRule.init(min, max);
        }

        public static Randomizer CreateRandomizer<T>(ICollection items) where T : RandomizerRules.RandomRule, new()
        {
            return new Randomizer(new T(), 0, items.Count - 1);
        }

        public int getRandom()
        {
            return getRandom(true);
        }

        /// <summary>
        /// With autoReset the pool refills itself when empty; without it an empty pool is an error.
        /// </summary>
        public int getRandom(bool autoReset)
        {
            if (!randomRule.hasNumbersLeft())
            {
                if (!autoReset)
                {
                    throw new InvalidOperationException("Randomizer has no numbers left");
                }
                randomRule.Reset();
            }
            return randomRule.next();
        }
    }
}
