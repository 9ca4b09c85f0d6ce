/*
 * Immutable equipment item with an unsigned 64-bit identifier, written as UInt64 and ulong for the
 * same type, and a name, both set once.
 */
using System;
using System.Diagnostics;

namespace NorveTor.WebApi.Core.Domain
{
    [DebuggerDisplay("{Id} - {Name}")]
    public class Equipment
    {
        public Equipment(UInt64 id, string name)
        {
            Id = id;
            Name = name;
        }
        public ulong Id { get; }
        public string Name { get; }
    }
}
