/*
 * Compares sizes within a tolerance and rounds their dimensions.
 */
using System;
using System.Windows;

namespace Valbeza;

public static class SizeExtension
{
    public static bool IsEqualTo(this Size size1, Size size2, double eps = double.NaN)
    {
        // An empty Size has infinite negative dimensions, so empties are handled first and equal
        // only to each other.
        if (size1.IsEmpty || size2.IsEmpty)
            return size1.IsEmpty == size2.IsEmpty;

        return size1.Width.IsEqualTo(size2.Width, eps) && size1.Height.IsEqualTo(size2.Height, eps);
    }

    public static Size Round(this Size size)
    {
        return new Size(Math.Round(size.Width), Math.Round(size.Height));
    }

    /// <summary>
    /// For example, a width of 12.3456 rounds to 12.35 with the default two decimals.
    /// </summary>
    public static Size RoundWithDecimal(this Size size, int decimals = 2)
    {
        return new Size(Math.Round(size.Width, decimals), Math.Round(size.Height, decimals));
    }
}
