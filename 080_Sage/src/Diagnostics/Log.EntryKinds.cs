/*
 * Exposes one public entry point per log entry kind, and each forwards to one of four private
 * gates (Customer, Support, Developer, DeveloperTrace). The gate checks the logging levels in
 * Settings before handing the text, an entry type tag, a category and a kind to Internal.Write.
 * Overloads taking Func<string> build their text only after a gate has passed, so costly
 * formatting or SQL redaction runs only when the entry will be written. Delegate-based gates catch
 * anything thrown while building or writing an entry and route it to Log.Exception. SQL text is
 * redacted before writing, and the remaining members wrap Internal's thread-naming, file-opening
 * and lifecycle calls.
 */
using System;
using System.Configuration;
using System.Diagnostics;
using IO = System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;

using Sage.ExtensionMethods;
using S = Sage.Settings;

namespace Sage.Diagnostics
{
    public static partial class Log
    {
        /// <summary>
        /// Information entries go through the Customer gate, the widest one, so they are written
        /// when any of customer, support or developer logging is enabled.
        /// </summary>
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public static void Information( string data, string category = "", string kind = "" )
        {
            Customer( data, Information_, category, kind );
        }

        /// <summary>
        /// The delegate form reaches the Customer overload that turns a missing category or kind
        /// delegate, or a null result from one, into an empty string before writing.
        /// </summary>
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public static void Information( Func<string> data, Func<string> category = null, Func<string> kind = null )
        {
            Customer( data, Information_, category, kind );
        }

        /// <summary>
        /// Environment, Configuration, Detail and SecurityAudit entries all use the Support gate,
        /// so they need support or developer logging, and customer logging alone drops them.
        /// </summary>
        [MethodImpl( MethodImplOptions.AggressiveInlining )]
        public static void Environment(string data, string category = "", string kind = "")
        {
            Support( data, Environment_, category, kind );
        }

        [MethodImpl( MethodImplOptions.AggressiveInlining )]
        public static void Environment(Func<string> data, Func<string> category = null, Func<string> kind = null)
        {
            Support( data, Environment_, category, kind );
        }

        [MethodImpl( MethodImplOptions.AggressiveInlining )]
        public static void Configuration(string data, string category = "", string kind = "")
        {
            Support( data, Configuration_, category, kind );
        }

        [MethodImpl( MethodImplOptions.AggressiveInlining )]
        public static void Configuration(Func<string> data, Func<string> category = null, Func<string> kind = null)
        {
            Support( data, Configuration_, category, kind );
        }

        [MethodImpl( MethodImplOptions.AggressiveInlining )]
        public static void Detail(string data, string category = "", string kind = "")
        {
            Support( data, Detail_, category, kind );
        }

        [MethodImpl( MethodImplOptions.AggressiveInlining )]
        public static void Detail(Func<string> data, Func<string> category = null, Func<string> kind = null)
        {
            Support( data, Detail_, category, kind );
        }

        [MethodImpl( MethodImplOptions.AggressiveInlining )]
        public static void SecurityAudit(string data, string category = "", string kind = "")
        {
            Support( data, SecurityAudit_, category, kind);
        }

        [MethodImpl( MethodImplOptions.AggressiveInlining )]
        public static void SecurityAudit(Func<string> data, Func<string> category = null, Func<string> kind = null)
        {
            Support( data, SecurityAudit_, category, kind );
        }

        /// <summary>
        /// SecurityViolation, Warning and Error use the Customer gate like Information, so they
        /// still appear when only customer logging is on, while SecurityAudit above does not.
        /// </summary>
        [MethodImpl( MethodImplOptions.AggressiveInlining )]
        public static void SecurityViolation(string data, string category = "", string kind = "")
        {
            Customer( data, SecurityViolation_, category, kind);
        }

        [MethodImpl( MethodImplOptions.AggressiveInlining )]
        public static void SecurityViolation(Func<string> data, Func<string> category = null, Func<string> kind = null)
        {
            Customer( data, SecurityViolation_, category, kind );
        }

