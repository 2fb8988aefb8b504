using System.Threading.Tasks;
using AsyncOpLib.WaitForm;

namespace AsyncOpLib;

/// <summary>
/// Runs a piece of work to its end before returning to the caller, behind a modal wait window
/// when called on the UI thread, and rethrows whatever the work threw (the original exception
/// object, not wrapped).
/// On the UI thread an async function is started right there, so the code before its first await
/// and every continuation that doesn't use ConfigureAwait(false) run on the UI thread; the wait
/// window's modal message loop runs them. An Action runs on a pool thread. The wait window is
/// made visible only when the work takes longer than a moment. On any other thread the work
/// simply runs and the call blocks until it ends.
/// There is deliberately no Func&lt;Task&gt; overload: an async lambda converts to Func&lt;Task&gt; and
/// Func&lt;ValueTask&gt; alike, so every Execute(async () =&gt; ...) would be ambiguous (CS0121).
/// </summary>
public static class SimpleAsync
{
    public static void Execute(Func<ValueTask> action)
    {
        if (action == null)
            throw new ArgumentNullException(nameof(action));
        ExecuteTask(() => action().AsTask());
    }

    private static void ExecuteTask(Func<Task> action)
    {
        if (!IsUiThread())
        {
            action().GetAwaiter().GetResult();
            return;
        }

        var previous = SynchronizationContext.Current;
        // A UI thread whose message loop isn't running yet (e.g. Main before Application.Run)
        // gets a WinForms context here, so that continuations come back to it.
        if (previous is not WindowsFormsSynchronizationContext)
            SynchronizationContext.SetSynchronizationContext(new WindowsFormsSynchronizationContext());
        try
        {
            Task task;
            try
            {
                task = action();
            }
            catch (Exception ex)
            {
                task = Task.FromException(ex);
            }
            Wait(task);
        }
        finally
        {
            if (previous is not WindowsFormsSynchronizationContext)
                SynchronizationContext.SetSynchronizationContext(previous);
        }
    }

    public static void Execute(Action action)
    {
        if (action == null)
            throw new ArgumentNullException(nameof(action));
        if (!IsUiThread())
        {
            action();
            return;
        }
        Wait(Task.Run(action));
    }

    private static void Wait(Task task)
    {
        if (!task.IsCompleted)
        {
            using var form = new FormAsyncOp(task, WaitingText.Waiting);
            var owner = Form.ActiveForm;
            if (owner != null && !owner.InvokeRequired)
                form.ShowDialog(owner);
            else
                form.ShowDialog();
        }
        task.GetAwaiter().GetResult();
    }

    /// <summary>
    /// The UI thread is the one with a WinForms synchronization context, or an STA thread with
    /// none yet (the [STAThread] Main before its first window).
    /// </summary>
    private static bool IsUiThread()
    {
        var context = SynchronizationContext.Current;
        return context is WindowsFormsSynchronizationContext
               || (context == null && Thread.CurrentThread.GetApartmentState() == ApartmentState.STA);
    }
}
