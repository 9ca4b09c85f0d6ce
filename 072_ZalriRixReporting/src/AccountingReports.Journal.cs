/*
 * Produces the ledger journal report. It adds a period filter and a sort order to the report SQL,
 * runs the query into a temporary record file, and walks the records, printing each transaction
 * through Journal_PrnTrn. It ends with debit and credit totals and a footnote about blocked
 * records. State is shared through GlobalValues (RptSql, RptHdr, RepSel and the RptCk/RptOpt
 * switches) and through the ref arguments passed to Journal_PrnTrn, which carry running totals,
 * drill-down IDs and the file cursor between calls. PrintingStopLight.IsRed is the stop signal: it
 * is set when a run is refused and checked on every record.
 */
using System;
using System.Windows;
using System.Windows.Forms;
using System.IO;
using System.Text;
using System.Linq;
using ZalriRix.DrillDown;
using ZalriRix.DB;
using ZalriRix.ReportManager;
using ZalriRix.PathUtilities;
using ZalriRix.StringUtilities;
using ZalriRix.DateUtilities; 	
using ZalriRix.NumberUtilities; 
using ZalriRix.FileUtilities;
using static ZalriRix.DrillDown.DDManager;
using static ZalriRix.ReportManager.GlobalValues;
using static ZalriRix.PrintingUtilities.PrintingStopLight;
using static ZalriRix.StringUtilities.MBString;
using static ZalriRix.DB.DataFunctions;
using static ZalriRix.DB.CBFunctions;
using static ZalriRix.FileUtilities.MBFile;
using static ZalriRix.ReportManager.StandardReports;
using static ZalriRix.ReportManager.ReportUtilities;
using static ZalriRix.PrintingUtilities.GenericPrinting;
using static ZalriRix.PrintingUtilities.PageObject;
using static ZalriRix.PrintingUtilities.FormObject;

namespace ZalriRix.Reporting
{
    public partial class AccountingReports
    {

        #region "Journal Report"

