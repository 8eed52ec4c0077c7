// Stand-in for the Daltetec framework's small sequence helpers.
using System;
using System.Collections.Generic;

namespace Daltetec.Framework.Shared.Core.SharedFunctions
{
    public static class EnumerableExtensions
    {
        /// <summary>A single item as a sequence of one.</summary>
        public static IEnumerable<T> AsEnumerable<T>(this T item)
        {
            yield return item;
        }

        /// <summary>Runs the action on every item, at once.</summary>
        public static void AllExecute<T>(this IEnumerable<T> items, Action<T> action)
        {
            foreach (var item in items)
            {
                action(item);
            }
        }
    }
}
