/*
 * Builds a reconciliation report for one client. It compares the client's ledger lines on one
 * ledger subaccount with the client's service invoices and service payments, and prints each
 * problem under a section header. Rpt01060023 makes a fixed series of database passes over one
 * open connection: invoice postings against invoice rows, payment postings against payments,
 * payments against postings, invoices against the payment totals gathered earlier, invoices
 * against their ledger records, and duplicate invoice keys. Every pass writes rows into the Srvinv
 * buffer through ReportUtilities and hands each row to the shared drill-down controller. Header
 * flags and the payment history array carry state from pass to pass, so the passes depend on
 * running in this order.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using ZalriRix.ReportManager;
using ZalriRix.SMBUtilities;
using ZalriRix.CompanySetup;
using ZalriRix.GeneralLedger;
using ZalriRix.GLCategorySetup;
using ZalriRix.DataAccess;
using ZalriRix.FileUtilities;
using ZalriRix.StringUtilities;
using ZalriRix.NumberUtilities;
using ZalriRix.PrintingUtilities;
using ZalriRix.ReportManager.AgedTrialBalance;
using ZalriRix.ReportManager.GLLedger;
using ZalriRix.BusinessLogic;
using ZalriRix.BusinessObjects;
using ZalriRix.DateUtilities;
using ZalriRix.DrillDown;
using NorveTor.SQL;

// Drilldown219.1 - Drilldown
namespace ZalriRix.Reporting
{
    #region 1060023
    public partial class GeneralLedgerReports
    {
        /// <summary>
        /// Runs the whole report in one call. RptLns holds the report's line templates, and the
        /// numbered entries are used as section headers, detail rows and separators. The client
        /// number comes from ReportObjects.Selection1[1], not from a parameter. Each pass checks
        /// PrintingStopLight.IsRed on every row; when it is set, the method clears
        /// GlobalValues.RptHdr and returns early without finishing the report. Any exception that
        /// is not a CustomErrorException or NoRecordsFoundException is logged and rethrown as a
        /// CustomErrorException.
        /// </summary>
        public static void Rpt01060023(String[] RptLns, DrillDown.Controller drillDownController)
        {
            // Lgr_Lgr_Rec and Chk_Lgr_Rec drive the grouping in the payments-to-postings pass.
            // Chk_Lgr_Rec holds the ledger record of the current group, and Lgr_Lgr_Rec holds the
            // record of the next row, or -1 once the rows run out.
            decimal Lgr_Lgr_Rec = 0;
            decimal Chk_Lgr_Rec = 0;

            // Srvinv is the report buffer, passed by reference to every writer call and finally to
            // Rpt_End_Rpt. Hdr is a working copy of the starting header that the loop below
            // consumes.
            string Hdr, Srvinv;
            string Usg = string.Empty;
            // Tmp_Num starts as the sum of the numbers read from the starting header. It is then
            // passed by reference to every writer call, which can change it as rows are written.
            int Tmp_Num = 0;

            string String1 = string.Empty;

            string Source = string.Empty;
            // Stg carries the column values for one report row. The code only fills slots 1 to 11,
            // and slot 0 is never filled. Values left from an earlier row stay in place unless
            // they are overwritten or the array is replaced.
            string[] Stg = new string[12];

            // In each pass, Tot_Chg, Tot_Pad, Tot_Fin and Tot_Crd hold whichever invoice columns
            // that pass selects. Check each pass's select list before assuming which column a name
            // holds.
            decimal Tot_Chg = 0;
            decimal Tot_Pad = 0;
            decimal Tot_Fin = 0;
            decimal Tot_Crd = 0;
            decimal Bal = 0;
            decimal pmttst = 0;
            decimal Cln_Num = 0;

            decimal Tot_Pmt = 0;
            decimal Tot_Dsc = 0;
            decimal Tot_Apl = 0;

            string Temp_Sql = string.Empty;
            string s_Hld = string.Empty;
            string s_Srvinv = string.Empty;
            string[] LdgArg = null;
            decimal LedAmt = 0;
            decimal Ext_Amt = 0;
            decimal Total_Ext_Amt = 0;
            string SelStr = string.Empty;

            // n_Lgr_Rec is the lowest ledger record above zero in lgrtrn. Every later query uses
            // it as the lower bound on lgrrec. If lgrtrn has no such row, it stays 0.
            decimal n_Lgr_Rec = 0;
            bool RptInvErr = false;

            // Each flag turns true when its section's header is first written. This keeps every
            // header to a single print. Later sections read the flags to decide whether to write
            // the RptLns[11] line before their own header.
            bool ReportHdr1 = false, ReportHdr2 = false, ReportHdr3 = false, ReportHdr4 = false, SrcNum21MissingReportHdr = false;
            bool SrvinvMissingLedgerEntryReportHdr = false, LedgerEntryMissingSrvInvReportHdr = false,
                ReportHdr5 = false, ReportHdr6 = false, SrvInvAplCrdTotMismatchReportHdr = false;

            // ThePayments holds one line per payment, ending in a carriage return, with
            // tab-separated fields: check number, check date, invoice record number and amount.
            // The printing loops take lines off the front until the string is empty.
            string ThePayments = string.Empty;
            // TheLedgers lists the lgrtrn record numbers already reported by the
            // postings-to-payments pass. The payments-to-postings pass checks it so the same
            // ledger record is not reported twice.
            StringBuilder TheLedgers = new StringBuilder();

            decimal nbr = 0;
            int hmm = 0;
            bool ThePaymentHistoryIsInitialized = false;
            String[] arguments;
            decimal cnt1;

            // Holds per-invoice payment totals built in the postings-to-payments pass and read in
            // the invoice pass. It is used from index 1 upward, and slot 0 keeps its default zero
            // values. ThePaymentHistoryIsInitialized records whether any client payment was found.
            PaymentHistoryType[] paymentHistory = null;

            decimal l_Srvinv_Lgr_Rec = 0;
            decimal i_Lgr_Rec = 0;

            string HoldStatus = string.Empty;

            decimal RecNumer = 0;
            string RefNumer = string.Empty;
            string Srvinv_Num = string.Empty;

            int iSrvInvStat = 0;
            string l_SrvInvStat = string.Empty;
            decimal amtpad = 0;
            // Holds the source number of the first ledger line found for an invoice's ledger
            // record in the missing-entry pass.
            int ledrcd_analysis = 0;

            // A single position shared by every GetBottomDetailRows and drill-down call. Each call
            // updates it by reference, so rows must be written in the order they should be linked.
            int bottom_index = 0;

            try
            {
                // The connection is opened once and used by every query and lookup below. It is
                // disposed when the block ends, including on an early return.
                using (NorveTor.SQL.Connection Qconn = DatabaseConnection.singleton.Database.CreateConnection())
                {
                    // The report needs a client. Without one, the stop light is set first so that
                    // printing halts, and then the error is thrown. The catch below logs the error
                    // and rethrows it.
                    if (ReportObjects.Selection1[1].Length == 0)
                    {
                        PrintingStopLight.IsRed = true;
                        throw (new CustomErrorException(("Client selection is required for this report.")));

                    }
                    // Drilldown219.1
                    mDrillDownController = drillDownController;

                    // The list of fields this report relies on is checked by Rpt_Chk_Scr. A result
                    // of -1 sets the stop light and returns quietly, with nothing printed and no
                    // exception.
                    Temp_Sql = "srvinv.invttl,srvinv.invbal,srvinv.amtpad,srvinv.dsctkn,srvinv.lgrrec,srvinv.recnum,srvinv.invnum,srvinv.status";
                    Temp_Sql = Temp_Sql + ",lgtnln.dbtamt,lgtnln.crdamt,lgrtrn.lgrrec,lgrtrn.recnum";
                    if (StandardReports.Rpt_Chk_Scr(ref Temp_Sql) == -1)
                    {
                        PrintingStopLight.IsRed = true;
                        return;
                    }
                    // Cln_Num is the numeric value of the client selection. It is matched against
                    // lgtnln.subact in ledger queries and against srvinv.clnnum in invoice
                    // queries.
                    Cln_Num = ZalriRix.StringUtilities.MBString.Str_Num_Val(ReportObjects.Selection1[1]);
                    // Srvinv, Hdr and s_Hld all start as the current report header. s_Hld is kept
                    // unchanged so that each section header can be built on top of it, and it is
                    // restored at the end.
                    Srvinv = GlobalValues.RptHdr;
                    Hdr = GlobalValues.RptHdr;

                    s_Hld = GlobalValues.RptHdr;
                    // Walks the header text one line at a time. For each line it adds the number
                    // taken from the tab-separated part to Tmp_Num, then discards the rest of the
                    // line up to the line break. The loop ends when Hdr is empty.
                    while (Hdr.Length > 0)
                    {
                        Tmp_Num = (int)(Tmp_Num + ZalriRix.StringUtilities.MBString.Str_Num_Val(MBString.Str_Nxt_Str(3, ref Hdr, "\t")));
                        String1 = MBString.Str_Nxt_Str(2, ref Hdr, GlobalValues.CrtLnf);
                    }

                    Temp_Sql = "lgrtrn.lgrrec";
                    // Sorting ascending and reading only the first row gives the smallest positive
                    // ledger record. Fields come back starting at index 1, so arguments[1] is
                    // lgrrec.
                    SelStr = "Select " + Temp_Sql + " from lgrtrn Where lgrrec > 0 Order By lgrtrn.lgrrec";

                    arguments = new string[2];
                    RowData rwdta = MiddleMan_Extensions.ReadData(Qconn, SelStr);
                    List<string> data = rwdta.GetFieldData();
                    if (data.Count > 0)
                    {
                        arguments = MBString.ConvertToStringArray(data[0]);
                        n_Lgr_Rec = MBString.Str_Num_Val(arguments[1]);
                    }

                    // Total_Ext_Amt is reused by every pass as a running net amount. It is cleared
                    // before each pass and after each group so that totals never leak between
                    // groups.
                    Total_Ext_Amt = 0;
                    Ext_Amt = 0;

                    Temp_Sql = "lgtnln.dbtamt,lgtnln.crdamt,lgrtrn.lgrrec,lgrtrn.recnum,lgrtrn.srcnum,lgrtrn.status";
                    // Invoice postings: lines with source 22 on the client's subaccount. Fields
                    // come back as 1 dbtamt, 2 crdamt, 3 lgrrec, 4 recnum, 5 srcnum, 6 status. The
                    // query is ordered by lgrrec, so the rows of one ledger record arrive next to
                    // each other for the grouping below.
                    SelStr = "Select " + Temp_Sql + " from lgtnln,lgrtrn,lgtnln inner join lgrtrn on lgtnln.recnum = lgrtrn.recnum where lgtnln.lgract = " + GlobalValues.LgrDed[2].ToString() +
                              " And lgtnln.subact = " + Cln_Num.ToString() + " And lgrtrn.srcnum = 22 And lgrtrn.lgrrec >= " + n_Lgr_Rec.ToString() + " Order By lgrtrn.lgrrec";
                    // Walks the invoice postings one ledger record at a time. Each row adds to the
                    // group total, then the next row is read early to see whether the group ends.
                    // The comparison after the increment then decides whether to check this group
                    // against its invoice.
                    arguments = new string[7];
                    rwdta = MiddleMan_Extensions.ReadData(Qconn, SelStr);
                    data = rwdta.GetFieldData();
                    if (data.Count > 0)
                    {
                        int i = 0;
                        while (i < data.Count)
                        {
                            arguments = MBString.ConvertToStringArray(data[i]);
                            // Lets the interface process pending events, such as a cancel click,
                            // before the stop light is read. A stop clears the report header and
                            // abandons the report.
                            System.Windows.Forms.Application.DoEvents();
                            if (PrintingStopLight.IsRed)
                            {
                                GlobalValues.RptHdr = "";
                                return;
                            }
                            // l_Srvinv_Lgr_Rec is the group's ledger record. l_SrvInvStat is built
                            // as the source number, a hyphen and that source's srcnme from the
                            // source table. amtpad holds the lgrtrn.recnum of the current row.
                            l_Srvinv_Lgr_Rec = MBString.Str_Num_Val(arguments[3]);
                            l_SrvInvStat = MBString.Str_Num_Val(arguments[5]).ToString() + "-" + DataAccess.MiddleMan.GetField(Qconn, "source", "srcnme", MBString.Str_Num_Val(arguments[5]).ToString(), "recnum");
                            amtpad = MBString.Str_Num_Val(arguments[4]);
                            // Adds the line's debit minus its credit. For example, lines of debit
                            // 100 and credit 20 on the same ledger record leave 80 when the group
                            // closes.
                            Total_Ext_Amt = Total_Ext_Amt + ((MBString.Str_Num_Val(arguments[1])) - (MBString.Str_Num_Val(arguments[2])));
                            // Both HoldStatus and amtpad are overwritten on every row, so the
                            // group's last row supplies them.
                            HoldStatus = GetLedgerStatus(arguments[6]);
                            i++;
                            // Loads the next row before the boundary test. When it belongs to
                            // another ledger record, the loop's next pass starts from that same
                            // row again, so no row is skipped.
                            if (i < data.Count) 
                                arguments = MBString.ConvertToStringArray(data[i]);
                            // A group closes when the next row has a different ledger record, or
                            // when there are no more rows. After the last row, arguments still
                            // holds that row, and the count test is what closes the group.
                            if (MBString.Str_Num_Val(arguments[3]) != l_Srvinv_Lgr_Rec || i == data.Count)
                            {
                                Source = "srvinv.invttl,srvinv.invbal,srvinv.amtpad,srvinv.dsctkn,srvinv.lgrrec,srvinv.recnum,srvinv.invnum,srvinv.status";
                                // Fetches the service invoice posted with this ledger record. Only
                                // the first row by recnum is checked, and fields 1 to 8 match the
                                // select list.
                                s_Srvinv = "Select " + Source + " from srvinv where srvinv.lgrrec = " + l_Srvinv_Lgr_Rec.ToString() + " Order By srvinv.recnum";
                                LdgArg = new string[9];

                                RowData rwdta1 = MiddleMan_Extensions.ReadData(Qconn, s_Srvinv);
                                List<string> data1 = rwdta1.GetFieldData();

                                // When an invoice exists, any one of the checks below marks it:
                                // wrong balance, invoice total not matching the ledger amount, or
                                // a conflict between the ledger status and the invoice status.
                                if (data1.Count > 0)
                                {
                                    LdgArg = MBString.ConvertToStringArray(data1[0]);
                                    RptInvErr = false;
                                    Tot_Chg = MBString.Str_Num_Val(LdgArg[1]);
                                    Tot_Pad = MBString.Str_Num_Val(LdgArg[2]);
                                    Tot_Fin = MBString.Str_Num_Val(LdgArg[3]);
                                    Tot_Crd = MBString.Str_Num_Val(LdgArg[4]);
                                    Srvinv_Num = LdgArg[7];
                                    // The balance the invoice should carry is invttl minus amtpad
                                    // minus dsctkn. For example, invttl 100, amtpad 60 and dsctkn 5
                                    // give 35, which is compared with invbal.
                                    Bal = Tot_Chg - Tot_Fin - Tot_Crd;

                                    // The 0.004 tolerance ignores rounding under half a cent. With
                                    // the existing comment's example, an invbal of 35.003 against
                                    // a computed 35 passes, while 35.01 is reported.
                                    if (Math.Abs(Tot_Pad - Bal) > 0.004m)
                                    {
                                        RptInvErr = true;
                                    }
                                    // Signs are ignored because ledger postings can be credits.
                                    // For example, invttl 100 against a net ledger amount of -100
                                    // passes, while -95 is reported.
                                    if (Math.Abs(Math.Abs(Tot_Chg) - Math.Abs(Total_Ext_Amt)) > 0.004m)
                                    {
                                        RptInvErr = true;
                                    }
                                    // Ledger status 1 with invoice status 5 is an error, and so is
                                    // ledger status 3 with any invoice status other than 5.
                                    if (MBString.Str_Num_Val(HoldStatus) == 1 && MBString.Str_Num_Val(LdgArg[8]) == 5)
                                    {
                                        RptInvErr = true;
                                    }
                                    if (MBString.Str_Num_Val(HoldStatus) == 3 && MBString.Str_Num_Val(LdgArg[8]) != 5)
                                    {
                                        RptInvErr = true;
                                    }
                                    // A zero status on either side is always reported. Str_Num_Val
                                    // is applied to both values before comparing.
                                    if (MBString.Str_Num_Val(HoldStatus) == 0 || MBString.Str_Num_Val(LdgArg[8]) == 0)
                                    {
                                        RptInvErr = true;
                                    }

                                    if (RptInvErr)
                                    {
                                        // Writes this section's header once. The report header
                                        // becomes s_Hld plus RptLns[8] and RptLns[9], and
                                        // Rpt_Wid_Orp is called with the section's line numbers.
                                        // If Srvinv's length then differs from the header's
                                        // length, the two header lines are also written directly.
                                        if (!ReportHdr4)
                                        {
                                            GlobalValues.RptHdr = s_Hld + RptLns[8] + GlobalValues.CrtLnf + RptLns[9] + GlobalValues.CrtLnf;
                                            ReportUtilities.Rpt_Wid_Orp(Qconn, "8,9,10", RptLns, GlobalValues.RptHdr, ref Srvinv, ref Tmp_Num);
                                            if (Srvinv.Length != GlobalValues.RptHdr.Length)
                                            {
                                                ReportUtilities.Rpt_Usg_Str(Qconn, "", RptLns[8], Stg, ref Srvinv, ref Tmp_Num, ref GlobalValues.RptHdr);
                                                ReportUtilities.Rpt_Usg_Str(Qconn, "", RptLns[9], Stg, ref Srvinv, ref Tmp_Num, ref GlobalValues.RptHdr);
                                            }
                                            ReportHdr4 = true;
                                        }

                                        // Fills the eleven columns in the order of the column list
                                        // passed with RptLns[10]: invoice number, total, paid,
                                        // discount, balance and invoice status, then the ledger
                                        // record number, ledger record, ledger amount, ledger
                                        // status and source.
                                        Stg[1] = LdgArg[6];
                                        Stg[2] = MBString.Str_Fmt_Num(Tot_Chg, 0);
                                        Stg[3] = MBString.Str_Fmt_Num(Tot_Fin, 0);
                                        Stg[4] = MBString.Str_Fmt_Num(Tot_Crd, 0);
                                        Stg[5] = MBString.Str_Fmt_Num(Tot_Pad, 0);
                                        Stg[6] = GetServiceInvoiceStatus(LdgArg[8]);
                                        Stg[7] = amtpad.ToString();
                                        Stg[8] = l_Srvinv_Lgr_Rec.ToString();
                                        Stg[9] = MBString.Str_Fmt_Num(Math.Abs(Total_Ext_Amt), 0);
                                        Stg[10] = HoldStatus;
                                        Stg[11] = l_SrvInvStat;
                                        ReportUtilities.Rpt_Usg_Str(Qconn, "srvinv.recnum,srvinv*invamt,srvinv*padamt,srvinv*crdamt,srvinv*balnce,srvinv*status,srvinv*glrrcd,srvinv*lgrrec,srvinv*glramt,srvinv*glstat,srvinv*source", RptLns[10], Stg, ref Srvinv, ref Tmp_Num, ref GlobalValues.RptHdr);

                                        // Usg receives the text returned for the row just written.
                                        // bottom_index advances by reference, and both feed the
                                        // two drill-down calls that follow, one keyed to the
                                        // ledger record and one to the invoice record.
                                        Usg = ReportUtilities.GetBottomDetailRows(RptLns[10] + GlobalValues.CrtLnf, Srvinv, ref bottom_index);

                                        ReportUtilities.CodedReportMiracleWorker(RptLns[10], Usg, mDrillDownController, ref bottom_index, "lgrtrn.recnum", "srvinv*glrrcd", "", "", true);
                                        ReportUtilities.CodedReportMiracleWorker(RptLns[10], Usg, mDrillDownController, ref bottom_index, "srvinv.recnum", "", "", "", true);
                                    }
                                }
                                else
                                {
                                    if (!ReportHdr4)
                                    {
                                        GlobalValues.RptHdr = s_Hld + RptLns[8] + GlobalValues.CrtLnf + RptLns[9] + GlobalValues.CrtLnf;
                                        ReportUtilities.Rpt_Wid_Orp(Qconn, "8,9,10", RptLns, GlobalValues.RptHdr, ref Srvinv, ref Tmp_Num);
                                        if (Srvinv.Length != GlobalValues.RptHdr.Length)
                                        {
                                            ReportUtilities.Rpt_Usg_Str(Qconn, "", RptLns[8], Stg, ref Srvinv, ref Tmp_Num, ref GlobalValues.RptHdr);
                                            ReportUtilities.Rpt_Usg_Str(Qconn, "", RptLns[9], Stg, ref Srvinv, ref Tmp_Num, ref GlobalValues.RptHdr);
                                        }
                                        ReportHdr4 = true;
                                    }

                                    Stg[1] = "";
                                    Stg[2] = "";
                                    Stg[3] = "";
                                    Stg[4] = "";
                                    Stg[5] = "";
                                    Stg[6] = "";
                                    Stg[7] = amtpad.ToString();
                                    Stg[8] = l_Srvinv_Lgr_Rec.ToString();
                                    Stg[9] = MBString.Str_Fmt_Num(Math.Abs(Total_Ext_Amt), 0);
                                    Stg[10] = HoldStatus;
                                    Stg[11] = l_SrvInvStat;
                                    ReportUtilities.Rpt_Usg_Str(Qconn, "srvinv.recnum,srvinv*invamt,srvinv*padamt,srvinv*crdamt,srvinv*balnce,srvinv*status,srvinv*glrrcd,srvinv*lgrrec,srvinv*glramt,srvinv*glstat,srvinv*source", RptLns[10], Stg, ref Srvinv, ref Tmp_Num, ref GlobalValues.RptHdr);

                                    Usg = ReportUtilities.GetBottomDetailRows(RptLns[10] + GlobalValues.CrtLnf, Srvinv, ref bottom_index);

                                    ReportUtilities.CodedReportMiracleWorker(RptLns[10], Usg, mDrillDownController, ref bottom_index, "lgrtrn.recnum", "srvinv*glrrcd", "", "", false);
                                }
                                // Clears the net amount so that the next ledger record starts from
                                // zero.
                                Total_Ext_Amt = 0;
                            }
                        }
                    }
                    Total_Ext_Amt = 0;
                    Ext_Amt = 0;

                    // Starts with a comma so that every entry is enclosed in commas. A search for
                    // ",123," then cannot match inside ",1234,".
                    TheLedgers = new StringBuilder(",");

                    Temp_Sql = "lgtnln.dbtamt,lgtnln.crdamt,lgrtrn.lgrrec,lgrtrn.recnum";
                    // Selects the client's postings from sources 10 and 30 whose status is below
                    // 3. The rows are grouped by ledger record with the same read-ahead method as
                    // the first pass.
                    SelStr = "Select " + Temp_Sql + " from lgtnln,lgrtrn,lgtnln inner join lgrtrn on lgtnln.recnum = lgrtrn.recnum where lgtnln.lgract = " + GlobalValues.LgrDed[2].ToString() +
                              " And lgtnln.subact = " + Cln_Num.ToString() + " And (lgrtrn.srcnum = 10 Or lgrtrn.srcnum = 30) And lgrtrn.status < 3 And lgrtrn.lgrrec >= " + n_Lgr_Rec.ToString();
                    arguments = new string[5];
                    RowData rwdta2 = MiddleMan_Extensions.ReadData(Qconn, SelStr);
                    List<string> data2 = rwdta2.GetFieldData();
                    if (data2.Count > 0)
                    {
                        int i = 0;
                        while (i < data2.Count)
                        {
                            arguments = MBString.ConvertToStringArray(data2[i]);
                            System.Windows.Forms.Application.DoEvents();
                            if (PrintingStopLight.IsRed)
                            {
                                GlobalValues.RptHdr = "";
                                return;
                            }
                            l_Srvinv_Lgr_Rec = MBString.Str_Num_Val(arguments[3]);
                            Total_Ext_Amt = Total_Ext_Amt + ((MBString.Str_Num_Val(arguments[1])) - (MBString.Str_Num_Val(arguments[2])));
                            // LedAmt holds the lgrtrn.recnum of the current row. It is what gets
                            // listed in TheLedgers and shown in the first column when the group is
                            // reported.
                            LedAmt = MBString.Str_Num_Val(arguments[4]);
                            i++; 
                            if (i < data2.Count) 
                                arguments = MBString.ConvertToStringArray(data2[i]);

                            if (MBString.Str_Num_Val(arguments[3]) != l_Srvinv_Lgr_Rec || i == data2.Count)
                            {
                                // Clears the payment totals and the payment text for the new
                                // ledger record.
                                Ext_Amt = 0;
                                Tot_Pmt = 0;
                                Tot_Dsc = 0;
                                Tot_Apl = 0;
                                ThePayments = "";

                                Temp_Sql = "srvpmt.amount,srvpmt.recnum,srvpmt.chknum,srvpmt.chkdte,srvpmt.dsctkn,srvpmt.aplcrd";
                                // Loads every service payment posted under this ledger record.
                                // Fields: 1 amount, 2 recnum, 3 chknum, 4 chkdte, 5 dsctkn, 6
                                // aplcrd.
                                s_Srvinv = "Select " + Temp_Sql + " From srvpmt Where srvpmt.lgrrec = " + l_Srvinv_Lgr_Rec.ToString();
                                LdgArg = new string[7];
                                RowData rwdta3 = MiddleMan_Extensions.ReadData(Qconn, s_Srvinv);
                                List<string> data3 = rwdta3.GetFieldData();
                                foreach (string stg1 in data3)
                                {
                                    LdgArg = MBString.ConvertToStringArray(stg1);
                                    // Keeps only payments whose invoice, found through
                                    // srvpmt.recnum, belongs to the selected client. This costs
                                    // one lookup per payment row.
                                    if (Cln_Num == MBString.Str_Num_Val(DataAccess.MiddleMan.GetField(Qconn, "srvinv", "clnnum", MBString.Str_Num_Val(LdgArg[2]).ToString(), "recnum")))
                                    {
                                        Tot_Pmt = Tot_Pmt + MBString.Str_Num_Val(LdgArg[1]);
                                        Tot_Dsc = Tot_Dsc + MBString.Str_Num_Val(LdgArg[5]);
                                        Tot_Apl = Tot_Apl + MBString.Str_Num_Val(LdgArg[6]);
                                        RecNumer = MBString.Str_Num_Val(LdgArg[2]);
                                        // The first client payment creates a two-slot array and
                                        // fills slot 1. From then on, the flag also tells the
                                        // invoice pass that history exists.
                                        if (!ThePaymentHistoryIsInitialized)
                                        {
                                            ThePaymentHistoryIsInitialized = true;
                                            var TempTpe = new PaymentHistoryType[2];
                                            if (paymentHistory != null) Array.Copy(paymentHistory, TempTpe, Math.Min(paymentHistory.Length, TempTpe.Length));
                                            paymentHistory = TempTpe;
                                            paymentHistory[1].RecNum = RecNumer;
                                            paymentHistory[1].TotalPayments = MBString.Str_Num_Val(LdgArg[1]);
                                            paymentHistory[1].TotalDiscountsTaken = MBString.Str_Num_Val(LdgArg[5]);
                                            paymentHistory[1].TotalCreditsTaken = MBString.Str_Num_Val(LdgArg[6]);
                                        }
                                        else
                                        {
                                            // Searches slots 1 up to the upper bound for this
                                            // invoice. When it is found, the amounts are added to
                                            // that slot. For example, a second payment of 40 on an
                                            // invoice already holding 60 gives 100.
                                            pmttst = paymentHistory.GetUpperBound(0);
                                            hmm = 0;
                                            for (cnt1 = 1; cnt1 <= pmttst; cnt1++)
                                            {
                                                if (RecNumer == paymentHistory[Convert.ToInt32(cnt1)].RecNum) { hmm = (int)cnt1; break; }
                                            }
                                            if (hmm > 0)
                                            {
                                                paymentHistory[hmm].TotalPayments = paymentHistory[hmm].TotalPayments + MBString.Str_Num_Val(LdgArg[1]);
                                                paymentHistory[hmm].TotalDiscountsTaken = paymentHistory[hmm].TotalDiscountsTaken + MBString.Str_Num_Val(LdgArg[5]);
                                                paymentHistory[hmm].TotalCreditsTaken = paymentHistory[hmm].TotalCreditsTaken + MBString.Str_Num_Val(LdgArg[6]);
                                            }
                                            else
                                            {
                                                // When the invoice is new, the array grows by one
                                                // and the invoice goes into the new last slot. For
                                                // example, an upper bound of 2 becomes an array of
                                                // length 4 with the entry in slot 3.
                                                var TempTpe1 = new PaymentHistoryType[(int)(pmttst + 1) + 1];
                                                if (paymentHistory != null) Array.Copy(paymentHistory, TempTpe1, Math.Min(paymentHistory.Length, TempTpe1.Length));
                                                paymentHistory = TempTpe1;
                                                paymentHistory[(int)(pmttst + 1)].RecNum = RecNumer;
                                                paymentHistory[(int)(pmttst + 1)].TotalPayments = MBString.Str_Num_Val(LdgArg[1]);
                                                paymentHistory[(int)(pmttst + 1)].TotalDiscountsTaken = MBString.Str_Num_Val(LdgArg[5]);
                                                paymentHistory[(int)(pmttst + 1)].TotalCreditsTaken = MBString.Str_Num_Val(LdgArg[6]);
                                            }
                                        }
                                        // Adds this payment as one line of the text that the
                                        // report rows are filled from.
                                        ThePayments = ThePayments + LdgArg[3] + "\t" + LdgArg[4] + "\t" + MBString.Str_Num_Val(LdgArg[2]).ToString() + "\t" + MBString.Str_Num_Val(LdgArg[1]).ToString() + "\r";
                                    }
                                }
                                // The payment side is payments plus discounts plus applied
                                // credits, compared below by absolute value. For example, a net
                                // ledger amount of -150 against 140 paid and 10 discount matches,
                                // so nothing is printed.
                                Ext_Amt = Tot_Pmt + Tot_Dsc + Tot_Apl;

                                //INCORRECT CREDIT APPLICATION REPORT - sum (Amount) from srvpmt resulting from Amounts applied to this specific client
                                //doesn't equal the Total entered in the lgtnln for the clients srvinv.lgrrec number

                                if (Math.Abs(Math.Abs((double)Total_Ext_Amt) - Math.Abs((double)Ext_Amt)) > 0.004)
                                {
                                    // This section is shared with the payments-to-postings pass.
                                    // Its header is written once, with RptLns[11] first when the
                                    // invoice-postings section already printed.
                                    if (!ReportHdr6)
                                    {
                                        if (ReportHdr4 || SrcNum21MissingReportHdr)
                                        {
                                            ReportUtilities.Rpt_Usg_Str(Qconn, "", RptLns[11], Stg, ref Srvinv, ref Tmp_Num, ref GlobalValues.RptHdr);
                                        }
                                        GlobalValues.RptHdr = s_Hld + RptLns[1] + GlobalValues.CrtLnf + RptLns[2] + GlobalValues.CrtLnf + RptLns[3] + GlobalValues.CrtLnf;
                                        ReportUtilities.Rpt_Wid_Orp(Qconn, "1,2,3,4", RptLns, GlobalValues.RptHdr, ref Srvinv, ref Tmp_Num);
                                        if (Srvinv.Length != GlobalValues.RptHdr.Length)
                                        {
                                            ReportUtilities.Rpt_Usg_Str(Qconn, "", RptLns[1], Stg, ref Srvinv, ref Tmp_Num, ref GlobalValues.RptHdr);
                                            ReportUtilities.Rpt_Usg_Str(Qconn, "", RptLns[2], Stg, ref Srvinv, ref Tmp_Num, ref GlobalValues.RptHdr);
                                            ReportUtilities.Rpt_Usg_Str(Qconn, "", RptLns[3], Stg, ref Srvinv, ref Tmp_Num, ref GlobalValues.RptHdr);
                                        }
                                        ReportHdr6 = true;

                                    }
                                    // A fresh array drops values from earlier rows, so columns
                                    // this row leaves unset print empty.
                                    Stg = new string[11];

                                    // Records the ledger record as reported so that the next pass
                                    // skips it.
                                    TheLedgers.Append(LedAmt.ToString() + ",");
                                    Stg[1] = LedAmt.ToString();
                                    Stg[2] = l_Srvinv_Lgr_Rec.ToString();
                                    Stg[3] = MBString.Str_Fmt_Num(Total_Ext_Amt, 0);
                                    // The first row shows the ledger columns and the first
                                    // payment. The loop splits that payment's four tab-separated
                                    // fields into Stg[4] to Stg[7].
                                    String1 = MBString.Str_Nxt_Str(1, ref ThePayments, "\r");
                                    while (String1.Length > 0)
                                    {
                                        Stg[4] = MBString.Str_Nxt_Str(1, ref String1, "\t");
                                        Stg[5] = MBString.Str_Nxt_Str(1, ref String1, "\t");
                                        Stg[6] = MBString.Str_Nxt_Str(1, ref String1, "\t");
                                        Stg[7] = MBString.Str_Nxt_Str(1, ref String1, "\t");
                                    }
                                    ReportUtilities.Rpt_Usg_Str(Qconn, "srvpmt*glrcnm,srvpmt*lgrrec,srvpmt*glramt,srvpmt.chknum,srvpmt.chkdte,srvinv.recnum,srvpmt*pmtamt", RptLns[4], Stg, ref Srvinv, ref Tmp_Num, ref GlobalValues.RptHdr);

                                    Usg = ReportUtilities.GetBottomDetailRows(RptLns[4] + GlobalValues.CrtLnf, Srvinv, ref bottom_index);

                                    // The first row links to both the ledger record and the
                                    // invoice.
                                    ReportUtilities.CodedReportMiracleWorker(RptLns[4], Usg, mDrillDownController, ref bottom_index, "lgrtrn.recnum", "srvpmt*glrcnm", "", "", true);
                                    ReportUtilities.CodedReportMiracleWorker(RptLns[4], Usg, mDrillDownController, ref bottom_index, "srvinv.recnum", "srvinv.recnum", "", "", true);

                                    // Every further payment gets its own row, with the ledger
                                    // columns blank and only an invoice link.
                                    while (ThePayments.Length > 0)
                                    {
                                        String1 = MBString.Str_Nxt_Str(1, ref ThePayments, "\r");
                                        Stg[1] = "";
                                        Stg[2] = "";
                                        Stg[3] = "";
                                        Stg[4] = MBString.Str_Nxt_Str(1, ref String1, "\t");
                                        Stg[5] = MBString.Str_Nxt_Str(1, ref String1, "\t");
                                        Stg[6] = MBString.Str_Nxt_Str(1, ref String1, "\t");
                                        Stg[7] = MBString.Str_Nxt_Str(1, ref String1, "\t");
                                        ReportUtilities.Rpt_Usg_Str(Qconn, "srvpmt*glrcnm,srvpmt*lgrrec,srvpmt*glramt,srvpmt.chknum,srvpmt.chkdte,srvinv.recnum,srvpmt*pmtamt", RptLns[4], Stg, ref Srvinv, ref Tmp_Num, ref GlobalValues.RptHdr);

                                        Usg = ReportUtilities.GetBottomDetailRows(RptLns[4] + GlobalValues.CrtLnf, Srvinv, ref bottom_index);

                                        ReportUtilities.CodedReportMiracleWorker(RptLns[4], Usg, mDrillDownController, ref bottom_index, "srvinv.recnum", "srvinv.recnum", "", "", false);
                                    }
                                    // When the payment side is not zero, a total row (RptLns[6])
                                    // shows payments plus discounts plus credits, preceded by
                                    // RptLns[5] when the buffer check calls for it and followed by
                                    // RptLns[11].
                                    if (Ext_Amt != 0)
                                    {
                                        ReportUtilities.Rpt_Wid_Orp(Qconn, "5,6", RptLns, GlobalValues.RptHdr, ref Srvinv, ref Tmp_Num);
                                        if (Srvinv.Length != GlobalValues.RptHdr.Length)
                                        {
                                            ReportUtilities.Rpt_Usg_Str(Qconn, "", RptLns[5], Stg, ref Srvinv, ref Tmp_Num, ref GlobalValues.RptHdr);
                                        }

                                        Stg[1] = MBString.Str_Fmt_Num(Ext_Amt, 0);
                                        ReportUtilities.Rpt_Usg_Str(Qconn, "srvinv*pmtamt", RptLns[6], Stg, ref Srvinv, ref Tmp_Num, ref GlobalValues.RptHdr);
                                        ReportUtilities.Rpt_Usg_Str(Qconn, "", RptLns[11], Stg, ref Srvinv, ref Tmp_Num, ref GlobalValues.RptHdr);
                                    }
                                }
                                Total_Ext_Amt = 0;
                            }
                        }
                    }

                    Temp_Sql = "srvpmt.amount,srvpmt.recnum,srvpmt.chknum,srvpmt.chkdte,srvpmt.dsctkn,srvpmt.aplcrd,srvpmt.lgrrec";
                    // Selects the client's payments through their invoices, sorted by ledger
                    // record so that each record's payments are adjacent. Fields 1 to 7 match the
                    // select list, with lgrrec at 7.
                    s_Srvinv = "Select " + Temp_Sql + " From srvpmt,srvinv,srvpmt inner join srvinv on srvpmt.recnum = srvinv.recnum Where srvinv.clnnum = " + Cln_Num.ToString() + " And srvpmt.lgrrec >= " + n_Lgr_Rec.ToString()
                        + " Order By srvpmt.lgrrec";
                    arguments = new string[8];
                    RowData rwdta4 = MiddleMan_Extensions.ReadData(Qconn, s_Srvinv);
                    List<string> data4 = rwdta4.GetFieldData();
                    if (data4.Count > 0)
                    {
                        int i = 0;
                        while (i < data4.Count)
                        {
                            arguments = MBString.ConvertToStringArray(data4[i]);

                            System.Windows.Forms.Application.DoEvents();
                            if (PrintingStopLight.IsRed)
                            {
                                GlobalValues.RptHdr = "";
                                return;
                            }
                            ThePayments = "";
                            Tot_Pmt = 0;
                            Tot_Dsc = 0;

                            // Collects every payment row with the same ledger record into
                            // ThePayments, Tot_Pmt and Tot_Dsc. Once the rows run out, Lgr_Lgr_Rec
                            // becomes -1, which ends the inner loop and leaves i at the count.
                            Chk_Lgr_Rec = MBString.Str_Num_Val(arguments[7]);
                            Lgr_Lgr_Rec = Chk_Lgr_Rec;
                            while (Chk_Lgr_Rec == Lgr_Lgr_Rec)
                            {
                                ThePayments = ThePayments + arguments[3] + "\t" + arguments[4] + "\t" + MBString.Str_Num_Val(arguments[2]).ToString() + "\t" + MBString.Str_Num_Val(arguments[1]).ToString() + "\r";

                                Tot_Pmt = Tot_Pmt + MBString.Str_Num_Val(arguments[1]);
                                Tot_Dsc = Tot_Dsc + MBString.Str_Num_Val(arguments[5]);
                                i++; 
                                if (i == data4.Count) { Lgr_Lgr_Rec = -1; }
                                else
                                {
                                    arguments = MBString.ConvertToStringArray(data4[i]);
                                    Lgr_Lgr_Rec = MBString.Str_Num_Val(arguments[7]);
                                }
                            }
                            // Groups whose payments and discounts are both zero are skipped.
                            // Applied credits are not part of this pass's totals.
                            if (Tot_Pmt != 0 || Tot_Dsc != 0)
                            {
                                //INCORRECT PAYMENT APPLICATION - Sum (AMOUNT) from SRVPMT resulting from Amounts Applied to clients - doesn't equal the sum of the debits and credits in LGTNLN for that ledger record

                                Temp_Sql = "lgtnln.dbtamt,lgtnln.crdamt,lgrtrn.lgrrec,lgrtrn.recnum";

                                // Sums the client's ledger lines on this ledger record as debit
                                // minus credit. LedAmt takes the lgrtrn.recnum of the last line,
                                // and stays 0 when there is none.
                                SelStr = "Select " + Temp_Sql + " from lgtnln,lgrtrn,lgtnln inner join lgrtrn on lgtnln.recnum = lgrtrn.recnum where lgrtrn.lgrrec = " + Convert.ToString(Chk_Lgr_Rec) +
                                " And lgtnln.lgract = " + GlobalValues.LgrDed[2].ToString() + " And lgtnln.subact = " + Cln_Num.ToString();
                                LdgArg = new string[5];
                                RowData rwdta5 = MiddleMan_Extensions.ReadData(Qconn, SelStr);
                                List<string> data5 = rwdta5.GetFieldData();
                                Total_Ext_Amt = 0;
                                LedAmt = 0;
                                foreach (string data1 in data5)
                                {
                                    LdgArg = MBString.ConvertToStringArray(data1);
                                    LedAmt = MBString.Str_Num_Val(LdgArg[4]);
                                    Total_Ext_Amt = Total_Ext_Amt + ((MBString.Str_Num_Val(LdgArg[1])) - (MBString.Str_Num_Val(LdgArg[2])));
                                }
                                Ext_Amt = 0;

                                // For example, 100 paid and 5 discount against a net ledger amount
                                // of -105 match, while -100 would be reported.
                                Ext_Amt = Tot_Pmt + Tot_Dsc;

                                if (Math.Abs(Math.Abs((double)Total_Ext_Amt) - Math.Abs((double)Ext_Amt)) > 0.004 && TheLedgers.ToString().Length > 0)
                                {
                                    // IndexOf returns -1 when the ledger record is not in the
                                    // list, so adding 1 gives 0. Records already reported by the
                                    // previous pass are therefore not reported again.
                                    if (TheLedgers.ToString().IndexOf("," + LedAmt.ToString() + ",") + 1 == 0)
                                    {
                                        if (!ReportHdr6)
                                        {
                                            // Writes the shared header only if the previous pass
                                            // did not. Here the RptLns[11] line depends only on
                                            // the invoice-postings section.
                                            if (ReportHdr4)
                                            {
                                                ReportUtilities.Rpt_Usg_Str(Qconn, "", RptLns[11], Stg, ref Srvinv, ref Tmp_Num, ref GlobalValues.RptHdr);
                                            }
                                            GlobalValues.RptHdr = s_Hld + RptLns[1] + GlobalValues.CrtLnf + RptLns[2] + GlobalValues.CrtLnf + RptLns[3] + GlobalValues.CrtLnf;
                                            ReportUtilities.Rpt_Wid_Orp(Qconn, "1,2,3,4", RptLns, GlobalValues.RptHdr, ref Srvinv, ref Tmp_Num);
                                            if (Srvinv.Length != GlobalValues.RptHdr.Length)
                                            {
                                                ReportUtilities.Rpt_Usg_Str(Qconn, "", RptLns[1], Stg, ref Srvinv, ref Tmp_Num, ref GlobalValues.RptHdr);
                                                ReportUtilities.Rpt_Usg_Str(Qconn, "", RptLns[2], Stg, ref Srvinv, ref Tmp_Num, ref GlobalValues.RptHdr);
                                                ReportUtilities.Rpt_Usg_Str(Qconn, "", RptLns[3], Stg, ref Srvinv, ref Tmp_Num, ref GlobalValues.RptHdr);
                                            }
                                            ReportHdr6 = true;
                                        }
                                        Stg = new string[11];

                                        // Fills the row the same way as the previous pass: ledger
                                        // record number, ledger record and net amount, then the
                                        // first payment's four fields. Later payments get their
                                        // own rows with the ledger columns blank.
                                        Stg[1] = LedAmt.ToString();
                                        Stg[2] = Convert.ToString(Chk_Lgr_Rec);
                                        Stg[3] = MBString.Str_Fmt_Num(Total_Ext_Amt, 0);
                                        String1 = MBString.Str_Nxt_Str(1, ref ThePayments, "\r");
                                        while (String1.Length > 0)
                                        {
                                            Stg[4] = MBString.Str_Nxt_Str(1, ref String1, "\t");
                                            Stg[5] = MBString.Str_Nxt_Str(1, ref String1, "\t");
                                            Stg[6] = MBString.Str_Nxt_Str(1, ref String1, "\t");
                                            Stg[7] = MBString.Str_Nxt_Str(1, ref String1, "\t");
                                        }
                                        ReportUtilities.Rpt_Usg_Str(Qconn, "srvpmt*glrcnm,srvpmt*lgrrec,srvpmt*glramt,srvpmt.chknum,srvpmt.chkdte,srvinv.recnum,srvpmt*pmtamt", RptLns[4], Stg, ref Srvinv, ref Tmp_Num, ref GlobalValues.RptHdr);

                                        Usg = ReportUtilities.GetBottomDetailRows(RptLns[4] + GlobalValues.CrtLnf, Srvinv, ref bottom_index);

                                        ReportUtilities.CodedReportMiracleWorker(RptLns[4], Usg, mDrillDownController, ref bottom_index, "lgrtrn.recnum", "srvpmt*glrcnm", "", "", true);
                                        ReportUtilities.CodedReportMiracleWorker(RptLns[4], Usg, mDrillDownController, ref bottom_index, "srvinv.recnum", "", "", "", true);

                                        while (ThePayments.Length > 0)
                                        {
                                            String1 = MBString.Str_Nxt_Str(1, ref ThePayments, "\r");
                                            Stg[1] = "";
                                            Stg[2] = "";
                                            Stg[3] = "";
                                            Stg[4] = MBString.Str_Nxt_Str(1, ref String1, "\t");
                                            Stg[5] = MBString.Str_Nxt_Str(1, ref String1, "\t");
                                            Stg[6] = MBString.Str_Nxt_Str(1, ref String1, "\t");
                                            Stg[7] = MBString.Str_Nxt_Str(1, ref String1, "\t");
                                            ReportUtilities.Rpt_Usg_Str(Qconn, "srvpmt*glrcnm,srvpmt*lgrrec,srvpmt*glramt,srvpmt.chknum,srvpmt.chkdte,srvinv.recnum,srvpmt*pmtamt", RptLns[4], Stg, ref Srvinv, ref Tmp_Num, ref GlobalValues.RptHdr);

                                            Usg = ReportUtilities.GetBottomDetailRows(RptLns[4] + GlobalValues.CrtLnf, Srvinv, ref bottom_index);

                                            ReportUtilities.CodedReportMiracleWorker(RptLns[4], Usg, mDrillDownController, ref bottom_index, "srvinv.recnum", "", "", "", false);
                                        }

                                        // Writes the same total row as the previous pass, here
                                        // showing payments plus discounts.
                                        if (Ext_Amt != 0)
                                        {
                                            ReportUtilities.Rpt_Wid_Orp(Qconn, "5,6", RptLns, GlobalValues.RptHdr, ref Srvinv, ref Tmp_Num);
                                            if (Srvinv.Length != GlobalValues.RptHdr.Length)
                                            {
                                                ReportUtilities.Rpt_Usg_Str(Qconn, "", RptLns[5], Stg, ref Srvinv, ref Tmp_Num, ref GlobalValues.RptHdr);
                                            }
                                            Stg[1] = MBString.Str_Fmt_Num(Ext_Amt, 0);
                                            ReportUtilities.Rpt_Usg_Str(Qconn, "srvinv*pmtamt", RptLns[6], Stg, ref Srvinv, ref Tmp_Num, ref GlobalValues.RptHdr);
                                            ReportUtilities.Rpt_Usg_Str(Qconn, "", RptLns[11], Stg, ref Srvinv, ref Tmp_Num, ref GlobalValues.RptHdr);
                                        }
                                    }
                                }
                            }
                        }
                    }

                    // SRVINV Searching

                    Temp_Sql = "srvinv.invttl,srvinv.invbal,srvinv.amtpad,srvinv.dsctkn,srvinv.lgrrec,srvinv.recnum,srvinv.invnum,srvinv.status,srvinv.refnum";
                    // Checks each client invoice in range against its applied credits and against
                    // the payment history. Fields: 1 invttl, 2 invbal, 3 amtpad, 4 dsctkn, 5
                    // lgrrec, 6 recnum, 7 invnum, 8 status, 9 refnum.
                    s_Srvinv = "Select " + Temp_Sql + " from srvinv where srvinv.clnnum = " + Cln_Num.ToString() + " And srvinv.lgrrec >= " + n_Lgr_Rec.ToString();
                    RowData rwdta6 = MiddleMan_Extensions.ReadData(Qconn, s_Srvinv);
                    List<string> data6 = rwdta6.GetFieldData();
                    foreach (string data1 in data6)
                    {
                        LdgArg = MBString.ConvertToStringArray(data1);

                        System.Windows.Forms.Application.DoEvents();
                        if (PrintingStopLight.IsRed)
                        {
                            GlobalValues.RptHdr = "";
                            return;
                        }
                        Tot_Chg = MBString.Str_Num_Val(LdgArg[1]);
                        Tot_Pad = MBString.Str_Num_Val(LdgArg[2]);
                        Tot_Fin = MBString.Str_Num_Val(LdgArg[3]);
                        Tot_Crd = MBString.Str_Num_Val(LdgArg[4]);
                        iSrvInvStat = (int)MBString.Str_Num_Val(LdgArg[8]);
                        RefNumer = LdgArg[9];

                        l_SrvInvStat = GetServiceInvoiceStatus(LdgArg[8]);

                        // Total_Ext_Amt becomes the sum of the non-zero aplcrd values on payments
                        // for this invoice's record number.
                        Total_Ext_Amt = 0;

                        Temp_Sql = "srvpmt.aplcrd";

                        SelStr = "Select " + Temp_Sql + " From srvpmt Where srvpmt.recnum = " +
                            MBString.Str_Num_Val(LdgArg[6]).ToString() + " And srvpmt.aplcrd <> 0";
                        arguments = new string[2];
                        RowData rwdta7 = MiddleMan_Extensions.ReadData(Qconn, SelStr);
                        List<string> data7 = rwdta7.GetFieldData();
                        foreach (string stg2 in data7)
                        {
                            arguments = MBString.ConvertToStringArray(stg2);
                            Total_Ext_Amt = Total_Ext_Amt + MBString.Str_Num_Val(arguments[1]);
                        }
                        // If the client has no payments in history, an invoice is listed when it
                        // has a non-zero amtpad or dsctkn, or has status 4. Status 5, a reference
                        // number, or any applied credit keeps it off the list.
                        if (!ThePaymentHistoryIsInitialized)
                        {
                            if (Tot_Fin != 0 || Tot_Crd != 0 || iSrvInvStat == 4)
                            {
                                if (iSrvInvStat != 5 && RefNumer.Length == 0 && Total_Ext_Amt == 0)
                                {
                                    if (!ReportHdr5)
                                    {
                                        if (ReportHdr4 || ReportHdr6)
                                        {
                                            ReportUtilities.Rpt_Usg_Str(Qconn, "", RptLns[11], Stg, ref Srvinv, ref Tmp_Num, ref GlobalValues.RptHdr);
                                        }
                                        GlobalValues.RptHdr = s_Hld + RptLns[16] + GlobalValues.CrtLnf + RptLns[17] + GlobalValues.CrtLnf;
                                        ReportUtilities.Rpt_Wid_Orp(Qconn, "16,17,18", RptLns, GlobalValues.RptHdr, ref Srvinv, ref Tmp_Num);
                                        if (Srvinv.Length != GlobalValues.RptHdr.Length)
                                        {
                                            ReportUtilities.Rpt_Usg_Str(Qconn, "", RptLns[16], Stg, ref Srvinv, ref Tmp_Num, ref GlobalValues.RptHdr);
                                            ReportUtilities.Rpt_Usg_Str(Qconn, "", RptLns[17], Stg, ref Srvinv, ref Tmp_Num, ref GlobalValues.RptHdr);
                                        }
                                        ReportHdr5 = true;
                                    }

                                    Stg[1] = MBString.Str_Num_Val(LdgArg[6]).ToString();
                                    Stg[2] = LdgArg[7];
                                    Stg[3] = l_SrvInvStat;
                                    Stg[4] = MBString.Str_Fmt_Num(Tot_Chg, 0);
                                    Stg[5] = MBString.Str_Fmt_Num(Tot_Fin, 0);
                                    Stg[6] = MBString.Str_Fmt_Num(Tot_Pad, 0);
                                    ReportUtilities.Rpt_Usg_Str(Qconn, "srvinv.recnum,srvinv.invnum,srvinv*status,srvinv*invttl,srvinv.amtpad,srvinv.invbal", RptLns[18], Stg, ref Srvinv, ref Tmp_Num, ref GlobalValues.RptHdr);

                                    Usg = ReportUtilities.GetBottomDetailRows(RptLns[18] + GlobalValues.CrtLnf, Srvinv, ref bottom_index);

                                    ReportUtilities.CodedReportMiracleWorker(RptLns[18], Usg, mDrillDownController, ref bottom_index, "srvinv.recnum", "srvinv.recnum", "", "", false);
                                }
                            }
                        }
                        else
                        {
                            // Finds this invoice's slot in the payment history by record number.
                            // hmm stays 0 when the invoice has no client payment.
                            pmttst = paymentHistory.GetUpperBound(0);
                            hmm = 0;
                            nbr = MBString.Str_Num_Val(LdgArg[6]);

                            for (cnt1 = 1; cnt1 <= pmttst; cnt1++)
                            {
                                if (nbr == paymentHistory[(int)cnt1].RecNum)
                                {
                                    hmm = (int)cnt1;
                                    break;
                                }
                            }
                            // Invoices with status 5 skip every check that follows.
                            if (iSrvInvStat != 5)
                            {
                                // An invoice with no payment history is listed under the rules
                                // above. The continue then skips the total checks for that
                                // invoice.
                                if (hmm == 0)
                                {
                                    if (Tot_Fin != 0 || Tot_Crd != 0 || iSrvInvStat == 4)
                                    {
                                        if (RefNumer.Length == 0 && Total_Ext_Amt == 0)
                                        {
                                            if (!ReportHdr5)
                                            {
                                                if (ReportHdr4 || ReportHdr6)
                                                {
                                                    ReportUtilities.Rpt_Usg_Str(Qconn, "", RptLns[11], Stg, ref Srvinv, ref Tmp_Num, ref GlobalValues.RptHdr);
                                                }
                                                GlobalValues.RptHdr = s_Hld + RptLns[16] + GlobalValues.CrtLnf + RptLns[17] + GlobalValues.CrtLnf;
                                                ReportUtilities.Rpt_Wid_Orp(Qconn, "16,17,18", RptLns, GlobalValues.RptHdr, ref Srvinv, ref Tmp_Num);
                                                if (Srvinv.Length != GlobalValues.RptHdr.Length)
                                                {
                                                    ReportUtilities.Rpt_Usg_Str(Qconn, "", RptLns[16], Stg, ref Srvinv, ref Tmp_Num, ref GlobalValues.RptHdr);
                                                    ReportUtilities.Rpt_Usg_Str(Qconn, "", RptLns[17], Stg, ref Srvinv, ref Tmp_Num, ref GlobalValues.RptHdr);
                                                }
                                                ReportHdr5 = true;
                                            }

                                            Stg[1] = MBString.Str_Num_Val(LdgArg[6]).ToString();
                                            Stg[2] = LdgArg[7];
                                            Stg[3] = l_SrvInvStat;
                                            Stg[4] = MBString.Str_Fmt_Num(Tot_Chg, 0);
                                            Stg[5] = MBString.Str_Fmt_Num(Tot_Fin, 0);
                                            Stg[6] = MBString.Str_Fmt_Num(Tot_Pad, 0);
                                            ReportUtilities.Rpt_Usg_Str(Qconn, "srvinv.recnum,srvinv.invnum,srvinv*status,srvinv*invttl,srvinv.amtpad,srvinv.invbal", RptLns[18], Stg, ref Srvinv, ref Tmp_Num, ref GlobalValues.RptHdr);

                                            Usg = ReportUtilities.GetBottomDetailRows(RptLns[18] + GlobalValues.CrtLnf, Srvinv, ref bottom_index);

                                            ReportUtilities.CodedReportMiracleWorker(RptLns[18], Usg, mDrillDownController, ref bottom_index, "srvinv.recnum", "srvinv.recnum", "", "", false);
                                            continue;
                                        }
                                    }
                                }
                                // When hmm is 0, slot 0 is read, which is never filled, so both
                                // totals come out as 0.
                                Tot_Pmt = paymentHistory[hmm].TotalPayments;
                                Tot_Dsc = paymentHistory[hmm].TotalDiscountsTaken;
                                // Compares the history's payment total with the invoice's amtpad.
                                // For example, 200 in history against an amtpad of 180 writes a
                                // row to the section led by RptLns[19].
                                if (Math.Abs((double)Tot_Pmt - (double)Tot_Fin) > 0.004)
                                {
                                    if (!SrvInvAplCrdTotMismatchReportHdr)
                                    {
                                        if (ReportHdr4 || ReportHdr6 || ReportHdr5)
                                        {
                                            ReportUtilities.Rpt_Usg_Str(Qconn, "", RptLns[11], Stg, ref Srvinv, ref Tmp_Num, ref GlobalValues.RptHdr);
                                        }
                                        GlobalValues.RptHdr = s_Hld + RptLns[19] + GlobalValues.CrtLnf + RptLns[20] + GlobalValues.CrtLnf;
                                        ReportUtilities.Rpt_Wid_Orp(Qconn, "19,20,21", RptLns, GlobalValues.RptHdr, ref Srvinv, ref Tmp_Num);
                                        if (Srvinv.Length != GlobalValues.RptHdr.Length)
                                        {
                                            ReportUtilities.Rpt_Usg_Str(Qconn, "", RptLns[19], Stg, ref Srvinv, ref Tmp_Num, ref GlobalValues.RptHdr);
                                            ReportUtilities.Rpt_Usg_Str(Qconn, "", RptLns[20], Stg, ref Srvinv, ref Tmp_Num, ref GlobalValues.RptHdr);
                                        }
                                        SrvInvAplCrdTotMismatchReportHdr = true;

                                    }

                                    Stg[1] = MBString.Str_Num_Val(LdgArg[6]).ToString();
                                    Stg[2] = LdgArg[7];
                                    Stg[3] = l_SrvInvStat;
                                    Stg[4] = MBString.Str_Fmt_Num(Tot_Chg, 0);
                                    Stg[5] = MBString.Str_Fmt_Num(Tot_Fin, 0);
                                    Stg[6] = MBString.Str_Fmt_Num(Tot_Pmt, 0);
                                    ReportUtilities.Rpt_Usg_Str(Qconn, "srvinv.recnum,srvinv.invnum,srvinv*status,srvinv*invttl,srvinv.amtpad,srvpmt*ttlpad", RptLns[21], Stg, ref Srvinv, ref Tmp_Num, ref GlobalValues.RptHdr);

                                    Usg = ReportUtilities.GetBottomDetailRows(RptLns[21] + GlobalValues.CrtLnf, Srvinv, ref bottom_index);

                                    ReportUtilities.CodedReportMiracleWorker(RptLns[21], Usg, mDrillDownController, ref bottom_index, "srvinv.recnum", "srvinv.recnum", "", "", false);
                                }
                                // Lists invoices with non-zero payments and amtpad, a zero invbal,
                                // and an invttl equal to payments plus discounts, unless the
                                // status is 4. For example, invttl 300, paid 290, discount 10 and
                                // invbal 0 is listed.
                                if (Math.Abs((double)Tot_Pmt) > 0 && Math.Abs((double)Tot_Fin) > 0 && Tot_Pad == 0 && Math.Abs(Tot_Chg) - Math.Abs(Tot_Pmt) - Math.Abs(Tot_Dsc) == 0 && iSrvInvStat != 4)
                                {
                                    if (!ReportHdr3)
                                    {
                                        // Before this section's header, RptLns[11] is written if
                                        // any section above has printed.
                                        if (ReportHdr4 || ReportHdr6 || ReportHdr5 || SrvInvAplCrdTotMismatchReportHdr)
                                        {
                                            ReportUtilities.Rpt_Usg_Str(Qconn, "", RptLns[11], Stg, ref Srvinv, ref Tmp_Num, ref GlobalValues.RptHdr);
                                        }
                                        GlobalValues.RptHdr = s_Hld + RptLns[22] + GlobalValues.CrtLnf + RptLns[17] + GlobalValues.CrtLnf;
                                        ReportUtilities.Rpt_Wid_Orp(Qconn, "22,17,18", RptLns, GlobalValues.RptHdr, ref Srvinv, ref Tmp_Num);
                                        if (Srvinv.Length != GlobalValues.RptHdr.Length)
                                        {
                                            ReportUtilities.Rpt_Usg_Str(Qconn, "", RptLns[22], Stg, ref Srvinv, ref Tmp_Num, ref GlobalValues.RptHdr);
                                            ReportUtilities.Rpt_Usg_Str(Qconn, "", RptLns[17], Stg, ref Srvinv, ref Tmp_Num, ref GlobalValues.RptHdr);
                                        }
                                        ReportHdr3 = true;

                                    }

                                    Stg[1] = MBString.Str_Num_Val(LdgArg[6]).ToString();
                                    Stg[2] = LdgArg[7];
                                    Stg[3] = l_SrvInvStat;
                                    Stg[4] = MBString.Str_Fmt_Num(Tot_Chg, 0);
                                    Stg[5] = MBString.Str_Fmt_Num(Tot_Fin, 0);
                                    Stg[6] = MBString.Str_Fmt_Num(Tot_Pad, 0);
                                    ReportUtilities.Rpt_Usg_Str(Qconn, "srvinv.recnum,srvinv.invnum,srvinv*status,srvinv*invttl,srvinv.amtpad,srvinv.invbal", RptLns[18], Stg, ref Srvinv, ref Tmp_Num, ref GlobalValues.RptHdr);

                                    Usg = ReportUtilities.GetBottomDetailRows(RptLns[18] + GlobalValues.CrtLnf, Srvinv, ref bottom_index);

                                    ReportUtilities.CodedReportMiracleWorker(RptLns[18], Usg, mDrillDownController, ref bottom_index, "srvinv.recnum", "srvinv.recnum", "", "", false);
                                }
                            }
                        }
                    }

                    //- - - - - SRVINV lgrrecs missing LGRTRN entries . . .

                    Source = "srvinv.lgrrec,srvinv.recnum,srvinv.invnum,srvinv.status,srvinv.invttl,srvinv.invbal,srvinv.amtpad";
                    // Checks each client invoice's ledger record against the ledger. Fields: 1
                    // lgrrec, 2 recnum, 3 invnum, 4 status, 5 invttl, 6 invbal, 7 amtpad. In this
                    // pass, Tot_Pad holds invbal and Tot_Fin holds amtpad.
                    s_Srvinv = "Select " + Source + " from srvinv where srvinv.clnnum = " + Cln_Num.ToString() + " And srvinv.lgrrec >= " + n_Lgr_Rec.ToString();
                    LdgArg = new string[9];
                    RowData rwdta8 = MiddleMan_Extensions.ReadData(Qconn, s_Srvinv);
                    List<string> data8 = rwdta8.GetFieldData();
                    foreach (string data1 in data8)
                    {
                        LdgArg = MBString.ConvertToStringArray(data1);

                        System.Windows.Forms.Application.DoEvents();
                        if (PrintingStopLight.IsRed)
                        {
                            GlobalValues.RptHdr = "";
                            return;
                        }

                        Tot_Chg = MBString.Str_Num_Val(LdgArg[5]);
                        Tot_Pad = MBString.Str_Num_Val(LdgArg[6]);
                        Tot_Fin = MBString.Str_Num_Val(LdgArg[7]);
                        iSrvInvStat = (int)MBString.Str_Num_Val(LdgArg[4]);
                        l_SrvInvStat = GetServiceInvoiceStatus(LdgArg[4]);
                        l_Srvinv_Lgr_Rec = MBString.Str_Num_Val(LdgArg[1]);

                        Temp_Sql = "lgrtrn.lgrrec,lgrtrn.recnum,lgrtrn.srcnum,lgrtrn.status,lgtnln.dbtamt,lgtnln.crdamt";
                        // Finds the client's ledger lines on the invoice's ledger record. Fields:
                        // 1 lgrrec, 2 recnum, 3 srcnum, 4 status, 5 dbtamt, 6 crdamt.
                        SelStr = "Select " + Temp_Sql + " from lgtnln,lgrtrn,lgtnln inner join lgrtrn on lgtnln.recnum = lgrtrn.recnum where lgrtrn.lgrrec = " + l_Srvinv_Lgr_Rec.ToString() +
                            " And lgtnln.lgract = " + GlobalValues.LgrDed[2].ToString() + " And lgtnln.subact = " + Cln_Num.ToString();
                        arguments = new string[7];
                        RowData rwdta9 = MiddleMan_Extensions.ReadData(Qconn, SelStr);
                        List<string> data9 = rwdta9.GetFieldData();

                        // No lines means the invoice points at a ledger record with nothing posted
                        // to this client. The invoice is listed under the header built from
                        // RptLns[23] and RptLns[31].
                        if (data9.Count == 0)
                        {
                            if (!SrvinvMissingLedgerEntryReportHdr)
                            {
                                if (ReportHdr4 || ReportHdr6 || ReportHdr5 || ReportHdr3 || LedgerEntryMissingSrvInvReportHdr)
                                {
                                    ReportUtilities.Rpt_Usg_Str(Qconn, "", RptLns[11], Stg, ref Srvinv, ref Tmp_Num, ref GlobalValues.RptHdr);
                                }
                                GlobalValues.RptHdr = s_Hld + RptLns[23] + GlobalValues.CrtLnf + RptLns[31] + GlobalValues.CrtLnf;
                                ReportUtilities.Rpt_Wid_Orp(Qconn, "23,31,32", RptLns, GlobalValues.RptHdr, ref Srvinv, ref Tmp_Num);
                                if (Srvinv.Length != GlobalValues.RptHdr.Length)
                                {
                                    ReportUtilities.Rpt_Usg_Str(Qconn, "", RptLns[23], Stg, ref Srvinv, ref Tmp_Num, ref GlobalValues.RptHdr);
                                    ReportUtilities.Rpt_Usg_Str(Qconn, "", RptLns[31], Stg, ref Srvinv, ref Tmp_Num, ref GlobalValues.RptHdr);
                                }
                                SrvinvMissingLedgerEntryReportHdr = true;

                            }

                            Stg[1] = MBString.Str_Num_Val(LdgArg[2]).ToString();
                            Stg[2] = l_Srvinv_Lgr_Rec.ToString();
                            Stg[3] = LdgArg[3];
                            Stg[4] = l_SrvInvStat;
                            Stg[5] = MBString.Str_Fmt_Num(Tot_Chg, 0);
                            Stg[6] = MBString.Str_Fmt_Num(Tot_Fin, 0);
                            Stg[7] = MBString.Str_Fmt_Num(Tot_Pad, 0);
                            ReportUtilities.Rpt_Usg_Str(Qconn, "srvinv.recnum,srvinv*lgrrec,srvinv.invnum,srvinv*status,srvinv*invttl,srvinv.amtpad,srvinv.invbal", RptLns[32], Stg, ref Srvinv, ref Tmp_Num, ref GlobalValues.RptHdr);

                            Usg = ReportUtilities.GetBottomDetailRows(RptLns[32] + GlobalValues.CrtLnf, Srvinv, ref bottom_index);

                            ReportUtilities.CodedReportMiracleWorker(RptLns[32], Usg, mDrillDownController, ref bottom_index, "srvinv.recnum", "srvinv.recnum", "", "", false);
                        }
                        else
                        {
                            // Only the first ledger line is examined. If its source is not 22, the
                            // invoice is listed along with that line's record number, ledger
                            // status and source name.
                            arguments = MBString.ConvertToStringArray(data9[0]);
                            ledrcd_analysis = (int)MBString.Str_Num_Val(arguments[3]);
                            if (ledrcd_analysis != 22)
                            {
                                if (!LedgerEntryMissingSrvInvReportHdr)
                                {
                                    if (ReportHdr4 || ReportHdr6 || ReportHdr5 || ReportHdr3 || SrvinvMissingLedgerEntryReportHdr)
                                    {
                                        ReportUtilities.Rpt_Usg_Str(Qconn, "", RptLns[11], Stg, ref Srvinv, ref Tmp_Num, ref GlobalValues.RptHdr);
                                    }
                                    GlobalValues.RptHdr = s_Hld + RptLns[24] + GlobalValues.CrtLnf + RptLns[25] + GlobalValues.CrtLnf;
                                    ReportUtilities.Rpt_Wid_Orp(Qconn, "24,25,26", RptLns, GlobalValues.RptHdr, ref Srvinv, ref Tmp_Num);
                                    if (Srvinv.Length != GlobalValues.RptHdr.Length)
                                    {
                                        ReportUtilities.Rpt_Usg_Str(Qconn, "", RptLns[24], Stg, ref Srvinv, ref Tmp_Num, ref GlobalValues.RptHdr);
                                        ReportUtilities.Rpt_Usg_Str(Qconn, "", RptLns[25], Stg, ref Srvinv, ref Tmp_Num, ref GlobalValues.RptHdr);
                                    }
                                    LedgerEntryMissingSrvInvReportHdr = true;

                                }
                                Stg[1] = MBString.Str_Num_Val(LdgArg[2]).ToString();
                                Stg[2] = LdgArg[3];
                                Stg[3] = l_SrvInvStat;
                                Stg[4] = MBString.Str_Fmt_Num(Tot_Chg, 0);
                                Stg[5] = MBString.Str_Fmt_Num(Tot_Fin, 0);
                                Stg[6] = arguments[2];
                                Stg[7] = MBString.Str_Num_Val(LdgArg[1]).ToString();
                                Stg[8] = GetLedgerStatus(arguments[4]);
                                Stg[9] = MBString.Str_Num_Val(arguments[3]).ToString() + "-" + DataAccess.MiddleMan.GetField(Qconn, "source", "srcnme", MBString.Str_Num_Val(arguments[3]).ToString(), "recnum");
                                ReportUtilities.Rpt_Usg_Str(Qconn, "srvinv.recnum,srvinv.invnum,srvinv*status,srvinv*invttl,srvinv.amtpad,srvinv*glrrcd,srvinv*lgrrec,srvinv*glstat,srvinv*source", RptLns[26], Stg, ref Srvinv, ref Tmp_Num, ref GlobalValues.RptHdr);

                                Usg = ReportUtilities.GetBottomDetailRows(RptLns[26] + GlobalValues.CrtLnf, Srvinv, ref bottom_index);

                                ReportUtilities.CodedReportMiracleWorker(RptLns[26], Usg, mDrillDownController, ref bottom_index, "lgrtrn.recnum", "srvinv*glrrcd", "", "", true);


                                ReportUtilities.CodedReportMiracleWorker(RptLns[26], Usg, mDrillDownController, ref bottom_index, "srvinv.recnum", "srvinv.recnum", "", "", true);
                            }
                        }
                    }

                    Source = "srvinv.recnum,srvinv.invnum,srvinv.status,srvinv.lgrrec";
                    // Sorted by invoice record number, so rows sharing a recnum are adjacent.
                    // Fields: 1 recnum, 2 invnum, 3 status, 4 lgrrec.
                    s_Srvinv = "Select " + Source + " from srvinv where srvinv.clnnum = " + Cln_Num.ToString() + " And srvinv.lgrrec >= " + n_Lgr_Rec.ToString()
                        + " Order By srvinv.recnum";

                    arguments = new string[5];
                    RowData rwdta10 = MiddleMan_Extensions.ReadData(Qconn, s_Srvinv);
                    List<string> data10 = rwdta10.GetFieldData();
                    if (data10.Count > 0)
                    {
                        int i = 0;
                        while (i < data10.Count)
                        {
                            arguments = MBString.ConvertToStringArray(data10[i]);

                            System.Windows.Forms.Application.DoEvents();
                            if (PrintingStopLight.IsRed)
                            {
                                GlobalValues.RptHdr = "";
                                return;
                            }

                            // The grouping value here is the invoice record number. Stg is filled
                            // from the current row before the next row is read.
                            l_Srvinv_Lgr_Rec = MBString.Str_Num_Val(arguments[1]);
                            i_Lgr_Rec = l_Srvinv_Lgr_Rec;

                            while (l_Srvinv_Lgr_Rec == i_Lgr_Rec)
                            {
                                
                                Stg[1] = MBString.Str_Num_Val(arguments[1]).ToString();
                                Stg[2] = MBString.Str_Num_Val(arguments[4]).ToString();
                                Stg[3] = arguments[2];
                                Stg[4] = GetServiceInvoiceStatus(arguments[3]);
                                i++;
                                if (i == data10.Count) { i_Lgr_Rec = -1; }
                                else
                                {
                                    arguments = MBString.ConvertToStringArray(data10[i]);
                                    // When the next row has the same record number, the current
                                    // row and the next row are both written. The loop then
                                    // continues with the next row as current, so in a run of
                                    // three, the middle row prints twice.
                                    if (MBString.Str_Num_Val(arguments[1]) == i_Lgr_Rec)
                                    {
                                       if (!ReportHdr1)
                                        {
                                            if (ReportHdr4 || ReportHdr6 || ReportHdr5 || ReportHdr3 || SrvinvMissingLedgerEntryReportHdr || LedgerEntryMissingSrvInvReportHdr)
                                            {
                                                ReportUtilities.Rpt_Usg_Str(Qconn, "", RptLns[11], Stg, ref Srvinv, ref Tmp_Num, ref GlobalValues.RptHdr);
                                            }
                                            GlobalValues.RptHdr = s_Hld + RptLns[27] + GlobalValues.CrtLnf + RptLns[28] + GlobalValues.CrtLnf;
                                            ReportUtilities.Rpt_Wid_Orp(Qconn, "27,28,29", RptLns, GlobalValues.RptHdr, ref Srvinv, ref Tmp_Num);
                                            if (Srvinv.Length != GlobalValues.RptHdr.Length)
                                            {
                                                ReportUtilities.Rpt_Usg_Str(Qconn, "", RptLns[27], Stg, ref Srvinv, ref Tmp_Num, ref GlobalValues.RptHdr);
                                                ReportUtilities.Rpt_Usg_Str(Qconn, "", RptLns[28], Stg, ref Srvinv, ref Tmp_Num, ref GlobalValues.RptHdr);
                                            }
                                            ReportHdr1 = true;
                                        }
                                        ReportUtilities.Rpt_Usg_Str(Qconn, "srvinv.recnum,srvinv*lgrrec,srvinv.invnum,srvinv*status", RptLns[29], Stg, ref Srvinv, ref Tmp_Num, ref GlobalValues.RptHdr);

                                        Usg = ReportUtilities.GetBottomDetailRows(RptLns[29] + GlobalValues.CrtLnf, Srvinv, ref bottom_index);

                                        ReportUtilities.CodedReportMiracleWorker(RptLns[29], Usg, mDrillDownController, ref bottom_index, "srvinv.recnum", "srvinv.recnum", "", "", false);
                                        Stg[1] = MBString.Str_Num_Val(arguments[1]).ToString();
                                        Stg[2] = MBString.Str_Num_Val(arguments[4]).ToString();
                                        Stg[3] = arguments[2];
                                        Stg[4] = GetServiceInvoiceStatus(arguments[3]);
                                        ReportUtilities.Rpt_Usg_Str(Qconn, "srvinv.recnum,srvinv*lgrrec,srvinv.invnum,srvinv*status", RptLns[29], Stg, ref Srvinv, ref Tmp_Num, ref GlobalValues.RptHdr);

                                        Usg = ReportUtilities.GetBottomDetailRows(RptLns[29] + GlobalValues.CrtLnf, Srvinv, ref bottom_index);

                                        ReportUtilities.CodedReportMiracleWorker(RptLns[29], Usg, mDrillDownController, ref bottom_index, "srvinv.recnum", "srvinv.recnum", "", "", false);
                                    }
                                    else
                                    {
                                        // A different record number becomes the new comparison
                                        // value, which ends the inner loop, and the outer loop
                                        // resumes at that row.
                                        i_Lgr_Rec = MBString.Str_Num_Val(arguments[1]);
                                    }
                                }
                            }
                        }
                    }

                    Source = "srvinv.recnum,srvinv.invnum,srvinv.status,srvinv.lgrrec";
                    // Applies the same adjacent-row check as the previous pass, but sorted and
                    // grouped by lgrrec. It lists invoices that share a ledger record, under the
                    // header built from RptLns[30] and RptLns[28].
                    s_Srvinv = "Select " + Source + " from srvinv where srvinv.clnnum= " + Cln_Num.ToString() + " And srvinv.lgrrec >= " + n_Lgr_Rec.ToString()
                        + " Order By srvinv.lgrrec";
                    RowData rwdta11 = MiddleMan_Extensions.ReadData(Qconn, s_Srvinv);
                    List<string> data11 = rwdta11.GetFieldData();
                    if (data11.Count > 0)
                    {
                        int i = 0;
                        while (i < data11.Count)
                        {
                            arguments = MBString.ConvertToStringArray(data11[i]);
                            System.Windows.Forms.Application.DoEvents();
                            if (PrintingStopLight.IsRed)
                            {
                                GlobalValues.RptHdr = "";
                                return;
                            }

                            // Here the grouping value is lgrrec (field 4). Detail rows still use
                            // the column list and template of RptLns[29].
                            l_Srvinv_Lgr_Rec = MBString.Str_Num_Val(arguments[4]);
                            i_Lgr_Rec = l_Srvinv_Lgr_Rec;

                            while (l_Srvinv_Lgr_Rec == i_Lgr_Rec)
                            {
                                Stg[1] = MBString.Str_Num_Val(arguments[1]).ToString();
                                Stg[2] = MBString.Str_Num_Val(arguments[4]).ToString();
                                Stg[3] = arguments[2];
                                Stg[4] = GetServiceInvoiceStatus(arguments[3]);
                                i++;
                                if (i == data11.Count) { i_Lgr_Rec = -1; }
                                else
                                {
                                    arguments = MBString.ConvertToStringArray(data11[i]);
                                    if (MBString.Str_Num_Val(arguments[4]) == i_Lgr_Rec)
                                    {
                                        if (!ReportHdr2)
                                        {
                                            if (ReportHdr4 || ReportHdr6 || ReportHdr5 || ReportHdr3 || SrvinvMissingLedgerEntryReportHdr || LedgerEntryMissingSrvInvReportHdr || ReportHdr1)
                                            {
                                                ReportUtilities.Rpt_Usg_Str(Qconn, "", RptLns[11], Stg, ref Srvinv, ref Tmp_Num, ref GlobalValues.RptHdr);
                                            }
                                            GlobalValues.RptHdr = s_Hld + RptLns[30] + GlobalValues.CrtLnf + RptLns[28] + GlobalValues.CrtLnf;
                                            ReportUtilities.Rpt_Wid_Orp(Qconn, "30,28,29", RptLns, GlobalValues.RptHdr, ref Srvinv, ref Tmp_Num);
                                            if (Srvinv.Length != GlobalValues.RptHdr.Length)
                                            {
                                                ReportUtilities.Rpt_Usg_Str(Qconn, "", RptLns[30], Stg, ref Srvinv, ref Tmp_Num, ref GlobalValues.RptHdr);
                                                ReportUtilities.Rpt_Usg_Str(Qconn, "", RptLns[28], Stg, ref Srvinv, ref Tmp_Num, ref GlobalValues.RptHdr);
                                            }
                                            ReportHdr2 = true;
                                        }
                                        ReportUtilities.Rpt_Usg_Str(Qconn, "srvinv.recnum,srvinv*lgrrec,srvinv.invnum,srvinv*status", RptLns[29], Stg, ref Srvinv, ref Tmp_Num, ref GlobalValues.RptHdr);

                                        Usg = ReportUtilities.GetBottomDetailRows(RptLns[29] + GlobalValues.CrtLnf, Srvinv, ref bottom_index);

                                        ReportUtilities.CodedReportMiracleWorker(RptLns[29], Usg, mDrillDownController, ref bottom_index, "srvinv.recnum", "srvinv.recnum", "", "", false);
                                        Stg[1] = MBString.Str_Num_Val(arguments[1]).ToString();
                                        Stg[2] = MBString.Str_Num_Val(arguments[4]).ToString();
                                        Stg[3] = arguments[2];
                                        Stg[4] = GetServiceInvoiceStatus(arguments[3]);
                                        ReportUtilities.Rpt_Usg_Str(Qconn, "srvinv.recnum,srvinv*lgrrec,srvinv.invnum,srvinv*status", RptLns[29], Stg, ref Srvinv, ref Tmp_Num, ref GlobalValues.RptHdr);

                                        Usg = ReportUtilities.GetBottomDetailRows(RptLns[29] + GlobalValues.CrtLnf, Srvinv, ref bottom_index);

                                        ReportUtilities.CodedReportMiracleWorker(RptLns[29], Usg, mDrillDownController, ref bottom_index, "srvinv.recnum", "srvinv.recnum", "", "", false);
                                    }
                                    else
                                    {
                                        i_Lgr_Rec = MBString.Str_Num_Val(arguments[4]);
                                    }
                                }
                            }
                        }
                    }

                    // Closes the report buffer once every pass is done. The report header is then
                    // put back to what it was before the run.
                    ReportUtilities.Rpt_End_Rpt(Qconn, ref Srvinv);
                    GlobalValues.RptHdr = s_Hld;
                }
            }
            catch (ZalriRix.ReportManager.CustomErrorException ex)
            {
                // Custom and no-records errors are logged and passed on unchanged, so the caller
                // still sees their own type.
                Sage.Diagnostics.Log.Exception(ex, String.Empty, "");
                throw ex;
            }
            catch(ZalriRix.ReportManager.NoRecordsFoundException ex)
            {
                 Sage.Diagnostics.Log.Exception(ex, String.Empty, "");
                 throw ex;
            }
            catch (Exception ex)
            {
                // Any other failure is logged, then replaced by a CustomErrorException whose
                // message names this report and carries the original message.
                Sage.Diagnostics.Log.Exception(ex, String.Empty, "");
                throw new CustomErrorException("Error in Rpt01060023. " + ex.Message);
            }
        }
    }
    #endregion
}
