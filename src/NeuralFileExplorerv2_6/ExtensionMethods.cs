using System;
using System.Collections.Generic;

namespace NeuralFileExplorerv2_6
{
    /// <summary>
    /// Array and string helpers that ListViewModel calls.
    /// </summary>
    internal static class ExtensionMethods
    {
        /// <summary>
        /// Copies length elements of the array, from index on, into a new array.
        /// </summary>
        public static T[] SubArray<T>(this T[] array, int index, int length)
        {
            T[] result = new T[length];
            Array.Copy(array, index, result, 0, length);
            return result;
        }

        /// <summary>
        /// Returns every index of the array at which the pattern starts, in order.
        /// </summary>
        public static List<int> FindSubarray(this byte[] array, byte[] pattern)
        {
            List<int> indices = new List<int>();
            for (int i = Array.IndexOf(array, pattern[0]); i >= 0 && i <= array.Length - pattern.Length; i = Array.IndexOf(array, pattern[0], i + 1))
            {
                int matched = 1;
                while (matched < pattern.Length && array[i + matched] == pattern[matched])
                {
                    matched++;
                }
                if (matched == pattern.Length)
                {
                    indices.Add(i);
                }
            }
            return indices;
        }

        /// <summary>
        /// Whether value occurs in the string, compared as comparisonType says.
        /// </summary>
        public static bool Contains(this string source, string value, StringComparison comparisonType)
        {
            return source.IndexOf(value, comparisonType) >= 0;
        }
    }
}
