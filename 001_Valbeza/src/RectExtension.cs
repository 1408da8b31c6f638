/*
 * Rectangle tests that tolerate layout rounding by widening bounds with a 1e-5 tolerance.
 */
using System.Windows;

namespace Valbeza;

public static class RectExtension
{
    private const double MeasurementError = 1e-5;

    public static readonly DoubleComparer UiLayoutComparer = new DoubleComparer(MeasurementError);

    /// <summary>
    /// Bounds are inclusive and widened by the tolerance. In a rect spanning X 0 to 10, a point at
    /// X 10.000009 counts as inside.
    /// </summary>
    public static bool ContainsAccountingForMeasurementError(this Rect rect, Point pt)
    {
        return pt.X.IsBetween(rect.TopLeft.X, rect.BottomRight.X, true, MeasurementError) &&
               pt.Y.IsBetween(rect.TopLeft.Y, rect.BottomRight.Y, true, MeasurementError);
    }

    public static bool IntersectsWithAccountingForMeasurementError(this Rect rect, Rect rectAnother)
    {
        if (rect.IntersectsWith(rectAnother))
            return true;

        // Checked only when the exact test fails; rects whose corners fall within tolerance of
        // rect count as intersecting.
        return rect.ContainsAccountingForMeasurementError(rectAnother.TopLeft) ||
               rect.ContainsAccountingForMeasurementError(rectAnother.TopRight) ||
               rect.ContainsAccountingForMeasurementError(rectAnother.BottomLeft) ||
               rect.ContainsAccountingForMeasurementError(rectAnother.BottomRight);
    }

    public static bool IsValidSizeRect(this Rect rect)
    {
        return !rect.IsEmpty && rect.Height > 0 && rect.Width > 0;
    }

    public static bool IsValidSizeRect(this Int32Rect rect)
    {
        return !rect.IsEmpty && rect.Height > 0 && rect.Width > 0;
    }

    public static bool IntersectsWithNonZeroArea(this Rect rect1, Rect rect2)
    {
        var intersection = Rect.Intersect(rect1, rect2);
        // Uses the 1e-10 default, so rects that only touch give a zero-width intersection and
        // return false.
        return !intersection.IsEmpty && !intersection.Width.IsEqualTo(0) && !intersection.Height.IsEqualTo(0);
    }

    public static bool IsEqualTo(this Rect first, Rect second, DoubleComparer doubleComparer = null)
    {
        // A null comparer falls back to the shared comparer built with the 1e-5 tolerance.
        return (doubleComparer ?? UiLayoutComparer).Compare(first, second) == 0;
    }
}
