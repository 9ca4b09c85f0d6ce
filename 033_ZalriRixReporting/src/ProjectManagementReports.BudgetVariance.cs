/*
 * Builds a budget variance report with one block per selected job. It first loads every cost code
 * record number into a 1-based array, then narrows the selection fields to job numbers to build
 * the job query. For each job it fills per-cost-code arrays through the Red_ helpers and prints
 * thirteen lines from RptLns. Amount lines are tagged and their GUIDs are captured, so the derived
 * lines can carry formulas that point back at the lines they add or subtract. The drill-down
 * controller and drill report file are stored in shared static fields before any line is printed.
 * The two saved DataField entries are restored in the finally block whatever happens.
 */
using System;
using System.Collections.Generic;
using ZalriRix.StringUtilities;
using ZalriRix.DataAccess;
using ZalriRix.BusinessObjects;
using ZalriRix.PrintingUtilities;
using ZalriRix.Foundation;
using ZalriRix.ReportManager;
using ZalriRix.FileUtilities;
using ZalriRix.BusinessLogic;
using ZalriRix.DrillDown;

namespace ZalriRix.Reporting
{
    public partial class ProjectManagementReports
    {
        /// <summary>
        /// Runs the report without drill-down by passing a null controller to the two-argument
        /// overload.
        /// </summary>
        public static void Rpt06011241(string[] RptLns)
        {
            ProjectManagementReports.Rpt06011241(RptLns, null);
        }

