using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Reflection;


namespace Sage.Diagnostics
{

    /// <summary>
    /// Debug-only helpers that break into or launch a debugger
    /// when the requested settings and caller exclusions allow it.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public static class Debugger
    {

        [ExcludeFromCodeCoverage]
        [DebuggerStepThrough]
        [Conditional("DEBUG")]
        public static void BreakOnLambda(bool requireDebuggerAttachment = true)
        {
            // The literal is passed as a setting name, so this returns true only when a debugger
            // is attached and that shared setting is set; its result is discarded and no break
            // happens here.
            IsBreakRequired(requireDebuggerAttachment, "BreakOnAction");
        }

        /// <summary>
        /// Breaks into the debugger, or launches one, if the conditions are met.
        /// </summary>
        /// <param name="globalSettingName">The global setting name.</param>
        /// <param name="excludedCallers">The excluded callers.</param>

        [ExcludeFromCodeCoverage]
        [DebuggerStepThrough]
        [Conditional("DEBUG")]
        public static void Break(
            bool requireDebuggerAttachment = true,
            string globalSettingName = null,
            params string[] excludedCallers)
        {
            // Conditional("DEBUG") removes calls to this method from callers compiled without
            // DEBUG, so arguments are not evaluated there either.
            if (IsBreakRequired(requireDebuggerAttachment, globalSettingName, excludedCallers))
            {
                // With no debugger attached, Launch asks to attach one; Break on an unattached
                // process could end the process instead.
                if (!System.Diagnostics.Debugger.IsAttached)
                {
                    System.Diagnostics.Debugger.Launch();
                }
                else
                {
                    System.Diagnostics.Debugger.Break();
                }
            }
        }

        [ExcludeFromCodeCoverage]
        [DebuggerStepThrough]
        [Conditional("DEBUG")]
        public static void ApplicationBreak(
            string applicationSettingName = null,
            params string[] excludedCallers)
        {
            // Attachment is never required here, because a launch is the fallback when no debugger
            // is present.
            if (IsBreakRequiredForApplication(false, applicationSettingName, excludedCallers))
            {
                if (!System.Diagnostics.Debugger.IsAttached)
                {
                    System.Diagnostics.Debugger.Launch();
                }
                else
                {
                    System.Diagnostics.Debugger.Break();
                }
            }
        }

        [ExcludeFromCodeCoverage]
        [DebuggerStepThrough]
        [Conditional("DEBUG")]
        public static void AttachDebugger(
            string applicationSettingName = null,
            params string[] excludedCallers)
        {
            if (IsBreakRequiredForApplication(false, applicationSettingName, excludedCallers))
            {
                if (!System.Diagnostics.Debugger.IsAttached)
                {
                    // Unlike ApplicationBreak, an attached debugger is left alone and no break is
                    // issued.
                    System.Diagnostics.Debugger.Launch();                
                }
            }
        }

        /// <summary>
        /// Determines whether [is break required] [the specified request debugger attachment].
        /// </summary>
        /// <param name="requireDebuggerAttachment">if set to <c>true</c> [request debugger attachment].</param>
        /// <param name="globalSettingName">Name of the global setting.</param>
        /// <param name="excludedCallers">The excluded callers.</param>
        [ExcludeFromCodeCoverage]
        [DebuggerStepThrough]
        public static bool IsBreakRequired(
            bool requireDebuggerAttachment = true,
            string globalSettingName = null,
            params string[] excludedCallers)
        {
            // does a debugger have to be attached
            if (requireDebuggerAttachment)
            {
                if (!System.Diagnostics.Debugger.IsAttached)
                {
                    return false;
                }
            }
            // if a setting name was supplied, check if it set. If not set, exit
            if (!string.IsNullOrEmpty(globalSettingName))
            {
                // A missing or empty name skips this check, so the break depends only on
                // attachment and exclusions.
                if (!Sage.Settings.Shared.IsSet(globalSettingName))
                {
                    return false;
                }
            }
            // check for calls in our stack that we want to exclude breaking for
            if (excludedCallers != null)
            {
                // The full stack is captured only when exclusions are given; a caller anywhere up
                // the stack, not only the direct one, suppresses the break.
                var callers = GetCallStack();
                foreach (var callerName in callers)
                {
                    // Matching is exact and case-sensitive against "Namespace.Type.Method" strings
                    // as built by GetCallStack.
                    if (excludedCallers.Contains(callerName))
                    {
                        return false;
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// Determines whether [is break required for application] [the specified request debugger attachment].
        /// </summary>
        /// <param name="requireDebuggerAttachment">if set to <c>true</c> [request debugger attachment].</param>
        /// <param name="applicationSettingsName">Name of the application settings.</param>
        /// <param name="excludedCallers">The excluded callers.</param>
        [ExcludeFromCodeCoverage]
        [DebuggerStepThrough]
        public static bool IsBreakRequiredForApplication(
            bool requireDebuggerAttachment = true,
            string applicationSettingsName = null,
            params string[] excludedCallers)
        {
            // does a debugger have to be attached
            if (requireDebuggerAttachment)
            {
                if (!System.Diagnostics.Debugger.IsAttached)
                {
                    return false;
                }
            }
            // if a setting name was supplied, check if it set. If not set, exit
            if (!string.IsNullOrEmpty(applicationSettingsName))
            {
                // Same rules as IsBreakRequired, except that the name is looked up in application
                // settings instead of shared settings.
                if (!Sage.Settings.Application.IsSet(applicationSettingsName))
                {
                    return false;
                }
            }
            // check for calls in our stack that we want to exclude breaking for
            if (excludedCallers != null)
            {
                var callers = GetCallStack();
                foreach (var callerName in callers)
                {
                    if (excludedCallers.Contains(callerName))
                    {
                        return false;
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// Gets the call stack array.
        /// </summary>
        /// <returns></returns>
        [ExcludeFromCodeCoverage]
        [DebuggerStepThrough]
        static string[] GetCallStack()
        {
            List<string> callers = new List<string>();

            StackTrace stackTrace = new StackTrace(true);
            // Starting at 1 skips GetCallStack's own frame; the calling IsBreakRequired frames are
            // still included.
            int index = 1;
            while (index < stackTrace.FrameCount)
            {
                MethodBase methodBase = stackTrace.GetFrame(index++).GetMethod();
                // A null method or type gives empty parts, e.g. "..Name", which match no normal
                // excluded name.
                var methodName = string.Format("{0}.{1}.{2}",
                          methodBase?.DeclaringType?.Namespace,
                          methodBase?.DeclaringType?.Name,
                          methodBase?.Name);
                callers.Add(methodName);
            }
            return callers.ToArray();
        }

    }
}
