/*
 * Collects, once per class load, the dependency properties of TextElement, Typography and their
 * subclasses in the same assemblies whose default FrameworkPropertyMetadata affects measure.
 * FixatePropertiesValues then writes each property's current effective value back onto the given
 * object as a local value, so later changes to inherited values no longer reach it.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Documents;

namespace Valbeza
{
    public static class TextElementPropertiesBlocker
    {
        private static IList<DependencyProperty> _dependencyPropertiesToFixate;

        public static void FixatePropertiesValues(DependencyObject objToFixate)
        {
            if (DebugTools.DevAssert(objToFixate != null).Failed) { return; }

            // A failing SetValue is reported through DebugTools and the loop moves on to the next
            // property.
            foreach (var property in _dependencyPropertiesToFixate)
            {
                try
                {
                    objToFixate.SetValue(property, objToFixate.GetValue(property));
                }
                catch (Exception ex)
                {
                    DebugTools.FailAssertion(ex.Message);
                }
            }
        }

        static TextElementPropertiesBlocker()
        {
            // The static constructor runs before the first call, so the list is filled before
            // FixatePropertiesValues reads it.
            _dependencyPropertiesToFixate = ReadInheritedDependencyProperties(new[] { typeof(TextElement), typeof(Typography) });
        }

        private static DependencyProperty[] ReadInheritedDependencyProperties(IEnumerable<Type> typesListToScan)
        {
            var res = new List<DependencyProperty>();

            var extendedTypesList = new List<Type>(typesListToScan);

            try
            {
                typesListToScan.Each(typeToScan =>
                {
                    // Adds every type in the scanned type's assembly that derives from it.
                    extendedTypesList.AddRange(System.Reflection.Assembly.GetAssembly(typeToScan).GetTypes().Where(type => type != typeToScan && (type.IsSubclassOf(typeToScan))).ToList());
                });
                extendedTypesList.Each(typeToScan =>
                {
                    res.AddRange(ReadInheritedDependencyProperties(typeToScan));
                });
            }
            catch (Exception) { }
            // The same property can be found through several types, so duplicates are removed.
            return res.Distinct().ToArray();
        }

        private static List<DependencyProperty> ReadInheritedDependencyProperties(Type typeToScan)
        {
            var res = new List<DependencyProperty>();

            typeToScan.GetFields(System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Static)
                .Where(f => f.FieldType == typeof(DependencyProperty))
                .Select(dp => dp.Name.Substring(0, dp.Name.LastIndexOf("Property")))
                .Each(propertyName =>
            {
                var depPropertyDescriptor = DependencyPropertyDescriptor.FromName(propertyName, typeToScan, typeof(DependencyObject));
                if (depPropertyDescriptor != null)
                {
                    var dp = depPropertyDescriptor.DependencyProperty;
                    var dpMetadata = dp.DefaultMetadata as FrameworkPropertyMetadata;
                    // A property that affects measure but is not inherited, attached and writable
                    // fails the DevAssert and is left out.
                    if (dpMetadata != null && dpMetadata.AffectsMeasure &&
                        (DebugTools.DevAssert(dpMetadata.Inherits && depPropertyDescriptor.IsAttached && !depPropertyDescriptor.IsReadOnly).Passed))
                        res.Add(dp);
                }
            });

            return res;
        }
    }
}
