/*
 * Extension methods for WPF TextRange that find the inline elements (hyperlinks, runs or any
 * Inline type) touching a range and build on them for formatting queries, hyperlink cleanup, XAML
 * serialization and offset lookup. The public EnumerateInlinesInRange handles null and empty
 * ranges, then locates the owning FlowDocument and hands its blocks to private overloads. These
 * recurse through paragraphs, sections, lists, tables and nested spans, keeping inlines that pass
 * IntersectsWith. EnumerateRunsInRange adds a fallback for a collapsed caret beside a hyperlink.
 * The recursive enumerations are lazy, so they run only when the caller iterates.
 */
using MindTouch.IO;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Documents;

namespace Valbeza.Wpf;

public static class TextRangeExtension
{
    public static bool IsNullOrEmpty(this TextRange range) => range == null || range.IsEmpty;
    public static bool IsNotEmpty(this TextRange range) => !range.IsNullOrEmpty();

    public static IEnumerable<Hyperlink> EnumerateHyperlinksInRange(this TextRange range, bool allowEmpty = false)
        => range.EnumerateInlinesInRange<Hyperlink>(allowEmpty);
    public static IEnumerable<Run> EnumerateRunsInRange(this TextRange range)
    {
        var runs = range.EnumerateInlinesInRange<Run>(true);
        if (runs.IsNullOrEmpty() && range.IsEmpty) //Looks like TextRange.Start.LogicalDirection is used to decide, into which type of HyperLink Span new Run element must be inserted - RunHyperlink or a simple Run.
        {                                             //So, TextRange.EnumerateInlinesInRange may not work as expected in this case, because it expects and doesn't know possible variants of TextRange.Start.LogicalDirection.
            DebugTools.DevAssert(range.Start.LogicalDirection == range.End.LogicalDirection);
            // For a collapsed range the real neighbour may be a hyperlink boundary; linkSide tells
            // which side of the caret the hyperlink lies on.
            var link = range.Start.GetHyperlinkAdjacentToTextPointer(out var linkSide);
            if (link != null)
            {
                // Forward means the hyperlink starts after the caret, so its first run is wanted;
                // otherwise its last.
                var atStartOfHyperlink = linkSide == LogicalDirection.Forward;
                var inlines = new Stack<Inline>((atStartOfHyperlink ? link.Inlines.FirstInline : link.Inlines.LastInline).YieldOrEmpty());
                while (inlines.IsNotEmpty())
                {
                    var element = inlines.Pop();
                    if (element is Run elementRun)
                    {
                        runs = elementRun.AsEnumerable();
                        break;
                    }
                    if (element is Span elementSpan)
                    {
                        (atStartOfHyperlink ? elementSpan.Inlines.Reverse() : elementSpan.Inlines).Each(inlines.Push);
                        continue;
                    }
                    // Any inline that is neither Run nor Span ends the search, leaving runs as the
                    // empty result found earlier.
                    break;
                }
            }
        }

        return runs;
    }

    public static IEnumerable<T> EnumerateInlinesInRange<T>(this TextRange range, bool allowEmpty = false) where T: Inline
    {
        // Returns nothing for a null range or when T is Span itself.
        if (DebugTools.AssertNotNull(range).Failed || DebugTools.DevAssert(typeof(T) != typeof(Span)).Failed)
            return Enumerable.Empty<T>();
        if (range.IsEmpty)
        {
            if (!allowEmpty)
                return Enumerable.Empty<T>();
            // An empty range yields at most the single T element at its start pointer, and only
            // when allowEmpty is set.
            return range.Start.GetTextElementFromTextPointer<T>().YieldOrEmpty();
        }
        var doc = range.GetDocument();
        if (doc != null)
            return range.EnumerateInlinesInRange<T>(doc.Blocks);
        DebugTools.FailAssertion();
        return Enumerable.Empty<T>();

    }

    private static IEnumerable<T> EnumerateInlinesInRange<T>(this TextRange range, IEnumerable<Block> blocks) where T : Inline
    {
        foreach (var block in blocks)
        {
            switch (block)
            {
                case Paragraph paragraph:
                    foreach (var inline in range.EnumerateInlinesInRange<T>(paragraph.Inlines))
                        yield return inline;
                    break;
                case Section section:
                    foreach (var inline in range.EnumerateInlinesInRange<T>(section.Blocks))
                        yield return inline;
                    break;
                case List list:
                    foreach (var inline in range.EnumerateInlinesInRange<T>(list.ListItems.SelectMany(item => item.Blocks)))
                        yield return inline;
                    break;
                case Table table:
                    foreach (var inline in range.EnumerateInlinesInRange<T>(table.RowGroups.SelectMany(rowGroup => rowGroup.Rows.SelectMany(row => row.Cells.SelectMany(cell => cell.Blocks)))))
                        yield return inline;
                    // Block types other than these four contribute nothing.
                    break;
            }
        }
    }

