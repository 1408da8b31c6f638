using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;

namespace Valbeza;

public static class StringExtension
{
    public enum QuotesType
    {
        BothStraight,
        BothNonStraight,
        Any
    }

    /// <summary>
    /// Matches control characters other than tab, line feed and carriage return, lone surrogate
    /// code units and the two noncharacters, none of which XML allows. A surrogate pair is kept.
    /// </summary>
    private static Regex _invalidXmlChars =
        new Regex(@"[\u0000-\u0008\u000B\u000C\u000E-\u001F\uFFFE\uFFFF]+|[\uD800-\uDBFF](?![\uDC00-\uDFFF])|(?<![\uD800-\uDBFF])[\uDC00-\uDFFF]");

    /// <summary>
    /// A surrogate code unit passes this check only as part of a pair, so characters outside the
    /// Basic Multilingual Plane are valid and lone surrogates are not.
    /// </summary>
    private static Regex _validXmlString =
        new Regex(@"^(?:[\u0009\u000A\u000D\u0020-\uD7FF\uE000-\uFFFD]|[\uD800-\uDBFF][\uDC00-\uDFFF])*$");

    /// <summary>
    /// Highest 7-bit code; anything above counts as non-ASCII.
    /// </summary>
    private static int AsciiEndCode = 127;

    public static string StripInvalidXmlChars(this string str)
    {
        return _invalidXmlChars.Replace(str, "");
    }

    public static bool IsValidXmlString(this string str)
    {
        return _validXmlString.IsMatch(str);
    }

    /// <summary>
    /// Backslash is checked alongside non-ASCII characters, so a plain ASCII path with a backslash
    /// also returns true.
    /// </summary>
    public static bool ContainsUnicodeCharOrSlash(this string str)
    {
        return str.Any(ch => !IsAscii(ch) || ch == '\\');
    }

    public static bool IsAscii(char c)
    {
        return c <= AsciiEndCode;
    }

    /// <summary>
    /// Strings shorter than two characters cannot have separate opening and closing quotes, so they
    /// return false.
    /// </summary>
    public static bool IsWrappedWithQuotes(this string stringToCheck, QuotesType quotesType)
    {
        if (stringToCheck.Length < 2)
            return false;

        switch (quotesType)
        {
            case QuotesType.Any:
                // The two ends are checked independently, so an opening curly quote may pair with
                // a straight one.
                return stringToCheck.First().IsAnyQuoteChar() && stringToCheck.Last().IsAnyQuoteChar();
            case QuotesType.BothStraight:
                return stringToCheck.First().IsStraightQuoteChar() && stringToCheck.Last().IsStraightQuoteChar();
            case QuotesType.BothNonStraight:
                // Both ends are quotes but not both straight, so one straight end with one curly
                // end still counts.
                return stringToCheck.IsWrappedWithQuotes(QuotesType.Any) &&
                       !stringToCheck.IsWrappedWithQuotes(QuotesType.BothStraight);
            default:
                return false;
        }
    }

    public static bool IsStraightQuoteChar(this char toCheck)
    {
        return toCheck == '"';
    }

    public static bool IsAnyQuoteChar(this char toCheck)
    {
        return toCheck.IsStraightQuoteChar() || toCheck.IsOpenCloseUnicodeQuoteChar();
    }

    /// <summary>
    /// Counts typographic opening and closing quotes by Unicode category; the straight double quote
    /// is not in either category.
    /// </summary>
    public static bool IsOpenCloseUnicodeQuoteChar(this char toCheck)
    {
        var category = char.GetUnicodeCategory(toCheck);
        return category == UnicodeCategory.InitialQuotePunctuation ||
               category == UnicodeCategory.FinalQuotePunctuation;
    }
}
