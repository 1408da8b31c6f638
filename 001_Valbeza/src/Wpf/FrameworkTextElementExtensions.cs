using System.Windows;
using System.Windows.Documents;

namespace Valbeza.Wpf
{
    public static class FrameworkTextElementExtensions
    {
        /// <summary>
        /// Used to adapt old codes to the <see cref="FlowDocument"/> based text model.
        /// Obtains the most specific text element from a search of <paramref name="element"/> and its ancestors.
        /// The desired text element can be obtained by specifing its type as the generic argument.
        /// The search stops at the containing <see cref="FlowDocument"/>.
        /// <br/><br/>
        /// Common types include: <br/>
        /// - <see cref="FlowDocument"/> <br/>
        /// - <see cref="Section"/> <br/>
        /// - <see cref="Block"/> (for paragraph-like text elements) <br/>
        /// - <see cref="Inline"/> (for inline text elements).
        /// </summary>
        public static T GetTextElementParentOrSelf<T>(this TextElement element) where T : TextElement
        {
            // The element itself is returned when it is already a T. Otherwise the nearest T
            // ancestor is returned, and the search does not go beyond the containing FlowDocument.
            return WpfUtils.TryFindAncestorIncludingSelfLimited<T, FlowDocument>(element, false);
        }
    }
}
