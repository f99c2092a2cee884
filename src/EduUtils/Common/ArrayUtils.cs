/*
 * Shuffles an array in place, Fisher–Yates style.
 */
using UnityEngine;

namespace EduUtils.Common
{
    public static class ArrayUtils
    {
        /// <summary>Shuffles the array in place.</summary>
        public static void randomize<T>(ref T[] array)
        {
            for (int i = array.Length - 1; i > 0; i--)
            {
                // The int upper bound of Random.Range is exclusive, so j runs 0..i and an element
                // may stay where it is.
                int j = Random.Range(0, i + 1);
                (array[i], array[j]) = (array[j], array[i]);
            }
        }
    }
}
