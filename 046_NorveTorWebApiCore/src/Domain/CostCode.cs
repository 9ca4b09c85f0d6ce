/*
 * Immutable cost code that pairs a decimal identifier with a display name, both fixed when the
 * object is constructed.
 */
using System.Diagnostics;

namespace NorveTor.WebApi.Core.Domain
{
    [DebuggerDisplay("{Id} - {Name}")]
    public class CostCode
    {
        public CostCode(decimal id, string name)
        {
            Id = id;
            Name = name;
        }
        public decimal Id { get; }
        public string Name { get; }
    }
}
