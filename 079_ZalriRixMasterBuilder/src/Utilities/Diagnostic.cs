using System;

namespace ZalriRix.MasterBuilder
{
    /// <summary>
    /// The program's diagnostic trace. Callers write an exception to the product log
    /// (Sage.Diagnostics.Log) and then here, so the trace listeners of the process (a debugger,
    /// or a listener named in the configuration file) see it as an error too.
    /// </summary>
    public static class Diagnostic
    {
        public static class Log
        {
            public static void LogException(Exception ex)
            {
                if (ex == null)
                {
                    return;
                }
                System.Diagnostics.Trace.TraceError(ex.ToString());
            }

            /// <summary>Traces the exception and, with showMessage, also tells the user what failed.</summary>
            public static void LogException(Exception ex, bool showMessage)
            {
                LogException(ex);
                if (showMessage && ex != null)
                {
                    ZalriRix.Messaging.MBMessageBox.mbMsgBox(ex.Message);
                }
            }
        }
    }
}
