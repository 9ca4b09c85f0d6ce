using System;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;

using Sage.Diagnostics;

namespace Sage.Templates {
	using Debugger = System.Diagnostics.Debugger;
	using Environment = System.Environment;
	/// <summary>
	/// Defines methods and fields that are useful for console-based executatables (e.g., CLI utilities).
	/// </summary>
	public static class ConsoleExecuatable {

		/// <summary>
		/// The “ready” semaphore held by this process once it is up and running.
		/// </summary>
		private static Semaphore readySem = null;

		/// <summary>
		/// The console control handler, kept referenced so that native code can call it for the life of the process.
		/// </summary>
		private static HandlerRoutine signalHandler = null;

		/// <summary>
		/// The name of this executable (not including the “.exe”).
		/// </summary>
		public static readonly string ExecutableName = Path.GetFileNameWithoutExtension(Process.GetCurrentProcess().MainModule.FileName);

		/// <summary>
		/// The filename of this executable (including the “.exe”).
		/// </summary>
		public static readonly string ExecutableFileName = Process.GetCurrentProcess().MainModule.FileName;

		/// <summary>
		/// The process ID of this executable.
		/// </summary>
		public static readonly int PID = Process.GetCurrentProcess().Id;

		/// <summary>
		/// The version of this executatable (major.minor.build).
		/// </summary>
		public static readonly string Version = FileVersionInfo.GetVersionInfo(Assembly.GetExecutingAssembly().Location).ProductVersion;

		/// <summary>
		/// The date and time that the executatable was created.
		/// </summary>
		public static readonly DateTime ExecutableCreationTime = File.GetCreationTime(Assembly.GetExecutingAssembly().Location);

		/// <summary>
		/// The date and time that the executatable was last modified.
		/// </summary>
		public static readonly DateTime ExecutableModificationTime = File.GetLastWriteTime(Assembly.GetExecutingAssembly().Location);

		/// <summary>
		/// A string containing the standard exit codes for the process.
		/// </summary>
		public static readonly string StandardResultCodes =
			" 0 = Success\r\n" +
			"-1 = Failure\r\n" +
			"-2 = Usage information displayed\r\n";

		/// <summary>
		/// A string containing a warning about double-quotation marks (which frequently cause troubles when copied/pasted allowed in spreadsheets
		/// correcceted by word processes, such that the ASCII 34 quotes [ASCII dec 34, UTF-8 hex 22, UTF-16 hex 0022] used on the command line
		/// have been turned into Unicode quotes [Unicode hex 201C and 201D]).
		/// </summary>
		public static readonly string QuoteWarning = "Note that all of the double-quotation marks in the command syntax are ASCII 34 (\").\r\n" +
						"None are turned quotation marks (Unicode 0x201C “ or Unicode 0x201D ”).\r\n" +
						"Be careful when copying from Microsoft Word, Outlook, or Teams\r\n" +
						"(all of which may automatically change double-quotation marks into turned quotation marks).";

		/// <summary>
		/// An optional method desired to run BEFORE a signal-intercept action is executed.
		/// </summary>
		public static Action PreSignalInterceptAction = null;

		/// <summary>
		/// An optional Action which is performed when CTRL+C is pressed.
		/// </summary>
		public static Action CtrlCAction = null;

		/// <summary>
		/// An optional Action which is performed when CTRL+Break is pressed.
		/// </summary>
		public static Action CtrlBreakAction = null;

		/// <summary>
		/// An optional Action which is performed when intercepting a close event.
		/// </summary>
		public static Action CloseEventAction = null;

		/// <summary>
		/// An optional Action which is performed when intercepting a log-off event.
		/// </summary>
		public static Action LogOffEventAction = null;

		/// <summary>
		/// An optional Action which is performed when intercepting a shutdown event.
		/// </summary>
		public static Action ShutdownEventAction = null;

		/// <summary>
		/// An optional Action which is performed when intercepting an unknown signal.
		/// </summary>
		public static Action UnknownSignalAction = null;

		/// <summary>
		/// An optional method desired to run AFTER a signal-intercept action is executed.
		/// </summary>
		public static Action PostSignalInterceptAction = null;

