/*
 * Formats arrays, including nested ones, as bracketed comma lists, and fills a range of a typed
 * array with one value.
 */
using System;
using System.Text;

namespace Valbeza;

public static class ArrayExtension
{
    public static string ToStringFormatted(this Array array)
    {
        var stb = new StringBuilder();
        foreach (var arrval in array)
        {
            var subArr = arrval as Array;
            // Nested arrays recurse, so {1, {2, 3}} formats as "[1,[2,3]]".
            var valStr = subArr != null ? subArr.ToStringFormatted() : arrval.ToString();
            stb.AppendFormat("{0},", valStr);
        }

        // remove the last ','
        if (stb.Length > 0)
            stb.Remove(stb.Length - 1, 1);
        return string.Format("[{0}]", stb);
    }

    public static void Fill<T>(this T[] array, T value, int startIndex = 0, int endIndex = -1)
    {
        // Out-of-range bounds are clamped rather than thrown on: Fill(v, 2, 99) on a length-5
        // array sets indexes 2 to 4, and a bad start becomes 0.
        endIndex = endIndex < 0 || endIndex > array.Length ? array.Length : endIndex;
        startIndex = startIndex < 0 || startIndex > array.Length ? 0 : startIndex;
        for (var i = startIndex; i < endIndex; i++)
            array[i] = value;
    }
}
