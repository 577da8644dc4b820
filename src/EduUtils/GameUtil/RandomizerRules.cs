using System.Collections.Generic;

namespace EduUtils.GameUtil
{
    public static class RandomizerRules
    {
        public abstract class RandomRule
        {
            protected int min;
            protected int max;
            protected List<int> pool = new List<int>();

            internal void init(int min, int max)
            {
                this.min = min;
                this.max = max;
                Reset();
            }

            public virtual bool hasNumbersLeft()
            {
                return pool.Count > 0;
            }

            /// <summary>
            /// Puts every value of the range back in the pool.
            /// </summary>
            public void Reset()
            {
                pool.Clear();
                for (int i = min; i <= max; i++)
                {
                    pool.Add(i);
                }
            }

            internal virtual int next()
            {
                int index = UnityEngine.Random.Range(0, pool.Count);
                int value = pool[index];
                pool.RemoveAt(index);
                return value;
            }
        }

        /// <summary>
        /// Each value once until the pool is empty.
        /// </summary>
        public class NoRepeat : RandomRule
        {
        }

        /// <summary>
        /// Each value once a round, and a new round starts by itself: it never runs out.
        /// </summary>
        public class SemiRandom : RandomRule
        {
            public override bool hasNumbersLeft()
            {
                return true;
            }

            internal override int next()
            {
                if (pool.Count == 0)
                {
                    Reset();
                }
                return base.next();
            }
        }
    }
}
