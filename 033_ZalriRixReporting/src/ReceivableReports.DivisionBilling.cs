/*
 * Prints a per-job billing report. For each timmat record number returned by the report's filtered
 * query, it lists every cost code that has activity, showing budget, approved change amount,
 * billed amount, percent billed and remaining balance, grouped under division headings with
 * division and job totals. Cost codes are read once into parallel arrays sorted by division. Then,
 * for each job and each code, three queries sum the budget lines, the approved change-order lines
 * and the billed job-cost lines. ReportObjects.DataField1[1] and DataField2[1] are pointed at
 * timmat.recnum for the run and given back their saved values on the early return, on the normal
 * path and in the finally block.
 */
using ZalriRix.ReportManager;
using System;
using System.Collections.Generic;
using ZalriRix.StringUtilities;
using ZalriRix.DataAccess;
using System.Windows.Forms;
using ZalriRix.PrintingUtilities;
using System.Linq;
using Sage.Diagnostics;
namespace ZalriRix.Reporting
{
    public partial class ReceivableReports
    {
        /// <summary>
        /// RptLns holds the line templates used here by index: 1 division heading, 2 cost code
        /// detail, 3 to 5 division total block, 6 and 7 job total block. Throws
        /// NoRecordsFoundException when the job query is empty and wraps other failures in
        /// CustomErrorException.
        /// </summary>
        public static void Rpt03100826(string[] RptLns)
        {
            // Job-wide sums, reset for each job: slot 1 budget, 2 change, 3 billed, 4 balance.
            decimal[] CusTot = new decimal[6];
            // Per-cost-code buckets indexed by cost type, with slot 0 holding the total; a cost
            // type outside 0 to 9 makes the indexing throw, which surfaces as a
            // CustomErrorException.
            decimal[] PayAmtC = new decimal[10];
            decimal[] PayAmtA = new decimal[10];
            decimal[] PayAmtB = new decimal[10];
            // Same slot layout as CusTot, but cleared whenever a new division heading is printed.
            decimal[] DivTot = new decimal[6];

            // Shared column text buffer reused by every row; each Rpt_Usg_Str call maps its field
            // list onto slots from 1 upward, in order.
            string[] TxtStr = new string[11];
            // Parallel arrays filled from index 1 with index 0 unused: CusDiv gets the cost code
            // recnum, CusNme the code name and CusHrs the division number.
            decimal[] CusDiv = new decimal[0];
            decimal[] CusHrs = new decimal[0];
            string[] CusNme = new string[0];

            string Flds = string.Empty;
            string Fl2 = string.Empty;
            string Wh1 = string.Empty;
            string RecTmp = string.Empty;
            // Upper bound of CusDiv, which is -1 when no cost codes were read, so the per-job
            // block below runs only when at least one code exists.
            int XBlk1 = 0;
            int TotDvw = 0;

            string[] LabFlds = null;
            decimal JobNum = 0;
            int XRpt = 0;
            int JxRow = 0;
            string[] SubGlob = null;
            string NewPct = string.Empty;
            string progressPercent = string.Empty;
            string OldStr2 = string.Empty;
            string OldWhere = string.Empty;
            string SavFld1 = string.Empty;
            string SavFld2 = string.Empty;
            bool FldsSaved = false;
            decimal CstDiv = 0;
            decimal CurDiv = 0;
            string SQJrn = string.Empty;
            int CstLns = 0;
            int ICstCde = 0;
            decimal Cc = 0;
            string PrtSet = string.Empty;
            int REff = 0;
            string CdeStr = string.Empty;
            int RowCnt = 0;
            // Division number of the last heading printed within the current job.
            decimal PrvDiv = 0;


            try
            {
                using (NorveTor.SQL.Connection SQLConn = DatabaseConnection.singleton.Database.CreateConnection())
                {
                    //Setup Division Table Lookup Strings
                    Flds = "cstcde.recnum,cstcde.cdenme,cstcde.divnum";
                    // Ordering by divnum first is what lets the main loop detect a new division
                    // simply by CurDiv growing larger than PrvDiv.
                    RecTmp = "Select " + Flds + " From cstcde order by cstcde.divnum,cstcde.recnum";
                    LabFlds = new string[4];
                    RowData rowData = SQLConn.ReadData(RecTmp);
                    List<string> FieldsList = rowData.GetFieldData();
                    foreach (var Rec in FieldsList)
                    {
                        LabFlds = Rec.ConvertToStringArray();
                        // Pre-incrementing leaves index 0 unused and grows the arrays one slot per
                        // row; three codes end with length 4 and ICstCde equal to 3.
                        ++ICstCde;
                        System.Array.Resize(ref CusDiv, ICstCde + 1);
                        System.Array.Resize(ref CusNme, ICstCde + 1);
                        System.Array.Resize(ref CusHrs, ICstCde + 1);
                        CusDiv[ICstCde] = MBString.Str_Num_Val(LabFlds[1]);
                        CusNme[ICstCde] = LabFlds[2].Trim();
                        CusHrs[ICstCde] = MBString.Str_Num_Val(LabFlds[3]);
                    }
                    XBlk1 = CusDiv.GetUpperBound(0);

                    progressPercent = GlobalValues.RptHdr;
                    RecTmp = GlobalValues.RptHdr;
                    //Check string lengths for RptStr
                    while (RecTmp.Length > 0)
                    {
                        // Each pass adds the numeric value of the tab-delimited piece taken from
                        // the header to XRpt, then takes the rest up to the next line break. The
                        // loop ends only when these calls have used up RecTmp. REff keeps the
                        // final sum, which later resets XRpt for every job.
                        XRpt = (int)(XRpt + MBString.Str_Num_Val((MBString.Str_Nxt_Str(3, ref RecTmp, "\t"))));
                        REff = XRpt;
                        CdeStr = MBString.Str_Nxt_Str(2, ref RecTmp, GlobalValues.CrtLnf);
                    }

                    //Save the datafield values to restore at the end of the report.
                    SavFld1 = ReportObjects.DataField1[1];
                    SavFld2 = ReportObjects.DataField2[1];
                    FldsSaved = true;
                    // Both data fields name timmat.recnum so that Rpt_Whr_Rpt builds its where
                    // clause for the timmat query that selects the jobs.
                    ReportObjects.DataField1[1] = "timmat.recnum";
                    ReportObjects.DataField2[1] = "timmat.recnum";

                    ReportUtilities.Rpt_Whr_Rpt(SQLConn, ReportObjects.DataField1[1], ref OldWhere);
                    // The query yields one timmat.recnum per row, and each one is used below as
                    // the job number.
                    PrtSet = ReportUtilities.BuildNewQuery("Select timmat.recnum From timmat", OldWhere, " Order By timmat.recnum");
                    //Build Rpt Line 2

                    Flds = "timmat.recnum,cstcde.recnum,cstcde.cdenme,cstcde.divnum";
                    Flds += ",actrec.jobnme";
                    // When RptCk2 is 1, the extra cost-type columns are added to the field list.
                    if (GlobalValues.RptCk2 == 1)
                    {
                        Flds += ",timmat.otrhdn,timmat.otrshw,timmat.otrovh,timmat.otrpft," +
                      "timmat.cs6hdn,timmat.cs6shw,timmat.cs6ovh,timmat.cs6pft," +
                     "timmat.cs7hdn,timmat.cs7shw,timmat.cs7ovh,timmat.cs7pft," +
                      "timmat.cs8hdn,timmat.cs8shw,timmat.cs8ovh,timmat.cs8pft," +
                     "timmat.cs9hdn,timmat.cs9shw,timmat.cs9ovh,timmat.cs9pft";
                    }
                    Flds = Flds + ",pmcgln.csttyp,pmcgln.aprprc,prmchg.status,prmchg.jobnum,pmcgln.cstcde" +
                  ",prplin.matprp,prplin.labprp,prplin.eqpprp,prplin.subprp,prplin.othprp," +
                  "prplin.usrcs6,prplin.usrcs7,prplin.usrcs8,prplin.usrcs9,prplin.cstcde" +
                  ",jobcst.bllsts,jobcst.blgamt,jobcst.csttyp,jobcst.status,jobcst.jobnum,jobcst.cstcde";

                    //Add to the select, order by, and do the sub-total to g$ fields.
                    Fl2 = StandardReports.Rpt_Fld_Clc();

                    Wh1 = StandardReports.Rpt_Whr_Fld();

                    Flds = Flds + Fl2 + Wh1;
                    // The assembled Flds string is passed only to this check. A result of -1 stops
                    // the report, restores the data fields and returns without printing.
                    if (StandardReports.Rpt_Chk_Scr(ref Flds) == -1)
                    {
                        PrintingStopLight.IsRed = true;
                        ReportObjects.DataField1[1] = SavFld1;
                        ReportObjects.DataField2[1] = SavFld2;
                        return;
                    }

                    // Percent formula handed to Rpt_Usg_Str together with the row text: percnt is
                    // 100 times billamt divided by the sum of budget and change, with CHR164 and
                    // CHR167 as delimiters.
                    NewPct = "acrinv*percnt" + GlobalValues.CHR164 + "(100*" + GlobalValues.CHR167 + "acrinv*billamt" + GlobalValues.CHR167 +
                        ")/(" + GlobalValues.CHR167 + "acrinv*budget" + GlobalValues.CHR167 + "+" + GlobalValues.CHR167 + "acrinv*change" + GlobalValues.CHR167 + ")";
                    // ReadData overwrites RecTmp here. Its comma count gives JxRow, the number of
                    // fields, and so the size of SubGlob.
                    RowData rowData2 = SQLConn.ReadData(PrtSet, false, out RecTmp, false, false);
                    List<string> NoPctFldsList = rowData2.GetFieldData();
                    RowCnt = NoPctFldsList.Count;
                    JxRow = MBString.Str_Ins_Cnt(RecTmp, ",") + 1;
                    SubGlob = new string[JxRow + 1];

                    // With no rows, the exception is logged and rethrown by its own catch, and the
                    // finally block still restores the data fields.
                    if (RowCnt == 0)
                    {
                        PrintingStopLight.IsRed = true;
                        throw new NoRecordsFoundException();
                    }

                    foreach (var Rec in NoPctFldsList)
                    {
                        SubGlob = Rec.ConvertToStringArray();
                        // Pumping messages on each job lets the stop flag be set while the report
                        // runs; it is checked straight after.
                        Application.DoEvents();
                        if (PrintingStopLight.IsRed) break;

                        progressPercent = GlobalValues.RptHdr;
                        // Every job starts from the same header offset computed before the loop.
                        XRpt = REff;

                        JobNum = MBString.Str_Num_Val(SubGlob[1]);
                        // Label for the current job, using the job name looked up in actrec by
                        // number.
                        GlobalValues.RepSel = "Job# " + JobNum.ToString() + " " + MiddleMan.GetField(SQLConn, "actrec", "jobnme", JobNum.ToString(), "recnum");

                        // Starting PrvDiv at 0 means only a division number above 0 can trigger a
                        // heading; codes in a division numbered 0 or less print with no heading.
                        PrvDiv = 0;
                        DivTot = new decimal[6];

                        if (XBlk1 > 0)
                        {
                            // CusTot restarts for every job.
                            CusTot = new decimal[6];
                            for (int I = 1; I <= ICstCde; I++)
                            {
                                Application.DoEvents();
                                if (PrintingStopLight.IsRed) break;
                                CstDiv = CusDiv[I];
                                CurDiv = CusHrs[I];
                                // The buckets are cleared for each cost code so amounts never
                                // carry over from the previous code.
                                PayAmtA = new decimal[10];
                                PayAmtB = new decimal[10];
                                PayAmtC = new decimal[10];
                                SQJrn = "pmcgln.csttyp,pmcgln.aprprc";
                                // Change amounts: approved pmcgln lines of change orders with
                                // status 1 for this job and code, summed into the bucket named by
                                // pmcgln.csttyp.
                                RecTmp = "Select " + SQJrn + " From pmcgln Inner Join prmchg On pmcgln.recnum = prmchg.recnum Where prmchg.status = 1 And prmchg.jobnum = " + JobNum.ToString() + " And pmcgln.cstcde = " + CstDiv.ToString();
                                LabFlds = new string[4];
                                RowData rowData3 = SQLConn.ReadData(RecTmp);
                                List<string> CstAmtList = rowData3.GetFieldData();
                                foreach (var Rec2 in CstAmtList)
                                {
                                    LabFlds = Rec2.ConvertToStringArray();
                                    CstLns = (int)MBString.Str_Num_Val(LabFlds[1]);
                                    PayAmtA[CstLns] += MBString.Str_Num_Val(LabFlds[2]);
                                    PayAmtA[0] += MBString.Str_Num_Val(LabFlds[2]);
                                }
                                SQJrn = "prplin.matprp,prplin.labprp,prplin.eqpprp,prplin.subprp,prplin.othprp,prplin.usrcs6,prplin.usrcs7,prplin.usrcs8,prplin.usrcs9";
                                // Budget amounts: the nine prplin columns go to slots 1 to 9 in
                                // select order, plus slot 0. For example, matprp 500 and labprp
                                // 300 give slot 1 500, slot 2 300 and slot 0 800.
                                RecTmp = "Select " + SQJrn + " From prplin Where recnum = " + JobNum.ToString() + " And cstcde = " + CstDiv.ToString();
                                LabFlds = new string[10];
                                RowData rowData4 = SQLConn.ReadData(RecTmp);
                                List<string> CstLblList = rowData4.GetFieldData();
                                foreach (var Rec2 in CstLblList)
                                {
                                    LabFlds = Rec2.ConvertToStringArray();
                                    for (int b = 1; b <= 9; b++)
                                    {
                                        PayAmtB[b] += MBString.Str_Num_Val(LabFlds[b]);
                                        PayAmtB[0] += MBString.Str_Num_Val(LabFlds[b]);
                                    }
                                }
                                SQJrn = "jobcst.bllsts,jobcst.blgamt,jobcst.csttyp,jobcst.shwamt";
                                // Billed amounts: jobcst rows with status 1 for this job and code,
                                // bucketed by csttyp, each adding blgamt plus shwamt.
                                RecTmp = "Select " + SQJrn + " From jobcst Where status = 1 and jobnum = " + JobNum.ToString() + " And cstcde = " + CstDiv.ToString();
                                LabFlds = new string[5];
                                RowData rowData5 = SQLConn.ReadData(RecTmp);
                                List<string> CstBllList = rowData5.GetFieldData();
                                foreach (var Rec2 in CstBllList)
                                {
                                    LabFlds = Rec2.ConvertToStringArray();
                                    CstLns = (int)MBString.Str_Num_Val(LabFlds[3]);
                                    TotDvw = (int)MBString.Str_Num_Val(LabFlds[1]);
                                    // Billing status 3 always counts, status 1 counts only when
                                    // RptCk1 is 1, and any other status is skipped. A status-3 row
                                    // with blgamt 100 and shwamt 20 adds 120.
                                    switch (TotDvw)
                                    {
                                        case 1:
                                            if (GlobalValues.RptCk1 == 1)
                                            {
                                                Cc = (MBString.Str_Num_Val(LabFlds[2]) + MBString.Str_Num_Val(LabFlds[4]));
                                                PayAmtC[CstLns] += Cc;
                                                PayAmtC[0] += Cc;
                                            }
                                            break;
                                        case 3:
                                            Cc = (MBString.Str_Num_Val(LabFlds[2]) + MBString.Str_Num_Val(LabFlds[4]));
                                            PayAmtC[CstLns] += Cc;
                                            PayAmtC[0] += Cc;
                                            break;
                                        default:

                                            break;
                                    }
                                }
                                // A code prints only if at least one of its three totals is
                                // nonzero, so codes with no activity add no rows and cannot open a
                                // division heading.
                                if (System.Math.Abs(PayAmtC[0]) > 0 || System.Math.Abs(PayAmtB[0]) > 0 || System.Math.Abs(PayAmtA[0]) > 0)
                                {
                                    // Codes are sorted by division, so a larger division number
                                    // marks a new division. The open division's total is printed
                                    // first, then the new heading.
                                    if (CurDiv > PrvDiv)
                                    {
                                        // This is skipped when no division is open yet in this
                                        // job, because DivTot is still all zero.
                                        if (System.Math.Abs(DivTot[1]) > 0 || System.Math.Abs(DivTot[2]) > 0 || System.Math.Abs(DivTot[3]) > 0 || System.Math.Abs(DivTot[4]) > 0 || System.Math.Abs(DivTot[5]) > 0)
                                        {
                                            TxtStr[1] = MBString.Str_Fmt_Cur(DivTot[1]);
                                            TxtStr[2] = MBString.Str_Fmt_Cur(DivTot[2]);
                                            TxtStr[3] = MBString.Str_Fmt_Cur(DivTot[3]);
                                            TxtStr[5] = MBString.Str_Fmt_Cur(DivTot[4]);

                                            OldStr2 = "";
                                            //Percent
                                            if ((DivTot[1] + DivTot[2]) > 0)
                                            {
                                                // The percent is shown only when budget plus change
                                                // is positive; budget 1000, change 200 and billed
                                                // 600 give 50. Otherwise the column is blank and no
                                                // formula is passed.
                                                TxtStr[4] = MBString.Str_Fmt_Cur(100 * DivTot[3] / (DivTot[1] + DivTot[2]));
                                                OldStr2 = "acrinv*percnt" + GlobalValues.CHR164 + "(100*" + GlobalValues.CHR167 + "acrinv*billamt" + GlobalValues.CHR167 +
                        ")/(" + GlobalValues.CHR167 + "acrinv*budget" + GlobalValues.CHR167 + "+" + GlobalValues.CHR167 + "acrinv*change" + GlobalValues.CHR167 + ")";

                                            }
                                            else
                                            {
                                                TxtStr[4] = "";
                                            }

                                            //Build Rpt Line 4
                                            ReportUtilities.Rpt_Wid_Orp(SQLConn, "3,4", RptLns, GlobalValues.RptHdr, ref progressPercent, ref XRpt);
                                            ReportUtilities.Rpt_Usg_Str(SQLConn, "", RptLns[3], TxtStr, ref progressPercent, ref XRpt, ref GlobalValues.RptHdr);
                                            ReportUtilities.Rpt_Usg_Str(SQLConn, "acrinv*budget,acrinv*change,acrinv*billamt,acrinv*percnt,acrinv*balnce", RptLns[4], TxtStr, ref progressPercent, ref XRpt, ref GlobalValues.RptHdr, "acrinv*budget,acrinv*change,acrinv*billamt,acrinv*percnt,acrinv*balnce", OldStr2, PageObject.eRowType.BrkTotal);
                                            ReportUtilities.Rpt_Usg_Str(SQLConn, "", RptLns[5], TxtStr, ref progressPercent, ref XRpt, ref GlobalValues.RptHdr);

                                        }

                                        //Build Rpt Line 1
                                        ReportUtilities.Rpt_Wid_Orp(SQLConn, "1,2", RptLns, GlobalValues.RptHdr, ref progressPercent, ref XRpt);
                                        TxtStr[1] = CusHrs[I].ToString();
                                        // The division name is looked up in cstdiv by the division
                                        // number.
                                        TxtStr[2] = MiddleMan.GetField(SQLConn, "cstdiv", "divnme", CusHrs[I].ToString(), "recnum");
                                        ReportUtilities.Rpt_Usg_Str(SQLConn, "acrinv*divnum,acrinv*divnme", RptLns[1], TxtStr, ref progressPercent, ref XRpt, ref GlobalValues.RptHdr, PageObject.eRowType.Heading);
                                        // Reset after the heading so the new division's sums start
                                        // at zero.
                                        DivTot = new decimal[6];
                                        PrvDiv = CurDiv;
                                    }

                                    // The detail columns map in order to cstcde, cdenme, budget,
                                    // change, billamt, percnt and balnce.
                                    TxtStr[1] = CstDiv.ToString("########0.000");
                                    TxtStr[2] = CusNme[I];
                                    TxtStr[3] = MBString.Str_Fmt_Num(PayAmtB[0]);
                                    TxtStr[4] = MBString.Str_Fmt_Num(PayAmtA[0]);
                                    TxtStr[5] = MBString.Str_Fmt_Num(PayAmtC[0]);
                                    OldStr2 = "";
                                    //Percent
                                    if ((PayAmtB[0] + PayAmtA[0]) > 0)
                                    {
                                        // With budget 1000, change 200 and billed 300, percent is
                                        // 25 and balance below is 900.
                                        TxtStr[6] = MBString.Str_Fmt_Num(100 * PayAmtC[0] / (PayAmtB[0] + PayAmtA[0]));
                                        OldStr2 = NewPct;
                                    }
                                    else
                                    {
                                        TxtStr[6] = "";
                                    }

                                    TxtStr[7] = MBString.Str_Fmt_Num(PayAmtB[0] + PayAmtA[0] - PayAmtC[0]);

                                    // The balance formula is appended after a CHR177 separator, so
                                    // the row carries both formulas; when percent is blank, only
                                    // the balance formula follows the separator.
                                    OldStr2 = OldStr2 + GlobalValues.CHR177 +
                                                "acrinv" + "*balnce" + GlobalValues.CHR164 +
                                                "(" + GlobalValues.CHR167 + "acrinv" + "*budget" + GlobalValues.CHR167 + "+" +
                                                GlobalValues.CHR167 + "acrinv" + "*change" + GlobalValues.CHR167 + ")" +
                                                "-" + GlobalValues.CHR167 + "acrinv" + "*billamt" + GlobalValues.CHR167;

                                    ReportUtilities.Rpt_Usg_Str(SQLConn, "acrinv*cstcde,acrinv*cdenme,acrinv*budget,acrinv*change,acrinv*billamt,acrinv*percnt,acrinv*balnce", RptLns[2], TxtStr, ref progressPercent, ref XRpt, ref GlobalValues.RptHdr, "acrinv*budget,acrinv*change,acrinv*billamt,acrinv*percnt,acrinv*balnce", OldStr2);
                                    // Job and division totals take the same amounts; slot 4
                                    // accumulates the balance of each code.
                                    CusTot[1] += PayAmtB[0];
                                    CusTot[2] += PayAmtA[0];
                                    CusTot[3] += PayAmtC[0];
                                    CusTot[4] = CusTot[4] + PayAmtB[0] + PayAmtA[0] - PayAmtC[0];
                                    DivTot[1] += PayAmtB[0];
                                    DivTot[2] += PayAmtA[0];
                                    DivTot[3] += PayAmtC[0];
                                    DivTot[4] = DivTot[4] + PayAmtB[0] + PayAmtA[0] - PayAmtC[0];
                                }
                            }
                            // A stop inside the cost-code loop also leaves the job loop here,
                            // skipping that job's totals and Rpt_End_Rpt.
                            if (PrintingStopLight.IsRed) break;

                            //Total total field to capture last record data.
                            if (System.Math.Abs(DivTot[1]) > 0 || System.Math.Abs(DivTot[2]) > 0 || System.Math.Abs(DivTot[3]) > 0 || System.Math.Abs(DivTot[4]) > 0 || System.Math.Abs(DivTot[5]) > 0)
                            {
                                TxtStr[1] = MBString.Str_Fmt_Cur(DivTot[1]);
                                TxtStr[2] = MBString.Str_Fmt_Cur(DivTot[2]);
                                TxtStr[3] = MBString.Str_Fmt_Cur(DivTot[3]);
                                TxtStr[5] = MBString.Str_Fmt_Cur(DivTot[4]);

                                OldStr2 = "";
                                //Percent
                                if ((DivTot[1] + DivTot[2]) > 0)
                                {
                                    TxtStr[4] = MBString.Str_Fmt_Cur(100 * DivTot[3] / (DivTot[1] + DivTot[2]));
                                    OldStr2 = NewPct;
                                }
                                else
                                {
                                    TxtStr[4] = "";
                                }

                                //Build Rpt Line 4
                                ReportUtilities.Rpt_Wid_Orp(SQLConn, "3,4", RptLns, GlobalValues.RptHdr, ref progressPercent, ref XRpt);
                                ReportUtilities.Rpt_Usg_Str(SQLConn, "", RptLns[3], TxtStr, ref progressPercent, ref XRpt, ref GlobalValues.RptHdr);
                                ReportUtilities.Rpt_Usg_Str(SQLConn, "acrinv*budget,acrinv*change,acrinv*billamt,acrinv*percnt,acrinv*balnce", RptLns[4], TxtStr, ref progressPercent, ref XRpt, ref GlobalValues.RptHdr, "acrinv*budget,acrinv*change,acrinv*billamt,acrinv*percnt,acrinv*balnce", OldStr2, PageObject.eRowType.BrkTotal);
                                ReportUtilities.Rpt_Usg_Str(SQLConn, "", RptLns[5], TxtStr, ref progressPercent, ref XRpt, ref GlobalValues.RptHdr);

                            }

                            TxtStr[1] = MBString.Str_Fmt_Cur(CusTot[1]);
                            TxtStr[2] = MBString.Str_Fmt_Cur(CusTot[2]);
                            TxtStr[3] = MBString.Str_Fmt_Cur(CusTot[3]);
                            TxtStr[5] = MBString.Str_Fmt_Cur(CusTot[4]);

                            OldStr2 = "";
                            //Percent
                            if ((CusTot[1] + CusTot[2]) > 0)
                            {
                                TxtStr[4] = MBString.Str_Fmt_Cur(100 * CusTot[3] / (CusTot[1] + CusTot[2]));
                                OldStr2 = NewPct;
                            }
                            else
                            {
                                TxtStr[4] = "";
                            }

                            //Build Rpt Line 6
                            ReportUtilities.Rpt_Wid_Orp(SQLConn, "6,7", RptLns, GlobalValues.RptHdr, ref progressPercent, ref XRpt);
                            ReportUtilities.Rpt_Usg_Str(SQLConn, "", RptLns[6], TxtStr, ref progressPercent, ref XRpt, ref GlobalValues.RptHdr);
                            ReportUtilities.Rpt_Usg_Str(SQLConn, "acrinv*budget,acrinv*change,acrinv*billamt,acrinv*percnt,acrinv*balnce", RptLns[7], TxtStr, ref progressPercent, ref XRpt, ref GlobalValues.RptHdr, "acrinv*budget,acrinv*change,acrinv*billamt,acrinv*percnt,acrinv*balnce", OldStr2, PageObject.eRowType.RptTotal);
                        }
                        // Runs once per job, including jobs processed when no cost codes exist.
                        ReportUtilities.Rpt_End_Rpt(SQLConn, ref progressPercent);
                        //NOTE: re-size array at beginning and end of each record to avoid index error at End Report.
                        SubGlob = new string[SubGlob.GetUpperBound(0) + 1];
                    }

                    //NOTE: Restore the Datafield values that were set.
                    ReportObjects.DataField1[1] = SavFld1;
                    // Restores the data fields on the normal path; the finally block sets the same
                    // values again.
                    ReportObjects.DataField2[1] = SavFld2;
                }
            }
            catch (CustomErrorException boEx)
            {
                Log.Exception(boEx);
                // These two exception types are logged and passed on with their own type, while
                // any other exception is wrapped with the method name.
                throw boEx;
            }
            catch (NoRecordsFoundException nrf)
            {
                Log.Exception(nrf);
                throw nrf;
            }
            catch (Exception ex)
            {
                Log.Exception(ex);
                throw new CustomErrorException("Error in Rpt03100826. " + ex.Message);
            }
            finally
            {
                // FldsSaved becomes true only after both values are saved, so a failure before
                // that point leaves the data fields untouched rather than overwriting them with
                // empty strings.
                if (FldsSaved)
                {
                    ReportObjects.DataField1[1] = SavFld1;
                    ReportObjects.DataField2[1] = SavFld2;
                }
            }
        }
    }
}
