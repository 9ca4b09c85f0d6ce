/*
 * Writes tagged log entries into one file of fixed-size blocks and reads them back for display.
 * Each public method pairs a type string with a gate (Customer, Support, Developer or
 * DeveloperTrace) that checks the Settings flags before calling Internal.Write. Internal.Write
 * hands the entry to the single shared Internal instance, whose RawWrite escapes the fields,
 * builds one record, pads it to RecordBlockSize bytes and appends it under streamLock. Block 0
 * holds a header and entry n sits in block n, so offsets follow from the block size alone. A
 * background task in Settings polls flag files to switch the gates at run time. IndexedContainer
 * reads every record once to build sorted indexes and filter lists for a viewer.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Text;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Threading;
using System.Threading.Tasks;
using System.Runtime.InteropServices;
using System.Reflection;
using Sage.ExtensionMethods;

namespace Sage.Diagnostics
{
#pragma warning disable 0169 // The field is never used

  /// <summary>
  /// The public methods differ mainly in gate: Customer entries are written when any of customer,
  /// support or developer logging is on, Support entries need support or developer, Developer
  /// entries need developer, and DeveloperTrace entries need trace plus developer.
  /// </summary>
  public static class Log
  {
    #region Performance"red" Overloads
    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    public static void Information(string data, string category = "", string kind = "") { Customer(data, Information_, category, kind); }

    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    public static void Information(Func<string> data, Func<string> category = null, Func<string> kind = null) { Customer(data, Information_, category, kind); }

    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    public static void Environment(string data, string category = "", string kind = "") { Support(data, Environment_, category, kind); }

    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    public static void Environment(Func<string> data, Func<string> category = null, Func<string> kind = null) { Support(data, Environment_, category, kind); }

    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    public static void Configuration(string data, string category = "", string kind = "") { Support(data, Configuration_, category, kind); }

    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    public static void Configuration(Func<string> data, Func<string> category = null, Func<string> kind = null) { Support(data, Configuration_, category, kind); }

    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    public static void Detail(string data, string category = "", string kind = "") { Support(data, Detail_, category, kind); }

    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    public static void Detail(Func<string> data, Func<string> category = null, Func<string> kind = null) { Support(data, Detail_, category, kind); }

    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    public static void SecurityAudit(string data, string category = "", string kind = "") { Support(data, SecurityAudit_, category, kind); }

    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    public static void SecurityAudit(Func<string> data, Func<string> category = null, Func<string> kind = null) { Support(data, SecurityAudit_, category, kind); }

    /// <summary>
    /// Unlike SecurityAudit, a violation uses the Customer gate and is recorded at every enabled
    /// level.
    /// </summary>
    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    public static void SecurityViolation(string data, string category = "", string kind = "") { Customer(data, SecurityViolation_, category, kind); }

    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    public static void SecurityViolation(Func<string> data, Func<string> category = null, Func<string> kind = null) { Customer(data, SecurityViolation_, category, kind); }

    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    public static void Warning(string data, string category = "", string kind = "") { Customer(data, Warning_, category, kind); }

    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    public static void Warning(Func<string> data, Func<string> category = null, Func<string> kind = null) { Customer(data, Warning_, category, kind); }

    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    public static void Error(string data, string category = "", string kind = "") { Customer(data, Error_, category, kind); }

    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    public static void Error(Func<string> data, Func<string> category = null, Func<string> kind = null) { Customer(data, Error_, category, kind); }

    /// <summary>
    /// Each Exception overload wraps x.ToString() in a lambda so the stack text is built only when
    /// support or developer logging is on; the AggregateException overload follows the same path.
    /// </summary>
    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    public static void Exception(Exception x, string category = "", string kind = "") { Support(() => x.ToString(), Exception_, () => category, () => kind); }

    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    public static void Exception(AggregateException x, string category = "", string kind = "") { Support(() => x.ToString(), Exception_, () => category, () => kind); }

    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    public static void Exception(Exception x, Func<string> category, Func<string> kind) { Support(() => x.ToString(), Exception_, category, kind); }

    /// <summary>
    /// Unhandled exceptions use the Customer gate, so they are kept even when only customer logging
    /// is on, while ordinary Exception entries need support level.
    /// </summary>
    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    public static void UnHandledException(Exception x, string category = "", string kind = "") { Customer(() => x.ToString(), UnhandledException_, category, kind); }

    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    public static void UnHandledException(Exception x, Func<string> category = null, Func<string> kind = null) { Customer(() => x.ToString(), UnhandledException_, category, kind); }

    /// <summary>
    /// Goes through the Developer gate that takes an Exception, so x.ToString() runs only when
    /// developer logging is on.
    /// </summary>
    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    public static void FirstChanceException(Exception x, Func<string> category = null, Func<string> kind = null) { Developer(x, FirstChanceException_, category, kind); }

    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    public static void Diagnostic(string data, string category = "", string kind = "") { Developer(data, Diagnostic_, category, kind); }

    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    public static void Diagnostic(Func<string> data, Func<string> category = null, Func<string> kind = null) { Developer(data, Diagnostic_, category, kind); }

    /// <summary>
    /// Because of Conditional("DEBUG"), calls to this method and the evaluation of their arguments
    /// are removed from builds without the DEBUG symbol.
    /// </summary>
    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    [Conditional("DEBUG")]
    public static void Debug(string data, string category = "", string kind = "") { Developer(data, Debug_, category, kind); }

    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    [Conditional("DEBUG")]
    public static void Debug(Func<string> data, Func<string> category = null, Func<string> kind = null) { Developer(data, Debug_, category, kind); }

    /// <summary>
    /// Trace entries need both TraceEnabled and DeveloperLoggingEnabled; either flag off drops
    /// them.
    /// </summary>
    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    public static void Trace(string data, string category = "", string kind = "") { DeveloperTrace(data, Trace_, category, kind); }

    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    public static void Trace(Func<string> data, string category = "", string kind = "") { DeveloperTrace(data, Trace_, category, kind); }

    /// <summary>
    /// NoInlining keeps this method as its own stack frame, so skipping one frame below lands on
    /// the method that called Arguments.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    public static void Arguments(params object[] arguments)
    {
      // Checked here rather than through a gate because the reflection below is costly and runs
      // only when trace output will be kept.
      if (Settings.TraceEnabled && Settings.DeveloperLoggingEnabled)
      {
        try
        {
          // Frame 0 after skipping one is the caller; its file name and line number come back
          // empty when no debug symbols are available.
          var frame = new StackTrace(1, true).GetFrame(0);
          var method = frame.GetMethod() as MethodInfo;
          var parameters = method.GetParameters();
          // Nothing is written if the counts differ, so callers must pass every parameter of their
          // method, in declaration order.
          if (arguments.Length == parameters.Length)
          {
            List<string> args = new List<string>();
            int index = 0;
            foreach (var p in parameters)
            {
              var type = p.ParameterType;
              var name = p.Name;
              var arg = type.FullName + " " + p.Name + " = ";

              // Strings are wrapped in curly quotes so empty or whitespace values stay visible;
              // other values use their default formatting, and null prints as nothing.
              if (arguments[index] is string)
              {
                arg += string.Format("“{0}”", arguments[index++]);
              }
              else
              {
                arg += string.Format("{0}", arguments[index++]);
              }

              args.Add(arg);
            }

            // Produces, for example, "System.Void App.Worker.Run(System.Int32 n = 5); //
            // Worker.cs:42" and writes it straight to Internal.Write with the Trace type, since
            // the gate was already checked above.
            Internal.Write(string.Format("{0} {1}.{2}({3}); // {4}:{5}",
              method.ReturnType.FullName, method.DeclaringType.FullName, method.Name, string.Join(", ", args), frame.GetFileName(), frame.GetFileLineNumber()),
              Trace_);
          }
        }
        catch (Exception exc)
        {
          // A failure while reflecting over the caller becomes an Exception entry, which needs
          // support or developer logging to appear.
          Log.Exception(exc);
        }
      }
    }

    /// <summary>
    /// Redaction sits inside the lambda, so the statement is scanned only when developer logging is
    /// on.
    /// </summary>
    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    public static void SQL(string data, string category = "", string kind = "") { Developer(() => Log.Internal.RedactSQLStatement(data), SQL_, () => category, () => kind); }

    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    public static void SQL(Func<string> data, Func<string> category = null, Func<string> kind = null)
    {
      // A null delegate passes null to RedactSQLStatement, which trims its input and so throws;
      // the Developer gate catches that and logs it.
      Developer(() => Log.Internal.RedactSQLStatement(data?.Invoke()), SQL_, category, kind);
    }


    /// <summary>
    /// Logs a timed statement; start must be a UTC time because it is subtracted from
    /// DateTime.UtcNow, and a local time would shift the duration by the UTC offset.
    /// </summary>
    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    public static void SQL(string data, DateTime start, string category  = "", string kind  = "")
    {
      // Duration in microseconds: 250 ms elapsed gives 250,000.
      var durationUS = (DateTime.UtcNow - start).TotalMilliseconds * 1000.0;
      if (!Settings.LoggingDisabled)
      {
        // This outer check spares the redaction work when every level is off; the calls below
        // still apply their own gates.
        if (Settings.CustomerLoggingEnabled || Settings.SupportLoggingEnabled || Settings.DeveloperLoggingEnabled)
        {
          // Redact any statement that includes the CreateMasterEncryptionKey stored procedure
          data = Log.Internal.RedactSQLStatement(data);

          // Up to 1,000 µs is shown as "≤1 ms"; up to 1,000,000 µs (one second) as a plain SQL
          // entry in whole milliseconds, e.g. 250,000 µs prints "∆t: 250 ms".
          if (durationUS <= 1000)
          {
            SQL("Statement: " + data + "\n∆t: ≤1 ms", category, kind);
          }
          else if (durationUS <= 1000000)
          {
            SQL(string.Format("Statement: {0}\n∆t: {1:N0} ms", data, durationUS / 1000.0), category, kind);
          }
          else
          {
            // Statements slower than one second become SQL Warning entries, which use the Support
            // gate instead of the Developer gate.
            SQLWarning(string.Format("Statement: {0}\n∆t: {1:N0} ms", data, durationUS / 1000.0), category, kind);
          }
        }
      }
    }

    /// <summary>
    /// SQL errors use the Customer gate and are redacted inside the lambda before writing.
    /// </summary>
    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    public static void SQLError(string data, string category = "", string kind = "") { Customer(() => Log.Internal.RedactSQLStatement(data), SQLError_, category, kind); }

    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    public static void SQLError(Func<string> data, Func<string> category = null, Func<string> kind = null) { Customer(() => Log.Internal.RedactSQLStatement(data?.Invoke()), SQLError_, category, kind); }

    /// <summary>
    /// The whole exception text is redacted because it can contain the failing statement.
    /// </summary>
    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    public static void SQLException(Exception x, string category = "", string kind = "") { Customer(() => Log.Internal.RedactSQLStatement(x.ToString()), SQLException_, category, kind); }

    /// <summary>
    /// SQL warnings use the Support gate; the string arguments are wrapped in lambdas to fit the
    /// delegate form of Support.
    /// </summary>
    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    public static void SQLWarning(string data, string category = "", string kind = "") { Support(() => Log.Internal.RedactSQLStatement(data), SQLWarning_, () => category, () => kind); }

    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    public static void SQLWarning(Func<string> data, Func<string> category = null, Func<string> kind = null) { Support(() => Log.Internal.RedactSQLStatement(data?.Invoke()), SQLWarning_, category, kind); }

    /// <summary>
    /// WebAPI request, response and payload entries use the Support gate, while WebAPI errors and
    /// validation failures use the Customer gate.
    /// </summary>
    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    public static void WebAPIRequest(string data, string category = "", string kind = "") { Support(data, WebAPIRequest_, category, kind); }

    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    public static void WebAPIRequest(Func<string> data, Func<string> category = null, Func<string> kind = null) { Support(data, WebAPIRequest_, category, kind); }

    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    public static void WebAPIResponse(string data, string category = "", string kind = "") { Support(data, WebAPIResponse_, category, kind); }

    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    public static void WebAPIResponse(Func<string> data, Func<string> category = null, Func<string> kind = null) { Support(data, WebAPIResponse_, category, kind); }

    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    public static void WebAPIError(string data, string category = "", string kind = "") { Customer(data, WebAPIError_, category, kind); }

    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    public static void WebAPIError(Func<string> data, Func<string> category = null, Func<string> kind = null) { Customer(data, WebAPIError_, category, kind); }

    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    public static void WebAPIValidationFailure(string data, string category = "", string kind = "") { Customer(data, WebAPIValidationFailure_, category, kind); }

    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    public static void WebAPIValidationFailure(Func<string> data, Func<string> category = null, Func<string> kind = null) { Customer(data, WebAPIValidationFailure_, category, kind); }

    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    public static void WebAPIRequestPayload(string data, string category = "", string kind = "") { Support(data, WebAPIRequestPayload_, category, kind); }

    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    public static void WebAPIRequestPayload(Func<string> data, Func<string> category = null, Func<string> kind = null) { Support(data, WebAPIRequestPayload_, category, kind); }

    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    public static void WebAPIResponsePayload(string data, string category = "", string kind = "") { Support(data, WebAPIResponsePayload_, category, kind); }

    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    public static void WebAPIResponsePayload(Func<string> data, Func<string> category = null, Func<string> kind = null) { Support(data, WebAPIResponsePayload_, category, kind); }

    /// <summary>
    /// The caller chooses the type string; when is a UTC FILETIME value, and 0 lets RawWrite stamp
    /// the current time.
    /// </summary>
    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    public static void ClientLog(string type, string data, string category, string kind, long when = 0) { Support(data, type, category, kind, when); }

    /// <summary>
    /// Bypasses every gate, so the entry is written whenever a log is open and writing has not been
    /// shut down after a failure.
    /// </summary>
    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    [Obsolete("Consider using one of the specific signatures.", false)]
    public static void Write(string data, string type, string category = "", string kind = "") { Internal.Write(data, type, category, kind); }

    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    public static void SetCurrentThreadName(string name) { Internal.SetCurrentThreadName(name); }

    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    public static string GetCurrentThreadName() { return Internal.GetCurrentThreadName(); }

    #endregion

    /// <summary>
    /// Opens the folder two levels above the log file, that is the parent of the folder that holds
    /// it, and only in an interactive session; any failure is logged as an Exception entry.
    /// </summary>
    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    public static void OpenLogFileDirectory()
    {
      try
      {
        if (System.Environment.UserInteractive)
        {
          //Opens logging folder in Windows Explorer
          //http://support.microsoft.com/kb/305574
          Process.Start(
            new ProcessStartInfo()
            {
              FileName = Path.GetDirectoryName(Path.GetDirectoryName(Log.Internal.CurrentLog.FileName)),
              CreateNoWindow = false, //System will search for a shell application, and launch it
              Verb = "open"
            });
        }
      }
      catch (Exception x)
      {
        Exception(x);
      }
    }

    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    public static void OpenLogFile(bool force = false)
    {
      Internal.OpenLogFile(force);
    }

    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    public static void OpenLogFile(string fileName)
    {
      // Always opens the named file, ignoring the OpenLog setting that the parameterless overload
      // respects.
      Internal.OpenLogFile(fileName, true);
    }

    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    public static bool LogFileExists()
    {
      return Internal.LogFileExists();
    }

    /// <summary>
    /// Touching Internal runs its static constructor, which already calls Initialize, so the file
    /// name must be set before that first touch; while a log is open, Initialize does nothing and a
    /// new name takes effect only after Close.
    /// </summary>
    public static void Open(string fileName = "")
    {
      if (!string.IsNullOrEmpty(fileName))
        Settings.FileName = fileName;

      Internal.Initialize();
    }

    /// <summary>
    /// After Close, entries are silently dropped until Open creates a new log.
    /// </summary>
    public static void Close() { Internal.Close(); }

    public static string FileName
    {
      // Requires an open log, since CurrentLog is null after Close.
      get { return Internal.CurrentLog.FileName; }
    }

    /// <summary>
    /// Customer gate: any one of the three level flags is enough, and each flag getter already
    /// returns false while LoggingDisabled is set.
    /// </summary>
    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    private static void Customer(string data, string type, string category = "", string kind = "")
    {
      if ((Settings.CustomerLoggingEnabled || Settings.SupportLoggingEnabled || Settings.DeveloperLoggingEnabled))
      {
        Internal.Write(data, type, category, kind);
      }
    }

    /// <summary>
    /// Overload used by UnHandledException, where the exception text comes from a lambda but
    /// category and kind are plain strings.
    /// </summary>
    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    private static void Customer(Func<string> data, string type, string category = "", string kind = "")
    {
      if ((Settings.CustomerLoggingEnabled || Settings.SupportLoggingEnabled || Settings.DeveloperLoggingEnabled))
      {
        try
        {
          Internal.Write(data?.Invoke(), type, category, kind);
        }
        catch (Exception exc)
        {
          // A throwing delegate is reported through Exception, which uses the Support gate, so
          // with only customer logging on the failure leaves no entry.
          Exception(exc);
        }
      }
    }

    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    private static void Customer(Func<string> data, string type, Func<string> category = null, Func<string> kind = null)
    {
      if ((Settings.CustomerLoggingEnabled || Settings.SupportLoggingEnabled || Settings.DeveloperLoggingEnabled))
      {
        try
        {
          Internal.Write(data?.Invoke(), type, category?.Invoke(), kind?.Invoke());
        }
        catch (Exception exc)
        {
          Exception(exc);
        }
      }
    }

    /// <summary>
    /// Only this Support overload forwards a caller-supplied timestamp, which ClientLog relies on.
    /// </summary>
    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    private static void Support(string data, string type, string category = "", string kind = "", long when = 0)
    {
      if ((Settings.SupportLoggingEnabled || Settings.DeveloperLoggingEnabled))
      {
        Internal.Write(data, type, category, kind, when);
      }
    }

    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    private static void Support(Func<string> data, string type, Func<string> category = null, Func<string> kind = null)
    {
      if ((Settings.SupportLoggingEnabled || Settings.DeveloperLoggingEnabled))
      {
        try
        {
          Internal.Write(data?.Invoke(), type, category?.Invoke(), kind?.Invoke());
        }
        catch (Exception exc)
        {
          Exception(exc);
        }
      }
    }

    /// <summary>
    /// Developer gate: only DeveloperLoggingEnabled matters, which still includes LogEnabled and is
    /// off while LoggingDisabled is set.
    /// </summary>
    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    private static void Developer(string data, string type, string category = "", string kind = "")
    {
      if (Settings.DeveloperLoggingEnabled)
      {
        Internal.Write(data, type, category, kind);
      }
    }

    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    private static void Developer(Func<string> data, string type, Func<string> category = null, Func<string> kind = null)
    {
      if (Settings.DeveloperLoggingEnabled)
      {
        try
        {
          Internal.Write(data?.Invoke(), type, category?.Invoke(), kind?.Invoke());
        }
        catch(Exception x)
        {
          Exception(x);
        }
      }
    }

    /// <summary>
    /// Takes the exception itself so ToString runs only after the developer check passes.
    /// </summary>
    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    private static void Developer(Exception x, string type, Func<string> category = null, Func<string> kind = null)
    {
      if (Settings.DeveloperLoggingEnabled)
      {
        try
        {
          Internal.Write(x.ToString(), type, category?.Invoke(), kind?.Invoke());
        }
        catch (Exception ex)
        {
          Exception(ex);
        }
      }
    }

    /// <summary>
    /// Trace gate: both TraceEnabled and DeveloperLoggingEnabled must be true.
    /// </summary>
    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    private static void DeveloperTrace(string data, string type, string category = "", string kind = "")
    {
      if (Settings.TraceEnabled && Settings.DeveloperLoggingEnabled)
      {
        Internal.Write(data, type, category, kind);
      }
    }

    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    private static void DeveloperTrace(Func<string> data, string type, string category = "", string kind = "")
    {
      if (Settings.TraceEnabled && Settings.DeveloperLoggingEnabled)
      {
        try
        {
          Internal.Write(data?.Invoke(), type, category, kind);
        }
        catch (Exception x)
        {
          Exception(x);
        }
      }
    }

    /// <summary>
    /// These strings are stored verbatim in each record's type field; Entry compares the type
    /// against the "Trace" prefix when formatting, so renaming Trace_ changes how entries are
    /// shown.
    /// </summary>
    private static readonly string Information_ = "Information";
    private static readonly string Environment_ = "Environment";
    private static readonly string Configuration_ = "Configuration";
    private static readonly string Detail_ = "Detail";
    private static readonly string Warning_ = "Warning";
    private static readonly string Error_ = "Error";
    private static readonly string Exception_ = "Exception";
    private static readonly string UnhandledException_ = "Unhandled Exception";
    private static readonly string FirstChanceException_ = "First-chance Exception";
    private static readonly string Debug_ = "Debug";
    private static readonly string Diagnostic_ = "Diagnostic";
    private static readonly string Trace_ = "Trace";
    private static readonly string SecurityAudit_ = "Security Audit";
    private static readonly string SecurityViolation_ = "Security Violation";
    private static readonly string SQL_ = "SQL";
    private static readonly string SQLError_ = "SQL Error";
    private static readonly string SQLWarning_ = "SQL Warning";
    private static readonly string SQLException_ = "SQL Exception";
    private static readonly string WebAPIRequest_ = "WebAPI Request";
    private static readonly string WebAPIResponse_ = "WebAPI Response";
    private static readonly string WebAPIError_ = "WebAPI Error";
    private static readonly string WebAPIValidationFailure_ = "WebAPI Validation Failure";
    private static readonly string WebAPIRequestPayload_ = "WebAPI Request Payload";
    private static readonly string WebAPIResponsePayload_ = "WebAPI Response Payload";

    /// <summary>
    /// One open log file. Static members hold the single current log, the thread-name table and the
    /// append path; each instance owns a FileStream that every seek, read and write reaches through
    /// streamLock.
    /// </summary>
    internal class Internal : IDisposable
    {
      /// <summary>
      /// Set to 1 by the first exception inside Write; from then on every Write returns at once for
      /// the life of the process, as nothing sets it back.
      /// </summary>
      static int slogIsDead = 0;

      /// <summary>
      /// Matched case-insensitively by RedactSQLStatement; the first entry found wins and
      /// everything after it in the statement is masked.
      /// </summary>
      static string[] sensitiveSQLStatements = new string[]
      {
        "EXEC [Security].[CreateMasterEncryptionKey]",
        "IF NOT (EXISTS(SELECT * FROM [syslogins] WHERE [name] = N'SageTimeSync'))",
        "IF (NOT EXISTS(SELECT * FROM sys.server_principals WHERE [name] = 'SageApplicationTelemetry'))",
        "IF NOT (EXISTS(SELECT * FROM [syslogins] WHERE [name] = N'SageAuthorizationToken'))",
        "IF (NOT EXISTS(SELECT * FROM [sys].[server_principals]"
      };

      /// <summary>
      /// Checked only if no entry of sensitiveSQLStatements matched; they are tried in array order,
      /// so "WITH ENCRYPTION" is found before the shorter comma forms.
      /// </summary>
      static string[] encryptionOptions = new string[]
      {
        "WITH ENCRYPTION", ",ENCRYPTION", ", ENCRYPTION", "ENCRYPTION,", "ENCRYPTION, ", "ENCRYPTION ,"
      };

      /// <summary>
      /// Number of the last entry written, which is also its block index because block 0 is the
      /// header; incremented atomically before each entry is built.
      /// </summary>
      long recordCount;

      FileStream stream;

      // SLG file entry separators
      const string FieldSeparator = "\u001F";  // Unit Separator - Delimits fields in a record
      /// <summary>
      /// Ends each record; ReadRecord stops at the first unescaped one, so the space padding after
      /// it is never parsed.
      /// </summary>
      const string RecordSeparator = "\u001E";  // Record Separator - Delimits records

      // Profiling has revealed that 'new' is becoming time expensive in this method.
      [ThreadStatic]
      static StringBuilder sb = null;

      // Profiling revealed SetCurrentThreadName/GetCurrentThreadName to be time expensive.
      // The following fields speed up the implementation of both.
      private static Internal currentLog;
      /// <summary>
      /// Guards ThreadName, which maps a managed thread id to the name last given through
      /// SetCurrentThreadName; entries are never removed.
      /// </summary>
      private static object ThreadNameLock = new object();
      private static Dictionary<int, string> ThreadName = new Dictionary<int, string>();

      /// <summary>
      /// Set only by ReadHeader, from the first two bytes of an existing file; for a new file it
      /// keeps its default of false, so RawWrite and WriteHeader encode UTF-8.
      /// </summary>
      bool unicode;
      /// <summary>
      /// Captured once when the type initializes; RemoveExpiredLogFiles computes its retention
      /// cutoff from this value.
      /// </summary>
      private static readonly DateTime StartTime = DateTime.UtcNow;

      #region WScript
      /// <summary>
      /// The WScript.Shell COM type and its instance are created once and used by CreateShortcut.
      /// </summary>
      private static Type type;
      private static object shell;
      #endregion

      /// <summary>
      /// Runs on first use of Internal: it creates the shell object, opens the log and, if enabled,
      /// starts the daily cleaner; if any step throws, the type fails to initialize and each later
      /// access to Internal throws TypeInitializationException.
      /// </summary>
      static Internal()
      {
        type = Type.GetTypeFromProgID("WScript.Shell");
        shell = Activator.CreateInstance(type);

        Initialize();

        // Periodically remove expired log files
        if (Settings.DeleteOldLogFiles)
        {
          // LongRunning gives the cleaner a dedicated thread, since it loops forever and sleeps a
          // day between passes.
          Task.Factory.StartNew(() =>
          {
            SetCurrentThreadName("Log Cleaner");
            while (true)
            {
              RemoveExpiredLogFiles();
              Thread.Sleep(TimeSpan.FromDays(1));
            }
          }, TaskCreationOptions.LongRunning);
        }
      }

      public static Internal CurrentLog { get { return currentLog; } }

      /// <summary>
      /// Apply a name to the current thread
      /// This is a wrapper for Thread.CurrentThread.Name that
      /// also keeps track of the thread that did not set a name.
      /// Ex. thread pools
      /// </summary>
      /// <param name="name"></param>
      public static void SetCurrentThreadName(string name)
      {
        // Thread.Name can be assigned only once, so it is set only while empty; the dictionary
        // below is always updated, so later names still reach the log.
        if (string.IsNullOrEmpty(Thread.CurrentThread.Name))
          Thread.CurrentThread.Name = name;

        lock (ThreadNameLock)
        {
          // Insert or replace keyed by ManagedThreadId, so the newest name wins for that id.
          if (!ThreadName.ContainsKey(Thread.CurrentThread.ManagedThreadId))
            ThreadName.Add(Thread.CurrentThread.ManagedThreadId, name);
          else
            ThreadName[Thread.CurrentThread.ManagedThreadId] = name;
        }
      }

      /// <summary>
      /// Get the name of the thread.
      /// Usually this will come from the Name property of the thread object
      /// but if a thread use the "default" non-name even though no "name"
      /// assigned to it, this method will go look up it's ID in a list
      /// of thread ids that is kept so that threads that had no name
      /// can be identified consistently.
      /// </summary>
      /// <returns></returns>
      public static string GetCurrentThreadName()
      {
        // Threads without a Name and without an entry in the table are reported as "anonymous".
        string concurentString = string.IsNullOrEmpty(Thread.CurrentThread.Name) ? "anonymous" : Thread.CurrentThread.Name;

        var threadName = concurentString; //default value
        lock (ThreadNameLock)
        {
          // TryGetValue writes null to threadName when the id is missing, so the fallback must be
          // assigned again.
          if (!ThreadName.TryGetValue(Thread.CurrentThread.ManagedThreadId, out threadName))        
            threadName = concurentString;
        }

        return threadName;
      }

      public static bool LogFileExists()
      {
        // Requires an open log; the answer reflects the file on disk at the time of the call.
        return File.Exists(currentLog.FileName);
      }

      /// <summary>
      /// Starts as a snapshot of Settings and the environment; the constructor replaces it with the
      /// stored header when it opens an existing file.
      /// </summary>
      Header header = new Header();
      /// <summary>
      /// Serializes use of stream: RawWrite, WriteHeader, ReadHeader and ReadEntry each seek before
      /// reading or writing, and interleaving would mix positions.
      /// </summary>
      readonly object streamLock = new object();

      /// <summary>
      /// Opens or creates the log file: an existing file that fails validation is handled first,
      /// then the reserve file is prepared, the stream opened and the header written or read.
      /// </summary>
      public Internal(string fileName, bool reserveSpace = true)
      {
        bool oldFileExists = File.Exists(fileName);
        if (oldFileExists)
        {
          // An empty existing file also fails this check, since its first bytes read as zero.
          if (!IsValidLogFile(fileName))
          {
            try
            {
              // Rename moves the bad file to a MakeUnique name and Overwrite deletes it; if either
              // throws, the new log is created under a MakeUnique name instead so the bad file is
              // left as it is.
              switch (Settings.LogFileAction)
              {
                case Settings.CorruptLogFileAction.Rename:
                  File.Move(fileName, fileName.MakeUnique());
                  break;
                case Settings.CorruptLogFileAction.Overwrite:
                  File.Delete(fileName);
                  break;
              }
            }
            catch
            {
              fileName = fileName.MakeUnique();
            }
          }
        }

        this.FileName = fileName;
        // Checked again because a rename or delete above changes whether a file is present.
        oldFileExists = File.Exists(this.FileName);
        // Creates the log's folder, and any missing parents, before the reserve file or stream is
        // opened there.
        Directory.CreateDirectory(Path.GetDirectoryName(FileName));

        // Create a reserve space file for use during a low disk space exception
        ReserveFileName = Path.Combine(Path.GetDirectoryName(FileName), "SageLog≡Reserve");
        // The reserve file normally sits beside the log; for logs under Common Documents it goes
        // one folder higher.
        if (FileName.StartsWith(System.Environment.GetFolderPath(System.Environment.SpecialFolder.CommonDocuments)))
          ReserveFileName = Path.Combine(Path.GetDirectoryName(FileName), "..", "SageLog≡Reserve");

        lock (streamLock)
        {
          // The non-short-circuit | reads both flags; the file is opened if it already existed or
          // logging is enabled, otherwise stream stays null and RawWrite returns without writing.
          if (oldFileExists | !Settings.LoggingDisabled)
          {
            if (Settings.ReserveSpace & reserveSpace)
            {
              DriveInfo drive = new DriveInfo(Path.GetPathRoot(this.FileName));
              // 1024 × 1024 × 1024 = 1,073,741,824 bytes; the reserve is created only when more
              // than that is free and no reserve exists yet.
              var lowSpace = drive.AvailableFreeSpace < 1024 * 1024 * 1024;
              if (!File.Exists(this.ReserveFileName) && !lowSpace)
              {
                using (var reserveStream = new FileStream(this.ReserveFileName, FileMode.OpenOrCreate, FileAccess.ReadWrite, FileShare.None, 4096))
                {
                  // Sets the reserve to exactly 1 GiB so Write can free that space by deleting it
                  // when the disk fills.
                  reserveStream.SetLength(1073741824L);
                }
                // Hidden and System attributes keep the reserve out of normal folder views.
                File.SetAttributes(this.ReserveFileName, FileAttributes.Hidden | FileAttributes.System);
              }
            }

            // FileShare.ReadWrite lets viewers and other processes read the file while this one
            // keeps appending.
            stream = new FileStream(this.FileName, FileMode.OpenOrCreate, FileAccess.ReadWrite, FileShare.ReadWrite);

            if (!oldFileExists)
            {
              // Compression is requested only when the file is new; the result of Compress is not
              // checked.
              if (Settings.CompressedFile)
                Compress(this.FileName);

              if (!Settings.LoggingDisabled)
                WriteHeader(header);
            }
            else
            {
              // Also sets unicode, which later writes and reads of this file depend on.
              header = ReadHeader();

              // With 4,096-byte blocks a 40,960-byte file has 10 blocks, so recordCount becomes 9
              // and the next entry gets id 10.
              long lastIndex = stream.Length / header.RecordBlockSize - 1;
              Interlocked.Exchange(ref recordCount, lastIndex);

              // Leaves the position at the end so appends continue after the last block.
              stream.Seek(0, SeekOrigin.End);
            }
          }
        }
      }

      /// <summary>
      /// Reads the length from disk rather than from stream, so blocks appended through another
      /// handle are counted; IndexedContainer.Update calls this before reading new entries.
      /// </summary>
      public void UpdateRecordCount()
      {
        long lastIndex = new FileInfo(FileName).Length / header.RecordBlockSize - 1;
        Interlocked.Exchange(ref recordCount, lastIndex);
      }

      public static void OpenLogFile(bool force = false)
      {
        if (File.Exists(currentLog.FileName))
          OpenLogFile(currentLog.FileName, force);
      }

      public static void OpenLogFile(string fileName, bool force = false)
      {
        // Opens only when force is set, or in an interactive session whose application settings
        // include OpenLog; the | evaluates both sides.
        if ((System.Environment.UserInteractive && Sage.Settings.Application.IsSet("OpenLog")) | force)
        {
          Process.Start(
            new ProcessStartInfo()
            {
              FileName = fileName,
              CreateNoWindow = false, // Let O/S choose the best way to open the file 
              Verb = "open"
            });
        }
      }

      /// <summary>
      /// Creates a shortcut named name in the log folder that points at the current log and
      /// optionally hides the log itself; errors are swallowed and the shortcut path is returned
      /// whether or not it was written.
      /// </summary>
      public static string CreateLogFileShortcut(string name, string info, bool hideTarget)
      {
        // Create a shortcut file that will link to the user's log file
        var logFileShortcutFile = Path.Combine(Path.GetDirectoryName(currentLog.FileName), name);
        try
        {
          if (File.Exists(currentLog.FileName))
          {
            CreateShortcut(
              logFileShortcutFile,
              currentLog.FileName,
              null,
              null,
              info,
              string.Empty,
              null);

            // Request that the log file not be displayed on folder views.
            if (hideTarget)
            {
              // Only the target gets the Hidden attribute, so the shortcut stays the visible way
              // to reach the log.
              var fileInfo = new FileInfo(currentLog.FileName);
              fileInfo.Attributes |= FileAttributes.Hidden;
            }
          }
        }
        catch
        {
        }

        return logFileShortcutFile;
      }

      /// <summary>
      /// Validates a file by its first bytes and length: a leading byte of 1, or a UTF-16
      /// byte-order mark followed by 1, then a block size digit in hexadecimal kilobytes, and a
      /// length that is an exact multiple of that size.
      /// </summary>
      public static bool IsValidLogFile(string fileName)
      {
        // OpenOrCreate would create an empty file if none existed; the constructor calls this only
        // for files that exist.
        using (FileStream stream = new FileStream(fileName, FileMode.OpenOrCreate, FileAccess.ReadWrite, FileShare.ReadWrite))
        {
          bool valid = false;
          stream.Seek(0, SeekOrigin.Begin);
          byte[] option = new byte[6];
          stream.Read(option, 0, 3);
          // Unicode option?
          if (option[0] == 255 && option[1] == 254 && option[2] == 1)
          {
            // In the UTF-16 form the byte-order mark and the marker take four bytes, so the size
            // digit is the UTF-16 character at byte 4; "4" gives 4 × 1024 = 4,096.
            stream.Seek(1 * 4, SeekOrigin.Begin);
            byte[] optionBuffer = new byte[2];
            stream.Read(optionBuffer, 0, 2);
            int recordBlockSize = int.Parse(Encoding.Unicode.GetString(optionBuffer, 0, 2), NumberStyles.HexNumber) * 1024;
            // A file of 40,960 bytes passes with 4,096-byte blocks; 40,961 bytes would fail and be
            // treated as corrupt.
            if (stream.Length % recordBlockSize == 0)
            {
              valid = true;
            }
          }
          else if (option[0] == 1)
          {
            // In the UTF-8 form the size digit is the single byte after the marker, and only that
            // one digit is parsed.
            stream.Seek(1 * 1, SeekOrigin.Begin);
            byte[] optionBuffer = new byte[2];
            stream.Read(optionBuffer, 0, 2);
            int recordBlockSize = int.Parse(Encoding.UTF8.GetString(optionBuffer, 0, 1), NumberStyles.HexNumber) * 1024;
            if (stream.Length % recordBlockSize == 0)
            {
              valid = true;
            }
          }
          return valid;
        }
      }

      /// <summary>
      /// Reads block 0 and also sets unicode from the byte-order mark, so it must run before
      /// RawWrite or ReadEntry use an existing file.
      /// </summary>
      public Header ReadHeader()
      {
        Header headerInformation = new Header();
        lock (streamLock)
        {
          stream.Seek(0, SeekOrigin.Begin);
          byte[] option = new byte[2];
          stream.Read(option, 0, 2);
          // Bytes 255, 254 are the UTF-16 little-endian byte-order mark.
          unicode = ((option[0] == 255) && (option[1] == 254));
          int recordBlockSize = 0;
          if (unicode)
          {
            stream.Seek(1 * 4, SeekOrigin.Begin);
            byte[] optionBuffer = new byte[2];
            stream.Read(optionBuffer, 0, 2);
            recordBlockSize = int.Parse(Encoding.Unicode.GetString(optionBuffer, 0, 2), NumberStyles.HexNumber) * 1024;
          }
          else
          {
            stream.Seek(1 * 1, SeekOrigin.Begin);
            byte[] optionBuffer = new byte[1];
            stream.Read(optionBuffer, 0, 1);
            recordBlockSize = int.Parse(Encoding.UTF8.GetString(optionBuffer, 0, 1), NumberStyles.HexNumber) * 1024;
          }

          // Reads the block at index 0 using the size taken from the leading digit.
          var record = ReadRecord(stream, 0, recordBlockSize, unicode);

          // GetString keeps the byte-order mark as a character, so the UTF-16 field starts with
          // two characters before the hex digits and the UTF-8 field with one; "4" becomes 4,096.
          headerInformation.RecordBlockSize = int.Parse(record[0].Substring(unicode ? 2 : 1), NumberStyles.HexNumber) * 1024;
          headerInformation.ApplicationName = record[1];
          headerInformation.ApplicationVersion = record[2];
          headerInformation.CommandLine = record[3];
          headerInformation.UserName = record[4];
          headerInformation.MachineName = record[5];
          headerInformation.OSVersion = record[6];
          // UTCOffset is stored in minutes, as Header computes it.
          headerInformation.UTCOffset = Convert.ToInt32(record[7]);
          headerInformation.IsDaylightSavings = Convert.ToBoolean(record[8]);
          headerInformation.DaylightName = record[9];
          headerInformation.StandardName = record[10];
          // Headers with only eleven fields leave CategoryName and KindName at the values the
          // Header constructor took from Settings.
          if (record.Length > 11)
            headerInformation.CategoryName = record[11];
          if (record.Length > 12)
            headerInformation.KindName = record[12];
        }

        return headerInformation;
      }

      public Entry ReadEntry(long recordNumber, bool readData = true)
      {
        // The record number is zero-based over entries: ReadEntry(0) reads block 1, the block
        // after the header.
        return ReadEntry(recordNumber, readData, streamLock, stream);
      }

      /// <summary>
      /// Uses a stream supplied by the caller and takes no lock, so the caller must keep that
      /// stream from concurrent use.
      /// </summary>
      public Entry ReadEntry(long recordNumber, bool readData, FileStream stream)
      {
        return ReadEntry(stream, recordNumber, HeaderInformation.RecordBlockSize, readData, unicode);
      }

      /// <summary>
      /// Holds the lock across the seek and read so a RawWrite on the same stream cannot move the
      /// position in between.
      /// </summary>
      Entry ReadEntry(long recordNumber, bool readData, object streamLock, FileStream stream)
      {
        lock (streamLock)
        {
          return ReadEntry(stream, recordNumber, HeaderInformation.RecordBlockSize, readData, unicode);
        }
      }

      /// <summary>
      /// Writes the header at offset 0 and pads it with spaces to one block so entry n starts at
      /// byte n × RecordBlockSize.
      /// </summary>
      [MethodImpl(MethodImplOptions.AggressiveInlining)]
      void WriteHeader(Header header)
      {
        StringBuilder sb = new StringBuilder(this.header.RecordBlockSize * 2);
        sb.AppendFormat("",
          Convert.ToString(header.RecordBlockSize / 1024, 16),
          header.ApplicationName,
          header.ApplicationVersion,
          header.CommandLine,
          header.UserName,
          header.MachineName,
          header.OSVersion,
          header.UTCOffset.ToString(),
          header.IsDaylightSavings.ToString(),
          header.DaylightName,
          header.StandardName,
          header.CategoryName,
          header.KindName);

        byte[] bytes = null;
        if (unicode)
          bytes = Encoding.Unicode.GetBytes(sb.ToString());
        else
          bytes = Encoding.UTF8.GetBytes(sb.ToString());

        // Add space padding at end
        int paddingLength = this.header.RecordBlockSize;
        // In UTF-16 mode the padding is two bytes shorter than the remaining space.
        int pad = unicode ? 2 : 0;
        paddingLength -= pad;
        paddingLength -= bytes.Length;
        paddingLength = Math.Max(0, paddingLength);
        // Padding is clamped at zero when the header text already fills the block.
        var padding = Enumerable.Repeat((byte)0x20, paddingLength).ToArray();

        // Written and flushed under the lock so readers never see half a header.
        lock (streamLock)
        {
          stream.Seek(0, System.IO.SeekOrigin.Begin);
          stream.Write(bytes, 0, bytes.Length);
          stream.Write(padding, 0, padding.Length);
          stream.Flush();
        }
      }

      /// <summary>
      /// Central write path: it normalizes nulls, drops entries when no log is open and, on the
      /// first exception, stops all later writes and reports the failure elsewhere.
      /// </summary>
      [MethodImpl(MethodImplOptions.AggressiveInlining)]
      internal static void Write(string data, string type, string category = "", string kind = "", long now = 0)
      {
        try
        {
          // A plain read of the flag set by Interlocked.Exchange below; once it is 1 the entry is
          // dropped.
          if (slogIsDead == 1)
            return;

          // Nulls become empty strings because EscapeControlCharacters and RawWrite call string
          // methods on each field.
          data = data ?? string.Empty;
          type = type ?? string.Empty;
          category = category ?? String.Empty;
          kind = kind ?? String.Empty;

          // Closed or not yet opened: the entry is dropped without error.
          if (currentLog == null)
          {
            return;
          }
          currentLog.RawWrite(data, type, category, kind, when: now);
        }
        catch (Exception exc)
        {
          // Marks logging as dead before any recovery attempt, so entries written during recovery
          // go through RawWrite directly.
          Interlocked.Exchange(ref slogIsDead, 1);

          // Check to see if this exception indictes that we need to delete the reserve space file
          if (exc is IOException && exc.Message.StartsWith("There is not enough space on the disk."))
          {
            try
            {
              // Freeing the reserved gigabyte makes room to write the low-space message to the
              // event log and to the log file itself.
              if (File.Exists(CurrentLog.ReserveFileName))
              {
                File.SetAttributes(CurrentLog.ReserveFileName, FileAttributes.Normal);
                File.Delete(CurrentLog.ReserveFileName);

                // Application exception log information about low disk spsace
                var drive = Path.GetPathRoot(CurrentLog.FileName);

                string message =
                  "Low disk space on drive " + drive + ".\n"
                  + "The 1GB “SageLog≡Reserve” file has been deleted to facilitate system stability.\n"
                  + "Sage logging is now disabled.\n"
                  + "Application: “" + Sage.Diagnostics.Log.Settings.ApplicationName + "”\n"
                  + "Log file: “" + CurrentLog.FileName + "”";

                EventLog applicationLog = new EventLog("Application");
                applicationLog.Source = "Application";
                applicationLog.WriteEntry(message, EventLogEntryType.Error);

                // RawWrite is called directly because Write now returns at once with logging
                // marked dead.
                currentLog.RawWrite(message, "Exception", "", "");
              }
            }
            catch
            {
            }
          }

          // Use the default event log for this application
          try
          {
            // Reports the original exception to the Windows Application event log and tries to add
            // it to the log file; failures here are ignored, as there is nowhere left to report
            // them.
            EventLog applicationLog = new EventLog("Application");
            applicationLog.Source = "Application";
            applicationLog.WriteEntry(String.Format("Sage logging encountered an exception.\n\nApplication: “{0}”.\nLog file: “{1}”.\n\nException:\n{2}", Log.Settings.ApplicationName, CurrentLog.FileName, exc), EventLogEntryType.Error);
            currentLog.RawWrite(exc.ToString(), "Exception", "", "");
          }
          catch  // eat irrecoverable exceptions
          {
          }
        }
      }

      /// <summary>
      /// Creates the shared log only when none exists, so repeated calls are harmless and do not
      /// switch files.
      /// </summary>
      [MethodImpl(MethodImplOptions.AggressiveInlining)]
      public static void Initialize()
      {
        if (currentLog == null)
        {
          // With no file name set, UseSettingsDefaults builds one and also starts the flag-file
          // monitor.
          if (string.IsNullOrEmpty(Settings.FileName))
            Settings.UseSettingsDefaults();
          currentLog = new Internal(Settings.FileName);
        }
      }

      /// <summary>
      /// Interlocked.Read keeps the 64-bit count from tearing when read on 32-bit processes.
      /// </summary>
      public long RecordCount { get { return Interlocked.Read(ref recordCount); } }
      public Header HeaderInformation { get { return header; } }
      public string FileName { get; protected set; }
      private string ReserveFileName { get; set; }

      [MethodImpl(MethodImplOptions.AggressiveInlining)]
      public static void Close()
      {
        // Errors from Dispose are ignored and currentLog is cleared in any case, so later Write
        // calls just drop entries.
        if (currentLog != null)
        {
          try
          {
            currentLog.Dispose();
          }
          catch
          {
          }
          currentLog = null;
        }
      }

      [MethodImpl(MethodImplOptions.AggressiveInlining)]
      public void Dispose()   // implement IDisposable
      {
        Dispose(true);
        GC.SuppressFinalize(this);
      }

      /// <summary>
      /// Takes streamLock so a RawWrite already inside the lock finishes first; clearing stream
      /// makes later RawWrite calls return at their null check.
      /// </summary>
      protected virtual void Dispose(bool managedResource)
      {
        if (managedResource)
        {
          lock (streamLock)
          {
            if (stream != null)
            {
              stream.Flush();
              stream.Close();
              stream.Dispose();
              stream = null;
            }
          }
        }
      }

      /// <summary>
      /// Parses one entry from block recordNumber + 1 in the field order RawWrite uses: id, time,
      /// thread id, thread name, type, category, kind, data.
      /// </summary>
      static Entry ReadEntry(FileStream stream, long recordNumber, int recordBlockSize, bool readData, bool unicode)
      {
        Entry entryInformation = new Entry();
        string[] record = ReadRecord(stream, recordNumber + 1, recordBlockSize, unicode);
        int index = 0;
        // The first field starts with the newline RawWrite puts at the front of every record, and
        // Substring(2) drops it; "\r\n1a" gives id 26.
        entryInformation.Id = long.Parse(record[index++].Substring(2), NumberStyles.HexNumber);
        // The time is a hex UTC FILETIME; DateLong is the same moment as a local FILETIME.
        entryInformation.Date = DateTime.FromFileTimeUtc(long.Parse(record[index++], NumberStyles.HexNumber));
        entryInformation.DateLong = entryInformation.Date.ToFileTime();
        entryInformation.ThreadId = int.Parse(record[index++], NumberStyles.HexNumber);
        entryInformation.ThreadName = record[index++];
        // Thread id 7 named "Main" becomes "007 - Main"; ids over three digits print in full.
        entryInformation.ThreadDisplayName = string.Format("{0:000} - {1}", entryInformation.ThreadId, entryInformation.ThreadName);
        entryInformation.Type = record[index++];
        // Records with only six fields have no category or kind, so the data is the sixth field
        // and Category and Kind keep their empty defaults.
        if (record.Length > 6)
          entryInformation.Category = record[index++];
        if (record.Length > 7)
          entryInformation.Kind = record[index++];
        if (readData)
        {
          // A data field that begins with SUB continues the previous record and one that ends with
          // SUB continues in the next; each half is labeled rather than joined.
          entryInformation.Data = record[index++];
          // "stitch" together records that span blocks
          if (entryInformation.Data.StartsWith("\u001A")) // SUBSTITUTE - denotes preceding record is a "continuation" record
          {
            entryInformation.Data = "[Continued]" + System.Environment.NewLine + entryInformation.Data.TrimStart(new char[] { '\u001A' });
          }
          else if (entryInformation.Data.EndsWith("\u001A")) // SUBSTITUTE - denotes next record is a "continuation" record
          {
            entryInformation.Data = entryInformation.Data.TrimEnd(new char[] { '\u001A' }) + System.Environment.NewLine + "[Continued]";
          }
        }

        return entryInformation;
      }

      /// <summary>
      /// Request file system compression for a log file.
      /// </summary>
      /// <param name="fileName"></param>
      static bool Compress(string fileName)
      {
        // Asks the file system to compress the file through WMI and reports whether it worked.
        bool success = false;
        FileInfo fileInfo = new FileInfo(fileName);
        // Files that are already compressed return true without a WMI call.
        if ((fileInfo.Attributes & FileAttributes.Compressed) == 0)
        {
          // This may fail if the file system does not support compression.
          try
          {
            // Builds a WMI object path for the CIM_DataFile instance of this file, with the name
            // in single quotes.
            var path = string.Format("CIM_DataFile='{0}'", fileInfo.FullName);
            using (var file = new System.Management.ManagementObject(path))
            {
              using (var outParams = file.InvokeMethod("Compress", null, null))
              {
                // A ReturnValue of 0 counts as success; any exception, such as a file system
                // without compression, returns false.
                success = ((uint)(outParams.Properties["ReturnValue"].Value) == 0);
              }
            }
          }
          catch
          {
            success = false;
          }
        }
        else
        {
          success = true;
        }

        return success;
      }

      // Find and redact sensitive data in a statement that would otherwise be logged as SQL traffic
      internal static string RedactSQLStatement(string statement)
      {
        // Support debugging....
        if (Sage.Settings.Application.IsSet("NoSQLRedaction"))
          return statement;

        // Get rid of white space on the ends of the string
        statement = statement.Trim();

        // Initialize the redacted statement
        var redacted = statement;

        // Check for the presence of encryption option sub-strings
        foreach (var encryptionStatement in sensitiveSQLStatements)
        {
          // The statement must not be null since it is trimmed first. With "EXEC
          // [Security].[CreateMasterEncryptionKey] 'abc', 12" the phrase stays and the rest
          // becomes " '■■■', ■■ [Redacted]".
          var position = statement.IndexOf(encryptionStatement, 0, StringComparison.OrdinalIgnoreCase);
          if (position >= 0)
          {
            // The matched phrase itself stays readable so the reader can tell which statement was
            // masked.
            redacted = statement.Substring(0, position + encryptionStatement.Length);

            // Redact the rest of the statement, preserving any "white space" so that the statement "shape" is readable
            for (int i = position + encryptionStatement.Length; i < statement.Length; ++i)
            {
              // Letters and digits become ■ while spaces and punctuation are kept, so lengths and
              // layout stay visible without the values.
              if (Char.IsLetterOrDigit(statement[i]))
                redacted += "■";    // Large black square for redacted characters
              else
                redacted += statement[i];
            }

            // Indicate to the reader that the braces (representing sensitive infomation) has been redacted
            redacted += " [Redacted]";
            return redacted;
          }
        }

        // Check for the presence of sensitive encrypted options that should not be logged
        foreach (var encryptionOption in encryptionOptions)
        {
          // This search uses String.IndexOf(string), which is case-sensitive, unlike the loop
          // above. "CREATE PROCEDURE p WITH ENCRYPTION AS SELECT 1" becomes "… WITH ENCRYPTION ■■
          // ■■■■■■ ■ [Redacted]".
          var position = statement.IndexOf(encryptionOption);
          if (position >= 0)
          {
            // Copy the statement up to and including the sensitive option
            redacted = statement.Substring(0, position + encryptionOption.Length);

            // Redact the rest of the statement, preserving any "white space" so that the statement "shape" is visually preserved
            for (int i = position + encryptionOption.Length; i < statement.Length; ++i)
            {
              if (Char.IsLetterOrDigit(statement[i]))
                redacted += "■";    // Large black square for redacted characters
              else
                redacted += statement[i];
            }

            // Indicate to the reader that the braces (representing sensitive infomation) has been redacted
            redacted += " [Redacted]";
            return redacted;
          }
        }

        // No redactions made
        return redacted;
      }

      /// <summary>
      /// Builds one record, splits data that will not fit in one block into a continuation record,
      /// pads the bytes to a full block and appends under streamLock.
      /// </summary>
      [MethodImpl(MethodImplOptions.AggressiveInlining)]
      void RawWrite(string data, string type, string category, string kind, long when = 0)
      {
        //If stream is null, it has been disposed of - prepare to lock if it exists
        if (stream == null)
          return;

        // Escape delimiters within fields
        data = EscapeControlCharacters(data);
        // Escaping comes before the record is assembled so separator characters inside a value
        // cannot end a field or the record early.
        type = EscapeControlCharacters(type);
        category = EscapeControlCharacters(category);
        kind = EscapeControlCharacters(kind);

        // Always indent subject to the indent level of the scoper
        var logIndent = Interlocked.Read(ref ScopeLogger.Indent);
        // ScopeLogger.Indent sets nesting; negative values are clamped to zero.
        if (logIndent < 0)
        {
          logIndent = 0;
        }
        // Four spaces per level: an indent of 2 prefixes the data with 8 spaces.
        data = string.Format("{0}{1}", new string(' ', (int)logIndent * 4), data);

        // A new file starts at 0, so its first entry gets id 1 and lands in block 1.
        var recordNumber = Interlocked.Increment(ref recordCount);

        // A when of 0 means the caller gave no time; the stamp is a UTC FILETIME in 100-nanosecond
        // ticks.
        if (when == 0)
        {
          when = DateTime.UtcNow.ToFileTimeUtc();
        }
        Thread thread = Thread.CurrentThread;

        // Use of stringbuilder
        // Profiling revealed that 'new' was becoming time expensive in this method.
        // Thread static optimization used to boost performance
        // (becuase stringbuilder is not thread safe).
        if (sb is null)
        {
          // sb is thread-static, so each thread reuses its own builder; capacity is twice the
          // block size.
          sb = new StringBuilder(header.RecordBlockSize * 2); // Double size to allow for unicode
        }
        else
        {
          sb.Clear();
        }

        // Record entry contents
        // Start with a new line
        sb.Append(System.Environment.NewLine);

        // Entry sequence
        sb.Append(Convert.ToString(recordNumber, 16));
        sb.Append(FieldSeparator);

        // Entry date
        sb.Append(Convert.ToString(when, 16));
        sb.Append(FieldSeparator);

        // Thread id
        sb.Append(Convert.ToString(thread.ManagedThreadId, 16));
        sb.Append(FieldSeparator);

        // Thread name
        sb.Append(GetCurrentThreadName());
        sb.Append(FieldSeparator);

        // Entry type
        sb.Append(type);
        sb.Append(FieldSeparator);

        // Entry category
        sb.Append(category);
        sb.Append(FieldSeparator);

        // Entry kind
        sb.Append(kind);
        sb.Append(FieldSeparator);

        string continuation = null;
        // Due to minimum size constraints of SLG log files, it is possble for a record to exceed one block in length (the minumum).
        // Records that go over the block boundary need to be truncated to fit within a single log file block, the truncated data
        // must be put back together when read.
        // Calculate maximum character count to avoid line spanning. Always include the record separator in the calculation.
        // Divide by 2 because this is a unicode write, including 2 bytes per character written
        int maximumCharacterCount = (header.RecordBlockSize / 2);
        // Counts the characters already used by the prefix fields, which shrink the room left for
        // the data.
        var length = sb.Length;
        // The extra one reserves the record separator appended after the data.
        length = length + 1; // Prevent off by one issues.
        maximumCharacterCount = maximumCharacterCount - (length); // space for record separator
        // With 4,096-byte blocks there are 2,048 characters; a 60-character prefix leaves 1,987.
        // Data of 3,000 characters keeps 1,986 plus SUB, and the remaining 1,014 go to the
        // continuation.
        if (data.Length > maximumCharacterCount)
        {
          // The continuation starts with SUB so ReadEntry marks it as the tail of the previous
          // record.
          continuation = "\u001A" + data.Substring(maximumCharacterCount - 1);
          data = data.Substring(0, maximumCharacterCount - 1) + "\u001A"; // SUBSTITUTE character
        }

        // Entry data
        sb.Append(data);
        // Ends the record; the space padding appended after it is skipped by ReadRecord.
        sb.Append(RecordSeparator);

        // Get byte form of string to count it's length
        byte[] bytes = null;
        // The encoding follows unicode, which is read from the file header or defaults to UTF-8
        // for new files.
        if (unicode)
          bytes = Encoding.Unicode.GetBytes(sb.ToString());
        else
          bytes = Encoding.UTF8.GetBytes(sb.ToString());

        // Determine how many space characters to pad the record out to fill the block
        int gap = header.RecordBlockSize;
        // Pads with spaces to fill the block: a 1,500-byte record gets 2,596 bytes of padding at
        // 4,096.
        gap -= bytes.Length;
        gap = Math.Max(0, gap);
        var padding = Enumerable.Repeat((byte)0x20, gap).ToArray();

        // Seeking to the end inside the lock is needed because readers share this stream and may
        // have moved its position.
        lock (streamLock)
        {
          stream.Seek(0, System.IO.SeekOrigin.End);
          // Math.Min caps the write at one block so later blocks keep their offsets; bytes beyond
          // the block are not written.
          stream.Write(bytes, 0, Math.Min(bytes.Length, header.RecordBlockSize));
          stream.Write(padding, 0, padding.Length);
          stream.Flush();
        }

        // Recurse to write any continuation record - modify now so that it is ordered after the previous log
        if (!string.IsNullOrEmpty(continuation))
          RawWrite(continuation, type, category, kind, when + 1);
      }

      /// <summary>
      /// Reads block recordNumber at offset recordNumber × recordBlockSize, removes escapes, stops
      /// at the first unescaped record separator and splits the rest into fields.
      /// </summary>
      [MethodImpl(MethodImplOptions.AggressiveInlining)]
      static string[] ReadRecord(FileStream stream, long recordNumber, int recordBlockSize, bool unicode)
      {
        // Both factors are cast to long so large files do not overflow: block 600,000 at 4,096
        // bytes is about 2.46 GB.
        long offset = (long)recordNumber * (long)recordBlockSize;
        stream.Seek(offset, SeekOrigin.Begin);
        byte[] bytes = new byte[recordBlockSize];
        stream.Read(bytes, 0, recordBlockSize);
        string record_ = null;
        if (unicode)
          record_ = Encoding.Unicode.GetString(bytes, 0, recordBlockSize);
        else
          record_ = Encoding.UTF8.GetString(bytes, 0, recordBlockSize);

        // A fresh builder per call, unlike the thread-static sb that RawWrite uses.
        StringBuilder sb = new StringBuilder(recordBlockSize);

        for (int i = 0; i < record_.Length; ++i)
        {
          // Unescape delimiters within fields
          var c = record_[i];
          switch (c)
          {
            // ESC makes the next character literal, so an escaped separator or ESC is kept as
            // data.
            case ESC: // ESCAPE
              c = record_[++i];
              sb.Append(c);
              break;
            // Setting i to the length ends the loop, dropping the padding after the record.
            case RCD: // Don't continue past the record separator
              i = record_.Length;
              break;
            default:
              sb.Append(c);
              break;
          }
        }

        // Splits on the unit separator; block 0 yields header fields, other blocks yield entry
        // fields.
        return sb.ToString().Split('\u001F');  // Unit Separator			
      }

      // Common delimiters used in SLG log files (stuff we don't want people inserting into data.)
      const char ESC = '\u001B';           // Escape
      /// <summary>
      /// HNT is also the marker at the start of the header, which is why it is escaped in values.
      /// </summary>
      const char HNT = '\u0001';           // Heading
      const char FLD = '\u001F';           // Field Delimiter      
      const char RCD = '\u001E';           // Record Delimiter

      [MethodImpl(MethodImplOptions.AggressiveInlining)]
      static string EscapeControlCharacters(string data)
      {
        // Escape Escape
        data = data.Replace(ESC.ToString(), ESC.ToString() + ESC);  // Escape (this first)
        data = data.Replace(HNT.ToString(), ESC.ToString() + HNT);  // Heading      
        data = data.Replace(FLD.ToString(), ESC.ToString() + FLD);  // Field Delimiter
        data = data.Replace(RCD.ToString(), ESC.ToString() + RCD);  // Record Delimiter      

        return data;
      }

      /// <summary>
      /// Deletes .slg and .lnk files in the log folder last written before the cutoff, and .slg
      /// files shorter than MinimumEntries blocks; the current log and read-only files are kept and
      /// per-file errors are ignored.
      /// </summary>
      private static void RemoveExpiredLogFiles()
      {
        int retentionDays = Settings.LogRetentionDays;
        int minimumEntries = Settings.MinimumEntries;
        // The cutoff is StartTime minus the retention days, so it is measured from when the type
        // initialized.
        DateTime expiration = StartTime.AddDays(-retentionDays);
        Log.Information(string.Format("Deleting Sage Log (.slg) and shortcut files older than {0} or with fewer than {1} entries.", expiration, minimumEntries));

        string directory = Path.GetDirectoryName(CurrentLog.FileName);
        // Union also drops any path that appears in both listings.
        foreach (string file in Directory.GetFiles(directory, "*.slg").Union(Directory.GetFiles(directory, "*.lnk")))
        {
          // Never delete the log that is currently in use
          if (file.Equals(CurrentLog.FileName, StringComparison.OrdinalIgnoreCase))
            continue;

          try
          {
            FileInfo fileInfo = new FileInfo(file);
            // With 4,096-byte blocks and MinimumEntries 1, any .slg under 4,096 bytes is deleted
            // whatever its age.
            if (File.GetLastWriteTimeUtc(file) < expiration ||
                (Path.GetExtension(file).Equals(".slg", StringComparison.OrdinalIgnoreCase) && fileInfo.Length < minimumEntries * CurrentLog.HeaderInformation.RecordBlockSize))
            {
              if ((File.GetAttributes(file) & FileAttributes.ReadOnly) != FileAttributes.ReadOnly)
              {
                File.Delete(file);
                Log.Information("Deleted " + file);
              }
            }
          }
          catch (Exception)
          {
          }
        }
      }

      /// <summary>
      /// Compiled only into DEBUG builds; it reads the BreakOnLongCommandExecute setting as an
      /// integer threshold and falls back to 1,000,000 when the value is missing or not an integer.
      /// </summary>
      [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
      [Conditional("DEBUG")]
      internal static void BreakOnLongCommandExecute(double elapsed)
      {
        string[] breakMethods = new string[]
        {
          "NorveTor.SQL.Server.CreateDatabase",
          "Sage.BISQL.Server_Extensions.CreateCompanyDatabase",
          "Sage.SageReplicator.Replicator.BulkCopier.ExecuteBulkTransferProcedure",
          "Sage.SageReplicator.Replicator.Program.ApplyPermissions"
        };

        if (Debugger.IsBreakRequired(false, "BreakOnLongCommandExecute", breakMethods))
        {
          int threshold = 1000000;
          string setting = Sage.Settings.Shared.GetSetting("BreakOnLongCommandExecute");
          if (!string.IsNullOrEmpty(setting) && !int.TryParse(setting, out threshold))
            threshold = 1000000;
        }
      }

      /// <summary>
      /// Creates the shortcut through late-bound calls on the WScript.Shell object, sets its
      /// properties through IWshShortcut and saves it to fileName.
      /// </summary>
      private static void CreateShortcut(string fileName, string targetPath, string arguments, string workingDirectory, string description, string hotkey, string iconPath)
      {
        // InvokeMember returns the shortcut COM object, which is cast to the interface declared
        // below.
        var shortcut = (IWshShortcut)type.InvokeMember("CreateShortcut", BindingFlags.InvokeMethod, null, shell, new object[] { fileName });
        if (shortcut != null)
        {
          shortcut.Description = description;
          shortcut.Hotkey = hotkey;
          shortcut.TargetPath = targetPath;
          shortcut.WorkingDirectory = workingDirectory;
          shortcut.Arguments = arguments;
          // An icon is applied only when the path is given and the file exists, so a missing icon
          // never fails the save.
          if (!string.IsNullOrEmpty(iconPath) && File.Exists(iconPath))
            shortcut.IconLocation = iconPath;
          shortcut.Save();
        }
      }

      /// <summary>
      /// One parsed entry; Data is null once IndexedContainer has indexed it, until it is read
      /// again.
      /// </summary>
      public class Entry
      {
        public long Id { get; set; }
        public DateTime Date { get; set; }
        public long DateLong { get; set; }
        public Int32 ThreadId { get; set; }
        public string ThreadName { get; set; }
        public string ThreadDisplayName { get; set; }
        public string Type { get; set; }
        public string Category { get; set; } = "";  // Default is empty string
        public string Kind { get; set; } = "";      // Default is empty string
        public string Data { get; set; }
        /// <summary>
        /// Needs Data loaded; the match ignores case.
        /// </summary>
        public bool ContainsSearchText(string text) { return Data.IndexOf(text, StringComparison.OrdinalIgnoreCase) >= 0; }
        /// <summary>
        /// Formats an entry for display, with control characters shown as visible symbols and, when
        /// showHeader is set, a block of labeled fields ahead of the data.
        /// </summary>
        public string DetailedInformation(Header header, bool showHeader)
        {
          string data = ShowControlCharacterGlyphs(Data);
          // newlines in file are represented with a unix only newline make file wrap properly in windows any newlines need to be converted.
          data = data.Replace("\n", "\r\n");
          // Entries whose type starts with "Trace" lose leading whitespace, which includes the
          // indentation RawWrite added.
          if (Type.StartsWith("Trace", StringComparison.OrdinalIgnoreCase)) // Leave complete call stack parameters list alone.
            data = data.TrimStart();

          if (showHeader)
          {
            // Format verbose output
            var threadName = ThreadName;
            // {3} is the creator's local time, UTC plus the header's offset, and {2} the viewer's
            // local time: 12:00 UTC with an offset of -300 shows 07:00 for the creator.
            const string verboseOutputTemplate =
              "           Entry Id:  {0:N0}\r\n" +
              "            Created:  {1} (UTC)\r\n" +
              " Creator Local Time:  {3} ({10} {9})\r\n" +
              "Observer Local Time:  {2} ({11} {8})\r\n" +
              "  \r\n" +
              "          Thread Id:  {4} - {5}\r\n" +
              "         Entry Type:  {6}\r\n" +
              "         {13}:  {12}\r\n" +
              "         {14}:  {15}\r\n" +
              "               Data:\r\n\r\n{7}\r\n";
            return string.Format(verboseOutputTemplate,
              Id,
              Date.ToString("yyyy-MM-dd HH:mm:ss.ffffff"),
              Date.ToLocalTime().ToString("yyyy-MM-dd HH:mm:ss.ffffff"),
              Date.AddMinutes(header.UTCOffset).ToString("yyyy-MM-dd HH:mm:ss.ffffff"),
              ThreadId,
              threadName,
              Type,
              data,
              TimeZone.CurrentTimeZone.IsDaylightSavingTime(Date.ToLocalTime()) ? TimeZone.CurrentTimeZone.DaylightName : TimeZone.CurrentTimeZone.StandardName,
              (header.IsDaylightSavings ? header.DaylightName : header.StandardName),
              Date.AddMinutes(header.UTCOffset).ToString("~hh:mm:ss.fff tt"),
              Date.ToLocalTime().ToString("~hh:mm:ss.fff tt"),
              Category,
              header.CategoryName.PadLeft(10),
              header.KindName.PadLeft(10),
              Kind);
          }
          else
            return data;
        }

        /// <summary>
        /// Replaces characters 0–31 other than tab, LF and CR with their Unicode Control Picture
        /// symbols; the flags can also turn newlines or tabs into spaces.
        /// </summary>
        private string ShowControlCharacterGlyphs(string data, bool newlineToSpace = false, bool tabToSpace = false)
        {
          for (int i = 0; i < 32; i++)
          {
            switch (i)
            {
              case 10: // \n - leave as is
              case 13: // \r - leave as is
              case 9: // \t - leave as is
                continue;
            }

            // U+2400 plus the code: the unit separator 0x1F is shown as U+241F.
            data = data.Replace(char.ConvertFromUtf32(i), char.ConvertFromUtf32(0x2400 + i));
          }

          // When newlines become spaces, entries other than Trace also lose leading whitespace.
          if (newlineToSpace)
          {
            data = data.Replace(char.ConvertFromUtf32(10), " ");
            data = data.Replace(char.ConvertFromUtf32(13), " ");

            // End Trace entries with newline, indentation, call stack and/or interception flag
            if (!Type.StartsWith("Trace", StringComparison.OrdinalIgnoreCase)) //Leave complete call stack parameters list alone.
              data = data.TrimStart(); // Remove any unwanted white space at the front of the string
          }
          if (tabToSpace)
          {
            data = data.Replace(char.ConvertFromUtf32(9), "    ");

            // End Trace entries with newline, indentation, call stack and/or interception flag
            if (!Type.StartsWith("Trace", StringComparison.OrdinalIgnoreCase))
              data = data.TrimStart(); // Remove any unwanted white space at the front of the string				
          }

          return data;
        }


        /// <summary>
        /// Sort key by date then id, so entries with the same timestamp stay distinct keys in a
        /// SortedDictionary; a null or other object compares as -1.
        /// </summary>
        public class DateAsc_Key : IComparable
        {
          public DateAsc_Key(long date, long id)
          {
            Date = date;
            Id = id;
          }

          public long Id { get; set; }
          public long Date { get; set; }
          public int CompareTo(object obj)
          {
            if (obj == null)
              return -1;

            DateAsc_Key other = obj as DateAsc_Key;
            if (other == null)
              return -1;

            if (Date < other.Date) return -1;
            if (Date > other.Date) return 1;
            if (Id < other.Id) return -1;
            if (Id > other.Id) return 1;
            return 0;
          }
        }

        /// <summary>
        /// Reverse of DateAsc_Key: later dates come first, and higher ids first within the same
        /// date.
        /// </summary>
        public class DateDesc_Key : IComparable
        {
          public DateDesc_Key(long date, long id)
          {
            Date = date;
            Id = id;
          }

          public long Id { get; set; }
          public long Date { get; set; }
          public int CompareTo(object obj)
          {
            if (obj == null)
              return -1;

            DateDesc_Key other = obj as DateDesc_Key;
            if (other == null)
              return -1;

            if (Date < other.Date) return 1;
            if (Date > other.Date) return -1;
            if (Id < other.Id) return 1;
            if (Id > other.Id) return -1;
            return 0;
          }
        }
      }

      /// <summary>
      /// Log metadata kept in block 0; the constructor takes values from Settings, with process and
      /// environment values as fallbacks.
      /// </summary>
      public class Header
      {
        public string CategoryName { get; set; } = "Category";  // Default is “Category”
        public string KindName { get; set; } = "Kind";          // Default is “Kind”

        public Header()
        {
          RecordBlockSize = Settings.RecordBlockSize;
          // Falls back to the product name of the Windows Forms application when Settings has no
          // name.
          ApplicationName = Settings.ApplicationName ?? System.Windows.Forms.Application.ProductName;
          ApplicationVersion = Settings.ApplicationVersion ?? Process.GetCurrentProcess().MainModule.FileVersionInfo.ProductVersion;
          CommandLine = System.Environment.GetCommandLineArgs()[0];
          UserName = string.Format("{0}\\{1}",
            string.IsNullOrEmpty(System.Environment.UserDomainName) ? System.Environment.MachineName : System.Environment.UserDomainName,
             System.Environment.UserName);
          MachineName = System.Environment.MachineName;
          OSVersion = System.Environment.OSVersion.ToString();
          // Offset in minutes at construction time, e.g. -300 for UTC−5; the DaylightName and
          // StandardName below say which zone name applied.
          UTCOffset = Convert.ToInt32(TimeZone.CurrentTimeZone.GetUtcOffset(DateTime.Now).TotalMinutes);
          IsDaylightSavings = TimeZone.CurrentTimeZone.IsDaylightSavingTime(DateTime.Now);
          DaylightName = TimeZone.CurrentTimeZone.DaylightName;
          StandardName = TimeZone.CurrentTimeZone.StandardName;
          CategoryName = Settings.CategoryName;
          KindName = Settings.KindName;
        }

        public int RecordBlockSize { get; set; }
        public string ApplicationName { get; set; }
        public string ApplicationVersion { get; set; }
        public string CommandLine { get; set; }
        public string UserName { get; set; }
        public string MachineName { get; set; }
        public string OSVersion { get; set; }
        public int UTCOffset { get; set; }
        public bool IsDaylightSavings { get; set; }
        public string DaylightName { get; set; }
        public string StandardName { get; set; }
      }

      /// <summary>
      /// In-memory index of a log for a viewer: entries without data in four sorted views, the
      /// distinct threads, types, categories and kinds, and a color for each thread.
      /// </summary>
      public class IndexedContainer
      {
        /// <summary>
        /// Each pair holds every value seen and the values currently selected; SelectLogEntries
        /// filters on the selected threads and types.
        /// </summary>
        public List<object> AllThreads = new List<object>();
        public List<object> FilteredThreads = new List<object>();

        public List<object> AllTypes = new List<object>();
        public List<object> FilteredTypes = new List<object>();

        public List<object> AllCategories = new List<object>();
        public List<object> FilteredCategories = new List<object>();

        public List<object> AllKinds = new List<object>();
        public List<object> FilteredKinds = new List<object>();

        /// <summary>
        /// Results keyed by sort column, order and selected filters.
        /// </summary>
        Dictionary<string, List<Entry>> cachedResults = new Dictionary<string, List<Entry>>();
        /// <summary>
        /// Keyed by ThreadDisplayName; GetThreadColor depends on every indexed thread having an
        /// entry.
        /// </summary>
        public Dictionary<object, System.Drawing.Color> ThreadColors = new Dictionary<object, System.Drawing.Color>();
        Stack<System.Drawing.Color> availableColors = new Stack<System.Drawing.Color>();
        /// <summary>
        /// Four orderings of the same Entry objects, so a sort is only a walk over one dictionary.
        /// </summary>
        SortedDictionary<Entry.DateAsc_Key, Entry> DateAsc = new SortedDictionary<Entry.DateAsc_Key, Entry>();
        SortedDictionary<Entry.DateDesc_Key, Entry> DateDesc = new SortedDictionary<Entry.DateDesc_Key, Entry>();
        SortedDictionary<long, Entry> IdAsc = new SortedDictionary<long, Entry>();
        SortedDictionary<long, Entry> IdDesc = new SortedDictionary<long, Entry>();

        /// <summary>
        /// Loads every entry once, reporting progress; cancelling clears the lists, cache and
        /// colors and marks the state Cancelled.
        /// </summary>
        public IndexedContainer(Internal log, Threading.Tasks.ProgressControl progressControl)
        {
          progressControl.CurrentState = Sage.Threading.Tasks.ProgressControl.State.Running;
          progressControl.Completed = 0;

          LoadThreadColorArray();
          DateAsc.Clear();
          DateDesc.Clear();
          IdAsc.Clear();
          IdDesc.Clear();
          // The count comes from the log's record counter, which the Internal constructor derives
          // from the file length.
          Count = log.RecordCount;
          progressControl.Total = (int)this.Count;
          progressControl.StartTime = DateTime.UtcNow;
          for (long i = 1; i <= Count; i++)
          {
            if (progressControl.IsCancellationRequested)
              break;

            var entry = log.ReadEntry(i);
            // An entry whose data starts with "Title:" sets Title to the text after those six
            // characters; the last one read wins.
            if (entry.Data.StartsWith("Title:"))
              Title = entry.Data.Substring(6);
            // Data is dropped after the Title check so only the small fields stay in memory.
            entry.Data = null; // Don't keep full log records in memory, page in during use.

            DateAsc.Add(new Entry.DateAsc_Key(entry.DateLong, entry.Id), entry);
            DateDesc.Add(new Entry.DateDesc_Key(entry.DateLong, entry.Id), entry);
            IdAsc.Add(entry.Id, entry);
            // Keyed by long.MaxValue minus the id so ascending key order yields descending ids: id
            // 2 sorts before id 1.
            IdDesc.Add(long.MaxValue - entry.Id, entry);
            // Threads take colors from the stack in pop order; once it is empty, further threads
            // get white.
            if (!ThreadColors.Keys.Contains(entry.ThreadDisplayName))
            {
              if (availableColors.Count > 0)
                ThreadColors.Add(entry.ThreadDisplayName, availableColors.Pop());
              else
                ThreadColors.Add(entry.ThreadDisplayName, System.Drawing.Color.White);
            }

            // Filtered lists start with every value, so a fresh container shows everything.
            UniqueListAdd(AllThreads, entry.ThreadDisplayName);
            UniqueListAdd(FilteredThreads, entry.ThreadDisplayName);

            UniqueListAdd(AllTypes, entry.Type);
            UniqueListAdd(FilteredTypes, entry.Type);

            UniqueListAdd(AllCategories, entry.Category);
            UniqueListAdd(FilteredCategories, entry.Category);

            UniqueListAdd(AllKinds, entry.Kind);
            UniqueListAdd(FilteredKinds, entry.Kind);

            progressControl++;
          }

          if (progressControl.IsCancellationRequested)
          {
            progressControl.CurrentState = Sage.Threading.Tasks.ProgressControl.State.Cancelled;

            // Reutrn the indexed container to it's original state
            cachedResults.Clear();
            AllThreads.Clear();
            FilteredThreads.Clear();
            AllTypes.Clear();
            FilteredTypes.Clear();
            AllCategories.Clear();
            FilteredCategories.Clear();
            AllKinds.Clear();
            FilteredKinds.Clear();
            ThreadColors.Clear();

            return;
          }

          progressControl.CurrentState = Sage.Threading.Tasks.ProgressControl.State.Completed;
        }

        /// <summary>
        /// Indexes only entries added since the last load or update, using the record count taken
        /// from the file length.
        /// </summary>
        public void Update(Internal log, Threading.Tasks.ProgressControl progressControl)
        {
          using (new ScopeLogger("Trace"))
          {
            progressControl.CurrentState = Sage.Threading.Tasks.ProgressControl.State.Running;
            progressControl.Completed = 0;

            //Update Indexed Container with any new log entries in the log
            log.UpdateRecordCount();
            // Only new records are read; when nothing changed, Count and the indexes stay as they
            // were.
            if (log.RecordCount > this.Count) //changes exist
            {
              progressControl.Total = (int)(log.RecordCount - this.Count);
              progressControl.StartTime = DateTime.UtcNow;
              for (long i = this.Count + 1; i <= log.RecordCount; i++)
              {
                if (progressControl.IsCancellationRequested)
                  break;

                var entry = log.ReadEntry(i);
                if (entry.Data.StartsWith("Title:"))
                  Title = entry.Data.Substring(6);
                entry.Data = null; // Don't keep full log records in memory, page in during use.
                // Entries already keyed by date and id are skipped so a record read twice is not
                // added again.
                if (!DateAsc.Keys.Contains(new Entry.DateAsc_Key(entry.DateLong, entry.Id)))
                {
                  DateAsc.Add(new Entry.DateAsc_Key(entry.DateLong, entry.Id), entry);
                  DateDesc.Add(new Entry.DateDesc_Key(entry.DateLong, entry.Id), entry);
                  IdAsc.Add(entry.Id, entry);
                  IdDesc.Add(long.MaxValue - entry.Id, entry);
                }

                if (!ThreadColors.Keys.Contains(entry.ThreadDisplayName))
                {
                  if (availableColors.Count > 0)
                    ThreadColors.Add(entry.ThreadDisplayName, availableColors.Pop());
                  else
                    ThreadColors.Add(entry.ThreadDisplayName, System.Drawing.Color.White);
                }

                UniqueListAdd(AllThreads, entry.ThreadDisplayName);
                UniqueListAdd(FilteredThreads, entry.ThreadDisplayName);

                UniqueListAdd(AllTypes, entry.Type);
                UniqueListAdd(FilteredTypes, entry.Type);

                UniqueListAdd(AllCategories, entry.Category);
                UniqueListAdd(FilteredCategories, entry.Category);

                UniqueListAdd(AllKinds, entry.Kind);
                UniqueListAdd(FilteredKinds, entry.Kind);

                progressControl++;
              }
              // Count advances to the log's count even when cancelled part way.
              Count = log.RecordCount;

              if (!progressControl.IsCancellationRequested)
                progressControl.CurrentState = Sage.Threading.Tasks.ProgressControl.State.Completed;
            }
          }
        }

        public string Title { get; set; }

        /// <summary>
        /// Returns entries sorted by column 0 (id) or 1 (date) in either order, and by ascending id
        /// for any other column, keeping only entries whose thread and type are selected.
        /// </summary>
        public List<Entry> SelectLogEntries(int sortColumn, System.Windows.Forms.SortOrder sortOrder)
        {
          using (new ScopeLogger("Trace"))
          {
            // The key joins column, order and the selected threads and types, using the unit and
            // record separators so separate values cannot run together.
            string key = string.Format("{0}{4}{1}{4}{2}{4}{3}",
              sortColumn,
              sortOrder,
              string.Join("\x1f", this.FilteredThreads.ToArray()),
              string.Join("\x1f", this.FilteredTypes.ToArray()),
              (char)0x1e);

            List<Entry> results;
            if (!cachedResults.TryGetValue(key, out results))
            {
              // When every thread and type is selected, the whole sorted view is copied without
              // checking each entry; it compares list sizes only.
              bool allFilters = this.FilteredThreads.Count() == this.AllThreads.Count() && this.FilteredTypes.Count() == this.AllTypes.Count();
              switch (sortColumn)
              {
                case 0:
                  if (sortOrder == System.Windows.Forms.SortOrder.Ascending)
                  {
                    if (allFilters)
                      results = IdAsc.Values.ToList();
                    else
                    {
                      results = new List<Entry>((int)this.Count);
                      foreach (var entry in IdAsc.Values)
                        if (this.FilteredThreads.Contains(entry.ThreadDisplayName) && this.FilteredTypes.Contains(entry.Type))
                          results.Add(entry);
                    }
                  }
                  else
                  {
                    if (allFilters)
                      results = IdDesc.Values.ToList();
                    else
                    {
                      results = new List<Entry>((int)this.Count);
                      foreach (var entry in IdDesc.Values)
                        if (this.FilteredThreads.Contains(entry.ThreadDisplayName) && this.FilteredTypes.Contains(entry.Type))
                          results.Add(entry);
                    }
                  }
                  break;
                case 1:
                  if (sortOrder == System.Windows.Forms.SortOrder.Ascending)
                  {
                    if (allFilters)
                      return DateAsc.Values.ToList();
                    else
                    {
                      results = new List<Entry>((int)this.Count);
                      foreach (var entry in DateAsc.Values)
                        if (this.FilteredThreads.Contains(entry.ThreadDisplayName) && this.FilteredTypes.Contains(entry.Type))
                          results.Add(entry);
                    }
                  }
                  else
                  {
                    if (allFilters)
                      return DateDesc.Values.ToList();
                    else
                    {
                      results = new List<Entry>((int)this.Count);
                      foreach (var entry in DateDesc.Values)
                        if (this.FilteredThreads.Contains(entry.ThreadDisplayName) && this.FilteredTypes.Contains(entry.Type))
                          results.Add(entry);
                    }
                  }
                  break;
                default: // default is by id
                  results = IdAsc.Values.ToList();
                  break;
              }
              Log.Trace(string.Format("Filter/Sort cache size={0}", cachedResults.Count()));
            }
            return results;
          }
        }

        /// <summary>
        /// Throws KeyNotFoundException for a thread name that has not been indexed.
        /// </summary>
        public System.Drawing.Color GetThreadColor(Entry entry)
        {
          return ThreadColors[entry.ThreadDisplayName];
        }

        #region Helper methods

        public long Count { get; private set; }

        /// <summary>
        /// Linear search keeps insertion order and prevents duplicates; cost grows with the list
        /// size.
        /// </summary>
        void UniqueListAdd(List<object> uniqueList, object item)
        {
          if (!uniqueList.Contains(item))
            uniqueList.Add(item);
        }

        /// <summary>
        /// Fills the color stack from the public static Color properties named Light…, Pale… or
        /// Co…, so threads get light shades.
        /// </summary>
        private void LoadThreadColorArray()
        {
          var ct = typeof(System.Drawing.Color);
          var properties = ct.GetProperties(System.Reflection.BindingFlags.DeclaredOnly | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Static);

          foreach (var p in properties)
            if (p.GetValue(ct, null) is System.Drawing.Color)
            {
              var color = ((System.Drawing.Color)p.GetValue(ct, null));
              // Pushed onto a stack, so the last matching color found is the first one handed out.
              if (color.Name.StartsWith("Light") ||
                  color.Name.StartsWith("Pale") ||
                  color.Name.StartsWith("Co"))
                availableColors.Push(color);
            }
        }

        #endregion
      }
      /// <summary>
      /// COM declaration of the shortcut object WScript.Shell returns; each DispId binds a property
      /// or method to the matching member of that object.
      /// </summary>
      [ComImport, TypeLibType((short)4160), Guid("F935DC23-1CF0-11D0-ADB9-00C04FD58A0B")]
      interface IWshShortcut
      {
        [DispId(0x00000000)]
        string FullName { [DispId(0x00000000)] [return: MarshalAs(UnmanagedType.BStr)] get; }

        [DispId(0x000003e8)]
        string Arguments
        {
          [DispId(0x000003e8)]
          [return: MarshalAs(UnmanagedType.BStr)]
          get;
          [DispId(0x000003e8)]
          [param: In, MarshalAs(UnmanagedType.BStr)]
          set;
        }

        [DispId(0x000003e9)]
        string Description
        {
          [DispId(0x000003e9)]
          [return: MarshalAs(UnmanagedType.BStr)]
          get;
          [DispId(0x000003e9)]
          [param: In, MarshalAs(UnmanagedType.BStr)]
          set;
        }

        [DispId(0x000003ea)]
        string Hotkey
        {
          [DispId(0x000003ea)]
          [return: MarshalAs(UnmanagedType.BStr)]
          get;
          [DispId(0x000003ea)]
          [param: In, MarshalAs(UnmanagedType.BStr)]
          set;
        }

        [DispId(0x000003eb)]
        string IconLocation
        {
          [DispId(0x000003eb)]
          [return: MarshalAs(UnmanagedType.BStr)]
          get;
          [DispId(0x000003eb)]
          [param: In, MarshalAs(UnmanagedType.BStr)]
          set;
        }

        [DispId(0x000003ec)]
        string RelativePath
        {
          [param: In, MarshalAs(UnmanagedType.BStr)]
          [DispId(0x000003ec)]
          set;
        }

        [DispId(0x000003ed)]
        string TargetPath
        {
          [DispId(0x000003ed)]
          [return: MarshalAs(UnmanagedType.BStr)]
          get;
          [DispId(0x000003ed)]
          [param: In, MarshalAs(UnmanagedType.BStr)]
          set;
        }

        [DispId(0x000003ee)]
        int WindowStyle
        {
          [DispId(0x000003ee)]
          get;
          [param: In]
          [DispId(0x000003ee)]
          set;
        }

        [DispId(0x000003ef)]
        string WorkingDirectory
        {
          [DispId(0x000003ef)]
          [return: MarshalAs(UnmanagedType.BStr)]
          get;
          [DispId(0x000003ef)]
          [param: In, MarshalAs(UnmanagedType.BStr)]
          set;
        }

        [TypeLibFunc((short)0x40), DispId(0x000007d0)]
        void Load([In, MarshalAs(UnmanagedType.BStr)] string PathLink);

        [DispId(0x000007d1)]
        void Save();
      }

    }

    /// <summary>
    /// Static configuration read by the gates and by Internal; the three level getters combine
    /// their own flag with LogEnabled and LoggingDisabled.
    /// </summary>
    public static class Settings
    {
      /// <summary>
      /// Must be a multiple of 1024; the header stores it in hexadecimal kilobytes, so 4,096 is
      /// written as "4".
      /// </summary>
      public static int RecordBlockSize = 4096;
      public static bool Unicode = false;
      /// <summary>
      /// When true, each new log file is requested compressed as it is created.
      /// </summary>
      public static bool CompressedFile = true;

      /// <summary>
      /// CategoryName and KindName are copied into each new Header and used as labels in the
      /// detailed entry view.
      /// </summary>
      public static string CategoryName { get; set; } = "Category";
      public static string KindName { get; set; } = "Kind";

      public enum CorruptLogFileAction
      {
        Rename,
        Overwrite,
      }

      /// <summary>
      /// The running flag-file monitor and the source used to cancel it when the settings folder
      /// changes.
      /// </summary>
      static Task monitor = null;
      static CancellationTokenSource cancellationTokenSource = new CancellationTokenSource();

      /// <summary>
      /// Builds a per-process log path in the application folder, then starts watching the
      /// LogSettings folder beside the shared settings.
      /// </summary>
      public static void UseSettingsDefaults()
      {
        Process process = Process.GetCurrentProcess();
        // Fullwidth colons (：) stand in for ':' in the time and labels, because Windows file names
        // cannot contain ':'.
        FileName = Path.Combine(Sage.Settings.Application.GetPath(), string.Format("{0} - User： “{1}” Date：{2} - SID：{3} - PID：{4}.slg",
          process.ProcessName,
          System.Security.Principal.WindowsIdentity.GetCurrent().Name.FileSystemClean(),
          DateTime.Now.ToString("yyyy-MM-dd HH：mm：ss.FFFFFFF"),
          process.SessionId,
          process.Id));
        SetSettingsDirectory(Path.Combine(Path.GetDirectoryName(Sage.Settings.Shared.GetPath()), "LogSettings"));
      }

      public static void SetSettingsDirectory(string dirName)
      {
        // A newly created settings folder gets a CustomerLoggingEnabled flag file, so customer
        // logging starts on by default.
        if (!Directory.Exists(dirName))
        {
          Directory.CreateDirectory(dirName);
          File.Create(Path.Combine(dirName, "CustomerLoggingEnabled")).Close();
        }

        // Stop monitoring if already started (may be called multiple times.)
        if (monitor != null)
        {
          // request operation cancellation.
          cancellationTokenSource.Cancel();

          // Wait for task to complete
          monitor.Wait(1000);
          // Cancels the old monitor and waits at most one second for it before creating a new
          // token source.
          monitor = null;
          cancellationTokenSource = new CancellationTokenSource();
        }

        // Polls the flag files about every 100 ms; each change updates the matching setting and is
        // recorded through Internal.Write, which bypasses the gates.
        monitor = new Task(() =>
        {
          Log.SetCurrentThreadName("Log Settings Monitor");

          // The outer loop resumes polling after an exception, once the one-second pause in the
          // handler has passed.
          while (!cancellationTokenSource.IsCancellationRequested)
          {
            try
            {
              // Continuously monitor the presence of flags
              while (!cancellationTokenSource.IsCancellationRequested)
              {
                // Check "LoggingDisabled" flag file
                if (LoggingDisabled != File.Exists(Path.Combine(dirName, "LoggingDisabled")))
                {
                  LoggingDisabled = File.Exists(Path.Combine(dirName, "LoggingDisabled"));
                  Sage.Diagnostics.Log.Internal.Write(string.Format("{0}={1}", "LoggingDisabled", LoggingDisabled), Information_);
                }

                // Check "CustomerLoggingEnabled" flag file
                if (_CustomerLoggingEnabled != File.Exists(Path.Combine(dirName, "CustomerLoggingEnabled")))
                {
                  // Compares with the backing field, not the getter, because the getter also folds
                  // in LoggingDisabled and LogEnabled and would never match the raw file state.
                  CustomerLoggingEnabled = File.Exists(Path.Combine(dirName, "CustomerLoggingEnabled"));
                  Sage.Diagnostics.Log.Internal.Write(string.Format("{0}={1}", "CustomerLoggingEnabled", CustomerLoggingEnabled), Information_);
                }

                // Check "DeveloperLoggingEnabled" flag file
                if (_DeveloperLoggingEnabled != File.Exists(Path.Combine(dirName, "DeveloperLoggingEnabled")))
                {
                  DeveloperLoggingEnabled = File.Exists(Path.Combine(dirName, "DeveloperLoggingEnabled"));
                  Sage.Diagnostics.Log.Internal.Write(string.Format("{0}={1}", "DeveloperLoggingEnabled", DeveloperLoggingEnabled), Information_);
                }

                // Check "SupportLoggingEnabled" flag file
                if (_SupportLoggingEnabled != File.Exists(Path.Combine(dirName, "SupportLoggingEnabled")))
                {
                  SupportLoggingEnabled = File.Exists(Path.Combine(dirName, "SupportLoggingEnabled"));
                  Sage.Diagnostics.Log.Internal.Write(string.Format("{0}={1}", "SupportLoggingEnabled", SupportLoggingEnabled), Information_);
                }

                // Check "TraceEnabled" flag file
                if (TraceEnabled != File.Exists(Path.Combine(dirName, "TraceEnabled")))
                {
                  TraceEnabled = File.Exists(Path.Combine(dirName, "TraceEnabled"));
                  Sage.Diagnostics.Log.Internal.Write(string.Format("{0}={1}", "TraceEnabled", TraceEnabled), Information_);
                }

                // 100 ms between checks keeps the load light while changes still apply within a
                // fraction of a second.
                Thread.Sleep(100);
              }
            }
            catch (ThreadAbortException)
            {
              // ThreadAbortException is not caught by the handler below and would otherwise end
              // the monitor.
              Thread.Sleep(1000);
            }
            catch (Exception x)
            {
              Sage.Diagnostics.Log.Exception(x);
              Thread.Sleep(1000);
            }
          }
        }
        , cancellationTokenSource.Token);

        // Started as an ordinary task on the thread pool, unlike the cleaner, which asks for a
        // dedicated thread.
        monitor.Start();
      }

      [DllImport("shell32.dll", CharSet = CharSet.Auto, SetLastError = true)]
      private static extern void SHChangeNotify(uint wEventId, uint uFlags, IntPtr dwItem1, IntPtr dwItem2);
    
      /// <summary>
      /// Registers extension under HKEY_CLASSES_ROOT with keyName as its type, a description, an
      /// icon and open and edit commands that run openWith on the file.
      /// </summary>
      public static void SetAssociation(string extension, string keyName, string openWith, string fileDescription)
      {
        using (new ScopeLogger("Trace"))
        {
          using (Microsoft.Win32.RegistryKey key = Microsoft.Win32.Registry.ClassesRoot.CreateSubKey(extension))
          {
            // The default value of the extension key names the type key written below.
            key.SetValue("", keyName); // Title: Shown in FileType first column.
            using (Microsoft.Win32.RegistryKey openMethod = Microsoft.Win32.Registry.ClassesRoot.CreateSubKey(keyName))
            {
              openMethod.SetValue("", fileDescription);  // Type: Shown in third column
              // ",0" selects the first icon resource in the openWith program.
              openMethod.CreateSubKey("DefaultIcon").SetValue("", "\"" + openWith + "\",0");  // Icon
              using (Microsoft.Win32.RegistryKey shell = openMethod.CreateSubKey("Shell"))
              {
                // "%1" is replaced by the clicked file's path, quoted so paths with spaces stay
                // whole.
                shell.CreateSubKey("edit").CreateSubKey("command").SetValue("", "\"" + openWith + "\" \"%1\"");  // Right-click menu "Edit" action
                shell.CreateSubKey("open").CreateSubKey("command").SetValue("", "\"" + openWith + "\" \"%1\"");  // Right-click menu "Open" action & double-click action
              }
            }
          }

          // If an existing application has registered itself for this file type, the registration will take precedence over this change!  We should remove it.
          using (Microsoft.Win32.RegistryKey key = Microsoft.Win32.Registry.CurrentUser.OpenSubKey(@"Software\Microsoft\Windows\CurrentVersion\Explorer\FileExts\" + extension, true))
          {
            // A per-user UserChoice would override the class registration, so it is removed when
            // present; a missing subkey is not an error.
            if (key != null)
              key.DeleteSubKey("UserChoice", false);
          }

          // request system update of all shells
          //http://serverfault.com/questions/236109/registry-updated-but-file-associations-do-not-change
          SHChangeNotify(0x08000000, 0, IntPtr.Zero, IntPtr.Zero);
        }
      }

      /// <summary>
      /// Read only by Internal.Initialize when no log is open; changing it later has no effect
      /// until Close and Open.
      /// </summary>
      public static string FileName
      {
        get
        {
          return fileName;
        }
        set
        {
          fileName = value;
        }
      }
      static string fileName = string.Empty;

      public static string ApplicationName { get; set; } // Instead of copying this information boatloads to the log, just place it once in the settings object. 
      public static string ApplicationVersion { get; set; } // Instead of copying this information boatloads to the log, just place it once in the settings object. 
      /// <summary>
      /// Applied by the Internal constructor to an existing file that fails IsValidLogFile.
      /// </summary>
      public static Settings.CorruptLogFileAction LogFileAction = CorruptLogFileAction.Rename;
      /// <summary>
      /// Turns on customer, support and developer logging together unless LoggingDisabled is set.
      /// </summary>
      public static bool LogEnabled { get; set; } = false;
      public static bool LoggingDisabled { get; set; } = false;
      /// <summary>
      /// LoggingDisabled overrides everything: with both LogEnabled and LoggingDisabled true this
      /// getter returns false.
      /// </summary>
      public static bool CustomerLoggingEnabled { get { return (!LoggingDisabled) && (LogEnabled || _CustomerLoggingEnabled); } set { _CustomerLoggingEnabled = value; } }
      static bool _CustomerLoggingEnabled = false;
      public static bool SupportLoggingEnabled { get { return (!LoggingDisabled) && (LogEnabled || _SupportLoggingEnabled); } set { _SupportLoggingEnabled = value; } }
      static bool _SupportLoggingEnabled = false;
      public static bool DeveloperLoggingEnabled { get { return (!LoggingDisabled) && (LogEnabled || _DeveloperLoggingEnabled); } set { _DeveloperLoggingEnabled = value; } }
      static bool _DeveloperLoggingEnabled = false;
      /// <summary>
      /// Independent of the level flags; trace entries need it together with developer logging.
      /// </summary>
      public static bool TraceEnabled { get; set; } = false;

      /// <summary>
      /// Lets the Internal constructor create the 1 GiB reserve file when disk space allows.
      /// </summary>
      public static bool ReserveSpace = true;
      /// <summary>
      /// Read once by the static constructor of Internal; changing it later does not start or stop
      /// the cleaner.
      /// </summary>
      public static bool DeleteOldLogFiles = true;
      /// <summary>
      /// Log and shortcut files last written more than this many days before StartTime are deleted.
      /// </summary>
      public static int LogRetentionDays = 14;
      /// <summary>
      /// Log files shorter than this many blocks are deleted, whatever their age.
      /// </summary>
      public static int MinimumEntries = 1;

    }
  }

#pragma warning restore 0169 // The field is never used
}
