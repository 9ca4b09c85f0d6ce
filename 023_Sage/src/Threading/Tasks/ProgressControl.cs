namespace Sage.Threading.Tasks
{
    using System;
    using System.Runtime.CompilerServices;
    using System.Threading;

    /// <summary>Helper class for controlling asynchronous operations.</summary>
    public class ProgressControl : Progress<ProgressControl>, IDisposable
    {
        #region Enums

        /// <summary>The possible states a task can be in.</summary>
        public enum State
        {
            /// <summary>Preparing to execute the task.</summary>
            Ready = 0,

            /// <summary>Executing the task now.</summary>
            Running = 1,

            /// <summary>The task is paused.</summary>
            Paused = 2,

            /// <summary>Task has completed.</summary>
            Completed = 3,

            /// <summary>Task was Cancelled.</summary>
            Cancelled = 4
        }

        #endregion Enums

        #region Variables

        /// <summary>The time the process started.</summary>
        /// <value>The start time.</value>
        public DateTime StartTime = DateTime.Now;

        /// <summary>Information that is currently being processed.</summary>
        /// <value>Information that is currently being processed.</value>
        public string Information = string.Empty;

        /// <summary>A warning about the current processing.</summary>
        /// <value>Information that describes the Warning.</value>
        public string Warning = string.Empty;

        /// <summary>Details about what is currently being processed.</summary>
        /// <value>Information that is currently being processed.</value>
        public string Detail = string.Empty;

        /// <summary>The current number of completed operations.</summary>
        /// <value>The completed.</value>
        public int Completed;

        /// <summary>Gets or sets a value indicating whether report percentage.</summary>
        /// <value>The report percentage.</value>
        public bool ReportPercentage = true;

        /// <summary>The report percentage increment.</summary>
        /// <value>The report percentage increment.</value>
        public int ReportPercentageIncrement = 1000;

        /// <summary>The report increment.</summary>
        /// <value>The report increment.</value>
        public int ReportIncrement;

        /// <summary>The millisecond adjustment.</summary>
        /// <value>The millisecond adjustment.</value>
        public int MillisecondAdjustment = 1000;

        /// <summary>The pauser.</summary>
        private ManualResetEventSlim pauser = new ManualResetEventSlim(true);

        /// <summary>The has state changed.</summary>
        private bool hasStateChanged;

        /// <summary>Previous state.</summary>
        private State lastState;

        /// <summary>The current state.</summary>
        private State currentState;

        /// <summary>The total.</summary>
        private int total;

        #endregion Variables

        #region Constructors and Destructors

        /// <summary>Initializes a new instance of the <see cref="ProgressControl"/> class.</summary>
        public ProgressControl()
            : this(x => { })
        {
        }

        /// <summary>Initializes a new instance of the <see cref="ProgressControl"/> class.</summary>
        public ProgressControl(int millisecondsDelay)
            : this(x => { }, millisecondsDelay)
        {
        }

        /// <summary>Initializes a new instance of the <see cref="ProgressControl"/> class.</summary>
        public ProgressControl(TimeSpan delay)
            : this(x => { }, delay)
        {
        }

        /// <summary>Initializes a new instance of the <see cref="T:Sage.Threading.Tasks.ProgressControl"/> class.</summary>
        /// <param name="handler">Delegate function to handle progress reports.</param>
        public ProgressControl(Action<ProgressControl> handler)
            : base(handler)
        {
            this.CanBePaused = true;
            this.CancellationTokenSource = new CancellationTokenSource();
        }

        /// <summary>Initializes a new instance of the <see cref="ProgressControl"/> class.</summary>
        /// <param name="handler">Delegate function to handle progress reports.</param>
        /// <param name="millisecondsDelay">Delay until cancelled.</param>
        public ProgressControl(Action<ProgressControl> handler, int millisecondsDelay)
            : base(handler)
        {
            this.CanBePaused = true;
            // This source cancels itself after the given milliseconds, so IsCancellationRequested
            // can turn true without any call to Cancel.
            this.CancellationTokenSource = new CancellationTokenSource(millisecondsDelay);
        }

        /// <summary>Initializes a new instance of the <see cref="ProgressControl"/> class.</summary>
        /// <param name="handler">Delegate function to handle progress reports.</param>
        /// <param name="delay">Delay until cancelled.</param>
        public ProgressControl(Action<ProgressControl> handler, TimeSpan delay)
            : base(handler)
        {
            this.CanBePaused = true;
            // As above, the source cancels itself once the delay has elapsed.
            this.CancellationTokenSource = new CancellationTokenSource(delay);
        }

        #endregion Constructors and Destructors

        #region Properties

        /// <summary>
        /// Gets or sets the current state.
        /// </summary>
        /// <value>The state of the current.</value>
        public State CurrentState
        {
            get
            {
                return this.currentState;
            }
            set
            {
                // Setting the same state twice leaves HasStateChanged false, but the setter still
                // forces a progress report.
                this.currentState = value;

                // The comparison is against the last value set through this property, not against
                // the last value reported.
                this.HasStateChanged = this.currentState != this.lastState;
                this.lastState = value;

                this.ReportProgress(true);
            }
        }

        /// <summary>
        /// Gets a value indicating whether this instance has state changed.
        /// </summary>
        /// <value>Returns true if the state is different from the previously reported state.</value>
        public bool HasStateChanged
        {
            get
            {
                // Reading the flag clears it, so only the first reader after a change sees true.
                if (this.hasStateChanged)
                {
                    this.hasStateChanged = false;
                    return true;
                }

                return false;
            }

            private set
            {
                this.hasStateChanged = value;
            }
        }

        /// <summary>Gets a value indicating whether this instance is cancellation requested.</summary>
        /// <value>true if this instance is cancellation requested; otherwise, false.</value>
        public bool IsCancellationRequested
        {
            get
            {
                return this.CancellationTokenSource.IsCancellationRequested;
            }
        }

        /// <summary>Gets a value indicating whether this instance can be canceled.</summary>
        /// <value>true if this instance can be canceled; otherwise, false.</value>
        public bool CanBeCanceled
        {
            get
            {
                try
                {
                    // Reading Token throws ObjectDisposedException once the source is disposed;
                    // that case reports false instead of throwing.
                    var token = this.CancellationTokenSource.Token;
                    return token.CanBeCanceled;
                }
                catch (ObjectDisposedException exception)
                {
                    Sage.Diagnostics.Log.Exception(exception);
                    return false;
                }
            }
        }

        /// <summary>Gets the cancellation token source used to cancel further processing.</summary>
        /// <value>The cancellation token source.</value>
        public CancellationTokenSource CancellationTokenSource { get; private set; }

        /// <summary>Gets the cancellation token used to cancel further processing.</summary>
        /// <value>The cancellation token source.</value>
        public CancellationToken Token
        {
            get
            {
                return this.CancellationTokenSource.Token;
            }
        }

        /// <summary>Gets or sets a value indicating whether a pause has been requested.</summary>
        /// <value>true if a pause has been requested; otherwise, false.</value>
        public bool IsPauseRequested
        {
            get;
            set;
        }

        /// <summary>Gets a value indicating whether this instance can be paused.</summary>
        /// <value>true if this instance can be paused; otherwise, false.</value>
        public bool CanBePaused
        {
            get;
            set;
        }

        /// <summary>Gets the percentage complete.</summary>
        /// <value>The percentage complete.</value>
        public decimal Percent
        {
            get
            {
                // A Total of zero or less gives 0 instead of dividing by zero. Example: 250 of
                // 1,000 completed gives 25.
                if (Convert.ToDecimal(this.Total) > 0)
                {
                    return Convert.ToDecimal(this.Completed) / Convert.ToDecimal(this.Total) * 100;
                }

                return 0.0M;
            }
        }

        /// <summary>Gets the estimated.</summary>
        /// <value>The estimated.</value>
        public DateTime Estimated
        {
            get
            {
                var now = System.DateTime.UtcNow;
                // Elapsed time is scaled by Total/Completed. Example: 100 of 400 done after 60 s
                // projects 240 s in all, so the result is the start time plus 240 s plus
                // MillisecondAdjustment (1 s by default).
                if (Convert.ToDouble(this.Completed) > 0 && this.Total > 0)
                {
                    var elapsedMilliseconds = (now - this.StartTime.ToUniversalTime()).TotalMilliseconds;
                    var millisecondsEstimated = (Convert.ToDouble(this.Total) / Convert.ToDouble(this.Completed) * elapsedMilliseconds);
                    return this.StartTime.ToLocalTime().AddMilliseconds(millisecondsEstimated + this.MillisecondAdjustment);
                }

                // Before any progress, the current UTC time is returned.
                return now;
            }
        }

        /// <summary>Gets the remaining time.</summary>
        /// <value>The remaining time.</value>
        public TimeSpan Remaining
        {
            get
            {
                // Finished work reports zero, so the result does not depend on the estimate.
                if (this.Total > 0 && this.Completed == this.Total)
                {
                    return new TimeSpan(0);
                }

                // This is negative once the estimated time has already passed.
                return this.Estimated - DateTime.Now;
            }
        }

        /// <summary>Gets or sets the total number of operations.</summary>
        /// <value>The total.</value>
        public int Total
        {
            get
            {
                return this.total;
            }

            set
            {
                this.total = value;
                // Totals from 1 to 1,000 report on every item. Larger totals keep the current
                // increment, so a report comes every Total/ReportPercentageIncrement items.
                // Example: a Total of 50,000 with an increment of 1,000 reports every 50 items.
                if (this.total > 0 && this.total <= 1000)
                {
                    this.ReportPercentageIncrement = this.total;
                }
            }
        }
        #endregion Properties

        #region Static Methods

        /// <summary>Sets the information on the progress controller, or writes it to the console when there is no controller.</summary>
        /// <param name="progressController">The progress controller, may be null.</param>
        /// <param name="information">The information.</param>
        public static void SetInformation(ProgressControl progressController, string information)
        {
            // A null controller is allowed, and the text then goes to the console.
            if (progressController == null)
            {
                Console.WriteLine(information);
            }
            else
            {
                progressController.Information = information;
            }
        }

        /// <summary>Sets the detail on the progress controller, or writes it to the console when there is no controller.</summary>
        /// <param name="progressController">The progress controller, may be null.</param>
        /// <param name="detail">The detail.</param>
        public static void SetDetail(ProgressControl progressController, string detail)
        {
            if (progressController == null)
            {
                Console.WriteLine(detail);
            }
            else
            {
                progressController.Detail = detail;
            }
        }

        /// <summary>Sets the warning on the progress controller, or writes it in red to the console when there is no controller.</summary>
        /// <param name="progressController">The progress controller, may be null.</param>
        /// <param name="warning">The warning.</param>
        public static void SetWarning(ProgressControl progressController, string warning)
        {
            if (progressController == null)
            {
                try
                {
                    // The finally block restores the console colour even if the write throws.
                    Console.ForegroundColor = ConsoleColor.Red;
                    Console.WriteLine(warning);
                }
                finally
                {
                    Console.ResetColor();
                }
            }
            else
            {
                progressController.Warning = warning;
            }
        }

        /// <summary>Adds steps to the total of the progress controller.</summary>
        /// <param name="progressController">The progress controller, may be null.</param>
        /// <param name="steps">The number of steps to add.</param>
        public static void IncrementTotalSteps(ProgressControl progressController, int steps)
        {
            if (progressController != null)
            {
                // Null controllers are ignored, so callers can pass an optional controller.
                progressController.Total += steps;
            }
        }

        /// <summary>Determines whether cancellation has been requested on the progress controller.</summary>
        /// <param name="progressController">The progress controller, may be null.</param>
        /// <returns>true if cancellation has been requested; otherwise, false.</returns>
        public static bool CancelRequested(ProgressControl progressController)
        {
            return progressController != null && progressController.IsCancellationRequested;
        }

        #endregion Static Methods

        #region Methods

        /// <summary>Increments the Current Progress.</summary>
        /// <param name="status">The status to increment.</param>
        /// <returns>Returns the incremented object.</returns>
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public static ProgressControl operator ++(ProgressControl status)
        {
            // The report is not forced, so it is subject to the increment throttling in
            // ReportProgress.
            status.Completed++;
            status.ReportProgress(false);
            return status;
        }

        /// <summary>The cancel.</summary>
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public void Cancel()
        {
            try
            {
                // If the source is already disposed, the error is logged and the state still moves
                // to Cancelled.
                this.CancellationTokenSource.Cancel();
            }
            catch (ObjectDisposedException exception)
            {
                Sage.Diagnostics.Log.Exception(exception);
            }

            this.CurrentState = State.Cancelled;
            this.ReportProgress(true);
        }

        /// <summary>The pause.</summary>
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public void Pause()
        {
            try
            {
                if (this.CanBePaused)
                {
                    // Reset makes callers of BlockIfPaused wait until Resume sets the event again.
                    this.pauser.Reset();
                    this.IsPauseRequested = true;
                    this.CurrentState = State.Paused;
                    this.ReportProgress(true);
                }
            }
            catch (ObjectDisposedException exception)
            {
                Sage.Diagnostics.Log.Exception(exception);
            }
        }

        /// <summary>The resume.</summary>
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public void Resume()
        {
            if (this.CanBePaused)
            {
                this.IsPauseRequested = false;
                // The flag is cleared before the event is set, so workers that wake up do not see
                // a pending pause and wait again.
                this.pauser.Set();
                this.CurrentState = State.Running;
                this.ReportProgress(true);
            }
        }

        /// <summary>The wait for pause to complete.</summary>
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public void BlockIfPaused()
        {
            if (this.CanBePaused)
            {
                try
                {
                    // The event is only waited on when a pause was requested, so an unpaused
                    // worker passes straight through.
                    if (this.IsPauseRequested)
                    {
                        try
                        {
                            // The wait observes the token, so a cancel also releases a worker that
                            // is paused.
                            this.pauser.Wait(this.Token);
                        }
                        catch (ObjectDisposedException ex)
                        {
                            Sage.Diagnostics.Log.Exception(ex);
                        }
                    }
                }
                catch (OperationCanceledException exception)
                {
                    Sage.Diagnostics.Log.Exception(exception);
                    // Cancellation from this controller is logged and swallowed, so the worker can
                    // check IsCancellationRequested and stop. Any other cancellation is rethrown.
                    if (!this.IsCancellationRequested)
                    {
                        throw;
                    }
                }
            }
        }

        /// <summary>The sleep.</summary>
        /// <param name="millisecondsDelay">The milliseconds delay.</param>
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public void Sleep(int millisecondsDelay)
        {
            try
            {
                // Waiting on the token's handle ends the sleep early when cancellation is
                // requested. The caller gets no indication of which happened.
                this.Token.WaitHandle.WaitOne(millisecondsDelay);
            }
            catch (ObjectDisposedException exception)
            {
                Sage.Diagnostics.Log.Exception(exception);
            }
        }

        /// <summary>The sleep.</summary>
        /// <param name="delay">The delay between cycles when waiting.</param>
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public void Sleep(TimeSpan delay)
        {
            try
            {
                this.Token.WaitHandle.WaitOne(delay);
            }
            catch (ObjectDisposedException exception)
            {
                Sage.Diagnostics.Log.Exception(exception);
            }
        }

        /// <summary>Cancel processing immediately.</summary>
        /// <param name="throwOnFirstException">true to throw on first exception; otherwise, false.</param>
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public void Cancel(bool throwOnFirstException)
        {
            try
            {
                this.CancellationTokenSource.Cancel(throwOnFirstException);
            }
            catch (ObjectDisposedException exception)
            {
                Sage.Diagnostics.Log.Exception(exception);
            }

            this.CurrentState = State.Cancelled;
        }

        /// <summary>Schedules a cancel operation on this import session after the specified
        /// number of milliseconds.</summary>
        /// <param name="millisecondsDelay">The time span to wait before canceling this import session.</param>
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public void CancelAfter(int millisecondsDelay)
        {
            try
            {
                // The state is set to Cancelled at once, even though the token only cancels after
                // the delay.
                this.CancellationTokenSource.CancelAfter(millisecondsDelay);
            }
            catch (ObjectDisposedException exception)
            {
                Sage.Diagnostics.Log.Exception(exception);
            }

            // As above, this reports Cancelled before the scheduled cancel has happened.
            this.CurrentState = State.Cancelled;
        }

        /// <summary>Schedules a cancel operation on this import session after the specified
        /// number of milliseconds.</summary>
        /// <param name="delay">The time span to wait before canceling this import session.</param>
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public void CancelAfter(TimeSpan delay)
        {
            try
            {
                this.CancellationTokenSource.CancelAfter(delay);
            }
            catch (ObjectDisposedException exception)
            {
                Sage.Diagnostics.Log.Exception(exception);
            }

            this.CurrentState = State.Cancelled;
        }

        /// <summary>The to string.</summary>
        /// <returns>Returns a string that represents the current object.</returns>
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public override string ToString()
        {
            // The default format shows only the completed count, with thousands separators.
            return this.ToString("{Completed} completed.");
        }

        /// <summary>The to string.</summary>
        /// <param name="format">The format to use when generating the string.</param>
        /// <returns>Returns a string that represents the current object.</returns>
        /// <remarks>
        /// <![CDATA[
        ///  Progress.ToString("{Completed} completed.");
        /// ]]>
        /// </remarks>
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public string ToString(string format)
        {
            var result = format;
            // Placeholders are replaced as literal text, and any unknown placeholder is left
            // unchanged.
            result = result.Replace("{Completed}", this.Completed.ToString("N0"));
            result = result.Replace("{Total}", this.Total.ToString("N0"));
            result = result.Replace("{StartTime}", this.StartTime.TimeOfDay.ToString(@"hh\:mm\:ss"));
            result = result.Replace("{Now}", System.DateTime.Now.TimeOfDay.ToString(@"hh\:mm\:ss"));
            result = result.Replace("{Percent}", this.Percent.ToString("###0.0").PadLeft(5));
            result = result.Replace("{Estimated}", this.Estimated.ToString(@"hh\:mm\:ss"));

            // Over an hour shows hh:mm:ss, over a minute shows mm:ss, and anything else shows
            // "0:ss".
            if (this.Remaining.TotalMinutes > 60)
            {
                result = result.Replace("{Remaining}", this.Remaining.ToString(@"hh\:mm\:ss"));
            }
            else if (this.Remaining.TotalSeconds > 60)
            {
                result = result.Replace("{Remaining}", this.Remaining.ToString(@"mm\:ss"));
            }
            else
            {
                result = result.Replace("{Remaining}", this.Remaining.ToString(@"\0\:ss"));
            }

            result = result.Replace("{Information}", this.Information);
            result = result.Replace("{CurrentState}", this.CurrentState.ToString());

            return result;
        }

        /// <summary>Report progress.</summary>
        /// <param name="force"><c>true</c> if you want to force a progress report regardless of the report increment or percentage interval.</param>
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public void ReportProgress(bool force = false)
        {
            // Cancellation overrides the state directly, without going through the CurrentState
            // setter, so lastState is not updated here.
            if (this.IsCancellationRequested)
            {
                this.currentState = State.Cancelled;
                this.hasStateChanged = true;
            }

            if (force)
            {
                ((IProgress<ProgressControl>)this).Report(this);
            }
            else
            {
                if (this.Total > 0)
                {
                    // A non-forced report fires only when Completed is a multiple of
                    // Total/ReportPercentageIncrement.
                    if (this.Completed % (this.Total / this.ReportPercentageIncrement) == 0)
                    {
                        ((IProgress<ProgressControl>)this).Report(this);
                    }
                }
                else
                {
                    // With no Total, a ReportIncrement of 0 reports on every call.
                    if (this.ReportIncrement != 0)
                    {
                        if (this.Completed % this.ReportIncrement == 0)
                        {
                            ((IProgress<ProgressControl>)this).Report(this);
                        }
                    }
                    else
                    {
                        ((IProgress<ProgressControl>)this).Report(this);
                    }
                }
            }
        }

        /// <summary>Report progress.</summary>
        /// <param name="completed">The number completed.</param>
        public void ReportProgress(int completed)
        {
            // The count is replaced rather than added to, and the resulting report is still
            // throttled.
            this.Completed = completed;
            this.ReportProgress(false);
        }

        /// <summary>Report progress.</summary>
        /// <param name="information">The Information to report.</param>
        public void ReportProgress(string information)
        {
            // Setting the information always reports, ignoring throttling.
            this.Information = information;
            ((IProgress<ProgressControl>)this).Report(this);
        }

        #endregion Methods

        #region IDispose

        /// <summary>Dispose of resources used by this instance.</summary>
        public void Dispose()
        {
            // The finalizer is suppressed because Dispose has already released both the token
            // source and the pause event.
            this.Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>Dispose of any managed resource if disposeManaged is true.</summary>
        /// <param name="disposeManaged">If false, only unmanaged resources will be disposed.</param>
        protected virtual void Dispose(bool disposeManaged)
        {
            if (disposeManaged)
            {
                if (this.CancellationTokenSource != null)
                {
                    this.CancellationTokenSource.Dispose();
                }

                if (this.pauser != null)
                {
                    this.pauser.Dispose();
                }
            }
        }

        #endregion IDispose
    }
}
