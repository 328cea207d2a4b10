/*
 * Wraps a BackgroundWorker so subclasses place their work in OnDoWork and report through helpers
 * that stamp each report with the weighted percentage from _percentComplete. RunAsync and
 * RunSynchronously each swap in a fresh worker and hook its DoWork, ProgressChanged and
 * RunWorkerCompleted events to this object. On completion those hooks are removed and the worker
 * reference is cleared before completion subscribers run, so a subscriber can start another run.
 * SetPaused resets or sets the shared ManualResetEvent gate, which subclasses reach through
 * GetPauseGate.
 */
using System;
using System.ComponentModel;
using System.Threading;

/// <summary>
/// 实现了一个可暂停的线程（用锁来控制），因为线程中也可以实现进度设置功能所以也可以带多线程的进度条功能
/// </summary>
class BackgroundTaskBase : BookmarkPorter
{
    /// <summary>
    /// Shown code only reads and writes this through GetStopRequested and SetStopRequested.
    /// </summary>
    private bool _stopRequested;
    private event ProgressChangedEventHandler TheProgressChanged;
    private event EventHandler PauseStateChanged;
    private event RunWorkerCompletedEventHandler TheRunWorkerCompleted;
    private bool _pauseAllowed;
    private bool _isPauseSign;

    /// <summary>
    /// Replaced on every run and set to null after completion. IsBusy treats null as not busy.
    /// </summary>
    private BackgroundWorker _bgw = new BackgroundWorker();
    /// <summary>
    /// Starts signaled, so work waiting on the gate passes until SetPaused(true) resets it.
    /// </summary>
    private ManualResetEvent _allowRun = new ManualResetEvent(true);
    protected WeightedCollection _percentComplete = new WeightedCollection();
    /// <summary>
    /// Starting at -1 means the first UpdateProgress always reports, even at 0%.
    /// </summary>
    private int _lastPercentage = -1;

    #region These methods are to allow the inheriting classes to access the private vars
    protected BackgroundWorker GetWorker()
    {
        return _bgw;
    }
    protected void SetWorker(BackgroundWorker bgw)
    {
        _bgw = bgw;
    }
    protected ManualResetEvent GetPauseGate()
    {
        return _allowRun;
    }
    protected void SetPauseGate(ManualResetEvent allowRun)
    {
        _allowRun = allowRun;
    }
    protected bool GetStopRequested()
    {
        return _stopRequested;
    }
    protected void SetStopRequested(bool stopRequested)
    {
        _stopRequested = stopRequested;
    }
    #endregion

    private void RaiseProgressChanged(object sender, ProgressChangedEventArgs e)
    {
        if (TheProgressChanged == null)
            return;
        // Each handler is called separately and its exceptions are swallowed, so one failing
        // subscriber doesn't stop the others from receiving the update.
        foreach (ProgressChangedEventHandler eh in TheProgressChanged.GetInvocationList())
        {
            try
            {
                eh(this, e);
            }
            catch
            {
            }
        }
    }
    private void RaiseRunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
    {
        // Clear all subscriptions first, so a subscriber may start the next run on this object.
        Unsubscribe();
        // With the worker cleared, IsBusy returns false from here on, so ResetState can run inside
        // a completion handler.
        SetWorker(null);
        if (TheRunWorkerCompleted != null)
        {
            foreach (RunWorkerCompletedEventHandler eh in TheRunWorkerCompleted.GetInvocationList())
            {
                try
                {
                    eh(this, e);
                }
                catch { }
            }
        }
    }

    /// <summary>
    /// Override in inheriting classes to do the actual work.
    /// </summary>
    protected virtual void OnDoWork(object sender, DoWorkEventArgs e)
    {
    }

    #region Progress reporting
    protected void ReportItem(EntryMetadata enumUpdate)
    {
        // The cast truncates, so a weighted 49.9 is reported as 49. The entry reports don't update
        // _lastPercentage, so a later UpdateProgress may report the same percent again.
        _bgw.ReportProgress((int)_percentComplete.GetWeightedPercent(), enumUpdate);
    }

    protected void ReportMessage(string stringUpdate)
    {
        ReportMessageKind(stringUpdate, ParentNode2.EMPTY);
    }

    protected void ReportMessageKind(string stringUpdate, ParentNode2 status)
    {
        EntryMetadata update = new EntryMetadata();
        update.SetLabel(null);
        update.SetDescription(stringUpdate);
        update.SetParent(status);
        update.SetTag(null);

        _bgw.ReportProgress((int)_percentComplete.GetWeightedPercent(), update);
    }

