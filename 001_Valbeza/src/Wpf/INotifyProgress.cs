/*
 * Progress tracking with start, abort and an aborted query, an abort timeout threshold in
 * milliseconds, and events for progress updates and for stopping.
 */
using System;
using System.ComponentModel;

namespace Valbeza.Wpf
{
  public interface INotifyProgress
  {
    void SetProgressAbortTimeout( int msThreshold );

    event ProgressChangedEventHandler ProgressChanged;
    event Action<bool> ProgressStopped; // true = Aborted

    void StartProgressTracking();
    void AbortProgressTracking();
    bool IsProgressTrackingAborted();
    bool IsTrackingInProgress { get; }
  }
}
