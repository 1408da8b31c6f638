/*
 * Prints an existing XPS file through the native XPS print API into a printer output file and
 * reports the job id. It starts a job with a completion event, copies the input file into the
 * job's document stream, closes the stream and waits for the event. It then reads the job status
 * and turns a failed, cancelled or unfinished outcome into an exception. Both COM objects are
 * released in a finally block, and a missing output file is reported afterwards.
 */
using Microsoft.Win32.SafeHandles;
using System.IO;
using System.Printing;
using System.Runtime.InteropServices;
using System.Threading;

namespace Valbeza.Wpf.Printing;

public static class XpsPrintInterop {
    /// <summary>
    /// COM interfaces are matched by method order, so these declarations must keep the native slot
    /// order.
    /// </summary>
    [Guid("7a77dc5f-45d6-4dff-9307-d8cb846347ca")]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [ComImport]
    private interface IXpsPrintJobStream {
        void Read([Out, MarshalAs(UnmanagedType.LPArray, SizeParamIndex=1)] byte[] pv, uint    cb, out uint pcbRead);
        void Write([In,  MarshalAs(UnmanagedType.LPArray, SizeParamIndex=1)] byte[] pv, uint    cb, out uint pcbWritten);
        void Close();
    };

    [Guid("5ab89b06-8194-425f-ab3b-d7a96e350161")]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [ComImport]
    private interface IXpsPrintJob {
        void Cancel();
        XPS_JOB_STATUS GetJobStatus();
    }

    [DllImport("XpsPrint.dll", CharSet = CharSet.Unicode, EntryPoint = "StartXpsPrintJob")]
    private static extern int StartXpsPrintJob(
        string printerName,
        string jobName,
        string outputFileName,
        nint progressEvent,
        SafeWaitHandle completionEvent,
        [In, MarshalAs(UnmanagedType.LPArray)]
        byte[] printablePagesOn,
        uint printablePagesOnCount,
        out IXpsPrintJob xpsPrintJob,
        out IXpsPrintJobStream documentStream,
        nint printTicketStream);

    private enum XPS_JOB_COMPLETION { 
        XPS_JOB_IN_PROGRESS,
        XPS_JOB_COMPLETED,
        XPS_JOB_CANCELLED,
        XPS_JOB_FAILED
    }

    private struct XPS_JOB_STATUS {
        public uint jobId;
        public int currentDocument;
        public int currentPage;
        public int currentPageTotal;
        public XPS_JOB_COMPLETION completion;
        public int jobStatus;
    }

    public static void XpsFileToPrinterFile(string printerName, string inputXpsFile, string outputPrinterFile, out int jobId)
    {
        using (var completionEvent =  new ManualResetEvent(false)) {
            // Only the printer, the output file and the completion event are supplied. A failing
            // HRESULT throws here, before the try block is entered.
            Marshal.ThrowExceptionForHR(StartXpsPrintJob(printerName, null, outputPrinterFile,
                IntPtr.Zero, completionEvent.SafeWaitHandle, null, 0, out var xpsPrintJob, out var documentStream, IntPtr.Zero));
            try {
                using (var inputFile = new FileStream(inputXpsFile, FileMode.Open, FileAccess.Read)) {
                    var buffer = new byte[4096];
                    while (inputFile.Read(buffer, 0, buffer.Length) is var bytesRead and > 0) documentStream.Write(buffer, (uint)bytesRead, out _);
                }
                // Closing the stream ends the document, and the wait has no timeout, so it returns
                // only when the job signals completion.
                documentStream.Close();
                completionEvent.WaitOne();
                var jobStatus = xpsPrintJob.GetJobStatus();
                jobId = (int)jobStatus.jobId;
                switch (jobStatus.completion) {
                    case XPS_JOB_COMPLETION.XPS_JOB_COMPLETED: break;
                    // GetExceptionForHR returns null for a non-failure code, which is why there is
                    // a fallback exception.
                    case XPS_JOB_COMPLETION.XPS_JOB_FAILED:    throw Marshal.GetExceptionForHR(jobStatus.jobStatus) ?? new PrintJobException();
                    case XPS_JOB_COMPLETION.XPS_JOB_CANCELLED: throw new PrintingCanceledException();
                    case XPS_JOB_COMPLETION.XPS_JOB_IN_PROGRESS: throw new InvalidOperationException();
                    default: DebugTools.FailAssertion(jobStatus.completion.ToString()); break;
                }
            }
            finally {
                Marshal.ReleaseComObject(xpsPrintJob);
                Marshal.ReleaseComObject(documentStream);
            }
        }
        if (!File.Exists(outputPrinterFile))
            throw new FileNotFoundException(outputPrinterFile);
    }
}
