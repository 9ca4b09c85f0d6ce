/*
 * Builds two coded reports from ledger data, writing rows through ReportUtilities into the layout
 * given by RptLns and the shared GlobalValues.RptHdr drill string. Rpt03010441 filters ledger
 * transactions by the user's criteria and groups them by subaccount. It expands each entry into
 * its type 11 or 12 account lines with a credit-minus-debit amount, and prints subtotals and a
 * grand total with drill-down links. Rpt03100361 runs GlobalValues.RptSql, groups rows by
 * subaccount and ledger key, and lists the linked payables or inventory invoice lines. Both read
 * and write static state in GlobalValues, ReportObjects and PrintingStopLight.
 */
using NorveTor.SQL;
using Sage.Diagnostics;
using ZalriRix.DrillDown;
using ZalriRix.DataAccess;
using ZalriRix.FileUtilities;
using ZalriRix.NumberUtilities;
using ZalriRix.PathUtilities;
using ZalriRix.PrintingUtilities;
using ZalriRix.ReportManager;
using ZalriRix.StringUtilities;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;

namespace ZalriRix.Reporting
{
    public partial class ReceivableReports
    {
        /// <summary>
        /// Set from the drillDownController argument at the start of Rpt03010441 and handed to
        /// every CodedReportMiracleWorker call there, so printed rows can link back to their
        /// records.
        /// </summary>
        public static Controller mDrillDownController = null;
        public static int FinPrd = 0;
        public static string StmDte = string.Empty;

