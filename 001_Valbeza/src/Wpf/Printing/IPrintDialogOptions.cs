/*
 * Options taken from a print dialog: the range kind, the page range, file output with its name,
 * and the target print queue and ticket.
 */
using System.Printing;

namespace Valbeza.Wpf.Printing
{
    public interface IPrintDialogOptions
    {
        Win32PrintRange PrintRange { get; }
        PageIndexRange PageRange { get; }
        bool PrintToFile { get; }
        string FileName { get; }
        PrintQueue PrintQueue { get; }
        PrintTicket PrintTicket { get; }
    }
}
