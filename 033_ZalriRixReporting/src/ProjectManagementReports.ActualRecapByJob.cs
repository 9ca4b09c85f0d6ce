/*
 * Builds the Actual Recap By Job report. It runs the report's main query, and for each returned
 * row it sums jobcst.cstamt for that job and works out profit or loss, return on sales and profit
 * on cost. Each detail row is printed through ReportUtilities along with spreadsheet-style
 * formulas for the computed columns and two drill-down links. The running sums then feed a totals
 * row and an averages row, and optional trailer lines are added. The drill-down controller and the
 * RPF name are kept in the class's static fields, so they must be set before the row loop.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using NorveTor.SQL;
using ZalriRix.DataAccess;
using ZalriRix.DrillDown;
using ZalriRix.ReportManager;
using ZalriRix.DateUtilities;
using ZalriRix.Foundation;
using ZalriRix.StringUtilities;
using ZalriRix.NumberUtilities;
using Sage.Diagnostics;
using S = ZalriRix.ReportManager.StandardReports;
using G = ZalriRix.ReportManager.GlobalValues;
using MB = ZalriRix.StringUtilities.MBString;
using SL = ZalriRix.PrintingUtilities.PrintingStopLight;


namespace ZalriRix.Reporting
{
    public partial class ProjectManagementReports
    {
        /// <summary>
        /// This routine will generate Report 06011351 - Actual Recap By Job
        /// </summary>
        /// <param name="RptLns">A string array of all the Lines of this report</param>
        /// <returns>Nothing</returns>
        public static void Rpt06011351(string[] RptLns)
        {
            // Same report without drill-down. A null controller is passed, and it ends up stored
            // in mDrillDownController.
            Rpt06011351(RptLns, null);
        }

        /// <summary>
        /// This routine will generate Report 06011351 - Actual Recap By Job
        /// </summary>
        /// <param name="RptLns">A string array of all the Lines of this report</param>
        /// <param name="drillDownController">The drill down controller object to use to display the drill down lookup screen</param>
        /// <returns>Nothing</returns>
        public static void Rpt06011351(string[] RptLns, ZalriRix.DrillDown.Controller drillDownController)
        {
            string[] tblArr = new string[2];
            string[] s = new string[12];
            string AllFld, Fld, FldClc, Whr, fldGrp, SubTotalRow, RptCodeData = String.Empty, RptSql, RptActMap, RptFldTyp, RptFldLen, RptPagLne, sRPTTTLCST = "", sRPTACTPRC = "", sRTNRTNSLS = "", sActPrcTotal;
            int RptAnz = 0, RptFldCnt, RptRecLne, PageWidth = 0;
            decimal Recordcount = 0, TotalJobCost = 0, SumJobCost = 0, SumChangeAmt = 0, JobCost;
            string AmountRow, PreviousRPTGUIDS, CurrentRPTGUIDS = string.Empty;
            // Shared static state read by CodedReportMiracleWorker below. mDrillReportRPF names
            // the report opened when drilling into the total cost column.
            mDrillDownController = drillDownController;
            mDrillReportRPF = "06010221.RPF";

            try
            {
                using (Connection SQL = DatabaseConnection.singleton.Database.CreateConnection())
                {
                    RptActMap = G.RptHdr;
                    RptPagLne = G.RptHdr;
                    while (RptPagLne.Length > 0)
                    {
                        // Walks the header text, adding to RptAnz the numeric value that
                        // MB.Str_Nxt_Str extracts with a tab separator. It then consumes the rest
                        // of the entry up to G.CrtLnf. The loop depends on these by-ref calls
                        // shrinking RptPagLne to empty.
                        RptAnz = (int)(RptAnz + MB.Str_Num_Val(MB.Str_Nxt_Str(3, ref RptPagLne, "\t")));
                        RptFldLen = MB.Str_Nxt_Str(2, ref RptPagLne, G.CrtLnf);
                    }

                    AllFld = G.AllFld;
                                       
                    // The field list is jobcst.cstamt plus the calculation items plus the search
                    // conditions. Rpt_Chk_Scr may rewrite it by ref. A result of -1 turns the stop
                    // light red and ends the report with no output.
                    AllFld = AllFld + ",jobcst.cstamt";
                    FldClc = S.Rpt_Fld_Clc(); /* Get field Calculation Items */
                    Whr = S.Rpt_Whr_Fld(); /* Get Search Conditions */
                    AllFld = AllFld + FldClc + Whr;

                    if (S.Rpt_Chk_Scr(ref AllFld) == -1)
                    {
                        SL.IsRed = true;
                        return;
                    }


                    /* execute sql */
                    RptSql = G.RptSql;
                    // Runs the main report SQL held in G.RptSql. The comma-separated field types
                    // come back in RptFldTyp and are reused by the optional trailer lines.
                    RowData FullData = MiddleMan_Extensions.ReadData(SQL, RptSql, false, out RptFldTyp, false, false);
                    List<string> theData = FullData.GetFieldData();
                    RptRecLne = theData.Count;
                    // The field count is one more than the number of commas; for example, "a,b,c"
                    // gives 3. The array has one extra slot because the code reads fields from
                    // index 1.
                    RptFldCnt = MB.Str_Ins_Cnt(RptFldTyp, ",") + 1;
                    string[] tblArry = new string[RptFldCnt + 1];
                    if (RptRecLne == 0)
                    {
                        // An empty result is reported as an exception instead of an empty report.
                        // The catch below logs it and rethrows it.
                        SL.IsRed = true;
                        throw new NoRecordsFoundException();
                    }

                    // Field references used inside the row formulas, each wrapped in G.CHR167
                    // markers: total cost, actual price and profit/loss.
                    sRPTTTLCST = G.CHR167 + "actrec*ttlcst" + G.CHR167;

                    sRPTACTPRC = G.CHR167 + "actrec.actprc" + G.CHR167;

                    sRTNRTNSLS = G.CHR167 + "actrec*pftlss" + G.CHR167;

                    // Blnk stays true until the first detail row that returns GUIDs. It decides
                    // whether FullT (the first row) or only PartT (the latest row) is updated.
                    bool Blnk = true;

                    string FullT = string.Empty;
                    string PartT = string.Empty;

                    foreach (string eachDataRow in theData)
                    {
                        tblArry = MB.ConvertToStringArray(eachDataRow);
                        // Lets pending UI events run, so anything that sets SL.IsRed meanwhile
                        // stops the report before the next row is processed.
                        Application.DoEvents();
                        if (SL.IsRed)
                        {
                            return;
                        }
                        Recordcount++;
                        // JobCost holds the numeric value of the row's second field. It is then
                        // used as the job number in the nested jobcst query and in the drill-down
                        // filter.
                        JobCost = ZalriRix.StringUtilities.MBString.Str_Num_Val(tblArry[2]);
                        Fld = "jobcst.cstamt";

                        RptSql = "Select " + Fld + " From jobcst Where jobnum = " + JobCost.ToString() + " And status = 1";
                        tblArr = new string[2];

                        RowData NestedData = MiddleMan_Extensions.ReadData(SQL, RptSql);
                        List<string> nestedInfo = NestedData.GetFieldData();

                        // The total restarts for each row, and only jobcst lines with status 1 for
                        // that job are added.
                        TotalJobCost = 0;
                        foreach (string someData in nestedInfo)
                        {
                            tblArr = MB.ConvertToStringArray(someData);
                            TotalJobCost += MB.Str_Num_Val(tblArr[1]);
                        }

                        SumJobCost += TotalJobCost;
                        // Field 6 fills the actrec.actprc column (s[7]), and SumChangeAmt is its
                        // running total for the totals and averages rows.
                        SumChangeAmt += MB.Str_Num_Val(tblArry[6]);
                        s[1] = tblArry[1];
                        s[2] = tblArry[2];
                        s[3] = tblArry[3];
                        s[4] = tblArry[4];
                        s[5] = tblArry[5];
                        s[6] = MB.Str_Fmt_Num(TotalJobCost);
                        s[7] = tblArry[6];
                        // Profit/loss is price minus total cost, and a negative result is shown as
                        // its absolute value in parentheses. For example, price 1000 and cost 1200
                        // give "(" + formatted 200 + ")".
                        if (MB.Str_Num_Val(tblArry[6]) - TotalJobCost < 0)
                        {
                            s[8] = "("+MB.Str_Fmt_Cur(System.Math.Abs(MB.Str_Num_Val(tblArry[6]) - TotalJobCost))+")";
                        }
                        else
                        {
                            s[8] = MB.Str_Fmt_Cur(MB.Str_Num_Val(tblArry[6]) - TotalJobCost);
                        }
                        if (MB.Str_Num_Val(tblArry[6]) > 0)
                        {
                            // Return on sales parses s[8] back to a number and divides it by the
                            // price, times 100. It prints 0 when the price is not positive or the
                            // ratio is negative.
                            if (MB.Str_Num_Val(s[8]) / MB.Str_Num_Val(tblArry[6]) >= 0)
                            {
                                s[9] = MB.Str_Fmt_Num(MB.Str_Num_Val(s[8]) / MB.Str_Num_Val(tblArry[6]) * 100);
                            }
                            else{
                                s[9] = MB.Str_Fmt_Cur(0);
                            }
                        }
                        else{
                            s[9] = MB.Str_Fmt_Cur(0);
                        }
                        if (TotalJobCost > 0)
                        {
                            // Profit on cost is s[8] divided by total cost, times 100. It is 0
                            // when the total cost is zero or less, which avoids dividing by zero.
                            s[10] = MB.Str_Fmt_Num(MB.Str_Num_Val(s[8]) / TotalJobCost * 100);
                        }
                        else{
                            s[10] = MB.Str_Fmt_Cur(0);
                        }

                        // Formula text for the computed columns, mirroring the C# math above.
                        // G.CHR164 separates a column name from its expression, and G.CHR177
                        // separates entries. Return on sales and profit on cost are rounded to 2
                        // places and fall back to 0 under the same conditions as above.
                        CurrentRPTGUIDS = ("actrec*pftlss" + G.CHR164 + sRPTACTPRC + "-" + sRPTTTLCST);
                        CurrentRPTGUIDS = CurrentRPTGUIDS + (G.CHR177 + "actrec*rtnsls" + G.CHR164 + "IF(" + sRPTACTPRC + ">0,IF(" + sRTNRTNSLS + "/" + sRPTACTPRC + ">=0,ROUND(" + sRTNRTNSLS + "/" + sRPTACTPRC + "*100,2),0),0)");
                        CurrentRPTGUIDS = CurrentRPTGUIDS + (G.CHR177 + "actrec*pftprc" + G.CHR164 + "IF(" + sRPTTTLCST + ">0,IF(" + sRTNRTNSLS + ">=0,ROUND(" + sRTNRTNSLS + "/" + sRPTTTLCST + "*100,2),0),0)");

                        // Prints the detail line RptLns[1] with the ten values in s[1]..s[10], in
                        // the same order as the column list.
                        ReportUtilities.Rpt_Usg_Str(SQL, "actrec.lotnum,actrec.recnum,actrec.jobnme,actrec.modnme,actrec.actdte,actrec*ttlcst,actrec.actprc,actrec*pftlss,actrec*rtnsls,actrec*pftprc", RptLns[1], s, ref RptActMap, ref RptAnz, ref G.RptHdr, "actrec*ttlcst,actrec.actprc,actrec*pftlss,actrec*rtnsls,actrec*pftprc", CurrentRPTGUIDS);
                        // The first comma-separated GUID returned here marks this row's cell. The
                        // first one seen becomes FullT, and PartT tracks the latest, so the pair
                        // spans all detail rows for the COUNT used in the averages.
                        PreviousRPTGUIDS = ReportUtilities.GetLastReportGUIDs(5);


                        if ((PreviousRPTGUIDS.Length > 0))
                        {
                            if (Blnk)
                            {
                                Blnk = false;
                                FullT = G.CHR167 + MB.Str_Nxt_Stx(ref PreviousRPTGUIDS, ",") + G.CHR167;
                                PartT = FullT;
                            }
                            else
                            {
                                PartT = G.CHR167 + MB.Str_Nxt_Stx(ref PreviousRPTGUIDS, ",") + G.CHR167;
                            }
                        }




                        RptCodeData = ReportUtilities.GetBottomDetailRows(RptLns[1] + G.CrtLnf, RptActMap, ref PageWidth);
                        // Two drill-downs per row: one keyed on actrec.recnum, and one on total
                        // cost. The second opens mDrillReportRPF filtered to this job's status-1
                        // jobcst lines.
                        ReportUtilities.CodedReportMiracleWorker(RptLns[1], RptCodeData, mDrillDownController, ref PageWidth, "actrec.recnum", "actrec.recnum", "", "", true);

                        string sAdditionalWhereClause = "jobcst.jobnum = " + JobCost.ToString() + " And jobcst.status = 1";
                        ReportUtilities.CodedReportMiracleWorker(RptLns[1], RptCodeData, mDrillDownController, ref PageWidth, "", "actrec*ttlcst", mDrillReportRPF, sAdditionalWhereClause, true);

                        // Replaces tblArry with an empty array of the same length before the next
                        // row fills it.
                        tblArry = new string[tblArry.GetUpperBound(0) + 1];
                    }
                    ReportUtilities.Rpt_Wid_Orp(SQL, "2,3", RptLns, G.RptHdr, ref RptActMap, ref RptAnz);

                    // The totals row repeats the per-row math on the sums: profit/loss in s[3],
                    // return on sales in s[4] and profit on cost in s[5].
                    s[1] = MB.Str_Fmt_Num(SumJobCost);
                    s[2] = MB.Str_Fmt_Num(SumChangeAmt);
                    if (SumChangeAmt - SumJobCost < 0)
                    {
                        s[3] = "(" + MB.Str_Fmt_Cur(System.Math.Abs(SumChangeAmt - SumJobCost)) + ")";
                    }
                    else
                    {
                        s[3] = MB.Str_Fmt_Cur(SumChangeAmt - SumJobCost);
                    }
                    if (SumChangeAmt > 0)
                    {
                        if (MB.Str_Num_Val(s[3]) / SumChangeAmt >= 0)
                        {
                            s[4] = MB.Str_Fmt_Num(MB.Str_Num_Val(s[3]) / SumChangeAmt * 100);
                        } 
                        else
                        {
                            s[4] = MB.Str_Fmt_Cur(0);
                        }

                    }
                    else
                    {
                        s[4] = MB.Str_Fmt_Cur(0);
                    }
                    if (SumJobCost > 0)
                    {
                        s[5] = MB.Str_Fmt_Num(MB.Str_Num_Val(s[3]) / SumJobCost * 100);
                    }
                    else
                    {
                        s[5] = MB.Str_Fmt_Cur(0);
                    }
                    sActPrcTotal = G.CHR167 + "actrec*actprc" + G.CHR167;
                    AmountRow = string.Empty;
                    // When the summed price is zero, the return-on-sales formula is left out, so
                    // the formula string starts with the G.CHR177 separator.
                    if (SumChangeAmt != 0)
                    {
                        AmountRow = "actrec*rtnsls" + G.CHR164 + "IF(" + sActPrcTotal + ">0,IF(" + sRTNRTNSLS + "/" + sActPrcTotal + ">=0,ROUND(" + sRTNRTNSLS + "/" + sActPrcTotal + "*100,2),0),0)";
                    }
                    CurrentRPTGUIDS = AmountRow + (G.CHR177 + "actrec*pftprc" + G.CHR164 + "IF(" + sRPTTTLCST + ">0,IF(" + sRTNRTNSLS + ">=0,ROUND(" + sRTNRTNSLS + "/" + sRPTTTLCST + "*100,2),0),0)");

                    ReportUtilities.Rpt_Usg_Str(SQL, "actrec*ttlcst,actrec*actprc,actrec*pftlss,actrec*rtnsls,actrec*pftprc", RptLns[2], s, ref RptActMap, ref RptAnz, ref G.RptHdr, "actrec*ttlcst,actrec*actprc,actrec*pftlss,actrec*rtnsls,actrec*pftprc", CurrentRPTGUIDS, PageObject.eRowType.SubTotalRow);

                    PreviousRPTGUIDS = ReportUtilities.GetLastReportGUIDs(5);

                    SubTotalRow = string.Empty;
                    AmountRow = string.Empty;
                    if ((PreviousRPTGUIDS.Length > 0))
                    {
                        // The first two GUIDs returned for the totals row are taken as the total
                        // cost cell and the total price cell, which the average formulas refer to.
                        SubTotalRow = G.CHR167 + MB.Str_Nxt_Stx(ref PreviousRPTGUIDS, ",") + G.CHR167;
                        AmountRow = G.CHR167 + MB.Str_Nxt_Stx(ref PreviousRPTGUIDS, ",") + G.CHR167;
                    }
                    fldGrp = "COUNT(" + FullT + ":" + PartT + ")";



                    // Averages divide the sums by Recordcount, which is at least 1 here because an
                    // empty result throws before the loop. For example, cost 3000 and price 2400
                    // over 3 rows print 1000, 800 and "(" + formatted 200 + ")".
                    s[1] = MB.Str_Fmt_Num(SumJobCost / Recordcount);
                    s[2] = MB.Str_Fmt_Num(SumChangeAmt / Recordcount);
                    if (SumChangeAmt - SumJobCost < 0)
                    {
                        s[3] = "(" + MB.Str_Fmt_Cur(System.Math.Abs(SumChangeAmt - SumJobCost) / Recordcount ) + ")";
                    }
                    else
                    {
                        s[3] = MB.Str_Fmt_Cur((SumChangeAmt - SumJobCost) / Recordcount);
                    }
                    // The average formulas divide the totals-row cells by the COUNT over the
                    // FullT:PartT range. The price and profit averages are added only when the
                    // summed price is nonzero.
                    CurrentRPTGUIDS = "actrec*avgcst" + G.CHR164 + SubTotalRow + "/" + fldGrp;
                    if (SumChangeAmt != 0)
                    {
                        CurrentRPTGUIDS = CurrentRPTGUIDS + (G.CHR177 + "actrec*avgprc" + G.CHR164 + AmountRow + "/" + fldGrp);
                        CurrentRPTGUIDS = CurrentRPTGUIDS + (G.CHR177 + "actrec*avgpft" + G.CHR164 + "(" + AmountRow + "-" + SubTotalRow + ")/" + fldGrp);
                    }
                    ReportUtilities.Rpt_Usg_Str(SQL, "actrec*avgcst,actrec*avgprc,actrec*avgpft", RptLns[3], s, ref RptActMap, ref RptAnz, ref G.RptHdr, "actrec*avgcst,actrec*avgprc,actrec*avgpft", CurrentRPTGUIDS);
                    // When G.RptCk1 is 1, trailer lines RptLns[4] through RptLns[8] are printed
                    // with the main query's field types and the current s values.
                    if (G.RptCk1 == 1)
                    {
                        ReportUtilities.Rpt_Usg_Str(SQL, RptFldTyp, RptLns[4], s, ref RptActMap, ref RptAnz, ref G.RptHdr); 
                        ReportUtilities.Rpt_Wid_Orp(SQL, "5,6,7", RptLns, G.RptHdr, ref RptActMap, ref RptAnz);

                        ReportUtilities.Rpt_Usg_Str(SQL, RptFldTyp, RptLns[4], s, ref RptActMap, ref RptAnz, ref G.RptHdr);
                        ReportUtilities.Rpt_Usg_Str(SQL, RptFldTyp, RptLns[5], s, ref RptActMap, ref RptAnz, ref G.RptHdr);
                        ReportUtilities.Rpt_Usg_Str(SQL, RptFldTyp, RptLns[6], s, ref RptActMap, ref RptAnz, ref G.RptHdr);
                        ReportUtilities.Rpt_Usg_Str(SQL, RptFldTyp, RptLns[7], s, ref RptActMap, ref RptAnz, ref G.RptHdr);
                        ReportUtilities.Rpt_Usg_Str(SQL, RptFldTyp, RptLns[8], s, ref RptActMap, ref RptAnz, ref G.RptHdr); 
                    }
                    ReportUtilities.Rpt_End_Rpt(SQL, ref RptActMap); /* close all opend tables, remove session table */
                }
            }
            catch (CustomErrorException err)
            {
                // Known report exceptions are logged and passed on as the same exception type.
                Log.Exception(err);
                throw err;
            }
            catch (NoRecordsFoundException err)
            {
                Log.Exception(err);
                throw err;
            }
            catch (System.Exception err)
            {
                // Any other exception is logged and wrapped in CustomErrorException, with the
                // report name put before the original message.
                Log.Exception(err);
                throw new CustomErrorException("Error in Rpt06011351. " + err.Message);
            }
        }
    }
}
