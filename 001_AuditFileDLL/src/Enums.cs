/*
 * Declares an empty internal class with no members.
 */
namespace AuditFileDLL
{
    class Enums
    {
    }
}
