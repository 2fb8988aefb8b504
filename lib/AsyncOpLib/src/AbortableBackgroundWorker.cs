using System.ComponentModel;
using System.Threading;

namespace AsyncOpLib;

/// <summary>
/// A BackgroundWorker whose work can be cut short by Abort() (the worker thread is aborted, for
/// work that never looks at CancellationPending), and which keeps an exception thrown by the work
/// in ThreadException instead of passing it on as RunWorkerCompletedEventArgs.Error.
/// After the run, a caller checks IsAborted first, then IsExceptionThrown.
/// </summary>
public class AbortableBackgroundWorker : BackgroundWorker
{
    private const int Idle = 0, Running = 1, Aborting = 2;

    private int _state;
    private Thread _workerThread;

    /// <summary>The last run was aborted (Abort() was called while it ran).</summary>
    public bool IsAborted { get; private set; }

    /// <summary>The work of the last run threw; the exception is in ThreadException.</summary>
    public bool IsExceptionThrown { get; private set; }

    /// <summary>What the work of the last run threw, or null.</summary>
    public Exception ThreadException { get; private set; }

    protected override void OnDoWork(DoWorkEventArgs e)
    {
        IsAborted = false;
        IsExceptionThrown = false;
        ThreadException = null;
        _workerThread = Thread.CurrentThread;
        Volatile.Write(ref _state, Running);
        try
        {
            try
            {
                base.OnDoWork(e);
            }
            catch (Exception ex) when (ex is not ThreadAbortException)
            {
                ThreadException = ex;
                IsExceptionThrown = true;
            }

            // An Abort() that got in just before the work ended is on its way to this thread:
            // it is awaited here, inside the try, so that it is caught below and nowhere else.
            if (Interlocked.CompareExchange(ref _state, Idle, Running) == Aborting)
                Thread.Sleep(Timeout.Infinite);
        }
        catch (ThreadAbortException)
        {
            Thread.ResetAbort();
            IsAborted = true;
            e.Cancel = true;
            Volatile.Write(ref _state, Idle);
        }
        finally
        {
            _workerThread = null;
        }
    }

    /// <summary>
    /// Stops the running work: requests cancellation when the worker supports it and aborts the
    /// worker thread. RunWorkerCompleted then reports the run as cancelled.
    /// </summary>
    public void Abort()
    {
        if (!IsBusy)
            return;
        IsAborted = true;
        if (WorkerSupportsCancellation)
            CancelAsync();
        // Once the state is Aborting the work can't finish without taking the abort (see OnDoWork),
        // so the thread read after the switch is still the one running it.
        if (Interlocked.CompareExchange(ref _state, Aborting, Running) == Running)
            _workerThread.Abort();
    }
}
