/*
 * Names a fixed set of snapshot tables and finds the earliest payroll year stored for an employee
 * in the snapshot employ table of the dbo_SnapShot schema.
 */
using System.Collections.Generic;

using NorveTor.SQL;

namespace ZalriRix.BusinessLogic
{
    public class SnapShot
    {
        #region Public Static Methods

        /// <summary>
        /// Builds a fresh list of the 28 fixed table names on every call, so a caller may change
        /// the returned list without affecting other callers.
        /// </summary>
        public static List<string> GetSnapShotTables()
        {
            List<string> tableNames = new List<string>();
            tableNames.Add("payded");
            tableNames.Add("wkrcmp");
            tableNames.Add("paypst");
            tableNames.Add("paygrp");
            tableNames.Add("benfit");
            tableNames.Add("payuni");
            tableNames.Add("loctax");
            tableNames.Add("paytyp");
            tableNames.Add("employ");
            tableNames.Add("acaemp");
            tableNames.Add("acaind");
            tableNames.Add("alkdom");
            tableNames.Add("empcnt");
            tableNames.Add("empque");
            tableNames.Add("empqtd");
            tableNames.Add("emptrn");
            tableNames.Add("trntyp");
            tableNames.Add("emplic");
            tableNames.Add("lictyp");
            tableNames.Add("emphre");
            tableNames.Add("emppay");
            tableNames.Add("stskhr");
            tableNames.Add("soccde");
            tableNames.Add("lgract");
            tableNames.Add("lgrsub");
            tableNames.Add("dptmnt");
            tableNames.Add("empl_u");
            tableNames.Add("payd_u");
            return tableNames;
        }

        public static int GetOldestSnapShotYearForEmployee(Connection connection, decimal employee)
        {
            int oldestSnapShotYear = 0;
            using (Command snapshotCommand = connection.CreateCommand())
            {
                // Sorting payrollyear ascending and taking the top row yields the employee's
                // earliest year as an int.
                object oldestSnapShotYearValue = snapshotCommand.ExecuteScalar("SELECT TOP 1 CAST([payrollyear] as int) " +
                "FROM [dbo_SnapShot].[employ] " +
                "WHERE [recnum] = " + employee.ToString() + " " +
                "ORDER BY [payrollyear]");
                // A null scalar, as when no snapshot rows match, leaves the result at 0.
                if (oldestSnapShotYearValue != null)
                {
                    oldestSnapShotYear = (int)oldestSnapShotYearValue;
                }
            }
            return oldestSnapShotYear;
        }

        #endregion Public Static Methods
    }
}
