/*
 * Extends ObservableCollection<T> with two more events: RangeChanging, raised before a change, and
 * RangeChanged, raised after it. Bulk adds, removes and clears report one range event per
 * contiguous block. Single-item edits raise RangeChanging in the overridden Insert, Move, Remove
 * and Set methods, and RangeChanged through the OnCollectionChanged override. Bulk methods wrap
 * their per-item calls in RangeChangeLock, which turns off the shared _fireRangeChangesAllowed
 * gate so the per-item range events are dropped, and they raise their own batch events around the
 * lock. The ordinary CollectionChanged event still fires for every item.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Linq;

namespace Valbeza.Wpf
{
    public class ObservableRangeCollection<T> : ObservableCollection<T>, IObservableRangeCollection<T>
    {
        public event NotifyCollectionChangedEventHandler? RangeChanging;

        public event NotifyCollectionChangedEventHandler? RangeChanged;

        /// <summary>
        /// Both Fire methods read this gate. Only RangeChangeLock turns it off, and it restores the
        /// earlier value when disposed.
        /// </summary>
        private bool _fireRangeChangesAllowed = true;

        public ObservableRangeCollection()
            : base()
        {
        }

        public ObservableRangeCollection(IEnumerable<T> collection)
            : base(collection)
        {
        }

        private void FireRangeChanged(NotifyCollectionChangedEventArgs args)
        {
            if (_fireRangeChangesAllowed)
            {
                OnRangeChanged(args);
            }
        }

        /// <summary>
        /// This virtual hook lets subclasses react to the after-change notification. It is reached
        /// only while the gate is open.
        /// </summary>
        protected virtual void OnRangeChanged(NotifyCollectionChangedEventArgs args)
        {
            if (RangeChanged != null)
            {
                RangeChanged(this, args);
            }
        }

        private void FireRangeChanging(NotifyCollectionChangedEventArgs args)
        {
            if (_fireRangeChangesAllowed)
            {
                OnRangeChanging(args);
            }
        }

        protected virtual void OnRangeChanging(NotifyCollectionChangedEventArgs args)
        {
            if (RangeChanging != null)
            {
                RangeChanging(this, args);
            }
        }
        #region IObservableRangeCollection

        #region INotifyCollectionRangeChanged

        /// <summary>
        /// Explicit interface member that exposes the Count property as a method.
        /// </summary>
        int INotifyCollectionRangeChanged.Count()
        {
            return Count;
        }

        #endregion

        public bool IsEmpty()
        {
            return Count == 0;
        }

        public void AddRange(IEnumerable<T> itemsToAdd)
        {
            // A failed null assertion makes the call a silent no-op.
            if (DebugTools.AssertNotNull(itemsToAdd).Failed)
            {
                return;
            }

            // The input is materialized once, so it is enumerated a single time and the same list
            // serves both events and the adds. index is where the first new item lands: with Count
            // 3 and two items, both events report an Add of the two at index 3.
            var itemList = itemsToAdd.ToList();
            var index = Count;

            // An empty input raises no range events.
            if (itemList.Count > 0)
            {
                FireRangeChanging(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Add,
                        itemList,
                        index)
                );
            }

            using (new RangeChangeLock(this))
            {
                // Add reaches InsertItem. The per-item RangeChanging it raises, and the
                // RangeChanged from OnCollectionChanged, are suppressed inside the lock.
                itemList.Each(Add);
            }

            if (itemList.Count > 0)
            {
                FireRangeChanged(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Add,
                        itemList,
                        index)
                );
            }
        }

        /// <summary>
        /// Remove a range of items from the ObservableCollection<T>.
        /// 
        /// This only raises one event for the entire range.
        /// </summary>
        /// <param name="itemsToRemove"></param>
        public int RemoveRange(IEnumerable<T> itemsToRemove)
        {
            // Null or empty input returns 0 without raising any events.
            if (DebugTools.AssertNotNull(itemsToRemove).Failed)
            {
                return 0;
            }

            if (!itemsToRemove.Any())
            {
                return 0;
            }

            // Builds the list as it will be after removal. List.Remove deletes only the first
            // equal element per call, so a value listed twice in itemsToRemove removes two
            // occurrences, and values that are not present are ignored.
            var remainingItems = Items.ToList();
            itemsToRemove.Each(item =>
            {
                remainingItems.Remove(item);
            });

            var removedCount = Count - remainingItems.Count;
            if (removedCount == 0)
            {
                return 0;
            }

            // Lets identify the items to remove
            var itemsToRemoveInContiguousOrder = new List<T>();
            // Walks Items and remainingItems in step. remainingItems is Items with some elements
            // deleted and the order kept, so any element that does not match the next kept element
            // was removed. The result lists the removed values in collection order.
            for (int i = 0, j = 0; i < Items.Count && j <= remainingItems.Count; i++)
            {
                if ((j < remainingItems.Count) && Equals(Items[i], remainingItems[j]))
                {
                    j++;
                }
                else
                {
                    // we didn't find item i.e. needs to be removed.
                    itemsToRemoveInContiguousOrder.Add(Items[i]);
                }
            }

            // Send remove events in contiguous batches events
            var itemsToReport = new List<T>();
            // Groups consecutive removed items into runs and removes each run as one batch. The
            // bound i <= Items.Count allows one extra pass that flushes a run ending at the last
            // element; on that pass j equals the list count, so the && keeps Items[i] from being
            // read past the end.
            for (int i = 0, j = 0; i <= Items.Count && j <= itemsToRemoveInContiguousOrder.Count; i++)
            {
                if ((j < itemsToRemoveInContiguousOrder.Count) && Equals(Items[i], itemsToRemoveInContiguousOrder[j]))
                {
                    itemsToReport.Add(Items[i]);
                    j++;
                }
                else if (itemsToReport.Count > 0)
                {
                    // A run of length L ended just before i, so it starts at i - L. Setting i to
                    // that start and letting i++ run resumes just past the kept element that ended
                    // the run, which has shifted down to index. Example: removing b,c,e from
                    // a,b,c,d,e reports Remove of b,c at 1, then Remove of e at 2 in the already
                    // shortened list.
                    var index = i - itemsToReport.Count;
                    i = index;
                    FireRangeChanging(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Remove,
                            itemsToReport,
                            index
                    ));

                    using (new RangeChangeLock(this))
                    {
                        // Each RemoveAt uses the same index because the later items shift down
                        // after every removal.
                        for (int k = itemsToReport.Count; k > 0; k--)
                        {
                            RemoveAt(index);
                        }
                    }

                    FireRangeChanged(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Remove,
                            itemsToReport,
                            index)
                    );

                    // A new list is used instead of Clear, so the list handed to this batch's
                    // event args is not changed by the next run.
                    itemsToReport = new List<T>();
                }
            }

            DebugTools.DevAssert(Count == remainingItems.Count);
            return removedCount;
        }

        #endregion IObservableRangeCollection

        #region Overrides

        /// <summary>
        /// The base call raises CollectionChanged, which the OnCollectionChanged override forwards
        /// as RangeChanged, so each single-item edit yields a Changing and Changed pair.
        /// </summary>
        protected override void InsertItem(int index, T item)
        {
            FireRangeChanging(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Add,
                    item,
                    index));

            base.InsertItem(index, item);
        }

        protected override void MoveItem(int oldIndex, int newIndex)
        {
            FireRangeChanging(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Move,
                    this[oldIndex],
                    newIndex,
                    oldIndex));

            base.MoveItem(oldIndex, newIndex);
        }

        protected override void RemoveItem(int index)
        {
            FireRangeChanging(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Remove,
                    this[index],
                    index));

            base.RemoveItem(index);
        }

        protected override void SetItem(int index, T item)
        {
            // Replace args carry the new item first, then the item currently at index as the old
            // one.
            FireRangeChanging(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Replace,
                    item,
                    this[index],
                    index));

            base.SetItem(index, item);
        }

        protected override void ClearItems()
        {
            // The items are snapshotted first so both Remove events can still list them; both
            // events use index 0 because the whole collection goes. The base clear raises a Reset
            // CollectionChanged whose RangeChanged the lock suppresses, so clearing an empty
            // collection raises no range events.
            var itemList = Items.ToList();
            if (itemList.Count > 0)
            {
                FireRangeChanging(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Remove,
                        itemList,
                        0));
            }

            using (new RangeChangeLock(this))
            {
                base.ClearItems();
            }

            if (itemList.Count > 0)
            {
                FireRangeChanged(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Remove,
                        itemList,
                        0));
            }
        }

        // Overriding this means we are not going to get two notifications on
        // range add.
        protected override void OnCollectionChanged(
            NotifyCollectionChangedEventArgs args)
        {
            // CollectionChanged listeners are notified before RangeChanged.
            base.OnCollectionChanged(args);

            FireRangeChanged(args);
        }

        #endregion Overrides

        /// <summary>
        /// A disposable scope that turns off range events. On dispose it restores the earlier
        /// setting rather than true, so a nested lock cannot re-enable the events while an outer
        /// lock is active.
        /// </summary>
        private class RangeChangeLock : IDisposable
        {
            private readonly bool _oldAllowed;
            private readonly ObservableRangeCollection<T> _collecton;

            public RangeChangeLock(ObservableRangeCollection<T> collection)
            {
                _collecton = collection;
                _oldAllowed = collection._fireRangeChangesAllowed;

                _collecton._fireRangeChangesAllowed = false;
            }

            public void Dispose()
            {
                _collecton._fireRangeChangesAllowed = _oldAllowed;
            }
        }
    }
}
