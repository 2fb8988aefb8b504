using System.ComponentModel;
using System.Threading.Tasks;

namespace AsyncOpLib.WaitForm;

/// <summary>
/// A small modal window shown while work runs. Given a worker, ShowDialog starts it with the
/// argument, shows its progress and closes when it completes; Result then holds what DoWork put
/// in e.Result. With abortClickNeeded an Abort button stops the worker (IsAborted is then set).
/// Code on the worker thread reaches the UI thread through Invoke(Action) while the window is up.
/// </summary>
public class FormAsyncOp : Form
{
    private readonly AbortableBackgroundWorker _worker;
    private readonly object _argument;
    private readonly bool _abortClickNeeded;
    private readonly Task _task;
    private readonly Label _label;
    private readonly ProgressBar _progressBar;
    private readonly Button _abortButton;
    private readonly System.Windows.Forms.Timer _revealTimer;
    private bool _finished;

    public FormAsyncOp(AbortableBackgroundWorker worker, object argument, WaitingText waitingText = WaitingText.Waiting)
        : this(worker, argument, false, waitingText)
    {
    }

    public FormAsyncOp(AbortableBackgroundWorker worker, object argument, bool abortClickNeeded, WaitingText waitingText = WaitingText.Waiting)
        : this(waitingText, abortClickNeeded)
    {
        _worker = worker ?? throw new ArgumentNullException(nameof(worker));
        _argument = argument;
        _abortClickNeeded = abortClickNeeded;
    }

    /// <summary>
    /// Waits for a task started by the caller (SimpleAsync). The window becomes visible only
    /// after a short delay, so quick work does not flash it.
    /// </summary>
    internal FormAsyncOp(Task task, WaitingText waitingText)
        : this(waitingText, false)
    {
        _task = task;
        Opacity = 0;
        _revealTimer = new System.Windows.Forms.Timer { Interval = 300 };
        _revealTimer.Tick += (_, _) =>
        {
            _revealTimer.Stop();
            Opacity = 1;
        };
    }

    private FormAsyncOp(WaitingText waitingText, bool abortClickNeeded)
    {
        Text = "";
        FormBorderStyle = FormBorderStyle.FixedDialog;
        ControlBox = false;
        MinimizeBox = MaximizeBox = false;
        ShowInTaskbar = false;
        StartPosition = FormStartPosition.CenterParent;
        AutoScaleMode = AutoScaleMode.Font;
        ClientSize = new Size(340, abortClickNeeded ? 112 : 76);

        _label = new Label
        {
            Text = GetText(waitingText),
            TextAlign = ContentAlignment.MiddleCenter,
            Location = new Point(12, 10),
            Size = new Size(316, 24),
        };
        _progressBar = new ProgressBar
        {
            Style = ProgressBarStyle.Marquee,
            MarqueeAnimationSpeed = 30,
            Location = new Point(12, 40),
            Size = new Size(316, 20),
        };
        Controls.Add(_label);
        Controls.Add(_progressBar);

        if (abortClickNeeded)
        {
            _abortButton = new Button
            {
                Text = "Перервати",
                Location = new Point(240, 74),
                Size = new Size(88, 28),
            };
            _abortButton.Click += (_, _) => AbortWork();
            Controls.Add(_abortButton);
            CancelButton = _abortButton;
        }
    }

    /// <summary>What the worker's DoWork put in e.Result; null after an abort or an exception.</summary>
    public object Result { get; private set; }

    /// <summary>Runs the action on the UI thread and returns when it has finished.</summary>
    public void Invoke(Action action)
    {
        if (InvokeRequired)
            base.Invoke(action);
        else
            action();
    }

    private static string GetText(WaitingText waitingText) => waitingText switch
    {
        WaitingText.InPrc => "Виконується запит, зачекайте...",
        _ => "Зачекайте, будь ласка...",
    };

    protected override async void OnShown(EventArgs e)
    {
        base.OnShown(e);
        if (_task != null)
        {
            _revealTimer.Start();
            try
            {
                await _task;
            }
            catch
            {
                // The caller reads the outcome from the task itself.
            }
            Finish();
        }
        else
        {
            _worker.ProgressChanged += Worker_ProgressChanged;
            _worker.RunWorkerCompleted += Worker_RunWorkerCompleted;
            _worker.RunWorkerAsync(_argument);
        }
    }

    private void Worker_ProgressChanged(object sender, ProgressChangedEventArgs e)
    {
        if (_progressBar.Style != ProgressBarStyle.Continuous)
            _progressBar.Style = ProgressBarStyle.Continuous;
        _progressBar.Value = Math.Max(_progressBar.Minimum, Math.Min(_progressBar.Maximum, e.ProgressPercentage));
    }

    private void Worker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
    {
        if (e.Error == null && !e.Cancelled)
            Result = e.Result;
        Finish();
    }

    private void AbortWork()
    {
        if (_finished)
            return;
        _worker?.Abort();
        // The window closes at once: an abort reaches a thread that is inside native code only when
        // that code returns.
        DialogResult = DialogResult.Abort;
        Finish();
    }

    private void Finish()
    {
        if (!Detach())
            return;
        // A result ends the modal loop even when another modal window was opened over this one
        // meanwhile (Mono ignores a Close of a window under another modal one).
        if (DialogResult == DialogResult.None)
            DialogResult = DialogResult.OK;
        Close();
    }

    /// <summary>Marks the work as over for this window; false when it already was.</summary>
    private bool Detach()
    {
        if (_finished)
            return false;
        _finished = true;
        if (_worker != null)
        {
            _worker.ProgressChanged -= Worker_ProgressChanged;
            _worker.RunWorkerCompleted -= Worker_RunWorkerCompleted;
        }
        _revealTimer?.Stop();
        return true;
    }

    protected override void OnFormClosing(FormClosingEventArgs e)
    {
        // While the work runs the window can't be closed, except by aborting when that is allowed.
        if (!_finished && e.CloseReason == CloseReason.UserClosing)
        {
            if (_abortClickNeeded)
            {
                _worker?.Abort();
                DialogResult = DialogResult.Abort;
                Detach();
            }
            else
            {
                e.Cancel = true;
            }
        }
        base.OnFormClosing(e);
    }

    protected override void Dispose(bool disposing)
    {
        if (disposing)
            _revealTimer?.Dispose();
        base.Dispose(disposing);
    }
}
