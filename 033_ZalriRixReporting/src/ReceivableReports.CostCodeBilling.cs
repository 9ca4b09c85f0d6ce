/*
 * Builds a per-job billing report broken down by cost code, plus four pairs of thin entry points
 * that hand off to the combined invoice aging report methods. Rpt03100821 selects timmat record
 * numbers through the shared report filter and walks them one job at a time. For each job it
 * re-reads the whole CstCde table and runs three queries per cost code: approved change amounts
 * from pmcgln/prmchg, budget columns from prplin, and billed amounts from jobcst. It prints a
 * detail line for each cost code with any nonzero amount, then a totals block and an end-of-report
 * call for that job. ReportObjects.DataField1[1] and DataField2[1] are swapped to timmat.recnum
 * for the run and put back before each normal or early return.
 */
using System;
using System.Collections.Generic;
using NorveTor.SQL;
using ZalriRix.StringUtilities;
using ZalriRix.PrintingUtilities;
using ZalriRix.ReportManager;
using ZalriRix.DataAccess;
using ZalriRix.DrillDown;

namespace ZalriRix.Reporting
{
    public partial class ReceivableReports
    {
        /// <summary>
        /// The single-argument overload passes a null drill-down controller; the two-argument
        /// overload forwards to ARSRCombinedInvoiceAgingReport with the flag false, where
        /// Rpt03010391 passes true.
        /// </summary>
        public static void Rpt03010381(string[] RptLns)
        {
            Rpt03010381(RptLns, null);
        }
        public static void Rpt03010381(string[] RptLns,Controller drillDownController)
        {
            ARSRCombinedInvoiceAgingReport(RptLns,drillDownController, false);
        }

        public static void Rpt03010391(string[] RptLns)
        {
            Rpt03010391(RptLns, null);
        }
        public static void Rpt03010391(string[] RptLns,Controller drillDownController)
        {
            ARSRCombinedInvoiceAgingReport(RptLns,drillDownController, true);
        }

        /// <summary>
        /// Rpt03010386 and Rpt03010396 repeat the same pattern for
        /// ARSRCombinedInvoiceAgingLongReport, passing false and true respectively.
        /// </summary>
        public static void Rpt03010386(string[] RptLns)
        {
            Rpt03010386(RptLns, null);
        }
        public static void Rpt03010386(string[] RptLns,Controller drillDownController)
        {
            ARSRCombinedInvoiceAgingLongReport(RptLns,drillDownController, false);
        }

        public static void Rpt03010396(string[] RptLns)
        {
            Rpt03010396(RptLns, null);
        }
        public static void Rpt03010396(string[] RptLns,Controller drillDownController)
        {
            ARSRCombinedInvoiceAgingLongReport(RptLns, drillDownController,true);
        }


