namespace ZalriRix.SharedWithWebApi
{
    /// <summary>
    /// Which entitlement service the program belongs to.
    /// </summary>
    public static class Entitlement
    {
        /// <summary>
        /// True only in a development build (compiled with the DEV symbol), which talks to the
        /// development entitlement service and honours the QA override files. Release and CI
        /// builds are never development builds, so the overrides can't lift a licence there.
        /// </summary>
        public static bool IsDev()
        {
#if DEV
            return true;
#else
            return false;
#endif
        }
    }
}
