/*
 * Wraps a one-based WPF page range and exposes it as zero-based first and last indexes, converting
 * in both directions and comparing by the wrapped range.
 */
using System.Windows.Controls;

namespace Valbeza.Wpf.Printing;

public struct PageIndexRange
{
    public PageRange PageNumRange { get; }
    
    public int FirstIndex => PageNumRange.PageFrom - 1;
    public int LastIndex => PageNumRange.PageTo - 1;

    public PageIndexRange(PageRange pageNumRange) => PageNumRange = pageNumRange;

    /// <summary>
    /// With no last index the range covers one page: new PageIndexRange(2) stores pages 3 to 3, so
    /// FirstIndex and LastIndex are both 2.
    /// </summary>
    public PageIndexRange(int firstIndex, int? lastIndex = null)
        => PageNumRange = new PageRange(firstIndex + 1, (lastIndex ?? firstIndex) + 1);

    public static bool operator ==(PageIndexRange range1, PageIndexRange range2)
        => range1.PageNumRange == range2.PageNumRange;

    public static bool operator !=(PageIndexRange range1, PageIndexRange range2)
        => range1.PageNumRange != range2.PageNumRange;

    public bool Equals(PageIndexRange other) => PageNumRange.Equals(other.PageNumRange);

    public override bool Equals(object? obj) => obj is PageIndexRange pageRange && Equals(pageRange);

    public override int GetHashCode() => PageNumRange.GetHashCode();
}
