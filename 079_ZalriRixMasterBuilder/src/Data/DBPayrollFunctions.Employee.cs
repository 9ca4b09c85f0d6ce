/*
 * Wrappers that each open a connection to the company database, call the matching
 * BusinessLogic.Payroll method for one employee, and close the connection when that call returns.
 * No state is shared between calls, so they can be called in any order.
 */
namespace ZalriRix.MasterBuilder.Data
{
    using NorveTor.SQL;
    using ZalriRix.DataAccess;

    partial class DBPayrollFunctions
    {
        // The employee's own tax settings, read through the payroll business logic on a
        // connection to the open company. In Canada the FICA calculations hold CPP and the Medicare
        // ones EI, so the same readers serve both editions.

        public static int Pay_Emp_Fic(decimal employee)
        {
            // Each wrapper opens its own connection, so reading several values costs one
            // connection per call.
            using (Connection connection = DatabaseConnection.singleton.Database.CreateConnection())
            {
                return BusinessLogic.Payroll.Pay_Emp_Fic(connection, employee);
            }
        }

        public static bool IsEmployerFicaDisabled(decimal employee)
        {
            using (Connection connection = DatabaseConnection.singleton.Database.CreateConnection())
            {
                return BusinessLogic.Payroll.IsEmployerFicaDisabled(connection, employee);
            }
        }

        public static decimal Emp_Fica_Rate(decimal employee)
        {
            using (Connection connection = DatabaseConnection.singleton.Database.CreateConnection())
            {
                return BusinessLogic.Payroll.Emp_Fica_Rate(connection, employee);
            }
        }

        public static decimal Emp_Fica_Max(decimal employee)
        {
            using (Connection connection = DatabaseConnection.singleton.Database.CreateConnection())
            {
                return BusinessLogic.Payroll.Emp_Fica_Max(connection, employee);
            }
        }

        public static decimal Emp_Medicare_Rate(decimal employee)
        {
            using (Connection connection = DatabaseConnection.singleton.Database.CreateConnection())
            {
                return BusinessLogic.Payroll.Emp_Medicare_Rate(connection, employee);
            }
        }

        public static decimal Emp_Medicare_Max(decimal employee)
        {
            using (Connection connection = DatabaseConnection.singleton.Database.CreateConnection())
            {
                return BusinessLogic.Payroll.Emp_Medicare_Max(connection, employee);
            }
        }

        /// <summary>
        /// Returns the employer rate, maximum and hasEmployerInfo from one call on one connection.
        /// </summary>
        public static void Get_Emr_Fica_Info_From_Employee(decimal employee, out decimal rate, out decimal maximum, out bool hasEmployerInfo)
        {
            using (Connection connection = DatabaseConnection.singleton.Database.CreateConnection())
            {
                BusinessLogic.Payroll.Get_Emr_Fica_Info_From_Employee(connection, employee, out rate, out maximum, out hasEmployerInfo);
            }
        }

        /// <summary>
        /// Returns the employer Medicare rate and maximum together from one call.
        /// </summary>
        public static void Get_Emr_Medicare_Info_From_Employee(decimal employee, out decimal rate, out decimal maximum)
        {
            using (Connection connection = DatabaseConnection.singleton.Database.CreateConnection())
            {
                BusinessLogic.Payroll.Get_Emr_Medicare_Info_From_Employee(connection, employee, out rate, out maximum);
            }
        }

        /// <summary>
        /// Deletes the employee's quarter-to-date rows that belong to no calculation (calculation
        /// number 0); the payroll audit meets them while it rebuilds the quarterly totals.
        /// </summary>
        public static void Pay_DeleteInvalidQtdRecords(decimal employee)
        {
            using (Connection connection = DatabaseConnection.singleton.Database.CreateConnection())
            using (Transaction transaction = connection.BeginTransaction())
            {
                using (Command command = transaction.CreateCommand())
                {
                    // The employee number is passed as a parameter rather than placed in the SQL
                    // text.
                    command.SetParameter("employee", employee);
                    command.ExecuteNonQuery("DELETE FROM empqtd WHERE recnum = @employee AND clcnum = 0");
                }
                // The delete becomes permanent only at Commit. An exception from ExecuteNonQuery
                // skips the Commit.
                transaction.Commit();
            }
        }
    }
}