        /// <summary>
        /// RptLns[1] is used as the detail-line layout, and RptLns[2] and RptLns[3] for the totals
        /// block, so the array must hold at least four entries.
        /// </summary>
        public static void Rpt03100821(string[] RptLns)
        {
            // DxTmt, DxBudget and DxBillAmt keep the cost code's grand sum in slot 0 and per-type
            // sums in slots 1 to 9, indexed by csttyp or column position; a csttyp outside 0..9
            // throws IndexOutOfRangeException, which the general catch wraps.
            decimal[] DxTmt = new decimal[10];
            decimal[] DxBudget = new decimal[10];

            decimal[] DxBillAmt = new decimal[10];
            // DxTotal is reset once per job and accumulates budget (1), change (2), billed (3) and
            // balance (4) across the printed cost codes.
            decimal[] DxTotal = new decimal[6];

            // FRptData slots 1 to 7 carry one detail line's columns; the totals block reuses slots
            // 1 to 5 in a different order.
            string[] FRptData = new string[11];

            string FAllFld = string.Empty;
            string FFldClc = string.Empty;
            string FWhrFld = string.Empty;
            string FRp1Fld = string.Empty;
            int FNumHdr = 0;
            string FRepHdr = string.Empty;
            string FRp1Hdr = string.Empty;

            long FNumJob = 0;

            decimal FJob = 0;
            string FJobLns = string.Empty;
            long FNumRec = 0;
            string FQueryArgs = string.Empty;

            string FFldLine = string.Empty;

            string[] FTransData = new string[] { };
            string FOldFld1 = string.Empty;
            string FOldFld2 = string.Empty;

            // FCls first holds the number of cost codes read, then is reused for each cost code's
            // recnum.
            decimal FCls;
            decimal FAmt = 0;

            string FCdeLns = string.Empty;
            int FNumRpt = 0;

            try
            {
                using (Connection DatabaseWrited = ZalriRix.DataAccess.DatabaseConnection.singleton.Database.CreateConnection())
                {
                    FRepHdr = GlobalValues.RptHdr;
                    FRp1Hdr = GlobalValues.RptHdr;

                    // Each pass adds a numeric value taken from the header text to FNumRpt; the
                    // loop relies on the Str_Nxt_Str calls shortening FRp1Hdr through its ref
                    // argument until it is empty, and FNumHdr ends up equal to the final sum.
                    while (FRp1Hdr.Length > 0)
                    {
                        FNumRpt = (int)(FNumRpt + StringUtilities.MBString.Str_Num_Val(StringUtilities.MBString.Str_Nxt_Str(3, ref FRp1Hdr, "\t")));
                        FNumHdr = FNumRpt;
                        FRp1Fld = StringUtilities.MBString.Str_Nxt_Str(2, ref FRp1Hdr, GlobalValues.CrtLnf);
                    }

                    // The previous field names are saved here and restored before every normal
                    // return, so later reports see the settings they had before this one ran.
                    FOldFld1 = ReportObjects.DataField1[1];
                    FOldFld2 = ReportObjects.DataField2[1];
                    ReportObjects.DataField1[1] = "timmat.recnum";
                    ReportObjects.DataField2[1] = "timmat.recnum";

                    // Rpt_Whr_Rpt fills FWhrFld with the user's selection on timmat.recnum, and
                    // that clause is folded into the record-number query ordered by recnum.
                    ReportUtilities.Rpt_Whr_Rpt(DatabaseWrited, "timmat.recnum", ref FWhrFld);
                    string FQuery = ReportUtilities.BuildNewQuery(string.Format("Select timmat.recnum From timmat"), FWhrFld, " Order By timmat.recnum");

                    // FAllFld lists every field the report can touch; the cs6–cs9 and other-cost
                    // columns are added only when RptCk2 is 1, and the selection-dependent fields
                    // from Rpt_Fld_Clc and Rpt_Whr_Fld are appended before the check.
                    FAllFld = GlobalValues.AllFld;
                    FAllFld = FAllFld + ",actrec.jobnme,timmat.mtrhdn,timmat.mtrshw,timmat.mtrovh,timmat.mtrpft,timmat.labhdn,timmat.labshw,timmat.labovh,timmat.labpft,timmat.eqphdn,timmat.eqpshw,timmat.eqpovh,timmat.eqppft,timmat.subhdn,timmat.subshw,timmat.subovh,timmat.subpft";
                    if (GlobalValues.RptCk2 == 1)
                    {
                        FAllFld = FAllFld + ",timmat.otrhdn,timmat.otrshw,timmat.otrovh,timmat.otrpft,timmat.cs6hdn,timmat.cs6shw,timmat.cs6ovh,timmat.cs6pft,timmat.cs7hdn,timmat.cs7shw,timmat.cs7ovh,timmat.cs7pft,timmat.cs8hdn,timmat.cs8shw,timmat.cs8ovh,timmat.cs8pft,timmat.cs9hdn,timmat.cs9shw,timmat.cs9ovh,timmat.cs9pft";
                    }
                    FAllFld = FAllFld + ",pmcgln.csttyp,pmcgln.aprprc,prmchg.status,prmchg.jobnum,pmcgln.cstcde";
                    FAllFld = FAllFld + ",prplin.matprp,prplin.labprp,prplin.eqpprp,prplin.subprp,prplin.othprp,prplin.usrcs6,prplin.usrcs7,prplin.usrcs8,prplin.usrcs9,prplin.cstcde";
                    FAllFld = FAllFld + ",jobcst.bllsts,jobcst.blgamt,jobcst.csttyp,jobcst.status,jobcst.jobnum,jobcst.cstcde";
                    FFldClc = StandardReports.Rpt_Fld_Clc();
                    FWhrFld = StandardReports.Rpt_Whr_Fld();
                    FAllFld = FAllFld + FFldClc + FWhrFld;
                    // A result of -1 from Rpt_Chk_Scr stops the report quietly: the stop light is
                    // set and the fields are restored without raising an error.
                    if (StandardReports.Rpt_Chk_Scr(ref FAllFld) == -1)
                    {
                        PrintingStopLight.IsRed = true;
                        ReportObjects.DataField1[1] = FOldFld1;
                        ReportObjects.DataField2[1] = FOldFld2;
                        return;
                    }

                    var readData = DatabaseWrited.ReadData(FQuery, false, out FQueryArgs, false, false);
                    List<string> fieldsData = readData.GetFieldData();
                    FNumRec = fieldsData.Count;

                    // FTransData is presized from the comma count of the returned query arguments,
                    // for example "a,b,c" gives 3 + 1 = 4 slots, but each row later replaces it
                    // through ConvertToStringArray.
                    int lenQueryArgs = MBString.Str_Ins_Cnt(FQueryArgs, ",") + 1;

                    FTransData = new string[lenQueryArgs + 1];
                    // An empty selection sets the stop light, restores the fields and throws
                    // NoRecordsFoundException, which the matching catch logs and rethrows
                    // unchanged.
                    if (FNumRec == 0)
                    {
                        PrintingStopLight.IsRed = true;
                        ReportObjects.DataField1[1] = FOldFld1;
                        ReportObjects.DataField2[1] = FOldFld2;
                        throw new NoRecordsFoundException();
                    }
                    // Rows from ConvertToStringArray are read from index 1 in SELECT order, so
                    // index 1 here is the first selected column.
                    foreach (var fieldData in fieldsData)
                    {
                        FTransData = MBString.ConvertToStringArray(fieldData);
                        // DoEvents lets the UI process input between jobs, so setting
                        // PrintingStopLight.IsRed ends the loop before the next job starts.
                        System.Windows.Forms.Application.DoEvents();
                        if (PrintingStopLight.IsRed)
                        {
                            break;
                        }
                        FRepHdr = GlobalValues.RptHdr;
                        FNumHdr = FNumRpt;
                        // The record number is treated as the job number for every later query,
                        // and RepSel is set to "Job# " plus the job number and the jobnme looked
                        // up in actrec.
                        FJob = MBString.Str_Num_Val(FTransData[1]); // timmat.recnum
                        GlobalValues.RepSel = "Job# " + FJob.ToString() + " " + MiddleMan.GetField(DatabaseWrited, "actrec", "jobnme", FJob.ToString(), "recnum");
                        FCdeLns = "cstcde.cdenme,cstcde.recnum";

                        // FAllFld is reused here as SQL text; the full cost code list is re-read
                        // for every job, giving cdenme in index 1 and recnum in index 2.
                        FAllFld = "Select " + FCdeLns + " From CstCde Order By recnum";
                        var rowData = DatabaseWrited.ReadData(FAllFld);
                        List<string> FCls2 = rowData.GetFieldData();
                        FCls = FCls2.Count;
                        string[] FClsln = new string[3];
                        // Totals and the totals block are produced only when CstCde has rows;
                        // otherwise the job goes straight to Rpt_End_Rpt.
                        if (FCls > 0)
                        {
                            DxTotal = new decimal[6];

                            foreach (var FClsln2 in FCls2)
                            {

                                FClsln = MBString.ConvertToStringArray(FClsln2);
                                // The three accumulators start from zero for each cost code so
                                // that amounts never carry from one code to the next.
                                DxTmt = new decimal[10];
                                DxBudget = new decimal[10];
                                DxBillAmt = new decimal[10];
                                FCls = MBString.Str_Num_Val(FClsln[2]); // cstcde.recnum

                                FJobLns = "pmcgln.csttyp,pmcgln.aprprc";
                                // Only change lines whose prmchg header has status 1 for this job
                                // and cost code are counted; each aprprc is added to its csttyp
                                // slot and to slot 0.
                                FFldLine = "Select " + FJobLns + " From pmcgln Inner Join prmchg On pmcgln.recnum = prmchg.recnum Where prmchg.status = 1 And prmchg.jobnum = " + FJob.ToString() + " And pmcgln.cstcde = " + FCls.ToString();

                                FNumJob = 0;
                                string[] FBudget = new string[4];
                                var rowData2 = DatabaseWrited.ReadData(FFldLine);
                                var FBudget2 = rowData2.GetFieldData();

                                foreach (var FBudge in FBudget2)
                                {
                                    FBudget = MBString.ConvertToStringArray(FBudge);
                                    FNumJob = (int)MBString.Str_Num_Val(FBudget[1]);
                                    DxTmt[FNumJob] = DxTmt[FNumJob] + MBString.Str_Num_Val(FBudget[2]);
                                    DxTmt[0] = DxTmt[0] + MBString.Str_Num_Val(FBudget[2]);
                                }
                                
                                FFldLine = "prplin.matprp,prplin.labprp,prplin.eqpprp,prplin.subprp,prplin.othprp,prplin.usrcs6,prplin.usrcs7,prplin.usrcs8,prplin.usrcs9";
                                // prplin rows are matched on recnum equal to the job and the cost
                                // code; its nine columns map by position to DxBudget slots 1 to 9,
                                // and every value is also added to slot 0.
                                FCdeLns = "Select " + FFldLine + " From prplin Where recnum = " + FJob.ToString() + " And cstcde = " + FCls.ToString();
                                FBudget = new string[10];
                                var rowData3 = DatabaseWrited.ReadData(FCdeLns);
                                var FBudget3 = rowData3.GetFieldData();

                                foreach (var FBudge in FBudget3)
                                {
                                    FBudget = MBString.ConvertToStringArray(FBudge);
                                    for (int X = 1; X <= 9; X++)
                                    {
                                        DxBudget[X] = DxBudget[X] + MBString.Str_Num_Val(FBudget[X]);
                                        DxBudget[0] = DxBudget[0] + MBString.Str_Num_Val(FBudget[X]);
                                    }
                                }

                                FFldLine = "jobcst.bllsts,jobcst.blgamt,jobcst.csttyp,jobcst.shwamt";
                                // jobcst rows with status 1 for this job and cost code supply
                                // bllsts (1), blgamt (2), csttyp (3) and shwamt (4).
                                FCdeLns = "Select " + FFldLine + " From jobcst Where status = 1 and jobnum = " + FJob.ToString() + " And cstcde = " + FCls.ToString();

                                FBudget = new string[5];
                                var rowData4 = DatabaseWrited.ReadData(FCdeLns);
                                var FBudget4 = rowData4.GetFieldData();

                                foreach (var FBudge in FBudget4)
                                {
                                    FBudget = MBString.ConvertToStringArray(FBudge);
                                    FNumJob = (int)MBString.Str_Num_Val(FBudget[3]);
                                    int FPrcLns2 = (int)MBString.Str_Num_Val(FBudget[1]);
                                    // A bllsts of 3 always counts blgamt plus shwamt toward the
                                    // billed sum, a bllsts of 1 counts it only when RptCk1 is 1,
                                    // and any other status is ignored.
                                    switch (FPrcLns2)
                                    {
                                        case 1:
                                            if (GlobalValues.RptCk1 == 1)
                                            {
                                                FAmt = MBString.Str_Num_Val(FBudget[2]) + MBString.Str_Num_Val(FBudget[4]);
                                                DxBillAmt[FNumJob] = DxBillAmt[FNumJob] + FAmt;
                                                DxBillAmt[0] = DxBillAmt[0] + FAmt;
                                            }
                                            break;
                                        case 3:
                                            FAmt = MBString.Str_Num_Val(FBudget[2]) + MBString.Str_Num_Val(FBudget[4]);
                                            DxBillAmt[FNumJob] = DxBillAmt[FNumJob] + FAmt;
                                            DxBillAmt[0] = DxBillAmt[0] + FAmt;
                                            break;
                                    }
                                }

                                // A cost code with zero budget, change and billed sums prints no
                                // line and adds nothing to the totals.
                                if ((Math.Abs(DxBillAmt[0]) > 0) || (Math.Abs(DxBudget[0]) > 0) || (Math.Abs(DxTmt[0]) > 0))
                                {

                                    // The cost code number is printed with three decimals, for
                                    // example 12 becomes "12.000".
                                    FRptData[1] = FCls.ToString("########0.000");
                                    FRptData[2] = FClsln[1];
                                    FRptData[3] = MBString.Str_Fmt_Num(DxBudget[0]);
                                    FRptData[4] = MBString.Str_Fmt_Num(DxTmt[0]);
                                    FRptData[5] = MBString.Str_Fmt_Num(DxBillAmt[0]);
                                    FJobLns = "";
                                    // The percentage is computed only when budget plus change is
                                    // positive, for example budget 800 and change 200 with 250
                                    // billed gives 100 * 250 / 1000 = 25; otherwise the column is
                                    // blank and no percent formula is passed.
                                    if ((DxBudget[0] + DxTmt[0]) > 0)
                                    {
                                        FRptData[6] = MBString.Str_Fmt_Num((100 * DxBillAmt[0]) / (DxBudget[0] + DxTmt[0]));
                                        FJobLns = "acrinv*percnt" + GlobalValues.CHR164 + "(100*" + GlobalValues.CHR167 + "acrinv*billamt" + GlobalValues.CHR167 + ")/(" + GlobalValues.CHR167 + "acrinv*budget" + GlobalValues.CHR167 + "+" + GlobalValues.CHR167 + "acrinv*change" + GlobalValues.CHR167 + ")";
                                    }
                                    else
                                    {
                                        FRptData[6] = "";
                                    }
                                    // The balance is budget plus change minus billed, 1000 - 250 =
                                    // 750 in the example above, and may go negative.
                                    FRptData[7] = MBString.Str_Fmt_Num(DxBudget[0] + DxTmt[0] - DxBillAmt[0]);

                                    // The formula text defines percnt as
                                    // (100*billamt)/(budget+change) and balnce as
                                    // (budget+change)-billamt over the named acrinv fields, with
                                    // each definition joined by the GlobalValues separator
                                    // constants.
                                    FJobLns = FJobLns + GlobalValues.CHR177 + "acrinv*balnce"
                                        + GlobalValues.CHR164 + "(" + GlobalValues.CHR167
                                        + "acrinv*budget" + GlobalValues.CHR167 + "+" + GlobalValues.CHR167
                                        + "acrinv*change" + GlobalValues.CHR167 + ")-"
                                        + GlobalValues.CHR167 + "acrinv*billamt" + GlobalValues.CHR167;
                                    // The detail line is emitted with RptLns[1]; the second field
                                    // list names the numeric columns, and the formula text goes
                                    // last.
                                    ReportUtilities.Rpt_Usg_Str(DatabaseWrited, "acrinv*cstcde,acrinv*cdenme,acrinv*budget,acrinv*change,acrinv*billamt,acrinv*percnt,acrinv*balnce", RptLns[1], FRptData, ref FRepHdr, ref FNumHdr, ref GlobalValues.RptHdr, "acrinv*budget,acrinv*change,acrinv*billamt,acrinv*percnt,acrinv*balnce", FJobLns);
                                    // Only printed cost codes reach the job totals, and the
                                    // balance total is accumulated the same way as the detail
                                    // balance.
                                    DxTotal[1] = DxTotal[1] + DxBudget[0];
                                    DxTotal[2] = DxTotal[2] + DxTmt[0];
                                    DxTotal[3] = DxTotal[3] + DxBillAmt[0];
                                    DxTotal[4] = DxTotal[4] + DxBudget[0] + DxTmt[0] - DxBillAmt[0];
                                }
                            }

                            // The totals block uses the currency formatter; its slot 4 holds the
                            // overall percentage and slot 5 the balance.
                            FRptData[1] = MBString.Str_Fmt_Cur(DxTotal[1]);
                            FRptData[2] = MBString.Str_Fmt_Cur(DxTotal[2]);
                            FRptData[3] = MBString.Str_Fmt_Cur(DxTotal[3]);
                            FRptData[5] = MBString.Str_Fmt_Cur(DxTotal[4]);
                            FJobLns = "";

                            // The overall percentage follows the same positive-denominator rule as
                            // the detail lines, using the summed budget and change.
                            if ((DxTotal[1] + DxTotal[2]) > 0)
                            {
                                FRptData[4] = MBString.Str_Fmt_Cur((100 * DxTotal[3]) / (DxTotal[1] + DxTotal[2]));
                                FJobLns = "acrinv*percnt" + GlobalValues.CHR164 + "(100*" + GlobalValues.CHR167 + "acrinv*billamt" + GlobalValues.CHR167 + ")/(" + GlobalValues.CHR167 + "acrinv*budget" + GlobalValues.CHR167 + "+" + GlobalValues.CHR167 + "acrinv*change" + GlobalValues.CHR167 + ")";
                            }
                            else
                            {
                                FRptData[4] = "";
                            }
                            ReportUtilities.Rpt_Wid_Orp(DatabaseWrited, "2,3", RptLns, GlobalValues.RptHdr, ref FRepHdr, ref FNumHdr);
                            ReportUtilities.Rpt_Usg_Str(DatabaseWrited, "", RptLns[2], FRptData, ref FRepHdr, ref FNumHdr, ref GlobalValues.RptHdr);
                            ReportUtilities.Rpt_Usg_Str(DatabaseWrited, "acrinv*budget,acrinv*change,acrinv*billamt,acrinv*percnt,acrinv*balnce", RptLns[3], FRptData, ref FRepHdr, ref FNumHdr, ref GlobalValues.RptHdr, "acrinv*budget,acrinv*change,acrinv*billamt,acrinv*percnt,acrinv*balnce", FJobLns, PageObject.eRowType.Column);

                        }

                        // Rpt_End_Rpt closes the output for the current job, so each selected job
                        // gets its own finished report.
                        ReportUtilities.Rpt_End_Rpt(DatabaseWrited, ref FRepHdr);
                        // A blank array of the same length replaces this job's row values before
                        // the next row overwrites them.
                        FTransData = new string[FTransData.GetUpperBound(0) + 1];
                    }
                    // The fields are restored here after the loop, including when it ended early
                    // on a stop request.
                    ReportObjects.DataField1[1] = FOldFld1;
                    ReportObjects.DataField2[1] = FOldFld2;
                }
            }
            catch (CustomErrorException ex)
            {
                // Custom errors are logged and rethrown as they are, so they are never wrapped
                // twice.
                Sage.Diagnostics.Log.Exception(ex, "", "");
                throw;
            }
            catch (NoRecordsFoundException ex)
            {
                Sage.Diagnostics.Log.Exception(ex, "", "");
                throw;
            }
            catch (Exception ex)
            {
                // Any other exception is logged and rethrown as CustomErrorException whose message
                // starts with "Error in Rpt03100821. " followed by the original message.
                Sage.Diagnostics.Log.Exception(ex, "", "");
                throw new CustomErrorException("Error in Rpt03100821. " + ex.Message);
            }
        }
    }
}
