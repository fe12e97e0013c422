namespace Calnotor.Common
{
    using System;
    using System.Collections.Generic;

    public static class Extensions
    {
        /// <summary>
        /// True when value equals one of values, e.g. direction.In(ToClient, Bidirectional).
        /// </summary>
        public static bool In<T>(this T value, params T[] values)
        {
            return Array.IndexOf(values, value) >= 0;
        }

        public static void ForEach<T>(this IEnumerable<T> items, Action<T> action)
        {
            foreach (var item in items)
                action(item);
        }

        public static bool IsNullOrEmpty(this string value)
        {
            return string.IsNullOrEmpty(value);
        }
    }
}
