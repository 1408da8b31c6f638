using System;
using System.Windows;
using System.Windows.Documents;
using Shared.Core.Interfaces;
using Shared.Core.Serialization;
using Shared.Core;

namespace Valbeza
{    
    [Serializable]
    public struct TextRange 
    {
        public readonly int CaretPosition;
        public readonly int SelectionStart;
        public readonly int SelectionEnd;

        public TextRange(int caretPosition)
            : this(caretPosition, caretPosition)
        { }

        /// <summary>
        /// The caret is always placed at endPosition, while the selection bounds are stored in
        /// ascending order.
        /// </summary>
        public TextRange(int startPosition, int endPosition)
        {
            if (startPosition < 0)
                throw new ArgumentOutOfRangeException("startPosition", startPosition, "Negative values are not ok.  We would use uints but nobody else is doing it, so why should we");

            if (endPosition < 0)
                throw new ArgumentOutOfRangeException("endPosition", endPosition, "Negative values are not ok.  We would use uints but nobody else is doing it, so why should we");

            CaretPosition = endPosition;

            // With reversed arguments, for example (7, 3), the caret is 3 and the selection is 3
            // to 7.
            if (startPosition < endPosition)
            {
                SelectionStart = startPosition;
                SelectionEnd = endPosition;
            }
            else
            {
                SelectionStart = endPosition;
                SelectionEnd = startPosition;
            }
        }

        /// <summary>
        /// A negative offset selects backwards, for example caret 5 and offset -2 give a selection
        /// of 3 to 5 with the caret at 5.
        /// </summary>
        public static TextRange CreateRange(int caretPosition, int offsetFromCaret)
        {
            return new TextRange(caretPosition + offsetFromCaret, caretPosition);
        }

        public bool HasSelection
        {
            get { return SelectionStart != SelectionEnd; }
        }

        public int SelectionLength
        {
            get { return SelectionEnd - SelectionStart; }
        }

        public override string ToString()
        {
            return string.Format("Caret Position: {0}; Selection: {1},{2}", CaretPosition, SelectionStart, SelectionEnd);
        }

        /// <summary>
        /// Two ranges with the same selection but the caret at opposite ends are not equivalent.
        /// </summary>
        public bool IsEquivalentTo(TextRange another)
        {
            return CaretPosition == another.CaretPosition
                && SelectionStart == another.SelectionStart
                && SelectionEnd == another.SelectionEnd;
        }
    }

    /// <summary>
    /// Pairs a style value with whether it came from inheritance rather than being set directly.
    /// </summary>
    public struct TextStylePropertyInfoExt
    {
        public object Value;
        public bool IsInherited;

        public TextStylePropertyInfoExt(bool isInherited, object value)
        {
            Value = value;
            IsInherited = isInherited;
        }
    }
}
