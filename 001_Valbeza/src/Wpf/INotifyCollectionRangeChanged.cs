/*
 * Collection change notification extended with events raised before and after a range change, with
 * Count and IsEmpty as methods. The generic form adds typed enumeration and is covariant in T.
 */
using System.Collections.Generic;
using System.Collections.Specialized;

namespace Valbeza.Wpf
{
    public interface INotifyCollectionRangeChanged : System.Collections.IEnumerable, INotifyCollectionChanged
    {
        /// <summary>
        /// Both range events reuse the standard collection-changed handler type.
        /// </summary>
        event NotifyCollectionChangedEventHandler RangeChanging;
        event NotifyCollectionChangedEventHandler RangeChanged;
        int Count();
        bool IsEmpty();
    }

    /// <summary>
    /// The range-change notification of a collection of T.
    /// </summary>
    public interface INotifyCollectionRangeChanged<out T> : IEnumerable<T>, INotifyCollectionRangeChanged
    {
    }
}
