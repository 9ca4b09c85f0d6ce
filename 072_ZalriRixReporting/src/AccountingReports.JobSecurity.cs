/*
 * Decides whether a ledger record should be hidden because the current user cannot access a job
 * tied to it, and forwards a report entry point to its controller-taking overload. The check first
 * looks up a job number from one of three invoice tables, then may treat the sub-account as a job
 * record.
 */
using ZalriRix.DB;
using ZalriRix.ReportManager;
using ZalriRix.DateUtilities;
using ZalriRix.StringUtilities;
using ZalriRix.NumberUtilities;
using ZalriRix.FileUtilities;
using ZalriRix.PathUtilities;
using ZalriRix.DrillDown;
using ZalriRix.PrintingUtilities;

//--------------------------------------------------

namespace ZalriRix.Reporting
{
    //--------------------------------------------------

    public partial class AccountingReports
    {
        //--------------------------------------------------

        private static bool LedgerRecordViolatesJobSecurity(decimal controllingAccount, decimal subAccount, decimal lgrRec)
        {
            decimal jobRec = 0;

            // With a zero or negative account or ledger record, no lookups run and the record is
            // not excluded.
            if (controllingAccount > 0 && lgrRec > 0)
            {
                // Each invoice table is looked up by lgrrec, and the record is rejected when the
                // user cannot access its jobnum.
                if (controllingAccount == GlobalValues.LgrDed[6])
                {
                    jobRec = MBString.Str_Num_Val(CBFunctions.Dbs_Get_Fld(DataFunctions.GetDataPath(), "acpinv", "jobnum", lgrRec.ToString(), "lgrrec"));
                    if (!DataFunctions.HasAccessToJobRecord(jobRec))
                        return true;
                }

                if (controllingAccount == GlobalValues.LgrDed[1])
                {
                    jobRec = MBString.Str_Num_Val(CBFunctions.Dbs_Get_Fld(DataFunctions.GetDataPath(), "acrinv", "jobnum", lgrRec.ToString(), "lgrrec"));
                    if (!DataFunctions.HasAccessToJobRecord(jobRec))
                        return true;
                }

                if (controllingAccount == GlobalValues.LgrDed[2])
                {
                    jobRec = MBString.Str_Num_Val(CBFunctions.Dbs_Get_Fld(DataFunctions.GetDataPath(), "srvinv", "jobnum", lgrRec.ToString(), "lgrrec"));
                    if (!DataFunctions.HasAccessToJobRecord(jobRec))
                        return true;
                }

                if (subAccount > 0)
                {
                    // Reads the jobsub flag for the controlling account from lgract by recnum.
                    int jobSub = (int)MBString.Str_Num_Val(CBFunctions.Dbs_Get_Fld(DataFunctions.GetDataPath(), "lgract", "jobsub", controllingAccount.ToString(), "recnum"));
                    // The sub-account is treated as a job record when the flag is 1, or always for
                    // the LgrDed[1] account.
                    if (jobSub == 1 || controllingAccount == GlobalValues.LgrDed[1])
                    {
                        if (!DataFunctions.HasAccessToJobRecord(subAccount))
                            return true;
                    }
                }
            }

            return false;
        }
        public static void Rpt02110021(string[] RptLns)
        {
            // Passes a null Controller to the two-argument overload.
            Rpt02110021(RptLns, (Controller)null);
        }
    }
}
