/*
 * Prints a cost projection report with one section per selected job and one row per cost code that
 * has any nonzero amount. Rpt06011261 loads the cost code list once and, for each job, clears
 * per-code arrays and hands them to the Red_* readers. Each reader adds its job's amounts into the
 * slot matching the cost code's position in that list. Each row and the job total derive projected
 * cost, estimated cost and variance from those amounts before passing them to ReportUtilities for
 * layout and drill-down links. The shared first data field is pointed at the job number while the
 * report runs and restored in the finally block.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using NorveTor.SQL;
using ZalriRix.DataAccess;
using ZalriRix.ReportManager;
using ZalriRix.StringUtilities;
using ZalriRix.FileUtilities;
using ZalriRix.NumberUtilities;
using ZalriRix.PrintingUtilities;
using ZalriRix.DrillDown;
using ZalriRix.PathUtilities;

using static ZalriRix.ReportManager.GlobalValues;

namespace ZalriRix.Reporting
{
    public partial class ProjectManagementReports
    {
        /// <summary>
        /// Runs the report without a drill-down controller by passing null to the full overload.
        /// </summary>
        public static void Rpt06011261(string[] RptLns)
        {
            Rpt06011261(RptLns, null);
        }

        /// <summary>
        /// Puts the global check boxes and option into the drill-down manager, then loops over
        /// jobs. Output goes out through ReportUtilities calls and the shared header and text state
        /// passed by ref, not through a return value.
        /// </summary>
        public static void Rpt06011261(string[] RptLns, Controller drillDownController)
        {
            string Sql_Str = string.Empty;

            // Per-code arrays are created again for every job. These starting values only hold
            // until the job loop runs.
            decimal[] CstCmp = null;
            decimal[] PrjCst = new decimal[0];

            decimal[] UndBil = new decimal[0];
            decimal[] PrjJte = new decimal[0];

            string[] Sum_Itm = new string[11];
            // Cost code recnums, used from index 1 upward. Slot 0 is never filled, so every
            // per-code array in this method is cntL + 1 long.
            decimal[] CstCde = new decimal[0];
            string Itm_Str = string.Empty;
            string RptHdr = string.Empty;
            string TmpStr = string.Empty;
            string Fld_Str = string.Empty;

            int AllCnt = 0;
            string Whr_Str = string.Empty;
            string TmpJob = string.Empty;
            string StrVal2 = string.Empty;
            string Var = string.Empty;

            int Job_Cde = 0;
            int TtlCst = 0;
            string CstStr = string.Empty;

            int ActJsn = 0;
            string PrpOrdNum = string.Empty;

            decimal JobNum = 0;

            // Only option 1 sets this to -1, and it is passed to Red_Chg and Red_Jst.
            int PurOrd = 0;
            string SclOrd = string.Empty;

            int cntL = 0;
            int DtlCnt = 0;

            int PurChk = 0;
            bool fldSaved = false;

            DDManager.SetReportCheckBox1(RptCk1);
            DDManager.SetReportCheckBox2(RptCk2);
            DDManager.SetReportCheckBox3(0);
            DDManager.SetReportCheckBox4(0);
            DDManager.SetReportOptionButton(RptOpt);
            DDManager.SetDrillDownReportOption("06011261");

            mDrillDownController = drillDownController;

            try
            {
                using (Connection Connect = ZalriRix.DataAccess.DatabaseConnection.singleton.Database.CreateConnection())
                {
                    // The first check box is shown on the report as "Open Changes"; it reaches the
                    // change readers as PurChk = -1.
                    if(RptCk1 == 1)
                        PurChk = -1;

                    // Build Cost Code Array once, to be used multiple times below
                    {
                        // Ordering by recnum fixes the slot each cost code takes. Each reader's
                        // lookup returns that slot, so all per-code arrays line up by index.
                        Sql_Str = "Select recnum From cstcde order by cstcde.recnum";

                        string[] CstRow = new string[2];
                        RowData costList = Connect.ReadData(Sql_Str);
                        List<string> costAry = costList.GetFieldData();
                        
                        cntL = 0;
                        foreach (string cst in costAry)
                        {
                            // The field array from ConvertToStringArray is read from index 1, so
                            // CstRow[1] is the recnum.
                            CstRow = MBString.ConvertToStringArray(cst);
                            cntL++;
                            // The array grows by one slot per row and keeps the earlier values.
                            // With three codes it ends as length 4, with slots 1 to 3 filled and
                            // cntL = 3.
                            decimal[] lCstCde = new decimal[cntL + 1];
                            Array.Copy(CstCde, lCstCde, Math.Min(CstCde.Length, lCstCde.Length));
                            CstCde = lCstCde;
                            CstCde[cntL] = MBString.Str_Num_Val(CstRow[1]);
                        }
                    }

                    // Add job between select to rpfTmp clause
                    Itm_Str = ReportObjects.DataField1[1];
                    // Keeps the caller's second data field so the finally block can put it back.
                    StrVal2 = ReportObjects.DataField2[1];
                    // Set before the fields are overwritten, so the finally block restores them
                    // only once they have been saved.
                    fldSaved = true;
                    // The selection range is applied to the job number by pointing the first data
                    // field at actrec.recnum. The caller's values saved above are put back when
                    // the report ends.
                    ReportObjects.DataField1[1] = "actrec.recnum";
                    ReportObjects.DataField2[1] = "actrec.recnum";

                    // Builds a where clause on actrec.recnum from the selection range. An empty
                    // result selects every job with recnum above zero.
                    ReportUtilities.Rpt_Whr_Rpt(Connect, "actrec.recnum", ref Whr_Str);
                    if (Whr_Str == "")
                    {
                        Sql_Str = "Select recnum,jobnme from actrec Where recnum > 0 order by actrec.recnum";
                    }
                    else
                    {
                        Sql_Str = "Select recnum,jobnme from actrec Where " + Whr_Str + " order by actrec.recnum";
                    }
                    // Lists the fields the report may use. The subcontract and purchase order
                    // groups are added only for the options whose readers run later, so this list
                    // and the reader calls must stay in step.
                    Var = "cstcde.recnum,actrec.recnum,actrec.jobnme";
                    Var += ",prplin.cstcde,prplin.ttlpr,prplin.recnum";
                    Var += ",prmchg.status,sbcgln.bdgprc,sbcgln.cstcde,sbcgln.vndctc,prmchg.status,prmchg.jobnum,pmcgln.aprprc,pmcgln.reqprc,pmcgln.cstcde";
                    if ((RptOpt == 2 || RptOpt == 3))
                        Var += ",sbcnln.cstcde,sbcnln.amount,subcon.jobnum";
                    Var += ",jobcst.cstcde,jobcst.cstamt,jobcst.lgrrec,jobcst.jobnum";
                    if (RptOpt == 1 || RptOpt == 3)
                        Var += ",pcorln.cstcde,pcorln.linqty,pcorln.rcvdte,pcorln.cancel,pcorln.linprc,pchord.recnum,pchord.taxdst,pchord.jobnum,pcorln.gstsbj,pcorln.pstsbj,pcorln.hstsbj,pchord.vndnum,pcorln.taxabl";
                    Var += ",tmcdln.cstcde,tmcdln.paytyp,tmcdln.hrswrk,tmcdln.payrte,tmcdln.pcerte,tmcdln.pieces,tmcdln.jobnum,dlypyr.cstcde,dlypyr.paytyp,dlypyr.payhrs,dlypyr.payrte,dlypyr.pcerte,dlypyr.pieces,dlypyr.jobnum";

                    // Calculated fields and where fields from the layout are added to the list
                    // before Rpt_Chk_Scr checks it. A result of -1 sets the stop light and skips
                    // the whole report.
                    TmpJob = StandardReports.Rpt_Fld_Clc();
                    TmpStr = StandardReports.Rpt_Whr_Fld();
                    Var = Var + TmpJob + TmpStr;
                    if (StandardReports.Rpt_Chk_Scr(ref Var) == -1)
                    {
                        PrintingStopLight.IsRed = true;
                    }
                    else
                    {
                        TmpStr = GlobalValues.RptHdr;
                        RptHdr = GlobalValues.RptHdr;
                        // Works through a local copy of the header one line at a time. It adds a
                        // number taken from a tab-separated value on each line into AllCnt, and
                        // the global header is left as it was.
                        while (RptHdr.Length > 0)
                        {
                            AllCnt = (int)(AllCnt + MBString.Str_Num_Val(MBString.Str_Nxt_Str(3, ref RptHdr, "\t")));
                            Fld_Str = MBString.Str_Nxt_Str(2, ref RptHdr, GlobalValues.CrtLnf);
                        }

                        // Keeps the count at the start so that each job's output starts again from
                        // the same AllCnt.
                        int SclCnt = AllCnt;

                        // Collect data
                        RowData jobList = Connect.ReadData(Sql_Str, false, out CstStr, false, false);
                        List<string> jobAry = jobList.GetFieldData();

                        Job_Cde = jobAry.Count;
                        TtlCst = MBString.Str_Ins_Cnt(CstStr, ",") + 1;

                        // Size based on selection, to later detect ununsed columns
                        string[] ActLin = new string[TtlCst + 1];

                        // Checking for no records
                        if (Job_Cde == 0)
                        {
                            PrintingStopLight.IsRed = true;
                            throw (new NoRecordsFoundException());
                        }

                        foreach (string job in jobAry)
                        {
                            ActLin = MBString.ConvertToStringArray(job);
                            TmpStr = GlobalValues.RptHdr;

                            AllCnt = SclCnt;

                            // Lets the form handle pending messages so a stop request can turn the
                            // light red. The check comes before each job, so the job that is
                            // running finishes.
                            Application.DoEvents();
                            if (PrintingStopLight.IsRed)
                                break;

                            // ActLin[1] is the job recnum and ActLin[2] is the job name, in the
                            // order of the select.
                            JobNum = MBString.Str_Num_Val(ActLin[1]);

                            RepSel = "Job# " + JobNum.ToString() + " " + ActLin[2];
                            RepSel += ", Includes";

                            // Describes the chosen option in the selection text. Only option 1
                            // changes PurOrd, and nothing in the loop resets it.
                            switch (RptOpt)
                            {
                                case 1:
                                    RepSel += " Purchase Orders";
                                    PurOrd = -1;
                                    break;
                                case 2:
                                    RepSel += " Subcontracts";
                                    break;
                                case 3:
                                    RepSel += " POs and Subcontracts";
                                    break;
                            }

                            if (RptCk1 == 1)
                            {
                                RepSel += ", Open Changes";
                            }
                            if (RptCk2 == 1)
                            {
                                RepSel += ", PO Sales Tax";
                            }

                            ReportUtilities.Rpt_Sze_Txt(60, ref RepSel, ",");
                            // Report Totals
                            decimal[] RevCnt = new decimal[cntL + 1];
                            decimal[] ToDat = new decimal[cntL + 1];
                            decimal[] Comtot = new decimal[cntL + 1];
                            CstCmp = new decimal[cntL + 1];
                            PrjJte = new decimal[cntL + 1];
                            PrjCst = new decimal[cntL + 1];
                            UndBil = new decimal[cntL + 1];
                            decimal CalRep = 0;
                            decimal CalTod = 0;
                            decimal CalCom = 0;
                            decimal CalUnd = 0;

                            // Each reader adds into the arrays it is given. ToDat gets amounts
                            // from Red_Chg, Red_Sbc when run, and Red_Jst, so its values are sums
                            // across those sources.
                            Red_Prp(Connect, JobNum, CstCde, UndBil);
                            Red_Chg(Connect, JobNum, PurChk, CstCde, CstCmp, ToDat, PurOrd);
                            Red_Prm_Chg(Connect, JobNum, PurChk, CstCde, PrjJte);

                            if (RptOpt == 2 || RptOpt == 3)
                                Red_Sbc(Connect, JobNum, CstCde, ToDat);

                            Red_Jst(Connect, JobNum, CstCde, RevCnt, ToDat, ActJsn, PurOrd);

                            if (RptOpt == 1 || RptOpt == 3)
                                Red_Pbl(Connect, JobNum, CstCde, Comtot, ActJsn, RptCk2);

                            // PrjCst is passed as Red_Cst_Cmp's CstCmp parameter and receives the
                            // job's cscpln.cstcmp amounts by cost code.
                            Red_Cst_Cmp(Connect, JobNum, CstCde, PrjCst);

                            //Check to see if all arrays are 0
                            for (int a = 1; a <= cntL; a++)
                            {
                                if (Math.Abs(UndBil[a]) > 0 || Math.Abs(PrjJte[a]) > 0 || Math.Abs(RevCnt[a]) > 0 || Math.Abs(ToDat[a]) > 0 || Math.Abs(Comtot[a]) > 0 || Math.Abs(PrjCst[a]) > 0)
                                {
                                    
                                    PrpOrdNum = CstCde[a].ToString("##############0.000");

                                    Sum_Itm[1] = PrpOrdNum + " - " + MiddleMan.GetField(Connect, "cstcde", "cdenme", CstCde[a].ToString(), "recnum");
                                    // The formatted values are parsed back before they are added
                                    // into the job totals and used in later columns, so totals and
                                    // derived columns come from the printed figures and not the
                                    // raw decimals.
                                    Sum_Itm[2] = MBString.Str_Fmt_Num(UndBil[a] + PrjJte[a]);
                                    CalRep += MBString.Str_Num_Val(Sum_Itm[2]);

                                    Sum_Itm[3] = MBString.Str_Fmt_Num(RevCnt[a]);
                                    CalTod += MBString.Str_Num_Val(Sum_Itm[3]);

                                    Sum_Itm[4] = MBString.Str_Fmt_Num(PrjCst[a]);
                                    CalCom += MBString.Str_Num_Val(Sum_Itm[4]);

                                    Sum_Itm[5] = MBString.Str_Fmt_Num(ToDat[a] + Comtot[a]);
                                    CalUnd += MBString.Str_Num_Val(Sum_Itm[5]);

                                    // Projected cost is column 4 minus column 5. For example,
                                    // UndBil 1000 and PrjJte 200 give 1200, RevCnt 300, PrjCst
                                    // 900, and ToDat 500 plus Comtot 100 give 600, so this column
                                    // is 300.
                                    Sum_Itm[6] = MBString.Str_Fmt_Num(MBString.Str_Num_Val(Sum_Itm[4]) - MBString.Str_Num_Val(Sum_Itm[5]));

                                    // Estimated cost is column 3 plus columns 5 and 6. With the
                                    // numbers above that is 300 + 600 + 300 = 1200, so the
                                    // variance on the next line is 1200 - 1200 = 0.
                                    Sum_Itm[7] = MBString.Str_Fmt_Num(MBString.Str_Num_Val(Sum_Itm[3]) + MBString.Str_Num_Val(Sum_Itm[5]) + MBString.Str_Num_Val(Sum_Itm[6]));

                                    Sum_Itm[8] = MBString.Str_Fmt_Num(MBString.Str_Num_Val(Sum_Itm[2]) - MBString.Str_Num_Val(Sum_Itm[7]));

                                    // Gives the report engine the same three formulas as
                                    // calculated fields: prjcst is cstcmp - comcst, estcst is
                                    // todate + comcst + prjcst, and varnce is revcnt - estcst. The
                                    // parts are joined with the CHR separators.
                                    string Fld = "sbcgln*prjcst" + CHR164 + CHR167 + "sbcgln*cstcmp" + CHR167 + "-" + CHR167 + "sbcgln*comcst" + CHR167;
                                    Fld = Fld + CHR177 + "sbcgln*estcst" + CHR164 + CHR167 + "sbcgln*todate" + CHR167 + "+" + CHR167 + "sbcgln*comcst" + CHR167 + "+" + CHR167 + "sbcgln*prjcst" + CHR167;
                                    Fld = Fld + CHR177 + "sbcgln*varnce" + CHR164 + CHR167 + "sbcgln*revcnt" + CHR167 + "-" + CHR167 + "sbcgln*estcst" + CHR167;

                                    // Sum_Itm[1] to [8] fill the named fields in order: cstcde,
                                    // revcnt, todate, cstcmp, comcst, prjcst, estcst, varnce. That
                                    // is why the column called revcnt holds UndBil + PrjJte.
                                    ReportUtilities.Rpt_Usg_Str(Connect, "sbcgln*cstcde,sbcgln*revcnt,sbcgln*todate,sbcgln*cstcmp,sbcgln*comcst,sbcgln*prjcst,sbcgln*estcst,sbcgln*varnce", RptLns[1], Sum_Itm,
                               ref TmpStr, ref AllCnt, ref GlobalValues.RptHdr, "sbcgln*revcnt,sbcgln*todate,sbcgln*cstcmp,sbcgln*comcst,sbcgln*prjcst,sbcgln*estcst,sbcgln*varnce",
                               Fld);

                                    // Gets the detail lines just produced and moves DtlCnt
                                    // forward. The drill-down calls below link cells within this
                                    // LnSet.
                                    string LnSet = ReportUtilities.GetBottomDetailRows(RptLns[1] + CrtLnf, TmpStr, ref DtlCnt);

                                    #region Drill Down

                                    // The cost code cell links by cstcde.recnum and opens no
                                    // separate report.
                                    ReportUtilities.CodedReportMiracleWorker(
                                        RptLns[1],
                                        LnSet,
                                        mDrillDownController,
                                        ref DtlCnt,
                                        "cstcde.recnum",
                                        "sbcgln*cstcde",
                                        "",
                                        "",
                                        true
                                    );

                                    // The filters are built from the numeric job and cost code
                                    // values, so they need no quoting.
                                    SclOrd = "prplin.recnum = " + JobNum.ToString() + " And prplin.cstcde = " + CstCde[a].ToString();
                                    ReportUtilities.CodedReportMiracleWorker(
                                        RptLns[1],
                                        LnSet,
                                        mDrillDownController,
                                        ref DtlCnt,
                                        "",
                                        "sbcgln*revcnt",
                                        "70000006.RPF",
                                         SclOrd,
                                        true
                                        );

                                    // Only jobcst rows with status 1 are in the to-date
                                    // drill-down.
                                    SclOrd = "jobcst.jobnum = " + JobNum.ToString() + " And jobcst.cstcde = " + CstCde[a].ToString() + " And jobcst.status = 1";
                                    ReportUtilities.CodedReportMiracleWorker(
                                        RptLns[1],
                                        LnSet,
                                        mDrillDownController,
                                        ref DtlCnt,
                                        "",
                                        "sbcgln*todate",
                                        "06010221.RPF",
                                     SclOrd,
                                        true
                                        );

                                    // The committed column links by cstcmp.recnum, and the job
                                    // number is passed as an extra argument.
                                    ReportUtilities.CodedReportMiracleWorker(
                                        RptLns[1],
                                        LnSet,
                                        mDrillDownController,
                                        ref DtlCnt,
                                        "cstcmp.recnum",
                                        "sbcgln*cstcmp",
                                        "",
                                        "",
                                        true,
                                        Convert.ToString(JobNum)
                                    );

                                    SclOrd = "pchord.jobnum = " + JobNum.ToString() + " And pcorln.cstcde = " + CstCde[a].ToString();
                                    ReportUtilities.CodedReportMiracleWorker(
                                        RptLns[1],
                                        LnSet,
                                        mDrillDownController,
                                        ref DtlCnt,
                                        "",
                                        "sbcgln*comcst",
                                        "70000002.RPF",
                                        SclOrd,
                                        true
                                    );

                                    #endregion
                                }
                            }

                            ReportUtilities.Rpt_Wid_Orp(Connect, "2,3", RptLns, GlobalValues.RptHdr, ref TmpStr, ref AllCnt);

                            ReportUtilities.Rpt_Usg_Str(Connect, CstStr, RptLns[2], ActLin, ref TmpStr, ref AllCnt, ref GlobalValues.RptHdr);
                            // Job totals move one slot down because there is no cost code column.
                            // Sum_Itm[5] = [3] - [4] is prjcst, [6] = [2] + [4] + [5] is estcst,
                            // and [7] = [1] - [6] is varnce.
                            Sum_Itm[1] = MBString.Str_Fmt_Num(CalRep);
                            Sum_Itm[2] = MBString.Str_Fmt_Num(CalTod);
                            Sum_Itm[3] = MBString.Str_Fmt_Num(CalCom);
                            Sum_Itm[4] = MBString.Str_Fmt_Num(CalUnd);
                            Sum_Itm[5] = MBString.Str_Fmt_Num(MBString.Str_Num_Val(Sum_Itm[3]) - MBString.Str_Num_Val(Sum_Itm[4]));
                            Sum_Itm[6] = MBString.Str_Fmt_Num(MBString.Str_Num_Val(Sum_Itm[2]) + MBString.Str_Num_Val(Sum_Itm[4]) + MBString.Str_Num_Val(Sum_Itm[5]));
                            Sum_Itm[7] = MBString.Str_Fmt_Num(MBString.Str_Num_Val(Sum_Itm[1]) - MBString.Str_Num_Val(Sum_Itm[6]));

                            ReportUtilities.Rpt_Usg_Str(Connect, "sbcgln*revcnt,sbcgln*todate,sbcgln*cstcmp,sbcgln*comcst,sbcgln*prjcst,sbcgln*estcst,sbcgln*varnce", RptLns[3], Sum_Itm,
                               ref TmpStr, ref AllCnt, ref GlobalValues.RptHdr, PageObject.eRowType.Total);

                            if (GlobalValues.RptCk3 == 1)
                            {
                                ReportUtilities.Rpt_Usg_Str(Connect, CstStr, RptLns[4], Sum_Itm,
                                ref TmpStr, ref AllCnt, ref GlobalValues.RptHdr);

                                ReportUtilities.Rpt_Wid_Orp(Connect, "5,6,7,8,9,10", RptLns, GlobalValues.RptHdr, ref TmpStr, ref AllCnt);

                                ReportUtilities.Rpt_Usg_Str(Connect, CstStr, RptLns[5], Sum_Itm,
                                   ref TmpStr, ref AllCnt, ref GlobalValues.RptHdr);

                                ReportUtilities.Rpt_Usg_Str(Connect, CstStr, RptLns[6], Sum_Itm,
                                   ref TmpStr, ref AllCnt, ref GlobalValues.RptHdr);

                                ReportUtilities.Rpt_Usg_Str(Connect, CstStr, RptLns[7], Sum_Itm,
                                    ref TmpStr, ref AllCnt, ref GlobalValues.RptHdr);

                                ReportUtilities.Rpt_Usg_Str(Connect, CstStr, RptLns[8], Sum_Itm,
                                    ref TmpStr, ref AllCnt, ref GlobalValues.RptHdr);

                                ReportUtilities.Rpt_Usg_Str(Connect, CstStr, RptLns[9], Sum_Itm,
                                    ref TmpStr, ref AllCnt, ref GlobalValues.RptHdr);

                                ReportUtilities.Rpt_Usg_Str(Connect, CstStr, RptLns[10], Sum_Itm,
                                    ref TmpStr, ref AllCnt, ref GlobalValues.RptHdr);
                            }

                            // Closes the report output for this job, so each selected job ends
                            // with its own call.
                            ReportUtilities.Rpt_End_Rpt(Connect, ref TmpStr);

                            // Create new job array
                            ActLin = new string[ActLin.GetUpperBound(0) + 1];

                        } //end foreach
                    }
                }
            }
            catch (CustomErrorException error)
            {
                // Errors already wrapped are logged and thrown again as they are.
                Sage.Diagnostics.Log.Exception(error, "", "");
                throw error;
            }
            catch (NoRecordsFoundException noRecErr)
            {
                Sage.Diagnostics.Log.Exception(noRecErr, "", "");
                throw noRecErr;
            }
            catch (Exception Fos_Err)
            {
                Sage.Diagnostics.Log.Exception(Fos_Err, "", "");
                // Any other failure is logged and wrapped with the method name, so callers only
                // see CustomErrorException or NoRecordsFoundException.
                throw new CustomErrorException("Error in Rpt06011261. " + Fos_Err.Message);
            }
            finally
            {
                // Runs on success, stop and error alike. It puts the caller's data fields back
                // only if they were saved before being overwritten.
                if (fldSaved)
                {
                    ReportObjects.DataField1[1] = Itm_Str;
                    ReportObjects.DataField2[1] = StrVal2;
                }
            }

        }  //RptExit06011261

        /// <summary>
        /// Adds each cscpln.cstcmp amount for the job into the slot of CstCmp whose index matches
        /// its cost code in CstCde, and keeps a running total in slot 0. CstCmp must be at least as
        /// long as CstCde, which the caller ensures by sizing both cntL + 1. For example, with
        /// CstCde = [0, 100, 200] and a row (200, 50), slots 2 and 0 each go up by 50.
        /// </summary>
        public static void Red_Cst_Cmp(NorveTor.SQL.Connection connection, decimal Job,
            decimal[] CstCde, decimal[] CstCmp)
        {
            try
            {
                string Sql_Str;
                string LocSql;
                int CstSze = 0;
                decimal CstTyp = 0;
                int Fnd_Cst = 0;

                Sql_Str = "cscpln.cstcde,cscpln.cstcmp";
                LocSql = "Select " + Sql_Str + " From cscpln Where recnum = " + Job.ToString();

                string[] cscpln = new string[3];
                RowData dat = connection.ReadData(LocSql);
                List<string> data = dat.GetFieldData();
                // The upper bound is the number of cost codes, since slot 0 is left unused. With
                // three codes it is 3.
                CstSze = CstCde.GetUpperBound(0);

                foreach (string csc in data)
                {
                    cscpln = MBString.ConvertToStringArray(csc);
                    CstTyp = MBString.Str_Num_Val(cscpln[1]);
                    // A result of zero or less means the code is not in the list, and that row's
                    // amount is dropped from both the slot and the total.
                    Fnd_Cst = MBNumber.Sch_Num_Cur(1, CstCde, CstTyp, CstSze);
                    if (Fnd_Cst > 0)
                    {
                        CstCmp[Fnd_Cst] += MBString.Str_Num_Val(cscpln[2]);
                        CstCmp[0] += MBString.Str_Num_Val(cscpln[2]);
                    }
                }
            }
            catch (CustomErrorException error)
            {
                Sage.Diagnostics.Log.Exception(error, "", "");
                throw error;
            }
            catch (NoRecordsFoundException noRecErr)
            {
                Sage.Diagnostics.Log.Exception(noRecErr, "", "");
                throw noRecErr;
            }
            catch (Exception Fos_Err)
            {
                Sage.Diagnostics.Log.Exception(Fos_Err, "", "");
                // Failures other than the two known exceptions are wrapped with this method's
                // name, in the same way as the report method.
                throw new CustomErrorException("Error in Red_Cst_Cmp. " + Fos_Err.Message);
            }

        }

        /// <summary>
        /// Runs report 06011251 without a drill-down controller by passing null to its full
        /// overload.
        /// </summary>
        public static void Rpt06011251(string[] RptLns)
        {
            Rpt06011251(RptLns, null);
        }

    } //end class
} //end nsp
