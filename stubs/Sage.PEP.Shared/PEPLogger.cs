// Stand-in for the logging part of Sage.PEP.Shared, the product-engagement library that
// Sage.PEP.Client logs through; that library is not served here. Only what the client calls:
// one shared logger that writes "time level source: message" lines to the trace listeners.
using System;
using System.Diagnostics;

namespace Sage.PEP.Shared.Logging
{
    public sealed class PEPLogger
    {
        private static readonly PEPLogger instance = new PEPLogger();

        private PEPLogger() { }

        public static PEPLogger Instance
        {
            get { return instance; }
        }

        public void LogError(string source, string message)
        {
            Write("ERROR", source, message);
        }

        public void LogWarning(string source, string message)
        {
            Write("WARN", source, message);
        }

        public void LogDebug(string source, string message)
        {
            Write("DEBUG", source, message);
        }

        private static void Write(string level, string source, string message)
        {
            Trace.WriteLine(string.Format("{0:yyyy-MM-dd HH:mm:ss} {1} {2}: {3}", DateTime.Now, level, source, message));
        }
    }
}
