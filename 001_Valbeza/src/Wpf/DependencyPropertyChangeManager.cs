using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows;
using System.Windows.Data;

namespace Valbeza.Wpf
{
    /// <summary>
    /// Manager for handling explicit DependencyPropertyChanged notifications.
    /// Creates an PropertyChangeNotifier as a proxy to receive the notifications
    /// Has explicit Method to attach and detach.
    /// - LIMITATION: Multiple handlers are added to the PropertyChangeNotifier, removing subscriptions will create issues.
    /// </summary>
    public static class DependencyPropertyChangeManager
    {
        /// <summary>
        /// Defines the Property key for the property holding all the PropertyChangeNotifiers.
        /// Use a readonlyKey and cache it statically.
        /// </summary>
        private static readonly Type _typeOfPropertyChangeManager = typeof(DependencyPropertyChangeManager);
        /// <summary>
        /// Attached read-only property holding one notifier per watched property, so the map
        /// travels with the element itself rather than with a static table; only this class holds
        /// the key and can set it.
        /// </summary>
        private static readonly DependencyPropertyKey _propertyChangeNotifiersKey =
            DependencyProperty.RegisterAttachedReadOnly(
                "PropertyChangeNotifiers",
                typeof(IDictionary<DependencyProperty, DependencyPropertyChangeNotifier>),
                _typeOfPropertyChangeManager,
                new PropertyMetadata(null));

