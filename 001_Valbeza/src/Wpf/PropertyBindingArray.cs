/*
 * Attaches or removes a fixed group of PropertyBinding entries on one dependency object, in the
 * order they were given to the constructor.
 */
using System.Windows;

namespace Valbeza.Wpf
{
    public class PropertyBindingArray
    {
        private PropertyBinding[] _propertyBindings;

        public PropertyBindingArray(params PropertyBinding[] propertyBindings)
        {
            // The params array is kept as passed. With no arguments it is empty, and both methods
            // do nothing.
            _propertyBindings = propertyBindings;
        }

        public void Set(DependencyObject dependencyObject)
        {
            foreach (var propertyBinding in _propertyBindings)
            {
                propertyBinding.Set(dependencyObject);
            }
        }

        public void Clear(DependencyObject dependencyObject)
        {
            foreach (var propertyBinding in _propertyBindings)
            {
                propertyBinding.Clear(dependencyObject);
            }
        }
    }
}
