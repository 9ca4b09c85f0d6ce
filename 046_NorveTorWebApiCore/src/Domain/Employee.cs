/*
 * Immutable employee with an unsigned 64-bit identifier and first and last names, all set once;
 * the debugger shows it as id, last name, comma, first name.
 */
using System.Diagnostics;

namespace NorveTor.WebApi.Core.Domain
{
    [DebuggerDisplay("{Id} - {LastName}, {FirstName}")]
    public class Employee
    {
        public Employee(ulong id, string firstName, string lastName)
        {
            Id = id;
            FirstName = firstName;
            LastName = lastName;
        }

        public ulong Id { get; }
        public string FirstName { get; }
        public string LastName { get; }
    }
}