        [System.ComponentModel.DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        private static IDictionary<DependencyProperty, DependencyPropertyChangeNotifier> GetPropertyChangeNotifiers(DependencyObject dObj, bool create)
        {
            // A null element returns null even when create is true, so callers must have checked
            // the element first.
            if (DebugTools.AssertNotNull(dObj).Failed) return null;

            var notifiers = dObj.GetValue(_propertyChangeNotifiersKey.DependencyProperty) as IDictionary<DependencyProperty, DependencyPropertyChangeNotifier>;

            // Failed to retrieve, create it if required
            if (notifiers == null & create)
            {
                notifiers = new Dictionary<DependencyProperty, DependencyPropertyChangeNotifier>();
                // The map is stored only when it is created; later additions change this same
                // dictionary instance in place without another SetValue.
                dObj.SetValue(_propertyChangeNotifiersKey, notifiers);
            }

            return notifiers;
        }

        private static void ClearPropertyChangeNotifiers(DependencyObject dObj)
        {
            if (DebugTools.AssertNotNull(dObj).Passed)
                dObj.ClearValue(_propertyChangeNotifiersKey);
        }

        /// <summary>
        /// A notifier between the source object and the target.
        /// Register for DP changes using a proxy notifier (for the source).
        /// There is an issue when trying to load the template and it's designer.
        /// https://connect.microsoft.com/VisualStudio/feedback/details/544801/color-picker-template-open-in-blend-error
        /// </summary>
        private class DependencyPropertyChangeNotifier : DependencyObject, IDisposable
        {
            #region Member definitions
            /// <summary>
            /// The proxy DP to monitor the value of a property on a remote-object.
            /// Using a notifier as the source does not force unbinding.
            /// Useful when trying to match a validation template. We don't want to collide when the properties are bound on the control.
            /// We want to listen to changes caused by editing the same property on the external template.
            /// </summary>
            private static readonly Type _typeOfPropertyChangeNotifier = typeof(DependencyPropertyChangeNotifier);
            /// <summary>
            /// The one-way binding to the source property pushes each change into this local
            /// property, so its change callback fires without touching the source's own bindings.
            /// </summary>
            public static readonly DependencyProperty ValueProperty =
                DependencyProperty.Register("Value", typeof(object), _typeOfPropertyChangeNotifier, new PropertyMetadata(HandleValueChanged));

            public event DependencyPropertyChangedEventHandler SourcePropertyChanged;

            private readonly DependencyObject _sourceObject;
            private readonly DependencyProperty _sourceProperty;
            #endregion
            #region Construction
            /// <summary>
            /// Creates a notifier for this object.
            /// </summary>
            public DependencyPropertyChangeNotifier(DependencyProperty property, DependencyObject sourceObject)
            {
                if (property == null || sourceObject == null)
                    throw new ArgumentNullException(property == null ? nameof(property) : nameof(sourceObject));

                _sourceProperty = property;
                _sourceObject = sourceObject;

                // The binding reads the source's current value right away, which sets Value once
                // but does not raise the event because no handler is attached yet.
                BindingOperations.SetBinding(this, ValueProperty, new Binding
                                                                  {
                                                                      Path = new PropertyPath(property),
                                                                      Mode = BindingMode.OneWay,
                                                                      Source = sourceObject
                                                                  });
            }

            /// <summary>
            /// Static callback shared by every notifier; the instance is recovered from the object
            /// the change happened on.
            /// </summary>
            private static void HandleValueChanged(DependencyObject dObj, DependencyPropertyChangedEventArgs eArgs)
            {
                var notifier = dObj as DependencyPropertyChangeNotifier;
                if (DebugTools.AssertNotNull(notifier).Passed)
                    notifier.FireSourcePropertyChanged(eArgs.OldValue, eArgs.NewValue);
            }

            public bool HasSourcePropertyChangedHandlers()
            {
                return SourcePropertyChanged != null;
            }

            private void FireSourcePropertyChanged(object oldValue, object newValue)
            {
                // The sender is the watched element rather than this notifier, and the event args
                // carry the source property, so handlers see the change as if it came from the
                // element itself.
                SourcePropertyChanged?.Invoke(_sourceObject, new DependencyPropertyChangedEventArgs(_sourceProperty, oldValue, newValue));
            }
            #endregion
            #region IDisposable Implementation
            /// <summary>
            /// Drops every handler and breaks the binding so the notifier stops tracking the
            /// source; it is then removed from the map by the caller.
            /// </summary>
            public void Dispose()
            {
                SourcePropertyChanged = null;

                BindingOperations.ClearBinding(this, ValueProperty);
            }
            #endregion
        }

        /// <summary>
        /// A second call with the same handler subscribes it twice, and it will then be invoked
        /// twice per change.
        /// </summary>
        public static void AddPropertyChangedHandler(DependencyProperty property, DependencyObject obj, DependencyPropertyChangedEventHandler handler)
        {
            if (DebugTools.AssertNotNull(obj).Failed || DebugTools.AssertNotNull(property).Failed)
                return;

            var notifiers = GetPropertyChangeNotifiers(obj, true);

            // Create the notifier if it does not exist yet
            if (!notifiers.TryGetValue(property, out var notifier))
            {
                // One notifier per property on each element; all handlers for that property share
                // it.
                notifier = new DependencyPropertyChangeNotifier(property, obj);
                notifiers[property] = notifier;
            }

            notifier.SourcePropertyChanged += handler;
        }

        public static void RemovePropertyChangedHandler(DependencyProperty property, DependencyObject obj, DependencyPropertyChangedEventHandler handler)
        {
            if (DebugTools.AssertNotNull(obj).Failed || DebugTools.AssertNotNull(property).Failed) return;

            var notifiers = GetPropertyChangeNotifiers(obj, false);
            if (notifiers == null) return;

            if (!notifiers.TryGetValue(property, out var notifier)) return;

            // Unregister the Handler and do maintenance on the notifier
            notifier.SourcePropertyChanged -= handler;
            // When the last handler goes, the notifier is disposed and removed, and once the map
            // is empty the attached property is cleared, so nothing is left on the element.
            if (!notifier.HasSourcePropertyChangedHandlers())
            {
                notifier.Dispose();
                notifiers.Remove(property);
                // IsNullOrEmpty is an extension method, so calling it on the dictionary here is
                // valid.
                if (notifiers.IsNullOrEmpty())
                    ClearPropertyChangeNotifiers(obj);
            }
        }
    }
}
