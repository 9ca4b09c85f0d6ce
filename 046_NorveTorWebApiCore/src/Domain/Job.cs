/*
 * Job whose id and name are fixed at construction, with a phase collection that starts empty and
 * can be changed.
 */
using System.Collections.Generic;
using System.Diagnostics;

namespace NorveTor.WebApi.Core.Domain
{
    [DebuggerDisplay("{Id} - {Name} ({Phases.Count} phases)")]
    public class Job
    {
        public Job(ulong id, string name)
        {
            Id = id;
            Name = name;
            // Phase does not override equality, so this set treats phases as the same only when
            // they are the same instance.
            Phases = new HashSet<Phase>();
        }
        public ulong Id { get; }
        public string Name { get; }
        public ICollection<Phase> Phases { get; }
    }
}
