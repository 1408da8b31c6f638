/*
 * Extends the standard property-change event args with typed old and new values. Through
 * IPropertyChangedEventArgsExtended they are also exposed as object, for handlers that do not know
 * TProperty.
 */
using System.ComponentModel;

namespace Valbeza.Wpf
{
    public sealed class PropertyChangedEventArgs<TProperty> : PropertyChangedEventArgs, IPropertyChangedEventArgsExtended
    {
        public TProperty OldValue { get; private set; }

        public TProperty NewValue { get; private set; }

        public PropertyChangedEventArgs(string propertyName, TProperty oldValue, TProperty newValue)
            : base(propertyName)
        {
            OldValue = oldValue;
            NewValue = newValue;
        }

        #region IPropertyChangedEventArgsExtended

        object IPropertyChangedEventArgsExtended.OldValue
        {
            get
            {
                // The ! only silences the nullable warning; a null value is still returned as
                // null.
                return OldValue!;
            }
        }

        object IPropertyChangedEventArgsExtended.NewValue
        {
            get
            {
                return NewValue!;
            }
        }

        #endregion // IPropertyChangedEventArgsExtended
    }
}
