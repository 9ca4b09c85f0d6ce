namespace ZalriRix.DatabaseAdministration.ToolBox_Tab
{
    /// <summary>
    /// A class to hold disk performance statistics
    /// </summary>
    class DiskPerformance
    {
        /// <summary>
        /// Gets or Sets the drive being tested
        /// </summary>
        public string Drive { get; set; }

        /// <summary>
        /// Gets or Sets the read speed of the data drive (in Megabits/Second)
        /// </summary>
        public int ReadSpeed { get; set; }

        /// <summary>
        /// Gets or Sets the write speed of the data drive (in Megabits/Second)
        /// </summary>
        public int WriteSpeed { get; set; }

        /// <summary>
        /// Gets the minimum speed that is OK for a "Green" status (in Megabits/Second)
        /// </summary>
        public short MinReadSpeedForGreen
        {
            // Read and write thresholds are independent properties with equal values, so either
            // can be changed without affecting the other. Both Green minimums must stay above
            // their Yellow counterparts.
            get { return 200; }
        }

        /// <summary>
        /// Gets the minimum speed that is OK for a "Yellow" status (in Megabits/Second)
        /// </summary>
        public short MinReadSpeedForYellow
        {
            // Example: a read speed of 150 Mb/s is at or above this minimum but below the Green
            // minimum of 200, so it falls between the two thresholds.
            get { return 100; }
        }

        /// <summary>
        /// Gets the minimum speed that is OK for a "Green" status (in Megabits/Second)
        /// </summary>
        public short MinWriteSpeedForGreen
        {
            // Short limits these thresholds to 32767 Mb/s, while ReadSpeed and WriteSpeed are int.
            get { return 200; }
        }

        /// <summary>
        /// Gets the minimum speed that is OK for a "Yellow" status (in Megabits/Second)
        /// </summary>
        public short MinWriteSpeedForYellow
        {
            // The write floor is kept equal to the read floor at 100 Mb/s.
            get { return 100; }
        }

        /// <summary>
        /// Gets or Sets the test status of the disk's performance
        /// </summary>
        public DashboardStatus Status { get; set; }
    }
}
