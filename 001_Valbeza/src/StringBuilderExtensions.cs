/*
 * Appends reversed text to a StringBuilder and reads a builder's contents back in reverse.
 */
using System;
using System.Text;
using Valbeza;

namespace Valbeza
{
    public static class StringBuilderExtensions
    {
        public static void AppendReverse(this StringBuilder stringBuilder, string text)
        {
            AppendReverse(stringBuilder, text, 0, text.Length);
        }

        public static void AppendReverse(this StringBuilder stringBuilder, string text, int startIndex, int count)
        {
            // Out-of-range arguments fail the assertion and append nothing, instead of throwing
            // from CopyTo.
            if (DebugTools.DevAssert(
                    startIndex >= 0 && count >= 0 && startIndex + count <= text.Length).Failed)
                return;

            var chars = new char[count];
            text.CopyTo(startIndex, chars, 0, count);
            // Reverses UTF-16 code units, so a surrogate pair comes out with its halves swapped.
            Array.Reverse(chars);
            stringBuilder.Append(chars);
        }

        /// <summary>
        /// For example, a builder holding "abc" returns "cba" and is left unchanged.
        /// </summary>
        public static string ToStringReverse(this StringBuilder stringBuilder)
        {
            var chars = new char[stringBuilder.Length];
            stringBuilder.CopyTo(0, chars, 0, chars.Length);
            Array.Reverse(chars);
            return new string(chars);
        }
    }
}
