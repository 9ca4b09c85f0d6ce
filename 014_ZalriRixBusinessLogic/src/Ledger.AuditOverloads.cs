/*
 * Exposes ledger audit overloads that either drop the error log or open and commit their own
 * transaction on a connection, all funnelling into the Transaction overload that takes an error
 * log.
 */
using Sage.Common.Syscfg;
using NorveTor.SQL;
using NorveTor.SQL.Exceptions;
using System;
using System.Windows.Forms;

namespace ZalriRix.BusinessLogic
{
    public static partial class Ledger
    {
        
        /// <summary>
        /// Discards the error log by passing a local that is never read.
        /// </summary>
        public static int Lgr_Aud_Bks(Connection connection, ref Control Label1, ref Control Label2, bool isDoingRepair)
        {
            string errorLog = string.Empty;
            return Lgr_Aud_Bks(connection, ref Label1, ref Label2, isDoingRepair, out errorLog);
        }
        
        /// <summary>
        /// Runs the audit inside one transaction and commits it only if the audit returns without
        /// throwing. A SQLException is logged and rethrown, as other exceptions propagate.
        /// </summary>
        public static int Lgr_Aud_Bks(Connection connection, ref Control Label1, ref Control Label2, bool isDoingRepair, out string errorLog)
        {
            int RetVal = 0;
            errorLog = string.Empty;

            try
            {
                // The using block disposes the transaction whether or not the audit throws.
                using (var transaction = connection.BeginTransaction())
                {
                    RetVal = Lgr_Aud_Bks(transaction, ref Label1, ref Label2, isDoingRepair, out errorLog);
                    transaction.Commit();
                }
            }
            catch (SQLException ex)
            {
                Sage.Diagnostics.Log.Exception(ex, "", "");
                // A bare throw keeps the original stack trace after logging.
                throw;
            }

            return RetVal;
        }

        /// <summary>
        /// The caller owns this transaction, and nothing here commits or disposes it.
        /// </summary>
        public static int Lgr_Aud_Bks(Transaction transaction, ref Control Label1, ref Control Label2, bool isDoingRepair)
        {
            string errorLog = string.Empty;
            return Lgr_Aud_Bks(transaction, ref Label1, ref Label2, isDoingRepair, out errorLog);
        }
    }
}
