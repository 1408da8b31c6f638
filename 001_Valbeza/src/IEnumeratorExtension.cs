/*
 * Extension helpers over sequences, integers and single values. The emptiness checks build on one
 * another: IsNotEmpty negates IsNullOrEmpty, which avoids enumerating strings and collections,
 * while the out-list IsNotEmpty reads the sequence once and keeps it. Each, EachWithIndex, Collect
 * and IndexOf run eagerly, whereas the integer Range overloads and the single-value wrappers are
 * lazy iterators, and Times builds on Range and Each. MaxBy and MinBy make one pass with a given
 * or default comparer, RemoveAll empties non-generic lists, and GetCommonValue reduces a
 * projection to one shared value.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Valbeza.Wpf;

namespace Valbeza
{
    public static class IEnumeratorExtension
    {
        #region misc

        /// <summary>
        /// Checks in order of cost: null first, then a string through string.IsNullOrEmpty, then
        /// any non-generic ICollection through Count, and only then enumeration.
        /// </summary>
        public static bool IsNullOrEmpty<T>(this IEnumerable<T> items)
        {
            if (items == null)
            {
                return true;
            }

            var str = items as string;
            if (str != null)
            {
                return string.IsNullOrEmpty(str);
            }

            var collection = items as ICollection;
            if (collection != null)
            {
                return collection.Count == 0;
            }

            // Any moves at most one element, but a sequence that can only be enumerated once loses
            // that element for the caller.
            return !items.Any();
        }

        public static bool IsNotEmpty<T>(this IEnumerable<T> items)
        {
            // A null sequence counts as empty, so this returns false for null rather than
            // throwing.
            return !IsNullOrEmpty(items);
        }

        /// <summary>
        /// Reads the sequence once into <paramref name="list"/>, which is empty for a null sequence.
        /// </summary>
        public static bool IsNotEmpty<T>(this IEnumerable<T> items, out List<T> list)
        {
            // ToList always builds a new list, so the caller gets a snapshot it can reuse without
            // enumerating the source again.
            list = items?.ToList() ?? new List<T>();
            return list.Count > 0;
        }

        public static bool IsEmpty<T>(this IEnumerable<T> items)
        {
            // Unlike IsNullOrEmpty there is no null check here; Any throws ArgumentNullException
            // for a null sequence.
            return !items.Any();
        }

        /// <summary>
        /// If sequence is <c>null</c>, returns empty collection.
        /// </summary>
        /// <typeparam name="T">Type the enumerator enumerates</typeparam>
        /// <param name="source">Source enumerator</param>
        /// <returns>Either original sequence or empty one if original sequence was <c>null</c></returns>
        public static IEnumerable<T> EmptyIfNull<T>(this IEnumerable<T> source)
        {
            return source ?? Enumerable.Empty<T>();
        }
        #endregion

        #region iterators

        public static void Each<T>(this IEnumerable<T> items, Action<T> action)
        {
            foreach (var item in items)
            {
                action(item);
            }
        }

        public static void EachWithIndex<T>(this IEnumerable<T> items, Action<int, T> action)
        {
            var i = 0;
            foreach (var item in items)
            {
                // The index is zero-based and passed first: {"a","b"} gives action(0,"a") then
                // action(1,"b").
                action(i++, item);
            }
        }

        public static IEnumerable<TRetType> Collect<T, TRetType>(this IEnumerable<T> items, Func<T, TRetType> action)
        {
            // Eager despite the IEnumerable return type: the projection runs now and the result is
            // a List.
            return CollectAsList(items, action);
        }

        public static List<TRetType> CollectAsList<T, TRetType>(this IEnumerable<T> items, Func<T, TRetType> action)
        {
            return items.Select(action).ToList();
        }

        public static int IndexOf<T>(this IEnumerable<T> items, T item)
        {
            // Copies the whole sequence, then List.IndexOf compares with the default equality
            // comparer and returns -1 when the item is absent.
            var list = new List<T>(items);
            return list.IndexOf(item);
        }
        #endregion

        #region list related

        public static void RemoveAll(this IList list)
        {
            try
            {
                // We use the removeAt instead of Clear() because we were getting wierd random crashes in the ObservableCollection.ClearItems
                // implementation
                if ((list is System.Collections.Specialized.INotifyCollectionChanged) &&
                        !(list is INotifyCollectionRangeChanged))
                {
                    while (list.Count > 0)
                    {
                        // Removing from the end each time means no remaining item has to shift
                        // down.
                        list.RemoveAt(list.Count - 1);
                    }
                }
                else
                {
                    if (list.Count > 0)
                    {
                        // Clear is called only when there is something to remove.
                        list.Clear();
                    }
                }
            }
            catch (InvalidOperationException ex)
            {
                // An InvalidOperationException during removal is reported through
                // DebugTools.FailAssertion and swallowed, so the list may be left partly emptied.
                DebugTools.FailAssertion(ex.StackTrace);
            }
        }
        #endregion

        #region times related

        /// <summary>
        /// Provides a range of integers from 0 ... max - 1
        /// </summary>
        public static IEnumerable<int> Range(this int max)
        {
            // Lazy; zero or a negative max yields nothing, and 3.Range() yields 0, 1, 2.
            for (var i = 0; i < max; i++)
            {
                yield return i;
            }
        }

        /// <summary>
        /// Provides a range of integers from start ... end ( inclusive on both ends )
        /// </summary>
        public static IEnumerable<int> Range(this int start, int end)
        {
            // Yields nothing when start is greater than end; 2.Range(4) yields 2, 3, 4.
            for (var i = start; i <= end; i++)
            {
                yield return i;
            }
        }

        public static void Times(this int i, Action<int> action)
        {
            // Passes 0 to i-1 to the action, so 3.Times(a) calls a(0), a(1), a(2).
            Each(Range(i), action);
        }

        public static void Times(this int count, Action action)
        {
            // A count of zero or less runs the action no times.
            for (var i = 0; i < count; i++)
            {
                action();
            }
        }

        public static void UpTo(this int start, int end, Action<int> action)
        {
            // Inclusive and ascending: 1.UpTo(3, a) calls a(1), a(2), a(3); nothing runs when
            // start exceeds end.
            for (var i = start; i <= end; i++)
            {
                action(i);
            }
        }

        public static void DownTo(this int start, int end, Action<int> action)
        {
            // Inclusive and descending: 5.DownTo(3, a) calls a(5), a(4), a(3); nothing runs when
            // start is below end.
            for (var i = start; i >= end; i--)
            {
                action(i);
            }
        }
        #endregion

        #region AsEnumerable

        public static IEnumerable<T> AsEnumerable<T>(this T value)
        {
            // Wraps the value, null included, as a one-element lazy sequence.
            yield return value;
        }

        /// <summary>
        /// A one-item sequence, or an empty one when the value is null.
        /// </summary>
        public static IEnumerable<T> YieldOrEmpty<T>(this T value) where T : class
        {
            return value == null ? Enumerable.Empty<T>() : value.AsEnumerable();
        }
        #endregion

        #region optimized linq

        /// This method deserves an example :)
        /// <example>
        /// {1,3,5,7,9}.MaxBy(i => -i) = 1
        /// </example>
        public static TSource MaxBy<TSource, TKey>(this IEnumerable<TSource> source,
                                                   Func<TSource, TKey> selector)
        {
            return source.MaxBy(selector, Comparer<TKey>.Default);
        }

        public static TSource MaxBy<TSource, TKey>(this IEnumerable<TSource> source,
                                                   Func<TSource, TKey> selector,
                                                   IComparer<TKey> comparer)
        {
            using (var sourceIterator = source.GetEnumerator())
            {
                if (!sourceIterator.MoveNext())
                {
                    // An empty sequence throws instead of returning a default value.
                    throw new InvalidOperationException("Sequence was empty");
                }

                var maxObject = sourceIterator.Current;
                // The selector runs once per element, and the best key is kept so it is not
                // recomputed for each comparison.
                var maxKey = selector(maxObject);
                while (sourceIterator.MoveNext())
                {
                    var candidate = sourceIterator.Current;
                    var candidateProjected = selector(candidate);

                    // Only a strictly greater key replaces the current best, so ties keep the
                    // first element: {"ab","cd"}.MaxBy(s => s.Length) is "ab".
                    if (comparer.Compare(candidateProjected, maxKey) > 0)
                    {
                        maxObject = candidate;
                        maxKey = candidateProjected;
                    }
                }
                return maxObject;
            }
        }

        public static TSource MinBy<TSource, TKey>(this IEnumerable<TSource> source,
                                                   Func<TSource, TKey> selector)
        {
            return source.MinBy(selector, Comparer<TKey>.Default);
        }

        /// <summary>
        /// Finds the object with min key in the source array
        /// </summary>
        /// <typeparam name="TSource">Type objects in the source array</typeparam>
        /// <typeparam name="TKey">Type of key</typeparam>
        public static TSource MinBy<TSource, TKey>(this IEnumerable<TSource> source,
                                                   Func<TSource, TKey> selector,
                                                   IComparer<TKey> comparer)
        {
            using (var sourceIterator = source.GetEnumerator())
            {
                if (!sourceIterator.MoveNext())
                {
                    throw new InvalidOperationException("Sequence was empty");
                }

                var minObject = sourceIterator.Current;
                var minKey = selector(minObject);
                while (sourceIterator.MoveNext())
                {
                    var candidate = sourceIterator.Current;
                    var candidateProjected = selector(candidate);
                    // Only a strictly smaller key wins, so the earliest minimum is kept:
                    // {"bb","a","c"}.MinBy(s => s.Length) is "a".
                    if (comparer.Compare(candidateProjected, minKey) < 0)
                    {
                        minObject = candidate;
                        minKey = candidateProjected;
                    }
                }
                return minObject;
            }
        }
        #endregion

        // Return the value common to all items or default if not all same
        public static TValue GetCommonValue<TObject, TValue>(
            this IEnumerable<TObject> items,
            Func<TObject, TValue> getState,
            TValue defaultValue)
        {
            // Distinct yields lazily, so reading stops as soon as a second distinct projected
            // value turns up.
            var uniqueItem = items.Select(getState).Distinct().GetEnumerator();
            var result = defaultValue;
            if (uniqueItem.MoveNext())
            {
                // No items leaves defaultValue, one distinct value is returned, and a second
                // distinct value resets to defaultValue; a shared value equal to defaultValue
                // looks the same as disagreement.
                result = uniqueItem.Current;
                if (uniqueItem.MoveNext())
                {
                    result = defaultValue;
                }
            }
            return result;
        }
    }
}
