/*
 * Reads a style's own Setter entries, skipping other setter kinds, to get a set value or to find
 * which dependency properties and owner types it sets.
 */
using System.Windows;
using System.Windows.Documents;

namespace Valbeza.Wpf
{
    public static class StylesExtensions
    {
        public static object GetSetterValue(this Style style, DependencyProperty property)
        {
            // When a property is set more than once, the last setter wins; with no setter the
            // result is null.
            return style.Setters.OfType<Setter>().LastOrDefault(setter => setter.Property == property)?.Value;
        }

        public static bool HasParagraphProps(this Style style)
        {
            // A property counts when it is registered on Paragraph or on its base Block.
            return style.Setters.OfType<Setter>().Any(setter => setter.Property.OwnerType == typeof(Paragraph) || setter.Property.OwnerType == typeof(Block));
        }

        public static bool HasListProps(this Style style)
        {
            return style.Setters.OfType<Setter>().Any(setter => setter.Property.OwnerType == typeof(List));
        }

        public static IEnumerable<DependencyProperty> GetPropertiesForAnyType(this Style style)
        {
            return style.Setters.OfType<Setter>().Select(setter => setter.Property).Distinct();
        }

        public static IEnumerable<DependencyProperty> GetPropertiesForType<OwnerT>(this Style style)
        {
            return style.GetPropertiesForAnyType().Where(prop => prop.OwnerType == typeof(OwnerT)).Distinct();
        }
    }
}
