/*
 * Enumerates two record kinds with fixed values 0 and 1.
 */
namespace NorveTor.SQL
{
    public enum RecordType
    {
        Identity = 0,
        CombGuid = 1
    }
}
