namespace ZalriRix.DatabaseAdministration.ToolBox_Tab
{
    /// <summary>
    /// A class to hold network adapter statistics
    /// </summary>
    class NetworkAdapter
    {
        /// <summary>
        /// Gets or Sets the machine name
        /// </summary>
        public string Machine { get; set; }

        /// <summary>
        /// Gets or Sets the ID of the network adapter
        /// </summary>
        public string ID { get; set; }

        /// <summary>
        /// Gets or Sets the network connection name
        /// </summary>
        public string Connection { get; set; }

        /// <summary>
        /// Gets or Sets network adapter description
        /// </summary>
        public string Adapter { get; set; }

        /// <summary>
        /// Gets or Sets the network adapter speed in bits/Second
        /// </summary>
        public ulong Speed { get; set; }

        /// <summary>
        /// Gets the minimum speed that is OK for a "Green" status (in bits/Second)
        /// </summary>
        public ulong MinSpeedForGreen
        {
            // The 1L literal makes the arithmetic run in long, and the result of 1,000,000,000
            // converts implicitly to ulong because it is a non-negative constant. The value is
            // decimal (1 Gb/s), not 2^30.
            get { return 1L * 1000 * 1000 * 1000; }
        }

        /// <summary>
        /// Gets the minimum speed that is OK for a "Yellow" status (in bits/Second)
        /// </summary>
        public ulong MinSpeedForYellow
        {
            // 100 Mb/s. Speeds at or above this but below 1 Gb/s fall between the Yellow and Green
            // thresholds, for example a 500,000,000 bit/s adapter.
            get { return 100L * 1000 * 1000; }
        }

        /// <summary>
        /// Gets or Sets the test status of the network adapter
        /// </summary>
        public DashboardStatus Status { get; set; }
    }
}
