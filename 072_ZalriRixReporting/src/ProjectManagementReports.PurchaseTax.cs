/*
 * Computes purchase tax figures for project reports. GetPST looks up a vendor's Canadian GST and
 * PST settings and returns the PST on an amount. GetAPInvoiceSubTotal totals the non-tax lines of
 * AP invoices by walking a query with the open, next and close cursor calls, in that order,
 * sharing the d, w and f state. The static fields hold drill-down state shared across the partial
 * class.
 */
using System;
using System.Linq;
using System.Drawing.Printing;
using System.Windows.Forms;
using ZalriRix.FileUtilities;
using ZalriRix.NumberUtilities;
using ZalriRix.PathUtilities;
using ZalriRix.ReportManager;
using ZalriRix.StringUtilities;
using ZalriRix.DB;
using ZalriRix.DateUtilities;
using ZalriRix.PrintingUtilities;
using ZalriRix.DrillDown;

namespace ZalriRix.Reporting
{
    public partial class ProjectManagementReports
    {

        public static ZalriRix.DrillDown.Controller mDrillDownController = null;
        public static String mDrillReportRPF = String.Empty;
        public static String mDrillSelectionCriteria = String.Empty;

        public static String PORcptDta = String.Empty;

        public static decimal GetPST(decimal vendor, decimal subjectAmount, bool gstIsTaxable, bool pstIsTaxable)
        {
            decimal GSTRate = 0.00M;
            decimal PSTRate = 0.00M;
            decimal IgnoreAmoundGSTSingle = 0.00M;
            bool IgnorePST = false;
            bool PSTStatus = false;

            DataFunctions.GetVendorCanadaSalesTaxRates(DataFunctions.GetDataPath(), vendor, out GSTRate, out PSTRate, out IgnoreAmoundGSTSingle, out IgnorePST, out PSTStatus);
            // When the vendor's PST status flag is set, no PST is returned, whatever the rates or
            // taxable flags.
            if (PSTStatus)
            {
                return 0.00M;
            }
            return JobWarnings.CalculateCanadaPST(subjectAmount, gstIsTaxable, pstIsTaxable, IgnorePST, GSTRate, PSTRate);
        }

        private static decimal GetAPInvoiceSubTotal(string pchOrderNumber, decimal apInvoiceRecord)
        {
            decimal apInvoiceSubTotal = 0.00M;

            string selectAPInvoiceLines = "apivln.prtdsc,apivln.extttl";
            string aqSql1;

            // A positive record number selects one invoice directly. Zero or negative falls back
            // to matching on the purchase order number, so several invoices may be summed. Either
            // way, only invoices with status below 5 are included.
            if (apInvoiceRecord > 0)
            {
                aqSql1 = "Select " + selectAPInvoiceLines + " from apivln,acpinv,apivln inner join acpinv On acpinv.recnum = apivln.recnum Where acpinv.recnum = " + apInvoiceRecord.ToString() + " And acpinv.status < 5";
            }
            else
            {
                // The order number is padded to 15 characters and its single quotes are doubled so
                // it can sit inside the SQL literal.
                aqSql1 = "Select " + selectAPInvoiceLines + " from apivln,acpinv,apivln inner join acpinv On acpinv.recnum = apivln.recnum Where Ucase$(acpinv.pchord) = '" + (MBString.Str_Pad_Wrd(pchOrderNumber, 15) ?? String.Empty).Replace("'", "''") + " ' And acpinv.status < 5";
            }

            int[] w = new int[3];
            string[] z = new string[3];
            string[] f = new string[3];
            int d = 0;
            int s = 0;

            int totalAPInvoices = CBFunctions.Dbs_Opn_Qry(0, DataFunctions.GetDataPath(), aqSql1, z, ref selectAPInvoiceLines, ref d, ref w, ref f, ref s);

            // The open and next calls return zero once no row is available, which ends the loop.
            // An empty result gives 0.00.
            while (totalAPInvoices != 0)
            {
                // IndexOf returns -1 when the text is absent, so only lines whose upper-cased z[1]
                // lacks "SALES TAX" add their z[2] amount. For example, lines of 100.00 and a 7.00
                // sales tax line total 100.00.
                if (z[1].ToUpper().IndexOf("SALES TAX") + 1 == 0)
                {
                    apInvoiceSubTotal += MBString.Str_Num_Val(z[2]);
                }
                totalAPInvoices = CBFunctions.Dbs_Nxt_Qry(0, z, selectAPInvoiceLines, d, w, f);
            }
            // Closing releases the query opened above; its return value is not used afterwards.
            totalAPInvoices = CBFunctions.Dbs_Cls_Qry(ref d, f);

            return apInvoiceSubTotal;
        }
    }
}
