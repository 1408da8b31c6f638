/*
 * Pairs a dependency property with a Binding so the binding can be attached to, or removed from,
 * any target object. Both fields must be set before Set or Clear is called.
 */
using System.Windows;
using System.Windows.Data;

namespace Valbeza.Wpf
{
    public class PropertyBinding
    {
        public DependencyProperty TargetProperty;

        public Binding Binding;

        public BindingExpressionBase Set(DependencyObject targetObject)
        {
            return BindingOperations.SetBinding(targetObject, TargetProperty, Binding);
        }

        public void Clear(DependencyObject targetObject)
        {
            BindingOperations.ClearBinding(targetObject, TargetProperty);
        }
    }
}