        [MethodImpl( MethodImplOptions.AggressiveInlining )]
        public static void Warning(string data, string category = "", string kind = "")
        {
            Customer( data, Warning_, category, kind);
        }

        [MethodImpl( MethodImplOptions.AggressiveInlining )]
        public static void Warning(Func<string> data, Func<string> category = null, Func<string> kind = null)
        {
            Customer( data, Warning_, category, kind );
        }

        [MethodImpl( MethodImplOptions.AggressiveInlining )]
        public static void Error(string data, string category = "", string kind = "")
        {
            Customer( data, Error_, category, kind);
        }

        [MethodImpl( MethodImplOptions.AggressiveInlining )]
        public static void Error(Func<string> data, Func<string> category = null, Func<string> kind = null)
        {
            Customer( data, Error_, category, kind );
        }

        /// <summary>
        /// The exception text is built lazily from x.ToString(). The string category and kind are
        /// wrapped in lambdas because Support has only a plain-string overload and an all-delegate
        /// overload, and the plain one would format the exception even with support logging off.
        /// </summary>
        [MethodImpl( MethodImplOptions.AggressiveInlining )]
        public static void Exception(Exception x, string category = "", string kind = "")
        {
            Support( () => x.ToString(), Exception_, () => category, () => kind );
        }

        /// <summary>
        /// Behaves like the overload above; AggregateException.ToString lists its inner exceptions
        /// too, so they all land in one entry.
        /// </summary>
        [MethodImpl( MethodImplOptions.AggressiveInlining )]
        public static void Exception(System.AggregateException x, string category = "", string kind = "")
        {
            Support( () => x.ToString(), Exception_, () => category, () => kind );
        }

        [MethodImpl( MethodImplOptions.AggressiveInlining )]
        public static void Exception(Exception x, Func<string> category, Func<string> kind )
        {
            Support( () => x.ToString(), Exception_, category, kind );
        }

        /// <summary>
        /// Unhandled exceptions use the Customer gate, unlike handled ones, so they are recorded at
        /// every enabled logging level.
        /// </summary>
        [MethodImpl( MethodImplOptions.AggressiveInlining )]
        public static void UnHandledException(Exception x, string category = "", string kind = "")
        {
            Customer(() => x.ToString(), UnhandledException_, category, kind);
        }

        [MethodImpl( MethodImplOptions.AggressiveInlining )]
        public static void UnHandledException(Exception x, Func<string> category = null, Func<string> kind = null)
        {
            Customer( () => x.ToString(), UnhandledException_, category, kind );
        }

        /// <summary>
        /// Reaches the Developer overload that takes the Exception itself and calls ToString only
        /// after the developer gate passes. There is no form with string category and kind.
        /// </summary>
        [MethodImpl( MethodImplOptions.AggressiveInlining )]
        public static void FirstChanceException(Exception x, Func<string> category = null, Func<string> kind = null)
        {
            Developer(x, FirstChanceException_, category, kind);
        }

        /// <summary>
        /// Diagnostic entries are written only when developer logging is enabled.
        /// </summary>
        [MethodImpl( MethodImplOptions.AggressiveInlining )]
        public static void Diagnostic(string data, string category = "", string kind = "")
        {
            Developer(data, Diagnostic_, category, kind);
        }

        [MethodImpl( MethodImplOptions.AggressiveInlining )]
        public static void Diagnostic(Func<string> data, Func<string> category = null, Func<string> kind = null)
        {
            Developer(data, Diagnostic_, category, kind);
        }

        /// <summary>
        /// Conditional("DEBUG") removes calls to both Debug overloads, argument evaluation
        /// included, from callers compiled without the DEBUG symbol. In such builds nothing is
        /// logged, whatever Settings says.
        /// </summary>
        [MethodImpl( MethodImplOptions.AggressiveInlining )]
        [Conditional("DEBUG")]
        public static void Debug(string data, string category = "", string kind = "")
        {
            Developer( data, Debug_, category, kind );
        }

