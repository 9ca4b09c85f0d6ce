// Stand-in for the CRM host SDK's shared helpers that 054 ActPlugin uses: the record interface of
// its lists and the per-assembly trace switch.
using System;
using System.Reflection;

namespace Act.Shared.Collections
{
    /// <summary>A record held in one of the framework's lists.</summary>
    public interface IData
    {
        Guid ID { get; }
    }
}

namespace Act.Shared.Diagnostics
{
    /// <summary>
    /// A trace switch named after the assembly that makes it; its level comes from the
    /// system.diagnostics switches of the application's configuration (off when not set).
    /// </summary>
    public class TraceSwitch
    {
        private readonly System.Diagnostics.TraceSwitch _switch;

        public TraceSwitch(Assembly assembly)
        {
            _switch = new System.Diagnostics.TraceSwitch(assembly.GetName().Name, assembly.FullName);
        }

        public bool TraceError
        {
            get { return _switch.TraceError; }
        }
    }
}
