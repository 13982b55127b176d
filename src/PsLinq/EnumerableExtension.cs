using System;
using System.Collections.Generic;

namespace PsLinq
{
    /// <summary>
    /// Linq helpers of the project.
    /// </summary>
    public static class EnumerableExtension
    {
        /// <summary>Calls action with each element and its index.</summary>
        public static void ForEach<T>(this IEnumerable<T> source, Action<T, int> action)
        {
            int index = 0;
            foreach (T item in source)
            {
                action(item, index++);
            }
        }
    }
}