    private static IEnumerable<T> EnumerateInlinesInRange<T>(this TextRange range, InlineCollection inlines) where T : Inline
    {
        if (inlines.IsEmpty())
            yield break;
        // Iterates a ToList copy rather than the live InlineCollection.
        foreach (var inline in inlines.ToList())
        {
            // A matching T that is also a Span, such as a Hyperlink, is yielded and its children
            // are searched as well.
            if (inline is T tInline && range.IntersectsWith(tInline))
                yield return tInline;
            if (inline is Span inlineSpan)
                foreach (var childInline in range.EnumerateInlinesInRange<T>(inlineSpan.Inlines))
                    yield return childInline;
        }
    }

    private static FlowDocument GetDocument(this TextRange range) => range.Start.Parent.TryFindAncestorIncludingSelf<FlowDocument>(false);

    public static object GetFormattingPropertyFromRuns(this List<Run> runs, DependencyProperty formattingProperty, Func<object, object, bool> comparer = default)
        {
            var hasSameProperty = false;
            if (DebugTools.DevAssert(runs.IsNotEmpty()).Failed)
                return null;
            // For font size, runs implementing ICustomFontSizeOwner report FontSizeForReport
            // instead of the raw property value.
            var values = runs.Select(run => formattingProperty.Equals(Inline.FontSizeProperty) && run is ICustomFontSizeOwner fontSizeOwner
                ? (object)fontSizeOwner.FontSizeForReport
                : run.GetValue(formattingProperty));
            var firstValue = values.FirstOrDefault();
            // A common value is returned only when every run agrees: sizes 12 and 12 give 12,
            // sizes 12 and 14 give null; a null first value also gives null.
            if (firstValue != null)
                hasSameProperty = values.All(val => comparer?.Invoke(firstValue, val) ?? firstValue.Equals(val));
            return !hasSameProperty ? null : firstValue;
        }

    public static void FixAndCleanImportedHyperlinksData(this TextRange range, bool fixHyperlinkEmptyRuns = true)
    {
        // Returns early when no hyperlink intersects the range.
        if (!range.EnumerateHyperlinksInRange().IsNotEmpty(out var hyperlinks))
            return;

        if (fixHyperlinkEmptyRuns)
        {
            // Cleanup may return an element that is not a Hyperlink; OfType keeps only hyperlinks
            // for the style reset.
            hyperlinks = hyperlinks
                .Select(link => link.RecursiveRemoveEmptyInlinesIncludingSelf())
                .OfType<Hyperlink>().ToList();
        }
        hyperlinks.Each(link => link.ResetLinkStyleProps());
    }

    public static string SerializeRangeContentToXamlString(this TextRange range)
    {
        using var stream = new ChunkedMemoryStream();
        range.Save(stream, DataFormats.Xaml);
        // Rewinds the stream after Save so the reader starts at the beginning of the XAML.
        stream.Position = 0;
        using var sr = new StreamReader(stream);
        return sr.ReadToEnd();
    }

    /// <summary>
    /// True when the range covers at least one position of the element's content. Touching only at
    /// a boundary counts only for an element with no content: a range that starts exactly at
    /// ContentEnd of a non-empty run is rejected, but the same range touching an empty run is
    /// accepted.
    /// </summary>
    private static bool IntersectsWith(this TextRange range, TextElement element)
    {
        int? contentStartVsContentEnd = default;
        // Compares ContentStart with ContentEnd lazily and at most once, caching the result for
        // both boundary checks.
        bool ContentStartLessThanContentEnd() => (contentStartVsContentEnd ??= element.ContentStart.CompareTo(element.ContentEnd)) != 0;

        var comparison = range.Start.CompareTo(element.ContentEnd);
        if (comparison > 0) //range does not include any characters or positions of the element
            return false;
        if (comparison == 0 && ContentStartLessThanContentEnd())
            return false;
        comparison = range.End.CompareTo(element.ContentStart);
        if (comparison < 0)
            return false;
        if (comparison == 0 && ContentStartLessThanContentEnd())
            return false;
        return true;
    }

    /// <summary>
    /// Returns symbol offsets from the document start to each TRun's element start and end, in
    /// enumeration order.
    /// </summary>
    public static List<(int start, int end)> GetRangeItemsOffsets<TRun>(this TextRange range) where TRun: Run
    {
        var documentStart = range.Start.DocumentStart;
        return range.EnumerateRunsInRange().OfType<TRun>().Select(run =>
        {
            var start = documentStart.GetOffsetToPosition(run.ElementStart);
            var end = documentStart.GetOffsetToPosition(run.ElementEnd);
            return (start, end);
        }).ToList();
    }
}
