namespace ErrorReport
{
    /// <summary>
    /// One line of Forms.txt: a form, the state it belongs to ("FE" for federal) and its
    /// description, in the order CountrySelector reads the tab-separated fields.
    /// </summary>
    internal class FileData
    {
        public string FormName { get; set; }
        public string DisplayName { get; set; }
        public string State { get; set; }
        public string FormType { get; set; }
        public string ModifyDate { get; set; }
        public string PaymentForm { get; set; }
        public string ReportPeriod { get; set; }
        public string DataBreakout { get; set; }
        public string Description { get; set; }
    }

    /// <summary>
    /// The selection the filing dialog opens on: the form last chosen (empty opens the federal
    /// list) and the AUF file of the report.
    /// </summary>
    internal static class Settings
    {
        public static string FormName { get; set; } = "";
        public static string OriginalAufFilePath { get; set; } = "";
    }
}