		/// <summary>
		/// Lets us cancel the progress of this executatable (such as if a CTRL+C is pressed).
		/// </summary>
		private static CancellationTokenSource cancellationTokenSource = new CancellationTokenSource();

		/// <summary>
		/// Carries out the main method of a console-based executable, performing some standard processing beforehand,
		/// and some more after.
		/// </summary>
		/// <param name="args">The command-line arguments.</param>
		/// <param name="main">The main method to run (of the form <code>Func&lt;int&gt; main</code>).   The main method takes
		/// no parameters (including the <paramref name="args"/>) because those should already be accessible statically somewhere).
		/// It must return an integer result code.</param>
		/// <param name="logCommandLine">True to also log the invocation command line (including path).</param>
		/// <returns>0 on successful execution, -1 on other exceptions.</returns>
		public static int ConsoleMain(string[] args, Func<int> main, bool logCommandLine = true) {
			try {
				// UTF-8 output lets the turned quotation marks used in the messages show
				// correctly.
				Console.OutputEncoding = System.Text.Encoding.UTF8;
				Log.SetCurrentThreadName("Main");
				// The directory is captured once at start-up, before main can change
				// Environment.CurrentDirectory.
				CurrentDirectory = Environment.CurrentDirectory;

				// This is registered before main runs, so signals that arrive while main runs
				// reach SignalInterceptor.
				signalHandler = new HandlerRoutine(SignalInterceptor);
				SetConsoleCtrlHandler(signalHandler, true);
				try {
					using(new ScopeLogger("Trace")) {

						if(logCommandLine) {
							Log.Information("Command line: “" + Environment.CommandLine + "”");
						}
						Log.Information($"Filename: “{ExecutableFileName}”\nPID: {PID}\nVersion: {Version}\nCreation Time: {ExecutableCreationTime}\nModification Time: {ExecutableModificationTime}");
						Log.OpenLogFile(false);

						Application.ThreadException += Application_ThreadException;
						AppDomain.CurrentDomain.UnhandledException += CurrentDomain_UnhandledException;

						// CatchException sends Windows Forms UI-thread exceptions to
						// Application.ThreadException instead of the default dialog. It must be
						// set before any control is created.
						Application.SetUnhandledExceptionMode(UnhandledExceptionMode.CatchException, true);


						int result = main();

						Log.Information($"Process {Process.GetCurrentProcess().Id} terminating.");
						return result;
					}
				} finally {
					AppDomain.CurrentDomain.UnhandledException -= CurrentDomain_UnhandledException;
					Application.ThreadException -= Application_ThreadException;
				}

			} catch(Exception ex) {
				// Exceptions from main and from the setup steps end up here and give -1
				// (ReturnCode.Failure).
				Log.Exception(ex);
				WriteError(ex.ToString());
				return -1;
			}
		}

		/// <summary>
		/// SetConsoleCtrlHandler
		/// </summary>
		[DllImport("Kernel32")]
		private static extern bool SetConsoleCtrlHandler(HandlerRoutine Handler, bool Add);

		/// <summary>
		/// HandlerRoutine
		/// </summary>
		private delegate bool HandlerRoutine(int CtrlType);

