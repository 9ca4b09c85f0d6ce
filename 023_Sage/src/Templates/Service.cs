/*
 * Runs a worker delegate either as a Windows service or in a console, and installs, removes,
 * starts and stops that service by running sc.exe. ServiceMain and WebAPIServiceApplicationMain
 * read the command line. The install, uninstall and completeuninstall commands go to the private
 * sc.exe helpers, other commands run the worker in the console, and a non-interactive process
 * hands a WindowsService to ServiceBase.Run. WindowsService runs the action on a pool thread and
 * shares one cancellation source and one pause/resume event with it. Stop, pause and power
 * requests, whether from the On* overrides or the public *Now methods, only change that shared
 * state, and the action sees them only through Cancelled, IsCancellationRequested,
 * CancellationToken or Sleep.
 */
namespace Sage.Templates
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Diagnostics;
    using System.IO;
    using System.Linq;
    using System.Reflection;
    using System.ServiceProcess;
    using System.Threading;
    using System.Threading.Tasks;
    using System.Windows.Forms;

    using Sage.Diagnostics;
    using Debugger = System.Diagnostics.Debugger;

    public static class Service
    {
        /// <summary>
        /// File name of the process's main module with no folder or extension, read once when the
        /// class is first used; for example C:\Svc\Host.exe gives Host.
        /// </summary>
        public static string ExecutableName = Path.GetFileNameWithoutExtension(Process.GetCurrentProcess().MainModule.FileName);
        /// <summary>
        /// Working directory captured at the start of ServiceMain or WebAPIServiceApplicationMain;
        /// it stays null until one of them runs.
        /// </summary>
        public static string CurrentDirectory { get; private set; }
        /// <summary>
        /// Optional hook run after a successful sc.exe delete on uninstall and completeuninstall;
        /// its return value replaces the exit code, so a nonzero result marks the command as failed
        /// and, for completeuninstall, keeps CustomCompleteUnInstallFunction from running.
        /// </summary>
        public static Func<int> CustomUnInstallFunction { get; set; } = null;
        /// <summary>
        /// Optional hook run only by completeuninstall, and only when the delete and
        /// CustomUnInstallFunction (if set) both returned 0; its return value becomes the command's
        /// exit code.
        /// </summary>
        public static Func<int> CustomCompleteUnInstallFunction { get; set; } = null;

        /// <summary>
        /// Service object whose control callbacks never do the work themselves: Start launches the
        /// action on a pool thread, and stop, pause and power requests only cancel the token source
        /// or open and close the pause gate that the action reads.
        /// </summary>
        public class WindowsService : ServiceBase
        {
            /// <summary>
            /// Worker delegate, called once per Start with this instance so it can reach Cancelled,
            /// Sleep and the token.
            /// </summary>
            private Action<WindowsService> action = null;
            /// <summary>
            /// Arguments captured at construction; OnStart passes these rather than the args
            /// supplied by the service control manager, so parameters given with a start request
            /// are not used.
            /// </summary>
            private string[] Arguments = null;
            private IContainer components = null;
            /// <summary>
            /// One token source for the object's lifetime; it is never replaced, so once stop or
            /// shutdown has cancelled it, a later Start hands Task.Run an already-cancelled token
            /// and the action does not run again.
            /// </summary>
            private CancellationTokenSource cancellationTokenSource = new CancellationTokenSource();
            /// <summary>
            /// Gate the worker passes through in Cancelled: set means running, reset means paused.
            /// It starts unset, so Cancelled blocks until Start opens it, and because it is an
            /// AutoResetEvent each successful wait closes it again and Cancelled must reopen it.
            /// </summary>
            private AutoResetEvent pauseResume = new AutoResetEvent(false);

            /// <summary>
            /// Only records the arguments and the action; nothing runs until Start, StartNow or the
            /// service control manager calls OnStart.
            /// </summary>
            public WindowsService(string[] args, Action<WindowsService> action)
            {
                using (new ScopeLogger("Trace"))
                {
                    this.InitializeComponent();

                    // These flags decide which requests the service control manager sends; without
                    // CanPauseAndContinue and CanHandlePowerEvent the manager would never call
                    // OnPause, OnContinue or OnPowerEvent.
                    this.CanPauseAndContinue = true;
                    this.CanShutdown = true;
                    this.CanHandlePowerEvent = true;
                    this.CanStop = true;

                    this.Arguments = args;
                    this.action = action;
                }
            }

            /// <summary>
            /// The *Now methods call the protected handlers directly, so console-mode code can
            /// drive the same start, stop, pause, continue, shutdown and power paths that the
            /// service control manager uses.
            /// </summary>
            public void StartNow()
            {
                using (new ScopeLogger("Trace"))
                {
                    this.OnStart(this.Arguments);
                }
            }

            public void StopNow()
            {
                using (new ScopeLogger("Trace"))
                {
                    this.OnStop();
                }
            }

            public void PauseNow()
            {
                using (new ScopeLogger("Trace"))
                {
                    this.OnPause();
                }
            }

            public void ContinueNow()
            {
                using (new ScopeLogger("Trace"))
                {
                    this.OnContinue();
                }
            }

            public void ShutdownNow()
            {
                using (new ScopeLogger("Trace"))
                {
                    this.OnShutdown();
                }
            }

            public void PowerEventNow(PowerBroadcastStatus powerStatus)
            {
                using (new ScopeLogger("Trace"))
                {
                    this.OnPowerEvent(powerStatus);
                }
            }

            /// <summary>
            /// Returns as soon as the worker task is queued, so the manager sees the service as
            /// started without waiting for the action.
            /// </summary>
            protected override void OnStart(string[] args)
            {
                using (new ScopeLogger("Trace"))
                {
                    Log.SetCurrentThreadName("Service control");
                    Log.Information("Service start requested.");

                    this.Start(this.Arguments);
                }
            }

            /// <summary>
            /// Returns without waiting for the action to end; the worker has to notice the
            /// cancelled token itself.
            /// </summary>
            protected override void OnStop()
            {
                using (new ScopeLogger("Trace"))
                {
                    Log.SetCurrentThreadName("Service control");
                    Log.Information("Service stop requested.");

                    // Cancel first, then set the gate: a worker blocked in Cancelled because the
                    // service is paused wakes, finds the token cancelled and gets true instead of
                    // staying parked.
                    this.cancellationTokenSource.Cancel();
                    this.pauseResume.Set();
                }
            }

            protected override void OnPause()
            {
                using (new ScopeLogger("Trace"))
                {
                    Log.SetCurrentThreadName("Service control");
                    Log.Information("Service pause requested.");

                    // The gate is closed before base.OnPause, so the worker blocks at its next
                    // Cancelled call; work between checks carries on until it reaches one.
                    this.Pause();

                    base.OnPause();
                }
            }

            protected override void OnContinue()
            {
                using (new ScopeLogger("Trace"))
                {
                    Log.SetCurrentThreadName("Service control");
                    Log.Information("Service continue requested.");

                    // Reopens the gate so a worker blocked in Cancelled continues.
                    this.Resume();

                    base.OnContinue();
                }
            }

            protected override void OnShutdown()
            {
                using (new ScopeLogger("Trace"))
                {
                    Log.SetCurrentThreadName("Service control");
                    Log.Information("Service shutdown requested.");

                    // Same cancel-then-set sequence as OnStop, so a system shutdown ends the
                    // worker the same way a stop request does.
                    this.cancellationTokenSource.Cancel();
                    this.pauseResume.Set();

                    base.OnShutdown();
                }
            }

            protected override bool OnPowerEvent(PowerBroadcastStatus powerStatus)
            {
                using (new ScopeLogger("Trace"))
                {
                    Log.SetCurrentThreadName("Service control");
                    Log.Information($"Service power event “{powerStatus}” received.");

                    // Low-battery and suspend notices pause the worker, and a failed suspend query
                    // or any resume notice reopens it; other statuses, such as a power status
                    // change, leave the state as it is.
                    switch (powerStatus)
                    {
                        case PowerBroadcastStatus.BatteryLow:
                        case PowerBroadcastStatus.QuerySuspend:
                        case PowerBroadcastStatus.Suspend:
                            this.Pause();
                            break;
                        case PowerBroadcastStatus.QuerySuspendFailed:
                        case PowerBroadcastStatus.ResumeAutomatic:
                        case PowerBroadcastStatus.ResumeCritical:
                        case PowerBroadcastStatus.ResumeSuspend:
                            this.Resume();
                            break;
                    }

                    // The base result is the answer returned to the manager, including for
                    // QuerySuspend.
                    return base.OnPowerEvent(powerStatus);
                }
            }

            /// <summary>
            /// Opens the gate and then runs the action on the thread pool; the task is neither
            /// awaited nor stored, so Start returns at once and nothing here waits for the action
            /// to finish.
            /// </summary>
            internal void Start(string[] args)
            {
                using (new ScopeLogger("Trace"))
                {
                    // Must come before the task: the gate is created unset, and a worker that
                    // called Cancelled before this would block.
                    this.pauseResume.Set();

                    // The token only keeps the delegate from starting if it is already cancelled;
                    // once the action is running, cancellation reaches it only through its own
                    // checks.
                    Task.Run(() =>
                    {
                        Log.SetCurrentThreadName("Main Service Thread");
                        // Exceptions thrown by the action are logged here. The unhandled-exception
                        // handlers registered in ServiceMain do not see them.
                        try
                        {
                            this.action(this);
                        }
                        catch (Exception ex)
                        {
                            Log.Exception(ex);
                        }
                        return;
                    }, this.cancellationTokenSource.Token);
                }
            }

            /// <summary>
            /// Blocked until able to process.  Returns true if service is canceled.
            /// </summary>
            public bool Cancelled()
            {
                // Blocks while paused. WaitOne on the auto-reset event resets it on return, so Set
                // opens it again; without that, the next Cancelled call or another waiting thread
                // would block even though the service is running.
                this.pauseResume.WaitOne();
                this.pauseResume.Set();
                // Example: paused and then stopped, OnStop cancels and sets the gate, WaitOne
                // returns, and this yields true.
                return this.IsCancellationRequested;
            }
            /// <summary>
            /// Determine if the service should continue to run or should shut down.  This method does
            /// not block.  If you need to wait until resumed, use the Cancelled() method instead.
            /// </summary>
            public bool IsCancellationRequested => this.cancellationTokenSource.Token.IsCancellationRequested;
            /// <summary>
            /// Expose the cancellation token to allow for a more natural way to check for cancellation.
            /// </summary>
            public CancellationToken CancellationToken => this.cancellationTokenSource.Token;
            /// <summary>
            /// Allow to wait for a period of time, while still being responsive to
            /// cancellation requests.  Use instead of Sleep().
            /// </summary>
            public void Sleep(int milliseconds)
            {
                // Returns early when the token is cancelled, otherwise after the timeout; it
                // returns nothing, so check IsCancellationRequested afterwards. Timeout.Infinite
                // (-1) waits until cancellation, other negative values throw
                // ArgumentOutOfRangeException, and a pause does not end the wait.
                this.cancellationTokenSource.Token.WaitHandle.WaitOne(milliseconds);
            }
            public void WaitForTermination()
            {
                // Blocks the calling thread for good; cancellation does not release it.
                Thread.Sleep(Timeout.Infinite);
            }

            private void Pause()
            {
                using (new ScopeLogger("Trace"))
                {
                    // Resetting blocks the worker only at its next Cancelled call;
                    // IsCancellationRequested and Sleep do not look at this gate.
                    this.pauseResume.Reset();
                    Log.Information("Service paused.");

                    // Runs on the thread that delivered the pause request, after the gate is
                    // closed.
                    this.PauseAction?.Invoke();
                }
            }

            /// <summary>
            /// Optional callbacks invoked after the gate changes: on pause, including the
            /// low-battery and suspend events, and on resume, including the resume power events.
            /// </summary>
            public Action PauseAction { get; set; }
            public Action ResumeAction { get; set; }

            private void Resume()
            {
                using (new ScopeLogger("Trace"))
                {
                    this.pauseResume.Set();
                    Log.Information("Service resumed.");

                    this.ResumeAction?.Invoke();
                }
            }

            /// <summary>
            /// The token source and gate are disposed on every call, but components only when
            /// disposing is true; after this, Cancelled, Sleep, IsCancellationRequested and
            /// CancellationToken on this instance throw ObjectDisposedException.
            /// </summary>
            protected override void Dispose(bool disposing)
            {
                using (new ScopeLogger("Trace"))
                {
                    this.cancellationTokenSource.Dispose();
                    this.pauseResume.Dispose();

                    if (disposing && (this.components != null))
                        this.components.Dispose();
                    base.Dispose(disposing);
                }
            }

            /// <summary>
            /// Sets a fixed ServiceName that is not taken from the serviceName passed to
            /// ServiceMain.
            /// </summary>
            private void InitializeComponent()
            {
                using (new ScopeLogger("Trace"))
                {
                    this.components = new System.ComponentModel.Container();
                    this.ServiceName = "Service1";
                }
            }
        }

        /// <summary>
        /// Assigned only in the console branches, to the instance being run, so other code can
        /// reach StartNow, StopNow and the rest; the ServiceBase.Run path never assigns it.
        /// </summary>
        public static WindowsService WindowsServiceForInteractiveControl { get; set; }

        /// <summary>
        /// Product version, creation time and last write time of the file holding this assembly,
        /// logged at start-up; that file need not be the process executable named in
        /// ExecutableFileName.
        /// </summary>
        public static readonly string Version = FileVersionInfo.GetVersionInfo(Assembly.GetExecutingAssembly().Location).ProductVersion;
        /// <summary>
        /// Full path of the process's main module; InstallService puts it in binPath, so the
        /// installed service runs this same executable.
        /// </summary>
        public static string ExecutableFileName = Process.GetCurrentProcess().MainModule.FileName;
        private static readonly DateTime ExecutableCreationTime = File.GetCreationTime(Assembly.GetExecutingAssembly().Location);
        private static readonly DateTime ExecutableModificationTime = File.GetLastWriteTime(Assembly.GetExecutingAssembly().Location);

        /// <summary>
        /// Entry point for a host with a fixed service identity: args[0] picks install, uninstall,
        /// completeuninstall or debug, and any other word runs the worker in the console. argCount
        /// is the smallest args length, command included, that install accepts. The return value is
        /// the sc.exe or hook exit code, -2 when a console gets no arguments, and -1 for usage
        /// errors, caught exceptions and after ServiceBase.Run returns.
        /// </summary>
        public static int ServiceMain(string serviceName,
                                      string serviceDisplayName,
                                      string serviceDescription,
                                      string usage,
                                      int argCount,
                                      string[] args,
                                      Action<WindowsService> action,
                                      bool forceUserInteractive = false)
        {
            using (new ScopeLogger("Trace"))
            {
                // Stays -1 unless a branch sets it, and that is what the non-interactive path
                // returns once ServiceBase.Run comes back.
                var returnCode = -1;

                try
                {
                    Log.SetCurrentThreadName("Main");

                    CurrentDirectory = Environment.CurrentDirectory;

                    Log.Information($"Command line: “{Environment.CommandLine}”");
                    Log.Information($"{ExecutableFileName}\nPID: {Process.GetCurrentProcess().Id}\nVersion: {Version}\nCreation Time: {ExecutableCreationTime}\nModification Time: {ExecutableModificationTime}");
                    Log.OpenLogFile(false);

                    // Its finally removes both handlers even when a command returns early.
                    try
                    {
                        // Both handlers log and call Application.Exit; they do not see exceptions
                        // the worker task catches for itself.
                        Application.ThreadException += Application_ThreadException;
                        AppDomain.CurrentDomain.UnhandledException += CurrentDomain_UnhandledException;

                        // Add the following code to go ahead and call your handler.
                        Application.SetUnhandledExceptionMode(UnhandledExceptionMode.CatchException, true);

                        // A console session, or forceUserInteractive, reads commands; otherwise
                        // the process was started by the service control manager.
                        if (Environment.UserInteractive || forceUserInteractive)
                        {
                            if (args.Length == 0)
                            {
                                // In a console, no arguments gives usage and -2, unlike the -1 of
                                // other usage errors.
                                Console.WriteLine(usage);
                                Log.Information(usage);
                                returnCode = -2;
                                return returnCode;
                            }

                            // Lower-cased, so Install, INSTALL and install all match.
                            var cmd = args[0].ToLowerInvariant();
                            switch (cmd)
                            {
                                case "install":
                                    // Example: with argCount 3, install plus one more argument
                                    // prints usage and returns -1, while install plus two more
                                    // proceeds.
                                    if (args.Length < argCount)
                                    {
                                        Console.WriteLine(usage);
                                        Log.Information(usage);
                                        returnCode = -1;
                                        return returnCode;
                                    }

                                    Log.Information($"Installing service: “{serviceName}”...");
                                    // there can be multiple services that use the same executable,
                                    //   do not assume that there are no additional installed services
                                    StopService(serviceName);
                                    // The stop and delete results are ignored, so installing over
                                    // a missing service still reaches the create step; the stop
                                    // also waits up to 30 seconds for an old service to reach
                                    // Stopped before it is deleted.
                                    UninstallService(serviceName);

                                    // Everything after the command becomes part of binPath, each
                                    // value quoted. The service is started only when create
                                    // succeeds, and the start exit code is the result; a failed
                                    // create leaves the default -1 rather than the sc.exe code.
                                    if (InstallService(serviceName, serviceDisplayName, serviceDescription, FormatParameters(args)) == 0)
                                    {
                                        returnCode = StartService(serviceName);
                                        if (returnCode == 0)
                                            Log.Information($"   Successfully installed service: “{serviceName}”.");
                                        else
                                            Log.Error($"   Failed to installed service: “{serviceName}”.");

                                    }
                                    return returnCode;
                                case "uninstall":
                                    // The stop result is ignored; the delete exit code decides
                                    // whether CustomUnInstallFunction runs.
                                    StopService(serviceName);

                                    returnCode = UninstallService(serviceName);
                                    if (returnCode == 0 &&
                                        CustomUnInstallFunction != null)
                                    {
                                        returnCode = CustomUnInstallFunction();
                                    }
                                    return returnCode;
                                // Each step runs only while the exit code is still 0, and the
                                // first nonzero code is what the command returns; with no hooks
                                // set it behaves exactly like uninstall.
                                case "completeuninstall":
                                    {
                                        StopService(serviceName);

                                        returnCode = UninstallService(serviceName);
                                        if (returnCode == 0)
                                        {
                                            if (CustomUnInstallFunction != null)
                                            {
                                                returnCode = CustomUnInstallFunction();
                                            }

                                            if (returnCode == 0 &&
                                                CustomCompleteUnInstallFunction != null)
                                            {
                                                returnCode = CustomCompleteUnInstallFunction();
                                            }
                                        }
                                    }

                                    return returnCode;
                                case "debug":
                                    // Debug runs only under an attached debugger or when forced;
                                    // otherwise usage is shown and -1 returned.
                                    if (Debugger.IsAttached || forceUserInteractive)
                                    {
                                        // Remove the command effecting the Startup Parameters
                                        args = args.Skip(1).ToArray();

                                        // Thread.Sleep(Timeout.Infinite) keeps this thread here
                                        // for good while the action runs on the pool thread
                                        // started by Start, so this path never leaves the using
                                        // block.
                                        using (var service = new WindowsService(args, action))
                                        {
                                            WindowsServiceForInteractiveControl = service;
                                            service.Start(args);

                                            // hold this console window open
                                            Thread.Sleep(Timeout.Infinite);
                                        }
                                    }
                                    else
                                    {
                                        Console.WriteLine(usage);
                                        Log.Information(usage);
                                        returnCode = -1;
                                    }
                                    break;
                                default:
                                    // Unlike debug, the whole argument list, args[0] included,
                                    // reaches the action.
                                    if (Debugger.IsAttached || forceUserInteractive)
                                    {
                                        using (var service = new WindowsService(args, action))
                                        {
                                            WindowsServiceForInteractiveControl = service;
                                            service.Start(args);

                                            // hold this console window open
                                            Thread.Sleep(Timeout.Infinite);
                                        }
                                    }
                                    else
                                    {
                                        Console.WriteLine(usage);
                                        Log.Information(usage);
                                        returnCode = -1;
                                    }
                                    break;
                            }
                        }
                        else
                        {
                            // Blocks until the service stops. The args given to WindowsService are
                            // the process command line, which for an installed service holds the
                            // quoted parameters stored in binPath.
                            ServiceBase.Run(new ServiceBase[] { new WindowsService(args, action) });
                        }
                    }
                    catch (Exception ex)
                    {
                        // Exceptions from the commands and from ServiceBase.Run end up here with
                        // -1.
                        Log.Exception(ex);
                        returnCode = -1;
                    }
                    finally
                    {
                        // Removing the handlers keeps repeated calls to the entry points from
                        // stacking subscriptions.
                        AppDomain.CurrentDomain.UnhandledException -= CurrentDomain_UnhandledException;
                        Application.ThreadException -= Application_ThreadException;
                    }
                }
                catch (Exception ex)
                {
                    // Covers the start-up logging and log-file opening, which run before the
                    // handlers are registered.
                    Log.Exception(ex);
                    returnCode = -1;
                }

                return returnCode;
            }
        }

        /// <summary>
        /// Variant where the service identity comes from the command line: install takes a name,
        /// display name, description and at least one argument for the service, while uninstall and
        /// completeuninstall take only the name. Too few arguments returns -2 without printing
        /// anything, and an empty command line runs the worker in the console instead of showing
        /// usage.
        /// </summary>
        public static int WebAPIServiceApplicationMain(string[] args,
                                                       Action<WindowsService> action,
                                                       bool forceUserInteractive = false)
        {
            using (new ScopeLogger("Trace"))
            {
                var returnCode = -1;

                try
                {
                    Log.SetCurrentThreadName("Main");

                    CurrentDirectory = Environment.CurrentDirectory;

                    Log.Information($"Command line: “{Environment.CommandLine}”");
                    Log.Information($"{ExecutableFileName}\nPID: {Process.GetCurrentProcess().Id}\nVersion: {Version}\nCreation Time: {ExecutableCreationTime}\nModification Time: {ExecutableModificationTime}");
                    Log.OpenLogFile(false);

                    try
                    {
                        Application.ThreadException += Application_ThreadException;
                        AppDomain.CurrentDomain.UnhandledException += CurrentDomain_UnhandledException;

                        // Add the following code to go ahead and call your handler.
                        Application.SetUnhandledExceptionMode(UnhandledExceptionMode.CatchException, true);

                        if (Environment.UserInteractive || forceUserInteractive)
                        {
                            // Stays empty when there are no arguments, which falls through to the
                            // default branch.
                            var cmd = string.Empty;
                            if (args.Length > 0)
                                cmd = args[0].ToLowerInvariant();

                            switch (cmd)
                            {
                                case "install":
                                    // Example: install, Svc, My Svc, Does work, --port, 80 gives
                                    // serviceArgs --port and 80, installed as a binPath of the
                                    // quoted executable path followed by the quoted --port and 80;
                                    // with only four items the command returns -2.
                                    if (args.Length < 5)
                                    {
                                        returnCode = -2;
                                        return returnCode;
                                    }
                                    else
                                    {
                                        var serviceName = args[1];
                                        var serviceDisplayName = args[2];
                                        var serviceDescription = args[3];
                                        var serviceArgs = args.Skip(4).ToArray();

                                        Log.Information($"Installing service: “{serviceName}”...");
                                        StopService(serviceName);
                                        // Same stop, delete, create and start sequence as
                                        // ServiceMain, with the stop and delete results ignored in
                                        // the same way.
                                        UninstallService(serviceName);

                                        if (InstallService(serviceName, serviceDisplayName, serviceDescription, FormatServiceParameters(serviceArgs)) == 0)
                                        {
                                            returnCode = StartService(serviceName);
                                            if (returnCode == 0)
                                                Log.Information($"   Successfully installed service: “{serviceName}”.");
                                            else
                                                Log.Error($"   Failed to installed service: “{serviceName}”.");

                                        }
                                    }
                                    return returnCode;
                                case "uninstall":
                                    // Only args[1] is used; any further arguments are ignored.
                                    if (args.Length < 2)
                                    {
                                        returnCode = -2;
                                        return returnCode;
                                    }
                                    else
                                    {
                                        var serviceName = args[1];

                                        StopService(serviceName);

                                        returnCode = UninstallService(serviceName);
                                        if (returnCode == 0 &&
                                            CustomUnInstallFunction != null)
                                        {
                                            returnCode = CustomUnInstallFunction();
                                        }
                                    }
                                    
                                    return returnCode;
                                case "completeuninstall":
                                    if (args.Length < 2)
                                    {
                                        returnCode = -2;
                                        return returnCode;
                                    }
                                    else
                                    {
                                        var serviceName = args[1];

                                        StopService(serviceName);

                                        returnCode = UninstallService(serviceName);
                                        if (returnCode == 0)
                                        {
                                            if (CustomUnInstallFunction != null)
                                            {
                                                returnCode = CustomUnInstallFunction();
                                            }

                                            if (returnCode == 0 &&
                                                CustomCompleteUnInstallFunction != null)
                                            {
                                                returnCode = CustomCompleteUnInstallFunction();
                                            }
                                        }
                                    }
                                    return returnCode;
                                default:
                                    // Unlike ServiceMain, no debugger or force flag is checked:
                                    // any unrecognised command, or none, runs the action in the
                                    // console with the full argument list, and this thread then
                                    // sleeps for good.
                                    using (var service = new WindowsService(args, action))
                                    {
                                        WindowsServiceForInteractiveControl = service;
                                        service.Start(args);

                                        // hold this console window open
                                        Thread.Sleep(Timeout.Infinite);
                                    }
                                    break;
                            }

                            string usage = "";
                            Console.WriteLine(usage);
                            Log.Information(usage);
                            returnCode = -1;
                        }
                        else
                        {
                            // As in ServiceMain, the action receives the process command line,
                            // that is the serviceArgs saved in binPath at install.
                            ServiceBase.Run(new ServiceBase[] { new WindowsService(args, action) });
                        }
                    }
                    catch (Exception ex)
                    {
                        Log.Exception(ex);
                        returnCode = -1;
                    }
                    finally
                    {
                        AppDomain.CurrentDomain.UnhandledException -= CurrentDomain_UnhandledException;
                        Application.ThreadException -= Application_ThreadException;
                    }
                }
                catch (Exception ex)
                {
                    Log.Exception(ex);
                    returnCode = -1;
                }

                return returnCode;
            }
        }

        private static bool GetExeInfo(string filename, out string serviceName, out string serviceDisplayName, out string serviceDescription)
        {
            var bResult = false;
            serviceName = serviceDisplayName = serviceDescription = string.Empty;

            // Set the default value
            serviceName = Path.GetFileNameWithoutExtension(filename);
            if (File.Exists(filename))
            {
                var fileInfo = FileVersionInfo.GetVersionInfo(filename);
                if (string.IsNullOrEmpty(fileInfo.InternalName) == false)
                    serviceName = fileInfo.InternalName;
                if (string.IsNullOrEmpty(fileInfo.FileDescription) == false)
                    serviceDescription = fileInfo.FileDescription;
                if (string.IsNullOrEmpty(fileInfo.InternalName) == false)
                    serviceDisplayName = fileInfo.InternalName;

                bResult = true;
            }
            return bResult;
        }

        /// <summary>
        /// Skips args[0], the command word, and wraps each remaining argument in backslash-escaped
        /// quotes, so a b and c become \"a b\" and \"c\" as literal text. Nested inside the quoted
        /// binPath value, each argument then keeps its own quotes and spaces in the stored command
        /// line.
        /// </summary>
        private static string[] FormatParameters(string[] args)
        {
            using (new ScopeLogger("Trace"))
            {
                var parameters = new List<string>();
                for (var i = 1; i < args.Length; i++)
                {
                    parameters.Add($"\\\"{args[i]}\\\"");
                }
                return parameters.ToArray();
            }
        }
        /// <summary>
        /// Same quoting as FormatParameters, but every element is kept, because the caller has
        /// already removed the command and identity arguments.
        /// </summary>
        private static string[] FormatServiceParameters(string[] args)
        {
            using (new ScopeLogger("Trace"))
            {
                var parameters = new List<string>();
                for (var i = 0; i < args.Length; i++)
                {
                    parameters.Add($"\\\"{args[i]}\\\"");
                }
                return parameters.ToArray();
            }
        }

        /// <summary>
        /// Handle unhandled exceptions with main UI thread.
        /// </summary>
        /// <param name="sender">Sender.</param>
        /// <param name="e">Event args.</param>
        private static void CurrentDomain_UnhandledException(object sender, UnhandledExceptionEventArgs e)
        {
            using (new ScopeLogger("Trace"))
            {
                // ExceptionObject may be something other than an Exception, in which case nothing
                // is logged and Exit is not called.
                if (e != null && e.ExceptionObject != null)
                {
                    var ex = e.ExceptionObject as Exception;
                    if (ex != null)
                    {
                        Log.Exception(ex);
                        // This handler does not stop the runtime from terminating the process when
                        // e.IsTerminating is true; it gets the chance to log first.
                        Application.Exit();
                    }
                }
            }
        }

        /// <summary>
        /// Receives exceptions from Windows Forms UI threads, routed here by
        /// SetUnhandledExceptionMode(CatchException) in the entry points; it logs them and asks the
        /// message loops to close.
        /// </summary>
        private static void Application_ThreadException(object sender, ThreadExceptionEventArgs e)
        {
            using (new ScopeLogger("Trace"))
            {
                if (e != null && e.Exception != null)
                {
                    Log.Exception(e.Exception);
                    Application.Exit();
                }
            }
        }


        /// <summary>
        /// Runs sc.exe up to three times, first create and then description and failure only if
        /// create returned 0. Only the create exit code is returned, and failures of the later two
        /// steps are logged as warnings.
        /// </summary>
        private static int InstallService(string ServiceName, string ServiceDisplayName, string ServiceDescription, string[] parameters)
        {
            using (new ScopeLogger("Trace"))
            {
                var returnCode = -1;
                // The ‴ marks are placeholders that Replace turns into double quotes, so the
                // verbatim string needs no doubled quotes, and \‴ becomes \" so the executable
                // path stays quoted inside the quoted binPath. Example: create "Svc" binPath=
                // "\"C:\Svc\Host.exe\" \"x\"" DisplayName= "My Svc" start= auto. sc.exe needs the
                // space after each option=. Both output streams are redirected and shell execute
                // is off so GetOutput can read them.
                var startInfo = new ProcessStartInfo("sc.exe")
                {
                    Arguments = $@"create ‴{ServiceName}‴ binPath= ‴\‴{ExecutableFileName}\‴ {String.Join(" ", parameters)}‴ DisplayName= ‴{ServiceDisplayName}‴ start= auto".Replace(@"‴", @""""),
                    CreateNoWindow = true,
                    WindowStyle = ProcessWindowStyle.Hidden,
                    RedirectStandardError = true,
                    RedirectStandardOutput = true,
                    UseShellExecute = false,
                };

                Log.Information($"Creating service “{ServiceName}” using sc.exe {startInfo.Arguments}");

                // Create service
                using (var sc = Process.Start(startInfo))
                {
                    // Waits with no time limit before reading the output and the exit code.
                    sc.WaitForExit();

                    Tuple<string, string> sts = GetOutput(sc);

                    returnCode = sc.ExitCode;
                    if (returnCode == 0)
                        Log.Information($"   Successfully created service “{ServiceName}”.");
                    else
                        Log.Error($"   Failed to create service “{ServiceName}”.\r\nExit Code: {returnCode}\r\nOutput: {sts.Item1}\r\nError: {sts.Item2}");
                }

                // Add description to service
                if (returnCode == 0)
                {
                    // Reuses the same start settings with only the arguments changed.
                    startInfo.Arguments = $"description \"{ServiceName}\" \"{ServiceDescription}\"";

                    Log.Information($"Setting service description for “{ServiceName}” using sc.exe {startInfo.Arguments}");

                    using (var sc = Process.Start(startInfo))
                    {
                        sc.WaitForExit();

                        Tuple<string, string> sts = GetOutput(sc);

                        var exitCode = sc.ExitCode;
                        if (exitCode == 0)
                            Log.Information($"   Successfully set service description for “{ServiceName}”.");
                        else
                            Log.Warning($"   Failed to set service description for “{ServiceName}”.\r\nExit Code: {exitCode}.\r\nOutput: {sts.Item1}\r\nError: {sts.Item2}");
                    }
                }

                // Add auto-restart options to service - in case of a crash, restart app in 1 minute.
                if (returnCode == 0)
                {
                    // restart/60000 is a single restart action with a 60000 ms delay, and reset=
                    // INFINITE sets the period for resetting the failure count.
                    startInfo.Arguments = $"failure \"{ServiceName}\" reset= INFINITE actions= restart/60000";

                    Log.Information($"Setting service recovery options for “{ServiceName}” using sc.exe {startInfo.Arguments}");

                    using (var sc = Process.Start(startInfo))
                    {
                        sc.WaitForExit();

                        Tuple<string, string> sts = GetOutput(sc);

                        var exitCode = sc.ExitCode;
                        if (exitCode == 0)
                            Log.Information($"   Successfully set service recovery options for “{ServiceName}”.");
                        else
                            Log.Warning($"   Failed to set service recovery options for “{ServiceName}”.\r\nExit Code: {exitCode}.\r\nOutput: {sts.Item1}\r\nError: {sts.Item2}");
                    }
                }

                // Nonzero means create failed and the description and recovery steps were skipped.
                return returnCode;
            }
        }
        /// <summary>
        /// Runs sc delete and returns its exit code, logging the output and error text when it is
        /// nonzero; a service that is not installed gives a nonzero code.
        /// </summary>
        private static int UninstallService(string ServiceName)
        {
            using (new ScopeLogger("Trace"))
            {
                var startInfo = new ProcessStartInfo("sc.exe")
                {
                    Arguments = $@"delete ""{ServiceName}""",
                    CreateNoWindow = true,
                    WindowStyle = ProcessWindowStyle.Hidden,
                    RedirectStandardError = true,
                    RedirectStandardOutput = true,
                    UseShellExecute = false,
                };

                Log.Information($"Deleting service “{ServiceName}” using sc.exe {startInfo.Arguments}");

                using (var sc = Process.Start(startInfo))
                {
                    sc.WaitForExit();

                    Tuple<string, string> sts = GetOutput(sc);

                    var returnCode = sc.ExitCode;
                    if (returnCode == 0)
                        Log.Information($"   Successfully deleted service “{ServiceName}”.");
                    else
                        Log.Error($"   Failed to delete service “{ServiceName}”.\r\nExit Code: {returnCode}.\r\nOutput: {sts.Item1}\r\nError: {sts.Item2}");

                    return sc.ExitCode;
                }
            }
        }
        /// <summary>
        /// Sends sc stop, waits through WaitForServiceStopped whether or not the command succeeded,
        /// and returns the sc.exe exit code; an already stopped or missing service gives a nonzero
        /// code, which the callers ignore.
        /// </summary>
        private static int StopService(string ServiceName)
        {
            using (new ScopeLogger("Trace"))
            {
                var startInfo = new ProcessStartInfo("sc.exe")
                {
                    Arguments = $@"stop ""{ServiceName}""",
                    CreateNoWindow = true,
                    WindowStyle = ProcessWindowStyle.Hidden,
                    RedirectStandardError = true,
                    RedirectStandardOutput = true,
                    UseShellExecute = false,
                };

                Log.Information($"Stopping service “{ServiceName}” using sc.exe {startInfo.Arguments}");

                using (var sc = Process.Start(startInfo))
                {
                    sc.WaitForExit();

                    Tuple<string, string> sts = GetOutput(sc);

                    var returnCode = sc.ExitCode;
                    if (returnCode == 0)
                        Log.Information($"   Successfully stopped service “{ServiceName}”.");
                    else
                        Log.Error($"   Failed to stop service “{ServiceName}”.\r\nExit Code: {returnCode}\r\nOutput: {sts.Item1}\r\nError: {sts.Item2}");

                    // sc stop returns once the request is sent, while the service may still be
                    // stopping, so the delete that follows in the callers could otherwise run
                    // against a service that has not stopped yet.
                    WaitForServiceStopped(ServiceName);
                    return sc.ExitCode;
                }
            }
        }

        /// <summary>
        /// Polls through ServiceController for up to 30 seconds; exception types the filter does
        /// not name, such as the ArgumentException for an invalid name, still reach the caller.
        /// </summary>
        private static void WaitForServiceStopped(string ServiceName)
        {
            try
            {
                using (var controller = new ServiceController(ServiceName))
                {
                    controller.WaitForStatus(ServiceControllerStatus.Stopped, TimeSpan.FromSeconds(30));
                }
            }
            catch (Exception ex) when (ex is InvalidOperationException || ex is System.ServiceProcess.TimeoutException)
            {
                // The service does not exist, or did not stop in time; the install goes on as before.
            }
        }

        /// <summary>
        /// Runs sc start and returns its exit code. A 0 means sc.exe accepted the start; inside the
        /// service process the action is then launched asynchronously by Start.
        /// </summary>
        private static int StartService(string ServiceName)
        {
            using (new ScopeLogger("Trace"))
            {
                var startInfo = new ProcessStartInfo("sc.exe")
                {
                    Arguments = $"start \"{ServiceName}\"",
                    CreateNoWindow = true,
                    WindowStyle = ProcessWindowStyle.Hidden,
                    RedirectStandardError = true,
                    RedirectStandardOutput = true,
                    UseShellExecute = false,
                };

                Log.Information($"Starting service “{ServiceName}” with sc.exe {startInfo.Arguments}");

                using (var sc = Process.Start(startInfo))
                {
                    sc.WaitForExit();

                    Tuple<string, string> sts = GetOutput(sc);

                    var returnCode = sc.ExitCode;
                    if (returnCode == 0)
                        Log.Information($"   Successfully started service “{ServiceName}”.");
                    else
                        Log.Error($"   Failed to start service “{ServiceName}”.\r\nExit Code: {returnCode}\r\nOutput: {sts.Item1}\r\nError: {sts.Item2}");

                    return sc.ExitCode;
                }
            }
        }

        /// <summary>
        /// Reads standard error to the end and then standard output, after the caller's
        /// WaitForExit, and returns them as a pair: Item1 is standard output and Item2 standard
        /// error, the reverse of the read order. Disposing the readers closes the process's
        /// redirected streams.
        /// </summary>
        private static Tuple<string,string> GetOutput(Process sc)
        {
            using (new ScopeLogger("Trace"))
            {
                var error = string.Empty;
                using (var sr = sc.StandardError)
                {
                    error = sr.ReadToEnd();
                }

                var output = string.Empty;
                using (var sr = sc.StandardOutput)
                {
                    output = sr.ReadToEnd();
                }

                var result = new Tuple<string, string>(output, error);
                return result;
            }

        }
    }
}