        [MethodImpl( MethodImplOptions.AggressiveInlining )]
        [Conditional("DEBUG")]
        public static void Debug(Func<string> data, Func<string> category = null, Func<string> kind = null)
        {
            Developer( data, Debug_, category, kind);
        }

        /// <summary>
        /// Trace entries need both TraceEnabled and developer logging. The delegate overload still
        /// takes plain strings for category and kind.
        /// </summary>
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public static void Trace(string data, string category = "", string kind = "")
        {
            DeveloperTrace( data, Trace_, category, kind );
        }

        [MethodImpl( MethodImplOptions.AggressiveInlining )]
        public static void Trace(Func<string> data, string category = "", string kind = "")
        {
            DeveloperTrace( data, Trace_, category, kind );
        }

        // Print out the arguments to the calling method
        // Requires that debug symbols exist

        // using Sage.Diagnostics;
        // namespace X ...
        // void A( string key, int aNumber ) {Log.Arguments( key, aNumber ); ...

        [MethodImpl( MethodImplOptions.NoInlining )]
        public static void Arguments( params object[] arguments )
        {
            // Same gate as Trace. NoInlining on this method keeps it as its own stack frame, so
            // skipping one frame lands on the method that called Arguments rather than on one
            // further up.
            if( Settings.TraceEnabled && Settings.DeveloperLoggingEnabled )
            {
                try
                {
                    // we want the frame above this one since this one is Arguments
                    // we are looking for the calling routine's paramters
                    StackFrame sf = new StackTrace(1, true).GetFrame(0);

                    // get its MethodInfo also
                    MethodInfo mi = sf.GetMethod() as MethodInfo;

                    // get it's parameter details
                    ParameterInfo[] theParameters = mi.GetParameters();

                    // Values are matched to parameters by position, so callers must pass every
                    // parameter in declaration order. If the counts differ, nothing is written at
                    // all.
                    if (arguments.Length == theParameters.Length)
                    {

                        // create a list to hold key piece parts
                        System.Collections.Generic.List<string> parts = new System.Collections.Generic.List<string>();

                        // for each parameter
                        int argument = 0;
                        // The argument index is advanced inside each Format call, which keeps it
                        // in step with the parameter loop.
                        foreach (var p in theParameters)
                        {
                            var type = p.ParameterType;
                            var name = p.Name;

                            // add the name and its value to the list
                            string part = type.FullName + " " + name + " = ";
                            // For A("k", 5) this yields System.String key = “k” and System.Int32
                            // aNumber = 5. The quotes make leading or trailing spaces and empty
                            // strings visible. A null value fails the String test and prints as
                            // nothing after the equals sign.
                            if (arguments[argument] is String)
                            {
                                //If it is a string use quotes to indicate where it begins/ends
                                part += string.Format("“{0}”", arguments[argument++]);
                            }
                            else
                            {
                                part += string.Format("{0}", arguments[argument++]);
                            }
                            parts.Add(part);
                        }

                        // The entry reads like a C# call followed by a comment, e.g. System.Void
                        // X.C.A(System.String key = “k”, System.Int32 aNumber = 5); // path:line.
                        // Without debug symbols the file name is null and the line number is 0. It
                        // is written straight to Internal.Write because the gate was already
                        // checked above.
                        Log.Internal.Write(string.Format("{0} {1}.{2}({3}); // {4}:{5}", mi.ReturnType.FullName, mi.DeclaringType.FullName, mi.Name, string.Join(", ", parts), sf.GetFileName(), sf.GetFileLineNumber()), Trace_);

                    }
                }
                catch (Exception x)
                {
                    // Reflection failures are logged as exceptions instead of escaping to the
                    // caller, and that entry then needs support or developer logging to appear.
                    Log.Exception(x);
                }
            }
        }

