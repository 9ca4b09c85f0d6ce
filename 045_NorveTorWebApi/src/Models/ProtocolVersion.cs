namespace NorveTor.WebApi
{
    /// <summary>
    /// The version of the protocol between the mobile clients and this server. A client sends
    /// its own in the ProtocolVersion header and must match the server's.
    /// </summary>
    public static class ProtocolVersion
    {
        public const int CurrentServerVersion = 1;

        /// <summary>The newest version this server speaks: the current one.</summary>
        public const int LatestServerVersion = CurrentServerVersion;
    }
}
