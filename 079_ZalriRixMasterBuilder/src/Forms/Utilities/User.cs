/*
 * Holds a user's id and name as two strings, both empty by default.
 */
namespace ZalriRix.MasterBuilder.Forms.Utilities
{
    class User
    {
        internal string Id = string.Empty;
        internal string Name = string.Empty;
    }
}