    protected void ReportDetailed(string msg1, string msg2, ParentNode2 types, object enumUpdate)
    {
        EntryMetadata update = new EntryMetadata();
        update.SetLabel(msg1);
        update.SetDescription(msg2);
        update.SetParent(types);
        update.SetTag(enumUpdate);

        _bgw.ReportProgress((int)_percentComplete.GetWeightedPercent(), update);
    }

    protected void ReportStringPayload(string errMsg)
    {
        // The string and bool payloads travel in Tag with label and description null, so handlers
        // tell them apart by the Tag's type.
        StringPayload tiError = new StringPayload(errMsg);
        EntryMetadata update = new EntryMetadata();
        update.SetLabel(null);
        update.SetDescription(null);
        update.SetParent(ParentNode2.EMPTY);
        update.SetTag(tiError);

        _bgw.ReportProgress((int)_percentComplete.GetWeightedPercent(), update);
    }

    protected void ReportBoolPayload(bool value)
    {
        BoolPayload payload = new BoolPayload(value);
        EntryMetadata update = new EntryMetadata();
        update.SetLabel(null);
        update.SetDescription(null);
        update.SetParent(ParentNode2.EMPTY);
        update.SetTag(payload);

        _bgw.ReportProgress((int)_percentComplete.GetWeightedPercent(), update);
    }

    public WeightedCollection GetProgressTracker()
    {
        return _percentComplete;
    }

    protected int GetLastProgress()
    {
        return _lastPercentage;
    }
    protected void SetLastProgress(int percentage)
    {
        _lastPercentage = percentage;
    }

    /// <summary>
    /// Reports the current percentage only when it has changed.
    /// </summary>
    protected void UpdateProgress()
    {
        // Example: with _lastPercentage at 40, a weighted 40.7 truncates to 40 and nothing is
        // sent. A weighted 41.2 sends 41 and stores it.
        int newPercent = (int)_percentComplete.GetWeightedPercent();
        if (newPercent != _lastPercentage)
        {
            _lastPercentage = newPercent;
            _bgw.ReportProgress(newPercent);
        }
    }

    protected void UpdateProgressTo(int percent)
    {
        if (percent != _lastPercentage)
        {
            _lastPercentage = percent;
            _bgw.ReportProgress(percent);
        }
    }
    #endregion

    public virtual void ResetState()
    {
        // Clearing entries while a run is still adding to them is refused. After the clear, the
        // next run's weighted percent starts from the new entries only.
        if (IsBusy())
            throw new Exception("The thread is still running. Wait until it finishes to do the clean up.");

        GetProgressTracker().GetEntries().Clear();
    }

    /// <summary>
    /// Inheriting classes override this method to handle named updates.
    /// </summary>
    public virtual void OnMessage(string prop, object o)
    {
    }

    #region Event subscription
    public void AddProgressChangedHandler(ProgressChangedEventHandler handler)
    {
        TheProgressChanged += handler;
    }
    public void RemoveProgressChangedHandler(ProgressChangedEventHandler handler)
    {
        TheProgressChanged -= handler;
    }
    public void AddPauseChangedHandler(EventHandler handler)
    {
        PauseStateChanged += handler;
    }
    public void RemovePauseChangedHandler(EventHandler handler)
    {
        PauseStateChanged -= handler;
    }
    public void AddCompletedHandler(RunWorkerCompletedEventHandler handler)
    {
        TheRunWorkerCompleted += handler;
    }
    public void RemoveCompletedHandler(RunWorkerCompletedEventHandler handler)
    {
        TheRunWorkerCompleted -= handler;
    }
    #endregion

    #region State
    public bool IsCancellationSupported()
    {
        return _bgw.WorkerSupportsCancellation;
    }
    protected void SetCancellationSupported(bool value)
    {
        _bgw.WorkerSupportsCancellation = value;
    }

    public bool IsPauseAllowed()
    {
        return _pauseAllowed;
    }
    protected void SetPauseAllowed(bool value)
    {
        _pauseAllowed = value;
    }

    public bool IsCancellationPending()
    {
        return _bgw.CancellationPending;
    }

    public bool IsPaused()
    {
        return _isPauseSign;
    }

