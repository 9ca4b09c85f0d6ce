/*
 * Declares an empty public class with no members.
 */
namespace AuditFileDLL
{
    public class Dictionary1
    {
    }
}
