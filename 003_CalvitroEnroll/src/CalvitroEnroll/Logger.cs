using System.Diagnostics;

namespace CalvitroEnroll
{
    /// <summary>
    /// The enrollment's progress messages, written to the trace listeners.
    /// </summary>
    internal static class Logger
    {
        public static void Output(string format, params object[] args)
        {
            Trace.WriteLine(args.Length == 0 ? format : string.Format(format, args));
        }
    }
}
