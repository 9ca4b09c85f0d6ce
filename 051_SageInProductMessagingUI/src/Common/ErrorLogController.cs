/*
 * Exposes one shared ErrorLogger, whose WriteError sends a timestamped, prefixed line to the
 * System.Diagnostics.Trace listeners.
 */
using System;
using System.Diagnostics;

namespace Sage.InProductMessaging.Common
{
    /// <summary>
    /// Where the messaging UI reports errors.
    /// </summary>
    public static class ErrorLogController
    {
        static readonly ErrorLogger m_logger = new ErrorLogger();

        public static ErrorLogger Logger
        {
            get { return m_logger; }
        }

        public class ErrorLogger
        {
            public void WriteError(string message)
            {
                // The stamp uses local time with no zone, and the line reaches only whatever trace
                // listeners are configured.
                Trace.WriteLine(DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + " InProductMessaging error: " + message);
            }
        }
    }
}
