/*
 * Decides whether a ledger record should be hidden by job security, and supplies a one-argument
 * report entry point. The check finds the job number linked to the record in an invoice table
 * picked by which LgrDed entry the controlling account equals. It may then treat the subaccount
 * itself as a job. Any job the user cannot access flags the record.
 */
namespace ZalriRix.Reporting
{
    using RENBEREN = NorveTor;
    using NorveTor.DataAccess;
    using NorveTor.SQL;
    using System.Windows.Forms;
    using ZalriRix.DrillDown;
    using ZalriRix.Printing;
    using DA = ZalriRix.DataAccess;

    public partial class AccountingReports
    {
        private static bool LedgerRecordViolatesJobSecurity(RENBEREN.SQL.Connection connection, decimal controllingAccount, decimal subAccount, decimal lgrRec)
        {
            var tempval = 0M;
            // A zero or negative controlling account or record number skips every check, so the
            // method returns false.
            if (controllingAccount > 0 && lgrRec > 0)
            {
                if (controllingAccount == ZalriRix.ReportManager.GlobalValues.LgrDed[6])
                {
                    tempval = ZalriRix.StringUtilities.MBString.Str_Num_Val(DA.MiddleMan.GetField(connection, "acpinv", "jobnum", lgrRec.ToString(), "lgrrec"));
                    if (!DA.JobSecurity.HasAccessToJobRecord(tempval)) return true;
                }
                if (controllingAccount == ZalriRix.ReportManager.GlobalValues.LgrDed[1])
                {
                    tempval = ZalriRix.StringUtilities.MBString.Str_Num_Val(DA.MiddleMan.GetField(connection, "acrinv", "jobnum", lgrRec.ToString(), "lgrrec"));
                    if (!DA.JobSecurity.HasAccessToJobRecord(tempval)) return true;
                }
                if (controllingAccount == ZalriRix.ReportManager.GlobalValues.LgrDed[2])
                {
                    tempval = ZalriRix.StringUtilities.MBString.Str_Num_Val(DA.MiddleMan.GetField(connection, "srvinv", "jobnum", lgrRec.ToString(), "lgrrec"));
                    if (!DA.JobSecurity.HasAccessToJobRecord(tempval)) return true;
                }
                if (subAccount > 0)
                {
                    // The lgract jobsub value for the controlling account decides whether the
                    // subaccount is itself a job record; a value of 1, or a controlling account
                    // equal to LgrDed[1], makes it one.
                    int jobCostingMethod = (int)ZalriRix.StringUtilities.MBString.Str_Num_Val(DA.MiddleMan.GetField(connection, "lgract", "jobsub", controllingAccount.ToString(), "recnum"));
                    if (jobCostingMethod == 1 || controllingAccount == ZalriRix.ReportManager.GlobalValues.LgrDed[1])
                    {
                        if (!DA.JobSecurity.HasAccessToJobRecord(subAccount)) return true;
                    }
                }
            }
            return false;
        }
        public static void Rpt02110021(string[] RptLns)
        {
            // Forwards to the two-argument overload with a null second argument.
            Rpt02110021(RptLns, null);
        }
    } // AccountingReports()
} // ZalriRix.Reporting()
