/*
 * Holds a message paired with a checked flag, and notifies listeners through
 * INotifyPropertyChanged when the flag changes; the message is set once at construction and raises
 * no notification.
 */
using System.ComponentModel;

namespace Valbeza.Wpf
{
    public class CheckBoxData : INotifyPropertyChanged
    {
        private bool _isChecked;

        public CheckBoxData(string message, bool isChecked)
        {
            Message = message;

            // This goes through the setter, but no handler can be attached yet, and a false value
            // returns early because the field already defaults to false.
            IsChecked = isChecked;
        }

        public string Message
        {
            get;
            private set;
        }

        public bool IsChecked
        {
            get
            {
                return _isChecked;
            }
            set
            {
                // Equal values return early, so handlers see IsChecked only on a real change.
                if (_isChecked == value)
                {
                    return;
                }

                _isChecked = value;

                FirePropertyChanged(PropertyNames.IsChecked);
            }
        }

        private void FirePropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        #region INotifyPropertyChanged

        public event PropertyChangedEventHandler? PropertyChanged;

        public static class PropertyNames
        {
            public const string IsChecked = "IsChecked";
        }
        #endregion
    }
}
