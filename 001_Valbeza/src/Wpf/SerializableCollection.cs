/*
 * Lets an observable range collection go through ISerializable: the item count is stored under
 * "count" and each item under its index as a string key ("0", "1", …), and the protected
 * constructor reads them back in that order.
 */
using System.Runtime.Serialization;

namespace Valbeza.Wpf
{
    [Serializable]
    public abstract class SerializableCollection<T> : ObservableRangeCollection<T>, ISerializable where T : class
    {
        protected SerializableCollection() : base() { }
        protected SerializableCollection(IEnumerable<T> items) : base(items) { }

        public virtual void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            int count = Count;
            info.AddValue("count", count);
            for (int i = 0; i < Count; i++)
            {
                info.AddValue(i.ToString(), this[i]);
            }
        }
        protected SerializableCollection(SerializationInfo info, StreamingContext context) : base()
        {
            int count = (int)info.GetValue("count", typeof(int));
            for (int i = 0; i < count; i++)
            {
                // An entry that is not a T is added as null.
                Add(info.GetValue(i.ToString(), typeof(T)) as T);
            }
        }
    }
}
