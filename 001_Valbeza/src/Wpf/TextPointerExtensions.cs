using System.Windows;
using System.Windows.Documents;

namespace Valbeza.Wpf
{
    public static class TextPointerExtensions
    {
        /// <summary>
        /// Searches for an adjacent <see cref="Hyperlink"/> to the given pointer and contained text between it and the other edge of the search.
        /// </summary>
        /// <param name="startPointer">Start pointer of the search.</param>
        /// <param name="searchDirection">In which direction the search will span (forward/backward)</param>
        /// <returns>
        /// First (closest) hyperlink found.
        /// </returns>
        public static Hyperlink? GetAdjacentHyperlink(this TextPointer? startPointer, LogicalDirection searchDirection)
        {
            if (startPointer == null)
            {
                return null;
            }
            Hyperlink? hyperlink = null;
            // The loop stops at the first Hyperlink adjacent in the search direction, at the
            // document edge, or once any text lies between the start and the current position. The
            // adjacency check runs before each step, so the element next to the start pointer
            // itself is checked first.
            for (TextPointer? endPointer = startPointer;
                    endPointer != null && hyperlink == null && new TextRange(startPointer, endPointer).Text.IsNullOrEmpty();
                    hyperlink = endPointer.GetAdjacentElement(searchDirection) as Hyperlink, endPointer = endPointer.GetNextContextPosition(searchDirection)) { }
            return hyperlink;
        }

        /// <summary>
        /// Gets a new <see cref="TextPointer"/> at the same position of the given one but with his <see cref="TextPointer.LogicalDirection"/> reversed.
        /// </summary>
        public static TextPointer GetReversedTextPointer(this TextPointer textPtr)
        {
            // An offset of 0 gives a new pointer at the same position with the requested
            // direction, and the input pointer is left unchanged.
            return textPtr.LogicalDirection != LogicalDirection.Forward ?
                textPtr.GetPositionAtOffset(0, LogicalDirection.Forward) :
                textPtr.GetPositionAtOffset(0, LogicalDirection.Backward);
        }

        /// <summary>
        /// For a text pointer, this method returns the element object that should be parent of the text inside it.
        /// This method behaves differently than the methods for returning framework elements depending on the pointer format used.
        /// This method <b>WILL ONLY RETURN A <see cref="TextElement"/></b>, <see cref="FrameworkElement"/> <b>IS NOT SUPPORTED</b>.
        /// </summary>
        /// <param name="textPtr"> the source text pointer </param>
        /// <returns> The <see cref="TextElement"/> that is parent of this text or <b>null</b> if not applicable.</returns>
        public static T? GetTextElementFromTextPointer<T>(this TextPointer textPtr) where T : TextElement
        {
            // A null pointer, or a parent that is not a TextElement such as the FlowDocument or an
            // embedded UI element, gives null. The assertion flags any parent other than
            // FlowDocument.
            if (textPtr?.Parent is TextElement)
            {
                return ((TextElement)textPtr.Parent).GetTextElementParentOrSelf<T>();
            }
            DebugTools.DevAssert(
                textPtr?.Parent is FlowDocument,
                textPtr?.Parent?.GetType().Name
            );
            return null;
        }

        /// <summary>
        /// Finds the closest hyperlink next to text pointer position by following <see cref="TextPointer.LogicalDirection"/>,
        /// then if not found, go to the reversed way.
        /// </summary>
        /// <param name="textPtr"> The text pointer </param>
        /// <param name="direction"> Result <see cref="LogicalDirection"/> which found an <see cref="Hyperlink"/> </param>
        public static Hyperlink? GetHyperlinkAdjacentToTextPointer(this TextPointer textPtr, out LogicalDirection direction)
        {
            // The pointer's own direction is tried first. When neither side has a Hyperlink,
            // direction is left as the opposite side.
            direction = textPtr.LogicalDirection;

            if (textPtr.GetAdjacentElement(direction) is Hyperlink hyperlink)
            {
                return hyperlink;
            }

            direction = direction == LogicalDirection.Forward ?
                LogicalDirection.Backward:
                LogicalDirection.Forward;

            return textPtr.GetAdjacentElement(direction) as Hyperlink;
        }

        /// <summary>
        /// Gets the <see cref="TextPointer"/> which is at "<paramref name="skipNChars"/>" offset from the given text pointer.
        /// Different from <see cref="TextPointer.GetPositionAtOffset(int, LogicalDirection)"/> by the fact that this one counts
        /// text characters instead of symbols.
        /// </summary>
        /// <param name="skipNChars">Number of characters to skip; negative values go backward.</param>
        /// <returns>The position of text pointer <paramref name="skipNChars"/> after (or before) the input position.</returns>
        public static TextPointer? GetPositionAtCharsOffset(this TextPointer? startPointer, int skipNChars)
        {
            // An offset of 0 gives a new pointer, so moving it never moves the caller's pointer.
            TextPointer? pointer = startPointer?.GetPositionAtOffset(0);

            if (skipNChars == 0) return pointer;

            int skipNCharsAbs = skipNChars > 0 ? skipNChars : -skipNChars;
            LogicalDirection direction = skipNChars > 0 ? LogicalDirection.Forward : LogicalDirection.Backward;

            TextPointer? nextPointer = null;
            for (int charsOffset = 0, oldCharCountAtParagraph;
                charsOffset < skipNCharsAbs && pointer != null;
                pointer = nextPointer, charsOffset = oldCharCountAtParagraph)
            {
                // Insertion positions step over element tags, so characters are counted from the
                // text between two successive positions, not from symbols.
                nextPointer = pointer.GetNextInsertionPosition(direction);

                // Forward tracking may stop before the document end, workaround:
                if (nextPointer == null && charsOffset < skipNCharsAbs && direction == LogicalDirection.Forward)
                {
                    nextPointer = pointer.DocumentEnd;
                }

                // One step can span more than one character. For example, a paragraph break
                // measured by TextRange counts as "\r\n", length 2, so the offset can pass the
                // requested count.
                oldCharCountAtParagraph = nextPointer == null ? charsOffset : charsOffset + new TextRange(pointer, nextPointer).Text.Length;
            }

            // A null start, or a move past the document's start, leaves no position.
            if (pointer == null || !(DebugTools.DevAssert(new TextRange(startPointer, pointer).Text.Length == skipNCharsAbs).Passed)) // [DEV] Double check position.
            {
                return null;
            }
            return pointer;
        }
    }
}