        /// <summary>
        /// The data, category and kind are captured in lambdas so RedactSQLStatement runs only
        /// after the developer gate has passed. Plain SQL statements are therefore written only
        /// with developer logging.
        /// </summary>
        [MethodImpl( MethodImplOptions.AggressiveInlining )]
        public static void SQL(string data, string category = "", string kind = "")
        {
            Developer(
                data: () =>
                {
                    return Internal.RedactSQLStatement(data);
                },
                type:     SQL_,
                category: () =>
                {
                    return (category);
                },
                kind: () =>
                {
                    return kind;
                }
            );
        }

        /// <summary>
        /// With no data delegate, null is handed to RedactSQLStatement. The category and kind
        /// delegates pass through unchanged.
        /// </summary>
        [MethodImpl( MethodImplOptions.AggressiveInlining )]
        public static void SQL(Func<string> data, Func<string> category = null, Func<string> kind = null)
        {
            Developer(
                data: () => 
                {
                    return (Internal.RedactSQLStatement(data?.Invoke()));
                },
                type: SQL_,
                category,
                kind
            );
        }

        // this one applies the times to rounded up micro / milliseconds
        // data is the sql statement
        [MethodImpl( MethodImplOptions.AggressiveInlining )]
        public static void SQL(string data, DateTime start, string category = "", string kind = "")
        {
            // elapsed is in microseconds, TotalMilliseconds times 1000: a 250 ms statement gives
            // 250,000 and a 0.4 ms one gives 400. It is measured before the settings check.
            var elapsed = (DateTime.UtcNow - start).TotalMilliseconds * 1000;

            // The outer checks skip redaction and formatting when no level is on. With only
            // customer logging enabled they pass, but the fast branches go to SQL, which writes
            // only under developer logging, and the slow branch goes to SQLWarning, which needs
            // support or developer logging.
            if ( !Settings.LoggingDisabled )
                if (Settings.CustomerLoggingEnabled || Settings.SupportLoggingEnabled || Settings.DeveloperLoggingEnabled)
                {
                    data = Internal.RedactSQLStatement(data);

                    // Up to 1,000 µs prints ≤1 ms. Up to 1,000,000 µs (one second) prints whole
                    // milliseconds, so 250,000 µs gives 250 ms. Anything slower, e.g. 2,500,000
                    // µs, becomes a support-level SQLWarning reading 2,500 ms, with N0 adding
                    // group separators in the current culture.
                    if (elapsed <= 1000)
                        SQL($"Statement: {data}\n∆t: ≤1 ms", category, kind);
                    else if (elapsed <= (double)1000 * 1000)
                        SQL($"Statement: {data}\n∆t: {elapsed /  1000:N0} ms", category, kind);
                    else
                        SQLWarning($"Statement: {data}\n∆t: {elapsed /  1000:N0} ms", category, kind);
                }
        }

        /// <summary>
        /// SQL errors use the Customer gate. Redaction happens inside the delegate, so it runs only
        /// once the gate passes, and the plain category and kind bind to the Customer overload that
        /// takes a delegate and strings.
        /// </summary>
        [MethodImpl( MethodImplOptions.AggressiveInlining )]
        public static void SQLError(string data, string category = "", string kind = "")
        {
            Customer(() => Internal.RedactSQLStatement(data),
                     SQLError_,
                     category,
                     kind
            );
        }

        [MethodImpl( MethodImplOptions.AggressiveInlining )]
        public static void SQLError(Func<string> data, Func<string> category = null, Func<string> kind = null)
        {
            Customer(() => Internal.RedactSQLStatement(data?.Invoke()),
                     SQLError_,
                     category,
                     kind
            );
        }

        /// <summary>
        /// The whole exception text, message and stack trace alike, passes through
        /// RedactSQLStatement before it is written at Customer level.
        /// </summary>
        [MethodImpl( MethodImplOptions.AggressiveInlining )]
        public static void SQLException(Exception x, string category = "", string kind = "")
        {
            Customer(() => Internal.RedactSQLStatement(x.ToString()),
                     SQLException_,
                     category,
                     kind
            );
        }

