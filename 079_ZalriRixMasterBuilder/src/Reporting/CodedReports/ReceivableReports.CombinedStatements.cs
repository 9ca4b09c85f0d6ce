/*
 * Prints combined receivable statements for each client the report query returns, merging the
 * client's open service invoices and contract invoices into one list sorted by invoice date and
 * then by due date. For each client row, two invoice queries fill parallel 1-based arrays holding
 * the line text, invoice dates and due dates. Each entry is printed through the report utilities
 * together with its payment lines, followed by a totals line whose sum formulas use the cell
 * identifiers returned by GetLastReportGUIDs. When finance charges are to be posted, the client
 * loop runs twice: a first pass that only posts charges and a second pass that prints. Shared
 * state lives in the global report values, and PrintingStopLight.IsRed is set to stop printing; a
 * single-client run can also email the statement and record it as a clndoc row.
 */
using System;
using System.Collections.Generic;
using ZalriRix.DataAccess;

namespace ZalriRix.MasterBuilder.Reporting.CodedReports
{
    /// <summary>
    /// The class ReceivableReports.
    /// </summary>
    public partial class ReceivableReports
    {
        /// <summary>
        /// Rpt03040024s the specified rpt lns.
        /// </summary>
        /// <param name="RptLns">The rpt lns.</param>
        public static void Rpt03040024(string[] RptLns, bool postFinanceCharge, decimal recordNumberToEmail, List<SelectedEmailStatement> selectedStatementsData, List<StatementData> statementsData, ref List<decimal> clientsExcludeFinanceCharge, StatementSettings statementSettings = null)
        {
            // This one connection serves every query and lookup in the method and is disposed on
            // every return path. The email logging further down opens a separate connection of its
            // own.
            using (var conn = DatabaseConnection.singleton.Database.CreateConnection())
            {
                // Cln is the current client's record number, read from column 1 of each row of the
                // main query.
                decimal Cln;
                int tmpNmb = 0;
                decimal subAct = 0;
                // ctx is the running position value passed by ref into every print call. prtPge
                // keeps the value reached after the header rows, so ctx can be reset to it after
                // each client.
                int ctx = 0, prtPge = 0, prtLne = 0;
                string chkFld = string.Empty;

                string fldLst = "", tmpStg = "";
                Cln = 0;
                int maxPge = 0, cntAdj = 0;
                string docDue = "";
                string rptStr = "", chkSQL = "";
                int fldPze = 0;
                string vreList = string.Empty;
                string strCln = string.Empty;
                int cntJob = 0;
                // finGrp, finDpt and finIncAct come from the finance-charge service type row.
                // finAct is the sub-account found for finIncAct, and it only decides whether a
                // department is required.
                decimal finGrp = 0, finDpt = 0, finIncAct = 0;
                int finAct = 0;
                string adjAtx = string.Empty, adjCpp = string.Empty, adjInt = string.Empty;
                // flgNme counts the invoices gathered for the current client across both sources,
                // and it is the highest used index of flgAmt, flgDue and flgPrd.
                int flgNme = 0, flgNne = 0, fldCnt = 0, svDtaCdo = 0, crDtaCdo = 0;
                string cx = string.Empty, cp = string.Empty;
                string[] adjCmt = null;
                // flgAmt, flgDue and flgPrd are parallel 1-based arrays with index 0 unused, and
                // they grow by one slot per invoice. They start with length 1, so the first
                // invoice lands at index 1.
                string[] flgAmt = new string[1];
                string[] flgDue = new string[1];
                string[] flgPrd = new string[1];
                // From index 1, tmpAmt collects the distinct job numbers of the client's contract
                // invoices; these are the jobs charged in the posting pass.
                decimal[] tmpAmt = new decimal[1];
                // prtPmt is never changed, so Statement_Prt_Pmt always receives true.
                bool prtPmt = true;

                // finLst selects the pass: -1 means the current pass only posts finance charges,
                // and 0 means it prints. Starting at -1 makes the outer loop run once to post and
                // once more to print.
                int finLst = 0;
                if (postFinanceCharge == true)
                {
                    finLst = -1;
                }

                // Get Proper SQL Fields
                fldLst = GlobalConstants.AllFld;
                // The base field list is extended with the service and contract invoice columns.
                // The RptCk flags then add ending balances (RptCk1), due dates plus finance and
                // contact data (RptCk2), and payment columns (RptCk4).
                fldLst = fldLst + ",srvinv.status,srvinv.clnnum,srvinv.invnum,srvinv.invdte,srvinv.duedte,srvinv.dscrpt,srvinv.ordnum,srvinv.invttl,srvinv.amtpad,srvinv.invbal,srvinv.recnum";
                fldLst = fldLst + ",actrec.recnum,acrinv.status,acrinv.invnum,acrinv.invdte,acrinv.duedte,acrinv.dscrpt,acrinv.jobnum,acrinv.invttl,acrinv.amtpad,acrinv.invbal,acrinv.recnum,actrec.jobnme";
                if (ZalriRix.ReportManager.GlobalValues.RptCk1 == 1)
                {
                    // With RptCk1 set, the client and job ending balances are requested; the
                    // invoice queries below filter on the same endbal columns.
                    fldLst = fldLst + ",reccln.endbal,actrec.endbal";
                }
                if (ZalriRix.ReportManager.GlobalValues.RptCk2 == 1)
                {
                    fldLst = fldLst + ",srvinv.duedte,srvinv.invttl,srvinv.amtpad,srvinv.dsctkn,reccln.finrte,lgract.recnum,lgract.subact,clncnt.cntnme,clncnt.phnnum,reccln.addrs1,reccln.addrs2,reccln.ctynme,reccln.state_,reccln.zipcde,reccln.duetrm";
                    fldLst = fldLst + ",acrinv.duedte,acrinv.invttl,acrinv.amtpad,acrinv.dsctkn,acrinv.retain,actrec.duedte,actrec.dscdte";
                }
                if (ZalriRix.ReportManager.GlobalValues.RptCk4 == 1)
                {
                    fldLst = fldLst + ",srvinv.amtpad,srvinv.dsctkn,srvpmt.chknum,srvpmt.chkdte,srvpmt.dsctkn,srvpmt.aplcrd,srvpmt.amount,srvpmt.recnum";
                    fldLst = fldLst + ",acrinv.amtpad,acrinv.dsctkn,acrpmt.chknum,acrpmt.chkdte,acrpmt.dsctkn,acrpmt.aplcrd,acrpmt.amount,acrpmt.recnum";
                }

                // Calculated fields and where-clause fields are appended so that Rpt_Chk_Scr
                // checks every field the report can reference.
                fldLst = fldLst + VELNENIX.ReportManager.StandardReports.Rpt_Fld_Clc(); // including any calculated fields required for the report
                tmpStg = VELNENIX.ReportManager.StandardReports.Rpt_Whr_Fld(); // Including where clause fields here so you don't get "Field number: 0: is not valid." error
                fldLst = fldLst + tmpStg;
                // A result of -1 stops the report before any query runs, with the stop light
                // turned red so the caller sees that printing failed.
                if (ZalriRix.ReportManager.StandardReports.Rpt_Chk_Scr(ref fldLst) == -1) // checking for any script errors before running the report
                {
                    ZalriRix.PrintingUtilities.PrintingStopLight.IsRed = true;
                    return;
                }

                // On a refresh the existing variable data is kept. Otherwise slot 1 takes StmDte,
                // or today's date from CurDte when StmDte is empty or only spaces, and slot 2
                // copies slot 1. VarDta is later passed to the finance posting methods.
                if (!ZalriRix.PrintingUtilities.PrintingStopLight.IsRefresh)
                {
                    VELNENIX.ReportManager.GlobalValues.VarDta[1] = StmDte;
                    if (VELNENIX.ReportManager.GlobalValues.VarDta[1].TrimStart().Length == 0)
                    {
                        VELNENIX.ReportManager.GlobalValues.VarDta[1] = ZalriRix.DateUtilities.MBDate.CurDte();
                    }
                    VELNENIX.ReportManager.GlobalValues.VarDta[2] = VELNENIX.ReportManager.GlobalValues.VarDta[1];
                }

                if (ZalriRix.ReportManager.GlobalValues.RptSql.ToUpper().IndexOf("WHERE") >= 0)
                {
                    chkSQL = " And ";
                }
                else
                {
                    chkSQL = " Where reccln.recnum > 0";
                }

                // Check to see if you need to update any Finance charge calculations
                if (ZalriRix.ReportManager.GlobalValues.RptCk2 == 1)
                {
                    // Finance settings are read only when RptCk2 is on. The service type is
                    // matched by the text "FINANCE CHARGE" padded to 20 characters by Str_Pad_Wrd.
                    strCln = ZalriRix.StringUtilities.MBString.Str_Pad_Wrd("FINANCE CHARGE", 20, false);
                    chkFld = VELNENIX.DataAccess.MiddleMan.GetField(conn, "srvtyp", "recnum,dptmnt,ntxinc", strCln, "typnme");
                    // The lookup returns the three requested columns joined by tabs, and each
                    // Str_Nxt_Str call takes the first remaining piece. The order recnum, dptmnt,
                    // ntxinc therefore fills finGrp, finDpt and finIncAct in turn.
                    finGrp = VELNENIX.StringUtilities.MBString.Str_Num_Val(VELNENIX.StringUtilities.MBString.Str_Nxt_Str(1, ref chkFld, "\t"));
                    finDpt = VELNENIX.StringUtilities.MBString.Str_Num_Val(VELNENIX.StringUtilities.MBString.Str_Nxt_Str(1, ref chkFld, "\t"));
                    finIncAct = VELNENIX.StringUtilities.MBString.Str_Num_Val(VELNENIX.StringUtilities.MBString.Str_Nxt_Str(1, ref chkFld, "\t"));
                    // An income account of 0 skips these checks. If the account's sub-account is
                    // 0, the department is cleared. If the sub-account is non-zero and the
                    // department is 0, the user is told the finance charge type has no department
                    // and the report stops with IsRed.
                    if (finIncAct > 0)
                    {
                        finAct = (int)VELNENIX.StringUtilities.MBString.Str_Num_Val(VELNENIX.DataAccess.MiddleMan.GetField(conn, "lgract", "subact", finIncAct.ToString(), "recnum"));
                        if (finAct == 0)
                        {
                            finDpt = 0;
                        }
                        else
                        {
                            if (finDpt == 0)
                            {
                                ZalriRix.Messaging.MBMessageBox.mbMsgBox("Unable to calculate finance charges. Service Invoice Type ''" + finGrp.ToString() + " - Finance Charge'' is missing a Department. To resolve this problem, see the Help topic ''Setting up finance charges for service work''.");
                                ZalriRix.PrintingUtilities.PrintingStopLight.IsRed = true;
                                return;
                            }
                        }
                    }
                }

                {
                    // The base query comes from RptSql. For an emailed statement the client's
                    // record number is added as a filter, joined with And when the text contains "
                    // where " in any letter case and with Where otherwise. Example: "Select ...
                    // from reccln" with record 57 becomes "Select ... from reccln Where
                    // reccln.recnum = 57 order by reccln.recnum".
                    var where = VELNENIX.ReportManager.GlobalValues.RptSql;

                    if (recordNumberToEmail > 0)
                    {
                        if (where.ToLower().Contains(" where "))
                        {
                            where += " And reccln.recnum = " + recordNumberToEmail;
                        }
                        else
                        {
                            where += " Where reccln.recnum = " + recordNumberToEmail;
                        }
                    }

                    // Client loop(don't know how to say loop in C#) we need to sort by the client number so it's easier for the end user to find each client
                    rptStr = where + " order by reccln.recnum";
                }

                // Options 2 and 3 replace the header with fixed four-row layouts. Option 2 shows
                // Job/Work Order, Amount and Balance. Option 3 drops the job column and shows
                // Amount, Paid/Credit and Balance. Option 1 keeps whatever RptHdr already holds.
                if (ZalriRix.ReportManager.GlobalValues.RptOpt == 2)
                {
                    ZalriRix.ReportManager.GlobalValues.RptHdr = "0\tHeading\t8\tLine,7,1,712,0,Left\tArial,9,False,False,False,Color [Black],Color [White],\t\t0,#|###|###|##0.00,False,False,False,Solid,1,\t" + ZalriRix.ReportManager.GlobalValues.CrtLnf + ZalriRix.ReportManager.GlobalValues.CrtLnf;
                    ZalriRix.ReportManager.GlobalValues.RptHdr = ZalriRix.ReportManager.GlobalValues.RptHdr + "1\tHeading\t16\tText,0,0,63,16,Left\tArial,10,False,True,False,Color[Black],Color[White],\tInvoice#\t0,,False,False,False,Solid,0,\tText,0,139,62,16,Left\t\tInv Date\t0,,False,False,False,Solid,0,\tText,0,205,66,16,Left\t\tDue Date\t0,,False,False,False,Solid,0,\tText,0,271,78,16,Left\t\tDescription\t0,,False,False,False,Solid,0,\tText,0,424,102,16,Left\t\tJob/Work Order\t0,,False,False,False,Solid,0,\tText,0,570,60,16,Right\t\tAmount\t0,,False,False,False,Solid,0,\tText,0,655,58,16,Right\t\tBalance\t0,,False,False,False,Solid,0,\t" + ZalriRix.ReportManager.GlobalValues.CrtLnf + ZalriRix.ReportManager.GlobalValues.CrtLnf;
                    ZalriRix.ReportManager.GlobalValues.RptHdr = ZalriRix.ReportManager.GlobalValues.RptHdr + "2\tHeading\t8\tLine,7,1,713,0,Left\tArial,10,False,True,False,Color[Black],Color[White],\t\t0,,False,False,False,Solid,1,\t" + ZalriRix.ReportManager.GlobalValues.CrtLnf + ZalriRix.ReportManager.GlobalValues.CrtLnf;
                    ZalriRix.ReportManager.GlobalValues.RptHdr = ZalriRix.ReportManager.GlobalValues.RptHdr + "3\tHeading\t8" + ZalriRix.ReportManager.GlobalValues.CrtLnf + ZalriRix.ReportManager.GlobalValues.CrtLnf;
                }
                else if (ZalriRix.ReportManager.GlobalValues.RptOpt == 3)
                {
                    ZalriRix.ReportManager.GlobalValues.RptHdr = "0\tHeading\t8\tLine,7,1,712,0,Left\tArial,9,False,False,False,Color [Black],Color [White],\t\t0,#|###|###|##0.00,False,False,False,Solid,1,\t" + ZalriRix.ReportManager.GlobalValues.CrtLnf + ZalriRix.ReportManager.GlobalValues.CrtLnf;
                    ZalriRix.ReportManager.GlobalValues.RptHdr = ZalriRix.ReportManager.GlobalValues.RptHdr + "1\tHeading\t16\tText,0,0,63,16,Left\tArial,10,False,True,False,Color[Black],Color[White],\tInvoice#\t0,,False,False,False,Solid,0,\tText,0,139,62,16,Left\t\tInv Date\t0,,False,False,False,Solid,0,\tText,0,205,66,16,Left\t\tDue Date\t0,,False,False,False,Solid,0,\tText,0,271,78,16,Left\t\tDescription\t0,,False,False,False,Solid,0,\tText,0,487,60,16,Right\t\tAmount\t0,,False,False,False,Solid,0,\tText,0,555,75,16,Right\t\tPaid/Credit\t0,,False,False,False,Solid,0,\tText,0,655,58,16,Right\t\tBalance\t0,,False,False,False,Solid,0,\t" + ZalriRix.ReportManager.GlobalValues.CrtLnf + ZalriRix.ReportManager.GlobalValues.CrtLnf;
                    ZalriRix.ReportManager.GlobalValues.RptHdr = ZalriRix.ReportManager.GlobalValues.RptHdr + "2\tHeading\t8\tLine,7,1,713,0,Left\tArial,10,False,True,False,Color[Black],Color[White],\t\t0,,False,False,False,Solid,1,\t" + ZalriRix.ReportManager.GlobalValues.CrtLnf + ZalriRix.ReportManager.GlobalValues.CrtLnf;
                    ZalriRix.ReportManager.GlobalValues.RptHdr = ZalriRix.ReportManager.GlobalValues.RptHdr + "3\tHeading\t8" + ZalriRix.ReportManager.GlobalValues.CrtLnf + ZalriRix.ReportManager.GlobalValues.CrtLnf;
                }

                // cx and cp both start as the header text. cx is passed by ref to the print calls,
                // while cp is consumed by the loop below.
                cx = VELNENIX.ReportManager.GlobalValues.RptHdr;
                cp = VELNENIX.ReportManager.GlobalValues.RptHdr;
                // clnFlg and jobFlg are sized 4 so that indexes 1 to 3 can hold one identifier per
                // numeric column.
                string[] clnFlg = new string[4];
                string[] jobFlg = new string[4];
                bool chkDue = false;

                // ctx adds the number read at tab position 3 of each header row, and the CrtLnf
                // call advances cp past that row until cp is empty. The built headers hold 8, 16,
                // 8 and 8 there, so ctx and prtPge end at 40.
                while (cp.Length > 0)
                {
                    ctx = (int)(ctx + VELNENIX.StringUtilities.MBString.Str_Num_Val(VELNENIX.StringUtilities.MBString.Str_Nxt_Str(3, ref cp, "\t")));
                    prtPge = ctx;
                    tmpStg = VELNENIX.StringUtilities.MBString.Str_Nxt_Str(2, ref cp, GlobalConstants.CrtLnf);
                }

                // Read in a service / contractor line from the database
                while (true)
                {
                    // The out argument replaces fldLst with the field list of this query, and
                    // fldPze counts its fields as commas plus one. GlbFld receives the same list
                    // for the print utilities.
                    var rowData = conn.ReadData(rptStr, false, out fldLst, false, false);
                    var readResults = rowData.GetFieldData();
                    maxPge = readResults.Count;
                    fldPze = VELNENIX.StringUtilities.MBString.Str_Ins_Cnt(fldLst, ",") + 1;
                    string[] chkAry = new string[fldPze + 1];
                    VELNENIX.ReportManager.GlobalValues.GlbFld = fldLst;
                    // An empty client result shows a message and stops the report with IsRed.
                    if (maxPge == 0)
                    {
                        VELNENIX.Messaging.MBMessageBox.mbMsgBox("No matching records found!");
                        ZalriRix.PrintingUtilities.PrintingStopLight.IsRed = true;
                        return;
                    }

                    // rowArgs holds one printed invoice line at indexes 1 to 8; index 0 stays
                    // unused.
                    string[] rowArgs = new string[9];

                    foreach (var readResult in readResults)
                    {
                        chkAry = VELNENIX.StringUtilities.MBString.ConvertToStringArray(readResult);

                        // DoEvents lets the UI run so that a stop request can set IsRed. The
                        // report then returns at once without any more output.
                        System.Windows.Forms.Application.DoEvents();
                        if (ZalriRix.PrintingUtilities.PrintingStopLight.IsRed)
                        {
                            return;
                        }

                        // GlbDta receives the client row at indexes 1 through the upper bound of
                        // chkAry, leaving index 0 empty, so report fields can read the current
                        // client.
                        VELNENIX.ReportManager.GlobalValues.GlbDta = new string[chkAry.GetUpperBound(0) + 1];
                        for (prtLne = 1; prtLne <= chkAry.GetUpperBound(0); prtLne++)
                        {
                            VELNENIX.ReportManager.GlobalValues.GlbDta[prtLne] = chkAry[prtLne];
                        }
                        Cln = VELNENIX.StringUtilities.MBString.Str_Num_Val(chkAry[1]);

                        // In a run for all clients that supplies statementsData, clients already
                        // in that list are skipped and ctx is reset. If the list has as many
                        // entries as the query returned rows, the run stops with IsRed instead of
                        // skipping.
                        if (recordNumberToEmail == 0 && statementsData != null)
                        {
                            if (statementsData.Exists(x => x.ClientNumber == Cln))
                            {
                                if (statementsData.Count == maxPge)
                                {
                                    ZalriRix.PrintingUtilities.PrintingStopLight.IsRed = true;
                                    return;
                                }

                                ctx = 0;
                                chkAry = new string[chkAry.GetUpperBound(0) + 1];
                                continue;
                            }
                        }

                        /* <THING 1:Service Processing For Cur. Recevable> */
                        vreList = "srvinv.invnum,srvinv.invdte,srvinv.duedte,srvinv.dscrpt,srvinv.ordnum,srvinv.invttl,srvinv.amtpad,srvinv.invbal,srvinv.recnum";
                        // Service invoices are read with status below 4, or below 5 when RptCk3 is
                        // set, which also takes status 4. With RptCk1 set, rows come back only
                        // when the client's ending balance is non-zero. Rows are ordered by
                        // invoice date and then due date.
                        if (ZalriRix.ReportManager.GlobalValues.RptCk3 == 1)
                        {
                            if (ZalriRix.ReportManager.GlobalValues.RptCk1 == 1)
                            {
                                chkSQL = "Select " + vreList + " from srvinv,reccln,srvinv inner join reccln on srvinv.clnnum = reccln.recnum where srvinv.clnnum = " + Cln.ToString() + " And srvinv.status < 5";
                                chkSQL += " And reccln.endbal <> 0 order by srvinv.invdte, srvinv.duedte";
                            }
                            else
                            {
                                chkSQL = "Select " + vreList + " from srvinv where srvinv.clnnum = " + Cln.ToString() + " And srvinv.status < 5";
                                chkSQL += " order by srvinv.invdte, srvinv.duedte";
                            }
                        }
                        else
                        {
                            if (ZalriRix.ReportManager.GlobalValues.RptCk1 == 1)
                            {
                                chkSQL = "Select " + vreList + " from srvinv,reccln,srvinv inner join reccln on srvinv.clnnum = reccln.recnum where srvinv.clnnum = " + Cln.ToString() + " And srvinv.status < 4";
                                chkSQL += " And reccln.endbal <> 0 order by srvinv.invdte, srvinv.duedte";
                            }
                            else
                            {
                                chkSQL = "Select " + vreList + " from srvinv where srvinv.clnnum = " + Cln.ToString() + " And srvinv.status < 4";
                                chkSQL += " order by srvinv.invdte, srvinv.duedte";
                            }
                        }
                        // The code reads indexes 1 to 9 of each converted row, which are the nine
                        // selected columns in their listed order.
                        string[] vreAry = new string[10];

                        var svRowData = conn.ReadData(chkSQL);
                        var svReadResults = svRowData.GetFieldData();

                        // New one-slot arrays for each client keep the previous client's invoices
                        // out of this client's list.
                        flgAmt = new string[1];
                        flgDue = new string[1];
                        flgPrd = new string[1];
                        tmpAmt = new decimal[1];

                        flgNme = 0;
                        foreach (var svReadResult in svReadResults)
                        {
                            vreAry = VELNENIX.StringUtilities.MBString.ConvertToStringArray(svReadResult);

                            // Each row grows the three arrays by one slot, copying the old
                            // entries. After n invoices the arrays have length n + 1, and index n
                            // holds the newest.
                            flgNme = flgNme + 1;
                            string[] svDtaPmt = new string[flgNme + 1];
                            Array.Copy(flgAmt, svDtaPmt, Math.Min(flgAmt.Length, svDtaPmt.Length));
                            flgAmt = svDtaPmt;
                            string[] svDtaAtx = new string[flgNme + 1];
                            Array.Copy(flgDue, svDtaAtx, Math.Min(flgDue.Length, svDtaAtx.Length));
                            flgDue = svDtaAtx;
                            string[] svDtaFlg = new string[flgNme + 1];
                            Array.Copy(flgPrd, svDtaFlg, Math.Min(flgPrd.Length, svDtaFlg.Length));
                            flgPrd = svDtaFlg;

                            adjInt = "";
                            for (svDtaCdo = 1; svDtaCdo <= 9; svDtaCdo++)
                            {
                                flgAmt[flgNme] = flgAmt[flgNme] + adjInt + vreAry[svDtaCdo];
                                adjInt = "\t";
                            }
                            flgAmt[flgNme] = flgAmt[flgNme] + ZalriRix.StringUtilities.MBString.CHR165 + "SR";
                            // The invoice date and due date are kept apart from the line text to
                            // serve as sort keys.
                            flgPrd[flgNme] = vreAry[2]; // invdte
                            flgDue[flgNme] = vreAry[3]; // duedte
                            // A service invoice missing either date stops the whole report, and
                            // the message names its record number from column 9.
                            if (flgPrd[flgNme].Length == 0 || flgDue[flgNme].Length == 0)
                            {
                                ZalriRix.Messaging.MBMessageBox.mbMsgBox("Missing date on service invoice record# " + vreAry[9]);
                                ZalriRix.PrintingUtilities.PrintingStopLight.IsRed = true;
                                return;
                            }
                        }
                        /* </THING 1> */

                        /* <THING 2:Contract Processing For Cur. Recevable> */
                        vreList = "acrinv.invnum,acrinv.invdte,acrinv.duedte,acrinv.dscrpt,acrinv.jobnum,acrinv.invttl,acrinv.amtpad,acrinv.invbal,acrinv.recnum";
                        if (ZalriRix.ReportManager.GlobalValues.RptCk3 == 1)
                        {
                            // Contract invoices are found through jobs (actrec) belonging to the
                            // client. The same status rule applies on RptCk3, and with RptCk1 set
                            // only jobs with a non-zero ending balance are included.
                            chkSQL = "Select " + vreList + " from acrinv,actrec,acrinv inner join actrec on acrinv.jobnum = actrec.recnum where actrec.clnnum = " + Cln.ToString() + " And acrinv.status < 5";
                            if (ZalriRix.ReportManager.GlobalValues.RptCk1 == 1)
                            {
                                chkSQL += " And actrec.endbal <> 0 order by acrinv.invdte, acrinv.duedte";
                            }
                            else
                            {
                                chkSQL += " order by acrinv.invdte, acrinv.duedte";
                            }
                        }
                        else
                        {
                            chkSQL = "Select " + vreList + " from acrinv,actrec,acrinv inner join actrec on acrinv.jobnum = actrec.recnum where actrec.clnnum = " + Cln.ToString() + " And acrinv.status < 4";
                            if (ZalriRix.ReportManager.GlobalValues.RptCk1 == 1)
                            {
                                chkSQL += " And actrec.endbal <> 0 order by acrinv.invdte, acrinv.duedte";
                            }
                            else
                            {
                                chkSQL += " order by acrinv.invdte, acrinv.duedte";
                            }
                        }
                        vreAry = new string[10];

                        var crowData = conn.ReadData(chkSQL);
                        var creadResults = crowData.GetFieldData();
                        // cntJob is the number of numeric columns printed per line and summed in
                        // the totals. It is 3 (amount, paid, balance), or 2 for option 2, which
                        // prints no paid column.
                        cntJob = 3;
                        if (ZalriRix.ReportManager.GlobalValues.RptOpt == 2)
                        {
                            cntJob = 2;
                        }

                        foreach (var creadResult in creadResults)
                        {
                            vreAry = VELNENIX.StringUtilities.MBString.ConvertToStringArray(creadResult);

                            // Contract rows carry on numbering after the service rows, so both
                            // sources share one set of arrays.
                            flgNme = flgNme + 1;
                            string[] crDtaPmt = new string[flgNme + 1];
                            Array.Copy(flgAmt, crDtaPmt, Math.Min(flgAmt.Length, crDtaPmt.Length));
                            flgAmt = crDtaPmt;
                            string[] cDtaAtx = new string[flgNme + 1];
                            Array.Copy(flgDue, cDtaAtx, Math.Min(flgDue.Length, cDtaAtx.Length));
                            flgDue = cDtaAtx;
                            string[] crDtaFlg = new string[flgNme + 1];
                            Array.Copy(flgPrd, crDtaFlg, Math.Min(flgPrd.Length, crDtaFlg.Length));
                            flgPrd = crDtaFlg;

                            adjInt = "";
                            for (crDtaCdo = 1; crDtaCdo <= 9; crDtaCdo++)
                            {
                                flgAmt[flgNme] = flgAmt[flgNme] + adjInt + vreAry[crDtaCdo];
                                adjInt = "\t";
                            }
                            // The "AR" tag marks the entry as a contract invoice. The date check
                            // below applies to these rows just as it does to service rows.
                            flgAmt[flgNme] = flgAmt[flgNme] + ZalriRix.StringUtilities.MBString.CHR165 + "AR";
                            flgPrd[flgNme] = vreAry[2]; // invdte
                            flgDue[flgNme] = vreAry[3]; // duedte
                            if (flgPrd[flgNme].Length == 0 || flgDue[flgNme].Length == 0)
                            {
                                ZalriRix.Messaging.MBMessageBox.mbMsgBox("Missing date on contract invoice record# " + vreAry[9]);
                                ZalriRix.PrintingUtilities.PrintingStopLight.IsRed = true;
                                return;
                            }
                        }
                        /* </THING 2> */

                        if (flgNme > 1)
                        {
                            // Sorting runs only with two or more invoices. This pass is a
                            // gnome-style sort on invoice date: the index moves forward while
                            // adjacent pairs are in order and steps back after a swap, never below
                            // 2. All three arrays swap together, so each index keeps its own
                            // invoice.
                            crDtaCdo = 2;
                            while (crDtaCdo < flgPrd.GetUpperBound(0) + 1)
                            {
                                // Example with Date2Num values 3, 1, 2: index 2 swaps them to 1,
                                // 3, 2 and stays at 2. Then 3 against 1 is in order, so the index
                                // moves to 3. Next 2 before 3 swaps them to 1, 2, 3 and the index
                                // steps back to 2. Indexes 3 and 4 then end the loop.
                                if (ZalriRix.DateUtilities.MBDate.Date2Num(flgPrd[crDtaCdo]) < ZalriRix.DateUtilities.MBDate.Date2Num(flgPrd[crDtaCdo - 1]))
                                {
                                    ZalriRix.StringUtilities.MBString.Str_Swp_Str(ref flgPrd[crDtaCdo], ref flgPrd[crDtaCdo - 1]);
                                    ZalriRix.StringUtilities.MBString.Str_Swp_Str(ref flgDue[crDtaCdo], ref flgDue[crDtaCdo - 1]);
                                    ZalriRix.StringUtilities.MBString.Str_Swp_Str(ref flgAmt[crDtaCdo], ref flgAmt[crDtaCdo - 1]);
                                    if (crDtaCdo > 2)
                                    {
                                        crDtaCdo = crDtaCdo - 1;
                                    }
                                }
                                else
                                {
                                    crDtaCdo = crDtaCdo + 1;
                                }
                            }
                            // The second pass reorders only neighbours that share an invoice date,
                            // putting the earlier due date first. Pairs with different invoice
                            // dates stay where the first pass put them.
                            crDtaCdo = 2;
                            while (crDtaCdo < flgDue.GetUpperBound(0) + 1)
                            {
                                if (ZalriRix.DateUtilities.MBDate.Date2Num(flgPrd[crDtaCdo]) == ZalriRix.DateUtilities.MBDate.Date2Num(flgPrd[crDtaCdo - 1]))
                                {
                                    if (ZalriRix.DateUtilities.MBDate.Date2Num(flgDue[crDtaCdo]) < ZalriRix.DateUtilities.MBDate.Date2Num(flgDue[crDtaCdo - 1]))
                                    {
                                        ZalriRix.StringUtilities.MBString.Str_Swp_Str(ref flgPrd[crDtaCdo], ref flgPrd[crDtaCdo - 1]);
                                        ZalriRix.StringUtilities.MBString.Str_Swp_Str(ref flgDue[crDtaCdo], ref flgDue[crDtaCdo - 1]);
                                        ZalriRix.StringUtilities.MBString.Str_Swp_Str(ref flgAmt[crDtaCdo], ref flgAmt[crDtaCdo - 1]);
                                        if (crDtaCdo > 2)
                                        {
                                            crDtaCdo = crDtaCdo - 1;
                                        }
                                    }
                                    else
                                    {
                                        crDtaCdo = crDtaCdo + 1;
                                    }
                                }
                                else
                                {
                                    crDtaCdo = crDtaCdo + 1;
                                }
                            }
                        }
                        // drawStg[1] to drawStg[3] sum the client's amount, paid and balance
                        // columns; index 0 is unused. chkDue marks that the next printed line is
                        // the client's first.
                        decimal[] drawStg = new decimal[4];
                        cntAdj = 0;
                        chkDue = true;
                        string docStg = "";
                        // Both identifier arrays are cleared for each client, so a client with no
                        // printed lines leaves clnFlg[1] empty and its totals carry no Sum
                        // formula.
                        for (svDtaCdo = 0; svDtaCdo < clnFlg.Length; svDtaCdo++)
                        {
                            clnFlg[svDtaCdo] = "";
                            jobFlg[svDtaCdo] = "";
                        }

                        if (flgNme > 0)
                        {
                            fldCnt = 1;
                            while (fldCnt <= flgAmt.GetUpperBound(0))
                            {
                                // The last two characters of the entry give its source tag. "SR"
                                // sets flgNne to -1, and any other tag is treated as a contract
                                // invoice and sets flgNne to 0.
                                string invSrc = flgAmt[fldCnt].Substring(flgAmt[fldCnt].Length - Math.Min(flgAmt[fldCnt].Length, 2));
                                if (invSrc == "SR")
                                {
                                    flgNne = -1;
                                }
                                else
                                {
                                    cntAdj = cntAdj + 1;
                                    flgNne = 0;
                                    // Working on a copy in adjAtx leaves flgAmt intact. subAct
                                    // takes the value Str_Nxt_Str returns for position 5, which in
                                    // this layout is the job number column.
                                    adjAtx = flgAmt[fldCnt];
                                    adjCpp = VELNENIX.StringUtilities.MBString.Str_Nxt_Str(5, ref adjAtx, "\t");
                                    subAct = VELNENIX.StringUtilities.MBString.Str_Num_Val(adjCpp);
                                    // The first job number goes to index 1. Each later one is
                                    // searched with Sch_Num_Cur and appended only when the search
                                    // returns 0. Example: jobs 12, 12, 15 leave tmpAmt as 0, 12,
                                    // 15 when the repeated 12 is found.
                                    if (cntAdj == 1)
                                    {
                                        decimal[] adjDnt = new decimal[cntAdj + 1];
                                        Array.Copy(tmpAmt, adjDnt, Math.Min(tmpAmt.Length, adjDnt.Length));
                                        tmpAmt = adjDnt;
                                        tmpAmt[cntAdj] = subAct;
                                    }
                                    else
                                    {

                                        tmpNmb = VELNENIX.NumberUtilities.MBNumber.Sch_Num_Cur(1, tmpAmt, subAct, tmpAmt.GetUpperBound(0));
                                        if (tmpNmb == 0)
                                        {
                                            decimal[] adjNmb = new decimal[tmpAmt.Length + 1];
                                            Array.Copy(tmpAmt, adjNmb, Math.Min(tmpAmt.Length, adjNmb.Length));
                                            tmpAmt = adjNmb;
                                            tmpAmt[tmpAmt.GetUpperBound(0)] = subAct;
                                        }
                                    }
                                }
                                // Output happens only on a printing pass; the posting pass just
                                // collects job numbers.
                                if (finLst == 0)
                                {
                                    if (flgNne == 0)
                                    {

                                        // For a contract line, the fifth printed column is
                                        // replaced by the job number and job name, as in "12 -
                                        // Name".
                                        docDue = VELNENIX.DataAccess.MiddleMan.GetField(conn, "actrec", "jobnme", subAct.ToString(), "recnum");
                                        docDue = subAct.ToString().Trim() + " - " + docDue;
                                    }
                                    // The text before CHR165 is split into eight tab columns for
                                    // rowArgs[1] to rowArgs[8]. What stays in adjCpp after eight
                                    // takes is the ninth column, the record number, which is
                                    // passed to the payment printers.
                                    adjAtx = flgAmt[fldCnt];
                                    adjCpp = VELNENIX.StringUtilities.MBString.Str_Nxt_Str(1, ref adjAtx, VELNENIX.StringUtilities.MBString.CHR165);
                                    rowArgs[1] = VELNENIX.StringUtilities.MBString.Str_Nxt_Str(1, ref adjCpp, "\t");
                                    rowArgs[2] = VELNENIX.StringUtilities.MBString.Str_Nxt_Str(1, ref adjCpp, "\t");
                                    rowArgs[3] = VELNENIX.StringUtilities.MBString.Str_Nxt_Str(1, ref adjCpp, "\t");
                                    rowArgs[4] = VELNENIX.StringUtilities.MBString.Str_Nxt_Str(1, ref adjCpp, "\t");
                                    rowArgs[5] = VELNENIX.StringUtilities.MBString.Str_Nxt_Str(1, ref adjCpp, "\t");
                                    if (flgNne == 0)
                                    {
                                        rowArgs[5] = docDue;
                                    }
                                    rowArgs[6] = VELNENIX.StringUtilities.MBString.Str_Nxt_Str(1, ref adjCpp, "\t");
                                    rowArgs[7] = VELNENIX.StringUtilities.MBString.Str_Nxt_Str(1, ref adjCpp, "\t");
                                    rowArgs[8] = VELNENIX.StringUtilities.MBString.Str_Nxt_Str(1, ref adjCpp, "\t");
                                    // The amount, paid and balance columns (rowArgs 6, 7 and 8)
                                    // are added to the client totals after Str_Num_Val turns each
                                    // into a decimal.
                                    drawStg[1] = drawStg[1] + VELNENIX.StringUtilities.MBString.Str_Num_Val(rowArgs[6]);
                                    drawStg[2] = drawStg[2] + VELNENIX.StringUtilities.MBString.Str_Num_Val(rowArgs[7]);
                                    drawStg[3] = drawStg[3] + VELNENIX.StringUtilities.MBString.Str_Num_Val(rowArgs[8]);
                                    // Option 1 prints all eight columns with RptLns[1]. Option 2
                                    // moves the balance into slot 7 and prints seven columns with
                                    // RptLns[5]. Option 3 shifts amount, paid and balance down one
                                    // slot, dropping the job column, and prints with RptLns[7].
                                    // The last argument lists the amount columns.
                                    if (VELNENIX.ReportManager.GlobalValues.RptOpt == 1)
                                    {
                                        VELNENIX.ReportManager.ReportUtilities.Rpt_Usg_Str(conn, "acrinv*invnum,acrinv*invdte,acrinv*duedte,acrinv*dscrpt,acrinv*jobwrk,acrinv*invttl,acrinv*ttlpad,acrinv*invbal", RptLns[1], rowArgs, ref cx, ref ctx, ref VELNENIX.ReportManager.GlobalValues.RptHdr, "acrinv*invttl,acrinv*ttlpad,acrinv*invbal");
                                    }
                                    else if (VELNENIX.ReportManager.GlobalValues.RptOpt == 2)
                                    {
                                        rowArgs[7] = rowArgs[8];
                                        VELNENIX.ReportManager.ReportUtilities.Rpt_Usg_Str(conn, "acrinv*invnum,acrinv*invdte,acrinv*duedte,acrinv*dscrpt,acrinv*jobwrk,acrinv*invttl,acrinv*invbal", RptLns[5], rowArgs, ref cx, ref ctx, ref VELNENIX.ReportManager.GlobalValues.RptHdr, "acrinv*invttl,acrinv*invbal");
                                    }
                                    else if (VELNENIX.ReportManager.GlobalValues.RptOpt == 3)
                                    {
                                        rowArgs[5] = rowArgs[6];
                                        rowArgs[6] = rowArgs[7];
                                        rowArgs[7] = rowArgs[8];
                                        VELNENIX.ReportManager.ReportUtilities.Rpt_Usg_Str(conn, "acrinv*invnum,acrinv*invdte,acrinv*duedte,acrinv*dscrpt,acrinv*invttl,acrinv*ttlpad,acrinv*invbal", RptLns[7], rowArgs, ref cx, ref ctx, ref VELNENIX.ReportManager.GlobalValues.RptHdr, "acrinv*invttl,acrinv*ttlpad,acrinv*invbal");
                                    }

                                    // After the first printed line, the identifiers of its last
                                    // cntJob cells go into both arrays; after each later line only
                                    // jobFlg changes. Together they give the first and last cell
                                    // of each column for the total formulas.
                                    if (chkDue)
                                    {
                                        string flpTxt = VELNENIX.ReportManager.ReportUtilities.GetLastReportGUIDs(cntJob);
                                        for (svDtaCdo = 1; svDtaCdo <= cntJob; svDtaCdo++)
                                        {
                                            clnFlg[svDtaCdo] = VELNENIX.StringUtilities.MBString.Str_Nxt_Stx(ref flpTxt, ",");
                                            jobFlg[svDtaCdo] = clnFlg[svDtaCdo];
                                        }
                                        chkDue = false;
                                    }
                                    else
                                    {
                                        string flpTxt = VELNENIX.ReportManager.ReportUtilities.GetLastReportGUIDs(cntJob);
                                        for (svDtaCdo = 1; svDtaCdo <= cntJob; svDtaCdo++)
                                        {
                                            jobFlg[svDtaCdo] = VELNENIX.StringUtilities.MBString.Str_Nxt_Stx(ref flpTxt, ",");
                                        }
                                    }
                                    // Payments are printed under each invoice: Statement_Prt_Pmt
                                    // for contract lines and Statement_Prt_PmtSR for service
                                    // lines. Both take the record number in adjCpp and docStg by
                                    // ref, and the pieces of docStg are subtracted later in the
                                    // totals.
                                    if (flgNne == 0)
                                    {
                                        Statement_Prt_Pmt(prtPmt, adjCpp, adjCmt, RptLns, ref VELNENIX.ReportManager.GlobalValues.RptHdr, ref cx, ref ctx, ref VELNENIX.ReportManager.GlobalValues.GlbFld, fldLst, jobFlg, ref docStg);
                                    }
                                    else
                                    {
                                        Statement_Prt_PmtSR(adjCpp, adjCmt, ref VELNENIX.ReportManager.GlobalValues.GlbFld, fldLst, RptLns, ref VELNENIX.ReportManager.GlobalValues.RptHdr, ref cx, ref ctx, jobFlg, ref docStg);
                                    }
                                }
                                fldCnt = fldCnt + 1;
                            }
                            // On the posting pass, clients listed in clientsExcludeFinanceCharge
                            // are skipped. For other clients, each distinct job is charged through
                            // Statement_Pst_Fin, then Statement_Srv_Pst_Fin posts the service side
                            // using the finance type, department and income account read earlier.
                            // A false return from either method ends the report at once.
                            if (finLst == -1)
                            {
                                if (!clientsExcludeFinanceCharge.Contains(Cln))
                                {
                                    if (cntAdj > 0)
                                    {
                                        for (int finIdx = 1; finIdx <= tmpAmt.GetUpperBound(0); finIdx++)
                                        {
                                            if (!Statement_Pst_Fin(tmpAmt[finIdx], VELNENIX.ReportManager.GlobalValues.VarDta, FinPrd, FinYear))
                                            {
                                                return;
                                            }
                                        }
                                    }
                                    if (!Statement_Srv_Pst_Fin(Cln, VELNENIX.ReportManager.GlobalValues.VarDta, FinPrd, finIncAct, finGrp, finDpt, FinYear))
                                    {
                                        return;
                                    }
                                }
                            }
                        }

                        // Totals and the page end are written only when printing. The block runs
                        // whenever RptCk1 is 0; with RptCk1 set, it runs only when the client's
                        // balance total is non-zero.
                        if (finLst == 0)
                        {
                            if (drawStg[3] != 0 & VELNENIX.ReportManager.GlobalValues.RptCk1 == 1 | VELNENIX.ReportManager.GlobalValues.RptCk1 == 0)
                            {
                                string[] prtDrw = new string[4];
                                prtDrw[1] = VELNENIX.StringUtilities.MBString.Str_Fmt_Cur(drawStg[1]);
                                prtDrw[2] = VELNENIX.StringUtilities.MBString.Str_Fmt_Cur(drawStg[2]);
                                prtDrw[3] = VELNENIX.StringUtilities.MBString.Str_Fmt_Cur(drawStg[3]);
                                VELNENIX.ReportManager.GlobalValues.GlbFld = fldLst;
                                // Rpt_Wid_Orp receives line layouts 3 and 4 before the client line
                                // is printed with RptLns[3] from the client row chkAry.
                                VELNENIX.ReportManager.ReportUtilities.Rpt_Wid_Orp(conn, "3,4", RptLns, VELNENIX.ReportManager.GlobalValues.RptHdr, ref cx, ref ctx);
                                VELNENIX.ReportManager.ReportUtilities.Rpt_Usg_Str(conn, fldLst, RptLns[3], chkAry, ref cx, ref ctx, ref VELNENIX.ReportManager.GlobalValues.RptHdr);
                                string totFrm = "";
                                string totFld = "acrinv*invttl,acrinv*ttlpad,acrinv*invbal";
                                if (VELNENIX.ReportManager.GlobalValues.RptOpt == 2)
                                {
                                    totFld = "acrinv*invttl,acrinv*invbal";
                                }
                                // For each numeric column, totFrm takes the column name; columns
                                // after the first are joined with CHR177. When a first line was
                                // printed, CHR164 adds a Sum over the identifiers from clnFlg to
                                // jobFlg, each wrapped in CHR167.
                                for (flgNne = 1; flgNne <= cntJob; flgNne++)
                                {
                                    if (flgNne == 1)
                                    {
                                        totFrm = VELNENIX.StringUtilities.MBString.Str_Nxt_Stx(ref totFld, ",");
                                    }
                                    else
                                    {
                                        totFrm = totFrm + ZalriRix.ReportManager.GlobalValues.CHR177 + VELNENIX.StringUtilities.MBString.Str_Nxt_Stx(ref totFld, ",");
                                    }
                                    if (clnFlg[1].Length > 0)
                                    {
                                        totFrm = totFrm + ZalriRix.ReportManager.GlobalValues.CHR164 + "Sum(" + ZalriRix.ReportManager.GlobalValues.CHR167 + clnFlg[flgNne] + ZalriRix.ReportManager.GlobalValues.CHR167 + ".." + ZalriRix.ReportManager.GlobalValues.CHR167 + jobFlg[flgNne] + ZalriRix.ReportManager.GlobalValues.CHR167 + ")";
                                        // Only the first column's formula (invttl) gets each
                                        // comma-separated docStg item subtracted, and this step
                                        // consumes docStg.
                                        if (flgNne == 1 & docStg.Length > 0)
                                        {
                                            while (docStg.Length > 0)
                                            {
                                                string docPce = VELNENIX.StringUtilities.MBString.Str_Nxt_Stx(ref docStg, ",");
                                                totFrm = totFrm + "-" + ZalriRix.ReportManager.GlobalValues.CHR167 + docPce + ZalriRix.ReportManager.GlobalValues.CHR167;
                                            }
                                        }
                                    }
                                }
                                // Options 1 and 3 print three totals with RptLns[4]. Option 2
                                // moves the balance total into slot 2 and prints two totals with
                                // RptLns[6].
                                if (VELNENIX.ReportManager.GlobalValues.RptOpt == 1 | VELNENIX.ReportManager.GlobalValues.RptOpt == 3)
                                {
                                    VELNENIX.ReportManager.ReportUtilities.Rpt_Usg_Str(conn, "acrinv*invttl,acrinv*ttlpad,acrinv*invbal", RptLns[4], prtDrw, ref cx, ref ctx, ref VELNENIX.ReportManager.GlobalValues.RptHdr, "acrinv*invttl,acrinv*ttlpad,acrinv*invbal", totFrm);
                                }
                                else
                                {
                                    prtDrw[2] = prtDrw[3];
                                    VELNENIX.ReportManager.ReportUtilities.Rpt_Usg_Str(conn, "acrinv*invttl,acrinv*invbal", RptLns[6], prtDrw, ref cx, ref ctx, ref VELNENIX.ReportManager.GlobalValues.RptHdr, "acrinv*invttl,acrinv*invbal", totFrm);
                                }

                                // The client row is put back into GlbDta and GlbFld is reset to
                                // the query's field list before the page is ended.
                                VELNENIX.ReportManager.GlobalValues.GlbDta = new string[chkAry.GetUpperBound(0) + 1];
                                for (prtLne = 1; prtLne <= chkAry.GetUpperBound(0); prtLne++)
                                {
                                    VELNENIX.ReportManager.GlobalValues.GlbDta[prtLne] = chkAry[prtLne];
                                }
                                VELNENIX.ReportManager.GlobalValues.GlbFld = fldLst;

                                // ctx is zeroed before Rpt_New_Pge and Rpt_End_Rpt, which close
                                // this client's statement.
                                ctx = 0;
                                VELNENIX.ReportManager.ReportUtilities.Rpt_New_Pge(conn, ref cx, true, VELNENIX.ReportManager.GlobalValues.PagNbr, ref VELNENIX.ReportManager.GlobalValues.DspPgn);
                                VELNENIX.ReportManager.ReportUtilities.Rpt_End_Rpt(conn, ref cx);

                                // For a single-client email run, the entry for that client in
                                // statementsData is sent with SentEmailStatement. A false result
                                // stops the report with IsRed.
                                if (recordNumberToEmail > 0 && statementsData?.Count > 0)
                                {
                                    StatementData statementData = statementsData.Find(x => x.ClientNumber == recordNumberToEmail);
                                    if (statementsData != null && !SentEmailStatement(statementData))
                                    {
                                        ZalriRix.PrintingUtilities.PrintingStopLight.IsRed = true;
                                        return;
                                    }
                                }

                                if (recordNumberToEmail > 0 && selectedStatementsData != null && selectedStatementsData.Count > 0)
                                {
                                    // The selected-statement path sends with the given settings.
                                    // On success it records a clndoc row with the statement date,
                                    // document type 2, method 1, the current user's sender
                                    // address, and the To, CC and BCC lists.
                                    SelectedEmailStatement selectedStatement = selectedStatementsData.Find(x => x.Client == recordNumberToEmail);

                                    if (selectedStatement != null)
                                    {
                                        if (!SentEmailStatement(selectedStatement, statementSettings, false))
                                        {
                                            ZalriRix.PrintingUtilities.PrintingStopLight.IsRed = true;
                                            return;
                                        }

                                        // Logging uses its own connection and transaction. Any
                                        // exception there is logged and swallowed, so a failed
                                        // record neither stops the report nor undoes the email
                                        // already sent.
                                        try
                                        {
                                            using (NorveTor.SQL.Connection connold = ZalriRix.DataAccess.DatabaseConnection.singleton.Database.CreateConnection())
                                            {
                                                // The sender address depends on the email method set
                                                // for the current user with the client source.
                                                ZalriRix.ReportManager.EmailHandler.EmailMethod emailMethod = ZalriRix.ReportManager.EmailHandler.GetUsersEmailMethod(connold, GlobalConstants.CurUsr, ZalriRix.ReportManager.EmailHandler.EmailSource.Client);
                                                string email = ZalriRix.ReportManager.EmailHandler.GetUsersEmailAddress(connold, GlobalConstants.CurUsr, emailMethod);

                                                // The client's _idnum and status come back joined by
                                                // a tab. The first piece becomes _idref, and the
                                                // second is read into strbillto.
                                                string strIDnum = ZalriRix.DataAccess.MiddleMan.GetField(connold, "reccln", @"_idnum,status", recordNumberToEmail.ToString(), "recnum");
                                                string idref = ZalriRix.StringUtilities.MBString.Str_Nxt_Stx(ref strIDnum, "\t");
                                                string strbillto = ZalriRix.StringUtilities.MBString.Str_Nxt_Stx(ref strIDnum, "\t");

                                                using (NorveTor.SQL.Transaction trans = connold.BeginTransaction())
                                                {
                                                    List<ZalriRix.DataAccess.RecordDataInfo> recordData = new List<ZalriRix.DataAccess.RecordDataInfo>();
                                                    recordData.Add(new ZalriRix.DataAccess.RecordDataInfo("_idref", idref));
                                                    recordData.Add(new ZalriRix.DataAccess.RecordDataInfo("recnum", recordNumberToEmail.ToString()));
                                                    recordData.Add(new ZalriRix.DataAccess.RecordDataInfo("stmdte", StmDte));
                                                    recordData.Add(new ZalriRix.DataAccess.RecordDataInfo("doctyp", "2"));  // Doctype - 2 - Statement
                                                    recordData.Add(new ZalriRix.DataAccess.RecordDataInfo("method", "1"));  // Email Print Method !!! (Email,Print,Email as Attachment)
                                                    recordData.Add(new ZalriRix.DataAccess.RecordDataInfo("lstdte", ZalriRix.DateUtilities.MBDate.CurDte()));
                                                    recordData.Add(new ZalriRix.DataAccess.RecordDataInfo("sntfrm", email));
                                                    recordData.Add(new ZalriRix.DataAccess.RecordDataInfo("sentto", selectedStatement.EmailTo));
                                                    recordData.Add(new ZalriRix.DataAccess.RecordDataInfo("sentcc", selectedStatement.EmailCC));
                                                    recordData.Add(new ZalriRix.DataAccess.RecordDataInfo("sntbcc", selectedStatement.EmailBCC));

                                                    // The child record is committed in its own
                                                    // transaction; if the add throws, Commit is never
                                                    // reached.
                                                    ZalriRix.DataAccess.MiddleMan.AddNewChildRecord(trans, "clndoc", recordData);
                                                    trans.Commit();
                                                }
                                            }
                                        }
                                        catch (Exception ex) { Sage.Diagnostics.Log.Exception(ex, "", ""); }
                                    }
                                }
                            }
                            // After each printed client, ctx returns to the header value and cx
                            // and cp restart from the current header.
                            ctx = prtPge;
                            cp = VELNENIX.ReportManager.GlobalValues.RptHdr;
                            cx = VELNENIX.ReportManager.GlobalValues.RptHdr;
                        }
                        chkAry = new string[chkAry.GetUpperBound(0) + 1];
                    }
                    // After a printing pass the loop ends. After a posting pass, finLst becomes 0
                    // and the per-client arrays are cleared, so the same client query runs again
                    // to print the statements.
                    if (finLst != -1) { break; }
                    else { finLst = 0; }
                    if (flgAmt != null) { Array.Clear(flgAmt, 0, flgAmt.Length); }
                    if (flgDue != null) { Array.Clear(flgDue, 0, flgDue.Length); }
                    if (flgPrd != null) { Array.Clear(flgPrd, 0, flgPrd.Length); }
                    if (tmpAmt != null) { Array.Clear(tmpAmt, 0, tmpAmt.Length); }
                }
                return;
            }
        }
    }
}
