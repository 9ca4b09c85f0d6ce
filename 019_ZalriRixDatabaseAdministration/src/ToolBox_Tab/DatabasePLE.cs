namespace ZalriRix.DatabaseAdministration.ToolBox_Tab
{
    /// <summary>
    /// A class to hold page life expectancy statistics.
    /// </summary>
    class DatabasePLE
    {
        /// <summary>
        /// Gets or Sets the name of the database
        /// </summary>
        public string DatabaseName { get; set; }

        /// <summary>
        /// Gets or Sets the number of records in the database used for PLE calculations
        /// (number of irreplaceable pages / 128)
        /// </summary>
        public long PLERecordCount { get; set; }

        /// <summary>
        /// Gets or Sets the average page life expectancy, based on history
        /// </summary>
        public long RecentPLE { get; set; }

        /// <summary>
        /// Gets the page life expectancy threshold for a "Green" status.
        /// </summary>
        public long MinPLEForGreen
        {
            // RecentPLE is compared against this floor, and higher values are better. The value is
            // ten times the Yellow floor (36000 versus 3600).
            get { return 36000; }
        }

        /// <summary>
        /// Gets the page life expectancy threshold for a "Yellow" status.
        /// </summary>
        public long MinPLEForYellow
        {
            // Long is used so comparisons with RecentPLE, which is also long, need no conversion.
            get { return 3600; }
        }

        /// <summary>
        /// Gets or Sets the test status of page life expectancy.
        /// </summary>
        public DashboardStatus Status { get; set; }
    }
}
