namespace ZalriRix.ReportManager
{
    /// <summary>
    /// State of a scheduled report run (Sara), beside the report engine's own; Sara clears it
    /// between reports.
    /// </summary>
    public static partial class GlobalValues
    {
        /// <summary>
        /// Set when a run is stopped (cancelled or failed); the output is then neither e-mailed
        /// nor faxed.
        /// </summary>
        public static bool gblnStopReport = false;

        /// <summary>
        /// The scheduled report being run: its rptscd.recnum.
        /// </summary>
        public static string strReportRecord = "";

        /// <summary>
        /// Work files of the run, deleted when the program closes; gstrKillFile2 is the published
        /// report that is e-mailed or faxed.
        /// </summary>
        public static string gstrKillFile = "";
        public static string gstrKillFile2 = "";

        public static string ClcSnd = "";
        public static string ClcRtn = "";
        public static int ChgSel = 0;
        public static int ObjChg = 0;
        public static int MaxPge = 0;
        public static int RptNbr = 0;
        public static int RvwNbr = 0;
    }
}
