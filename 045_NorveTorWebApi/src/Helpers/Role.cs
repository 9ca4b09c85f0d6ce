/*
 * Flags values are distinct powers of two, so roles combine by bitwise OR: TimeEntry | TimeReview
 * is 6.
 */
using System;

namespace NorveTor.WebApi.Helpers
{
    /// <summary>
    /// These are the Role constants actually used for building an Authorization Attribute.
    /// </summary>
    [Flags]
    public enum Role
    {
        Unspecified = 0,
        BackOffice = 1,
        TimeEntry = 2,
        TimeReview = 4
    }
}
