/*
 * Forwards a job deletion, with its transaction and archiving flag, to DeletedJob.
 */
namespace ZalriRix.BusinessLogic
{
    public static partial class Ledger
        {
            public static bool Del_Job(NorveTor.SQL.Transaction transaction, decimal JobNbr, bool isArchiving)
            {
                // DeletedJob takes the archiving flag before the job number.
                return DeletedJob(transaction, isArchiving, JobNbr);
            }
        }
}