        /// <summary>
        /// SQL warnings are support-level. The string arguments are wrapped in lambdas to reach
        /// Support's all-delegate overload, which defers redaction until the gate passes.
        /// </summary>
        [MethodImpl( MethodImplOptions.AggressiveInlining )]
        public static void SQLWarning(string data, string category = "", string kind = "")
        {
            Support(() => Internal.RedactSQLStatement(data),
                    SQLWarning_,
                    () => category,
                    () => kind
            );
        }

        [MethodImpl( MethodImplOptions.AggressiveInlining )]
        public static void SQLWarning(Func<string> data, Func<string> category = null, Func<string> kind = null)
        {
            Support(() => Internal.RedactSQLStatement(data?.Invoke()),
                    SQLWarning_,
                    category,
                    kind
            );
        }

        /// <summary>
        /// Web API request and response entries and both payload kinds go through the Support gate.
        /// Errors and validation failures below use the Customer gate.
        /// </summary>
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public static void WebAPIRequest(string data, string category = "", string kind = "")
        {
            Support(data, WebAPIRequest_, category, kind);

        }

        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public static void WebAPIRequest(Func<string> data, Func<string> category = null, Func<string> kind = null)
        {
            Support(data, WebAPIRequest_, category, kind);
        }

        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public static void WebAPIResponse(string data, string category = "", string kind = "")
        {
            Support(data, WebAPIResponse_, category, kind);

        }

        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public static void WebAPIResponse(Func<string> data, Func<string> category = null, Func<string> kind = null)
        {
            Support(data, WebAPIResponse_, category, kind);
        }

        [MethodImpl( MethodImplOptions.AggressiveInlining )]
        public static void WebAPIError(string data, string category = "", string kind = "")
        {
            Customer( data, WebAPIError_, category, kind);
        }

        [MethodImpl( MethodImplOptions.AggressiveInlining )]
        public static void WebAPIError(Func<string> data, Func<string> category = null, Func<string> kind = null)
        {
            Customer( data, WebAPIError_, category, kind );
        }

        [MethodImpl( MethodImplOptions.AggressiveInlining )]
        public static void WebAPIValidationFailure(string data, string category = "", string kind = "")
        {
            Customer(data, WebAPIValidationFailure_, category, kind);
        }

        [MethodImpl( MethodImplOptions.AggressiveInlining )]
        public static void WebAPIValidationFailure(Func<string> data, Func<string> category = null, Func<string> kind = null)
        {
            Customer(data, WebAPIValidationFailure_, category, kind);
        }

        [MethodImpl( MethodImplOptions.AggressiveInlining )]
        public static void WebAPIRequestPayload(string data, string category = "", string kind = "")
        {
            Support(data, WebAPIRequestPayload_, category, kind);
        }

        [MethodImpl( MethodImplOptions.AggressiveInlining )]
        public static void WebAPIRequestPayload(Func<string> data, Func<string> category = null, Func<string> kind = null)
        {
            Support(data, WebAPIRequestPayload_, category, kind);
        }

        [MethodImpl( MethodImplOptions.AggressiveInlining )]
        public static void WebAPIResponsePayload(string data, string category = "", string kind = "")
        {
            Support(data, WebAPIResponsePayload_, category, kind);
        }

        [MethodImpl( MethodImplOptions.AggressiveInlining )]
        public static void WebAPIResponsePayload(Func<string> data, Func<string> category = null, Func<string> kind = null)
        {
            Support(data, WebAPIResponsePayload_, category, kind);
        }

        /// <summary>
        /// The caller supplies the entry type tag directly here. This is the only path that
        /// forwards a when value to Internal.Write; every other entry passes the default 0. It uses
        /// the Support gate.
        /// </summary>
        [MethodImpl( MethodImplOptions.AggressiveInlining )]
        public static void ClientLog(string type, string data, string category, string kind, long when = 0)
        {
            Support( data, type, category, kind, when );
        }

