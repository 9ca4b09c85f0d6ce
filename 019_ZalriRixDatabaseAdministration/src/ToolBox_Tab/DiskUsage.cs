namespace ZalriRix.DatabaseAdministration.ToolBox_Tab
{
    /// <summary>
    /// A class to hold disk utilization statistics
    /// </summary>
    class DiskUsage
    {
        /// <summary>
        /// Gets or Sets the name of the disk
        /// </summary>
        public string DiskName { get; set; }
        /// <summary>
        /// Gets or Sets the current size of the disk in Gigabytes
        /// </summary>
        public int SizeInGB { get; set; }

        /// <summary>
        /// Gets or Sets the percentage of capacity used by the disk
        /// </summary>
        public short PercentCapacity { get; set; }

        /// <summary>
        /// Gets the maximum percentage of disk capacity that is OK for a "Green" status
        /// </summary>
        public short MaxCapacityForGreen
        {
            // Disks get a higher Green ceiling than databases (85 versus 70). For example, a disk
            // at 85 percent is still Green, while a database at 85 percent is past its Yellow
            // ceiling.
            get { return 85; }
        }

        /// <summary>
        /// Gets the maximum percentage of disk capacity that is OK for a "Yellow" status
        /// </summary>
        public short MaxCapacityForYellow
        {
            // Only a five-point Yellow band is left (86 to 90 percent), and anything above 90
            // falls past it.
            get { return 90; }
        }

        /// <summary>
        /// Gets or Sets the test status of the disk's capacity
        /// </summary>
        public DashboardStatus Status { get; set; }
    }
}
