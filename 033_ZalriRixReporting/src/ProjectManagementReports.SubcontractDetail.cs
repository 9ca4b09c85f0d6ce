/*
 * Builds a subcontract detail report from the query in GlobalValues.RptSql. For each subcontract
 * it prints a header, the original contract lines, approved change orders, optionally open change
 * orders, the payable invoices against the contract and a summary of contract, change, invoiced
 * and remaining amounts. Rpt06070431 reads the main rows once, then runs per-contract queries on
 * the same connection and passes each layout line to ReportUtilities with rpt and i by reference.
 * After detail and total lines it reads the line's GUID with GetLastReportGUID, so subtotals and
 * totals carry formulas pointing back at printed lines as well as their computed values.
 * GlobalValues.RptCk1 adds the open-change section, and RptCk2 decides whether each contract ends
 * its own report.
 */
using NorveTor.SQL;
using ZalriRix.DataAccess;
using ZalriRix.ReportManager;
using ZalriRix.StringUtilities;
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace ZalriRix.Reporting
{
    public partial class ProjectManagementReports
    {

        /// <summary>
        /// RptLns holds the layout lines by number, and indices 1 through 25 are used, so it needs
        /// at least 26 entries. The method returns without a report when the field check fails or
        /// printing is stopped. It throws NoRecordsFoundException when the query returns no rows.
        /// </summary>
        public static void Rpt06070431(string[] RptLns, ZalriRix.DrillDown.Controller drillDownController)
        {
            // Reassigned from every secondary row read, so its declared size only matters until
            // the first read.
            string[] RptVls = new string[5];
            // Scratch values for Rpt_Usg_Str, filled from index 1 upward. Slot 0 is never set, and
            // at most slots 1 to 6 are used.
            string[] Vls = new string[11];
            string[] RowFlds;
            int prevCtcnum;
            string Wrk_Str;
            string RptFlds;
            string RptClc;
            string RptWhr;
            decimal oldctc;
            decimal ordctc;
            decimal orgctc;
            decimal ctcamt;
            decimal subchg;
            decimal ttlinv;
            // Per invoice, holds acpinv.cmpamt, which is added to the invoice total outside the
            // Canada version.
            decimal pndChg = 0;
            decimal subttl;
            string ctcCod = string.Empty;
            int rptbks = 0;
            int i = 0;
            int rptcnt;
            string chgsts;
            string sbcnln = string.Empty;
            string sbcgln = string.Empty;
            int rptbts;
            int rptLin = 0;
            string rptStr;
            string Scr;
            string Tbl;
            // Stays 0 unless RptCk1 is 1, and it is only read inside RptCk1 branches.
            decimal opnchg = 0;

            // Set before any CodedReportMiracleWorker call, since those calls receive this static
            // field to attach drill-down links.
            mDrillDownController = drillDownController;

            try
            {
                // The using block disposes the connection on every exit, including the early
                // returns and the rethrown exceptions.
                using (Connection cnn = DataAccess.DatabaseConnection.singleton.Database.CreateConnection())
                {
                    // rpt starts as the header text and accumulates the report. tmp is a copy that
                    // the loop below consumes.
                    string rpt = GlobalValues.RptHdr;
                    string tmp = GlobalValues.RptHdr;
                    while (tmp.Length > 0)
                    {
                        // Str_Nxt_Str takes text from tmp by reference, up to a tab here and up to
                        // CrtLnf on the next line. Each pass therefore consumes one header line
                        // and adds the numeric value of its first field to i, until tmp is empty.
                        i = (int)(i + MBString.Str_Num_Val(MBString.Str_Nxt_Str(3, ref tmp, "\t")));
                        Wrk_Str = MBString.Str_Nxt_Str(2, ref tmp, GlobalValues.CrtLnf);
                    }
                    // Saved so i can be reset to the header count whenever a fresh report is
                    // started for a new contract.
                    rptbts = i;

                    //----  Create select statement
                    string Sls = GlobalValues.RptSql;
                    // The upper-cased search makes the test case-insensitive. For example, "...
                    // where subcon.jobnum = 5" gets " And subcon.status <> 2" appended instead of
                    // a second Where.
                    if (Sls.ToUpper().IndexOf("WHERE") >= 0)
                    {
                        Sls = Sls + " And subcon.status <> 2";
                    }
                    else
                    {
                        Sls = Sls + " Where subcon.status <> 2";
                    }
                    // Ordering by record number keeps repeated rows of one subcontract adjacent,
                    // which the contract-change test in the row loop relies on to print each
                    // contract once.
                    Sls = Sls + " Order By subcon.recnum";

                    // The full field list, including every column of the secondary tables, is only
                    // used for the Rpt_Chk_Scr check. RptFlds is later overwritten with each
                    // secondary select list.
                    RptFlds = GlobalValues.AllFld;
                    RptFlds += ",cstcde.cdenme,cstcde.typnme,sbcnln.dscrpt,sbcnln.cstcde,sbcnln.csttyp,sbcnln.amount";
                    RptFlds += ",sbcgln.recnum,sbcgln.chgnum,sbcgln.dscrpt,sbcgln.cstcde,sbcgln.csttyp,sbcgln.bdgprc,sbcgln.vndctc,sbcgln.chgsts";
                    RptFlds += ",acpinv.recnum,acpinv.invnum,acpinv.invdte,acpinv.dscrpt,acpinv.invttl,acpinv.amtpad,acpinv.dsctkn,acpinv.ctcnum,acpinv.status,acpinv.invtyp";

                    RptClc = StandardReports.Rpt_Fld_Clc();
                    RptWhr = StandardReports.Rpt_Whr_Fld();
                    RptFlds = RptFlds + RptClc + RptWhr;
                    // A result of -1 ends the run before any query is made, and the red stop light
                    // tells the caller printing stopped.
                    if (StandardReports.Rpt_Chk_Scr(ref RptFlds) == -1)
                    {
                        PrintingUtilities.PrintingStopLight.IsRed = true;
                        return;
                    }

                    // Scr receives the result's field list, which is later passed as the field
                    // names for lines printed from RowFlds.
                    RowData originalReadResults = cnn.ReadData(Sls, false, out Scr, false, false);
                    List<string> originalReadResultsRowData = originalReadResults.GetFieldData();

                    rptcnt = originalReadResultsRowData.Count;
                    // The field count is commas plus one, so "a,b,c" gives 3. RowFlds gets one
                    // extra slot because its values start at index 1.
                    rptbks = MBString.Str_Ins_Cnt(Scr, ",") + 1;
                    RowFlds = new string[rptbks + 1];
                    // Checked before the loop so an empty result raises NoRecordsFoundException.
                    // The catch block logs and rethrows it unchanged.
                    if (rptcnt == 0)
                    {
                        PrintingUtilities.PrintingStopLight.IsRed = true;
                        throw new NoRecordsFoundException();
                    }

                    foreach (string row in originalReadResultsRowData)
                    {
                        RowFlds = row.ConvertToStringArray();
                        // DoEvents lets the UI process input between rows, so a stop request can
                        // set IsRed. The report is then abandoned without ending it.
                        Application.DoEvents();
                        if (PrintingUtilities.PrintingStopLight.IsRed)
                        {
                            return;
                        }

                        // The padded, upper-cased number is the grouping key and is also used to
                        // match invoices. The unpadded RowFlds[1] is what gets printed.
                        string currCtcnum = MBString.Str_Pad_Wrd(RowFlds[1], 20).ToUpper();
                        Vls[1] = currCtcnum;

                        // -1 marks a row that started a contract block, which decides later
                        // whether a per-contract report is ended.
                        prevCtcnum = 0;
                        // ctcCod starts empty, so the first row opens a block. Later rows only
                        // open one when the padded number differs from the previous block's.
                        if (currCtcnum != ctcCod)
                        {
                            prevCtcnum = -1;
                            ctcCod = currCtcnum;
                            // Position 7 is the record number that keys the contract lines
                            // (sbcnln.recnum) and changes (sbcgln.vndctc). Position 8 is the
                            // contract amount that all totals start from.
                            oldctc = MBString.Str_Num_Val(RowFlds[2]);
                            ordctc = MBString.Str_Num_Val(RowFlds[4]);
                            orgctc = MBString.Str_Num_Val(RowFlds[7]); 
                            ctcamt = MBString.Str_Num_Val(RowFlds[8]);
                            // Receives the layout numbers of the header group before it is
                            // printed.
                            ReportUtilities.Rpt_Wid_Orp(cnn, "1,2,3,4", RptLns, GlobalValues.RptHdr, ref rpt, ref i);
                            Vls[1] = RowFlds[1];
                            Vls[2] = RowFlds[2] + " " + RowFlds[3];
                            Vls[3] = RowFlds[4] + " " + RowFlds[5];
                            ReportUtilities.Rpt_Usg_Str(cnn, "subcon.ctcnum,subcon*jobnme,subcon*vndnme", RptLns[1], Vls, ref rpt, ref i, ref GlobalValues.RptHdr);

                            // rptStr gets the rows of rpt matching the header layout. The three
                            // calls attach drill-downs to the contract, job and vendor fields,
                            // passing orgctc as the contract's record key.
                            rptStr = ReportUtilities.GetBottomDetailRows(RptLns[1] + GlobalValues.CrtLnf, rpt, ref rptLin);
                            ReportUtilities.CodedReportMiracleWorker(RptLns[1], rptStr, mDrillDownController, ref rptLin, "subcon.recnum", "subcon.ctcnum", "", "", true, orgctc.ToString());
                            ReportUtilities.CodedReportMiracleWorker(RptLns[1], rptStr, mDrillDownController, ref rptLin, "actrec.recnum", "subcon*jobnme", "", "", true);
                            ReportUtilities.CodedReportMiracleWorker(RptLns[1], rptStr, mDrillDownController, ref rptLin, "actpay.recnum", "subcon*vndnme", "", "", true);

                            RptFlds = "sbcnln.dscrpt,sbcnln.cstcde,sbcnln.csttyp,sbcnln.amount";
                            // Each contract's original lines are read from sbcnln by the record
                            // number taken from the main row.
                            Tbl = "Select " + RptFlds + " from sbcnln Where sbcnln.recnum = " + orgctc.ToString() + " Order By sbcnln.recnum";
                            RptVls = new string[5];
                            RowData secondReadResults = cnn.ReadData(Tbl);
                            List<string> secondReadResultsRowData = secondReadResults.GetFieldData();
                            // flag is true until the first line prints. The first line's GUID
                            // starts the range, and each later line moves only the end.
                            bool flag = true;
                            string start = string.Empty;
                            string end = string.Empty;
                            foreach (string row2 in secondReadResultsRowData)
                            {
                                RptVls = row2.ConvertToStringArray();
                                Vls[1] = RptVls[1];
                                // The cost code is normalised with Str_Num_Val and looked up by
                                // recnum in cstcde for its name. sbcnln and sbcgln here hold name
                                // strings, not rows.
                                sbcnln = MiddleMan.GetField(cnn, "cstcde", "cdenme", MBString.Str_Num_Val(RptVls[2]).ToString(), "recnum");
                                Vls[2] = RptVls[2].Trim() + "  " + sbcnln;
                                sbcgln = MiddleMan.GetField(cnn, "csttyp", "typnme", MBString.Str_Num_Val(RptVls[3]).ToString(), "recnum");
                                Vls[3] = RptVls[3].Trim() + "  " + sbcgln;
                                Vls[4] = RptVls[4];
                                // The last argument names the amount column. The GUID read right
                                // after this call identifies the printed line for the range.
                                ReportUtilities.Rpt_Usg_Str(cnn, "sbcgln.dscrpt,subcon*cstcde,subcon*csttyp,sbcnln*amount", RptLns[2], Vls, ref rpt, ref i, ref GlobalValues.RptHdr, "sbcnln*amount");

                                if (flag)
                                {
                                    // With lines A, B and C, start ends up as A and end as C, each
                                    // wrapped in CHR167, giving a total formula of SUM(A:C).
                                    start = GlobalValues.CHR167 + ReportUtilities.GetLastReportGUID() + GlobalValues.CHR167;
                                    end = start;
                                    flag = false;
                                }
                                else
                                {
                                    end = GlobalValues.CHR167 + ReportUtilities.GetLastReportGUID() + GlobalValues.CHR167;
                                }
                            }

                            ReportUtilities.Rpt_Wid_Orp(cnn, "3,4", RptLns, GlobalValues.RptHdr, ref rpt, ref i);
                            ReportUtilities.Rpt_Usg_Str(cnn, Scr, RptLns[3], RowFlds, ref rpt, ref i, ref GlobalValues.RptHdr);
                            // The displayed original total is the contract amount from the main
                            // row, not the sum of the printed lines. The formula, when present,
                            // sums the lines.
                            Vls[1] = RowFlds[8];
                            Wrk_Str = string.Empty;
                            // With no contract lines, start stays empty and the total line carries
                            // its value with no formula.
                            if (start.Length > 0)
                            {
                                Wrk_Str = "sbcnln*amount" + GlobalValues.CHR164 + "SUM(" + start + ":" + end + ")";
                            }
                            ReportUtilities.Rpt_Usg_Str(cnn, "sbcnln*amount", RptLns[4], Vls, ref rpt, ref i, ref GlobalValues.RptHdr, "sbcnln*amount", Wrk_Str);
                            // Must be read immediately after the total line prints, because
                            // GetLastReportGUID returns the most recent line. The new-contract and
                            // summary formulas refer to this GUID.
                            string orgSum = GlobalValues.CHR167 + ReportUtilities.GetLastReportGUID() + GlobalValues.CHR167;

                            ReportUtilities.Rpt_Usg_Str(cnn, Scr, RptLns[14], RowFlds, ref rpt, ref i, ref GlobalValues.RptHdr);
                            ReportUtilities.Rpt_Wid_Orp(cnn, "5,6,7,8,9,10", RptLns, GlobalValues.RptHdr, ref rpt, ref i);

                            ReportUtilities.Rpt_Usg_Str(cnn, Scr, RptLns[5], RowFlds, ref rpt, ref i, ref GlobalValues.RptHdr);
                            ReportUtilities.Rpt_Usg_Str(cnn, Scr, RptLns[6], RowFlds, ref rpt, ref i, ref GlobalValues.RptHdr);

                            // Reset per contract so approved change totals never carry over
                            // between subcontracts.
                            subchg = 0;
                            RptFlds = "sbcgln.recnum,sbcgln.chgnum,sbcgln.dscrpt,sbcgln.cstcde,sbcgln.csttyp,sbcgln.bdgprc";
                            // Approved changes are sbcgln rows for this contract with chgsts 1
                            // whose prmchg status is below 5. bdgprc becomes RptVls[6], the amount
                            // that is printed and summed.
                            Tbl = "Select " + RptFlds + " From sbcgln,prmchg,sbcgln INNER JOIN prmchg ON sbcgln.recnum = prmchg.recnum Where sbcgln.vndctc = " + orgctc.ToString() + " And sbcgln.chgsts = 1 And prmchg.status < 5 Order By sbcgln.recnum";
                            RptVls = new string[7];
                            RowData thirdReadResults = cnn.ReadData(Tbl);
                            List<string> thirdReadResultsRowData = thirdReadResults.GetFieldData();
                            flag = true;
                            start = string.Empty;
                            end = string.Empty;
                            foreach (string row3 in thirdReadResultsRowData)
                            {
                                RptVls = row3.ConvertToStringArray();
                                Vls[1] = RptVls[1];
                                Vls[2] = RptVls[2];
                                Vls[3] = RptVls[3];
                                // chgsts is reused only as a holder for the looked-up cost code
                                // and cost type names.
                                chgsts = MiddleMan.GetField(cnn, "cstcde", "cdenme", MBString.Str_Num_Val(RptVls[4]).ToString(), "recnum");
                                Vls[4] = RptVls[4].Trim() + "  " + chgsts;
                                chgsts = MiddleMan.GetField(cnn, "csttyp", "typnme", MBString.Str_Num_Val(RptVls[5]).ToString(), "recnum");
                                Vls[5] = RptVls[5].Trim() + "  " + chgsts;
                                Vls[6] = RptVls[6];
                                ReportUtilities.Rpt_Usg_Str(cnn, "prmchg*recnum,prmchg*ordnum,prmchg*dscrpt,prmchg*cstcde,prmchg*csttyp,prmchg*chgttl", RptLns[7], Vls, ref rpt, ref i, ref GlobalValues.RptHdr, "prmchg*chgttl");
                                if (flag)
                                {
                                    start = GlobalValues.CHR167 + ReportUtilities.GetLastReportGUID() + GlobalValues.CHR167;
                                    end = start;
                                    flag = false;
                                }
                                else
                                {
                                    end = GlobalValues.CHR167 + ReportUtilities.GetLastReportGUID() + GlobalValues.CHR167;
                                }
                                rptStr = ReportUtilities.GetBottomDetailRows(RptLns[7] + GlobalValues.CrtLnf, rpt, ref rptLin);
                                // Each change line gets a drill-down keyed on prmchg.recnum and
                                // anchored on the printed record number column.
                                ReportUtilities.CodedReportMiracleWorker(RptLns[7], rptStr, mDrillDownController, ref rptLin, "prmchg.recnum", "prmchg*recnum", "", "", false);

                                // Adds the same budget amount that was printed, so subchg matches
                                // the formula range over these lines.
                                subchg += MBString.Str_Num_Val(RptVls[6]);
                            }

                            ReportUtilities.Rpt_Wid_Orp(cnn, "8,9,10", RptLns, GlobalValues.RptHdr, ref rpt, ref i);
                            ReportUtilities.Rpt_Usg_Str(cnn, Scr, RptLns[8], RowFlds, ref rpt, ref i, ref GlobalValues.RptHdr);
                            Vls[1] = MBString.Str_Fmt_Cur(subchg);
                            Wrk_Str = string.Empty;
                            if (start.Length > 0)
                            {
                                Wrk_Str = "prmchg*chgttl" + GlobalValues.CHR164 + "SUM(" + start + ":" + end + ")";
                            }
                            ReportUtilities.Rpt_Usg_Str(cnn, "prmchg*chgttl", RptLns[9], Vls, ref rpt, ref i, ref GlobalValues.RptHdr, "prmchg*chgttl", Wrk_Str);
                            // GUID of the approved change total, used by the new contract line and
                            // the summary.
                            string chgSum = GlobalValues.CHR167 + ReportUtilities.GetLastReportGUID() + GlobalValues.CHR167;

                            // For example, a contract of 10000 with 1500 of approved changes shows
                            // 11500, while the formula adds the change and original total lines.
                            Vls[1] = MBString.Str_Fmt_Cur(subchg + ctcamt);
                            Wrk_Str = "prmchg*newcon" + GlobalValues.CHR164 + chgSum + "+" + orgSum;
                            ReportUtilities.Rpt_Usg_Str(cnn, "prmchg*newcon", RptLns[10], Vls, ref rpt, ref i, ref GlobalValues.RptHdr, "prmchg*newcon", Wrk_Str);
                            string newSum = GlobalValues.CHR167 + ReportUtilities.GetLastReportGUID() + GlobalValues.CHR167;
                            // Stays empty unless the open-change section prints, and the
                            // open-contract formula adds it only when it is set.
                            string sum1 = string.Empty;
                            ReportUtilities.Rpt_Usg_Str(cnn, "", RptLns[14], RowFlds, ref rpt, ref i, ref GlobalValues.RptHdr);

                            if (GlobalValues.RptCk1 == 1)
                            {
                                // Open changes are sbcgln rows with chgsts from 2 to 4, selected
                                // the same way as approved changes and summed into opnchg.
                                opnchg = 0;
                                ReportUtilities.Rpt_Wid_Orp(cnn, "11,6,7,12,13", RptLns, GlobalValues.RptHdr, ref rpt, ref i);
                                ReportUtilities.Rpt_Usg_Str(cnn, Scr, RptLns[11], RowFlds, ref rpt, ref i, ref GlobalValues.RptHdr);
                                ReportUtilities.Rpt_Usg_Str(cnn, Scr, RptLns[6], RowFlds, ref rpt, ref i, ref GlobalValues.RptHdr);

                                RptFlds = "sbcgln.recnum,sbcgln.chgnum,sbcgln.dscrpt,sbcgln.cstcde,sbcgln.csttyp,sbcgln.bdgprc";
                                Tbl = "Select " + RptFlds + " From sbcgln,prmchg,sbcgln INNER JOIN prmchg ON sbcgln.recnum = prmchg.recnum Where sbcgln.vndctc = " + orgctc.ToString() + " And sbcgln.chgsts Between 2 And 4 And prmchg.status < 5 Order By sbcgln.recnum";
                                RptVls = new string[7];
                                RowData fourthReadResults = cnn.ReadData(Tbl);
                                List<string> fourthReadResultsRowData = fourthReadResults.GetFieldData();
                                flag = true;
                                start = string.Empty;
                                end = string.Empty;
                                foreach (string row4 in fourthReadResultsRowData)
                                {
                                    RptVls = row4.ConvertToStringArray();
                                    Vls[1] = RptVls[1];
                                    Vls[2] = RptVls[2];
                                    Vls[3] = RptVls[3];
                                    chgsts = MiddleMan.GetField(cnn, "cstcde", "cdenme", MBString.Str_Num_Val(RptVls[4]).ToString(), "recnum");
                                    Vls[4] = RptVls[4].Trim() + "  " + chgsts;
                                    chgsts = MiddleMan.GetField(cnn, "csttyp", "typnme", MBString.Str_Num_Val(RptVls[5]).ToString(), "recnum");
                                    Vls[5] = RptVls[5].Trim() + "  " + chgsts;
                                    Vls[6] = RptVls[6];

                                    ReportUtilities.Rpt_Usg_Str(cnn, "prmchg*recnum,prmchg*ordnum,prmchg*dscrpt,prmchg*cstcde,prmchg*csttyp,prmchg*chgttl", RptLns[7], Vls, ref rpt, ref i, ref GlobalValues.RptHdr, "prmchg*chgttl");
                                    if (flag)
                                    {
                                        start = GlobalValues.CHR167 + ReportUtilities.GetLastReportGUID() + GlobalValues.CHR167;
                                        end = start;
                                        flag = false;
                                    }
                                    else
                                    {
                                        end = GlobalValues.CHR167 + ReportUtilities.GetLastReportGUID() + GlobalValues.CHR167;
                                    }
                                    rptStr = ReportUtilities.GetBottomDetailRows(RptLns[7] + GlobalValues.CrtLnf, rpt, ref rptLin);
                                    ReportUtilities.CodedReportMiracleWorker(RptLns[7], rptStr, mDrillDownController, ref rptLin, "prmchg.recnum", "prmchg*recnum", "", "", false);

                                    opnchg += MBString.Str_Num_Val(RptVls[6]);
                                }

                                ReportUtilities.Rpt_Wid_Orp(cnn, "8,12,13", RptLns, GlobalValues.RptHdr, ref rpt, ref i);
                                ReportUtilities.Rpt_Usg_Str(cnn, Scr, RptLns[8], RowFlds, ref rpt, ref i, ref GlobalValues.RptHdr);
                                Vls[1] = MBString.Str_Fmt_Cur(opnchg);
                                Wrk_Str = string.Empty;
                                if (start.Length > 0)
                                {
                                    Wrk_Str = "prmchg*opnchg" + GlobalValues.CHR164 + "SUM(" + start + ":" + end + ")";
                                }
                                ReportUtilities.Rpt_Usg_Str(cnn, "prmchg*opnchg", RptLns[12], Vls, ref rpt, ref i, ref GlobalValues.RptHdr, "prmchg*opnchg");
                                // GUID of the open change total, used by the open-contract lines.
                                sum1 = GlobalValues.CHR167 + ReportUtilities.GetLastReportGUID() + GlobalValues.CHR167;

                                // Continuing the example, 800 of open changes gives 10000 + 1500 +
                                // 800 = 12300. The formula adds the open total to the new contract
                                // line.
                                Vls[1] = MBString.Str_Fmt_Cur(subchg + ctcamt + opnchg);
                                Wrk_Str = "prmchg*opncon" + GlobalValues.CHR164 + sum1 + "+" + newSum;
                                ReportUtilities.Rpt_Usg_Str(cnn, "prmchg*opncon", RptLns[13], Vls, ref rpt, ref i, ref GlobalValues.RptHdr, "prmchg*opncon", Wrk_Str);

                                ReportUtilities.Rpt_Usg_Str(cnn, "", RptLns[14], RowFlds, ref rpt, ref i, ref GlobalValues.RptHdr);

                            }

                            ReportUtilities.Rpt_Wid_Orp(cnn, "15,16,17,18,19,20,21", RptLns, GlobalValues.RptHdr, ref rpt, ref i);
                            ReportUtilities.Rpt_Usg_Str(cnn, "", RptLns[15], RowFlds, ref rpt, ref i, ref GlobalValues.RptHdr);
                            ReportUtilities.Rpt_Usg_Str(cnn, "", RptLns[16], RowFlds, ref rpt, ref i, ref GlobalValues.RptHdr);

                            RptFlds = "acpinv.recnum,acpinv.invnum,acpinv.invdte,acpinv.dscrpt,acpinv.invttl,acpinv.invbal,acpinv.cmpamt";
                            // In the Canada version the invoice subtotal replaces the invoice
                            // total, and cmpamt is not added below.
                            if (GlobalValues.IsCanadaVersion)
                            {
                                RptFlds = RptFlds.Replace("acpinv.invttl", "acpinv.subttl");
                            }

                            // Invoices are matched on the upper-cased contract number, with single
                            // quotes doubled for the SQL literal. Invoices with status 5 or more
                            // and invtyp 2 are excluded.
                            Tbl = "Select " + RptFlds + " from acpinv Where Ucase$(acpinv.ctcnum) = '" + currCtcnum.Replace("'", "''") + " ' And acpinv.status < 5 and acpinv.invtyp <> 2 order by acpinv.recnum";
                            RptVls = new string[8];
                            RowData fifthReadResults = cnn.ReadData(Tbl);
                            List<string> fifthrReadResultsRowData = fifthReadResults.GetFieldData();
                            subttl = 0;
                            decimal ttlpad = 0;
                            flag = true;
                            start = string.Empty;
                            end = string.Empty;
                            foreach (string row5 in fifthrReadResultsRowData)
                            {
                                RptVls = row5.ConvertToStringArray();
                                // RptVls[5] is invttl or subttl, [6] is invbal and [7] is cmpamt.
                                // For example, invttl 1000 with cmpamt 50 shows 1050, while the
                                // Canada version shows subttl alone.
                                ttlinv = MBString.Str_Num_Val(RptVls[5]);
                                pndChg = MBString.Str_Num_Val(RptVls[7]);
                                decimal invbal = MBString.Str_Num_Val(RptVls[6]);
                                if (!GlobalValues.IsCanadaVersion)
                                {
                                    ttlinv = ttlinv + pndChg;
                                }

                                Vls[1] = RptVls[1];
                                Vls[2] = RptVls[2];
                                Vls[3] = RptVls[3];
                                Vls[4] = RptVls[4];
                                Vls[5] = MBString.Str_Fmt_Num(ttlinv);
                                ReportUtilities.Rpt_Usg_Str(cnn, "acrinv*recnum,acrinv*invnum,acrinv*invdte,acrinv*dscrpt,acrinv*amount", RptLns[17], Vls, ref rpt, ref i, ref GlobalValues.RptHdr, "acrinv*amount");
                                if (flag)
                                {
                                    start = GlobalValues.CHR167 + ReportUtilities.GetLastReportGUID() + GlobalValues.CHR167;
                                    end = start;
                                    flag = false;
                                }
                                else
                                {
                                    end = GlobalValues.CHR167 + ReportUtilities.GetLastReportGUID() + GlobalValues.CHR167;
                                }
                                rptStr = ReportUtilities.GetBottomDetailRows(RptLns[17] + GlobalValues.CrtLnf, rpt, ref rptLin);
                                // Each invoice line gets a drill-down keyed on acpinv.recnum.
                                ReportUtilities.CodedReportMiracleWorker(RptLns[17], rptStr, mDrillDownController, ref rptLin, "acpinv.recnum", "acrinv*recnum", "", "", false);

                                // subttl sums the displayed invoice amounts, and ttlpad sums
                                // invbal, which is shown as the summary's last value.
                                subttl += ttlinv;
                                ttlpad += invbal;
                            }
                            ReportUtilities.Rpt_Wid_Orp(cnn, "18,19,20,21", RptLns, GlobalValues.RptHdr, ref rpt, ref i);
                            ReportUtilities.Rpt_Usg_Str(cnn, Scr, RptLns[18], RowFlds, ref rpt, ref i, ref GlobalValues.RptHdr);
                            Vls[1] = MBString.Str_Fmt_Cur(subttl);
                            Wrk_Str = string.Empty;
                            if (start.Length > 0)
                            {
                                Wrk_Str = "prmchg*opnchg" + GlobalValues.CHR164 + "SUM(" + start + ":" + end + ")";
                            }
                            ReportUtilities.Rpt_Usg_Str(cnn, "acrinv*ttlinv", RptLns[19], Vls, ref rpt, ref i, ref GlobalValues.RptHdr, "acrinv*ttlinv", Wrk_Str);
                            // GUID of the invoiced-to-date total, used by the balance line and the
                            // summary.
                            string sum = GlobalValues.CHR167 + ReportUtilities.GetLastReportGUID() + GlobalValues.CHR167;

                            // Remaining balance is the new contract minus invoiced. For example,
                            // 11500 minus 4000 of invoices gives 7500, and the formula subtracts
                            // the invoiced total from the new contract line.
                            Vls[1] = MBString.Str_Fmt_Cur(ctcamt + subchg - subttl);
                            Wrk_Str = "acrinv*conbal" + GlobalValues.CHR164 + newSum + "-" + sum;
                            ReportUtilities.Rpt_Usg_Str(cnn, "acrinv*conbal", RptLns[20], Vls, ref rpt, ref i, ref GlobalValues.RptHdr, "acrinv*conbal", Wrk_Str);

                            // GUID of the remaining-balance line, used by the open-contract
                            // balance and the summary.
                            string ctmp = GlobalValues.CHR167 + ReportUtilities.GetLastReportGUID() + GlobalValues.CHR167;

                            if (GlobalValues.RptCk1 == 1)
                            {

                                // Adds open changes to the remaining balance, for example 7500 +
                                // 800 = 8300. The formula adds the open total only when sum1 was
                                // set.
                                Vls[1] = MBString.Str_Fmt_Cur(ctcamt + subchg - subttl + opnchg);
                                Wrk_Str = "acrinv*opncon" + GlobalValues.CHR164 + ctmp;
                                if (sum1.Length > 0)
                                {
                                    Wrk_Str = Wrk_Str + "+" + sum1;
                                }
                                ReportUtilities.Rpt_Usg_Str(cnn, "acrinv*opncon", RptLns[21], Vls, ref rpt, ref i, ref GlobalValues.RptHdr, "acrinv*opncon", Wrk_Str);

                            }

                            ReportUtilities.Rpt_Usg_Str(cnn, "", RptLns[22], RowFlds, ref rpt, ref i, ref GlobalValues.RptHdr);
                            ReportUtilities.Rpt_Wid_Orp(cnn, "23,24,25", RptLns, GlobalValues.RptHdr, ref rpt, ref i);
                            ReportUtilities.Rpt_Usg_Str(cnn, "", RptLns[23], RowFlds, ref rpt, ref i, ref GlobalValues.RptHdr);
                            ReportUtilities.Rpt_Usg_Str(cnn, "", RptLns[24], RowFlds, ref rpt, ref i, ref GlobalValues.RptHdr);

                            // The summary shows six values, but formulas are given for only five.
                            // The outstanding balance column carries its computed value alone.
                            Vls[1] = MBString.Str_Fmt_Cur(ctcamt);
                            Vls[2] = MBString.Str_Fmt_Cur(subchg);
                            Vls[3] = MBString.Str_Fmt_Cur(ctcamt + subchg);
                            Vls[4] = MBString.Str_Fmt_Cur(subttl);
                            Vls[5] = MBString.Str_Fmt_Cur(ctcamt + subchg - subttl);
                            Vls[6] = MBString.Str_Fmt_Cur(ttlpad);
                            // Each assignment is a field name, CHR164 and a GUID reference, and
                            // CHR177 separates assignments so one line can carry five formulas.
                            Wrk_Str = "acrinv*orgcon" + GlobalValues.CHR164 + orgSum;
                            Wrk_Str = Wrk_Str + GlobalValues.CHR177 + "acrinv*aprchg" + GlobalValues.CHR164 + chgSum;
                            Wrk_Str = Wrk_Str + GlobalValues.CHR177 + "acrinv*newcon" + GlobalValues.CHR164 + newSum;
                            Wrk_Str = Wrk_Str + GlobalValues.CHR177 + "acrinv*todate" + GlobalValues.CHR164 + sum;
                            Wrk_Str = Wrk_Str + GlobalValues.CHR177 + "acrinv*remcon" + GlobalValues.CHR164 + ctmp;
                            ReportUtilities.Rpt_Usg_Str(cnn, "acrinv*orgcon,acrinv*aprchg,acrinv*newcon,acrinv*todate,acrinv*remcon,acrinv*outbal", RptLns[25], Vls, ref rpt, ref i, ref GlobalValues.RptHdr, "acrinv*orgcon,acrinv*aprchg,acrinv*newcon,acrinv*todate,acrinv*remcon", Wrk_Str);

                            // When all contracts share one report, two line-22 prints separate one
                            // contract's block from the next.
                            if (GlobalValues.RptCk2 == 0)
                            {
                                ReportUtilities.Rpt_Usg_Str(cnn, "", RptLns[22], RowFlds, ref rpt, ref i, ref GlobalValues.RptHdr);
                                ReportUtilities.Rpt_Usg_Str(cnn, "", RptLns[22], RowFlds, ref rpt, ref i, ref GlobalValues.RptHdr);
                            }

                        }

                        // Clears the row values while keeping the array length.
                        RowFlds = new string[RowFlds.GetUpperBound(0) + 1];
                        // With RptCk2 set to 1, each contract block is closed as its own report,
                        // and rpt and i restart from the header text and the header count.
                        if (GlobalValues.RptCk2 == 1 && prevCtcnum == -1)
                        {
                            ReportUtilities.Rpt_End_Rpt(cnn, ref rpt);
                            rpt = GlobalValues.RptHdr;
                            i = rptbts;
                        }
                    }

                    // Reached only when the loop finishes. A stop request returns earlier and
                    // leaves the shared report unended.
                    if (GlobalValues.RptCk2 == 0)
                    {
                        ReportUtilities.Rpt_End_Rpt(cnn, ref rpt);
                    }

                }
            }
            catch (CustomErrorException ex)
            {
                 // Logged and rethrown as is, so errors already wrapped are not wrapped again.
                 Sage.Diagnostics.Log.Exception(ex, "", "");
                throw ex;
            }
            catch (NoRecordsFoundException ex2)
            {
                // Logged and rethrown so the caller can tell an empty result apart from other
                // failures.
                Sage.Diagnostics.Log.Exception(ex2, "", "");
                throw ex2;
            }
            catch (Exception ex3)
            {
                // Any other error is logged, then rethrown as a CustomErrorException naming this
                // report and carrying the original message.
                Sage.Diagnostics.Log.Exception(ex3, "", "");
                throw new CustomErrorException("Error in " + "Rpt06070431" + ". " + ex3.Message);
            }
        }

    }
}