        /// <summary>
        /// RptLns is read at entries 1 to 6: 1 is the group header, 2 the detail line, 4 the
        /// subtotal and 6 the grand total, with 3 and 5 printed around the subtotal. If Rpt_Vfy_Prd
        /// returns nonzero, the method returns before printing anything.
        /// </summary>
        public static void Rpt03010441(string[] RptLns, Controller drillDownController)
        {
            string[] Strtmp1 = new string[5];
            string AllFld = string.Empty;
            string FldClc = string.Empty;
            string WhrClc = string.Empty;
            string TmpStr = string.Empty;
            string LclOrgDrl = string.Empty;
            string LclStr = string.Empty;
            int LclDrlCol = 0;
            string LclTmpStr = string.Empty;
            string LclClcStr = string.Empty;
            string LclSql = string.Empty;
            int LclRetRecCnt = 0;
            int LclFldQty = 0;
            int LclMaxFld = 0;
            string ClcTxt = string.Empty;
            string PrvFld1 = string.Empty;
            string PrvFld2 = string.Empty;
            string PrvFld3 = string.Empty;
            string PrvFld4 = string.Empty;
            string PrvFld5 = string.Empty;
            string PrvFld6 = string.Empty;
            string LclAllFld = string.Empty;
            decimal LclSubAct = 0m;
            decimal LclPrvSubAct = 0m;
            decimal LclNewSub = 0m;
            decimal LclTotInv = 0m;
            decimal LclTotSub = 0m;
            int LclHit = 0;
            int LclLns = 0;
            int LclTotLns = 0;
            decimal LclNewLnk = 0m;
            decimal LclPrvLnk = 0m;
            int yrEnd = 0;
            int yrStart = 0;
            int periodEnd = 0;
            int periodStart = 0;
            bool LclStop = false;
            mDrillDownController = drillDownController;

            try
            {
                // The using block disposes the connection on every exit path, including the early
                // return after period verification and the exceptions thrown below.
                using (Connection LclRdrRpt = DatabaseConnection.singleton.Database.CreateConnection())
                {
                    // verify period/year(s)
                    if (StandardReports.Rpt_Vfy_Prd(GlobalValues.RptCk1) != 0)
                        return;

                    string[] LclPrmAry = new string[3];  // used when passing total values to Rpt_Usg_Str(...)

                    LclOrgDrl = GlobalValues.RptHdr;
                    LclStr = GlobalValues.RptHdr;
                    // Walks the header drill string. Each pass adds one numeric piece to
                    // LclDrlCol, and the two Str_Nxt_Str calls shorten LclStr through their ref
                    // argument. The loop ends once LclStr is empty, and the sum becomes the
                    // starting column for the Rpt_Wid_Orp and Rpt_Usg_Str calls.
                    while (LclStr.Length > 0)
                    {
                        LclDrlCol = (int)(LclDrlCol + MBString.Str_Num_Val(MBString.Str_Nxt_Str(3, ref LclStr, "\t")));
                        LclClcStr = MBString.Str_Nxt_Str(2, ref LclStr, GlobalValues.CrtLnf);
                    }

                    // Both selections are read before they may be overwritten below. A periodStart
                    // of 0 means the first selection carried no period.
                    ReportUtilities.GetPeriodAndYearFromCriteria(ReportObjects.PeriodYearSelection1, out periodStart, out yrStart);
                    ReportUtilities.GetPeriodAndYearFromCriteria(ReportObjects.PeriodYearSelection2, out periodEnd, out yrEnd);
                    // The new values are written back into the shared ReportObjects selections
                    // before Rpt_Whr_Rpt builds the filter, and they stay in place after the
                    // report ends.
                    if (GlobalValues.RptCk1 == 1)
                    {
                        // period 0
                        ReportObjects.PeriodYearSelection1 = "0";
                        ReportObjects.PeriodYearSelection2 = "0";
                    }
                    else if (periodStart == 0)
                    {
                        // there was no selection at all, so default to the entire year
                        ReportObjects.PeriodYearSelection1 = ReportUtilities.SetPeriodYearSelection(1);
                        // With no period chosen, the range becomes periods 1 to 12.
                        ReportObjects.PeriodYearSelection2 = ReportUtilities.SetPeriodYearSelection(12);
                    }

                    // set the Select statement
                    LclSql = "Select lgtnln.subact,lgrtrn.recnum,lgrtrn.trnnum,lgrtrn.trndte,lgrtrn.dscrpt,lgtnln.lgract,lgtnln.dbtamt,lgtnln.crdamt from lgtnln,lgrtrn,lgtnln inner join lgrtrn on lgtnln.recnum = lgrtrn.recnum ";

                    // DataField1/DataField2 entries 1 to 3 are shared and are pointed at this
                    // report's columns so Rpt_Whr_Rpt builds the filter against them. They are put
                    // back after the report runs and before an empty result is reported; any other
                    // exception leaves them changed.
                    PrvFld1 = ReportObjects.DataField1[1];
                    PrvFld2 = ReportObjects.DataField2[1];
                    PrvFld3 = ReportObjects.DataField1[2];
                    PrvFld4 = ReportObjects.DataField2[2];
                    PrvFld5 = ReportObjects.DataField1[3];
                    PrvFld6 = ReportObjects.DataField2[3];

                    // The three shared slots now name subaccount, accounting period and entry
                    // date, matching the column list passed to Rpt_Whr_Rpt.
                    ReportObjects.DataField1[1] = "lgtnln.subact";
                    ReportObjects.DataField2[1] = "lgtnln.subact";
                    ReportObjects.DataField1[2] = "lgrtrn.actprd";
                    ReportObjects.DataField2[2] = "lgrtrn.actprd";
                    ReportObjects.DataField1[3] = "lgrtrn.entdte";
                    ReportObjects.DataField2[3] = "lgrtrn.entdte";

                    // Tracking #24950, getting the DateOption, and corresponding columns for comparing, and set strings specific for each cases
                    ReportUtilities.Rpt_Whr_Rpt(LclRdrRpt, "lgtnln.subact,lgrtrn.actprd,lgrtrn.entdte", ref WhrClc, true);

                    // Tracking #24950
                    // CheckIf Period is checked
                    if (GlobalValues.RptCk1 == 1) // Period 0 checked
                        ReportUtilities.GetPeriodZeroReportSubTitle();

                    // The grouping loop below depends on Order By subaccount, record number and
                    // line number. A change in the first column starts a new group, and the
                    // LclPrvLnk check only skips repeats when rows of one entry are adjacent.
                    // WhrClc here still holds the Rpt_Whr_Rpt filter; it is overwritten for the
                    // field list a few lines down, so ClcTxt must be built first.
                    ClcTxt = "Where lgrtrn.status < 3 and lgtnln.lgract = " + GlobalValues.LgrDed[1].ToString() + " And lgrtrn.srcnum Between 5 And 9 And " + WhrClc + " Order By lgtnln.subact,lgtnln.recnum,lgtnln.linnum";
                    // 08/02/2006 - Tracking # 25927 - changes to include all transactions that happened on, before, or after the cutoff date
                    LclSql = LclSql + ClcTxt;
                    // AllFld is only the field list checked by Rpt_Chk_Scr and published to
                    // GlobalValues.AllFld. The query itself is LclSql, built above.
                    AllFld = "actrec.jobnme,actrec.clnnum,lgtnln.subact,lgrtrn.recnum,lgrtrn.trnnum,lgrtrn.trndte,lgrtrn.dscrpt,lgtnln.lgract,lgtnln.dbtamt,lgtnln.crdamt,lgract.acttyp,lgtnln.dscrpt";
                    // Stores the base list before the calculated and filter fields are appended.
                    // Rpt03100361 starts its own field list from GlobalValues.AllFld.
                    GlobalValues.AllFld = AllFld;
                    FldClc = StandardReports.Rpt_Fld_Clc();
                    WhrClc = StandardReports.Rpt_Whr_Fld();
                    AllFld = AllFld + FldClc + WhrClc;

                    // OK - change DBAlias to Owner Name
                    if (StandardReports.Rpt_Chk_Scr(ref AllFld) == -1)
                    {
                        // A -1 from Rpt_Chk_Scr turns the stop light red and skips the query. The
                        // shared fields are still restored after this if/else.
                        PrintingStopLight.IsRed = true;
                    }
                    else
                    {
                        // retrieve the transactions
                        RowData LclRd = LclRdrRpt.ReadData(LclSql, false, out TmpStr, false, false);
                        List<string> dataSet = LclRd.GetFieldData();
                        LclRetRecCnt = dataSet.Count;

                        // LclFldQty counts the comma-separated names returned in TmpStr; for
                        // example, "a,b,c" gives 3 and a four-slot array.
                        LclFldQty = MBString.Str_Ins_Cnt(TmpStr, ",") + 1;
                        string[] RetStr = new string[LclFldQty + 1]; //index is 1 based that's why  '+1'

                        // The shared fields are restored here because the throw skips the restore
                        // at the end of the try block.
                        if (LclRetRecCnt == 0)
                        {
                            PrintingStopLight.IsRed = true;
                            ReportObjects.DataField1[1] = PrvFld1;
                            ReportObjects.DataField2[1] = PrvFld2;
                            ReportObjects.DataField1[2] = PrvFld3;
                            ReportObjects.DataField2[2] = PrvFld4;
                            ReportObjects.DataField1[3] = PrvFld5;
                            ReportObjects.DataField2[3] = PrvFld6;
                            throw new NoRecordsFoundException();
                        }

                        // get the first record
                        int dataSetIndex = 0;

                        // Each pass prints one subaccount group. The inner loop advances
                        // dataSetIndex, so when it ends the index already points at the next
                        // group's first row.
                        while (dataSetIndex < dataSet.Count)
                        {
                            RetStr = MBString.ConvertToStringArray(dataSet[dataSetIndex]);

                            // DoEvents lets the UI process a cancel that turns the stop light red.
                            // LclStop then skips the totals and Rpt_End_Rpt, while the shared
                            // fields are still restored.
                            Application.DoEvents();
                            if (PrintingStopLight.IsRed)
                            {
                                LclStop = true;
                                break;
                            }

                            ReportUtilities.Rpt_Wid_Orp(LclRdrRpt, "1,2,3,4", RptLns, GlobalValues.RptHdr, ref LclOrgDrl, ref LclDrlCol);

                            // create SubAct row
                            string[] LclStrTmp = new string[11];
                            // The actrec row keyed by the subaccount gives a tab-separated job
                            // name and client number. The first Str_Nxt_Str call labels the group;
                            // for example, subaccount "105" with job "Main St" gives "105 - Main
                            // St". The second call gives the client number, which is looked up in
                            // reccln only if it is above zero; otherwise column 2 stays empty.
                            string jobClnName = MiddleMan.GetField(LclRdrRpt, "actrec", "jobnme,clnnum", RetStr[1], "recnum");
                            LclStrTmp[1] = RetStr[1].Trim() + " - " + MBString.Str_Nxt_Str(1, ref jobClnName, "\t");
                            LclSubAct = MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref jobClnName, "\t"));
                            if (LclSubAct > 0m) { LclStrTmp[2] = MiddleMan.GetField(LclRdrRpt, "reccln", "clnnme", LclSubAct.ToString(), "recnum"); } else { LclStrTmp[2] = ""; }

                            ReportUtilities.Rpt_Usg_Str(LclRdrRpt, "lgrtrn*jobnme,lgrtrn*clnnme", RptLns[1], LclStrTmp, ref LclOrgDrl, ref LclDrlCol, ref GlobalValues.RptHdr, PageObject.eRowType.GroupHeader);
                            LclTmpStr = ReportUtilities.GetBottomDetailRows(RptLns[1] + GlobalValues.CrtLnf, LclOrgDrl, ref LclMaxFld);

                            // provide the drillback on first section of details, mapped to columns 2 and 3
                            if (LclStrTmp[2].Length == 0)
                            {
                                // meaning we only had the JobNme, so drill on actrec.recnum
                                ReportUtilities.CodedReportMiracleWorker(RptLns[1], LclTmpStr, mDrillDownController, ref LclMaxFld, "actrec.recnum", "lgrtrn*jobnme", "", "", false);
                            }
                            else
                            {
                                // we have both JobNme and ClnNme, so the RptSubAct = actrec.recnum
                                ReportUtilities.CodedReportMiracleWorker(RptLns[1], LclTmpStr, mDrillDownController, ref LclMaxFld, "actrec.recnum", "lgrtrn*jobnme", "", "", true);
                                // The client drill passes LclSubAct, the client number read from
                                // actrec, as the key for reccln.recnum.
                                ReportUtilities.CodedReportMiracleWorker(RptLns[1], LclTmpStr, mDrillDownController, ref LclMaxFld, "reccln.recnum", "lgrtrn*clnnme", "", "", true, LclSubAct.ToString());
                            }

                            //break it by each SubAct
                            LclNewSub = MBString.Str_Num_Val(RetStr[1]);
                            // Both values are equal here, so the inner loop runs at least once for
                            // the current row.
                            LclPrvSubAct = LclNewSub;

                            LclLns = 0;
                            // The loop ends when the next row's subaccount differs or, after the
                            // last row, when LclNewSub is set to -1.
                            while (LclNewSub == LclPrvSubAct)
                            {
                                // Here the link
                                // 03-02-2007 Tracking # 30602 - pass the value as string insted of integer
                                LclNewLnk = MBString.Str_Num_Val(RetStr[2]);

                                // LclPrvLnk keeps its value across groups and changes only when
                                // the detail read returns lines. So each record number is expanded
                                // once per run of adjacent rows, but an entry with no lgtnln rows
                                // is queried again for each of its rows.
                                if (LclNewLnk != LclPrvLnk) // prevent double counting of the same Entry#
                                {
                                    LclAllFld = "lgtnln.dscrpt,lgtnln.crdamt,lgtnln.lgract,lgtnln.dbtamt";
                                    // The detail query has no account filter and reads every line
                                    // of the entry. All of its type 11 and 12 lines print together
                                    // under the first row of that entry.
                                    LclTmpStr = "Select " + LclAllFld + " from lgtnln Where lgtnln.recnum = " + LclNewLnk.ToString();

                                    Strtmp1 = new string[5];
                                    RowData detailRd = LclRdrRpt.ReadData(LclTmpStr);
                                    List<string> dataSetDetails = detailRd.GetFieldData();

                                    // LclHit is 0 until a line of this entry has printed.
                                    LclHit = 0;
                                    if (dataSetDetails.Count > 0)
                                    {
                                        LclPrvLnk = LclNewLnk;

                                        foreach (string detailLine in dataSetDetails)
                                        {
                                            Strtmp1 = MBString.ConvertToStringArray(detailLine);

                                            // By the select order (dscrpt, crdamt, lgract,
                                            // dbtamt), this is credit minus debit. Credit 500 with
                                            // debit 0 gives 500; debit 200 with credit 0 gives
                                            // -200.
                                            decimal LclAmt = (MBString.Str_Num_Val(Strtmp1[2]) - MBString.Str_Num_Val(Strtmp1[4]));   // Cr - dr
                                            // Each detail line costs one lgract lookup to get its
                                            // account type.
                                            int LclActTyp = (int)MBString.Str_Num_Val(MiddleMan.GetField(LclRdrRpt, "lgract", "acttyp", Strtmp1[3], "recnum"));

                                            // Tracking #10587 To skip transactions with a net amount of zero
                                            if (LclAmt != 0.0m)
                                            {
                                                if (LclActTyp == 11 || LclActTyp == 12)
                                                {
                                                    // LclLns set to -1 tells the summary below that this
                                                    // group printed at least one line.
                                                    LclLns = -1;
                                                    // only pulling out revenue transactions
                                                    ReportUtilities.Rpt_Wid_Orp(LclRdrRpt, "2,3,4", RptLns, GlobalValues.RptHdr, ref LclOrgDrl, ref LclDrlCol); //reset screen check for detail line
                                                    // Lines after the first of the same entry leave
                                                    // columns 1 to 3 blank, so record number,
                                                    // transaction number and date appear once per entry.
                                                    if (LclHit == -1) // a flag for whether it's the 1st bylines
                                                    {
                                                        LclStrTmp[1] = "";
                                                        LclStrTmp[2] = "";
                                                        LclStrTmp[3] = "";
                                                    }
                                                    else
                                                    {
                                                        LclStrTmp[1] = RetStr[2];
                                                        LclStrTmp[2] = RetStr[3];
                                                        LclStrTmp[3] = RetStr[4];
                                                    }
                                                    // Column 4 is the line description and column 5 the
                                                    // formatted net amount.
                                                    LclStrTmp[4] = Strtmp1[1];
                                                    LclStrTmp[5] = MBString.Str_Fmt_Num(LclAmt);
                                                    ReportUtilities.Rpt_Usg_Str(LclRdrRpt, "lgrtrn*recnum,lgrtrn*trnnum,lgrtrn*trndte,lgtnln*dscrpt,lgrtrn*crdamt", RptLns[2], LclStrTmp, ref LclOrgDrl, ref LclDrlCol, ref GlobalValues.RptHdr);
                                                    LclTmpStr = ReportUtilities.GetBottomDetailRows(RptLns[2] + GlobalValues.CrtLnf, LclOrgDrl, ref LclMaxFld);
                                                    ReportUtilities.CodedReportMiracleWorker(RptLns[2], LclTmpStr, mDrillDownController, ref LclMaxFld, "lgrtrn.recnum", "lgrtrn*recnum", "", "", false);
                                                    // Only printed amounts reach the group total.
                                                    LclTotInv = LclTotInv + LclAmt;
                                                    LclHit = -1;
                                                }
                                            }
                                        }
                                    }
                                }

                                // Move to next detail transaction
                                RetStr = new string[RetStr.GetUpperBound(0) + 1];
                                dataSetIndex++;
                                if (dataSetIndex < dataSet.Count)
                                {
                                    RetStr = MBString.ConvertToStringArray(dataSet[dataSetIndex]);
                                    LclNewSub = MBString.Str_Num_Val(RetStr[1]);
                                }
                                else
                                {
                                    // -1 acts as a sentinel that ends the inner loop after the
                                    // last row.
                                    LclNewSub = -1;
                                }
                            }
                            //print summary of subact
                            if (LclLns == -1)
                            {
                                LclTotLns = -1;
                                // 02-23-2007 Tracking # ?? - reset ability to drill down. Was hidden over by the Finish line.
                                ReportUtilities.Rpt_Usg_Str(LclRdrRpt, "", RptLns[3], RetStr, ref LclOrgDrl, ref LclDrlCol, ref GlobalValues.RptHdr);

                                // LclPrmAry[1] carries the subtotal. The format "###,###,##0.00"
                                // turns 1234567.5 into "1,234,567.50" and 0 into "0.00".
                                LclPrmAry[1] = LclTotInv.ToString("###,###,##0.00");
                                ReportUtilities.Rpt_Usg_Str(LclRdrRpt, "lgrtrn*crdamt", RptLns[4], LclPrmAry, ref LclOrgDrl, ref LclDrlCol, ref GlobalValues.RptHdr, PageObject.eRowType.TotalAmount);

                                ReportUtilities.Rpt_Usg_Str(LclRdrRpt, "", RptLns[5], RetStr, ref LclOrgDrl, ref LclDrlCol, ref GlobalValues.RptHdr);
                                LclTotSub = LclTotSub + LclTotInv;
                            }
                            // LclTotInv is reset after every group, whether or not it printed.
                            LclTotInv = default(decimal);
                        }
                        // On cancel, the totals and Rpt_End_Rpt are skipped. Rpt_End_Rpt still
                        // runs when no group printed a line.
                        if (!LclStop)
                        {
                            // LclTotLns is -1 only if some group printed. A run where every line
                            // nets to zero or has another account type gets no grand total.
                            if (LclTotLns == -1)
                            {
                                LclPrmAry[1] = LclTotSub.ToString("###,###,##0.00");
                                ReportUtilities.Rpt_Wid_Orp(LclRdrRpt, "3,6", RptLns, GlobalValues.RptHdr, ref LclOrgDrl, ref LclDrlCol);
                                ReportUtilities.Rpt_Usg_Str(LclRdrRpt, "", RptLns[3], RetStr, ref LclOrgDrl, ref LclDrlCol, ref GlobalValues.RptHdr);
                                ReportUtilities.Rpt_Usg_Str(LclRdrRpt, "lgrtrn*crdamt", RptLns[6], LclPrmAry, ref LclOrgDrl, ref LclDrlCol, ref GlobalValues.RptHdr, PageObject.eRowType.GrandTotalAmount);
                            }
                            ReportUtilities.Rpt_End_Rpt(LclRdrRpt, ref LclOrgDrl);
                        }
                    }

                    // This restore also runs after a cancel or a failed Rpt_Chk_Scr.
                    ReportObjects.DataField1[1] = PrvFld1;
                    ReportObjects.DataField2[1] = PrvFld2;
                    ReportObjects.DataField1[2] = PrvFld3;
                    ReportObjects.DataField2[2] = PrvFld4;
                    ReportObjects.DataField1[3] = PrvFld5;
                    ReportObjects.DataField2[3] = PrvFld6;
                }
            }
            catch (CustomErrorException ex)
            {
                Log.Exception(ex, "", "");
                throw ex;
            }
            catch (NoRecordsFoundException ex)
            {
                Log.Exception(ex, "", "");
                throw ex;
            }

