using System.Collections.Generic;
using NorveTor.SQL;
using ZalriRix.ReportManager;
using ZalriRix.StringUtilities;

namespace ZalriRix.Reporting
{
    // Members the payroll report bodies call that stand in no other file: the layout lines and
    // pay type slots of the payroll summaries by job and by pay group (Rpt05010841 and its
    // sibling), the hours base of the compensation split (Job_Red_Cmp_Dta), the employee header of
    // the Alaska certified payroll (Rpt05010651) and the tax totals of a pay record.
    public partial class PayrollReports
    {
        /// <summary>
        /// System pay types (paytyp.systyp) whose short names head the summaries' hours columns.
        /// </summary>
        private enum eSystemPayType
        {
            Regularpay = 1,
            Overtimepay = 2,
            Premiumpay = 3
        }

        /// <summary>
        /// Layout lines of the payroll summaries grouped by job or pay group: group header and
        /// body, employee line, group total label and total, report total label and totals (the
        /// bodies keep "4,5" and "6,7" together before the two total blocks).
        /// </summary>
        private enum eJobGroupBody
        {
            GroupHdr = 1,
            GroupBdy = 2,
            Detail = 3,
            Group = 4,
            Total = 5,
            TotalLabel = 6,
            Totals = 7
        }

        /// <summary>
        /// Hours of the pay record's lines of pay types 1 to 6 (regular to time off) over all jobs:
        /// the base the compensated amount CmpSal is spread over, job by job. 0 when nothing is
        /// compensated.
        /// </summary>
        private static decimal Get_Ttl_Comp_Hrs(Connection connection, decimal CmpSal, decimal PayRcd)
        {
            if (CmpSal <= 0)
            {
                return 0;
            }
            using (Command command = connection.CreateCommand())
            {
                command.SetParameter("@recnum", PayRcd);
                object hours = command.ExecuteScalar("Select Sum(hrswrk) From tmcdln Where recnum = @recnum And paytyp Between 1 And 6");
                return (hours == null || hours is System.DBNull) ? 0 : System.Convert.ToDecimal(hours);
            }
        }

        /// <summary>
        /// Heads an employee's pay record in the Alaska certified payroll: layout lines 1 to 7 are
        /// kept on one page and printed from the record's first row, as the line, record and
        /// employee totals print lines 8 to 12. Num becomes the pay record shown.
        /// </summary>
        private static void Print_Alaska_Emp_Hdr(Connection connection, ref decimal Num, string[] FldDta, string[] RptLns, string RptHdr,
            ref string DtlTxt, ref int TxtHgt, decimal TaxYear, string[] St, int RptCk1, ClcAry[] ClcPrp)
        {
            Num = MBString.Str_Num_Val(FldDta[12]);
            ReportUtilities.Rpt_Wid_Orp(connection, "1,2,3,4,5,6,7", RptLns, RptHdr, ref DtlTxt, ref TxtHgt);
            for (int i = 1; i <= 7; i++)
            {
                ReportUtilities.Rpt_Usg_Str(connection, string.Empty, RptLns[i], FldDta, ref DtlTxt, ref TxtHgt, ref RptHdr);
            }
        }

        /// <summary>
        /// The tax totals of one pay record from its tmcddd rows, as PopulateOtherTax sums them;
        /// every output is reset first.
        /// </summary>
        public static void Tax_Clc(Connection connection, decimal Rcd, ClcAry[] ClcPrp, ref decimal FcaTax, ref decimal FedTax, ref decimal SteTax,
            ref decimal SdiTax, ref decimal OthTax, int DOLALK, ref decimal CrdCsh, ref decimal SuiTax, ref decimal medicare)
        {
            var otherDeductions = new Dictionary<int, decimal>();
            PopulateOtherTax(connection, Rcd, ClcPrp, ref FcaTax, ref FedTax, ref SteTax, ref SdiTax, ref OthTax, DOLALK, ref CrdCsh, ref SuiTax, ref medicare, ref otherDeductions);
        }

        /// <summary>
        /// This overload discards the medicare amount.
        /// </summary>
        public static void Tax_Clc(Connection connection, decimal Rcd, ClcAry[] ClcPrp, ref decimal FcaTax, ref decimal FedTax, ref decimal SteTax,
            ref decimal SdiTax, ref decimal OthTax, int DOLALK, ref decimal CrdCsh, ref decimal SuiTax)
        {
            decimal medicare = 0;
            Tax_Clc(connection, Rcd, ClcPrp, ref FcaTax, ref FedTax, ref SteTax, ref SdiTax, ref OthTax, DOLALK, ref CrdCsh, ref SuiTax, ref medicare);
        }
    }

    public partial class ServiceReports
    {
        /// <summary>
        /// Ledger account types (lgract.acttyp) the deferred service revenue report (Rpt11010431)
        /// prints lines for: operating and other income, as the older copy (072) tests 11 and 12.
        /// No account type is an advance, so each line shows its transaction description, as 072
        /// printed it.
        /// </summary>
        private enum AccountType
        {
            eAdvance = 0,
            eExceptionalItem = 11,
            eExtraordinaryItem = 12
        }
    }
}