		/// <summary>
		/// SignalInterceptor
		/// </summary>
		private static bool SignalInterceptor(int ctrlType) {
			bool cancelled = false;

			// Windows calls this handler on its own thread, not the main one, so the thread is
			// named here to keep log lines apart.
			Log.SetCurrentThreadName("Signal interceptor");
			using(new ScopeLogger("Trace")) {
				if(PreSignalInterceptAction != null)
					PreSignalInterceptAction();
				switch(ctrlType) {
					case 0: // Ctlr + C
						Log.Information("CTRL+C signal intercepted.");
						if(CtrlCAction != null)
							CtrlCAction();
						// A configured action replaces the default behaviour: when one is set, the
						// shared cancellation token is not triggered.
						cancelled |= CtrlCAction != null;
						break;

					case 1: // Ctrl + Break or Ctrl + Pause
						Log.Information("CTRL+BREAK signal intercepted.");
						if(CtrlBreakAction != null)
							CtrlBreakAction();
						cancelled |= CtrlBreakAction != null;
						break;

					case 2: // Close
						Log.Information("Executable close event intercepted.");
						if(CloseEventAction != null)
							CloseEventAction();
						cancelled |= CloseEventAction != null;
						break;

					case 5: // Log off
						Log.Information("Logoff event intercepted.");
						if(LogOffEventAction != null)
							LogOffEventAction();
						cancelled |= LogOffEventAction != null;
						break;

					case 6: // Shutdown
						Log.Information("Shutdown event intercepted.");
						if(ShutdownEventAction != null)
							ShutdownEventAction();
						cancelled |= ShutdownEventAction != null;
						break;

					// Unknown signals never set the flag themselves, so they still cancel unless a
					// pre- or post-intercept action is set.
					default: // Unknown
						Log.Warning($"Unknown signal {ctrlType} intercepted.");
						if(UnknownSignalAction != null)
							UnknownSignalAction();
						break;
				}
				if(PostSignalInterceptAction != null)
					PostSignalInterceptAction();
				// Any pre- or post-intercept action counts as handling the signal, so Cancel is
				// then skipped even when no signal-specific action is set.
				cancelled |= PreSignalInterceptAction != null || PostSignalInterceptAction != null;

				if(!cancelled) {
					Cancel();
				}
				// Returning true tells Windows the signal was handled, so Ctrl+C and Ctrl+Break do
				// not end the process. After close, log-off and shutdown signals, Windows still
				// ends the process once this handler returns.
				return true;
			}
		}

		/// <summary>
		/// CurrentDirectory
		/// </summary>
		public static string CurrentDirectory { get; private set; }

		/// <summary>
		/// Loops a specified action until an iteration-count is reached, or a cancellation is encountered.
		/// </summary>
		/// <param name="iterations">The iteration-count.</param>
		/// <param name="action">The action to invoke per iteration.</param>
		public static void Loop(int iterations, Action action) {
			// Cancellation is checked before the count is decremented, and only between actions,
			// so a running action is never interrupted. A zero or negative count runs nothing.
			while(!Cancelled() && iterations-- > 0) {
				action();
			}
		}

		/// <summary>
		/// Repeats a specified action until a cancellation is encountered.
		/// </summary>
		/// <param name="action">The action to invoke.</param>
		public static void Loop(Action action) {
			// This runs until Cancel is called. The action should return regularly, or
			// cancellation is never seen.
			while(!Cancelled()) {
				action();
			}
		}

		/// <summary>
		/// Cancels the progress of this executatable.
		/// </summary>
		public static void Cancel() {
			// With false, every registered callback runs even if one throws, and their exceptions
			// are then thrown together in an AggregateException.
			cancellationTokenSource.Cancel(false);
		}

		/// <summary>
		/// The CancellationToken object that forces this executatable to shutdown, when all of its related
		/// thread objects respond to it.
		/// </summary>
		public static CancellationToken CancellationToken => cancellationTokenSource.Token;

		/// <summary>
		/// Sleeps a specified number of milliseconds, or until a cancellation is encountered.
		/// </summary>
		/// <param name="milliseconds">The number of milliseconds to sleep.</param>
		public static void Sleep(int milliseconds) {
			// This returns early once cancellation is signalled. -1 waits until cancellation with
			// no timeout.
			cancellationTokenSource.Token.WaitHandle.WaitOne(milliseconds);
		}

		/// <summary>
		/// True when a cancellation has been requested.
		/// </summary>
		public static bool Cancelled() => cancellationTokenSource.Token.IsCancellationRequested;

		/// <summary>
		/// Writes the specified text to the log and the console.
		/// </summary>
		/// <param name="msg">The text to write.</param>
		public static void WriteLine(string msg) {
			Log.Information(msg);
			Console.WriteLine(msg);
		}

		/// <summary>
		/// Writes the specified text to the log file and the Error stream of the console in a red font.
		/// </summary>
		/// <param name="msg">The text to write.</param>
		public static void WriteError(string msg) {
			Log.Error(msg);
			Console.ForegroundColor = ConsoleColor.DarkRed;
			Console.Error.WriteLine(msg);
			// The colour is reset so that later console output keeps the default colour.
			Console.ResetColor();
		}