        /// <summary>
        /// Write bypasses every Settings gate and hands the entry straight to Internal.Write. It is
        /// therefore written at any configured logging level, subject only to what Internal.Write
        /// itself checks.
        /// </summary>
        [MethodImpl( MethodImplOptions.AggressiveInlining )]
        [Obsolete("Consider using one of the specific signatures.", false)]
        public static void Write(string data, string type, string category = "", string kind = "")
        {
            Internal.Write(data, type, category, kind);
        }


        #region well-supported statics
        /// <summary>
        /// The thread-naming and log-file helpers delegate directly to Internal with no
        /// logging-level check.
        /// </summary>
        [MethodImpl( MethodImplOptions.AggressiveInlining )]
        public static void SetCurrentThreadName(string name)
        {
            Internal.SetCurrentThreadName(name);
        }

        [MethodImpl( MethodImplOptions.AggressiveInlining )]
        public static string GetCurrentThreadName()
        {
            return Internal.GetCurrentThreadName();
        }

        [MethodImpl( MethodImplOptions.AggressiveInlining )]
        public static void OpenLogFileDirectory()
        {
            //It should not be disabled if this is being called programmatically.
            //It is either a developer or internal support.
            try
            {
                // In non-interactive sessions, such as a service, it returns without opening
                // anything and without logging.
                if (!System.Environment.UserInteractive)
                    return;

                // Opens the parent of the folder that holds the current log: for a\b\c.log,
                // calling GetDirectoryName twice gives a. The folder is started with the open
                // verb.
                var startInfo = new ProcessStartInfo
                {
                    FileName = System.IO.Path.GetDirectoryName(System.IO.Path.GetDirectoryName(Internal.CurrentLog.FileName)),
                    CreateNoWindow = false,
                    Verb = "open"
                };

                Process.Start(startInfo);
            }
            catch ( Exception x )
            {
                // Any failure here is logged rather than thrown to the caller.
                Log.Exception( x);
            }
        }

        /// <summary>
        /// force is handed through to Internal.OpenLogFile, while the file-name overload below
        /// always passes true.
        /// </summary>
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public static void OpenLogFile(bool force = false)
        {
            Internal.OpenLogFile(force);
        }

        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public static void OpenLogFile(string fileName)
        {
            Internal.OpenLogFile(fileName, true); //force
        }

        [MethodImpl( MethodImplOptions.AggressiveInlining )]
        public static bool LogFileExists()
        {
            return ( Internal.LogFileExists() );
        }

        // initialize logging to special file name
        public static void Open(string fileName = "")
        {
            // A null or empty name keeps the current Settings.FileName. The name must be stored
            // before Internal.Initialize runs so that initialization uses it.
            if (!string.IsNullOrEmpty(fileName))
                Settings.FileName = fileName;

            Internal.Initialize();
        }

        public static void Close()
        {
            Internal.Close();
        }

        /// <summary>
        /// Reads Internal.CurrentLog on every access, so it reports whichever log is open at that
        /// moment.
        /// </summary>
        public static string FileName
        {
            get { return (Internal.CurrentLog.FileName); }
        }
        #endregion
        #region private suppport functions

        /// <summary>
        /// Customer gate: it passes when any of the customer, support or developer settings is
        /// true.
        /// </summary>
        [MethodImpl( MethodImplOptions.AggressiveInlining )]
        static void Customer(string data, string type, string category = "", string kind = "")
        {
            if (Settings.CustomerLoggingEnabled || Settings.SupportLoggingEnabled || Settings.DeveloperLoggingEnabled)
                Internal.Write(data, type, category, kind);
        }

        /// <summary>
        /// Unlike the string form, the delegate forms catch exceptions from building or writing the
        /// entry and log them through Log.Exception. That call goes through the Support gate, so
        /// with only customer logging on the failure is not recorded.
        /// </summary>
        [MethodImpl( MethodImplOptions.AggressiveInlining )]
        static void Customer(Func<string> data, string type, string category = "", string kind = "")
        {
            if (Settings.CustomerLoggingEnabled || Settings.SupportLoggingEnabled || Settings.DeveloperLoggingEnabled)
            {
                try
                {
                    Internal.Write(data?.Invoke(), type, category, kind);
                }
                catch (Exception x)
                {
                    Log.Exception(x);
                }
            }
        }

