/*
 * Extends the WPF print dialog so the caller chooses which page-range choices (current page,
 * selection, custom range) the user may pick, and adapts it to the IPrintDialogOptions shape. The
 * page-range choice is translated both ways to Win32PrintRange, print-to-file is fixed off with an
 * empty file name, and the page range is reported as zero-based indexes. The printer queue and
 * ticket come straight from the base dialog through explicit interface members.
 */
using System.ComponentModel;
using System.Printing;
using System.Windows.Controls;

namespace Valbeza.Wpf.Printing;

/// <summary>
///  Custom PrintDialog that allows the caller to specify which Range options are available.
/// </summary>
public class PrintDialog : System.Windows.Controls.PrintDialog, IPrintDialogOptions
{
    /// <summary>
    /// Flags combine with bitwise OR, so AllButSelection is 1 | 4 = 5, which enables current page
    /// and custom range but not selection.
    /// </summary>
    [Flags] public enum RangeSelectionOptions {
        NoneEnabled = 0,
        CurrentPageEnabled = 1,
        SelectedPagesEnabled = 2,
        UserPageRangeEnabled = 4,
        AllButSelection = CurrentPageEnabled | UserPageRangeEnabled,
        AllEnabled = CurrentPageEnabled | SelectedPagesEnabled | UserPageRangeEnabled
    }
    
    public PrintDialog(RangeSelectionOptions rangeSelectionOptions)
    {
        // Each flag switches on one base-dialog option on its own, and NoneEnabled turns all three
        // off.
        CurrentPageEnabled = rangeSelectionOptions.HasFlag(RangeSelectionOptions.CurrentPageEnabled);
        SelectedPagesEnabled = rangeSelectionOptions.HasFlag(RangeSelectionOptions.SelectedPagesEnabled);
        UserPageRangeEnabled = rangeSelectionOptions.HasFlag(RangeSelectionOptions.UserPageRangeEnabled);
    }

    public Win32PrintRange PrintRange {
        get {
            switch (PageRangeSelection) {
                case System.Windows.Controls.PageRangeSelection.AllPages: return Win32PrintRange.AllPages;
                case System.Windows.Controls.PageRangeSelection.UserPages: return Win32PrintRange.SomePages;
                case System.Windows.Controls.PageRangeSelection.CurrentPage: return Win32PrintRange.CurrentPage;
                case System.Windows.Controls.PageRangeSelection.SelectedPages: return Win32PrintRange.Selection;
                default:
                    // An unrecognised selection is reported through a debug check and treated as
                    // all pages.
                    DebugTools.DevAssert(false, $"Unexpected PageRangeSelection value {PageRangeSelection}");
                    return Win32PrintRange.AllPages;
            }
        }
        set {
            switch (value) {
                case Win32PrintRange.AllPages: PageRangeSelection = System.Windows.Controls.PageRangeSelection.AllPages; break;
                case Win32PrintRange.SomePages: PageRangeSelection = System.Windows.Controls.PageRangeSelection.UserPages; break;
                case Win32PrintRange.CurrentPage: PageRangeSelection = System.Windows.Controls.PageRangeSelection.CurrentPage; break;
                case Win32PrintRange.Selection: PageRangeSelection = System.Windows.Controls.PageRangeSelection.SelectedPages; break;
                default: DebugTools.DevAssert(false, $"{value} PrintRange is not supported"); break;
            }
        }
    }

    [Description("Print to file check box checked.")]
    [Category("Behavior")]
    [DefaultValue(false)]
    public bool PrintToFile => false;

    [Description("File name for print to file.")]
    [Category("Behavior")]
    [DefaultValue("")]
    public string FileName => string.Empty;

    /// <summary>
    /// Hides the base one-based range: if the user enters pages 1 to 3, this returns indexes 0 to
    /// 2.
    /// </summary>
    public new PageIndexRange PageRange => new PageIndexRange(base.PageRange);

    PrintQueue IPrintDialogOptions.PrintQueue => base.PrintQueue;
    PrintTicket IPrintDialogOptions.PrintTicket => base.PrintTicket;
}
