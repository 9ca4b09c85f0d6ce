/*
 * Holds one scheduled daily maintenance and backup task; TaskManager builds it after writing the
 * task or reading the scheduler's list, and finds it by DatabaseName or TaskID.
 */
using System;

namespace ZalriRix.DatabaseAdministration
{
    internal class TaskObject
    {
        public string TaskID { get; set; }
        public string ServerName { get; set; }
        public string DatabaseName { get; set; }
        public TimeSpan ScheduledTime { get; set; }
        /// <summary>
        /// Display casts this to BackupRetention, so 0 keeps all backups and 1 only the latest.
        /// </summary>
        public int MaxBackups { get; set; }

        public TaskObject(string taskID, string serverName, string databaseName, TimeSpan scheduledTime, int maxBackups)
        {
            this.TaskID = taskID;
            this.ServerName = serverName;
            this.DatabaseName = databaseName;
            this.ScheduledTime = scheduledTime;
            this.MaxBackups = maxBackups;
        }
    }
}
