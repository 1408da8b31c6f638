/*
 * Runs one XPS print job at a time, writing a paginated document to a print queue or to an XPS
 * file, either synchronously or asynchronously. Both entry points build a document writer and pass
 * it to a shared write path. JobInitialize records the writer, marks the job as running, raises
 * JobStarted and hooks the writer's completion events. JobFinalize unhooks those events, closes
 * any XPS file opened for output, clears the state and raises JobCompleted. A synchronous write
 * finalizes in its own finally block, while an asynchronous one finalizes from the writer's
 * completed or cancelled event, or at once if starting it throws.
 */
using Valbeza.IO;
using System.IO;
using System.Printing;
using System.Windows.Documents;
using System.Windows.Documents.Serialization;
using System.Windows.Xps;
using System.Windows.Xps.Packaging;

namespace Valbeza.Wpf.Printing;

public class PrintJob
{
    ///<summary>
    ///  The FlowDocument that will be printed.
    ///  Note:  It doesn't have to be a FlowDocument to work.
    ///</summary>
    public IDocumentPaginatorSource PrintableDocument { get; set; }

    /// <summary>
    /// True from JobInitialize until JobFinalize, which for asynchronous jobs is when the writer
    /// reports completion or cancellation.
    /// </summary>
    public bool IsRunning { get; private set; }

    /// <summary>
    /// Set only when printing to a file, and JobFinalize closes and clears it once the write ends.
    /// </summary>
    private XpsDocument _activeXpsDocument;
    private XpsDocumentWriter _docWriter;

    public event EventHandler<WritingProgressChangedEventArgs> JobStarted;
    public event EventHandler<WritingCompletedEventArgs> JobCompleted;

    public void Print(PrintQueue queue, PrintTicket ticket, bool async)
    {
        var docWriter = PrintQueue.CreateXpsDocumentWriter(queue);

        if (async)
            WriteAsync(docWriter, ticket);
        else
            Write(docWriter, ticket);
    }
    public void PrintToFile(string filePath, bool async)
    {
        var docWriter = GetXpsDocumentWriter(filePath);

        if (async)
            WriteAsync(docWriter, null);
        else
            Write(docWriter, null);
    }
    /// <summary>
    /// Only valid while an asynchronous job holds a writer, and the cancellation then arrives
    /// through HandleWritingCancelled.
    /// </summary>
    public void CancelAsyncJob()
    {
        if (DebugTools.AssertNotNull(_docWriter).Passed)
            _docWriter.CancelAsync();
    }
    private void Write(XpsDocumentWriter docWriter, PrintTicket ticket)
    {
        if (!JobInitialize(docWriter))
            return;

        Exception writeException = null;
        try {
            if (ticket == null)
                docWriter.Write(PrintableDocument.DocumentPaginator);
            else
                docWriter.Write(PrintableDocument.DocumentPaginator, ticket);
        } catch (Exception e) {
            writeException = e;
        } finally {
            // Runs whether or not the write threw, so the state is reset and JobCompleted fires
            // with the exception, if any, as its error.
            JobFinalize(docWriter, new WritingCompletedEventArgs(false, null, writeException));
        }
        if (writeException != null)
            DebugTools.FailAssertion(writeException);
    }
    private void WriteAsync(XpsDocumentWriter docWriter, PrintTicket ticket)
    {
        if (!JobInitialize(docWriter))
            return;

        try {
            if (ticket == null)
                _docWriter.WriteAsync(PrintableDocument.DocumentPaginator);
            else
                _docWriter.WriteAsync(PrintableDocument.DocumentPaginator, ticket);
        } catch (Exception e) {
            // Finalizes only if the job is still active, because JobFinalize clears _docWriter and
            // must not run twice.
            if (_docWriter != null)
                JobFinalize(docWriter, new WritingCompletedEventArgs(false, null, e));
            DebugTools.FailAssertion(e);
        }
    }
    private void AttachWriteEventHandlers(XpsDocumentWriter docWriter)
    {
        docWriter.WritingCompleted += HandleWritingCompleted;
        docWriter.WritingCancelled += HandleWritingCancelled;
    }
    private void DetachWriteEventHandlers(XpsDocumentWriter docWriter)
    {
        docWriter.WritingCompleted -= HandleWritingCompleted;
        docWriter.WritingCancelled -= HandleWritingCancelled;
    }
    private XpsDocumentWriter GetXpsDocumentWriter(string filePath)
    {
        // We have to delete an existing file because we can't write over it.
        if (File.Exists(filePath)) {
            try {
                // Opening the file for read-write first shows that no other process holds it
                // before it is deleted.
                using (new FileStream(filePath, FileMode.Open, FileAccess.ReadWrite)) {
                    // no exception? Good, we're in!
                }
                File.Delete(filePath);
            } catch (FileNotFoundException) {
                // we're done!!
            } catch (IOException e) {
                // FileNotFoundException is caught first because it is itself an IOException, and
                // any other IO failure is reported as the file being in use.
                throw new FileIsUsedByAnotherProcessException(e);
            }
        }
        _activeXpsDocument = new XpsDocument(filePath, FileAccess.ReadWrite);
        return XpsDocument.CreateXpsDocumentWriter(_activeXpsDocument);
    }
    private bool JobInitialize(XpsDocumentWriter docWriter)
    {
        if (DebugTools.AssertNotNull(docWriter).Failed) return false;

        DebugTools.DevAssert(_docWriter == null);

        _docWriter = docWriter;
        IsRunning = true;
        FireJobStarted();
        AttachWriteEventHandlers(docWriter);
        return true;
    }
    private void JobFinalize(XpsDocumentWriter docWriter, WritingCompletedEventArgs args)
    {
        DebugTools.DevAssert(docWriter == _docWriter,
            "This PrintJob was finished by a different document writer than was used to start it!");

        DetachWriteEventHandlers(docWriter);
        if (_activeXpsDocument != null) {
            _activeXpsDocument.Close();
            _activeXpsDocument = null;
        }
        _docWriter = null;
        IsRunning = false;
        FireJobCompleted(args);
    }

    /// <summary>
    /// A cancellation is recast as a completed result with Cancelled set, so both paths end in a
    /// single JobFinalize call.
    /// </summary>
    private void HandleWritingCancelled(object sender, WritingCancelledEventArgs cancelledArgs)
        => HandleWritingCompleted(sender, new WritingCompletedEventArgs(true, null, cancelledArgs.Error));
    private void HandleWritingCompleted(object sender, WritingCompletedEventArgs args)
        => JobFinalize((XpsDocumentWriter)sender, args);

    private void FireJobStarted()
        => JobStarted?.Invoke(this, new WritingProgressChangedEventArgs(WritingProgressChangeLevel.FixedDocumentWritingProgress, 0, 0, null));
    private void FireJobCompleted(WritingCompletedEventArgs args)
        => JobCompleted?.Invoke(this, args);
}
