/*
 * Declares SQLQuery, an internal class with no members, so only this assembly can use it.
 */
using Sage.Diagnostics;

namespace NorveTor.SauPlugin
{
    internal class SQLQuery
    {
    }
}
