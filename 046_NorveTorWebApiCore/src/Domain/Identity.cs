/*
 * Immutable pairing of a Guid identifier with an email address, where both values are assigned
 * only by the constructor.
 */
using System;
using System.Diagnostics;

namespace NorveTor.WebApi.Core.Domain
{
    [DebuggerDisplay("{Id} - {Email}")]
    public class Identity
    {
        public Identity(Guid id, string email)
        {
            Id = id;
            Email = email;
        }
        public Guid Id { get; }
        public string Email { get; }
    }
}
