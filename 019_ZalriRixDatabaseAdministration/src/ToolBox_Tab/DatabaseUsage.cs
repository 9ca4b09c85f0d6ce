using System;

namespace ZalriRix.DatabaseAdministration.ToolBox_Tab
{
    /// <summary>
    /// A class to hold database usage statistics
    /// </summary>
    class DatabaseUsage : IComparable<DatabaseUsage>
    {
        /// <summary>
        /// Gets or Sets the name of the database
        /// </summary>
        public string DatabaseName { get; set; }
        /// <summary>
        /// Gets or Sets the current size of the database in Megabytes
        /// </summary>
        public long SizeInMB { get; set; }

        /// <summary>
        /// Gets or Sets the percentage of capacity used by the database
        /// </summary>
        public int PercentCapacity { get; set; }

        /// <summary>
        /// Gets the maximum percentage of database capacity that is OK for a "Green" status
        /// </summary>
        public short MaxCapacityForGreen
        {
            // The Green ceiling must stay below the Yellow ceiling (70 < 80) so the three bands do
            // not overlap. For example, 75 percent falls in the Yellow band.
            get { return 70; }
        }

        /// <summary>
        /// Gets the maximum percentage of database capacity that is OK for a "Yellow" status
        /// </summary>
        public short MaxCapacityForYellow
        {
            // Capacities above this value leave no Yellow band, so 81 percent or more is the worst
            // band.
            get { return 80; }
        }

        /// <summary>
        /// Gets or Sets the test status of the database's capacity
        /// </summary>
        public DashboardStatus Status { get; set; }

        /// <summary>
        /// Used by the generic List class to sort databases by name
        /// </summary>
        /// <param name="compareDatabase">The specified database to compare to.</param>
        /// <returns>A positive, negative, or 0 integer representing the results of the sorting</returns>
        public int CompareTo(DatabaseUsage compareDatabase)
        {
            // If other is not a valid object, this object is greater
            if (compareDatabase == null)
                return 1;

            // String.CompareTo is culture-sensitive, so sort order can depend on the current
            // culture. A null DatabaseName on this instance throws NullReferenceException, while a
            // null name on the other object sorts before any non-null name.
            return DatabaseName.CompareTo(compareDatabase.DatabaseName);
        }

        /// <summary>
        /// A custom comparison method, for use with a generic List, when you want
        /// to sort by descending percent capacity instead of ascending.
        /// </summary>
        /// <param name="capacity1">The first comparison value</param>
        /// <param name="capacity2">The second comparison value</param>
        /// <returns>1 if first is less than second, 0 if equal, -1 if first is greater than second</returns>
        public int SortByPercentCapacityDescending(int capacity1, int capacity2)
        {
            // Swapping the arguments reverses the order, so higher capacities sort first. Example:
            // capacity1 = 60, capacity2 = 90 gives 90.CompareTo(60) = 1, placing 90 ahead of 60.
            // The method uses neither instance fields nor this instance.
            return (capacity2.CompareTo(capacity1));
        }
    }
}
