using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace EduUtils.GameUtil
{
    /// <summary>
    /// Draws numbers without repeats: the indexes of a collection, or min..max with max included.
    /// </summary>
    public class Randomizer
    {
        public readonly RandomRule randomRule;

        readonly bool _autoReset;

        /// <param name="autoReset">What getRandom() does when no number is left: start a new round or not.</param>
        public Randomizer(ICollection collection, bool autoReset = true) : this(0, collection.Count - 1, autoReset)
        {
        }

        public Randomizer(int min, int max, bool autoReset = true)
        {
            randomRule = new RandomRule(min, max);
            _autoReset = autoReset;
        }

        public int getRandom()
        {
            return getRandom(_autoReset);
        }

        /// <summary>
        /// Draws a number that is neither drawn nor blocked and blocks it. When none is left, with
        /// autoReset the drawn numbers are freed again (the ones given to addBlock stay blocked, and
        /// the last one is not drawn at once); without it the answer is -1.
        /// </summary>
        public int getRandom(bool autoReset)
        {
            List<int> free = randomRule.FreeNumbers();
            if (free.Count == 0 && autoReset)
            {
                randomRule.NewRound();
                free = randomRule.FreeNumbers();
                if (free.Count > 1)
                {
                    free.Remove(randomRule.getLastBlock());
                }
            }
            if (free.Count == 0)
            {
                Debug.LogWarning("Randomizer: no numbers left");
                return -1;
            }
            int number = free[Random.Range(0, free.Count)];
            randomRule.Block(number);
            return number;
        }
    }

    /// <summary>
    /// The numbers of a Randomizer that are drawn or blocked.
    /// </summary>
    public class RandomRule
    {
        readonly int _min;
        readonly int _max;
        readonly HashSet<int> _blocks = new HashSet<int>();
        readonly HashSet<int> _kept = new HashSet<int>();
        int _last = -1;

        internal RandomRule(int min, int max)
        {
            _min = min;
            _max = max;
        }

        /// <summary>Keeps the number from being drawn, also after an automatic new round.</summary>
        public void addBlock(int number)
        {
            _kept.Add(number);
            Block(number);
        }

        /// <summary>The number drawn or blocked last, -1 before any.</summary>
        public int getLastBlock()
        {
            return _last;
        }

        public bool hasNumbersLeft()
        {
            return FreeNumbers().Count > 0;
        }

        /// <summary>Frees every number, the blocked ones too.</summary>
        public void Reset()
        {
            _blocks.Clear();
            _kept.Clear();
        }

        internal void Block(int number)
        {
            _blocks.Add(number);
            _last = number;
        }

        internal void NewRound()
        {
            _blocks.Clear();
            _blocks.UnionWith(_kept);
        }

        internal List<int> FreeNumbers()
        {
            var free = new List<int>();
            for (int n = _min; n <= _max; n++)
            {
                if (!_blocks.Contains(n))
                {
                    free.Add(n);
                }
            }
            return free;
        }
    }
}
