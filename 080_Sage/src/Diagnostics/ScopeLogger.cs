using System;
using System.Collections.Concurrent;
using System.Diagnostics;
using System.Reflection;
using System.Threading;
using System.Diagnostics.CodeAnalysis;


namespace Sage.Diagnostics
{
    /// <summary>
    /// Method entry and exit logging helper class. Implements IDisposable - simply use a using block in your 
    /// method and trace messages will be logged on method entry and exit.  This also provides for sub method indenting.
    /// </summary>
    public class ScopeLogger : IDisposable
    {

        /// <summary>
        /// Per-thread nesting depth, so each thread indents its own traces independently; entry
        /// increments and exit decrements it.
        /// </summary>
        [ThreadStatic]
        public static long Indent;
        private readonly string _scope;
        private readonly bool _traceCreated;
        private readonly string _type = "Trace";
        private readonly string _namespace = "";
        private readonly string _name = "";

        /// <summary>
        /// Constructs the method whose entry and exit to log.
        /// </summary>
        /// <param name="type">Trace type: Debug or RuntimeError</param>
        public ScopeLogger(string type = "Trace")
        {
            try
            {
                // if we have declared a trace, log method entry
                if (Log.Settings.TraceEnabled)
                {
                    _type = type;
                    if (_type != "Trace")
                    {
                        _type = $"Trace - {_type}";
                    }
                    // Frame 3 of the trace text is taken as the caller of this constructor, and
                    // Substring(3) drops the leading "at ". If the stack is shorter or the format
                    // differs, this throws and the catch leaves tracing off for this scope.
                    _scope = System.Environment.StackTrace.Split('\n')[3].Trim().Trim('\n').Substring(3);
                    // Frame 1 of a fresh StackTrace is the method that created this logger, whose
                    // type supplies the namespace and name.
                    var t = new StackTrace()?.GetFrame(1)?.GetMethod()?.DeclaringType;
                    _namespace = t?.Namespace ?? "";
                    _name = t?.Name ?? "";
                    Log.Write($"→{_scope}", _type, _namespace, _name);
                    // Incremented only after the entry line is written, so the entry is logged at
                    // the outer depth.
                    Interlocked.Increment(ref Indent);
                    // Set last, so any failure above leaves it false and Dispose neither
                    // decrements nor logs an exit.
                    _traceCreated = true;
                }
            }
            catch
            {
                // ignore errors in tracing
            }
        }

        /// <summary>
        /// IDisposable implement - call to log method exit. 
        /// </summary>
        public void Dispose()
        {
            try
            {
                // if we have declared a trace, log method exit
                if (Log.Settings.TraceEnabled)
                {
                    // Only a scope that logged its entry decrements; otherwise Indent would drift
                    // below its matching depth.
                    if (_traceCreated)
                    {
                        // Decremented before writing, so the exit line lines up with its entry
                        // line.
                        Interlocked.Decrement(ref Indent);
                        Log.Write($"←{_scope}", _type, _namespace, _name);

                    }
                }
            }
            catch
            {
                // ignore errors in tracing
            }
        }

    }
}