    public void SetPaused(bool value)
    {
        // Setting the current value again does nothing and raises no event. Pausing requires
        // _pauseAllowed, but unpausing is always permitted.
        if (value != _isPauseSign)
        {
            if (!_pauseAllowed & value)
                throw new InvalidOperationException("Cannot pause background worker when it is ran outside of the UI thread.");
            else if (value)
            {
                _isPauseSign = true;
                _allowRun.Reset();
            }
            else
            {
                _isPauseSign = false;
                _allowRun.Set();
            }
            // Notify any subscribers that the value has changed.
            if (PauseStateChanged != null)
            {
                // Raised on the caller's thread. Unlike the progress and completion events, a
                // throwing handler here propagates to the caller of SetPaused.
                PauseStateChanged(this, EventArgs.Empty);
            }
        }
    }
    #endregion

    #region Worker event helpers
    protected void Subscribe()
    {
        if (_bgw != null)
        {
            // These flags are set on each fresh worker, so a SetCancellationSupported call made
            // before a run applies to the old worker and doesn't carry over.
            _bgw.WorkerReportsProgress = true;
            _bgw.WorkerSupportsCancellation = true;
            _bgw.DoWork += OnDoWork;
            _bgw.ProgressChanged += RaiseProgressChanged;
            _bgw.RunWorkerCompleted += RaiseRunWorkerCompleted;
        }
    }

    protected void Unsubscribe()
    {
        if (_bgw != null)
        {
            _bgw.DoWork -= OnDoWork;
            _bgw.ProgressChanged -= RaiseProgressChanged;
            _bgw.RunWorkerCompleted -= RaiseRunWorkerCompleted;
        }
    }
    #endregion

    public bool IsBusy()
    {
        if (_bgw == null)
            return false;
        return (_bgw.IsBusy);
    }

    #region Running
    public RunWorkerCompletedEventArgs RunSynchronously()
    {
        return RunSynchronously(null);
    }
    /// <summary>
    /// Calls the DoWork method directly on the calling thread and blocks until it completes.
    /// </summary>
    public RunWorkerCompletedEventArgs RunSynchronously(object doWorkArgs)
    {
        // Hook up the bg object first during work.
        Unsubscribe();
        // Unsubscribe runs first so the previous worker's events no longer reach this object
        // before the new one is hooked up.
        SetWorker(new BackgroundWorker());
        Subscribe();

        DoWorkEventArgs eWorkArgs = new DoWorkEventArgs(doWorkArgs);

        RunWorkerCompletedEventArgs cArgs;
        try
        {
            // OnDoWork runs on the calling thread, and any exception it throws goes into the Error
            // of the returned arguments. The new worker is never started, so completion
            // subscribers are not raised on this path.
            OnDoWork(this, eWorkArgs);
            cArgs = new RunWorkerCompletedEventArgs(
                eWorkArgs.Result,
                null,
                eWorkArgs.Cancel);
        }
        catch (Exception err)
        {
            cArgs = new RunWorkerCompletedEventArgs(
                eWorkArgs.Result,
                err,
                eWorkArgs.Cancel);
        }
        return cArgs;
    }
    public void RunAsync()
    {
        RunAsync(null);
    }
    /// <summary>
    /// Runs the DoWork method on a new BackgroundWorker.
    /// </summary>
    /// <param name="doWorkArgs">Works arg to pass along to the BackgroundWorker object.</param>
    public void RunAsync(object doWorkArgs)
    {
        // Hook up the bg object first during work.
        Unsubscribe();
        SetWorker(new System.ComponentModel.BackgroundWorker());
        Subscribe();
        // The worker was just created, so it can't already be busy when RunWorkerAsync is called.
        GetWorker().RunWorkerAsync(doWorkArgs);
    }

    public void CancelAsync()
    {
        // Cancellation is only requested; the run ends on its own and reports Cancelled. _bgw
        // must be non-null here.
        _bgw.CancelAsync();
        // Release the pause gate in case it has been set.
        if (IsPauseAllowed() && IsPaused())
            SetPaused(false);
    }
    #endregion
}
/// <summary>
/// Carries a single string as a progress entry's Tag. ReportStringPayload wraps its message in one
/// so subscribers can recognise it by type.
/// </summary>
sealed class StringPayload
{
    private string _text;
    public StringPayload()
    {
    }

    public StringPayload(string text)
    {
        _text = text;
    }

    public string GetText()
    {
        return _text;
    }
    public void SetText(string text)
    {
        _text = text;
    }
}
