/*
 * Builds a committed-cost schedule for each selected job. It first loads every cost code with its
 * division into parallel arrays, then runs the user's job filter into a sorted work file. For each
 * job, the Red_* helpers fill per-code amount arrays, and one row is printed for each code with
 * any non-zero amount, grouped under division headers. Division subtotals go through
 * Committed_Cost_Developer_PrtDiv, and a job total row follows. The report option picks purchase
 * orders, subcontracts or both. ReportObjects.DataField1[1] and DataField2[1] are borrowed for the
 * job filter and put back at the end of the try block.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using ZalriRix.DB;
using ZalriRix.FileUtilities;
using ZalriRix.StringUtilities;
using ZalriRix.ReportManager;
using ZalriRix.NumberUtilities;
using ZalriRix.PathUtilities;
using ZalriRix.DateUtilities;
using ZalriRix.PrintingUtilities;
using ZalriRix.DrillDown;

namespace ZalriRix.Reporting
{
    public partial class ProjectManagementReports
    {
        #region Rpt06011251

        // #>  06.01 - Project Management Reports
        // #>  06.01.12.51 - Committed Cost Schedule Developer

        public static void Rpt06011251(string[] RptLns, Controller drillDownController)
        {
            // 
            //       MAIN LINE PROCESSING

            decimal[] dblBdgAmt = {};
            decimal[] dblJstAmt = {};
            decimal[] dblPchAmt = {};
            decimal[] DblRts = null;
            string[] StrPst = new string[11];
            decimal[] DblDvn = {};
            decimal[] DblCst = {};
            string StrFlds = string.Empty;
            string StrCst = string.Empty;
            string StrWhrFld = string.Empty;
            string StrWhrLst = string.Empty;
            int IntWid = 0;
            string StrFmtFrm = string.Empty;
            string StrFmtTo = string.Empty;
            string StrFst = string.Empty;
            int IntISbs = 0;
            string StrQry = string.Empty;
            int IntSrtKey = 0;
            int IntCst = 0;
            string StrSrtKey = string.Empty;
            string StrFldOrd = string.Empty;
            int L;
            string StrAlgSrt = string.Empty;
            int IntPrnLin = 0;
            int IntFrtCol = 0;
            int IntCnt = 0;
            decimal DblJbn = new decimal(0);
            int IntTtl = 0;
            int IntPchOnl = 0;
            decimal DblDiv = new decimal(0);
            decimal DblDivLst = new decimal(0);
            decimal DblCstCde = new decimal(0);
            string StrDivNme = string.Empty;
            int IntSbsCnt = 0;
            decimal DblAct = new decimal(0);
            decimal DblAct2 = new decimal(0);
            decimal DblAct3 = new decimal(0);
            decimal DblAct4 = new decimal(0);
            decimal DblAct5 = new decimal(0);
            decimal DblAct6 = new decimal(0);
            string StrLin2 = string.Empty;
            int IntLin = 0;
            int IntLinCnt = 0;
            decimal DblActU1 = new decimal(0);
            decimal DblActU2 = new decimal(0);
            decimal DblActU3 = new decimal(0);
            decimal DblActU4 = new decimal(0);
            decimal DblActU5 = new decimal(0);
            decimal DblActU6 = new decimal(0);
            string StrFrmHdr = string.Empty;
            string StrFtrHdr = string.Empty;
            int IntIdrPag = 0;
            int IntDrlLns = 0;


            // The drill-down manager is given the check box states and the report id before any
            // row is written, so rows emitted later carry this report's settings.
            DDManager.SetReportCheckBox1(GlobalValues.RptCk1);
            DDManager.SetReportCheckBox2(GlobalValues.RptCk2);
            DDManager.SetReportCheckBox3(0);
            DDManager.SetReportCheckBox4(0);
            DDManager.SetDrillDownReportOption("06011251");

            // The controller is kept in the shared mDrillDownController field, because
            // CodedReportMiracleWorker reads it when division header rows are written.
            mDrillDownController = drillDownController;

            try
            {
                // The option number and the option button number differ: option 1 selects button
                // 3, option 2 selects button 1 and option 3 selects button 2; any other value
                // leaves the button unset.
                switch (GlobalValues.RptOpt)
                {
                    case 1:
                        DDManager.SetReportOptionButton(3);
                        break;
                    case 2:
                        DDManager.SetReportOptionButton(1);
                        break;
                    case 3:
                        DDManager.SetReportOptionButton(2);
                        break;
                }
                // IntWid becomes -1 only when check box 1 is on; it is passed to Red_Chg and
                // matches the "Open Changes" text added to the selection line.
                if (GlobalValues.RptCk1 == 1)
                {
                    IntWid = -1;
                }
                StrFlds = "cstcde.recnum,cstcde.divnum";
                // Cost codes are ordered by division and then by record number, so codes of one
                // division sit next to each other; the division break test in the print loop
                // depends on this order.
                StrQry = "Select " + StrFlds + " From cstcde order by cstcde.divnum,cstcde.recnum";
                int[] IntIdxs = new int[11];
                string[] StrQryRec = new string[3];
                string[] StrTyps = new string[11];
                // StrQryRec[1] and StrQryRec[2] receive recnum and divnum of the current row; a
                // return value of 0 means no row was read.
                L = CBFunctions.Dbs_Opn_Qry(0, DataFunctions.GetDataPath(), StrQry, StrQryRec, ref StrFlds, ref IntCst, ref IntIdxs, ref StrTyps, ref IntTtl);
                while (L != 0)
                {
                    // Each row grows both arrays by one slot and copies the old contents; after
                    // three codes DblCst has length 4, with the codes in slots 1 to 3 and DblDvn
                    // holding their divisions at the same indexes.
                    IntCnt += 1;

                    decimal[] tempDblCst = new decimal[IntCnt + 1];
                    Array.Copy(DblCst, tempDblCst, Math.Min(DblCst.Length, tempDblCst.Length));
                    DblCst = tempDblCst;
                    DblCst[IntCnt] = MBString.Str_Num_Val(StrQryRec[1]);

                    decimal[] tempDblDvn = new decimal[IntCnt + 1];
                    Array.Copy(DblDvn, tempDblDvn, Math.Min(DblDvn.Length, tempDblDvn.Length));
                    DblDvn = tempDblDvn;
                    DblDvn[IntCnt] = MBString.Str_Num_Val(StrQryRec[2]);

                    L = CBFunctions.Dbs_Nxt_Qry(0, StrQryRec, StrFlds, IntCst, IntIdxs, StrTyps);
                }
                L = CBFunctions.Dbs_Cls_Qry(ref IntCst, StrTyps);
                // The user's from/to values are saved and the range fields are pointed at
                // actrec.recnum, so Rpt_Whr_Rpt builds the job filter from them.
                StrFmtFrm = ReportObjects.DataField1[1];
                StrFmtTo = ReportObjects.DataField2[1];
                ReportObjects.DataField1[1] = "actrec.recnum";
                ReportObjects.DataField2[1] = "actrec.recnum";
                ReportUtilities.Rpt_Whr_Rpt("actrec.recnum", ref StrWhrLst);
                // With no filter entered, every job with a positive record number is selected.
                if (StrWhrLst == "")
                {
                    GlobalValues.RptSql = "Select recnum,jobnme from actrec Where recnum > 0 order by actrec.recnum";
                }
                else
                {
                    GlobalValues.RptSql = "Select recnum,jobnme from actrec Where " + StrWhrLst + " order by actrec.recnum";
                }
                // The field list names every column the report touches; the subcontract and
                // purchase order fields are added only for the options that read those tables.
                StrFlds = "cstcde.recnum,cstcde.divnum,actrec.recnum,actrec.jobnme";
                StrFlds = StrFlds + ",bdglin.cstcde,bdglin.ttlbdg";
                StrFlds = StrFlds + ",prplin.cstcde,prplin.ttlpr";
                StrFlds = StrFlds + ",prmchg.status,sbcgln.bdgprc,sbcgln.cstcde,sbcgln.vndctc,prmchg.status,prmchg.jobnum";
                if (GlobalValues.RptOpt == 1 || GlobalValues.RptOpt == 3)
                {
                    StrFlds = StrFlds + ",sbcnln.cstcde,sbcnln.amount";
                }
                StrFlds = StrFlds + ",jobcst.cstcde,jobcst.cstamt,jobcst.lgrrec";
                if (GlobalValues.RptOpt == 1 || GlobalValues.RptOpt == 2)
                {
                    StrFlds = StrFlds + ",pcorln.cstcde,pcorln.linqty,pcorln.rcvdte,pcorln.cancel,pcorln.linprc,pchord.recnum,pchord.taxdst,pcorln.gstsbj,pcorln.pstsbj,pcorln.hstsbj,pchord.vndnum";
                }
                StrAlgSrt = StandardReports.Rpt_Fld_Clc();
                StrWhrFld = StandardReports.Rpt_Whr_Fld();
                StrFlds = StrFlds + StrAlgSrt + StrWhrFld;
                // A result of -1 from the field check turns the stop light red, and no job is
                // printed.
                if (StandardReports.Rpt_Chk_Scr(ref StrFlds) == -1)
                {
                    PrintingStopLight.IsRed = true;
                }
                else
                {
                    StrFrmHdr = GlobalValues.RptHdr;
                    StrFtrHdr = GlobalValues.RptHdr;
                    // Each header line, split on CrtLnf, contributes a tab-delimited value to
                    // IntIdrPag; the total is also kept in IntFrtCol so it can be restored at the
                    // start of every job.
                    while (StrFtrHdr.Length > 0)
                    {
                        IntIdrPag = (int)((decimal)IntIdrPag + MBString.Str_Num_Val(MBString.Str_Nxt_Str(3, ref StrFtrHdr, "\t")));
                        MBString.Str_Nxt_Str(2, ref StrFtrHdr, GlobalValues.CrtLnf);
                    }
                    IntFrtCol = IntIdrPag;
                    // The job query is written to the file named in StrFldOrd, and the count of
                    // rows is returned; StrSrtKey receives the comma-separated sort key list.
                    IntPrnLin = CBFunctions.Dbs_Qry_Fil("T", IntDrlLns, DataFunctions.GetDataPath(), ref StrFst, ref GlobalValues.RptSql, ref StrSrtKey, ref StrFldOrd);
                    // The key count is one more than the commas, e.g. "a,b" gives 2, so CstDte
                    // gets length 3 with slot 0 unused.
                    IntSbsCnt = MBString.Str_Ins_Cnt(StrSrtKey, ",") + 1;
                    string[] CstDte = new string[IntSbsCnt + 1];
                    // With no jobs, the work file is deleted before the exception, which the catch
                    // below passes on unchanged.
                    if (IntPrnLin == 0)
                    {
                        MBFile.Fil_Kil_Fle(StrFldOrd);
                        PrintingStopLight.IsRed = true;
                        throw new NoRecordsFoundException();
                    }
                    // CstDte[1] holds the job number and CstDte[2] the job name, following the
                    // recnum,jobnme order of the job query.
                    L = DataFunctions.Dbs_Fst_Fil(StrFldOrd, out IntSrtKey, CstDte);
                    while (L != 0)
                    {
                        // The header text and page-line count are reset for every job, because
                        // each job is closed as its own report by Rpt_End_Rpt.
                        StrFrmHdr = GlobalValues.RptHdr;
                        IntIdrPag = IntFrtCol;

                        // Pumping window messages lets the user turn the stop light red, which
                        // cancels the run before the next job starts.
                        Application.DoEvents();
                        if (PrintingStopLight.IsRed)
                        {
                            break;
                        }
                        DblJbn = MBString.Str_Num_Val(CstDte[1]);
                        GlobalValues.RepSel = "Job# " + DblJbn.ToString() + " " + CstDte[2];
                        GlobalValues.RepSel = GlobalValues.RepSel + ", Includes";
                        switch (GlobalValues.RptOpt)
                        {
                            case 1:
                                GlobalValues.RepSel = GlobalValues.RepSel + " POs and Subcontracts";
                                break;
                            case 2:
                                GlobalValues.RepSel = GlobalValues.RepSel + " Purchase Orders";
                                // IntPchOnl becomes -1 only for the purchase-order-only option and
                                // is handed to Red_Chg and Red_Jst.
                                IntPchOnl = -1;
                                break;
                            case 3:
                                GlobalValues.RepSel = GlobalValues.RepSel + " Subcontracts";
                                break;
                        }
                        if (GlobalValues.RptCk1 == 1)
                        {
                            GlobalValues.RepSel = GlobalValues.RepSel + ", Open Changes";
                        }
                        if (GlobalValues.RptCk2 == 1)
                        {
                            GlobalValues.RepSel = GlobalValues.RepSel + ", PO Sales Tax";
                        }
                        // The selection text is sized to 60 characters, with commas as the split
                        // points.
                        ReportUtilities.Rpt_Sze_Txt(60, ref GlobalValues.RepSel, ",");
                        // Per-job arrays are created zeroed for every job and sized to the cost
                        // code count, so index i always refers to DblCst[i] and DblDvn[i].
                        decimal[] BdgAmtTemp = new decimal[IntCnt + 1];
                        decimal[] PchAmtTemp = new decimal[IntCnt + 1];
                        decimal[] PrpAmtTemp = new decimal[IntCnt + 1];
                        dblBdgAmt = new decimal[IntCnt + 1];
                        dblJstAmt = new decimal[IntCnt + 1];
                        dblPchAmt = new decimal[IntCnt + 1];
                        DblRts = new decimal[IntCnt + 1];
                        decimal DblJobRts = new decimal(0);
                        decimal DblJobCmt = new decimal(0);
                        decimal DblJobCst = new decimal(0);
                        // PchAmtTemp is shared by Red_Chg, Red_Sbc and Red_Jst, so it ends up
                        // holding their combined commitment per code; which helpers run depends on
                        // the report option.
                        Red_Bgr(DblJbn, DblCst, BdgAmtTemp);
                        Red_Prp(DblJbn, DblCst, PrpAmtTemp);
                        Red_Chg(DblJbn, IntWid, DblCst, dblBdgAmt, PchAmtTemp, IntPchOnl);
                        if (GlobalValues.RptOpt == 1 || GlobalValues.RptOpt == 3)
                        {
                            Red_Sbc(DblJbn, DblCst, PchAmtTemp);
                        }
                        Red_Jst(DblJbn, DblCst, dblJstAmt, PchAmtTemp, IntISbs, IntPchOnl);
                        if (GlobalValues.RptOpt == 1 || GlobalValues.RptOpt == 2)
                        {
                            Red_Pbl(DblJbn, DblCst, dblPchAmt, IntISbs, GlobalValues.RptCk2);
                        }
                        for (int DblCh2 = 1; DblCh2 <= IntCnt; DblCh2++)
                        {
                            DblCstCde = DblCst[DblCh2];
                            // On a division change, the previous division's subtotal is printed
                            // only if it produced lines, and the new division's name is looked up
                            // once.
                            if (DblDvn[DblCh2] != DblDivLst)
                            {
                                if (IntLin > 0)
                                {
                                    Committed_Cost_Developer_PrtDiv(GlobalValues.RptCk5, ref StrCst, RptLns, StrPst, ref StrFrmHdr, ref IntIdrPag, ref GlobalValues.RptHdr, ref StrLin2, ref IntLinCnt, DblJbn, ref DblAct, ref DblAct2, ref DblAct3, ref DblAct4, ref DblAct5, ref DblAct6, ref DblActU1, ref DblActU2, ref DblActU3, ref DblActU4, ref DblActU5, ref DblActU6);
                                }
                                DblDiv = DblDvn[DblCh2];
                                StrDivNme = CBFunctions.Dbs_Get_Fld(DataFunctions.GetDataPath(), "cstdiv", "divnme", DblDiv.ToString(), "recnum");
                                IntLin = 0;
                            }
                            // A code is printed only when at least one of its six amounts is
                            // non-zero; codes with nothing recorded are skipped entirely.
                            if (Math.Abs(BdgAmtTemp[DblCh2]) > new decimal(0) || Math.Abs(dblBdgAmt[DblCh2]) > new decimal(0) || Math.Abs(dblJstAmt[DblCh2]) > new decimal(0) || Math.Abs(PchAmtTemp[DblCh2]) > new decimal(0) || Math.Abs(dblPchAmt[DblCh2]) > new decimal(0) || Math.Abs(DblRts[DblCh2]) > new decimal(0))
                            {
                                // The division header is written before the first printed code of
                                // a division; DblDiv is then zeroed, so later codes in the same
                                // division skip it, and division 0 never gets a header.
                                if (DblDiv > new decimal(0))
                                {
                                    StrPst[1] = DblDiv.ToString().Trim();
                                    StrPst[2] = StrDivNme;
                                    ReportUtilities.Rpt_Wid_Orp("1,2", RptLns, GlobalValues.RptHdr, ref StrFrmHdr, ref IntIdrPag);
                                    ReportUtilities.Rpt_Usg_Str("sbcgln*divnum,sbcgln*divnme", RptLns[1], StrPst, ref StrFrmHdr, ref IntIdrPag, ref GlobalValues.RptHdr, PageObject.eRowType.DivisionHeader);
                                    StrLin2 = ReportUtilities.GetBottomDetailRows(RptLns[1] + GlobalValues.CrtLnf, StrFrmHdr, ref IntLinCnt);
                                    ReportUtilities.CodedReportMiracleWorker(RptLns[1], StrLin2, mDrillDownController, ref IntLinCnt, "cstdiv.recnum", "sbcgln*divnum", "", "", false);
                                    DblDiv = new decimal(0);
                                }
                                if (DblCstCde > new decimal(0))
                                {
                                    // Cost codes print with three decimals, e.g. 12.5 becomes
                                    // "12.500".
                                    StrPst[1] = DblCstCde.ToString("##############0.000");
                                    StrPst[2] = CBFunctions.Dbs_Get_Fld(DataFunctions.GetDataPath(), "cstcde", "cdenme", DblCstCde.ToString(), "recnum");
                                }
                                else
                                {
                                    StrPst[1] = "";
                                    StrPst[2] = "";
                                }
                                StrPst[3] = MBString.Str_Fmt_Num(PrpAmtTemp[DblCh2]);
                                // Totals add back the parsed formatted strings rather than the raw
                                // decimals, so subtotals match the rounded figures shown on each
                                // row.
                                DblAct += MBString.Str_Num_Val(StrPst[3]);
                                DblJobRts += MBString.Str_Num_Val(StrPst[3]);
                                StrPst[6] = MBString.Str_Fmt_Num(dblJstAmt[DblCh2]);
                                DblAct2 += MBString.Str_Num_Val(StrPst[6]);
                                DblJobCst += MBString.Str_Num_Val(StrPst[6]);
                                // Committed cost is the sum of the two commitment arrays; for
                                // example, budget 1000, committed 800 and cost 300 give 500 in
                                // column 7 and 200 in column 8.
                                if (PchAmtTemp[DblCh2] + dblPchAmt[DblCh2] != new decimal(0))
                                {
                                    StrPst[4] = MBString.Str_Fmt_Num(PchAmtTemp[DblCh2] + dblPchAmt[DblCh2]);
                                    DblAct3 += MBString.Str_Num_Val(StrPst[4]);
                                    DblJobCmt += MBString.Str_Num_Val(StrPst[4]);
                                    StrPst[5] = "";
                                    StrPst[7] = MBString.Str_Fmt_Num(PchAmtTemp[DblCh2] + dblPchAmt[DblCh2] - dblJstAmt[DblCh2]);
                                    StrPst[8] = MBString.Str_Fmt_Num(PrpAmtTemp[DblCh2] - (PchAmtTemp[DblCh2] + dblPchAmt[DblCh2]));
                                }
                                else
                                {
                                    // With no commitment, the budget stands in as the committed
                                    // amount and column 5 is flagged "*"; for example, budget 1000
                                    // and cost 300 give 700 in column 7.
                                    StrPst[4] = MBString.Str_Fmt_Num(PrpAmtTemp[DblCh2]);
                                    DblAct3 += MBString.Str_Num_Val(StrPst[4]);
                                    DblJobCmt += MBString.Str_Num_Val(StrPst[4]);
                                    // Uncommitted codes add their budget to DblAct4 as well.
                                    DblAct4 += MBString.Str_Num_Val(StrPst[4]);
                                    StrPst[5] = "*";
                                    StrPst[7] = MBString.Str_Fmt_Num(PrpAmtTemp[DblCh2] - dblJstAmt[DblCh2]);
                                    StrPst[8] = MBString.Str_Fmt_Num(PrpAmtTemp[DblCh2] - PrpAmtTemp[DblCh2]);
                                }
                                // DblDivLst moves only when a row is printed, so a division whose
                                // codes are all skipped never triggers a subtotal.
                                DblDivLst = DblDvn[DblCh2];
                                IntLin += 1;
                                // Rows are collected as tab-separated fields ending in "\r" in
                                // StrCst, which is handed by reference to
                                // Committed_Cost_Developer_PrtDiv.
                                StrCst = StrCst + StrPst[1] + "\t" + StrPst[2] + "\t" + StrPst[3] + "\t" + StrPst[4] + "\t" + StrPst[5] + "\t" + StrPst[6] + "\t" + StrPst[7] + "\t" + StrPst[8] + "\r";
                            }
                        }
                        // The last division of the job is flushed here, since no later division
                        // change would trigger its subtotal.
                        if (IntLin > 0)
                        {
                            Committed_Cost_Developer_PrtDiv(GlobalValues.RptCk5, ref StrCst, RptLns, StrPst, ref StrFrmHdr, ref IntIdrPag, ref GlobalValues.RptHdr, ref StrLin2, ref IntLinCnt, DblJbn, ref DblAct, ref DblAct2, ref DblAct3, ref DblAct4, ref DblAct5, ref DblAct6, ref DblActU1, ref DblActU2, ref DblActU3, ref DblActU4, ref DblActU5, ref DblActU6);
                        }
                        // The job total row shows budget, committed, cost, committed minus cost
                        // and budget minus committed; e.g. 1000, 800 and 300 give 500 and 200.
                        StrPst[1] = MBString.Str_Fmt_Num(DblJobRts);
                        StrPst[2] = MBString.Str_Fmt_Num(DblJobCmt);
                        StrPst[3] = MBString.Str_Fmt_Num(DblJobCst);
                        StrPst[4] = MBString.Str_Fmt_Num(DblJobCmt - DblJobCst);
                        StrPst[5] = MBString.Str_Fmt_Num(DblJobRts - DblJobCmt);
                        ReportUtilities.Rpt_Usg_Str("sbcgln*budchg,sbcgln*comcst,sbcgln*cstdte,sbcgln*comdte,sbcgln*bdgcom", RptLns[6], StrPst, ref StrFrmHdr, ref IntIdrPag, ref GlobalValues.RptHdr, PageObject.eRowType.ReportTotal);
                        // Per-job accumulators are cleared, and DblDivLst is set to 0 so the next
                        // job's first code registers as a division change.
                        DblAct = new decimal(0);
                        DblAct2 = new decimal(0);
                        DblAct3 = new decimal(0);
                        DblAct4 = new decimal(0);
                        DblJobRts = new decimal(0);
                        DblJobCmt = new decimal(0);
                        DblJobCst = new decimal(0);
                        IntLin = 0;
                        DblDivLst = new decimal(0);
                        ReportUtilities.Rpt_End_Rpt(ref StrFrmHdr);
                        IntIdrPag = 0;
                        // A fresh array of the same length is passed to Dbs_Nxt_Fil for the next
                        // record.
                        CstDte = new string[CstDte.GetUpperBound(0) + 1];
                        L = DataFunctions.Dbs_Nxt_Fil(StrFldOrd, IntSrtKey, ref CstDte);
                    }
                }
                // The saved range values are put back so later reports see the user's original
                // entries.
                ReportObjects.DataField1[1] = StrFmtFrm;
                ReportObjects.DataField2[1] = StrFmtTo;
            }
            catch (CustomErrorException e)
            {
                throw e;
            }
            catch (NoRecordsFoundException e)
            {
                throw e;
            }
            catch (Exception ex)
            {
                throw new CustomErrorException("Error in Rpt06011251. " + ex.Message);
            }

        }

        #endregion
        #region Wrappers for Platform Methods

        public static void Rpt06011331(string[] RptLns) //wrapper for call without the optional drill down controller, so we don't have to declare any extra dummy objects further up the call chain
        {
            Rpt06011331(RptLns, null);
        }
        #endregion
    }

}
