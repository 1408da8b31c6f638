/*
 * Tolerance-based comparisons and rounding for doubles. Passing NaN as eps selects the shared
 * 1e-10 default. The strict comparisons require a gap larger than eps, and the inclusive ones also
 * accept values equal within eps. Floor and Ceiling snap values lying within eps of an integer to
 * that integer.
 */
using System;

namespace Valbeza;

public static class DoubleExtension
{
    public static bool AreSame(this double value1, double value2)
    {
        // Unlike ==, two NaNs count as the same value here.
        if (double.IsNaN(value1) && double.IsNaN(value2))
        {
            return true;
        }

        return value1 == value2;
    }

    private static double Epsilon = 1e-10;
    
    /// <summary>
    /// An eps of 0 means exact ==, and any other eps is a strict bound on the difference. For
    /// example, 1.0 and 1.0 + 1e-11 are equal under the default.
    /// </summary>
    public static bool IsEqualTo(this double value1, double value2, double eps = double.NaN)
    {
        if (eps != 0)
        {
            return Math.Abs(value1 - value2) < (double.IsNaN(eps) ? Epsilon : eps);
        }

        return value1 == value2;
    }

    /// <summary>
    /// The gap must exceed eps, so values equal within eps are neither greater nor less than each
    /// other.
    /// </summary>
    public static bool IsGreaterThan(this double value1, double value2, double eps = double.NaN)
    {
        return value1 - value2 > (double.IsNaN(eps) ? Epsilon : eps);
    }

    public static bool IsLessThan(this double value1, double value2, double eps = double.NaN)
    {
        return value2 - value1 > (double.IsNaN(eps) ? Epsilon : eps);
    }

    public static bool IsLessThanOrEqual(this double value1, double value2, double eps = double.NaN)
    {
        return IsLessThan(value1, value2, eps) || IsEqualTo(value1, value2, eps);
    }

    public static bool IsGreaterThanOrEqual(this double value1, double value2, double eps = double.NaN)
    {
        return IsGreaterThan(value1, value2, eps) || IsEqualTo(value1, value2, eps);
    }

    public static bool IsBetween(this double num, double lowerBound, double upperBound, bool isInclusive = true,
        double eps = double.NaN)
    {
        return isInclusive
            ? num.IsGreaterThanOrEqual(lowerBound, eps) && num.IsLessThanOrEqual(upperBound, eps)
            : num.IsGreaterThan(lowerBound, eps) && num.IsLessThan(upperBound, eps);
    }

    public static bool IsValid(this double num)
    {
        return !double.IsNaN(num) && !double.IsInfinity(num);
    }

    /// <summary>
    /// Values within eps of an integer snap to it, so 2.99999999999 gives 3 rather than
    /// Math.Floor's 2. NaN and infinities pass through Math.Round unchanged.
    /// </summary>
    public static double Floor(this double num, double eps = double.NaN)
    {
        return double.IsNaN(num) || double.IsInfinity(num) || IsEqualTo(num, num.Round(), eps)
            ? num.Round()
            : Math.Floor(num);
    }

    public static int IntFloor(this double num, double eps = double.NaN)
    {
        return (int) num.Floor(eps);
    }

    public static double Ceiling(this double num, double eps = double.NaN)
    {
        return double.IsNaN(num) || double.IsInfinity(num) || IsEqualTo(num, num.Round(), eps)
            ? num.Round()
            : Math.Ceiling(num);
    }

    public static int IntCeiling(this double num, double eps = double.NaN)
    {
        return (int) num.Ceiling(eps);
    }

    /// <summary>
    /// Math.Round defaults to rounding half to even, so 2.5 gives 2 and 3.5 gives 4.
    /// </summary>
    public static double Round(this double num)
    {
        return Math.Round(num);
    }

    public static int IntRound(this double num)
    {
        return (int) num.Round();
    }
}
