/*
 * A collection that raises range notifications and adds bulk add and remove operations.
 */
using System.Collections.Generic;

namespace Valbeza.Wpf
{
    public interface IObservableRangeCollection<T> : ICollection<T>, 
                                                     INotifyCollectionRangeChanged<T>, 
                                                     INotifyCollectionRangeChanged
    {
        void AddRange(IEnumerable<T> itemsToAdd);

        /// <summary>
        /// Returns an int, whereas ICollection.Remove returns a bool.
        /// </summary>
        int RemoveRange(IEnumerable<T> itemsToRemove);
    }
}
