/*
 * Raises a plain .NET event whenever a dependency property on another object changes. It does this
 * by binding that property one way into a private Value property of its own and reacting to
 * Value's change callback. Handlers receive the watched object as sender, not the notifier. An
 * attached dictionary property lets callers keep notifiers on a DependencyObject keyed by string,
 * created only when asked for. Dispose drops all handlers and removes the binding, after which
 * PropertySource yields null.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Data;

namespace Valbeza.Wpf
{
    public class PropertyChangeNotifier : DependencyObject, IDisposable
    {
        private static readonly Type _typeOfThis = typeof(PropertyChangeNotifier);

        public static readonly DependencyProperty PropertyChangeNotifiers =
            DependencyProperty.RegisterAttached(
                "PropertyChangeNotifiers",
                typeof(IDictionary<string, PropertyChangeNotifier>),
                _typeOfThis);

        /// <summary>
        /// Returns null for a null object, and also when no dictionary is stored and create is
        /// false. With create true, a new empty dictionary is stored and returned, so later calls
        /// get that same instance.
        /// </summary>
        public static IDictionary<string, PropertyChangeNotifier> GetPropertyChangeNotifiers(
            DependencyObject dObj,
            bool create)
        {
            if (dObj == null)
            {
                return null;
            }

            IDictionary<string, PropertyChangeNotifier> notifiers =
                dObj.GetValue(PropertyChangeNotifiers)
                as IDictionary<string, PropertyChangeNotifier>;

            if (notifiers == null)
            {
                if (create == true)
                {
                    notifiers = new Dictionary<string, PropertyChangeNotifier>();
                    dObj.SetValue(PropertyChangeNotifiers, notifiers);
                }
            }

            return notifiers;
        }

        /// <summary>
        /// Only the attached dictionary is removed; the notifiers it held are not disposed here.
        /// </summary>
        public static void ClearPropertyChangeNotifiers(DependencyObject dObj)
        {
            if (DebugTools.AssertNotNull(dObj).Passed)
            {
                dObj.ClearValue(PropertyChangeNotifiers);
            }
        }

        public PropertyChangeNotifier(
            DependencyObject propertySource,
            DependencyProperty property)
        {
            if (property == null || propertySource == null)
            {
                // Names whichever argument is null, and reports property when both are null.
                throw new ArgumentNullException(property == null ? "property" : "propertySource");
            }

            BindingOperations.SetBinding(
                this,
                _valueProperty,
                new Binding()
                {
                    Path = new PropertyPath(property),
                    Mode = BindingMode.OneWay,
                    Source = propertySource,
                });
        }

        public DependencyObject PropertySource
        {
            get
            {
                // The source is read back from the binding rather than kept in a field, so it is
                // lost once the binding is cleared.
                Binding binding = BindingOperations.GetBinding(this, _valueProperty);
                DependencyObject source = binding?.Source as DependencyObject;
                DebugTools.DevAssert(source != null);
                return source;
            }
        }

        public event EventHandler ValueChanged;

        private static readonly DependencyProperty _valueProperty =
            DependencyProperty.Register(
                "Value",
                typeof(object),
                _typeOfThis,
                new PropertyMetadata(new PropertyChangedCallback(OnPropertyChanged)));

        /// <summary>
        /// Runs on every change of the bound Value; the old and new values are not passed on to
        /// handlers.
        /// </summary>
        private static void OnPropertyChanged(
            DependencyObject dObj,
            DependencyPropertyChangedEventArgs eArgs)
        {
            PropertyChangeNotifier pcn = dObj as PropertyChangeNotifier;
            if (pcn != null)
            {
                pcn.InvokeValueChanged();
            }
            else
            {
                DebugTools.DevAssert(false);
            }
        }

        private void InvokeValueChanged()
        {
            // Copying the delegate first means the null check and the call use the same handler
            // list even if handlers are removed in between.
            EventHandler valueChanged = ValueChanged;
            if (valueChanged != null)
            {
                valueChanged.Invoke(this.PropertySource, EventArgs.Empty);
            }
        }

        public bool HasValueChangedHandlers()
        {
            return (ValueChanged != null);
        }

        public void Dispose()
        {
            // Handlers are dropped before the binding is cleared, so any Value change caused by
            // clearing reaches no handler.
            ValueChanged = null;
            BindingOperations.ClearBinding(this, _valueProperty);
        }
    }
}
