namespace AuditFileDLL
{
    /// <summary>
    /// The paper warning (formerly from VB)
    /// </summary>
    internal class PaperWarning
    {
        /// <summary>
        /// The four fields of one tab-separated warning line.
        /// </summary>
        public string VendorCode { get; set; }
        public string FormName { get; set; }
        public string SpecialPaper { get; set; }
        public string WarningText { get; set; }

        /// <summary>
        /// Creates an empty paper warning - to be used if there is not a text file to set
        /// the values for paper warnings
        /// </summary>
        public PaperWarning()
        {
        }
        /// <summary>
        /// This contructor assigns the values within PaperWarning from a tab-separated line
        /// </summary>
        public PaperWarning(string line)
        {
            // The line needs at least four tab-separated fields. Fewer throw an index error, and
            // fields after the fourth are ignored.
            string[] list = line.Split('\t');
            this.VendorCode = list[0];
            this.FormName = list[1];
            this.SpecialPaper = list[2];
            this.WarningText = list[3];
        }
    }
}
