using NorveTor.SQL;
using System;
using System.Globalization;

namespace NorveTor.Database
{
    /// <summary>
    /// Company-database jobs of the product.
    /// </summary>
    public static partial class Database_Extensions
    {
        /// <summary>
        /// The version a company database must be at for this build: the latest of the upgrade
        /// scripts this library carries.
        /// </summary>
        public static NorveTor.SQL.Database.Version GetRequiredDatabaseVersion()
        {
            return NorveTor.SQL.Database.GetLatestScriptVersion(typeof(LocalizedVersion).Assembly, "NorveTor.Database.UpgradeScripts");
        }

        /// <summary>
        /// \\[server machine]\[company]: the share that holds the company's files.
        /// </summary>
        public static string GetCompanyUNCShare(Server server, string databaseName)
        {
            return string.Format(@"\\{0}\{1}", server.GetMachineName(), databaseName);
        }

        /// <summary>
        /// The name of the connection holding the database's ExclusiveAccess mutex; null when no
        /// one holds it.
        /// </summary>
        public static string IsExclusiveAccess(NorveTor.SQL.Database database)
        {
            using (Connection connection = database.CreateConnection())
            using (Command command = connection.CreateCommand())
            {
                command.SetParameter("Name", "ExclusiveAccess");
                var value = command.ExecuteScalar("SELECT CAST([Connection] AS nvarchar(128)) FROM [Common].[Mutex] WITH (NOLOCK) WHERE [Name] = @Name");
                return value as string;
            }
        }

        /// <summary>
        /// True while a company copy into this database has not finished: cmpany.docopy still
        /// holds the InProgress marker the copy sets first and clears last.
        /// </summary>
        public static bool IsCopyInProgress(NorveTor.SQL.Database database)
        {
            using (Connection connection = database.CreateConnection())
            using (Command command = connection.CreateCommand())
            {
                command.SetParameter("marker", "InProgress");
                var value = command.ExecuteScalar("SELECT CAST(COUNT(*) AS int) FROM [dbo].[cmpany] WHERE [docopy] = @marker");
                return System.Convert.ToInt32(value) > 0;
            }
        }

        /// <summary>
        /// True when a ledger reference (Link#, lgrtrn.lgrrec) is carried by more than one ledger
        /// transaction, the duplicate that voiding refuses.
        /// </summary>
        public static bool HasDuplicateLinkNumbersInLedger(Connection connection)
        {
            using (Command command = connection.CreateCommand())
            {
                object duplicate = command.ExecuteScalar("SELECT TOP 1 [lgrrec] FROM [dbo].[lgrtrn] GROUP BY [lgrrec] HAVING COUNT(*) > 1");
                return duplicate != null && !(duplicate is DBNull);
            }
        }

        /// <summary>
        /// The next ledger reference (Link#, lgrtrn.lgrrec): one past the highest in lgrtrn. With
        /// no ledger rows (an archive removed last year's) it follows the last number the archive
        /// kept, the larger of the MscTbl LastYrLgrRec entry and lgrset.lstlgr; 1 when both are 0.
        /// </summary>
        public static decimal GetNextLedgerRef(this Transaction transaction)
        {
            using (Command command = transaction.CreateCommand())
            {
                decimal last = ToNumber(command.ExecuteScalar("SELECT MAX([lgrrec]) FROM [dbo].[lgrtrn]"));
                if (last == 0)
                {
                    last = ToNumber(command.ExecuteScalar("SELECT MAX([lstlgr]) FROM [dbo].[lgrset]"));
                    // The archive stores the key upper case and padded to 30 characters.
                    command.SetParameter("dtanme", "LASTYRLGRREC".PadRight(30));
                    last = Math.Max(last, ToNumber(command.ExecuteScalar("SELECT [dtalin] FROM [dbo].[msctbl] WHERE [dtanme] = @dtanme")));
                }
                return last + 1;
            }
        }

        private static decimal ToNumber(object value)
        {
            decimal number;
            return decimal.TryParse(Convert.ToString(value, CultureInfo.InvariantCulture).Trim(), NumberStyles.Number, CultureInfo.InvariantCulture, out number) ? number : 0;
        }
    }
}
