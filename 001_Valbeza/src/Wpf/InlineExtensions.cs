using System.Windows;
using System.Windows.Documents;

namespace Valbeza.Wpf
{
    public static class InlineExtensions
    {
        /// <summary>
        /// The key is internal, so only this assembly can set or override the value, as Subscript
        /// does. Other code can only read it.
        /// </summary>
        internal static readonly DependencyPropertyKey IsSearchScopePropertyKey = DependencyProperty.RegisterAttachedReadOnly("IsSearchScope", typeof(bool), typeof(Inline), new PropertyMetadata(false));
        
        /// <summary>
        /// Specifies if the Inline is part of a search scope. Some Inlines never will need this attached
        /// property (like Hyperlink or Subscript), because they should always be a bypassed scope context.
        /// It is set for the base class Span by default.
        /// </summary>
        public static readonly DependencyProperty IsSearchScopeProperty = IsSearchScopePropertyKey.DependencyProperty;

        public static bool GetIsSearchScope(DependencyObject obj)
        {
            // Any element whose type has no metadata override reads the default, false.
            return (bool)obj.GetValue(IsSearchScopeProperty);
        }

        /// <summary>
        /// Gets the inline at the given index of inline-span container.
        /// </summary>
        /// <param name="inline"> The inline (span) container. </param>
        /// <param name="index"> Index of the child inline to extract. </param>
        /// <returns>The child "<paramref name="index"/>" inline of the given container, or null if <paramref name="inline"/>
        /// is not a container (span or span derived) or the "<paramref name="index"/>" is invalid inside the range.</returns>
        public static Inline? InlineAt(this Inline inline, int index)
        {
            // Non-Span inlines, such as Run, have no children and give null.
            if (!(inline is Span span)) return null;
            // ElementAtOrDefault gives null for a negative or out-of-range index instead of
            // throwing.
            return span.Inlines.ElementAtOrDefault(index);
        }

        public static InlineCollection? Inlines(this Inline inline)
        {
            return (inline as Span)?.Inlines;
        }

        /// <summary>
        /// Removes the empty runs and spans inside the inline, then the inline itself when nothing
        /// is left in it and it stands in a span or paragraph. Returns the inline, or null when it
        /// was removed.
        /// </summary>
        public static Inline? RecursiveRemoveEmptyInlinesIncludingSelf(this Inline inline)
        {
            if (inline is Span span)
            {
                foreach (var child in span.Inlines.ToList())
                {
                    child.RecursiveRemoveEmptyInlinesIncludingSelf();
                }
            }

            var isEmpty = inline is Run run ? string.IsNullOrEmpty(run.Text) : inline is Span emptySpan && emptySpan.Inlines.Count == 0;
            if (!isEmpty)
            {
                return inline;
            }

            var siblings = (inline.Parent as Span)?.Inlines ?? (inline.Parent as Paragraph)?.Inlines;
            if (siblings == null)
            {
                return inline;
            }
            siblings.Remove(inline);
            return null;
        }

        /// <summary>
        /// Clears the colour and decorations set locally on the link and its inlines, so that the
        /// hyperlink style shows again.
        /// </summary>
        public static void ResetLinkStyleProps(this Hyperlink link)
        {
            foreach (var element in link.Inlines.ToList().Prepend(link))
            {
                element.ClearValue(TextElement.ForegroundProperty);
                element.ClearValue(Inline.TextDecorationsProperty);
            }
        }
    }
}