            catch (Exception ex)
            {
                // Any other failure is logged and wrapped with the method name. Callers of this
                // method therefore only see CustomErrorException or NoRecordsFoundException.
                Log.Exception(ex, "", "");
                throw new CustomErrorException("Error in Rpt03010441. " + ex.Message);
            }

        }

        /// <summary>
        /// Depends on GlobalValues.RptSql and GlobalValues.AllFld being set beforehand. Grouping
        /// assumes rows with the same subaccount (column 1), and within it the same ledger key
        /// (column 9), are adjacent. Column 8 holds the line type that decides which invoice lines
        /// are listed. RptLns entries 1 and 2 are the group header, 3 the ledger row, 4 one invoice
        /// line, and 5 follows the invoice lines.
        /// </summary>
        public static void Rpt03100361(string[] RptLns)
        {
            string[] Strtmp1 = new string[5];
            string[] AryLcl = new string[11];
            string[] LclPrtLn = new string[0];
            string AllFld = string.Empty;
            string FldClc = string.Empty;
            string WhrClc = string.Empty;
            string LclOrgDrl = string.Empty;
            string LclStr = string.Empty;
            int LclDrlCol = 0;
            string LclSql = string.Empty;
            string LclClcStr = string.Empty;
            string LclRecPrg = string.Empty;
            string PrgRecLst = string.Empty;
            int LclRetRecCnt = 0;
            int LclFldQty = 0;
            int LclDrlTtl = 0;
            int iRow = 0;
            int jSub = 0;
            decimal LclLgrKey = 0m;
            decimal LclPrv = 0m;
            decimal LclSubact = 0m;
            decimal OldSA = 0m;
            int LclLin = 0;
            bool IsMore = false;
            int LclHdrPrt = 0;
            try
            {
                using (Connection LclRdrRpt = DatabaseConnection.singleton.Database.CreateConnection())
                {
                    AllFld = GlobalValues.AllFld;

                    // The appended names cover both invoice detail tables, so the Rpt_Chk_Scr
                    // check sees them.
                    AllFld = AllFld + ",apivln.prtnum,apivln.prtdsc,apivln.untdsc,apivln.linqty,acpinv.lgrrec,invtln.prtnum,invtln.prtdsc,invtln.untdsc,invtln.invqty,invalc.lgrrec,";
                    FldClc = StandardReports.Rpt_Fld_Clc();
                    WhrClc = StandardReports.Rpt_Whr_Fld();
                    AllFld = AllFld + FldClc + WhrClc;
                    // OK - change DBAlias to Owner Name
                    if (StandardReports.Rpt_Chk_Scr(ref AllFld) == -1)
                    {
                        // A failed check returns without throwing, unlike the empty result below.
                        PrintingStopLight.IsRed = true;
                        return;
                    }

                    LclOrgDrl = GlobalValues.RptHdr;
                    LclStr = GlobalValues.RptHdr;
                    while (LclStr.Length > 0)
                    {
                        LclDrlCol = (int)(LclDrlCol + MBString.Str_Num_Val(MBString.Str_Nxt_Str(3, ref LclStr, "\t")));
                        LclClcStr = MBString.Str_Nxt_Str(2, ref LclStr, GlobalValues.CrtLnf);
                    }
                    // LclDrlTtl is the working copy passed by ref to the print calls. LclDrlCol
                    // keeps the start value so each group can restart from it.
                    LclDrlTtl = LclDrlCol;

                    // retrieve the sql string of the report
                    LclSql = GlobalValues.RptSql;

                    // retrieve the transactions
                    // Tracking -31765 - to pass join condition to detail report
                    RowData LclRd = LclRdrRpt.ReadData(LclSql, false, out LclRecPrg, false, false);
                    List<string> dataSet = LclRd.GetFieldData();
                    LclRetRecCnt = dataSet.Count;

                    LclFldQty = MBString.Str_Ins_Cnt(LclRecPrg, ",") + 1;
                    string[] ArySrt1 = new string[LclFldQty + 1];//index is 1 based that's why  '+1'

                    if (LclRetRecCnt == 0)
                    {
                        PrintingStopLight.IsRed = true;
                        throw new NoRecordsFoundException();
                    }

                    int dataSetIndex = 0;
                    // Each pass prints one subaccount group, ends it with Rpt_End_Rpt, and then
                    // resets the header flag, the expanded-key list and the drill state.
                    while (dataSetIndex < dataSet.Count)
                    {                  
                        ArySrt1 = MBString.ConvertToStringArray(dataSet[dataSetIndex]);

                        Application.DoEvents();
                        // A cancel returns at once, skipping Rpt_End_Rpt and any collected invoice
                        // lines not yet printed.
                        if (PrintingStopLight.IsRed)
                        {
                            return;
                        }
                        // break it by each SubAct
                        LclSubact = MBString.Str_Num_Val(ArySrt1[1]);
                        OldSA = LclSubact;
                        // Runs once per ledger key within the subaccount. LclLgrKey is reread at
                        // the top from the row the inner loop left in ArySrt1.
                        while (OldSA == LclSubact)
                        {
                            if (PrintingStopLight.IsRed)
                            {
                                return;
                            }
                            // will break into job type group by lgract in legltn
                            // modify query withlike lgrtrn.lgrkey, and make it order by lgrkey
                            // getting in line one of lgrtrn was confusing if the job only has one lin item
                            // because it would get selected by both group criteria.
                            LclLgrKey = MBString.Str_Num_Val(ArySrt1[9]);
                            LclPrv = LclLgrKey;
                            LclLin = (int)MBString.Str_Num_Val(ArySrt1[8]);
                            IsMore = false;
                            jSub = 0;
                            // Covers the adjacent rows that share one ledger key.
                            while (LclPrv == LclLgrKey)
                            {
                                // && binds before ||, so the test is types 11 to 13, or 26; these
                                // expand payables lines through acpinv.lgrrec. Type 23 expands
                                // inventory lines through invalc.lgrrec, and rows of any other
                                // type print nothing.
                                if (LclLin >= 11 && LclLin <= 13 || LclLin == 26)
                                {
                                    // 01/15/2007 Tracking # 30602 - pass the value as a string insted of an integer
                                    // • To prevent duplications in the Invoice Material section
                                    if (MBString.Str_Sch_Str(PrgRecLst, ArySrt1[9]) == 0)
                                    {
                                        // AllFld is overwritten here and no longer holds the
                                        // checked field list.
                                        AllFld = "apivln.prtnum,apivln.prtdsc,apivln.untdsc,apivln.linqty";
                                        LclSql = "Select " + AllFld + " from apivln,acpinv,apivln inner join acpinv On acpinv.recnum = apivln.recnum Where acpinv.lgrrec = " + LclLgrKey.ToString();

                                        Strtmp1 = new string[5];
                                        LclRd = LclRdrRpt.ReadData(LclSql);
                                        List<string> dataSetApInvLines = LclRd.GetFieldData();

                                    // The key is recorded only when lines exist, so a key with no
                                    // invoice lines is queried again on each of its rows.
                                    if (dataSetApInvLines.Count > 0)
                                    {
                                        PrgRecLst = PrgRecLst + ArySrt1[9] + "\t";
                                    }

                                    foreach (string dataSetAPInvLine in dataSetApInvLines)
                                    {                                       
                                        Strtmp1 = MBString.ConvertToStringArray(dataSetAPInvLine);

                                        // Header rows 1 and 2 print just before the group's first
                                        // invoice line, so a group with no invoice lines gets no
                                        // header.
                                        if (LclHdrPrt == 0)
                                        {
                                            ReportUtilities.Rpt_Usg_Str(LclRdrRpt, LclRecPrg, RptLns[1], ArySrt1, ref LclOrgDrl, ref LclDrlTtl, ref GlobalValues.RptHdr);
                                            ReportUtilities.Rpt_Usg_Str(LclRdrRpt, LclRecPrg, RptLns[2], ArySrt1, ref LclOrgDrl, ref LclDrlTtl, ref GlobalValues.RptHdr);
                                            LclHdrPrt = -1; // so that the header lines print once
                                        }
                                        // Row 3 prints once per ledger key, on its first invoice
                                        // line. IsMore also signals that the collected lines must
                                        // be flushed when the key changes.
                                        if (!IsMore)
                                        {
                                            ReportUtilities.Rpt_Wid_Orp(LclRdrRpt, "3,4", RptLns, GlobalValues.RptHdr, ref LclOrgDrl, ref LclDrlTtl); // prt header row
                                            ReportUtilities.Rpt_Usg_Str(LclRdrRpt, LclRecPrg, RptLns[3], ArySrt1, ref LclOrgDrl, ref LclDrlTtl, ref GlobalValues.RptHdr);  // prt MatLin rows
                                            IsMore = true;
                                        }

                                        // Lines with zero quantity are dropped. The rest are
                                        // stored 1-based as tab-joined part number, description,
                                        // unit and quantity; after two kept lines, jSub is 2 and
                                        // LclPrtLn has length 3 with slot 0 unused.
                                        if (MBString.Str_Num_Val(Strtmp1[4]) != 0.0m)
                                        {
                                            jSub++;
                                            Array.Resize(ref LclPrtLn, jSub + 1);
                                            LclPrtLn[jSub] = Strtmp1[1] + "\t" + Strtmp1[2] + "\t" + Strtmp1[3] + "\t" + Strtmp1[4];
                                        }
                                    }
                                    }
                                    else
                                    {
                                        // A key already expanded prints only its row 3, and its
                                        // invoice lines are not listed again.
                                        ReportUtilities.Rpt_Wid_Orp(LclRdrRpt, "3,4", RptLns, GlobalValues.RptHdr, ref LclOrgDrl, ref LclDrlTtl);
                                        ReportUtilities.Rpt_Usg_Str(LclRdrRpt, LclRecPrg, RptLns[3], ArySrt1, ref LclOrgDrl, ref LclDrlTtl, ref GlobalValues.RptHdr);
                                    }
                                }
                                else if (LclLin == 23)      //06/01/2012 Tracking # 58836 to print in line vendor invoice when selected by job on other applciation form
                                {
                                    if (MBString.Str_Sch_Str(PrgRecLst, ArySrt1[9]) == 0)
                                    {
                                        AllFld = "invtln.prtnum,invtln.prtdsc,invtln.untdsc,invtln.invqty";
                                        LclSql = "Select " + AllFld + " from invtln,invalc,invtln inner join invalc On invalc.recnum = invtln.recnum Where invalc.lgrrec = " + LclLgrKey.ToString();

                                        Strtmp1 = new string[5];
                                        LclRd = LclRdrRpt.ReadData(LclSql);
                                        List<string> dataSetOtherCoInvLines = LclRd.GetFieldData();

                                        if (dataSetOtherCoInvLines.Count > 0)
                                        {
                                            PrgRecLst = PrgRecLst + ArySrt1[9] + "\t";
                                        }

                                        foreach (string dataSetOtherCoLine in dataSetOtherCoInvLines)
                                        {
                                            Strtmp1 = MBString.ConvertToStringArray(dataSetOtherCoLine);

                                            // The inventory branch mirrors the payables one: one
                                            // header per group, one row 3 per key, and only
                                            // nonzero quantities kept.
                                            if (LclHdrPrt == 0)
                                            {
                                                ReportUtilities.Rpt_Usg_Str(LclRdrRpt, LclRecPrg, RptLns[1], ArySrt1, ref LclOrgDrl, ref LclDrlTtl, ref GlobalValues.RptHdr);
                                                ReportUtilities.Rpt_Usg_Str(LclRdrRpt, LclRecPrg, RptLns[2], ArySrt1, ref LclOrgDrl, ref LclDrlTtl, ref GlobalValues.RptHdr);
                                                LclHdrPrt = -1; // so that the header lines print once
                                            }
                                            if (!IsMore)
                                            {
                                                ReportUtilities.Rpt_Wid_Orp(LclRdrRpt, "3,4", RptLns, GlobalValues.RptHdr, ref LclOrgDrl, ref LclDrlTtl); // prt header row
                                                ReportUtilities.Rpt_Usg_Str(LclRdrRpt, LclRecPrg, RptLns[3], ArySrt1, ref LclOrgDrl, ref LclDrlTtl, ref GlobalValues.RptHdr);  // prt MatLin rows
                                                IsMore = true;
                                            }

                                            if (MBString.Str_Num_Val(Strtmp1[4]) != 0.0m)
                                            {
                                                jSub++;
                                                Array.Resize(ref LclPrtLn, jSub + 1);
                                                LclPrtLn[jSub] = Strtmp1[1] + "\t" + Strtmp1[2] + "\t" + Strtmp1[3] + "\t" + Strtmp1[4];
                                            }
                                        }
                                    }
                                    else
                                    {
                                        ReportUtilities.Rpt_Wid_Orp(LclRdrRpt, "3,4", RptLns, GlobalValues.RptHdr, ref LclOrgDrl, ref LclDrlTtl);
                                        ReportUtilities.Rpt_Usg_Str(LclRdrRpt, LclRecPrg, RptLns[3], ArySrt1, ref LclOrgDrl, ref LclDrlTtl, ref GlobalValues.RptHdr);
                                    }
                                }
                                ArySrt1 = new string[ArySrt1.GetUpperBound(0) + 1];

                                dataSetIndex++;

                                //if (dataset > upperbound) or there is a change in SA
                                //

                                if (dataSetIndex == dataSet.Count)
                                {
                                    // Both sentinels end the inner and middle loops after the last
                                    // row, and the outer loop's index check then stops it too.
                                    OldSA = -1;
                                    LclPrv = -1;
                                    if (IsMore)
                                    {
                                        // Reads each stored line back into AryLcl[1] to AryLcl[4]
                                        // with successive Str_Nxt_Str calls and prints it on row
                                        // 4. Row 5 then prints once, with the last line's values.
                                        for (iRow = 1; iRow <= LclPrtLn.GetUpperBound(0); iRow++)
                                        {
                                            AryLcl[1] = MBString.Str_Nxt_Str(1, ref LclPrtLn[iRow], "\t");
                                            AryLcl[2] = MBString.Str_Nxt_Str(1, ref LclPrtLn[iRow], "\t");
                                            AryLcl[3] = MBString.Str_Nxt_Str(1, ref LclPrtLn[iRow], "\t");
                                            AryLcl[4] = MBString.Str_Nxt_Str(1, ref LclPrtLn[iRow], "\t");

                                            ReportUtilities.Rpt_Usg_Str(LclRdrRpt, "jobcst*prtnum,jobcst*prtdsc,jobcst*prtunt,jobcst*prtqty", RptLns[4], AryLcl, ref LclOrgDrl, ref LclDrlTtl, ref GlobalValues.RptHdr);
                                        }
                                        ReportUtilities.Rpt_Usg_Str(LclRdrRpt, LclRecPrg, RptLns[5], AryLcl, ref LclOrgDrl, ref LclDrlTtl, ref GlobalValues.RptHdr);
                                    }
                                }
                                else
                                {
                                    // The next row is loaded here so both loop tests compare
                                    // against it. Collected lines are flushed only when the ledger
                                    // key changes and something printed for the current key.
                                    ArySrt1 = MBString.ConvertToStringArray(dataSet[dataSetIndex]);                                    
                                    OldSA = MBString.Str_Num_Val(ArySrt1[1]);
                                    LclPrv = MBString.Str_Num_Val(ArySrt1[9]);
                                    if ((LclPrv != LclLgrKey) & IsMore)
                                    {
                                        for (iRow = 1; iRow <= LclPrtLn.GetUpperBound(0); iRow++)
                                        {
                                            AryLcl[1] = MBString.Str_Nxt_Str(1, ref LclPrtLn[iRow], "\t");
                                            AryLcl[2] = MBString.Str_Nxt_Str(1, ref LclPrtLn[iRow], "\t");
                                            AryLcl[3] = MBString.Str_Nxt_Str(1, ref LclPrtLn[iRow], "\t");
                                            AryLcl[4] = MBString.Str_Nxt_Str(1, ref LclPrtLn[iRow], "\t");

                                            ReportUtilities.Rpt_Usg_Str(LclRdrRpt, "jobcst*prtnum,jobcst*prtdsc,jobcst*prtunt,jobcst*prtqty", RptLns[4], AryLcl, ref LclOrgDrl, ref LclDrlTtl, ref GlobalValues.RptHdr);
                                        }
                                        ReportUtilities.Rpt_Usg_Str(LclRdrRpt, LclRecPrg, RptLns[5], AryLcl, ref LclOrgDrl, ref LclDrlTtl, ref GlobalValues.RptHdr);
                                    }
                                }
                            }
                            // Cleared after each ledger key's flush; jSub is reset at the top of
                            // the next pass.
                            LclPrtLn = new string[1];
                        }
                        // Each subaccount group ends its own report output before the per-group
                        // state is reset.
                        ReportUtilities.Rpt_End_Rpt(LclRdrRpt, ref LclOrgDrl);
                        LclHdrPrt = 0;
                        PrgRecLst = "";
                        LclOrgDrl = GlobalValues.RptHdr;
                        LclDrlTtl = LclDrlCol;
                    }
                }
            }
            catch (CustomErrorException ex)
            {
                Log.Exception(ex, "", "");
                throw ex;
            }
            catch (NoRecordsFoundException ex)
            {
                Log.Exception(ex, "", "");
                throw ex;
            }
            catch (Exception ex)
            {
                // Unexpected errors are logged and rethrown as CustomErrorException, carrying the
                // method name and original message.
                Log.Exception(ex, "", "");
                throw new CustomErrorException("Error in Rpt03100361. " + ex.Message);
            }

        }

    }


}