        /// <summary>
        /// This is the only gate that replaces a null category or kind with an empty string.
        /// Support and Developer pass null on to Internal.Write.
        /// </summary>
        [MethodImpl( MethodImplOptions.AggressiveInlining )]
        static void Customer(Func<string> data, string type, Func<string> category = null, Func<string> kind = null)
        {
            if( Settings.CustomerLoggingEnabled || Settings.SupportLoggingEnabled || Settings.DeveloperLoggingEnabled )
                try
                {
                    Internal.Write( data?.Invoke(), type, category?.Invoke() ?? "", kind?.Invoke() ?? "" );
                }
                catch (Exception x)
                {
                    Log.Exception(x);
                }
        }

        /// <summary>
        /// Support gate: it passes when support or developer logging is enabled, and it is the only
        /// gate that forwards when, which ClientLog uses.
        /// </summary>
        [MethodImpl( MethodImplOptions.AggressiveInlining )]
        static void Support(string data, string type, string category = "", string kind = "", long when = 0)
        {
            if (Settings.SupportLoggingEnabled || Settings.DeveloperLoggingEnabled)
                Internal.Write(data, type, category, kind, when);
        }

        [MethodImpl( MethodImplOptions.AggressiveInlining )]
        static void Support(Func<string> data, string type, Func<string> category = null, Func<string> kind = null)
        {
            if( Settings.SupportLoggingEnabled || Settings.DeveloperLoggingEnabled )
                try
                {
                    Internal.Write( data?.Invoke(), type, category?.Invoke(), kind?.Invoke());
                }
                catch (Exception x)
                {
                    Log.Exception(x);
                }
        }

        /// <summary>
        /// Developer gate: it needs the developer setting alone.
        /// </summary>
        [MethodImpl( MethodImplOptions.AggressiveInlining )]
        static void Developer(string data, string type, string category = "", string kind = "")
        {
            if (Settings.DeveloperLoggingEnabled)
                Internal.Write(data, type, category, kind);
        }

        [MethodImpl( MethodImplOptions.AggressiveInlining )]
        static void Developer(Func<string> data, string type, Func<string> category = null, Func<string> kind = null)
        {
            if (Settings.DeveloperLoggingEnabled)
                try
                {
                    Internal.Write(data?.Invoke(), type, category?.Invoke(), kind?.Invoke());
                }
                catch (Exception x)
                {
                    Log.Exception(x);
                }
        }

        /// <summary>
        /// ToString is called only inside the gate, so a disabled level costs nothing beyond the
        /// check.
        /// </summary>
        [MethodImpl( MethodImplOptions.AggressiveInlining )]
        static void Developer(Exception x, string type, Func<string> category = null, Func<string> kind = null)
        {
            if (Settings.DeveloperLoggingEnabled)
                try
                {
                    Internal.Write(x.ToString(), type, category?.Invoke(), kind?.Invoke());
                }
                catch (Exception ex)
                {
                    Log.Exception(ex);
                }
        }

        /// <summary>
        /// DeveloperTrace gate: it needs both TraceEnabled and developer logging. Category and kind
        /// stay plain strings in both of its overloads.
        /// </summary>
        [MethodImpl( MethodImplOptions.AggressiveInlining )]
        static void DeveloperTrace( string data, string type, string category = "", string kind = "")
        {
            if( Settings.TraceEnabled && Settings.DeveloperLoggingEnabled )
                Internal.Write(data, type, category, kind);
        }

        [MethodImpl( MethodImplOptions.AggressiveInlining )]
        static void DeveloperTrace( Func<string> data, string type, string category = "", string kind = "")
        {
            if( Settings.TraceEnabled && Settings.DeveloperLoggingEnabled )
                try
                {
                    Internal.Write( data?.Invoke(), type, category, kind );
                }
                catch (Exception x)
                {
                    Log.Exception(x);
                }
        }
        #endregion
    }
}
