/*
 * Immutable job phase with an unsigned 64-bit identifier and a name, both fixed when the object is
 * constructed.
 */
using System.Diagnostics;

namespace NorveTor.WebApi.Core.Domain
{
    [DebuggerDisplay("{Id} - {Name}")]
    public class Phase
    {
        public Phase(ulong id, string name)
        {
            Id = id;
            Name = name;
        }
        public ulong Id { get; }
        public string Name { get; }
    }
}
