// Stand-in for the Daltetec framework's small sequence helpers, in System.Linq where the data layers see them.
using System;
using System.Collections.Generic;
using Daltetec.Framework.Shared.Core.BasicServices;
using Daltetec.Framework.Shared.Core.BusinessEntities;

namespace System.Linq
{
    public static class EnumerableExtensions
    {
        /// <summary>A single item as a sequence of one.</summary>
        public static IEnumerable<T> AsEnumerable<T>(this T item) where T : PocoBase
        {
            yield return item;
        }

        public static IEnumerable<ErrorInfo> AsEnumerable(this ErrorInfo item)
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
