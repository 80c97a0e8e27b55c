namespace Extensions
{
    using System;
    using System.Collections.Generic;
    using System.Linq;

    public static class EnumerableExtensions
    {
        public static bool IsEmpty<T>(this IEnumerable<T> source)
        {
            return !source.Any();
        }

        public static void ForEach<T>(this IEnumerable<T> source, Action<T> action)
        {
            foreach (T item in source)
            {
                action(item);
            }
        }

        /// <summary>
        /// The element with the smallest key (the first of equals); default when there is none.
        /// </summary>
        public static T FindMin<T>(this IEnumerable<T> source, Func<T, float> selector)
        {
            T min = default(T);
            float minKey = float.MaxValue;
            bool found = false;
            foreach (T item in source)
            {
                float key = selector(item);
                if (!found || key < minKey)
                {
                    min = item;
                    minKey = key;
                    found = true;
                }
            }
            return min;
        }

        /// <summary>
        /// The index of the first element that matches; -1 when none does.
        /// </summary>
        public static int IndexOf<T>(this IEnumerable<T> source, Func<T, bool> predicate)
        {
            int index = 0;
            foreach (T item in source)
            {
                if (predicate(item))
                {
                    return index;
                }
                index++;
            }
            return -1;
        }
    }
}