        /// <summary>
        /// Budget Variance Report
        /// </summary>
        public static void Rpt06011241(string[] RptLns, Controller drillDownController)
        {
            decimal jobNum;
            string strSql = string.Empty;
            // These four arrays start empty and are replaced with fresh arrays sized to the cost
            // code count for each job.
            decimal[] jobRec = new decimal[0];
            decimal[] todPchRec = new decimal[0];
            decimal[] sbcLin = new decimal[0];
            decimal[] bdgChgLin = new decimal[0];
            // Holds eleven slots, but only slot 1 is ever set: it carries the formatted amount for
            // each tagged line.
            string[] strArray = new string[0 + 10 + 1];
            decimal[] cstCde = new decimal[0];
            string tmpSql = string.Empty;
            string tmpFld1 = string.Empty;
            string tmpFld2 = string.Empty;
            bool fldSaved = false;
            string stsLin = string.Empty;
            string hdrLin = string.Empty;
            string rptLin = string.Empty;
            int crtPos = 0;
            int hdrPos = 0;
            string rtnStr = string.Empty;
            string chgItm = string.Empty;
            // Stays 0 unless RptCk1 is 1, in which case it becomes -1; its only use is as an
            // argument to Red_Chg.
            int adjTyp = 0;
            int cstCnt = 0;
            // Never changes from 0 in this method and is passed as is to Red_Jst and Red_Pbl.
            int optVal = 0;
            int ItmTtlRcd = 0;
            int rtnRcd = 0;
            int intCol = 0;
            string datSrc = string.Empty;
            string whrFld = string.Empty;
            string whrStr = string.Empty;
            string newBdgLin = string.Empty;
            decimal d;

            //temporary maintenance variable
            mDrillDownController = drillDownController;
            // Every CodedReportMiracleWorker call below reads this static field, so it must be set
            // before the job loop.
            mDrillReportRPF = "06011221.RPF";

            try
            {
                // The connection is disposed when the using block ends, including on the early
                // NoRecordsFoundException.
                using (var conn = ZalriRix.DataAccess.DatabaseConnection.singleton.Database.CreateConnection())
                {
                    // The numeric value of VarDta[1] is handed both to the drill-down manager as
                    // the labor burden rate and to Red_Ctm for every job, so both use the same
                    // rate.
                    d = ZalriRix.StringUtilities.MBString.Str_Num_Val(ZalriRix.ReportManager.GlobalValues.VarDta[1]);

                    // Drill-down settings are pushed once, before any job is read: checkbox 2
                    // mirrors RptCk2, while checkbox 3 and the option button are fixed values.
                    ZalriRix.DrillDown.DDManager.SetReportCheckBox2(ZalriRix.ReportManager.GlobalValues.RptCk2);
                    ZalriRix.DrillDown.DDManager.SetReportCheckBox3(1);
                    ZalriRix.DrillDown.DDManager.SetLaborBurdenRate(d);
                    ZalriRix.DrillDown.DDManager.SetReportOptionButton(3);

                    //get budget adjust type
                    if (ZalriRix.ReportManager.GlobalValues.RptCk1 == 1)
                    {
                        adjTyp = -1;
                    }

                    //get cost code extension
                    tmpSql = "Select recnum From cstcde order by cstcde.recnum";
                    // Reassigned for each row; field index 1 holds the selected recnum.
                    string[] strData = new string[2];
                    
                    //read in from cstcde
                    var rowData = conn.ReadData(tmpSql);
                    // All cost codes are read once per report, ordered by recnum, and shared by
                    // every job.
                    var rcdTmp = rowData.GetFieldData();
                    cstCnt = 0;

                    // Fills cstCde from index 1 and leaves index 0 unused. On an empty array,
                    // GetUpperBound is -1, so the first row gives cstCnt 1, the array grows to
                    // length 2 and cstCde[1] is set. The second row grows it to length 3. With no
                    // rows, cstCnt stays 0 and the per-job arrays have length 1.
                    foreach (string recordTmp in rcdTmp)
                    {
                        strData = ZalriRix.StringUtilities.MBString.ConvertToStringArray(recordTmp);
                        cstCnt = cstCnt + 1;

                        if (cstCnt > cstCde.GetUpperBound(0))
                        {
                            Array.Resize<decimal>(ref cstCde, cstCnt + 1);
                        }
                        cstCde[cstCnt] = MBString.Str_Num_Val(strData[1]);
                    }

                    // only report on jobs
                    tmpFld1 = ReportObjects.DataField1[1];
                    // The original fields are saved and fldSaved is set before they are
                    // overwritten, so the finally block never restores values that were not saved.
                    tmpFld2 = ReportObjects.DataField2[1];
                    fldSaved = true;
                    ReportObjects.DataField1[1] = "actrec.recnum";
                    ReportObjects.DataField2[1] = "actrec.recnum";

                    // Fill in the where clause.
                    ZalriRix.ReportManager.ReportUtilities.Rpt_Whr_Rpt(conn, "actrec.recnum", ref whrStr);
                    // An empty clause means no job filter, so every job with a recnum above zero
                    // is taken.
                    if (whrStr == "")
                    {
                        strSql = "Select recnum,jobnme from actrec Where recnum > 0 order by actrec.recnum";
                    }
                    else
                    {
                        strSql = "Select recnum,jobnme from actrec Where " + whrStr + " order by actrec.recnum";

                    }

                    //Print Report
                    datSrc = "cstcde.recnum,actrec.recnum,actrec.jobnme";
                    datSrc = datSrc + ",bdglin.cstcde,bdglin.ttlbdg";
                    datSrc = datSrc + ",prplin.cstcde,prplin.ttlpr";
                    datSrc = datSrc + ",prmchg.status,sbcgln.bdgprc,sbcgln.cstcde,sbcgln.vndctc,prmchg.status,prmchg.jobnum";
                    datSrc = datSrc + ",sbcnln.cstcde,sbcnln.amount";
                    datSrc = datSrc + ",jobcst.cstcde,jobcst.cstamt,jobcst.lgrrec";
                    datSrc = datSrc + ",pcorln.cstcde,pcorln.linqty,pcorln.rcvdte,pcorln.cancel,pcorln.linprc,pchord.recnum,pchord.taxdst,pcorln.gstsbj,pcorln.pstsbj,pcorln.hstsbj,pchord.vndnum,pcorln.taxabl";
                    datSrc = datSrc + ",tmcdln.cstcde,tmcdln.paytyp,tmcdln.hrswrk,tmcdln.payrte,tmcdln.pcerte,tmcdln.pieces,dlypyr.cstcde,dlypyr.paytyp,dlypyr.payhrs,dlypyr.payrte,dlypyr.pcerte,dlypyr.pieces";
                    chgItm = StandardReports.Rpt_Fld_Clc();
                    whrFld = StandardReports.Rpt_Whr_Fld();
                    datSrc = datSrc + chgItm + whrFld;

                    if (StandardReports.Rpt_Chk_Scr(ref datSrc) == -1)
                    {
                        PrintingStopLight.IsRed = true;
                    }
                    else
                    {
                        rptLin = ZalriRix.ReportManager.GlobalValues.RptHdr;
                        hdrLin = ZalriRix.ReportManager.GlobalValues.RptHdr;
                        // Str_Nxt_Str consumes hdrLin by ref until it is empty. Each pass adds the
                        // numeric value of a tab-delimited piece to crtPos and then takes the text
                        // up to CrtLnf, so crtPos ends as the sum over all header lines.
                        while (hdrLin.Length > 0)
                        {
                            crtPos = (int)(crtPos + ZalriRix.StringUtilities.MBString.Str_Num_Val(ZalriRix.StringUtilities.MBString.Str_Nxt_Str(3, ref hdrLin, "\t")));
                            stsLin = ZalriRix.StringUtilities.MBString.Str_Nxt_Str(2, ref hdrLin, ZalriRix.ReportManager.GlobalValues.CrtLnf);
                        }
                        // Saved so that each job starts printing from the same position after the
                        // header.
                        hdrPos = crtPos;

                        // rtnStr comes back from the read. Its comma count plus one gives intCol,
                        // so a value with one comma gives intCol 2 and an rptFields array of
                        // length 3.
                        var rowDataRpt = conn.ReadData(strSql, false, out rtnStr);
                        var rcdTmp2 = rowDataRpt.GetFieldData();

                        rtnRcd = rcdTmp2.Count;
                        intCol = ZalriRix.StringUtilities.MBString.Str_Ins_Cnt(rtnStr, ",") + 1;
                        
                        string[] rptFields = new string[intCol + 1]; //for the report

                        // With no jobs selected, the stop light turns red and
                        // NoRecordsFoundException is thrown; its catch logs it and throws it again
                        // unchanged.
                        if (rtnRcd == 0)
                        {
                            PrintingStopLight.IsRed = true;
                            throw new NoRecordsFoundException();
                        }

                        // Loaded once per report and reused by Red_Ctm for every job.
                        Dictionary<int, int> allPayTypes = Payroll.GetSystemPayTypes(conn);


                        foreach (string record in rcdTmp2)
                        {
                            rptFields = ZalriRix.StringUtilities.MBString.ConvertToStringArray(record);

                            // Each job starts with the header text and header position again, so
                            // lines from the previous job do not carry over.
                            rptLin = ZalriRix.ReportManager.GlobalValues.RptHdr;
                            crtPos = hdrPos;



                            // Pending UI messages run before each job, so if one of them sets
                            // PrintingStopLight.IsRed, the loop stops before the next job starts.
                            System.Windows.Forms.Application.DoEvents();
                            if (PrintingStopLight.IsRed)
                            {
                                break;
                            }
                            // Field 1 is the job recnum and field 2 the job name, as selected in
                            // strSql.
                            jobNum = ZalriRix.StringUtilities.MBString.Str_Num_Val(rptFields[1]);

                            ZalriRix.ReportManager.GlobalValues.RepSel = "Job# " + jobNum.ToString() + " " + rptFields[2];
                            // Appends the included options to the selection text. With both checks
                            // set, job 12 gives "Job# 12 Name, Includes Open Changes, PO Sales
                            // Tax". With only RptCk2, it gives "Job# 12 Name, Includes PO Sales
                            // Tax".
                            if (ZalriRix.ReportManager.GlobalValues.RptCk1 == 1 || ZalriRix.ReportManager.GlobalValues.RptCk2 == 1)
                            {
                                ZalriRix.ReportManager.GlobalValues.RepSel = ZalriRix.ReportManager.GlobalValues.RepSel + ", " + "Includes";
                                if (ZalriRix.ReportManager.GlobalValues.RptCk1 == 1)
                                {
                                    ZalriRix.ReportManager.GlobalValues.RepSel = ZalriRix.ReportManager.GlobalValues.RepSel + " Open Changes";
                                }
                                if (ZalriRix.ReportManager.GlobalValues.RptCk2 == 1)
                                {
                                    if (ZalriRix.ReportManager.GlobalValues.RptCk1 == 1)
                                    {
                                        ZalriRix.ReportManager.GlobalValues.RepSel = ZalriRix.ReportManager.GlobalValues.RepSel + ", " + "PO Sales Tax";
                                    }
                                    else
                                    {
                                        ZalriRix.ReportManager.GlobalValues.RepSel = ZalriRix.ReportManager.GlobalValues.RepSel + " " + "PO Sales Tax";
                                    }
                                }
                            }
                            // Passes the selection text to Rpt_Sze_Txt with a width of 60 and a
                            // comma separator, changing it in place.
                            ZalriRix.ReportManager.ReportUtilities.Rpt_Sze_Txt(60, ref ZalriRix.ReportManager.GlobalValues.RepSel, ",");

                            // New arrays for each job keep totals from leaking between jobs. Index
                            // i lines up with cstCde[i], and index 0 is the slot printed as the
                            // job total below.
                            decimal[] bdgLin = new decimal[cstCnt + 1];
                            decimal[] ctmLin = new decimal[cstCnt + 1];
                            decimal[] prpLin = new decimal[cstCnt + 1];
                            sbcLin = new decimal[cstCnt + 1];
                            jobRec = new decimal[cstCnt + 1];
                            todPchRec = new decimal[cstCnt + 1];
                            bdgChgLin = new decimal[cstCnt + 1];

                            // sbcLin is passed to Red_Chg, Red_Sbc and Red_Jst, so the order of
                            // these calls can affect the subcontract figures. RptCk2 reaches
                            // Red_Pbl, matching the "PO Sales Tax" text in the selection line.
                            Red_Bgr(conn, jobNum, cstCde, bdgLin);
                            Red_Prp(conn, jobNum, cstCde, prpLin);
                            Red_Chg(conn, jobNum, adjTyp, cstCde, bdgChgLin, sbcLin, 0);
                            Red_Sbc(conn, jobNum, cstCde, sbcLin);
                            Red_Jst(conn, jobNum, cstCde, jobRec, sbcLin, optVal, 0);
                            Red_Pbl(conn, jobNum, cstCde, todPchRec, optVal, ZalriRix.ReportManager.GlobalValues.RptCk2);
                            Red_Ctm(conn, jobNum, d, cstCde, ctmLin, allPayTypes);
                            // datSrc is reused here as the job filter handed to each drill-down
                            // call, replacing the field list checked earlier.
                            datSrc = "actrec.recnum = " + jobNum.ToString();

                            // Each amount line follows the same steps: format the total into
                            // strArray[1], print the tagged line, take its GUID, then pass its
                            // detail rows to CodedReportMiracleWorker.
                            strArray[1] = ZalriRix.StringUtilities.MBString.Str_Fmt_Num(bdgLin[0]);
                            ZalriRix.ReportManager.ReportUtilities.Rpt_Usg_Str(conn, "sbcgln*orgbud", RptLns[1], strArray, ref rptLin, ref crtPos,
                                ref ZalriRix.ReportManager.GlobalValues.RptHdr, "sbcgln*orgbud");

                            // Read right after the Rpt_Usg_Str call it belongs to, before the next
                            // call prints another line.
                            string orgGuid = ZalriRix.ReportManager.ReportUtilities.GetLastReportGUID();
                            
                            
                            chgItm = ZalriRix.ReportManager.ReportUtilities.GetBottomDetailRows(RptLns[1] + ZalriRix.ReportManager.GlobalValues.CrtLnf, rptLin, ref ItmTtlRcd);
                            ZalriRix.ReportManager.ReportUtilities.CodedReportMiracleWorker(RptLns[1], chgItm, mDrillDownController, ref ItmTtlRcd, "", "sbcgln*orgbud", mDrillReportRPF, datSrc, false);

                            // change order line items
                            strArray[1] = ZalriRix.StringUtilities.MBString.Str_Fmt_Num(bdgChgLin[0]);
                            ZalriRix.ReportManager.ReportUtilities.Rpt_Usg_Str(conn, "sbcgln*budchg", RptLns[2], strArray, ref rptLin, ref crtPos,
                                ref ZalriRix.ReportManager.GlobalValues.RptHdr, "sbcgln*budchg");

                            string chgGuid = ZalriRix.ReportManager.ReportUtilities.GetLastReportGUID();

                            
                            chgItm = ZalriRix.ReportManager.ReportUtilities.GetBottomDetailRows(RptLns[2] + ZalriRix.ReportManager.GlobalValues.CrtLnf, rptLin, ref ItmTtlRcd);
                            ZalriRix.ReportManager.ReportUtilities.CodedReportMiracleWorker(RptLns[2], chgItm, mDrillDownController, ref ItmTtlRcd, "", "sbcgln*budchg", mDrillReportRPF, datSrc, false);

                            // An untagged line printed from the job's own fields rather than from
                            // strArray.
                            ZalriRix.ReportManager.ReportUtilities.Rpt_Usg_Str(conn, "", RptLns[3], rptFields, ref rptLin, ref crtPos, ref ZalriRix.ReportManager.GlobalValues.RptHdr);

                            // The new budget is the original budget plus changes; for example,
                            // 1000 + 250 gives 1250. The tag after CHR164 lists the original and
                            // change GUIDs with a "+" between them, each wrapped in CHR167, so the
                            // line records which lines it was built from.
                            strArray[1] = ZalriRix.StringUtilities.MBString.Str_Fmt_Num(bdgLin[0] + bdgChgLin[0]);
                            newBdgLin = "sbcgln*newbud" + ZalriRix.ReportManager.GlobalValues.CHR164 +
                                ZalriRix.ReportManager.GlobalValues.CHR167 + orgGuid +
                                 ZalriRix.ReportManager.GlobalValues.CHR167 + "+" +
                                 ZalriRix.ReportManager.GlobalValues.CHR167 + chgGuid +
                                 ZalriRix.ReportManager.GlobalValues.CHR167;

                            ZalriRix.ReportManager.ReportUtilities.Rpt_Usg_Str(conn, "sbcgln*newbud", RptLns[4], strArray, ref rptLin, ref crtPos,
                                ref ZalriRix.ReportManager.GlobalValues.RptHdr, "sbcgln*newbud", newBdgLin);

                            // Referred to later by both the remaining-cost formula and the
                            // remaining-budget formula.
                            string newGuid = ZalriRix.ReportManager.ReportUtilities.GetLastReportGUID();
                            

                            chgItm = ZalriRix.ReportManager.ReportUtilities.GetBottomDetailRows(RptLns[4] + ZalriRix.ReportManager.GlobalValues.CrtLnf, rptLin, ref ItmTtlRcd);
                            ZalriRix.ReportManager.ReportUtilities.CodedReportMiracleWorker(RptLns[4], chgItm, mDrillDownController, ref ItmTtlRcd, "", "sbcgln*newbud", mDrillReportRPF, datSrc, false);

                            // Uses jobRec[0], which Red_Jst filled; its GUID is subtracted in both
                            // remaining formulas.
                            strArray[1] = ZalriRix.StringUtilities.MBString.Str_Fmt_Num(jobRec[0]);
                            ZalriRix.ReportManager.ReportUtilities.Rpt_Usg_Str(conn, "sbcgln*todate", RptLns[5], strArray, ref rptLin, ref crtPos,
                                ref ZalriRix.ReportManager.GlobalValues.RptHdr, "sbcgln*todate");

                            string todGuid = ZalriRix.ReportManager.ReportUtilities.GetLastReportGUID();
                            

                            chgItm = ZalriRix.ReportManager.ReportUtilities.GetBottomDetailRows(RptLns[5] + ZalriRix.ReportManager.GlobalValues.CrtLnf, rptLin, ref ItmTtlRcd);
                            ZalriRix.ReportManager.ReportUtilities.CodedReportMiracleWorker(RptLns[5], chgItm, mDrillDownController, ref ItmTtlRcd, "", "sbcgln*todate", mDrillReportRPF, datSrc, false);

                            // Uses ctmLin[0], which Red_Ctm filled using the labor burden rate d
                            // and the system pay types.
                            strArray[1] = ZalriRix.StringUtilities.MBString.Str_Fmt_Num(ctmLin[0]);
                            ZalriRix.ReportManager.ReportUtilities.Rpt_Usg_Str(conn, "sbcgln*accpay", RptLns[6], strArray, ref rptLin, ref crtPos,
                                ref ZalriRix.ReportManager.GlobalValues.RptHdr, "sbcgln*accpay");

                            string payGuid = ZalriRix.ReportManager.ReportUtilities.GetLastReportGUID();

                            chgItm = ZalriRix.ReportManager.ReportUtilities.GetBottomDetailRows(RptLns[6] + ZalriRix.ReportManager.GlobalValues.CrtLnf, rptLin, ref ItmTtlRcd);
                            ZalriRix.ReportManager.ReportUtilities.CodedReportMiracleWorker(RptLns[6], chgItm, mDrillDownController, ref ItmTtlRcd, "", "sbcgln*accpay", mDrillReportRPF, datSrc, false);


                            ZalriRix.ReportManager.ReportUtilities.Rpt_Usg_Str(conn, "", RptLns[7], rptFields, ref rptLin, ref crtPos, ref ZalriRix.ReportManager.GlobalValues.RptHdr);
                            // Remaining cost is the new budget less the to-date and ctmLin totals;
                            // for example, 1000 + 250 - 400 - 100 gives 750. The formula tag below
                            // lists the new, to-date and pay GUIDs in the same order, with "-"
                            // between them.
                            strArray[1] = ZalriRix.StringUtilities.MBString.Str_Fmt_Num(bdgLin[0] + bdgChgLin[0] - jobRec[0] - ctmLin[0]);

                            newBdgLin = "sbcgln*remcst" + ZalriRix.ReportManager.GlobalValues.CHR164 +
                                ZalriRix.ReportManager.GlobalValues.CHR167 + newGuid +
                                 ZalriRix.ReportManager.GlobalValues.CHR167 + "-" +
                                 ZalriRix.ReportManager.GlobalValues.CHR167 + todGuid +
                                 ZalriRix.ReportManager.GlobalValues.CHR167 + "-" +
                                 ZalriRix.ReportManager.GlobalValues.CHR167 + payGuid +
                                 ZalriRix.ReportManager.GlobalValues.CHR167;

                            ZalriRix.ReportManager.ReportUtilities.Rpt_Usg_Str(conn, "sbcgln*remcst", RptLns[8], strArray, ref rptLin, ref crtPos,
                                ref ZalriRix.ReportManager.GlobalValues.RptHdr, "sbcgln*remcst", newBdgLin);

                            chgItm = ZalriRix.ReportManager.ReportUtilities.GetBottomDetailRows(RptLns[8] + ZalriRix.ReportManager.GlobalValues.CrtLnf, rptLin, ref ItmTtlRcd);
                            ZalriRix.ReportManager.ReportUtilities.CodedReportMiracleWorker(RptLns[8], chgItm, mDrillDownController, ref ItmTtlRcd, "", "sbcgln*remcst", mDrillReportRPF, datSrc, false);

                            // The subcontract total comes from sbcLin[0] after all three helpers
                            // that received sbcLin have run.
                            strArray[1] = ZalriRix.StringUtilities.MBString.Str_Fmt_Num(sbcLin[0]);
                            ZalriRix.ReportManager.ReportUtilities.Rpt_Usg_Str(conn, "sbcgln*subcon", RptLns[9], strArray, ref rptLin, ref crtPos,
                                ref ZalriRix.ReportManager.GlobalValues.RptHdr, "sbcgln*subcon");

                            string sbcGuid = ZalriRix.ReportManager.ReportUtilities.GetLastReportGUID();
                            

                            chgItm = ZalriRix.ReportManager.ReportUtilities.GetBottomDetailRows(RptLns[9] + ZalriRix.ReportManager.GlobalValues.CrtLnf, rptLin, ref ItmTtlRcd);
                            ZalriRix.ReportManager.ReportUtilities.CodedReportMiracleWorker(RptLns[9], chgItm, mDrillDownController, ref ItmTtlRcd, "", "sbcgln*subcon", mDrillReportRPF, datSrc, false);

                            strArray[1] = ZalriRix.StringUtilities.MBString.Str_Fmt_Num(todPchRec[0]);
                            ZalriRix.ReportManager.ReportUtilities.Rpt_Usg_Str(conn, "sbcgln*pchord", RptLns[10], strArray, ref rptLin, ref crtPos,
                                ref ZalriRix.ReportManager.GlobalValues.RptHdr, "sbcgln*pchord");

                            // Used by both the committed-cost formula and the remaining-budget
                            // formula.
                            string pchGuid = ZalriRix.ReportManager.ReportUtilities.GetLastReportGUID();
                            

                            chgItm = ZalriRix.ReportManager.ReportUtilities.GetBottomDetailRows(RptLns[10] + ZalriRix.ReportManager.GlobalValues.CrtLnf, rptLin, ref ItmTtlRcd);
                            ZalriRix.ReportManager.ReportUtilities.CodedReportMiracleWorker(RptLns[10], chgItm, mDrillDownController, ref ItmTtlRcd, "", "sbcgln*pchord", mDrillReportRPF, datSrc, false);

                            ZalriRix.ReportManager.ReportUtilities.Rpt_Usg_Str(conn, "", RptLns[11], rptFields, ref rptLin, ref crtPos, ref ZalriRix.ReportManager.GlobalValues.RptHdr);

                            // Committed cost is the subcontract total plus the purchase order
                            // total; for example, 300 + 150 gives 450.
                            strArray[1] = ZalriRix.StringUtilities.MBString.Str_Fmt_Num(sbcLin[0] + todPchRec[0]);
                            newBdgLin = "sbcgln*comcst" + ZalriRix.ReportManager.GlobalValues.CHR164 +
                                ZalriRix.ReportManager.GlobalValues.CHR167 + sbcGuid +
                                 ZalriRix.ReportManager.GlobalValues.CHR167 + "+" +
                                 ZalriRix.ReportManager.GlobalValues.CHR167 + pchGuid +
                                 ZalriRix.ReportManager.GlobalValues.CHR167;

                            ZalriRix.ReportManager.ReportUtilities.Rpt_Usg_Str(conn, "sbcgln*comcst", RptLns[12], strArray, ref rptLin, ref crtPos,
                                ref ZalriRix.ReportManager.GlobalValues.RptHdr, "sbcgln*comcst", newBdgLin);

                            chgItm = ZalriRix.ReportManager.ReportUtilities.GetBottomDetailRows(RptLns[12] + ZalriRix.ReportManager.GlobalValues.CrtLnf, rptLin, ref ItmTtlRcd);
                            ZalriRix.ReportManager.ReportUtilities.CodedReportMiracleWorker(RptLns[12], chgItm, mDrillDownController, ref ItmTtlRcd, "", "sbcgln*comcst", mDrillReportRPF, datSrc, false);

                            // Remaining budget also takes off the committed amounts; for example,
                            // 1000 + 250 - 400 - 100 - 150 - 300 gives 300. The formula tag lists
                            // the GUIDs in the matching order: new, to-date, pay, pchord, subcon.
                            strArray[1] = ZalriRix.StringUtilities.MBString.Str_Fmt_Num(bdgLin[0] + bdgChgLin[0] - jobRec[0] - ctmLin[0] - todPchRec[0] - sbcLin[0]);

                            newBdgLin = "sbcgln*rembdg" + ZalriRix.ReportManager.GlobalValues.CHR164 +
                                ZalriRix.ReportManager.GlobalValues.CHR167 + newGuid +
                                 ZalriRix.ReportManager.GlobalValues.CHR167 + "-" +
                                 ZalriRix.ReportManager.GlobalValues.CHR167 + todGuid +
                                 ZalriRix.ReportManager.GlobalValues.CHR167 + "-" +
                                 ZalriRix.ReportManager.GlobalValues.CHR167 + payGuid +
                                 ZalriRix.ReportManager.GlobalValues.CHR167 + "-" +
                                 ZalriRix.ReportManager.GlobalValues.CHR167 + pchGuid +
                                 ZalriRix.ReportManager.GlobalValues.CHR167 + "-" +
                                 ZalriRix.ReportManager.GlobalValues.CHR167 + sbcGuid +
                                 ZalriRix.ReportManager.GlobalValues.CHR167;

                            ZalriRix.ReportManager.ReportUtilities.Rpt_Usg_Str(conn, "sbcgln*rembdg", RptLns[13], strArray, ref rptLin, ref crtPos,
                                ref ZalriRix.ReportManager.GlobalValues.RptHdr, "sbcgln*rembdg", newBdgLin);

                            chgItm = ZalriRix.ReportManager.ReportUtilities.GetBottomDetailRows(RptLns[13] + ZalriRix.ReportManager.GlobalValues.CrtLnf, rptLin, ref ItmTtlRcd);
                            ZalriRix.ReportManager.ReportUtilities.CodedReportMiracleWorker(RptLns[13], chgItm, mDrillDownController, ref ItmTtlRcd, "", "sbcgln*rembdg", mDrillReportRPF, datSrc, false);

                            // Ends the current job's report output before the next record is read.
                            ZalriRix.ReportManager.ReportUtilities.Rpt_End_Rpt(conn, ref rptLin);

                            // Replaced with an empty array of the same length before the next
                            // record is read.
                            rptFields = new string[rptFields.GetUpperBound(0) + 1];
                        }
                    }
                }//using sql connection
            }
            catch (ZalriRix.ReportManager.CustomErrorException ex)
            {
                // Custom errors are logged and thrown again as they are, without the wrapping done
                // for other exceptions.
                Sage.Diagnostics.Log.Exception(ex, "", "");
                throw ex;
            }
            catch (ZalriRix.ReportManager.NoRecordsFoundException ex)
            {
                Sage.Diagnostics.Log.Exception(ex, "", "");
                throw ex;
            }
            catch (Exception ex)
            {
                Sage.Diagnostics.Log.Exception(ex, "", "");
                // Any other exception is logged and turned into a CustomErrorException whose
                // message starts with the report name.
                throw new ZalriRix.ReportManager.CustomErrorException("Error in Rpt06011241. " + ex.Message);
            }
            finally
            {
                // Puts back the saved data fields once the report ends, whether or not it printed.
                if (fldSaved)
                {
                    // Runs only if the fields were saved, putting the job-number selection fields
                    // back for later reports.
                    ReportObjects.DataField1[1] = tmpFld1;
                    ReportObjects.DataField2[1] = tmpFld2;
                }
            }
        }

        /// <summary>
        /// Forwards to the two-argument overload with a null controller.
        /// </summary>
        public static void Rpt06011231(string[] RptLns)
        {
            ProjectManagementReports.Rpt06011231(RptLns, null);
        }
    }
}
