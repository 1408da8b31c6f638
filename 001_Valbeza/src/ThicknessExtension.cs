/*
 * Compares two Thickness values edge by edge: all four edges must match within eps, where NaN
 * selects the 1e-10 default and 0 means exact equality.
 */
using System.Windows;

namespace Valbeza;

public static class ThicknessExtension
{
    public static bool IsEqualTo(this Thickness thickness1, Thickness thickness2, double eps = double.NaN)
    {
        return thickness1.Left.IsEqualTo(thickness2.Left, eps) && thickness1.Top.IsEqualTo(thickness2.Top, eps)
                                                               && thickness1.Right.IsEqualTo(thickness2.Right, eps) &&
                                                               thickness1.Bottom.IsEqualTo(thickness2.Bottom, eps);
    }
}
