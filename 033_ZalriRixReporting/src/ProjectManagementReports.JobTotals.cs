using System;
using NorveTor.SQL;
using ZalriRix.ReportManager;

namespace ZalriRix.Reporting
{
    public partial class ProjectManagementReports
    {
        /// <summary>
        /// Row kinds of the assigned-and-billed totals: the report's total rows and its group totals.
        /// </summary>
        private enum ePrintRowType
        {
            Assigned_Total_Rows = ZalriRix.ReportManager.PageObject.eRowType.Total,
            Group_Totals = ZalriRix.ReportManager.PageObject.eRowType.Subtotal1
        }

        /// <summary>
        /// Adds up the posted job cost amounts (status 1) for one job. When Fpd &gt; 0, only
        /// periods up to the chosen period and year are counted. Returns 0 when there are no rows.
        /// </summary>
        private static decimal Red_Jcs(Connection connection, decimal Job, int Fpd, string periodYearSelection)
        {
            string query = "Select Sum(jobcst.cstamt) From jobcst Where jobcst.jobnum = @jobnum And jobcst.status = 1";
            if (Fpd > 0)
            {
                query += " And " + ReportUtilities.GetPeriodYearCriteria("jobcst.actprd", " <= ", periodYearSelection);
            }
            return SumForJob(connection, query, Job, "Red_Jcs");
        }

        /// <summary>
        /// Adds up invoiced amounts for one job, for invtyp 1 and status below 5, up to the chosen
        /// period when Fpd &gt; 0. Sales tax is left out of the total: the Canada version sums the
        /// subtotal, which holds no tax; otherwise the tax is taken off the invoice total.
        /// </summary>
        private static decimal Red_Jiv(Connection connection, decimal Job, int Fpd, string periodYearSelection)
        {
            string amount = GlobalValues.IsCanadaVersion ? "acrinv.subttl" : "acrinv.invttl - acrinv.slstax";
            string query = "Select Sum(" + amount + ") From acrinv Where acrinv.jobnum = @jobnum And acrinv.status < 5 And acrinv.invtyp = 1";
            if (Fpd > 0)
            {
                query += " And " + ReportUtilities.GetPeriodYearCriteria("acrinv.actper", " <= ", periodYearSelection);
            }
            return SumForJob(connection, query, Job, "Red_Jiv");
        }

        private static decimal SumForJob(Connection connection, string query, decimal Job, string caller)
        {
            try
            {
                using (Command command = connection.CreateCommand())
                {
                    command.SetParameter("@jobnum", Job);
                    object total = command.ExecuteScalar(query);
                    return (total == null || total is DBNull) ? 0 : Convert.ToDecimal(total);
                }
            }
            catch (Exception e)
            {
                throw new CustomErrorException("Error in " + caller + ". " + e.Message);
            }
        }
    }
}
