/*
 * Gathers server health readings for a dashboard and shows their detail windows. The readings
 * cover database sizes against the Express storage ceiling, how full the data drive is, the active
 * power plan, SQL memory, page life expectancy per database, data-drive read/write speed, and
 * network adapter speeds on the server and on workstations. Each Get method fills one reading
 * object and compares its numbers with thresholds held on that object to set Green, Yellow or Red,
 * or NotApplicable / FailedTest where a value cannot be judged. The Summary methods fold lists of
 * readings into one status, worst first. The Display methods turn readings into a message box or a
 * modal form of row panels, which are stacked only when the form's Shown event fires.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Management;
using System.Text;
using System.Windows.Forms;

using NorveTor.Database;
using NorveTor.SQL;
using static NorveTor.SQL.Server;
using NorveTor.StringUtilities;
using ZalriRix.DatabaseAdministration.Common;
using ZalriRix.Messaging;

namespace ZalriRix.DatabaseAdministration.ToolBox_Tab
{
    /// <summary>
    /// Keeps no fields: readings live only in the objects returned by the Get methods and passed
    /// back into the Summary and Display methods.
    /// </summary>
    internal static class DashboardUtilities
    {

        #region Database Storage ####################################################################

        /// <summary>
        /// Builds one usage reading per entry of DatabaseManager.Databases, in that list's order,
        /// by passing each name to GetSingleDatabaseUsage. No exception is caught here, so one
        /// database that cannot be opened or sized ends the whole call. An empty database list
        /// yields an empty result, which GetSummaryUsageStatusFromAllDatabases rates as Green.
        /// </summary>
        internal static List<DatabaseUsage> GetAllDatabaseUsages()
        {
            List<DatabaseUsage> databaseUsages = new List<DatabaseUsage>();

            foreach (DatabaseInfo di192 in DatabaseManager.Databases)
            {
                // Only the name is passed on; the single-database method opens the database again
                // through the shared server connection.
                databaseUsages.Add(GetSingleDatabaseUsage(di192.DatabaseName));
            }

            return databaseUsages;
        }

        /// <summary>
        /// Opens the named database only for as long as it takes to read its data size, then rates
        /// it. A capacity percentage is computed only on Express edition. On any other edition the
        /// reading is always 0 percent and Green, whatever the size.
        /// </summary>
        private static DatabaseUsage GetSingleDatabaseUsage(string databaseName)
        {
            DatabaseUsage databaseUsage = new DatabaseUsage();

            // The using block releases the database object before the reading is returned, so the
            // returned DatabaseUsage holds plain values only.
            using (Database database = ZalriRix.DataAccess.DatabaseConnection.Server.GetDatabase(databaseName))
            {
                databaseUsage.DatabaseName = databaseName;
                databaseUsage.SizeInMB = database.GetDatabaseDataSizeInMB();

                // The edition check goes to the server once per database, not once per call to
                // GetAllDatabaseUsages.
                if (ZalriRix.DataAccess.DatabaseConnection.Server.IsExpressEdition())
                {
                    // Gives the percentage of a 9 × 1024 = 9,216 MB ceiling, truncated to an int
                    // and then raised by one. For example, 4,608 MB gives 460,800 / 9,216 = 50,
                    // stored as 51. An empty database still shows 1 percent.
                    databaseUsage.PercentCapacity = (int)((databaseUsage.SizeInMB * 100) / (9 * 1024)) + 1;

                    // The colour bands come from the DatabaseUsage object itself, so changing them
                    // means changing that type, not this method. Both tests are inclusive, so a
                    // percentage equal to the green limit is still Green.
                    if (databaseUsage.PercentCapacity <= databaseUsage.MaxCapacityForGreen)
                        databaseUsage.Status = DashboardStatus.Green;
                    else if (databaseUsage.PercentCapacity <= databaseUsage.MaxCapacityForYellow)
                        databaseUsage.Status = DashboardStatus.Yellow;
                    else
                        databaseUsage.Status = DashboardStatus.Red;
                }
                else
                {
                    // SQL Standard Edition can store 524PB so ignore for now or we'll get overflow as an int
                    databaseUsage.PercentCapacity = 0;
                    // Non-Express readings can never reach Yellow or Red, so they never raise the
                    // usage summary.
                    databaseUsage.Status = DashboardStatus.Green;
                }
            }

            return databaseUsage;
        }

        /// <summary>
        /// Reports the label, total size and percent used of the drive that holds the database data
        /// file. If no drive name equals the string from GetDataDriveLetter, the loop finds nothing
        /// and the new DiskUsage comes back with whatever defaults its type sets.
        /// </summary>
        internal static DiskUsage GetDiskUsage()
        {
            DiskUsage diskUsage = new DiskUsage();

            // Get the drive under which the database's data file is stored
            string dataFileDrive = SharedUtilities.GetDataDriveLetter();

            //Iterate through the drives
            DriveInfo[] allDrives = DriveInfo.GetDrives();
            // DriveInfo.GetDrives lists every logical drive, including ones that are not ready.
            foreach (DriveInfo d in allDrives)
            {
                // Plain string equality with DriveInfo.Name, which has the form "D:\", so
                // GetDataDriveLetter must return that same form. VolumeLabel and the size
                // properties are read only for the matching drive, so a drive that is not ready
                // elsewhere in the list is never queried for them.
                if (d.Name == dataFileDrive)
                {
                    // Label followed by the first two characters of the drive name. A drive "D:\"
                    // labelled "Data" reads "Data (D:)".
                    diskUsage.DiskName = d.VolumeLabel + " (" + d.Name.Substring(0, 2) + ")";
                    // Integer division of the byte count truncates, so a volume of 999.9 GB is
                    // shown as 999.
                    diskUsage.SizeInGB = (int)(d.TotalSize / 1024 / 1024 / 1024);
                    // Free space as a percentage is computed in long integer arithmetic and
                    // truncated before it is subtracted, so percent used rounds up. For example,
                    // 333 GB free of 1,000 GB gives 33, reported as 67 percent used.
                    diskUsage.PercentCapacity = (short)(100 - ((d.AvailableFreeSpace * 100) / (d.TotalSize)));

                    if (diskUsage.PercentCapacity <= diskUsage.MaxCapacityForGreen)
                        diskUsage.Status = DashboardStatus.Green;
                    else if (diskUsage.PercentCapacity <= diskUsage.MaxCapacityForYellow)
                        diskUsage.Status = DashboardStatus.Yellow;
                    else
                        diskUsage.Status = DashboardStatus.Red;

                    // Drive names are unique, so the first match is the only one.
                    break;
                }
            }

            return diskUsage;
        }

        #endregion


        #region Computer Settings ###################################################################

        /// <summary>
        /// Copies the active power plan into a PowerPlan reading. Green needs both the computer
        /// idle timeout and the disk spin-down timeout to be zero. Any non-zero value makes it Red.
        /// When HasSettings is false the timeouts are not judged at all and the status is Yellow,
        /// which DisplayPowerPlanDetails words as unable to determine the settings.
        /// </summary>
        internal static PowerPlan GetPowerPlan()
        {
            PowerPlan powerPlan = new PowerPlan();
            // The plan is read once; every field below is taken from this one object.
            Power.Plan plan = Power.GetActivePlan();

            powerPlan.ID = plan.Id;
            powerPlan.Name = plan.Name;
            powerPlan.HasSettings = plan.HasSettings;
            powerPlan.ComputerIdleTimeout = plan.ComputerIdleTimeout;
            powerPlan.DiskSpindownTimeout = plan.DiskSpindownTimeout;

            // HasSettings decides whether the copied timeouts can be trusted. Without it, zero
            // timeouts would otherwise look like the Green case.
            if (powerPlan.HasSettings)
            {
                // Both timeouts must be zero. For example, idle 0 and spin-down 20 is Red.
                if (powerPlan.ComputerIdleTimeout == 0 && powerPlan.DiskSpindownTimeout == 0)
                    powerPlan.Status = DashboardStatus.Green;
                else
                    powerPlan.Status = DashboardStatus.Red;
            }
            else
                powerPlan.Status = DashboardStatus.Yellow;

            return powerPlan;
        }

        #endregion


        #region Databases ###########################################################################

        /// <summary>
        /// Returns Red if any reading is Red, otherwise Yellow if any is Yellow, otherwise Green.
        /// An empty list, and readings with any other status, count as Green. List.Find returns
        /// null when no element matches, which is what the null tests rely on.
        /// </summary>
        internal static DashboardStatus GetSummaryUsageStatusFromAllDatabases(List<DatabaseUsage> databaseUsages)
        {
            // Red is checked first so that a list holding both Red and Yellow reports Red.
            if (databaseUsages.Find(x => x.Status == DashboardStatus.Red) != null)
                return DashboardStatus.Red;
            if (databaseUsages.Find(x => x.Status == DashboardStatus.Yellow) != null)
                return DashboardStatus.Yellow;

            return DashboardStatus.Green;
        }

        #endregion


        #region Server Memory #######################################################################

        /// <summary>
        /// Reads total server memory and the memory given to SQL Server, both in MB, from the
        /// connected server. The status depends on SQL memory in MB, not on the percentage. Below
        /// the yellow minimum is Red, below the green minimum is Yellow, anything else is Green.
        /// Both tests are strict, so a value exactly at a minimum passes that band.
        /// </summary>
        internal static MemoryAllocation GetMemoryAllocation()
        {
            MemoryAllocation sqlAllocation = new MemoryAllocation();

            // Uses Program.ConnectedServer, while the database readings use the DataAccess
            // connection's Server.
            sqlAllocation.ServerMemoryInMB = Program.ConnectedServer.GetServerMemorySize();
            sqlAllocation.SqlMemoryInMB = Program.ConnectedServer.GetSQLMemorySize();
            // The share of server memory given to SQL, used only for display. For example, 12,288
            // MB of 16,384 MB gives 1,228,800 / 16,384 = 75.
            sqlAllocation.SqlMemoryPercentage = (short)((sqlAllocation.SqlMemoryInMB * 100) / sqlAllocation.ServerMemoryInMB);

            // The percentage computed above plays no part in the status; only the absolute MB
            // figure is compared.
            if (sqlAllocation.SqlMemoryInMB < sqlAllocation.MinSqlMemoryForYellow)
                sqlAllocation.Status = DashboardStatus.Red;
            else if (sqlAllocation.SqlMemoryInMB < sqlAllocation.MinSqlMemoryForGreen)
                sqlAllocation.Status = DashboardStatus.Yellow;
            else
                sqlAllocation.Status = DashboardStatus.Green;

            return sqlAllocation;
        }

        #endregion


        #region Database Page Life Expectancy ########################################################

        /// <summary>
        /// Collects a PLE reading only for databases whose version is at or above a fixed minimum.
        /// The others are left out of the list entirely, so they appear neither in the PLE summary
        /// nor in the memory details window.
        /// </summary>
        internal static List<DatabasePLE> GetAllDatabasePLEs()
        {
            List<DatabasePLE> databasesPLE = new List<DatabasePLE>();
            // The version is built once per call and compared through Database.Version's >=
            // operator.
            Database.Version targetPLEVersion = new Database.Version(20, 1, (decimal)1.0153);

            foreach (DatabaseInfo databaseInfo in DatabaseManager.Databases)
            {
                // A database below this version is skipped here, not marked NotApplicable.
                if (databaseInfo.Version >= targetPLEVersion)
                    databasesPLE.Add(GetSingleDatabasePLE(databaseInfo.DatabaseName));
            }

            return databasesPLE;
        }

        /// <summary>
        /// Reads page life expectancy samples stored in the database's [Common].[PerformanceMetric]
        /// table, in rows whose Test is 'Page life expectancy'. The connection and command are
        /// released before the status is decided, so the rating works only on the two values
        /// already read.
        /// </summary>
        private static DatabasePLE GetSingleDatabasePLE(string databaseName)
        {
            DatabasePLE databasePLE = new DatabasePLE();

            using (Database database = ZalriRix.DataAccess.DatabaseConnection.Server.GetDatabase(databaseName))
            {
                databasePLE.DatabaseName = databaseName;

                // Both queries below run on the same command, in order: first the count, then one
                // of the two averages.
                using (Connection connection = database.CreateConnection())
                {
                    using (Command command = connection.CreateCommand())
                    {
                        // COUNT on a column skips NULLs, so only rows with a Measured value count.
                        // This one number chooses the averaging query below and decides whether
                        // there is enough data to rate at all.
                        databasePLE.PLERecordCount = Convert.ToInt64(command.ExecuteScalar($"SELECT COUNT([Measured]) FROM [Common].[PerformanceMetric] WHERE [Test] = N'Page life expectancy'"));

                        // With more than 100 samples, the latest ten are averaged. Otherwise the
                        // latest 10 percent are averaged, so 50 samples average the newest 5. SQL
                        // Server's TOP PERCENT rounds up, so a small table still averages at least
                        // one row. The AVG of an empty table returns DBNull, which ToInt64OrZero
                        // turns into 0.
                        if (databasePLE.PLERecordCount > 100)
                            databasePLE.RecentPLE = ToInt64OrZero(command.ExecuteScalar($"SELECT AVG([Measured]) FROM (SELECT TOP 10 [Measured] FROM [Common].[PerformanceMetric] WHERE [Test] = N'Page life expectancy' ORDER BY [Recorded]DESC) a"));
                        else
                            databasePLE.RecentPLE = ToInt64OrZero(command.ExecuteScalar($"SELECT AVG([Measured]) FROM (SELECT TOP 10 PERCENT [Measured] FROM [Common].[PerformanceMetric] WHERE [Test] = N'Page life expectancy' ORDER BY [Recorded]DESC) a"));
                    }
                }

                // Fewer than 20 samples gives NotApplicable whatever the average is. The memory
                // details window shows that as a grey light and "Insufficient data". Otherwise the
                // tests are strict: a recent PLE equal to the yellow minimum is Yellow, not Red.
                if (databasePLE.PLERecordCount < 20)
                    databasePLE.Status = DashboardStatus.NotApplicable;
                else if (databasePLE.RecentPLE < databasePLE.MinPLEForYellow)
                    databasePLE.Status = DashboardStatus.Red;
                else if (databasePLE.RecentPLE < databasePLE.MinPLEForGreen)
                    databasePLE.Status = DashboardStatus.Yellow;
                else
                    databasePLE.Status = DashboardStatus.Green;
            }

            return databasePLE;
        }

        /// <summary>
        /// Uses the same worst-first folding as the usage summary. NotApplicable readings fall
        /// through to Green, so a list where every database lacks data summarizes as Green.
        /// </summary>
        internal static DashboardStatus GetSummaryPLEStatusFromAllDatabases(List<DatabasePLE> databasePLEs)
        {
            // Red is tested before Yellow so that the worst status wins.
            if (databasePLEs.Find(x => x.Status == DashboardStatus.Red) != null)
                return DashboardStatus.Red;
            if (databasePLEs.Find(x => x.Status == DashboardStatus.Yellow) != null)
                return DashboardStatus.Yellow;

            return DashboardStatus.Green;
        }

        #endregion


        #region Disk Performance ####################################################################

        /// <summary>
        /// Measures read and write speed on the data drive and rates them. -1 marks a failed
        /// measurement and 0 marks a drive that reported nothing. The numbers carry whatever unit
        /// GetDiskSpeeds returns, which DisplayDiskPerformanceDetails presents as MB/s.
        /// </summary>
        internal static DiskPerformance GetDiskPerformance()
        {
            DiskPerformance diskPerformance = new DiskPerformance();

            double readSpeed = 0;
            double writeSpeed = 0;
            int readInt = 0;
            int writeInt = 0;

            // Uses the same drive lookup as GetDiskUsage, so both readings describe the same
            // drive.
            diskPerformance.Drive = SharedUtilities.GetDataDriveLetter();
            try
            {
                // Any exception from the measurement or from the conversions is logged, and both
                // speeds become -1. A failure on either value therefore marks the whole test as
                // failed.
                SharedUtilities.GetDiskSpeeds(diskPerformance.Drive, out readSpeed, out writeSpeed);
                // Convert.ToInt32 on a double rounds to the nearest whole number, with halves
                // going to the even neighbour. So 149.5 becomes 150 and 148.5 becomes 148, and a
                // measured value below 0.5 becomes 0, which is then rated NotApplicable.
                readInt = Convert.ToInt32(readSpeed);
                writeInt = Convert.ToInt32(writeSpeed);
            }
            catch (Exception ex)
            {
                // The exception is only logged; the caller sees it only as the FailedTest status.
                Sage.Diagnostics.Log.Exception(ex);
                readInt = -1;
                writeInt = -1;
            }

            diskPerformance.ReadSpeed = readInt;
            diskPerformance.WriteSpeed = writeInt;

            // The sentinel checks come first, so -1 and 0 are never compared with the speed
            // thresholds. Green and Yellow need both speeds to pass. Reads must be at least the
            // minimum, while writes must be strictly above it, so a write speed exactly equal to
            // the green minimum is Yellow at best.
            if (diskPerformance.ReadSpeed == -1 || diskPerformance.WriteSpeed == -1)
                diskPerformance.Status = DashboardStatus.FailedTest;

            else if (diskPerformance.ReadSpeed == 0 || diskPerformance.WriteSpeed == 0)
                diskPerformance.Status = DashboardStatus.NotApplicable;

            else if (diskPerformance.ReadSpeed >= diskPerformance.MinReadSpeedForGreen && diskPerformance.WriteSpeed > diskPerformance.MinWriteSpeedForGreen)
                diskPerformance.Status = DashboardStatus.Green;

            else if (diskPerformance.ReadSpeed >= diskPerformance.MinReadSpeedForYellow && diskPerformance.WriteSpeed > diskPerformance.MinWriteSpeedForYellow)
                diskPerformance.Status = DashboardStatus.Yellow;

            else
                diskPerformance.Status = DashboardStatus.Red;

            return diskPerformance;
        }

        #endregion


        #region Network Configuration ###############################################################

        /// <summary>
        /// Asks WMI on this machine for enabled physical adapters and rates each by its Speed,
        /// which Win32_NetworkAdapter gives in bits per second. Every adapter is tagged with this
        /// machine's name. An exception is logged and the adapters gathered so far are returned, so
        /// a failure at the start gives an empty list.
        /// </summary>
        internal static List<NetworkAdapter> GetServerNetworkConfiguration()
        {
            List<NetworkAdapter> networkAdapters = new List<NetworkAdapter>();

            try
            {
                // The WQL filter does the selection, so every object in the collection is already
                // an enabled physical adapter.
                using (ManagementObjectSearcher moSearcher = new ManagementObjectSearcher("Select * from Win32_NetworkAdapter where NetEnabled = 1 and PhysicalAdapter = 1"))
                {
                    using (ManagementObjectCollection moCollection = moSearcher.Get())
                    {
                        foreach (ManagementObject moNetAdapter in moCollection)
                        {
                            NetworkAdapter networkAdapter = new NetworkAdapter();

                            // Environment.MachineName is the name
                            // DisplayNetworkConfigurationDetails later uses to keep workstation
                            // rows for the same machine out of the workstation section.
                            networkAdapter.Machine = Environment.MachineName;
                            networkAdapter.Adapter = moNetAdapter["Description"].ToString();
                            networkAdapter.ID = moNetAdapter["GUID"].ToString();
                            networkAdapter.Connection = moNetAdapter["NetConnectionID"].ToString();
                            // WMI returns Speed as a boxed unsigned 64-bit value, so it is unboxed
                            // straight to ulong.
                            networkAdapter.Speed = (ulong)moNetAdapter["Speed"];
                            // 1,000,000,000 bps (1 Gbps) or more is Green, 100,000,000 bps (100
                            // Mbps) or more is Yellow, and anything slower is Red. A 100 Mbps link
                            // is Yellow and a 10 Mbps link is Red.
                            if (networkAdapter.Speed >= 1000000000)
                                networkAdapter.Status = DashboardStatus.Green;
                            else if (networkAdapter.Speed >= 100000000)
                                networkAdapter.Status = DashboardStatus.Yellow;
                            else
                                networkAdapter.Status = DashboardStatus.Red;

                            networkAdapters.Add(networkAdapter);
                        }
                    }
                }
            }
            catch (Exception x)
            {
                // After logging, the method still returns the list, so callers never see the
                // exception.
                Sage.Diagnostics.Log.Exception(x);
            }

            return networkAdapters;
        }

        /// <summary>
        /// Reads adapter rows stored in the telemetry database's [AppTel].[Win32_NetworkAdapter]
        /// table, keeping physical, enabled adapters that have a machine name. It rates them with
        /// the same speed bands as the server adapters and keeps one entry per adapter GUID. Errors
        /// are logged and the adapters read so far are returned.
        /// </summary>
        internal static List<NetworkAdapter> GetClientNetworkConfiguration()
        {
            List<NetworkAdapter> networkAdapters = new List<NetworkAdapter>();

            try
            {
                // The database is opened through Program.ConnectedServer, like the memory reading.
                using (Database database = Program.ConnectedServer.GetDatabase("SageApplicationTelemetry"))
                {
                    using (Connection connection = database.CreateConnection())
                    {
                        using (Transaction transaction = connection.BeginNoopTransaction())
                        {
                            Command command = transaction.CreateCommand();
                            // The columns are selected in the order the reader reads them by index
                            // below: 0 machine, 1 description, 2 GUID, 3 connection name, 4 speed.
                            string sql = "SELECT [SystemName],[Description],[GUID],[NetConnectionID],[Speed] FROM [AppTel].[Win32_NetworkAdapter] " +
                                "WHERE [AppTel].[Win32_NetworkAdapter].[PhysicalAdapter] = 1 AND [AppTel].[Win32_NetworkAdapter].[NetEnabled] = 'true' " +
                                "AND [AppTel].[Win32_NetworkAdapter].[SystemName] IS NOT NULL";
                            // HasRows guards the loop. An empty result leaves the list empty,
                            // which the network summary rates as Green.
                            Reader reader = command.ExecuteQuery(sql);

                            if (reader.HasRows)
                            {
                                while (reader.Read())
                                {
                                    NetworkAdapter networkAdapter = new NetworkAdapter();

                                    networkAdapter.Machine = reader.GetString(0);
                                    networkAdapter.Adapter = reader.GetString(1);
                                    networkAdapter.ID = reader.GetString(2);
                                    networkAdapter.Connection = reader.GetString(3);
                                    // Speed is read as text and parsed. A value that is not a
                                    // whole number throws, and the catch below ends reading there.
                                    networkAdapter.Speed = Convert.ToUInt64(reader.GetString(4));
                                    if (networkAdapter.Speed >= 1000000000)
                                        networkAdapter.Status = DashboardStatus.Green;
                                    else if (networkAdapter.Speed >= 100000000)
                                        networkAdapter.Status = DashboardStatus.Yellow;
                                    else
                                        networkAdapter.Status = DashboardStatus.Red;

                                    // Keeps only the first row seen for each GUID, so repeated
                                    // rows for the same adapter collapse to one. The query has no
                                    // ORDER BY, so which row is kept follows whatever order the
                                    // server returns.
                                    if (networkAdapters.Find(x => x.ID == networkAdapter.ID) == null)
                                        networkAdapters.Add(networkAdapter);
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception x)
            {
                // As with the server query, the list built so far is returned after logging.
                Sage.Diagnostics.Log.Exception(x);
            }

            return networkAdapters;
        }

        /// <summary>
        /// Rates the server and workstation lists separately and returns the worse of the two, so
        /// one Red side makes the whole network Red. An empty list rates Green. If both are empty
        /// the summary is Green, while the details window reports that the settings could not be
        /// determined.
        /// </summary>
        internal static DashboardStatus GetSummaryNetworkStatus(List<NetworkAdapter> serverNetworkAdapters, List<NetworkAdapter> clientNetworkAdapters)
        {
            DashboardStatus serverStatus = GetDashboardStatusForNetworkAdapters(serverNetworkAdapters);
            DashboardStatus clientStatus = GetDashboardStatusForNetworkAdapters(clientNetworkAdapters);

            // Only Red, Yellow and Green can come back from GetDashboardStatusForNetworkAdapters,
            // so these two tests cover every case.
            if (serverStatus == DashboardStatus.Red || clientStatus == DashboardStatus.Red)
                return DashboardStatus.Red;
            if (serverStatus == DashboardStatus.Yellow || clientStatus == DashboardStatus.Yellow)
                return DashboardStatus.Yellow;

            return DashboardStatus.Green;
        }

        /// <summary>
        /// Rates each machine first: a machine is Green if any of its adapters is Green, Yellow if
        /// any is Yellow, and Red otherwise, so one fast adapter is enough. The overall result is
        /// the worst machine. For example, machine A with one Red and one Green adapter is Green,
        /// machine B with only a Yellow adapter is Yellow, and the result is Yellow.
        /// </summary>
        private static DashboardStatus GetDashboardStatusForNetworkAdapters(List<NetworkAdapter> networkAdapters)
        {
            DashboardStatus finalStatus = DashboardStatus.Green;

            if (networkAdapters.Count > 0)
            {
                // Distinct machine names, kept in first-seen order. The comparison is exact and
                // case-sensitive, so "SRV" and "srv" count as two machines.
                List<string> machines = new List<string>();

                foreach (NetworkAdapter networkAdapter in networkAdapters)
                {
                    if (!machines.Contains(networkAdapter.Machine))
                        machines.Add(networkAdapter.Machine);
                }

                // Each machine is rated on its own adapters only; the Find calls below filter by
                // machine name.
                foreach (string machine in machines)
                {
                    // Starts at Red, so a machine whose adapters are all Red stays Red without a
                    // third search.
                    DashboardStatus localStatus = DashboardStatus.Red;

                    if (networkAdapters.Find(x => x.Machine == machine && x.Status == DashboardStatus.Green) != null)
                        localStatus = DashboardStatus.Green;
                    else if (networkAdapters.Find(x => x.Machine == machine && x.Status == DashboardStatus.Yellow) != null)
                        localStatus = DashboardStatus.Yellow;

                    // The result only moves downward: Green takes any machine status, Yellow can
                    // only become Red, and Red stays Red.
                    if (finalStatus == DashboardStatus.Green)
                        finalStatus = localStatus;
                    else if (finalStatus == DashboardStatus.Yellow && localStatus == DashboardStatus.Red)
                        finalStatus = localStatus;

                    // Once the result is Red nothing can make it worse, so the remaining machines
                    // are skipped.
                    if (finalStatus == DashboardStatus.Red)
                        break;  // from foreach
                }

                return finalStatus;
            }

            return finalStatus;
        }

        #endregion


        #region Details #############################################################################

        /// <summary>
        /// Explains the power plan reading and, when it is not Green, offers to act. A Yes for a
        /// plan named "balanced" or "power saver" (any letter case) switches to high performance. A
        /// Yes for any other name opens the power options dialog. hasSetPlanFromDetails is true
        /// only after the switch to high performance.
        /// </summary>
        internal static void DisplayPowerPlanDetails(PowerPlan powerPlan, out bool hasSetPlanFromDetails)
        {
            // An out parameter must be assigned on every path, including the Green and No paths
            // that never reach the switch.
            hasSetPlanFromDetails = false;

            ScrollableMessage.MsgBoxIcon icon = ScrollableMessage.MsgBoxIcon.NONE;
            StringBuilder message = new StringBuilder(
                "For optimal performance, Sage recommends the computer's power plan settings not allow the computer to sleep or hibernate, or hard disks to spin down.\r\n\r\n");

            // All settings are the recommended, so just show the details
            if (powerPlan.Status == DashboardStatus.Green)
            {
                message.Append("The computer's power plan has the recommended settings.");

                using (ScrollableMessage sm = new ScrollableMessage(ApplicationInfo.ApplicationName, null, (double)(double)UIManagement.DpiFactor))
                {
                    sm.Show(message.ToString(), ScrollableMessage.MsgBoxIcon.INFORMATION);
                }
            }

            // Some settings are remiss, inform, offer to fix if not high perf, and offer to change
            else
            {
                // Reaching this branch means the status is not Green. With settings present, the
                // text names the timeouts that are positive; without them, a warning replaces the
                // details.
                if (powerPlan.HasSettings)
                {
                    icon = ScrollableMessage.MsgBoxIcon.CRITICAL;

                    string offendingSetting = string.Empty;
                    // Both positive names both settings, and a positive idle timeout alone names
                    // sleep. Any other case, including a reading not built by GetPowerPlan where
                    // neither is positive, falls to the disk wording.
                    if (powerPlan.ComputerIdleTimeout > 0 && powerPlan.DiskSpindownTimeout > 0)
                        offendingSetting = "the computer to sleep and/or hibernate and disks to spin down";
                    else if (powerPlan.ComputerIdleTimeout > 0)
                        offendingSetting = "the computer to sleep and/or hibernate";
                    else
                        offendingSetting = "disks to spin down";

                    message.Append("The power plan's current settings allow " + offendingSetting + " when the computer is idle. ");
                }
                else
                {
                    // This code assumes powerPlanStatus is not green
                    // so we know something is amiss, regardless of HasSettings flag
                    icon = ScrollableMessage.MsgBoxIcon.WARNING;
                    message.Append("Sage was unable to determine the specific settings of the computer's power plan. ");
                }

                // Offer to fix it
                if (powerPlan.Name.ToLower() == "balanced" || powerPlan.Name.ToLower() == "power saver")
                    message.Append("Sage recommends using the high performance power plan.\r\n\r\nDo you want to switch to the high performance plan now?");

                else
                    message.Append("\r\n\r\nDo you want to open the power plan's Advanced settings dialog and make the appropriate changes now?");

                // The recommendation sentence appears only for "balanced" and "power saver". Other
                // plan names get only the question about opening Advanced settings. The same name
                // test is repeated after the answer, so the action matches the question that was
                // asked.
                using (ScrollableMessage sm = new ScrollableMessage(ApplicationInfo.ApplicationName, null, (double)(double)UIManagement.DpiFactor))
                {
                    // The Yes/No buttons are shown only on this non-Green path; the Green path
                    // shows an information box with no choice.
                    DialogResult result = sm.Show(message.ToString(), icon, ScrollableMessage.MsgBoxButtons.YES_NO);

                    if (result == DialogResult.Yes)
                    {
                        // ToLower makes the name test case-insensitive. Other names go to
                        // ExecuteCommand, which starts the dialog without waiting, so the reading
                        // is not refreshed here and the out flag stays false.
                        if (powerPlan.Name.ToLower() == "balanced" || powerPlan.Name.ToLower() == "power saver")
                        {
                            // The flag is set right after this call returns.
                            Power.SetPlanToHighPerformance();
                            hasSetPlanFromDetails = true;
                        }

                        // But, for all other cases, launch the managed power options dialog
                        else
                            ExecuteCommand("control powercfg.cpl,,3");
                    }
                }
            }

        }

        /// <summary>
        /// Shows the disk speed test results. FailedTest and NotApplicable each get a plain message
        /// box and return early, so the recommendation text is built only when both speeds were
        /// measured. Any status other than Green or Yellow, which from GetDiskPerformance means
        /// Red, gets the critical icon.
        /// </summary>
        internal static void DisplayDiskPerformanceDetails(DiskPerformance diskPerformance)
        {
            ScrollableMessage.MsgBoxIcon icon = ScrollableMessage.MsgBoxIcon.NONE;

            // Communicate null test as if it's a message box
            if (diskPerformance.Status == DashboardStatus.FailedTest)
            {
                // Returning here skips building the ScrollableMessage entirely.
                MBMessageBox.mbMsgBox("The drive's read/write performance could not be determined.");
                return;
            }

            // Communicate N/A as if it's a message box
            if (diskPerformance.Status == DashboardStatus.NotApplicable)
            {
                // Uses the same opening sentence as the failed case, followed by an explanation
                // for drives that report no speed.
                MBMessageBox.mbMsgBox("The drive's read/write performance could not be determined.\n\nCertain types of virtual machines (such as Microsoft Azure VMs) or older operating systems (such as Windows Server 2012 R2) do not report disk performance.");
                return;
            }

            StringBuilder sbMessage = new StringBuilder(
                "In this test, Sage recommends the data drive have a minimum read/write performance level of:\r\n");

            // Shows the green minimums as the recommendation, even though GetDiskPerformance
            // requires writes to be strictly above that value.
            sbMessage.Append("      " + diskPerformance.MinReadSpeedForGreen.ToString() + " MB/s for reads, and \r\n" +
                                "      " + diskPerformance.MinWriteSpeedForGreen.ToString() + " MB/s for writes.\r\n\r\n");

            // Explain the actual performance
            sbMessage.Append("Your drive's performance was just tested with the following results:\r\n");
            // "N0" adds group separators and drops decimals, for example 1234 as "1,234" in a
            // culture that uses commas.
            sbMessage.Append("      " + diskPerformance.ReadSpeed.ToString("N0") + " MB/s for reads, and \r\n" +
                                "      " + diskPerformance.WriteSpeed.ToString("N0") + " MB/s for writes.\r\n\r\n");

            // The message and icon follow the stored status; the speeds are not compared again
            // here.
            if (diskPerformance.Status == DashboardStatus.Green)
            {
                sbMessage.Append("The drive's read/write performance exceeds the recommended performance level.\r\n\r\n");
                icon = ScrollableMessage.MsgBoxIcon.INFORMATION;
            }

            else if (diskPerformance.Status == DashboardStatus.Yellow)
            {
                sbMessage.Append("The drive's read/write performance is below the recommended performance level.\r\n\r\n");
                icon = ScrollableMessage.MsgBoxIcon.WARNING;
            }

            else
            {
                sbMessage.Append("The drive's read/write performance is far below the recommended performance level.\r\n\r\n");
                icon = ScrollableMessage.MsgBoxIcon.CRITICAL;
            }

            // The note is appended whatever the status.
            sbMessage.Append($"\nNOTE: Actual read/write speeds for RAID, SAS, and SCSI drives may differ from the speeds reported here.");

            // The dialog is disposed as soon as Show returns.
            using (ScrollableMessage sm = new ScrollableMessage(ApplicationInfo.ApplicationName, null, (double)(double)UIManagement.DpiFactor))
                sm.Show(sbMessage.ToString(), icon);

        }

        /// <summary>
        /// Builds a modal table with one data-drive row and then one row per database. It calls
        /// GetDiskUsage again, so the drive figures are read when the window opens. It sorts the
        /// caller's list in place by size, largest first, and the caller keeps that order
        /// afterwards.
        /// </summary>
        internal static void DisplayDatabaseUsageDetails(List<DatabaseUsage> databasesUsage, string windowTitle, Form owningForm)
        {
            // The window also shows the data drive's usage, so get it
            DiskUsage diskUsage = GetDiskUsage();

            // Also sort the collection for better readout
            databasesUsage.Sort((x, y) => y.SizeInMB.CompareTo(x.SizeInMB));

            // Get the configuration values once to align the panels
            using (Form form = new Form())
            {
                // Font-based autoscaling with the owner's font makes this form and its labels
                // scale the way the owner does.
                form.AutoScaleMode = AutoScaleMode.Font;
                form.Font = owningForm.Font;

                // Conditions that impact display layout
                float maxNameLength = 0;

                // First pass, discover database name that represents the longest width to display
                using (Graphics g = form.CreateGraphics())
                {
                    // Measures each name on the hidden form's Graphics with the font the labels
                    // will use, before the form is shown, so the name column fits the longest
                    // database name.
                    foreach (DatabaseUsage du in databasesUsage)
                    {
                        // MeasureString returns a float width; the widest is rounded by
                        // Convert.ToInt32 below, then floored at 200 and padded by 12. For
                        // example, 250.4 gives 250 and then 262.
                        float dbNameLength = g.MeasureString(du.DatabaseName, form.Font).Width;
                        if (dbNameLength > maxNameLength)
                            maxNameLength = dbNameLength;
                    }
                }

                // Second pass, align the names
                int dataWidthScaled = Math.Max(200, Convert.ToInt32(maxNameLength)) + 12;


                // Determine the scaled boundaries for the new dialog
                Point trafficLightLocation = new Point(12.ScaleBy(UIManagement.DpiFactor), 4.ScaleBy(UIManagement.DpiFactor));
                // The traffic light sits inside each row panel at the same place, so every row
                // shares these two values.
                Size trafficLightSize = new Size(16.ScaleBy(UIManagement.DpiFactor), 16.ScaleBy(UIManagement.DpiFactor));

                // Each column starts 20 (scaled) after the previous one ends: col2x = col1x +
                // col1w + 20, and so on. col4x is the right edge of the last column and becomes
                // every row's width.
                int col1x = 48.ScaleBy(UIManagement.DpiFactor);
                int col1w = dataWidthScaled.ScaleBy(UIManagement.DpiFactor);
                int col2x = col1x + col1w + (20).ScaleBy(UIManagement.DpiFactor);
                int col2w = 80.ScaleBy(UIManagement.DpiFactor);
                int col3x = col2x + col2w + (20).ScaleBy(UIManagement.DpiFactor);
                int col3w = 100.ScaleBy(UIManagement.DpiFactor);
                int col4x = col3x + col3w + (20).ScaleBy(UIManagement.DpiFactor);

                // One row height is used for every panel and for the window size arithmetic below.
                int detailRowHeight = 28.ScaleBy(UIManagement.DpiFactor);

                // Window panels
                List<Panel> panels = new List<Panel>();

                #region Disk Panel

                // Header
                Label col1a = new Label()
                {
                    AutoSize = true,
                    Font = new Font(owningForm.Font, FontStyle.Underline),
                    Location = new Point(0, 2),
                    Text = "Status"
                };
                Label col2a = new Label()
                {
                    AutoSize = true,
                    Font = new Font(owningForm.Font, FontStyle.Underline),
                    Location = new Point(col1x, 2),
                    Text = "Data Drive"
                };
                // Numeric headers are fixed-width and right-aligned so they line up with the
                // numbers under them. Size is set after construction, so PreferredHeight is
                // computed with the underline font already assigned.
                Label col3a = new Label()
                {
                    Font = new Font(owningForm.Font, FontStyle.Underline),
                    Location = new Point(col2x, 2)
                };
                // Width comes from the column layout, and height from the label's own preferred
                // height for one line.
                col3a.Size = new Size(col2w, col3a.PreferredHeight);
                col3a.TextAlign = ContentAlignment.TopRight;
                col3a.Text = "Size (in GB)";
                Label col4a = new Label()
                {
                    Font = new Font(owningForm.Font, FontStyle.Underline),
                    Location = new Point(col3x, 2)
                };
                col4a.Size = new Size(col3w, col4a.PreferredHeight);
                col4a.TextAlign = ContentAlignment.TopRight;
                col4a.Text = "Used";

                // Each row is its own Panel, one row high and col4x wide. It gets no Location
                // here; DetailsForm_FormShown stacks the rows in the order they are added to this
                // list.
                Panel tempPanel = new Panel();
                tempPanel.Controls.Add(col1a);
                tempPanel.Controls.Add(col2a);
                tempPanel.Controls.Add(col3a);
                tempPanel.Controls.Add(col4a);
                // The header row uses the same size as the data rows, so the Shown handler can
                // stack them with one height.
                tempPanel.Size = new Size(col4x, detailRowHeight);
                panels.Add(tempPanel);

                // Traffic Light
                Panel trafficPanel = new Panel()
                {
                    BorderStyle = BorderStyle.FixedSingle,
                    Location = trafficLightLocation,
                    Size = trafficLightSize,
                };
                // Only Red and Yellow get their own colours; every other status shows lime green.
                if (diskUsage.Status == DashboardStatus.Red)
                    trafficPanel.BackColor = Color.Red;
                else if (diskUsage.Status == DashboardStatus.Yellow)
                    trafficPanel.BackColor = Color.Yellow;
                else
                    trafficPanel.BackColor = Color.LimeGreen;

                // Details
                Label col2b = new Label()
                {
                    AutoSize = true,
                    Font = owningForm.Font,
                    Location = new Point(col1x, 2),
                    Text = diskUsage.DiskName
                };
                Label col3b = new Label()
                {
                    Font = owningForm.Font,
                    Location = new Point(col2x, 2)
                };
                col3b.Size = new Size(col2w, col3b.PreferredHeight);
                col3b.TextAlign = ContentAlignment.TopRight;
                // The "###,###,###,###" format adds group separators. A value of 0 formats as an
                // empty string, because # shows no digit for zero.
                col3b.Text = diskUsage.SizeInGB.ToString("###,###,###,###");
                Label col4b = new Label()
                {
                    Font = owningForm.Font,
                    Location = new Point(col3x, 2)
                };
                col4b.Size = new Size(col3w, col4b.PreferredHeight);
                col4b.TextAlign = ContentAlignment.TopRight;
                // The value is shown as stored by GetDiskUsage, with a percent sign added.
                col4b.Text = diskUsage.PercentCapacity.ToString() + "%";

                // Reusing tempPanel is safe because the previous panel is already in the list.
                tempPanel = new Panel();
                tempPanel.Controls.Add(trafficPanel);
                tempPanel.Controls.Add(col2b);
                tempPanel.Controls.Add(col3b);
                tempPanel.Controls.Add(col4b);
                tempPanel.Size = new Size(col4x, detailRowHeight);
                panels.Add(tempPanel);

                #endregion

                // Add separator line
                panels.Add(new Panel() { Size = new Size(col4x, detailRowHeight) });

                #region Database Panels

                // Header
                col1a = new Label()
                {
                    AutoSize = true,
                    Font = new Font(owningForm.Font, FontStyle.Underline),
                    Location = new Point(0, 2),
                    Text = "Status"
                };
                col2a = new Label()
                {
                    AutoSize = true,
                    Font = new Font(owningForm.Font, FontStyle.Underline),
                    Location = new Point(col1x, 2),
                    Text = "Database"
                };
                col3a = new Label()
                {
                    Font = new Font(owningForm.Font, FontStyle.Underline),
                    Location = new Point(col2x, 2)
                };
                col3a.Size = new Size(col2w, col3a.PreferredHeight);
                col3a.TextAlign = ContentAlignment.TopRight;
                col3a.Text = "Size (in MB)";
                col4a = new Label()
                {
                    Font = new Font(owningForm.Font, FontStyle.Underline),
                    Location = new Point(col3x, 2)
                };
                col4a.Size = new Size(col3w, col4a.PreferredHeight);
                col4a.TextAlign = ContentAlignment.TopRight;
                col4a.Text = "Capacity Used";

                tempPanel = new Panel();
                tempPanel.Controls.Add(col1a);
                tempPanel.Controls.Add(col2a);
                tempPanel.Controls.Add(col3a);
                tempPanel.Controls.Add(col4a);
                tempPanel.Size = new Size(col4x, detailRowHeight);
                panels.Add(tempPanel);

                // Details
                foreach (DatabaseUsage du in databasesUsage)
                {
                    // Each database row repeats the disk row's layout, with size in MB instead of
                    // GB, so the columns line up across both sections.
                    trafficPanel = new Panel()
                    {
                        BorderStyle = BorderStyle.FixedSingle,
                        Location = trafficLightLocation,
                        Size = trafficLightSize,
                    };
                    if (du.Status == DashboardStatus.Red)
                        trafficPanel.BackColor = Color.Red;
                    else if (du.Status == DashboardStatus.Yellow)
                        trafficPanel.BackColor = Color.Yellow;
                    else
                        trafficPanel.BackColor = Color.LimeGreen;

                    col2b = new Label()
                    {
                        AutoSize = true,
                        Font = owningForm.Font,
                        Location = new Point(col1x, 2),
                        Text = du.DatabaseName
                    };
                    col3b = new Label()
                    {
                        Font = owningForm.Font,
                        Location = new Point(col2x, 2)
                    };
                    col3b.Size = new Size(col2w, col3b.PreferredHeight);
                    col3b.TextAlign = ContentAlignment.TopRight;
                    // A database of 0 MB shows a blank size for the same format reason as the disk
                    // size.
                    col3b.Text = du.SizeInMB.ToString("###,###,###,###");
                    col4b = new Label()
                    {
                        Font = owningForm.Font,
                        Location = new Point(col3x, 2)
                    };
                    col4b.Size = new Size(col3w, col4b.PreferredHeight);
                    col4b.TextAlign = ContentAlignment.TopRight;
                    // For readings from a non-Express server this always reads "0%".
                    col4b.Text = du.PercentCapacity.ToString() + "%";

                    tempPanel = new Panel();
                    tempPanel.Controls.Add(trafficPanel);
                    tempPanel.Controls.Add(col2b);
                    tempPanel.Controls.Add(col3b);
                    tempPanel.Controls.Add(col4b);
                    tempPanel.Size = new Size(col4x, detailRowHeight);
                    panels.Add(tempPanel);
                }

                #endregion


                // Determine default window dimensions
                int w = form.Width - form.ClientSize.Width + col4x + detailRowHeight * 2;
                // Width is the window frame plus the row width plus two rows of margin. Height is
                // the frame plus all rows plus two spare rows, but never more than the width, so a
                // long list opens no taller than it is wide and scrolls. For example, 6 panels
                // give 8 rows.
                int h = Math.Min(w, form.Height - form.ClientSize.Height + detailRowHeight * (panels.Count + 2));
                // Ten rows plus the frame. Because MinimumSize is set before Size, a short list
                // still opens at least this tall.
                int minimumHeight = form.Height - form.ClientSize.Height + detailRowHeight * 10;

                // Panels are added in list order, which is the order DetailsForm_FormShown walks
                // and stacks them.
                form.Controls.AddRange(panels.ToArray());
                form.AutoScroll = true;
                form.Icon = owningForm.Icon;
                // KeyPreview lets the form see Escape before whichever child has focus.
                form.KeyDown += new KeyEventHandler(DetailsForm_KeyDown);
                form.KeyPreview = true;
                form.MinimizeBox = false;
                form.MinimumSize = new Size(w, minimumHeight);
                // Rows are positioned only in the Shown handler, once the form has been created
                // and shown.
                form.Shown += new EventHandler(DetailsForm_FormShown);
                form.Text = windowTitle;
                form.SizeGripStyle = SizeGripStyle.Hide;
                // CenterParent centres on owningForm, which is passed to ShowDialog below.
                form.StartPosition = FormStartPosition.CenterParent;
                form.Size = new Size(w, h);
                // ShowDialog blocks until the window closes. The using block then disposes the
                // form and the controls it contains.
                form.ShowDialog(owningForm);
            }
        }

        /// <summary>
        /// Builds the same kind of modal table: one row for SQL memory against total memory, then
        /// one row per PLE reading. Only the PLE readings' database names set the width of the name
        /// column.
        /// </summary>
        internal static void DisplayMemoryAllocationDetails(MemoryAllocation sqlAllocation,
            List<DatabasePLE> databaseIndicators, string windowTitle, Form owningForm)
        {
            // Get the configuration values once to align the panels
            using (Form form = new Form())
            {
                form.AutoScaleMode = AutoScaleMode.Font;
                form.Font = owningForm.Font;

                // Conditions that impact display layout
                float maxNameLength = 0;

                // First pass, discover database name that represents the longest width to display
                using (Graphics g = form.CreateGraphics())
                {
                    // Only databases that passed the version filter in GetAllDatabasePLEs are
                    // measured and listed.
                    foreach (DatabasePLE di in databaseIndicators)
                    {
                        float dbNameLength = g.MeasureString(di.DatabaseName, form.Font).Width;
                        if (dbNameLength > maxNameLength)
                            maxNameLength = dbNameLength;
                    }
                }

                // Second pass, align the names
                int dataWidthScaled = Math.Max(200, Convert.ToInt32(maxNameLength)) + 12;


                // Determine the scaled boundaries for the new dialog
                Point trafficLightLocation = new Point(12.ScaleBy(UIManagement.DpiFactor), 4.ScaleBy(UIManagement.DpiFactor));
                Size trafficLightSize = new Size(16.ScaleBy(UIManagement.DpiFactor), 16.ScaleBy(UIManagement.DpiFactor));

                int col1x = 48.ScaleBy(UIManagement.DpiFactor);
                int col1w = dataWidthScaled.ScaleBy(UIManagement.DpiFactor);
                int col2x = col1x + col1w + (20).ScaleBy(UIManagement.DpiFactor);
                // Both numeric columns are 92 wide here, against 80 and 100 in the usage window.
                int col2w = 92.ScaleBy(UIManagement.DpiFactor);
                int col3x = col2x + col2w + (20).ScaleBy(UIManagement.DpiFactor);
                int col3w = 92.ScaleBy(UIManagement.DpiFactor);
                // The PLE value spans both numeric columns. It starts at col2x and is col2w + 20 +
                // col3w wide, so its right edge is col3x + col3w and its right-aligned numbers
                // line up with the Total Memory column above.
                int pleColumnX = col2x;
                // The gap of 20 between the two columns is included so the spanned width ends
                // exactly where col3 ends.
                int pleColumnWidth = col2w + col3w + (20).ScaleBy(UIManagement.DpiFactor);
                int col4x = col3x + col3w + (20).ScaleBy(UIManagement.DpiFactor);

                // Row height and the window arithmetic below match the other detail windows.
                int detailRowHeight = 28.ScaleBy(UIManagement.DpiFactor);

                // Window panels
                List<Panel> panels = new List<Panel>();

                #region SQL Panel

                // Header
                Label col1a = new Label()
                {
                    AutoSize = true,
                    Font = new Font(owningForm.Font, FontStyle.Underline),
                    Location = new Point(0, 2),
                    Text = "Status"
                };
                Label col2a = new Label()
                {
                    AutoSize = true,
                    Font = new Font(owningForm.Font, FontStyle.Underline),
                    Location = new Point(col1x, 2),
                    Text = "Server Memory Allocated to SQL"
                };
                Label col3a = new Label()
                {
                    Font = new Font(owningForm.Font, FontStyle.Underline),
                    Location = new Point(col2x, 2)
                };
                col3a.Size = new Size(col2w, col3a.PreferredHeight);
                col3a.TextAlign = ContentAlignment.TopRight;
                col3a.Text = "SQL Memory";
                Label col4a = new Label()
                {
                    Font = new Font(owningForm.Font, FontStyle.Underline),
                    Location = new Point(col3x, 2)
                };
                col4a.Size = new Size(col3w, col4a.PreferredHeight);
                col4a.TextAlign = ContentAlignment.TopRight;
                col4a.Text = "Total Memory";

                Panel tempPanel = new Panel();
                tempPanel.Controls.Add(col1a);
                tempPanel.Controls.Add(col2a);
                tempPanel.Controls.Add(col3a);
                tempPanel.Controls.Add(col4a);
                tempPanel.Size = new Size(col4x, detailRowHeight);
                panels.Add(tempPanel);

                // Traffic Light
                Panel trafficPanel = new Panel()
                {
                    BorderStyle = BorderStyle.FixedSingle,
                    Location = trafficLightLocation,
                    Size = trafficLightSize,
                };
                // The SQL row uses the memory reading's status; Red and Yellow get their own
                // colours and anything else shows lime green.
                if (sqlAllocation.Status == DashboardStatus.Red)
                    trafficPanel.BackColor = Color.Red;
                else if (sqlAllocation.Status == DashboardStatus.Yellow)
                    trafficPanel.BackColor = Color.Yellow;
                else
                    trafficPanel.BackColor = Color.LimeGreen;

                // Details
                Label col2b = new Label()
                {
                    AutoSize = true,
                    Font = owningForm.Font,
                    Location = new Point(col1x, 2),
                    Text = "Memory (in MB)"
                };
                Label col3b = new Label()
                {
                    Font = owningForm.Font,
                    Location = new Point(col2x, 2)
                };
                col3b.Size = new Size(col2w, col3b.PreferredHeight);
                col3b.TextAlign = ContentAlignment.TopRight;
                col3b.Text = sqlAllocation.SqlMemoryInMB.ToString("###,###,###,###");
                Label col4b = new Label()
                {
                    Font = owningForm.Font,
                    Location = new Point(col3x, 2)
                };
                col4b.Size = new Size(col3w, col4b.PreferredHeight);
                col4b.TextAlign = ContentAlignment.TopRight;
                col4b.Text = sqlAllocation.ServerMemoryInMB.ToString("###,###,###,###");

                tempPanel = new Panel();
                tempPanel.Controls.Add(trafficPanel);
                tempPanel.Controls.Add(col2b);
                tempPanel.Controls.Add(col3b);
                tempPanel.Controls.Add(col4b);
                tempPanel.Size = new Size(col4x, detailRowHeight);
                panels.Add(tempPanel);

                #endregion

                // Add separator line
                panels.Add(new Panel() { Size = new Size(col4x, detailRowHeight) });

                #region Database Panels

                // Header
                col1a = new Label()
                {
                    AutoSize = true,
                    Font = new Font(owningForm.Font, FontStyle.Underline),
                    Location = new Point(0, 2),
                    Text = "Status"
                };
                col2a = new Label()
                {
                    AutoSize = true,
                    Font = new Font(owningForm.Font, FontStyle.Underline),
                    Location = new Point(col1x, 2),
                    Text = "Database"
                };
                // The database header has only three labels, because its value column spans the
                // two memory columns.
                col3a = new Label()
                {
                    Font = new Font(owningForm.Font, FontStyle.Underline),
                    Location = new Point(pleColumnX, 2)
                };
                // The header is right-aligned over the full span, matching the values beneath it.
                col3a.Size = new Size(pleColumnWidth, col3a.PreferredHeight);
                col3a.TextAlign = ContentAlignment.TopRight;
                col3a.Text = "Recent PLE";

                tempPanel = new Panel();
                tempPanel.Controls.Add(col1a);
                tempPanel.Controls.Add(col2a);
                tempPanel.Controls.Add(col3a);
                tempPanel.Size = new Size(col4x, detailRowHeight);
                panels.Add(tempPanel);

                // Details
                foreach (DatabasePLE di in databaseIndicators)
                {
                    trafficPanel = new Panel()
                    {
                        BorderStyle = BorderStyle.FixedSingle,
                        Location = trafficLightLocation,
                        Size = trafficLightSize,
                    };
                    // Unlike the other tables, any status other than the three colours, which here
                    // means NotApplicable, gets a grey light.
                    if (di.Status == DashboardStatus.Red)
                        trafficPanel.BackColor = Color.Red;
                    else if (di.Status == DashboardStatus.Yellow)
                        trafficPanel.BackColor = Color.Yellow;
                    else if (di.Status == DashboardStatus.Green)
                        trafficPanel.BackColor = Color.LimeGreen;
                    else
                        trafficPanel.BackColor = Color.LightGray;

                    col2b = new Label()
                    {
                        AutoSize = true,
                        Font = owningForm.Font,
                        Location = new Point(col1x, 2),
                        Text = di.DatabaseName
                    };
                    // Font is assigned in each branch before Size, so PreferredHeight matches the
                    // italic or the regular font.
                    col3b = new Label()
                    {
                        Location = new Point(pleColumnX, 2),
                        TextAlign = ContentAlignment.TopRight,
                    };
                    // NotApplicable from GetSingleDatabasePLE means fewer than 20 samples, so text
                    // replaces the number.
                    if (di.Status == DashboardStatus.NotApplicable)
                    {
                        col3b.Font = new Font(owningForm.Font, FontStyle.Italic);
                        col3b.Size = new Size(pleColumnWidth, col3b.PreferredHeight);
                        col3b.Text = "Insufficient data";
                    }
                    else
                    {
                        // The regular owner font, so measured rows match the name column's font.
                        col3b.Font = owningForm.Font;
                        col3b.Size = new Size(pleColumnWidth, col3b.PreferredHeight);
                        // A recent PLE of 0 formats as an empty string.
                        col3b.Text = di.RecentPLE.ToString("###,###,###,###");
                    }

                    tempPanel = new Panel();
                    tempPanel.Controls.Add(trafficPanel);
                    tempPanel.Controls.Add(col2b);
                    tempPanel.Controls.Add(col3b);
                    tempPanel.Size = new Size(col4x, detailRowHeight);
                    panels.Add(tempPanel);
                }

                #endregion


                // Determine default window dimensions
                int w = form.Width - form.ClientSize.Width + col4x + detailRowHeight * 2;
                // Same sizing rules as the usage window; panels.Count includes both headers and
                // the blank separator row.
                int h = Math.Min(w, form.Height - form.ClientSize.Height + detailRowHeight * (panels.Count + 2));
                int minimumHeight = form.Height - form.ClientSize.Height + detailRowHeight * 10;

                form.Controls.AddRange(panels.ToArray());
                form.AutoScroll = true;
                form.Icon = owningForm.Icon;
                form.KeyDown += new KeyEventHandler(DetailsForm_KeyDown);
                form.KeyPreview = true;
                form.MinimizeBox = false;
                form.MinimumSize = new Size(w, minimumHeight);
                form.Shown += new EventHandler(DetailsForm_FormShown);
                form.Text = windowTitle;
                form.SizeGripStyle = SizeGripStyle.Hide;
                form.StartPosition = FormStartPosition.CenterParent;
                form.Size = new Size(w, h);
                form.ShowDialog(owningForm);
            }
        }

        /// <summary>
        /// Builds a modal table with a server section, a blank separator row and a workstation
        /// section. If both lists are empty it shows a critical message and returns without
        /// building a form.
        /// </summary>
        internal static void DisplayNetworkConfigurationDetails(List<NetworkAdapter> serverNetworkAdapters,
            List<NetworkAdapter> clientNetworkAdapters, string windowTitle, Form owningForm)
        {
            // Only when both lists are empty; one empty side still opens the table.
            if (serverNetworkAdapters.Count == 0 && clientNetworkAdapters.Count == 0)
            {
                using (ScrollableMessage sm = new ScrollableMessage(ApplicationInfo.ApplicationName, null, (double)(double)UIManagement.DpiFactor))
                {
                    sm.Show("The program was unable to determine network configuration settings.", ScrollableMessage.MsgBoxIcon.CRITICAL);
                }
                return;
            }

            // Get the configuration values once to align the panels
            using (Form form = new Form())
            {
                form.AutoScaleMode = AutoScaleMode.Font;
                form.Font = owningForm.Font;

                // Conditions that impact display layout
                float maxMachineNameLength = 0;
                // Three widths are tracked across both lists, so server and workstation rows share
                // one set of column widths.
                float maxNetProductNameLength = 0;
                float maxNetConnectionNameLength = 0;

                // First pass, discover the longest widths to display
                using (Graphics g = form.CreateGraphics())
                {
                    // Server adapters and workstation adapters are measured the same way; the
                    // second loop below repeats this for the workstation list.
                    foreach (NetworkAdapter na in serverNetworkAdapters)
                    {
                        float machineNameLength = g.MeasureString(na.Machine, form.Font).Width;
                        if (machineNameLength > maxMachineNameLength)
                            maxMachineNameLength = machineNameLength;

                        float netProductNameLength = g.MeasureString(na.Adapter, form.Font).Width;
                        if (netProductNameLength > maxNetProductNameLength)
                            maxNetProductNameLength = netProductNameLength;

                        float netConnectionNameLength = g.MeasureString(na.Connection, form.Font).Width;
                        if (netConnectionNameLength > maxNetConnectionNameLength)
                            maxNetConnectionNameLength = netConnectionNameLength;
                    }
                    // Includes workstation rows that are filtered out later for matching the
                    // server name, so they can still widen the columns.
                    foreach (NetworkAdapter na in clientNetworkAdapters)
                    {
                        float machineNameLength = g.MeasureString(na.Machine, form.Font).Width;
                        if (machineNameLength > maxMachineNameLength)
                            maxMachineNameLength = machineNameLength;

                        float netProductNameLength = g.MeasureString(na.Adapter, form.Font).Width;
                        if (netProductNameLength > maxNetProductNameLength)
                            maxNetProductNameLength = netProductNameLength;

                        float netConnectionNameLength = g.MeasureString(na.Connection, form.Font).Width;
                        if (netConnectionNameLength > maxNetConnectionNameLength)
                            maxNetConnectionNameLength = netConnectionNameLength;
                    }
                }

                // Second pass, align all columns
                int machineNameWithScaled = Math.Max(80, Convert.ToInt32(maxMachineNameLength)) + 12;
                // Floors before padding: 80 for machine names, 200 for adapter descriptions and
                // 160 for connection names, each plus 12. Column 2 uses the connection width and
                // column 3 the adapter width.
                int netProductNameWidthScaled = Math.Max(200, Convert.ToInt32(maxNetProductNameLength)) + 12;
                int netConnectionWidthScaled = Math.Max(160, Convert.ToInt32(maxNetConnectionNameLength)) + 12;


                // Determine the scaled boundaries for the new dialog
                Point trafficLightLocation = new Point(12.ScaleBy(UIManagement.DpiFactor), 4.ScaleBy(UIManagement.DpiFactor));
                Size trafficLightSize = new Size(16.ScaleBy(UIManagement.DpiFactor), 16.ScaleBy(UIManagement.DpiFactor));

                // Five columns, each 20 (scaled) after the previous one; col5x is the right edge
                // and the row width.
                int col1x = 48.ScaleBy(UIManagement.DpiFactor);
                int col1w = machineNameWithScaled.ScaleBy(UIManagement.DpiFactor);
                int col2x = col1x + col1w + (20).ScaleBy(UIManagement.DpiFactor);
                int col2w = netConnectionWidthScaled.ScaleBy(UIManagement.DpiFactor);
                int col3x = col2x + col2w + (20).ScaleBy(UIManagement.DpiFactor);
                int col3w = netProductNameWidthScaled.ScaleBy(UIManagement.DpiFactor);
                int col4x = col3x + col3w + (20).ScaleBy(UIManagement.DpiFactor);
                // The speed column has a fixed width of 120.
                int col4w = 120.ScaleBy(UIManagement.DpiFactor);
                int col5x = col4x + col4w + (20).ScaleBy(UIManagement.DpiFactor);

                int detailRowHeight = 28.ScaleBy(UIManagement.DpiFactor);

                // Window panels
                List<Panel> panels = new List<Panel>();

                #region Details Panels

                // Headers
                Label col1a = new Label()
                {
                    AutoSize = true,
                    Font = new Font(owningForm.Font, FontStyle.Underline),
                    Location = new Point(0, 2),
                    Text = "Status"
                };
                Label col2a = new Label()
                {
                    AutoSize = true,
                    Font = new Font(owningForm.Font, FontStyle.Underline),
                    Location = new Point(col1x, 2),
                    Text = "Server"
                };
                Label col3a = new Label()
                {
                    Font = new Font(owningForm.Font, FontStyle.Underline),
                    Location = new Point(col2x, 2)
                };
                // Text columns keep the default left alignment; only the speed column is
                // right-aligned.
                col3a.Size = new Size(col2w, col3a.PreferredHeight);
                col3a.Text = "Connection";
                Label col4a = new Label()
                {
                    Font = new Font(owningForm.Font, FontStyle.Underline),
                    Location = new Point(col3x, 2)
                };
                col4a.Size = new Size(col3w, col4a.PreferredHeight);
                col4a.Text = "Network Adapter";
                Label col5a = new Label()
                {
                    Font = new Font(owningForm.Font, FontStyle.Underline),
                    Location = new Point(col4x, 2)
                };
                col5a.Size = new Size(col4w, col5a.PreferredHeight);
                col5a.TextAlign = ContentAlignment.TopRight;
                col5a.Text = "Speed (Mbps)";

                Panel tempPanel = new Panel();
                tempPanel.Controls.Add(col1a);
                tempPanel.Controls.Add(col2a);
                tempPanel.Controls.Add(col3a);
                tempPanel.Controls.Add(col4a);
                tempPanel.Controls.Add(col5a);
                tempPanel.Size = new Size(col5x, detailRowHeight);
                panels.Add(tempPanel);

                // Server Details
                string currentServer = string.Empty;
                // Server rows are listed in the order the WMI query returned them.
                foreach (NetworkAdapter na in serverNetworkAdapters)
                {
                    // After the loop this holds the machine name of the last server adapter. With
                    // no server adapters it stays empty, so no workstation row is filtered below.
                    currentServer = na.Machine;

                    Panel trafficPanel = new Panel()
                    {
                        BorderStyle = BorderStyle.FixedSingle,
                        Location = trafficLightLocation,
                        Size = trafficLightSize,
                    };

                    if (na.Status == DashboardStatus.Red)
                        trafficPanel.BackColor = Color.Red;
                    else if (na.Status == DashboardStatus.Yellow)
                        trafficPanel.BackColor = Color.Yellow;
                    else
                        trafficPanel.BackColor = Color.LimeGreen;

                    Label col2b = new Label()
                    {
                        AutoSize = true,
                        Font = owningForm.Font,
                        Location = new Point(col1x, 2),
                        Text = na.Machine
                    };
                    Label col3b = new Label()
                    {
                        Font = owningForm.Font,
                        Location = new Point(col2x, 2)
                    };
                    col3b.Size = new Size(col2w, col3b.PreferredHeight);
                    col3b.Text = na.Connection;
                    Label col4b = new Label()
                    {
                        Font = owningForm.Font,
                        Location = new Point(col3x, 2)
                    };
                    col4b.Size = new Size(col3w, col4b.PreferredHeight);
                    col4b.Text = na.Adapter;
                    Label col5b = new Label()
                    {
                        Font = owningForm.Font,
                        Location = new Point(col4x, 2)
                    };
                    col5b.Size = new Size(col4w, col5b.PreferredHeight);
                    col5b.TextAlign = ContentAlignment.TopRight;
                    // Divides bits per second by 1,000,000 in integer arithmetic to give Mbps.
                    // 1,000,000,000 gives 1000, shown as "1,000". Anything under 1 Mbps gives 0,
                    // which this format shows as blank.
                    col5b.Text = Convert.ToInt32(na.Speed / 1000000).ToString("###,###,###");

                    tempPanel = new Panel();
                    tempPanel.Controls.Add(trafficPanel);
                    tempPanel.Controls.Add(col2b);
                    tempPanel.Controls.Add(col3b);
                    tempPanel.Controls.Add(col4b);
                    tempPanel.Controls.Add(col5b);
                    tempPanel.Size = new Size(col5x, detailRowHeight);
                    panels.Add(tempPanel);
                }

                // Add a separator row
                tempPanel = new Panel() { Size = new Size(col5x, detailRowHeight) };
                panels.Add(tempPanel);

                // Headers
                col1a = new Label()
                {
                    AutoSize = true,
                    Font = new Font(owningForm.Font, FontStyle.Underline),
                    Location = new Point(0, 2),
                    Text = "Status"
                };
                col2a = new Label()
                {
                    AutoSize = true,
                    Font = new Font(owningForm.Font, FontStyle.Underline),
                    Location = new Point(col1x, 2),
                    Text = "Workstation"
                };
                col3a = new Label()
                {
                    Font = new Font(owningForm.Font, FontStyle.Underline),
                    Location = new Point(col2x, 2)
                };
                col3a.Size = new Size(col2w, col3a.PreferredHeight);
                col3a.Text = "Connection";
                col4a = new Label()
                {
                    Font = new Font(owningForm.Font, FontStyle.Underline),
                    Location = new Point(col3x, 2)
                };
                col4a.Size = new Size(col3w, col4a.PreferredHeight);
                col4a.Text = "Network Adapter";
                col5a = new Label()
                {
                    Font = new Font(owningForm.Font, FontStyle.Underline),
                    Location = new Point(col4x, 2)
                };
                col5a.Size = new Size(col4w, col5a.PreferredHeight);
                col5a.TextAlign = ContentAlignment.TopRight;
                col5a.Text = "Speed (Mbps)";

                tempPanel = new Panel();
                tempPanel.Controls.Add(col1a);
                tempPanel.Controls.Add(col2a);
                tempPanel.Controls.Add(col3a);
                tempPanel.Controls.Add(col4a);
                tempPanel.Controls.Add(col5a);
                tempPanel.Size = new Size(col5x, detailRowHeight);
                panels.Add(tempPanel);

                // Workstation Details
                int clientCount = 0;
                foreach (NetworkAdapter na in clientNetworkAdapters)
                {
                    // Workstation rows whose machine name equals the server's are skipped, so the
                    // same machine does not appear in both sections.
                    if (na.Machine != currentServer)  // just in case these have been swapped
                    {
                        Panel trafficPanel = new Panel()
                        {
                            BorderStyle = BorderStyle.FixedSingle,
                            Location = trafficLightLocation,
                            Size = trafficLightSize,
                        };

                        if (na.Status == DashboardStatus.Red)
                            trafficPanel.BackColor = Color.Red;
                        else if (na.Status == DashboardStatus.Yellow)
                            trafficPanel.BackColor = Color.Yellow;
                        else
                            trafficPanel.BackColor = Color.LimeGreen;

                        Label col2b = new Label()
                        {
                            AutoSize = true,
                            Font = owningForm.Font,
                            Location = new Point(col1x, 2),
                            Text = na.Machine
                        };
                        Label col3b = new Label()
                        {
                            Font = owningForm.Font,
                            Location = new Point(col2x, 2)
                        };
                        col3b.Size = new Size(col2w, col3b.PreferredHeight);
                        col3b.Text = na.Connection;
                        Label col4b = new Label()
                        {
                            Font = owningForm.Font,
                            Location = new Point(col3x, 2)
                        };
                        col4b.Size = new Size(col3w, col4b.PreferredHeight);
                        col4b.Text = na.Adapter;
                        Label col5b = new Label()
                        {
                            Font = owningForm.Font,
                            Location = new Point(col4x, 2)
                        };
                        col5b.Size = new Size(col4w, col5b.PreferredHeight);
                        col5b.TextAlign = ContentAlignment.TopRight;
                        col5b.Text = Convert.ToInt32(na.Speed / 1000000).ToString("###,###,###");

                        tempPanel = new Panel();
                        tempPanel.Controls.Add(trafficPanel);
                        tempPanel.Controls.Add(col2b);
                        tempPanel.Controls.Add(col3b);
                        tempPanel.Controls.Add(col4b);
                        tempPanel.Controls.Add(col5b);
                        tempPanel.Size = new Size(col5x, detailRowHeight);
                        panels.Add(tempPanel);

                        // Counts the workstation rows shown. When none are shown, the last panel,
                        // which is the workstation header, is removed after the loop, leaving the
                        // separator as a trailing blank row.
                        clientCount++;
                    }
                }

                // Remove headers if no client adapters
                if (clientCount == 0)
                    panels.RemoveAt(panels.Count - 1);

                #endregion


                // Determine default window dimensions
                int w = form.Width - form.ClientSize.Width + col5x + detailRowHeight * 2;
                // Same height rule as the other windows. The count is taken after the header
                // removal, so an empty workstation section takes no row.
                int h = Math.Min(w, form.Height - form.ClientSize.Height + detailRowHeight * (panels.Count + 2));
                int minimumHeight = form.Height - form.ClientSize.Height + detailRowHeight * 10;

                form.Controls.AddRange(panels.ToArray());
                form.AutoScroll = true;
                form.Icon = owningForm.Icon;
                form.KeyDown += new KeyEventHandler(DetailsForm_KeyDown);
                form.KeyPreview = true;
                form.MinimizeBox = false;
                form.MinimumSize = new Size(w, minimumHeight);
                form.Shown += new EventHandler(DetailsForm_FormShown);
                form.Text = windowTitle;
                form.SizeGripStyle = SizeGripStyle.Hide;
                form.StartPosition = FormStartPosition.CenterParent;
                form.Size = new Size(w, h);
                form.ShowDialog(owningForm);
            }
        }

        /// <summary>
        /// Shared Shown handler for all three detail windows. It walks the form's direct children
        /// in order. Row panels are direct children, while the traffic-light panels sit inside rows
        /// and are not moved.
        /// </summary>
        private static void DetailsForm_FormShown(object sender, EventArgs e)
        {
            // Following the Shown event, settings on the window become available,
            // so we can stack the panels appropriately once determined

            Form f = (Form)sender;
            // Counting starts at 1 for the first panel, so the first row sits one row height below
            // the top of the form.
            int counter = 0;

            // Controls keeps the AddRange order, so rows stack in the order they were added to the
            // panels list.
            foreach (Control c in f.Controls)
            {
                if (c is Panel)
                {
                    counter++;
                    // The indent is 28 (scaled). The y position is the counter times the panel's
                    // height, passed through ScaleBy.
                    c.Location = new Point(28.ScaleBy(UIManagement.DpiFactor), (counter * c.Height).ScaleBy(UIManagement.DpiFactor));
                }
            }
        }

        /// <summary>
        /// Escape closes whichever detail form raised the event; any other key is ignored here.
        /// </summary>
        private static void DetailsForm_KeyDown(object sender, KeyEventArgs eventArgs)
        {
            if (eventArgs.KeyCode == Keys.Escape)
            {
                Form f = (Form)sender;
                // Close ends ShowDialog in the Display method, whose using block then disposes the
                // form.
                f.Close();
            }
        }
        #endregion

        #region Utilities ###########################################################################

        /// <summary>
        /// Construct and execute a command against the OS
        /// </summary>
        /// <param name="Command">The command to pass</param>
        private static void ExecuteCommand(string Command)
        {
            // Runs the text through cmd.exe with /C, so the shell carries out the one command and
            // then exits.
            System.Diagnostics.ProcessStartInfo processStartInfo = new System.Diagnostics.ProcessStartInfo("cmd.exe", "/C " + Command);
            processStartInfo.CreateNoWindow = true;
            // Shell execution with a hidden window style keeps the cmd window itself from
            // appearing; the dialog it opens still shows.
            processStartInfo.UseShellExecute = true;
            processStartInfo.WindowStyle = System.Diagnostics.ProcessWindowStyle.Hidden;

            // Returns as soon as the process starts. The method does not wait for the command or
            // check its outcome.
            System.Diagnostics.Process process = System.Diagnostics.Process.Start(processStartInfo);
        }

        /// <summary>
        /// Maps DBNull to 0 and converts anything else with Convert.ToInt64. That conversion throws
        /// on a value that is not numeric and also turns a null reference into 0.
        /// </summary>
        private static long ToInt64OrZero(object value)
        {
            return value is DBNull ? 0 : Convert.ToInt64(value);
        }

        #endregion
    }

}
