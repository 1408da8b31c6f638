/*
 * Lists local print queues, leaving out any queue whose full name also appears among the server's
 * terminal-server queues, which are the redirected ones.
 */
using System.Printing;

namespace Valbeza.Wpf.Printing;

public static class LocalPrintServerExtensions
{
    // doesn't include redirected print queues
    // see: http://office-watch.com/2018/windows-10-printing-from-xps-viewer/
    public static IEnumerable<PrintQueue> GetLocalNonRedirectedPrintQueues(this LocalPrintServer server)
    {
        // A null server is replaced by a new local one, so the method also works when called as a
        // plain static helper.
        server ??= new LocalPrintServer();
        var redirectedNames = server.GetPrintQueues(new[] { EnumeratedPrintQueueTypes.TerminalServer })
            .Select(queue => queue.FullName).ToList();
        return server.GetPrintQueues(new[] { EnumeratedPrintQueueTypes.Local })
            .Where(queue => !redirectedNames.Contains(queue.FullName));
    }
}
