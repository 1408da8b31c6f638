/*
 * Small helpers for WPF points: NaN and origin constants, NaN detection, per-axis floor and
 * rounding, and tolerant equality that uses a shared comparer built with 1e-5 when no comparer is
 * passed.
 */
using System.Windows;

namespace Valbeza.Wpf;

public static class PointExtension
{
    public static readonly DoubleComparer Epsilon = new DoubleComparer(1e-5);
    public static readonly Point NaN = new Point(double.NaN, double.NaN);
    public static readonly Point Zero = new Point(0, 0);

    public static bool IsNaN(this Point point) => double.IsNaN(point.X) || double.IsNaN(point.Y);

    public static Point Floor(this Point point) => new Point {X = Math.Floor(point.X), Y = Math.Floor(point.Y)};

    /// <summary>
    /// Math.Round defaults to round-half-to-even, so (2.5, 3.5) becomes (2, 4).
    /// </summary>
    public static Point Round(this Point point) => new Point { X = Math.Round(point.X), Y = Math.Round(point.Y) };

    public static bool IsEqualTo(this Point first, Point second, DoubleComparer doubleComparer = null)
        => (doubleComparer ?? Epsilon).Compare(first, second) == 0;
}
