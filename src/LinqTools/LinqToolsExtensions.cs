/*
 * Extension methods that pass each call unchanged to the matching System.Linq.Enumerable method,
 * so they behave as Enumerable does, including deferred execution and exceptions; only IndexOf has
 * its own loop.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace LinqTools
{
    /// <summary>
    /// The sequence operators the game uses, handed on to System.Linq.
    /// </summary>
    public static class LinqToolsExtensions
    {
        /// <summary>
        /// Deferred: the predicate runs only when the result is enumerated, once for each element
        /// read.
        /// </summary>
        public static IEnumerable<T> Where<T>(this IEnumerable<T> source, Func<T, bool> predicate)
        {
            return Enumerable.Where(source, predicate);
        }

        public static IEnumerable<TResult> Select<T, TResult>(this IEnumerable<T> source, Func<T, TResult> selector)
        {
            return Enumerable.Select(source, selector);
        }

        public static IEnumerable<TResult> Cast<TResult>(this IEnumerable source)
        {
            return Enumerable.Cast<TResult>(source);
        }

        public static List<T> ToList<T>(this IEnumerable<T> source)
        {
            return Enumerable.ToList(source);
        }

        public static T FirstOrDefault<T>(this IEnumerable<T> source)
        {
            return Enumerable.FirstOrDefault(source);
        }

        public static T FirstOrDefault<T>(this IEnumerable<T> source, Func<T, bool> predicate)
        {
            return Enumerable.FirstOrDefault(source, predicate);
        }

        /// <summary>
        /// Throws InvalidOperationException on an empty source, whereas FirstOrDefault gives
        /// default(T).
        /// </summary>
        public static T Last<T>(this IEnumerable<T> source)
        {
            return Enumerable.Last(source);
        }

        public static IEnumerable<T> OrderByDescending<T, TKey>(this IEnumerable<T> source, Func<T, TKey> keySelector)
        {
            // A stable sort, done on first enumeration: elements with equal keys keep their source
            // order.
            return Enumerable.OrderByDescending(source, keySelector);
        }

        /// <summary>
        /// Folds from the first element, e.g. (a, b) =&gt; a + b over 1, 2, 3 gives 6; an empty
        /// source throws InvalidOperationException.
        /// </summary>
        public static T Aggregate<T>(this IEnumerable<T> source, Func<T, T, T> func)
        {
            return Enumerable.Aggregate(source, func);
        }

        public static bool All<T>(this IEnumerable<T> source, Func<T, bool> predicate)
        {
            return Enumerable.All(source, predicate);
        }

        public static bool Any<T>(this IEnumerable<T> source, Func<T, bool> predicate)
        {
            return Enumerable.Any(source, predicate);
        }

        /// <summary>
        /// Uses checked addition: a total past int.MaxValue throws OverflowException, and an empty
        /// source gives 0.
        /// </summary>
        public static int Sum<T>(this IEnumerable<T> source, Func<T, int> selector)
        {
            return Enumerable.Sum(source, selector);
        }

        public static float Sum<T>(this IEnumerable<T> source, Func<T, float> selector)
        {
            return Enumerable.Sum(source, selector);
        }

        /// <summary>
        /// The position of the first element equal to the item, or -1.
        /// </summary>
        public static int IndexOf<T>(this IEnumerable<T> source, T item)
        {
            // Compares with EqualityComparer<T>.Default, so two nulls match; e.g. {4, 7, 7} and 7
            // give 1, while a missing item reads the whole source before -1 is returned.
            var index = 0;
            foreach (var element in source)
            {
                if (EqualityComparer<T>.Default.Equals(element, item))
                    return index;
                index++;
            }

            return -1;
        }
    }
}
