using System;

namespace Sage.Diagnostics
{
    /// <summary>
    /// Detail lines for the trace listeners, prefixed with the writing object's type.
    /// </summary>
    public static class VerboseTrace
    {
        public static void WriteLine(object source, string format, params object[] args)
        {
            System.Diagnostics.Trace.WriteLine(string.Format(format, args), source == null ? null : source.GetType().FullName);
        }
    }

    /// <summary>
    /// Exceptions for the trace listeners, prefixed with the catching object's type.
    /// </summary>
    public static class ErrorTrace
    {
        public static void WriteException(object source, Exception exception)
        {
            System.Diagnostics.Trace.TraceError("{0}: {1}", source == null ? null : source.GetType().FullName, exception);
        }
    }
}
