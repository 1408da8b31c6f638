using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace Valbeza
{
    //A collection of helper methods that operate on IEnumerator

    public static class IEnumeratorExtensionOld
    {
        /// <summary>
        /// Map the elements of the Enumerable using the Function
        /// </summary>
        /// <typeparam name="TSource">Type of the elements of the source enumerable</typeparam>
        /// <typeparam name="TDest">Type of the elements of the result enumerable</typeparam>
        /// <param name="source">Enumeration source</param>
        /// <param name="mapFunction">Function to map the elements</param>
        /// <returns></returns>
        public static IEnumerator<TDest> Map<TSource, TDest>(IEnumerable<TSource> source, DelegateFunction1<TDest, TSource> mapFunction)
        {
            // The enumerator is taken immediately, but nothing is mapped until the result is
            // advanced.
            return Map(source.GetEnumerator(), mapFunction);
        }

        /// <summary>
        /// Map the elements of the Enumerable using the Function
        /// </summary>
        /// <typeparam name="TSource">Type of the elements of the source enumerable</typeparam>
        /// <typeparam name="TDest">Type of the elements of the result enumerable</typeparam>
        /// <param name="source">Enumeration source</param>
        /// <param name="mapFunction">Function to map the elements</param>
        /// <returns></returns>
        public static IEnumerator<TDest> Map<TSource, TDest>(IEnumerator<TSource> source, DelegateFunction1<TDest, TSource> mapFunction)
        {
            // Deferred: mapFunction runs once per MoveNext of the result. The source enumerator is
            // consumed, not reset, so it can be walked only once.
            while (source.MoveNext())
            {
                yield return mapFunction(source.Current);
            }
        }

        /// <summary>
        /// Selects only those items in the iteartor for which the predicate is true.
        /// </summary>
        public static IEnumerator<T> Select<T>(IEnumerator<T> iterator, DelegateFunction1<bool, T> predicate)
        {
            // Lazy like Map. The predicate runs only as the result is advanced.
            while (iterator.MoveNext())
            {
                if (predicate(iterator.Current))
                {
                    yield return iterator.Current;
                }
            }
        }

        /// <summary>
        /// Rejects all items in the iterator for which the predicate is true. This is the opposite of Select.
        /// </summary>
        public static IEnumerator<T> Reject<T>(IEnumerator<T> iterator, DelegateFunction1<bool, T> predicate)
        {
            // Negating the predicate keeps Reject lazy and consistent with Select.
            return Select(iterator, value => !predicate(value));
        }

        /// <summary>
        /// Injects a value between the items of the iterator
        /// </summary>
        /// <example>
        /// {1,2,3}.Inject(~) = {1,~,2,~,3}
        /// </example>
        public static IEnumerator<T> Inject<T>(IEnumerator<T> iterator, T valueToInject)
        {
            // The separator goes before every item except the first. Empty input gives empty
            // output, and a single item gets no separator.
            bool firstItem = true;
            while (iterator.MoveNext())
            {
                if (!firstItem)
                {
                    yield return valueToInject;
                }

                firstItem = false;
                yield return iterator.Current;
            }
        }

        //
        //  Return Things
        //

        /// <summary>
        /// For each item execute the Delegate1.
        /// This will always execute over the entire iterator.
        /// </summary>
        public static void ForEach<T>(IEnumerator<T> iterator, Delegate1<T> action)
        {
            // Eager. It leaves the iterator at its end, so the same iterator cannot be walked
            // again.
            while (iterator.MoveNext())
            {
                action(iterator.Current);
            }
        }

        /// <summary>
        /// for each item pass the item and index into the Delegate2.
        /// This will always execute over the entire iterator
        /// </summary>
        public static void ForEachWithIndex<T>(IEnumerator<T> iterator, Delegate2<T, int> action)
        {
            int index = 0;
            while (iterator.MoveNext())
            {
                // The index starts at 0 and follows enumeration order.
                action(iterator.Current, index++);
            }
        }

        /// <summary>
        /// For each item execute the DelegateFunction1.
        /// This will always execute over the entire iterator
        /// </summary>
        public static void ForEach<T, WhoCares>(IEnumerator<T> iterator, DelegateFunction1<WhoCares, T> action)
        {
            // The delegate's return value is discarded.
            while (iterator.MoveNext())
            {
                action(iterator.Current);
            }
        }

        /// <summary>
        /// For each item pass the item and index into the DelegateFunction2.
        /// This will always execute over the entire iterator
        /// </summary>
        public static void ForEachWithIndex<T, WhoCares>(IEnumerator<T> iterator, DelegateFunction2<WhoCares, T, int> action)
        {
            int index = 0;
            while (iterator.MoveNext())
            {
                action(iterator.Current, index++);
            }
        }
    }

    //An object whose sole purpose is to provide an extension on IEnumerator<T> that returns back IEnumerator<T> all the time so that its easier to program against

    public class IEnumeratorExtension<T> : IEnumerable<T>
    {
        #region members
        /// <summary>
        /// One enumerator shared by every chained call. Each step wraps and consumes it, so an
        /// instance serves a single pipeline.
        /// </summary>
        private IEnumerator<T> _enumerator;
        #endregion

        //
        //  Construction
        //

        public IEnumeratorExtension(IEnumerable<T> enumerable) : this(enumerable.GetEnumerator()) { }
        /// <summary>
        /// The enumerator is kept as given; it is not reset.
        /// </summary>
        public IEnumeratorExtension(IEnumerator<T> enumerator)
        {
            _enumerator = enumerator;
        }

        //
        //  Extension Methods through the class
        //

        public IEnumeratorExtension<T1> Map<T1>(DelegateFunction1<T1, T> mapFunction)
        {
            // Building the chain runs nothing. Work happens only in ForEach, AsList or
            // enumeration.
            return new IEnumeratorExtension<T1>(IEnumeratorExtensionOld.Map<T, T1>(_enumerator, mapFunction));
        }

        /// <summary>
        /// Inserts a value between the entries of the iterator
        /// </summary>
        /// <example>
        /// {1, 2, 3}.Inject(X) -> {1, X, 2, X, 3}
        /// </example>
        public IEnumeratorExtension<T> Inject(T value)
        {
            return new IEnumeratorExtension<T>(IEnumeratorExtensionOld.Inject(_enumerator, value));
        }

        /// <summary>
        /// Selects only those entries in the iterator that match the predicate
        /// </summary>
        public IEnumeratorExtension<T> Select(DelegateFunction1<bool, T> predicate)
        {
            return new IEnumeratorExtension<T>(IEnumeratorExtensionOld.Select(_enumerator, predicate));
        }

        /// <summary>
        /// Rejects all entries in the iterator that match the predicate ( The opposite of Select )
        /// </summary>
        public IEnumeratorExtension<T> Reject(DelegateFunction1<bool, T> predicate)
        {
            return new IEnumeratorExtension<T>(IEnumeratorExtensionOld.Reject(_enumerator, predicate));
        }

        //
        //  Maintained Extension Methods through the call-chain
        //

        /// <summary>
        /// Executes the Delegate1 for every element of the iterator
        /// </summary>
        public void ForEach(Delegate1<T> action)
        {
            IEnumeratorExtensionOld.ForEach(_enumerator, action);
        }

        /// <summary>
        /// Executes the DelegateFunction1 for each element of the iterator
        /// </summary>
        public void ForEach<WhoCares>(DelegateFunction1<WhoCares, T> action)
        {
            IEnumeratorExtensionOld.ForEach(_enumerator, action);
        }

        /// <summary>
        /// Executes the Delegate2 for each element in the iterator along with the index of that element
        /// </summary>
        public void ForEachWithIndex(Delegate2<T, int> action)
        {
            IEnumeratorExtensionOld.ForEachWithIndex(_enumerator, action);
        }

        /// <summary>
        /// Executes the DelegateFunction2 for each element in the iterator along with the index of that element
        /// </summary>
        public void ForEachWithIndex<WhoCares>(DelegateFunction2<WhoCares, T, int> action)
        {
            IEnumeratorExtensionOld.ForEachWithIndex(_enumerator, action);
        }

        public List<T> AsList()
        {
            var list = new List<T>();
            // Drains the shared enumerator, so later use of this instance starts from its end.
            ForEach(list.Add);
            return list;
        }

        //
        //  IEnumerable Magic
        //

        IEnumerator<T> IEnumerable<T>.GetEnumerator()
        {
            // Returns the same enumerator every time. A foreach works once and also disposes it,
            // and two loops would share one position.
            return _enumerator;
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return _enumerator;
        }
    }
}
