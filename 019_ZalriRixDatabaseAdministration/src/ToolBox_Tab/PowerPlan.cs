using System;

namespace ZalriRix.DatabaseAdministration.ToolBox_Tab
{
    /// <summary>
    /// A class to hold power plan statistics
    /// </summary>
    class PowerPlan
    {
        /// <summary>
        /// Gets or Sets the Guid of the power plan
        /// </summary>
        public Guid ID { get; set; }

        /// <summary>
        /// Gets or Sets the name of the power plan
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// Gets or Sets whether the power plan has non-default settings
        /// </summary>
        public bool HasSettings { get; set; }

        /// <summary>
        /// Gets or Sets power plan setting - the number of seconds before the computer is turned off
        /// </summary>
        public uint ComputerIdleTimeout { get; set; }

        /// <summary>
        /// Gets or Sets power plan setting - the number of seconds before the disk spins down
        /// </summary>
        public uint DiskSpindownTimeout { get; set; }

        /// <summary>
        /// Gets or Sets the test status of the power plan
        /// </summary>
        public DashboardStatus Status { get; set; }
    }
}
