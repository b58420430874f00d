using System;
using System.Collections.Generic;
using System.Linq;

namespace Tormera.Core
{
    public static class EnumerableExtensions
    {
        /// <summary>
        /// Walks the items and, depth first, their children (given by childSelector), returning
        /// those that match the predicate.
        /// </summary>
        public static IEnumerable<T> Map<T>(this IEnumerable<T> source, Func<T, IEnumerable<T>> childSelector, Func<T, bool> predicate)
        {
            foreach (var item in source ?? Enumerable.Empty<T>())
            {
                if (predicate(item))
                {
                    yield return item;
                }

                foreach (var child in childSelector(item).Map(childSelector, predicate))
                {
                    yield return child;
                }
            }
        }
    }
}
