/*
 * Adapts the Sage.Diagnostics Log to the program's ILogger interface. The constructor configures
 * the shared Log settings: the file name, the settings directory and the default category and
 * kind. Most members then forward their arguments unchanged to the Log method of the same name.
 * Debug is the exception and does nothing. Because the settings live on the Log type rather than
 * on the instance, they apply to the whole process.
 */
using System.Diagnostics;

using Sage.Diagnostics;

using NorveTor.WebApi.Core.Interfaces;

namespace NorveTor.WebApi.Infrastructure.Services
{
    public class SageLogService : ILogger
    {
        public SageLogService()
        {
            // The current process supplies both the name and the Id used in the log file name.
            var currentProcess = Process.GetCurrentProcess();

            // Builds a file name from the process name, the cleaned Windows user name, the local
            // time and the PID. It joins that name to the shared log directory. Its colons are
            // full-width characters, because ASCII colons are invalid in Windows file names.
            // FFFFFFF prints fractional seconds with any trailing zeros omitted. Each new instance
            // assigns a new file name, replacing the one set before.
            Sage.Diagnostics.Log.Settings.FileName =
               System.IO.Path.Combine
               (
                   ZalriRix.SharedWithWebApi.PathHelper_Methods.LogFileDirectory,
                   string.Format
                   (
                       "{0} - User： “{1}” Date：{2} - PID：{3}.slg",
                       currentProcess.ProcessName,
                       Sage.ExtensionMethods.System_String.FileSystemClean(System.Security.Principal.WindowsIdentity.GetCurrent().Name),
                       System.DateTime.Now.ToString("yyyy-MM-dd HH：mm：ss.FFFFFFF"),
                       currentProcess.Id
                   )
               );

            // Points Log at the shared directory from which its settings are read.
            Sage.Diagnostics.Log.Settings.SetSettingsDirectory(ZalriRix.SharedWithWebApi.PathHelper_Methods.LogSettingsDirectory);

            // These category and kind names are set on the Log settings after the file name and
            // directory.
            Sage.Diagnostics.Log.Settings.CategoryName = "Route";
            Sage.Diagnostics.Log.Settings.KindName = "User";
        }

        public void SetThreadName(string name) => Log.SetCurrentThreadName(name);
        /// <summary>
        /// Reports whether developer logging is turned on in the Log settings. This flag is not
        /// checked anywhere else in this class.
        /// </summary>
        public bool FirstChanceExpectionHandlingEnabled() =>
            Log.Settings.DeveloperLoggingEnabled;

        /// <summary>
        /// The data, route and user delegates go to Log without being invoked here. Their text is
        /// produced only if Log calls them.
        /// </summary>
        public void Information(System.Func<string> data, System.Func<string> route, System.Func<string> user) => Log.Information(data, route, user);
        public void Environment(System.Func<string> data, System.Func<string> route, System.Func<string> user) => Log.Environment(data, route, user);
        public void Configuration(System.Func<string> data, System.Func<string> route, System.Func<string> user) => Log.Configuration(data, route, user);
        public void Detail(System.Func<string> data, System.Func<string> route, System.Func<string> user) => Log.Detail(data, route, user);
        public void SecurityAudit(System.Func<string> data, System.Func<string> route, System.Func<string> user) => Log.SecurityAudit(data, route, user);
        public void SecurityViolation(System.Func<string> data, System.Func<string> route, System.Func<string> user) => Log.SecurityViolation(data, route, user);
        public void Warning(System.Func<string> data, System.Func<string> route, System.Func<string> user) => Log.Warning(data, route, user);
        public void Error(System.Func<string> data, System.Func<string> route, System.Func<string> user) => Log.Error(data, route, user);
        public void Exception(System.Exception x, System.Func<string> route, System.Func<string> user) => Log.Exception(x, route, user);
        public void UnHandledException(System.Exception x, System.Func<string> route, System.Func<string> user) => Log.UnHandledException(x, route, user);
        public void FirstChanceException(System.Exception x, System.Func<string> route, System.Func<string> user) => Log.FirstChanceException(x, route, user);
        public void Diagnostic(System.Func<string> data, System.Func<string> route, System.Func<string> user) => Log.Diagnostic(data, route, user);
        /// <summary>
        /// Debug messages are dropped, and none of the three delegates is ever invoked.
        /// </summary>
        public void Debug(System.Func<string> data, System.Func<string> route, System.Func<string> user) { }
        public void SQL(System.Func<string> data, System.Func<string> route, System.Func<string> user) => Log.SQL(data, route, user);
        public void SQLError(System.Func<string> data, System.Func<string> route, System.Func<string> user) => Log.SQLError(data, route, user);
        public void SQLWarning(System.Func<string> data, System.Func<string> route, System.Func<string> user) => Log.SQLWarning(data, route, user);
        public void WebAPIRequest(System.Func<string> data, System.Func<string> route, System.Func<string> user) => Log.WebAPIRequest(data, route, user);
        public void WebAPIResponse(System.Func<string> data, System.Func<string> route, System.Func<string> user) => Log.WebAPIResponse(data, route, user);
        public void WebAPIError(System.Func<string> data, System.Func<string> route, System.Func<string> user) => Log.WebAPIError(data, route, user);
        public void WebAPIValidationFailure(System.Func<string> data, System.Func<string> route, System.Func<string> user) => Log.WebAPIValidationFailure(data, route, user);
        public void WebAPIRequestPayload(System.Func<string> data, System.Func<string> route, System.Func<string> user) => Log.WebAPIRequestPayload(data, route, user);
        public void WebAPIResponsePayload(System.Func<string> data, System.Func<string> route, System.Func<string> user) => Log.WebAPIResponsePayload(data, route, user);
        /// <summary>
        /// Unlike the other members, this takes ready-made strings and a long timestamp that
        /// defaults to 0. All of them go to Log.ClientLog unchanged.
        /// </summary>
        public void ClientLog(string type, string data, string route, string user, long when = 0) => Log.ClientLog(type, data, route, user, when);
    }
}
