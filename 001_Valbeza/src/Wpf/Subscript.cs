/*
 * A Span whose static constructor makes IsSearchScope default to true for every Subscript, where
 * Inline's registered default is false.
 */
using System.Windows;
using System.Windows.Documents;

namespace Valbeza.Wpf
{
    public class Subscript : Span
    {
        static Subscript()
        {
            InlineExtensions.IsSearchScopePropertyKey.OverrideMetadata(typeof(Subscript), new PropertyMetadata(true));
        }

        public Subscript() {}

        public Subscript(Inline inline)
        {
            Inlines.Add(inline);
        }
    }
}
