/*
 * Shuffles a list in place with UnityEngine.Random and returns that same list, so calls can be
 * chained.
 */
using System.Collections.Generic;

namespace LanlaVia.Lists
{
    public static class Lists
    {
        /// <summary>
        /// Returns the list in random order (Fisher-Yates).
        /// </summary>
        public static List<T> Shuffle<T>(List<T> list)
        {
            for (int i = list.Count - 1; i > 0; i--)
            {
                // Range's int upper bound is exclusive, so i + 1 lets element i also stay where it
                // is.
                int j = UnityEngine.Random.Range(0, i + 1);
                (list[i], list[j]) = (list[j], list[i]);
            }

            return list;
        }
    }
}