		/// <summary>
		/// Writes the specified text to the log file and the Error stream of the console in a green font.
		/// </summary>
		/// <param name="msg">The text to write.</param>
		public static void WriteSuccess(string msg) {
			Log.Information(msg);
			Console.ForegroundColor = ConsoleColor.DarkGreen;
			// Success messages also go to the error stream, so standard output carries only text
			// written by WriteLine.
			Console.Error.WriteLine(msg);
			Console.ResetColor();
		}

		/// <summary>
		/// Holds a “ready” semaphore, by which it is known that this process is up and running.
		/// After this process spawns child processes, which each have a <code>WaitForParentProcessReady</code> call at the start,
		/// this process should hold a “Ready” semaphore while it asynchronously spawns other child processes, possibly within a
		/// using statement protecting a call to <code>HoldReadySemaphore</code> such that the semaphore is released upon exit from
		/// any reason.
		/// <para>Hold the semaphore until finished spawning new processes.</para>
		/// </summary>
		public static void HoldReadySemaphore() {
			using(Process currentProcess = Process.GetCurrentProcess()) {
				string semaphoreName = $"Ready¦{currentProcess.ProcessName}¦{currentProcess.Id}";
				// The name holds the process name and PID, for example "Ready¦tool¦4321", so a
				// child can find its parent's semaphore. It starts with its single slot free. The
				// static field keeps it referenced after this method returns.
				readySem = new Semaphore(1, 1, semaphoreName);
				Log.Information($"Ready semaphore “{semaphoreName}” created.");
			}
		}

		/// <summary>
		/// Waits forever.
		/// </summary>
		public static void WaitForExit() {
			// Blocks the calling thread with no timeout. Cancellation does not end this wait.
			Thread.Sleep(-1);
		}

		/// <summary>
		/// A dependent child process is a console executable that expects to run in conjunction with a parent process.
		/// If the parent process ends prematurely, a dependent child process is expected to terminate itself as well.
		/// This method allows a dependent child process to self-terminate when its parent informs it by releasing or
		/// abandoning a “termination notification” mutex.
		/// </summary>
		public static void StartSelfTerminationThread(string terminationMutexName, Action preTerminationMethod = null) {
			Task.Run(() => {
				Log.SetCurrentThreadName("Dependent-process self termination");
				if(!string.IsNullOrEmpty(terminationMutexName)) {
					// Asking for initial ownership does not grant it when the parent already
					// created the mutex, so the acquire below waits for the parent to release or
					// abandon it.
					using(System.Threading.Mutex terminationMutex = new System.Threading.Mutex(true, terminationMutexName)) {
						Log.Trace($"Blocked waiting to acquire mutex “{terminationMutexName}”.");
						if(Sage.Threading.Mutex.Acquire(terminationMutex)) {
							Log.Information($"Self termination initiated.");
							preTerminationMethod?.Invoke();
							// Under a debugger the process keeps running so it can still be
							// inspected after self-termination is triggered.
							if(!Debugger.IsAttached) {
								// Self-termination always reports exit code 0 (Success).
								Environment.Exit(0);
							}
						}
					}
				}
			});
		}

		/// <summary>
		/// ReturnCode
		/// </summary>
		public static class ReturnCode {
			/// <summary>
			/// Success
			/// </summary>
			public const int Success = 0;
			/// <summary>
			/// Failure
			/// </summary>
			public const int Failure = -1;
			/// <summary>
			/// Usage
			/// </summary>
			public const int Usage = -2;
		}

		/// <summary>
		/// Handle the UnhandledException event.
		/// </summary>
		private static void CurrentDomain_UnhandledException(object sender, UnhandledExceptionEventArgs e) {
			using(new ScopeLogger("Trace")) {
				if(e != null) {
					if(e.ExceptionObject != null) {
						// ExceptionObject may be something other than an Exception, and then it is
						// neither logged nor acted on.
						Exception ex = e.ExceptionObject as Exception;
						if(ex != null) {
							Log.Exception(ex);
							Application.Exit();
						}
					}
				}
			}
		}

		/// <summary>
		/// Handle the ThreadException event.
		/// </summary>
		private static void Application_ThreadException(object sender, ThreadExceptionEventArgs e) {
			using(new ScopeLogger("Trace")) {
				if(e != null) {
					if(e.Exception != null) {
						Log.Exception(e.Exception);
						Application.Exit();
					}
				}
			}
		}
	}
}
