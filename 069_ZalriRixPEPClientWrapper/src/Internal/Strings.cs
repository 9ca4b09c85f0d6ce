namespace ZalriRix.PEP.Internal
{
    /// <summary>
    /// Registry names shared by the PEP wrapper. Every value sits under HKLM\PEPSubKey.
    /// </summary>
    internal static class Strings
    {
        internal const string PEPSubKey = @"SOFTWARE\ZalriRix\PEP";
        internal const string PEPInProgress = "InProgress";
        internal const string PEPOptIn = "OptIn";
        internal const string PEPDisable = "Disable";
        internal const string PEPGloballyDisabled = "GloballyDisabled";
        internal const string PEPStopped = "Stopped";
        internal const string PEPApplicationId = "ApplicationId";
        internal const string PEPLastReportedVersion = "LastReportedVersion";
    }
}
