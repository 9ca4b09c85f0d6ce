/*
 * Holds entity name strings as compile-time constants, which attribute arguments require.
 */
namespace NorveTor.WebApi.Constants
{
    /// <summary>
    /// These are the constants actually used for building an Authorization Attribute.
    /// These should match the constants at api client/library/endpoints/{entity}/{role}/{entity}-{role}.constants.ts
    /// </summary>
    public static class EntityConstants
    {
        public const string Identity = "Identity";
    }
}
