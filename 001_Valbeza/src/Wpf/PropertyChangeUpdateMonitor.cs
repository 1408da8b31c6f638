using System;
using System.Collections.Generic;
using System.ComponentModel;

namespace Valbeza.Wpf
{
    /// <summary>
    /// Helper class to monitor classes that support INotifyPropertyChanged and perform a method based on the changes made within the monitoring.
    /// Monitoring should be started when a using block is being entered.
    /// </summary>
    public class PropertyChangeUpdateMonitor : IDisposable
    {
        /// <summary>
        /// Maps a property name to its first old value and latest new value seen while monitoring;
        /// it is set to null after Dispose.
        /// </summary>
        private Dictionary<string, (object oldValueHeld, object newValueHeld)> _propertiesUpdated;
        private readonly INotifyPropertyChanged _objectToMonitor;
        private readonly Action<IDictionary<string, (object oldValueHeld, object newValueHeld)>> _actionToPerform;

        /// <summary>
        /// Constructor takes the objects to monitor and the method to perform.
        /// </summary>
        public PropertyChangeUpdateMonitor(INotifyPropertyChanged objectToMonitor,
                                           Action<IDictionary<string, (object oldValueHeld, object newValueHeld)>> actionToPerform)
        {
            _objectToMonitor = objectToMonitor;
            // The subscription starts in the constructor, so only changes raised after
            // construction and before Dispose are collected.
            _objectToMonitor.PropertyChanged += OnPropertyChanged;
            _propertiesUpdated = new Dictionary<string, (object oldValueHeld, object newValueHeld)>();
            _actionToPerform = actionToPerform;
        }

        private void OnPropertyChanged(object sender, PropertyChangedEventArgs args)
        {
            // A null name (all properties changed) is recorded under the empty name.
            var propertyName = args.PropertyName ?? string.Empty;
            object oldValue = null;
            object newValue = null;

            // Plain PropertyChangedEventArgs carry no values, so both values stay null and only
            // the property name is recorded.
            if (args is IPropertyChangedEventArgsExtended eArgsWithValues)
            {
                oldValue = eArgsWithValues.OldValue;
                newValue = eArgsWithValues.NewValue;
            }

            //When not in the dictionary, add it immediately
            if (!_propertiesUpdated.ContainsKey(propertyName))
            {
                _propertiesUpdated.Add(propertyName, (oldValue, newValue));
            }

            //This logic is ensuring that the property has moved from A -> B, not A -> B, B -> C
            else
            {
                // Successive changes are expected to chain, so the previous new value should equal
                // this old value, for example A to B followed by B to C.
                DebugTools.DevAssert(_propertiesUpdated[propertyName].newValueHeld == null ||
                                     _propertiesUpdated[propertyName].newValueHeld.Equals(oldValue));

                //Keep the first old value, even a null one, and update with the new value only
                _propertiesUpdated[propertyName] = (_propertiesUpdated[propertyName].oldValueHeld, newValue);
            }
        }

        /// <summary>
        /// Cleans up monitoring of objects and performs action provided in constructor
        /// </summary>
        public void Dispose()
        {
            // The handler is unhooked before the action runs, so changes the action itself raises
            // are not recorded.
            _objectToMonitor.PropertyChanged -= OnPropertyChanged;

            //Perform the action
            if (_propertiesUpdated != null)
                _actionToPerform(_propertiesUpdated);

            // Clearing the map makes a second Dispose skip the action; the unsubscribe is simply
            // repeated with no effect.
            _propertiesUpdated = null;
        }
    }
}