        /// <summary>
        /// Builds and prints the journal for the selected periods. It returns early if period
        /// validation fails or the run is stopped. When the query finds nothing it throws
        /// NoRecordsFoundException, and any other error is wrapped in a CustomErrorException.
        /// </summary>
        public static void Rpt02050021(string[] RptLns, ZalriRix.DrillDown.Controller drillDownController)
        {
            // Holds the grand-total debit and credit at indexes 1 and 2; it is also passed to
            // every Journal_PrnTrn call.
            string[] RltDatFlds = new string[3];
            string RltFlds = string.Empty, AllFields = string.Empty, ClkFld = string.Empty, WHrFld = string.Empty;
            decimal RecNum1, RecNum2;
            string TrnDsc, lasTrnDsc;
            int ReportPageWidth = 0;
            string DscFld;

            string tmpStr = string.Empty;
            int FrtPrd = 0, EndPrd = 0;
            int FrtYr = 0, EndYr = 0;
            int fDbf = 0, vVal = 0, iFld = 0, iRcr = 0, iMax = 0;
            string xRcn, tSql = string.Empty, tFnm = string.Empty, tFlds = string.Empty;
            string TFldno;
            bool SvrOvr;

            int SrcLen = 0;
            string DocLen = string.Empty;
            // TotDbt/TotCrd accumulate over the whole report, while SrcDbt/SrcCrd hold one source
            // group and are cleared after each group footer.
            decimal TotDbt = 0, TotCrd = 0, SrcDbt = 0, SrcCrd = 0;

            bool noAccessToAnyCostCentersForRecord;
            int jobSecurityBlockedRecs;

            string[] RptParam = new string[3];
            string PlaceFld;
            int SrcPag;
            int iNewRecNum = 0;


            string SqlStg, sAlt;
            int ivPos;
            string lcSql = string.Empty, lcSel = string.Empty;

            // Stored in the class-level field so other members of the class can reach the
            // controller for this run.
            mDrillDownController = drillDownController;

            try
            {
                RltFlds = GlobalValues.RptHdr;

                // Works on a copy so that RptHdr itself is not consumed while the width is summed.
                tmpStr = GlobalValues.RptHdr;
                // Each pass adds the numeric value of a tab-delimited piece of the current header
                // line, then drops the rest of that line up to CrtLnf, so the loop ends once every
                // header line has been read.
                while (tmpStr.Length > 0)
                {
                    ReportPageWidth = (int)(ReportPageWidth + Str_Num_Val(Str_Nxt_Str(3, ref tmpStr, "\t")));
                    Str_Nxt_Str(2, ref tmpStr, GlobalValues.CrtLnf);
                }


                // During drill-down the SQL built by the first run is reused, so the period filter
                // and sort order are not added a second time.
                if (! IsDrillDownInEffect())
                {
                    // Check the period selection criteria
                    if (Rpt_Vfy_Prd(GlobalValues.RptCk5) != 0)
                    {
                        return;
                    }

                    ReportUtilities.GetPeriodAndYearFromCriteria(ReportObjects.PeriodYearSelection1, out FrtPrd, out FrtYr);
                    ReportUtilities.GetPeriodAndYearFromCriteria(ReportObjects.PeriodYearSelection2, out EndPrd, out EndYr);

                    // Period zero is requested, so use the period zero year
                    if (GlobalValues.RptCk5 == 1)
                    {
                        // Period zero is filtered only by its own year, so the second period and
                        // year selection is not used on this path.
                        FrtYr = ReportUtilities.GetPeriodZeroYear();
                    }
                    else if (FrtPrd == 0)
                    {
                        // A starting period of 0 means no range was chosen, so the full span of
                        // periods 1 to 12 is applied.
                        ReportObjects.PeriodYearSelection1 = ReportUtilities.SetPeriodYearSelection(1);
                        ReportObjects.PeriodYearSelection2 = ReportUtilities.SetPeriodYearSelection(12);
                    }

                    // Keeps only the SELECT part of RptSql. RptSql must contain WHERE or ORDER,
                    // because otherwise IndexOf gives -1, Substring throws, and the general catch
                    // wraps the error.
                    if (GlobalValues.RptSql.ToUpper().IndexOf("WHERE") >= 0)
                    {
                        lcSel = GlobalValues.RptSql.Substring(0, GlobalValues.RptSql.ToUpper().IndexOf("WHERE"));
                    }
                    else
                    {
                        lcSel = GlobalValues.RptSql.Substring(0, GlobalValues.RptSql.ToUpper().IndexOf("ORDER"));
                    }

                    // Produces in lcSql the part after the SELECT, which is built for these ledger
                    // transaction and line fields; the period condition is then merged into it.
                    Rpt_Cst_Sql("lgrtrn.recnum,lgtnln.lgract,lgtnln.subact,lgrtrn.srcnum,lgrtrn.entdte,lgrtrn.trndte,lgrtrn.trnnum,lgtnln.dscrpt,lgtnln.dbtamt,lgtnln.crdamt", ref lcSql);

                    SqlStg = string.Empty;

                    if (GlobalValues.RptCk5 == 1)
                    {
                        // For example, with a period-zero year of 2023 this gives "lgrtrn.actprd =
                        // 0 And postyr = 2023"-style text, without any BETWEEN range.
                        SqlStg = "lgrtrn.actprd = 0 And lgrtrn.postyr = " + FrtYr.ToString();
                        if (GlobalValues.RepSel.Length == 0)
                        {
                            GlobalValues.RepSel = "Period Zero";
                        }
                        else
                        {
                            GlobalValues.RepSel = "Period Zero," + GlobalValues.RepSel;
                        }
                    }
                    else
                    {
                        SqlStg = ReportUtilities.GetPeriodYearBetweenCriteria("lgrtrn.actprd", ReportObjects.PeriodYearSelection1, ReportObjects.PeriodYearSelection2);

                        var sourceSub1 = ReportUtilities.GetPeriodReportSubTitle(ReportObjects.PeriodYearSelection1);
                        var sourceSub2 = ReportUtilities.GetPeriodReportSubTitle(ReportObjects.PeriodYearSelection2);

                        // RepSel is the selection subtitle; the period text is always placed
                        // first, ahead of any user criteria already in it.
                        if (GlobalValues.RepSel.Length == 0)
                        {
                            GlobalValues.RepSel = "Period " + sourceSub1 + " to " + sourceSub2;
                        }
                        else
                        {
                            GlobalValues.RepSel = "Period " + sourceSub1 + " to " + sourceSub2 + ", " + GlobalValues.RepSel;
                        }
                    }

                    // The period condition has to go before any ORDER BY. For example, " Where x
                    // Order By y" becomes " Where x And cond Order By y".
                    if (lcSql.ToUpper().Contains("WHERE"))
                    {
                        var oPos = lcSql.ToUpper().IndexOf(" ORDER BY");
                        if (oPos > -1)
                        {
                            var savePart = lcSql.Substring(oPos);
                            var nPart = lcSql.Substring(0, oPos);
                            lcSql = nPart + " And " + SqlStg + savePart;
                        }
                        else
                        {
                            lcSql = lcSql + " And " + SqlStg;
                        }
                    }
                    else
                    {
                        // With no WHERE, the condition is put in front, so " Order By y" becomes "
                        // Where cond Order By y".
                        lcSql = " Where " + SqlStg + lcSql;
                    }

                    GlobalValues.RptSql = lcSel + lcSql;

                    // Grouping by source requires the rows to arrive sorted by source number, with
                    // RptOpt choosing the sort inside each group.
                    if (GlobalValues.RptCk1 == 1)
                    {
                        // The +1 makes 0 mean "not found". Substring(0, ivPos - 1) cuts the SQL
                        // just before the first ORDER, which is then replaced by sAlt.
                        ivPos = GlobalValues.RptSql.ToUpper().IndexOf("ORDER") + 1;
                        sAlt = "Order By lgrtrn.srcnum, ";
                        if (GlobalValues.RptOpt == 1)
                        {
                            sAlt += "lgrtrn.recnum";
                        }
                        if (GlobalValues.RptOpt == 2)
                        {
                            sAlt += "lgrtrn.trndte";
                        }

                        GlobalValues.RptSql = (ivPos > 0 ? GlobalValues.RptSql.Substring(0, ivPos - 1) : GlobalValues.RptSql + " ") + sAlt;
                    }
                    else if (GlobalValues.RptOpt == 2)
                    {
                        // Without grouping, option 2 replaces any existing order with transaction
                        // date alone.
                        ivPos = GlobalValues.RptSql.ToUpper().IndexOf("ORDER") + 1;

                        sAlt = "Order By lgrtrn.trndte";
                        GlobalValues.RptSql = (ivPos > 0 ? GlobalValues.RptSql.Substring(0, ivPos - 1) : GlobalValues.RptSql + " ") + sAlt;
                    }
                }
                else
                {
                    // On a drill-down run, the checkbox and option settings are reset instead of
                    // rebuilding the query.
                    Reset_Report_CheckBoxes_Option();
                }

                AllFields = GlobalValues.AllFld;
                // Adds the name columns from the job, client, equipment, vendor and subaccount
                // tables to the list of fields that the security check inspects.
                AllFields = AllFields + ",actrec.jobnme,reccln.clnnme,eqpmnt.eqpnme,actpay.vndnme,lgrsub.shtnme";
                if (GlobalValues.RptCk4 == 1)
                {
                    AllFields = AllFields + ",jobcst.recnum,jobcst.wrkord,jobcst.jobnum,actrec.shtnme,jobcst.cstcde,cstcde.cdenme,jobcst.cstamt";
                }

                ClkFld = Rpt_Fld_Clc();
                WHrFld = Rpt_Whr_Fld();
                AllFields = AllFields + ClkFld + WHrFld;

                // Rpt_Chk_Scr may change AllFields through ref. A result of -1 refuses the run,
                // and IsRed is set so the printing side stops as well.
                if (Rpt_Chk_Scr(ref AllFields) == -1)
                {
                    ZalriRix.PrintingUtilities.PrintingStopLight.IsRed = true;
                    return;
                }


                // Build The File Of Records
                SvrOvr = true;
                var tVal = new StringBuilder();

                // Runs RptSql into a temporary file. tSql is set to its name, tFlds to its
                // comma-separated field list, and the result is 0 when no rows were written.
                fDbf = Dbs_Qry_Fil("T", vVal, GetDataPath(), ref tFnm, ref GlobalValues.RptSql, ref tFlds, ref tSql, ref tVal, SvrOvr);
                // The field count is the number of commas plus one; for example, "a,b,c" gives 3.
                iMax = Str_Ins_Cnt(tFlds, ",") + 1;

                // The array is one slot larger than the field count, which leaves room for the
                // 1-based indexing used below (RltArr[1], RltArr[16]).
                var RltArr = new string[iMax + 1];
                if (fDbf == 0)
                {
                    // Deletes the temporary file before throwing, since nothing will read it.
                    Fil_Kil_Fle(tSql);
                    ZalriRix.PrintingUtilities.PrintingStopLight.IsRed = true;

                    //Need to return to calling system
                    throw new NoRecordsFoundException();
                }

                // Reads the first record into RltArr. iFld stays nonzero while a record is
                // available, so it drives the loop below.
                iFld = Dbs_Fst_Fil(tSql, out iRcr, RltArr);
                xRcn = string.Empty;
                lasTrnDsc = string.Empty;
                DscFld = string.Empty;
                TrnDsc = string.Empty;

                // Initializing Blocked Records Indicator.
                jobSecurityBlockedRecs = 0;

                while (iFld != 0)
                {
                    // Lets the user interface process input, such as a cancel that turns IsRed on,
                    // while the run goes on.
                    Application.DoEvents();
                    if (ZalriRix.PrintingUtilities.PrintingStopLight.IsRed)
                    {
                        return;
                    }

                    noAccessToAnyCostCentersForRecord = false;

                    // Check to see if the user is subject to job level security. If so, check the cost records of the ledger record for access.
                    if (GlobalValues.UserSubjectToJobLevelSecurity == true)
                    {
                        // The transaction number is looked up in lgrtrn to get its record number,
                        // and that record number is what the cost-record access check expects.
                        RecNum1 = Str_Num_Val(RltArr[1]); //- record number represents transaction number
                        RecNum2 = Str_Num_Val(Dbs_Get_Fld(GetDataPath(), "lgrtrn", "lgrrec", RecNum1.ToString(), "recnum"));
                        if (NoJobSecurityAccessToCostRecordsForTransaction(RecNum2, true))
                        {
                            noAccessToAnyCostCentersForRecord = true;
                        }
                    }



                    if (noAccessToAnyCostCentersForRecord)
                    {
                        // The user is blocked from viewing ALL the cost center or shared cost centers for at least one corresponding record.
                        // These blocked ledger records will not be printed on the resulting report.
                        jobSecurityBlockedRecs++;

                        // Moving to the next record because the current one was blocked due to job security access.
                        RltArr = new string[RltArr.GetUpperBound(0) + 1];
                        // The array is reallocated at the same size before the read, so no values
                        // from the blocked record remain for the next one.
                        iFld = Dbs_Nxt_Fil(tSql, iRcr, ref RltArr);

                    }
                    else if (GlobalValues.RptCk1 == 1)
                    {
                        // Field 16 holds the source number. SrcLen starts equal to it and marks
                        // the group currently being printed.
                        SrcPag = (int)Str_Num_Val(RltArr[16]);
                        SrcLen = SrcPag;
                        PlaceFld = Dbs_Get_Fld(GetDataPath(), "source", "srcnme", SrcPag.ToString(), "recnum");

                        Rpt_Wid_Orp("1,2", RptLns, GlobalValues.RptHdr, ref RltFlds, ref ReportPageWidth);
                        // The group header reads as "number - name", for example "12 - Cash
                        // Receipts".
                        RptParam[1] = $"{SrcPag.ToString().Trim()} - {PlaceFld}";
                        Rpt_Usg_Str("lgrtrn*source", RptLns[1], RptParam, ref RltFlds, ref ReportPageWidth, ref GlobalValues.RptHdr);

                        // This loop ends only when SrcLen, which Journal_PrnTrn receives by ref
                        // along with iFld and the totals, no longer equals SrcPag.
                        while (SrcPag == SrcLen)
                        {
                            Journal_PrnTrn(ref RltArr, RptLns, ref GlobalValues.RptHdr, ref RltFlds, ref ReportPageWidth, ref SrcLen, ref iFld, ref tSql, ref iRcr, RltDatFlds, ref TotDbt, ref TotCrd, ref SrcDbt, ref SrcCrd, tFlds, ref drillDownController, ref DocLen, ref iNewRecNum, ref xRcn, ref lasTrnDsc, ref jobSecurityBlockedRecs);
                        }

                        Rpt_Wid_Orp("4,6", RptLns, GlobalValues.RptHdr, ref RltFlds, ref ReportPageWidth);
                        Rpt_Usg_Str("", RptLns[4], RptParam, ref RltFlds, ref ReportPageWidth, ref GlobalValues.RptHdr);
                        RptParam[1] = Str_Fmt_Num(SrcDbt);
                        RptParam[2] = Str_Fmt_Num(SrcCrd);
                        TFldno = string.Empty;
                        if (xRcn.Length > 0)
                        {
                            // Builds the drill-down reference for the group's total row: the debit
                            // column tied to xRcn, and, after a CHR177 separator, the credit
                            // column tied to lasTrnDsc, each joined to its IDs by CHR164.
                            TFldno = $"lgtnln.dbtamt{GlobalValues.CHR164}{xRcn}";
                        }
                        if (lasTrnDsc.Length > 0)
                        {
                            TFldno += GlobalValues.CHR177 + "lgtnln.crdamt" + GlobalValues.CHR164 + lasTrnDsc;
                        }

                        Rpt_Usg_Str("lgtnln.dbtamt,lgtnln.crdamt", RptLns[6], RptParam, ref RltFlds, ref ReportPageWidth, ref GlobalValues.RptHdr, "lgtnln.dbtamt,lgtnln.crdamt", TFldno, eRowType.Total);

                        // The IDs of the two rows just written are collected, wrapped in CHR167
                        // and joined with "+", so the grand total can drill into every group
                        // total.
                        var dscPart = ReportUtilities.GetLastReportGUIDs(2);
                        if (dscPart.Length > 0)
                        {
                            DscFld = DscFld + "+" + GlobalValues.CHR167 + Str_Nxt_Stx(ref dscPart, ",") + GlobalValues.CHR167;
                            TrnDsc = TrnDsc + "+" + GlobalValues.CHR167 + Str_Nxt_Stx(ref dscPart, ",") + GlobalValues.CHR167;
                        }

                        // Resetting these after the footer keeps each group's subtotal and
                        // drill-down IDs separate from the next group.
                        xRcn = string.Empty;
                        lasTrnDsc = string.Empty;
                        SrcDbt = 0;
                        SrcCrd = 0;
                    }
                    else
                    {
                        // Without grouping, Journal_PrnTrn advances through the records itself
                        // through the ref cursor arguments.
                        Journal_PrnTrn(ref RltArr, RptLns, ref GlobalValues.RptHdr, ref RltFlds, ref ReportPageWidth, ref SrcLen, ref iFld, ref tSql, ref iRcr, RltDatFlds, ref TotDbt, ref TotCrd, ref SrcDbt, ref SrcCrd, tFlds, ref drillDownController, ref DocLen, ref iNewRecNum, ref xRcn, ref lasTrnDsc, ref jobSecurityBlockedRecs);
                    }

                }

                Rpt_Wid_Orp("7,8", RptLns, GlobalValues.RptHdr, ref RltFlds, ref ReportPageWidth);
            // Prints the lines before the grand total; the totals are formatted into RltDatFlds
            // only after this call.
            Rpt_Usg_Str("", RptLns[7], RltDatFlds, ref RltFlds, ref ReportPageWidth, ref GlobalValues.RptHdr);
            RltDatFlds[1] = Str_Fmt_Cur(TotDbt);
            RltDatFlds[2] = Str_Fmt_Cur(TotCrd);
            TFldno = string.Empty;
            // When source groups were printed, the grand total refers to the collected group-total
            // IDs. Otherwise it refers to the per-transaction IDs left in xRcn and lasTrnDsc.
            if (DscFld.Length > 0 || TrnDsc.Length > 0)
            {
                if (DscFld.Length > 0)
                {
                    TFldno = $"lgtnln.dbtamt{GlobalValues.CHR164}{DscFld}";
                }
                if (TrnDsc.Length > 0)
                {
                    TFldno = $"{TFldno}{GlobalValues.CHR177}lgtnln.crdamt{GlobalValues.CHR164}{TrnDsc}";
                }
            }
            else
            {

                if (xRcn.Length > 0)
                {
                    TFldno = $"lgtnln.dbtamt{GlobalValues.CHR164}{xRcn}";
                }
                if (lasTrnDsc.Length > 0)
                {
                    TFldno = $"{TFldno}{GlobalValues.CHR177}lgtnln.crdamt{GlobalValues.CHR164}{lasTrnDsc}";
                }
            }

            // The total row is marked as a Total row type only when grouping or the options RptCk3
            // or RptCk4 are set; otherwise the default row type is used.
            if (GlobalValues.RptCk1 == 1 || GlobalValues.RptCk3 == 1 || GlobalValues.RptCk4 == 1)
            {
                Rpt_Usg_Str("lgtnln.dbtamt,lgtnln.crdamt", RptLns[8], RltDatFlds, ref RltFlds, ref ReportPageWidth, ref GlobalValues.RptHdr, "lgtnln.dbtamt,lgtnln.crdamt", TFldno, eRowType.Total);
            }
            else
            {
                Rpt_Usg_Str("lgtnln.dbtamt,lgtnln.crdamt", RptLns[8], RltDatFlds, ref RltFlds, ref ReportPageWidth, ref GlobalValues.RptHdr, "lgtnln.dbtamt,lgtnln.crdamt", TFldno);
            }

            // Print footnote indicating that there were indeed ledger records that were blocked due to job security, if applicable.
            if (jobSecurityBlockedRecs > 0)
            {
                string tmpVar = "";
                    // The wording agrees with the count; for example, 3 gives "* 3 ledger records
                    // were blocked due to job security access."
                    if (jobSecurityBlockedRecs > 1)
                    {
                        tmpVar = " ledger records were ";
                    }
                    else
                    {
                        tmpVar = " ledger record was ";
                    }
                    RptParam[1] = "* " + jobSecurityBlockedRecs.ToString() + tmpVar + "blocked due to job security access.";
                    Rpt_Usg_Str("jobscr*blkmsg", RptLns[15], RptParam, ref RltFlds, ref ReportPageWidth, ref GlobalValues.RptHdr);
                }
                // Finishes the report output after the footnote, so the footnote is printed as
                // part of the report.
                Rpt_End_Rpt(ref RltFlds);
            }
            catch (CustomErrorException ex)
            {
                // These two exception types are rethrown so the caller receives them, not the
                // generic wrapper below.
                throw ex;
            }
            catch (NoRecordsFoundException ex)
            {
                throw ex;
            }
            catch (System.Exception ex)
            {
                // Any other failure is reported with this method's name prefixed to the message.
                throw new CustomErrorException("Error in Rpt02050021. " + ex.Message);
            }
        }

        /// <summary>
        /// Prints without drill-down by passing a null controller.
        /// </summary>
        public static void Rpt02050031(string[] RptLns)
        {
            // The cast to Controller makes the compiler pick the overload that takes a drill-down
            // controller.
            Rpt02050031(RptLns, (Controller)null);
        }
        #endregion
    }
}
