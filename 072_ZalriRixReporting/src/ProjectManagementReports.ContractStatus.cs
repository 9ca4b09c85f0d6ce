/*
 * Builds a contract status report with one section per job. Each job's header shows the job name
 * and contract amount. Change orders from prmchg are grouped by status into open and approved
 * subtotals, followed by revised contract figures. Invoices from acrinv with status below 5 are
 * then listed, and the section ends with remaining balances. Each printed line goes through
 * ReportUtilities, which appends to wRptHdT and GlobalValues.RptHdr. Row GUIDs captured along the
 * way are spliced into cell formulas so the totals can be recalculated from the grid. The run
 * depends on shared static state: ReportObjects.DataField1/DataField2 are swapped for its
 * duration, and PrintingStopLight can end it early.
 */
using System;
using System.Windows.Forms;
using ZalriRix.DB;
using ZalriRix.ReportManager;
using ZalriRix.StringUtilities;
using ZalriRix.FileUtilities;
using ZalriRix.NumberUtilities;
using ZalriRix.Reporting;
using ZalriRix.DateUtilities;
using ZalriRix.PathUtilities;
using ZalriRix.DrillDown;
using ZalriRix.PrintingUtilities;

namespace ZalriRix.Reporting
{
    public partial class ProjectManagementReports
    {
        /// <summary>
        /// Prints the report from the template lines in RptLns, which are read 1-based from index 1
        /// through 13. Throws NoRecordsFoundException when the selection is empty. Wraps any other
        /// unexpected exception in CustomErrorException.
        /// </summary>
        public static void Rpt06040621(string[] RptLns, ZalriRix.DrillDown.Controller drillDownController)
        {
            // The query buffers below are used 1-based, so index 0 is never read. wInStrs has room
            // for the seven selected columns at indices 1 to 7.
            int[] wInTbs = new int[11];
            string[] wInStrs = new string[8];
            string[] wOutStrs = new string[11];
            string[] wPrnVls = new string[11];
            string wLogSrt = string.Empty;
            string wScrSrt = string.Empty;
            string wTmpSrt = string.Empty;
            string wRptHdT = string.Empty;
            int wRptWdt = 0;
            int wFstDbh = 0;
            string wSldGrp = string.Empty;
            string wConvItms = string.Empty;
            string wDatFls = string.Empty;
            int wInTbl = 0;
            int wFdeSrt = 0;
            int wFilDbh = 0;
            int wTmpStd = 0;
            string wEstTbl = string.Empty;
            string wInvFld = string.Empty;
            string wWhrSql = string.Empty;
            decimal wIntAct = new decimal(0);
            string wJobFlds = string.Empty;
            decimal wCntAmt = new decimal(0);
            decimal wIntAll = new decimal(0);
            string wChgFld = string.Empty;
            string wChgSql = string.Empty;
            int wQryTbl = 0;
            int wIndent = 0;
            int wInvAct = 0;
            decimal wChgAmt = new decimal(0);
            int wChgTyp = 0;
            decimal wOpnAmt = new decimal(0);
            decimal wInvAmt = new decimal(0);
            decimal wTtlAct = new decimal(0);
            int wBtmWdt = 0;
            int wInvStt = 0;
            // Set only when the user stops the run, so that Rpt_End_Rpt is skipped for a partial
            // report.
            bool wStopped = false;
            bool wFldSwp = false;

            // Stored in the class-level field because every CodedReportMiracleWorker call below
            // reads mDrillDownController rather than the parameter.
            mDrillDownController = drillDownController;

            try
            {
                // wRptHdT starts as a copy of the current header text, and every Rpt_ call below
                // passes it by ref to add output.
                wRptHdT = GlobalValues.RptHdr;
                string wTtlWds = GlobalValues.RptHdr;
                while (wTtlWds.Length > 0)
                {
                    // Adds the numeric value that Str_Nxt_Str returns for each header segment to
                    // wRptWdt. The mode-2 call that follows moves wTtlWds past the next CrtLnf, so
                    // the loop walks the header segment by segment.
                    wRptWdt = (int)(wRptWdt + ZalriRix.StringUtilities.MBString.Str_Num_Val(ZalriRix.StringUtilities.MBString.Str_Nxt_Str(3,ref wTtlWds,"\t")));
                    ZalriRix.StringUtilities.MBString.Str_Nxt_Str(2,ref wTtlWds,GlobalValues.CrtLnf);
                }
                // DataField1[1] and DataField2[1] are swapped to actrec.recnum for this run. They
                // are put back in the finally block, whether the run ends normally or throws.
                wEstTbl = ReportObjects.DataField1[1];
                wInvFld = ReportObjects.DataField2[1];
                // Raised only after both originals are saved, so the finally block never restores
                // values that were never captured.
                wFldSwp = true;
                ReportObjects.DataField1[1] = "actrec.recnum";
                ReportObjects.DataField2[1] = "actrec.recnum";
                GlobalValues.RptSql = "Select actrec.recnum from actrec";
                // Rpt_Whr_Rpt builds the user's selection filter on actrec.recnum into wWhrSql. An
                // empty result means no filter, and only the ordering clause is added.
                ReportUtilities.Rpt_Whr_Rpt("actrec.recnum",ref wWhrSql);
                if (wWhrSql == "")
                {
                    GlobalValues.RptSql = GlobalValues.RptSql + " Order By actrec.recnum";
                }
                else
                {
                    GlobalValues.RptSql = GlobalValues.RptSql + " Where " + wWhrSql + " Order By actrec.recnum";
                }
                wLogSrt = "actrec.recnum,actrec.jobnme,actrec.cntrct";
                wLogSrt = wLogSrt + ",prmchg.appamt,prmchg.recnum,prmchg.chgnum,prmchg.chgdte,prmchg.dscrpt,prmchg.status,prmchg.reqamt";
                wLogSrt = wLogSrt + ",acrinv.recnum,acrinv.invnum,acrinv.invdte,acrinv.dscrpt,acrinv.invtyp,acrinv.invttl,acrinv.slstax,acrinv.jobnum,acrinv.status";
                // The field list is extended with computed fields and filter fields before the
                // check, so Rpt_Chk_Scr sees every column the report may touch.
                wScrSrt = ZalriRix.ReportManager.StandardReports.Rpt_Fld_Clc();
                wTmpSrt = ZalriRix.ReportManager.StandardReports.Rpt_Whr_Fld();
                wLogSrt = wLogSrt + wScrSrt + wTmpSrt;
                // A result of -1 turns the stop light red and prints nothing. No exception is
                // raised, and the finally block still restores the swapped fields.
                if (StandardReports.Rpt_Chk_Scr(ref wLogSrt) == -1)
                {
                    PrintingStopLight.IsRed = true;
                }
                else
                {
                    // Runs GlobalValues.RptSql into the temporary data file wDatFls and returns
                    // the row count. wConvItms receives the comma-separated list of returned
                    // fields.
                    wInTbl = ZalriRix.DB.CBFunctions.Dbs_Qry_Fil("T",wFstDbh,DataFunctions.GetDataPath(),ref wSldGrp,ref GlobalValues.RptSql,ref wConvItms,ref wDatFls);
                    // The field count is the number of commas plus one; for example, "a,b,c" gives
                    // 3. The buffer gets one extra slot so that fields sit at indices 1 to 3.
                    wFdeSrt = ZalriRix.StringUtilities.MBString.Str_Ins_Cnt(wConvItms,",") + 1;
                    string[] wFdeSrt1D = new string[wFdeSrt + 1];
                    // With no rows, the temporary file is deleted before throwing. The catch for
                    // NoRecordsFoundException then passes the exception up unchanged.
                    if (wInTbl == 0)
                    {
                        ZalriRix.FileUtilities.MBFile.Fil_Kil_Fle(wDatFls);
                        PrintingStopLight.IsRed = true;
                        throw new NoRecordsFoundException();
                    }
                    // Reads the first record into wFdeSrt1D. A nonzero result means a record was
                    // read, and Dbs_Nxt_Fil at the end of the loop keeps the same contract.
                    wTmpStd = ZalriRix.DB.DataFunctions.Dbs_Fst_Fil(wDatFls,out wFilDbh,wFdeSrt1D);
                    while (wTmpStd != 0)
                    {
                        //Start Refresh the screen control
                        System.Windows.Forms.Application.DoEvents();
                        // DoEvents lets the UI process a stop request. Checking the light straight
                        // afterwards ends the job loop before the next job is printed.
                        if (PrintingStopLight.IsRed)
                        {
                            wStopped = true;
                            break;
                        }
                        //End Refresh the screen control

                        wIntAct = ZalriRix.StringUtilities.MBString.Str_Num_Val(wFdeSrt1D[1]);
                        ReportUtilities.Rpt_Wid_Orp("1,2,3,4",RptLns,GlobalValues.RptHdr,ref wRptHdT,ref wRptWdt);
                        wJobFlds = ZalriRix.DB.CBFunctions.Dbs_Get_Fld(DataFunctions.GetDataPath(),"actrec","jobnme,cntrct",wIntAct.ToString(),"recnum");
                        // The two Str_Nxt_Str calls consume wJobFlds in the order requested,
                        // jobnme and then cntrct. For job 42 this prints "42 - " followed by the
                        // job name.
                        wPrnVls[1] = wIntAct.ToString().Trim() + " - " + ZalriRix.StringUtilities.MBString.Str_Nxt_Str(1,ref wJobFlds,"\t");
                        wPrnVls[2] = ZalriRix.StringUtilities.MBString.Str_Nxt_Str(1,ref wJobFlds,"\t");
                        ReportUtilities.Rpt_Usg_Str("acrinv*jobnme,acrinv*orgctc",RptLns[1],wPrnVls,ref wRptHdT,ref wRptWdt,ref GlobalValues.RptHdr,"acrinv*orgctc");
                        // Captures the GUID of the header row just printed, which carries
                        // acrinv*orgctc. It is wrapped in CHR167 delimiters so the
                        // revised-contract and balance formulas can refer to it.
                        string wLstGid = GlobalValues.CHR167 + ReportUtilities.GetLastReportGUID() + GlobalValues.CHR167;
                        // We need to bring bottom rows so that we know how much free space is left on the page for extensibility
                        string bottomRow = ReportUtilities.GetBottomDetailRows(RptLns[1] + GlobalValues.CrtLnf, wRptHdT, ref wBtmWdt);
                        // Links the acrinv*jobnme cell to actrec.recnum for drill-down and uses
                        // wBtmWdt, the space left below the row.
                        ReportUtilities.CodedReportMiracleWorker(RptLns[1], bottomRow, mDrillDownController, ref wBtmWdt, "actrec.recnum", "acrinv*jobnme");

                        ReportUtilities.Rpt_Usg_Str(wConvItms,RptLns[2],wFdeSrt1D,ref wRptHdT,ref wRptWdt,ref GlobalValues.RptHdr);
                        ReportUtilities.Rpt_Usg_Str(wConvItms,RptLns[3],wFdeSrt1D,ref wRptHdT,ref wRptWdt,ref GlobalValues.RptHdr,(PageObject.eRowType)2);

                        // Project tot Cost
                        wCntAmt = ZalriRix.StringUtilities.MBString.Str_Num_Val(ZalriRix.DB.CBFunctions.Dbs_Get_Fld(DataFunctions.GetDataPath(),"actrec","cntrct",wIntAct.ToString(),"recnum"));

                        // The approved subtotal is cleared here as well as at the end of the job
                        // loop. The open subtotal and invoice subtotal are cleared only at the
                        // end.
                        wIntAll = 0;
                        wChgFld = "prmchg.appamt,prmchg.recnum,prmchg.chgnum,prmchg.chgdte,prmchg.dscrpt,prmchg.status,prmchg.reqamt";
                        wChgSql = "Select " + wChgFld + " from prmchg Where prmchg.jobnum= " + wIntAct.ToString() + " Order By prmchg.recnum";
                        // New buffers for each query, so values from the previous job's query
                        // cannot carry over.
                        wInTbs = new int[11];
                        wInStrs = new string[8];
                        wOutStrs = new string[11];

                        // Opens the change-order query. It returns nonzero while a row is loaded
                        // into wInStrs, Dbs_Nxt_Qry advances to the next row, and Dbs_Cls_Qry must
                        // close it before wQryTbl is reused for invoices.
                        wInvAct = ZalriRix.DB.CBFunctions.Dbs_Opn_Qry(0, DataFunctions.GetDataPath(), wChgSql, wInStrs, ref wChgFld, ref wQryTbl, ref wInTbs, ref wOutStrs, ref wIndent);

                        while (wInvAct != 0)
                        {
                            // By the select order, index 1 is appamt and index 7 is reqamt. Index
                            // 2 to 5 are recnum, chgnum, chgdte and dscrpt, and index 6 is status.
                            wChgAmt = ZalriRix.StringUtilities.MBString.Str_Num_Val(wInStrs[1]);
                            wTtlAct = ZalriRix.StringUtilities.MBString.Str_Num_Val(wInStrs[7]);

                            // If the amounts are not zero, then print
                            if ( Math.Abs(wChgAmt) > 0 || Math.Abs(wTtlAct) > 0)
                            {
                                // A fresh array for each change row, so a column left blank by one
                                // status does not show text from the previous row.
                                wPrnVls = new string[11];
                                wPrnVls[1] = wInStrs[2];
                                wPrnVls[2] = wInStrs[3];
                                wPrnVls[3] = wInStrs[4];
                                wPrnVls[4] = wInStrs[5];
                                wChgTyp = (int)ZalriRix.StringUtilities.MBString.Str_Num_Val(wInStrs[6]);
                                // Status 1 puts appamt in column 6 and adds it to wOpnAmt. Status
                                // 2 or 3 puts reqamt in column 5 and adds it to wIntAll. Statuses
                                // 4 to 6 print only a label and add nothing to either subtotal.
                                // Any other status leaves both columns null.
                                switch (wChgTyp)
                                {
                                    case 1:
                                        // Not Yet Approved
                                        wPrnVls[5] = "";
                                        wPrnVls[6] = ZalriRix.StringUtilities.MBString.Str_Fmt_Cur(wChgAmt);
                                        wOpnAmt = wOpnAmt + wChgAmt;
                                        break;
                                    case 2:
                                    case 3:
                                        // Approved
                                        wPrnVls[5] = ZalriRix.StringUtilities.MBString.Str_Fmt_Cur(wTtlAct);
                                        wPrnVls[6] = "";
                                        wIntAll += wTtlAct;
                                        break;
                                    case 4:
                                        // Disputed
                                        wPrnVls[5] = "Disputed";
                                        break;
                                    case 5:
                                        // Void
                                        wPrnVls[5] = "Void";
                                        break;
                                    case 6:
                                        //void on request for payment
                                        wPrnVls[5] = "Rejected";
                                        break;
                                }

                                ReportUtilities.Rpt_Usg_Str("acrinv*chgrec,acrinv*chgtrn,acrinv*trndte,acrinv*chgdsc,acrinv*chgopn,acrinv*chgapr",RptLns[4],wPrnVls,ref wRptHdT,ref wRptWdt,ref GlobalValues.RptHdr);
                                // We need to bring bottom rows so that we know how much free space is left on the page for extensibility
                                bottomRow = ReportUtilities.GetBottomDetailRows(RptLns[4] + GlobalValues.CrtLnf, wRptHdT, ref wBtmWdt);
                                // Links the acrinv*chgrec cell to prmchg.recnum, so each change
                                // row can be drilled into.
                                ReportUtilities.CodedReportMiracleWorker(RptLns[4], bottomRow, mDrillDownController, ref wBtmWdt, "prmchg.recnum", "acrinv*chgrec");
                            }

                            wInvAct = ZalriRix.DB.CBFunctions.Dbs_Nxt_Qry(0, wInStrs, wChgFld, wQryTbl, wInTbs, wOutStrs);
                        }
                        wInvAct = ZalriRix.DB.CBFunctions.Dbs_Cls_Qry(ref wQryTbl, wOutStrs);

                        ReportUtilities.Rpt_Wid_Orp("5,6,7",RptLns,GlobalValues.RptHdr,ref wRptHdT,ref wRptWdt);
                        ReportUtilities.Rpt_Usg_Str(wConvItms,RptLns[5],wFdeSrt1D,ref wRptHdT,ref wRptWdt,ref GlobalValues.RptHdr);
                        // Writes into whichever wPrnVls array is current, so only indices 1 and 2
                        // are set for this subtotal row.
                        wPrnVls[1] = ZalriRix.StringUtilities.MBString.Str_Fmt_Cur(wIntAll);
                        wPrnVls[2] = ZalriRix.StringUtilities.MBString.Str_Fmt_Cur(wOpnAmt);
                        ReportUtilities.Rpt_Usg_Str("acrinv*ttlopn,acrinv*ttlapr",RptLns[6],wPrnVls,ref wRptHdT,ref wRptWdt,ref GlobalValues.RptHdr,"acrinv*ttlopn,acrinv*ttlapr",(PageObject.eRowType)8);

                        // GetLastReportGUIDs(2) returns a comma-separated pair for the subtotal
                        // row just printed. The first GUID goes to wStrGrd and the second to
                        // wStrTnd. If nothing comes back, both stay empty.
                        string wStrTmp = ReportUtilities.GetLastReportGUIDs(2);
                        string wStrGrd = string.Empty;
                        string wStrTnd = string.Empty;
                        string wStrFml = string.Empty;

                        if (wStrTmp.Length > 0)
                        {
                            wStrGrd = GlobalValues.CHR167 + ZalriRix.StringUtilities.MBString.Str_Nxt_Stx(ref wStrTmp, ",") + GlobalValues.CHR167;
                            wStrTnd = GlobalValues.CHR167 + ZalriRix.StringUtilities.MBString.Str_Nxt_Stx(ref wStrTmp, ",") + GlobalValues.CHR167;
                        }
                        // For example, approved 1,000, contract 50,000 and open 200 give newopn
                        // 51,200 and newapr 50,200.
                        wPrnVls[1] = ZalriRix.StringUtilities.MBString.Str_Fmt_Cur(wIntAll + wCntAmt + wOpnAmt);
                        wPrnVls[2] = ZalriRix.StringUtilities.MBString.Str_Fmt_Cur(wOpnAmt + wCntAmt);

                        // Each formula entry is a field name, CHR164, then an expression of GUID
                        // references. Entries are joined with CHR177. newopn adds both subtotal
                        // cells to the header cell, and newapr adds only the second subtotal cell
                        // to the header cell.
                        wStrFml = "acrinv*newopn" + GlobalValues.CHR164 + wStrGrd + "+" + wLstGid + "+" + wStrTnd;
                        wStrFml = wStrFml + GlobalValues.CHR177 + "acrinv*newapr" + GlobalValues.CHR164 + wLstGid + "+" + wStrTnd;
                        ReportUtilities.Rpt_Usg_Str("acrinv*newopn,acrinv*newapr",RptLns[7],wPrnVls,ref wRptHdT,ref wRptWdt,ref GlobalValues.RptHdr,"acrinv*newopn,acrinv*newapr",wStrFml);

                        ReportUtilities.Rpt_Usg_Str("",RptLns[8],wFdeSrt1D,ref wRptHdT,ref wRptWdt,ref GlobalValues.RptHdr);
                        ReportUtilities.Rpt_Wid_Orp("9,10",RptLns,GlobalValues.RptHdr,ref wRptHdT,ref wRptWdt);

                        ReportUtilities.Rpt_Usg_Str(wConvItms,RptLns[9],wFdeSrt1D,ref wRptHdT,ref wRptWdt,ref GlobalValues.RptHdr,(PageObject.eRowType)2);

                        // The invoice columns by index are 1 recnum, 2 invnum, 3 invdte, 4 dscrpt,
                        // 5 invtyp, 6 total and 7 slstax. When IsCanadaVersion is set, the total
                        // column becomes acrinv.subttl.
                        wChgFld = "acrinv.recnum,acrinv.invnum,acrinv.invdte,acrinv.dscrpt,acrinv.invtyp,acrinv.invttl,acrinv.slstax";
                        if (GlobalValues.IsCanadaVersion)
                        {
                            wChgFld = wChgFld.Replace("acrinv.invttl", "acrinv.subttl");
                        }

                        // Only invoices with status below 5 for this job are selected.
                        wChgSql = "Select " + wChgFld + " from acrinv Where acrinv.status < 5 And acrinv.jobnum= " + wIntAct.ToString() + " Order By acrinv.recnum";
                        wInTbs = new int[11];
                        wInStrs = new string[8];
                        wOutStrs = new string[11];

                        // Reuses wQryTbl, which is safe only because the change-order query was
                        // closed just before.
                        wInvAct = ZalriRix.DB.CBFunctions.Dbs_Opn_Qry(0, DataFunctions.GetDataPath(), wChgSql, wInStrs, ref wChgFld, ref wQryTbl, ref wInTbs, ref wOutStrs, ref wIndent);

                        while(wInvAct != 0)
                        {
                            wPrnVls[1] = wInStrs[1];
                            wPrnVls[2] = wInStrs[2];
                            wPrnVls[3] = wInStrs[3];
                            wPrnVls[4] = wInStrs[4];
                            wInvStt = (int)ZalriRix.StringUtilities.MBString.Str_Num_Val(wInStrs[5]);
                            // Type 1 prints and totals the invoice net of sales tax. For example,
                            // invttl 1,100 with slstax 100 counts 1,000. The Canada version uses
                            // subttl as is. Type 2 prints "Memo" and adds nothing, and other types
                            // are not printed at all.
                            switch(wInvStt)
                            {
                                case 1:
                                    // Service Invoice
                                    if (GlobalValues.IsCanadaVersion)
                                    {
                                        wPrnVls[5] = ZalriRix.StringUtilities.MBString.Str_Fmt_Cur(ZalriRix.StringUtilities.MBString.Str_Num_Val(wInStrs[6]));
                                        wInvAmt = wInvAmt + ZalriRix.StringUtilities.MBString.Str_Num_Val(wInStrs[6]);
                                    }
                                    else
                                    {
                                        wPrnVls[5] = ZalriRix.StringUtilities.MBString.Str_Fmt_Cur(ZalriRix.StringUtilities.MBString.Str_Num_Val(wInStrs[6]) - ZalriRix.StringUtilities.MBString.Str_Num_Val(wInStrs[7]));
                                        wInvAmt = wInvAmt + ZalriRix.StringUtilities.MBString.Str_Num_Val(wInStrs[6]) - ZalriRix.StringUtilities.MBString.Str_Num_Val(wInStrs[7]);
                                    }

                                    ReportUtilities.Rpt_Usg_Str("acrinv*invrec,acrinv*invtrn,acrinv*invdte,acrinv*invdsc,acrinv*invcnt",RptLns[10],wPrnVls,ref wRptHdT,ref wRptWdt,ref GlobalValues.RptHdr);
                                    // We need to bring bottom rows so that we know how much free space is left on the page for extensibility
                                    bottomRow = ReportUtilities.GetBottomDetailRows(RptLns[10] + GlobalValues.CrtLnf, wRptHdT, ref wBtmWdt);

                                    ReportUtilities.CodedReportMiracleWorker(RptLns[10], bottomRow, mDrillDownController, ref wBtmWdt, "acrinv.recnum", "acrinv*invrec");

                                    break;
                                case 2:
                                    // Memo
                                    wPrnVls[5] = "Memo";
                                    ReportUtilities.Rpt_Usg_Str("acrinv*invrec,acrinv*invtrn,acrinv*invdte,acrinv*invdsc,acrinv*invcnt",RptLns[10],wPrnVls,ref wRptHdT,ref wRptWdt,ref GlobalValues.RptHdr);
                                    // We need to bring bottom rows so that we know how much free space is left on the page for extensibility
                                    bottomRow = ReportUtilities.GetBottomDetailRows(RptLns[10] + GlobalValues.CrtLnf, wRptHdT, ref wBtmWdt);

                                    ReportUtilities.CodedReportMiracleWorker(RptLns[10], bottomRow, mDrillDownController, ref wBtmWdt, "acrinv.recnum", "acrinv*invrec");
                                    break;
                            }

                            wInvAct = ZalriRix.DB.CBFunctions.Dbs_Nxt_Qry(0, wInStrs, wChgFld, wQryTbl, wInTbs, wOutStrs);
                        }
                        // Closes the invoice query so the next job can open a fresh one with the
                        // same handle variable.
                        wInvAct = ZalriRix.DB.CBFunctions.Dbs_Cls_Qry(ref wQryTbl, wOutStrs);
                        ReportUtilities.Rpt_Usg_Str(wConvItms,RptLns[11],wFdeSrt1D,ref wRptHdT,ref wRptWdt,ref GlobalValues.RptHdr);

                        wPrnVls[1] = ZalriRix.StringUtilities.MBString.Str_Fmt_Cur(wInvAmt);
                        ReportUtilities.Rpt_Usg_Str("acrinv*ttlinv",RptLns[12],wPrnVls,ref wRptHdT,ref wRptWdt,ref GlobalValues.RptHdr,"acrinv*ttlinv",(PageObject.eRowType)8);

                        // Captures the GUID of the invoice total row just printed, for use in the
                        // balance formulas.
                        string wInvGid = GlobalValues.CHR167 + ReportUtilities.GetLastReportGUID() + GlobalValues.CHR167;
                        // Continuing the example with 20,000 invoiced, invbal is 51,200 - 20,000 =
                        // 31,200 and cntbal is 50,200 - 20,000 = 30,200. The formulas compute the
                        // same values from the row GUIDs.
                        wPrnVls[1] = ZalriRix.StringUtilities.MBString.Str_Fmt_Cur(wIntAll + wCntAmt - wInvAmt + wOpnAmt);
                        wPrnVls[2] = ZalriRix.StringUtilities.MBString.Str_Fmt_Cur((wOpnAmt + wCntAmt) - wInvAmt);
                        wStrFml = "acrinv*invbal" + GlobalValues.CHR164 + "(" + wStrGrd + "+" + wLstGid + ")-" + wInvGid + "+" + wStrTnd;
                        wStrFml = wStrFml + GlobalValues.CHR177 + "acrinv*cntbal" + GlobalValues.CHR164 + "(" + wStrTnd + "+" + wLstGid + ")-" + wInvGid;
                        ReportUtilities.Rpt_Usg_Str("acrinv*invbal,acrinv*cntbal",RptLns[13],wPrnVls,ref wRptHdT,ref wRptWdt,ref GlobalValues.RptHdr,"acrinv*invbal,acrinv*cntbal",wStrFml);

                        ReportUtilities.Rpt_Usg_Str(wConvItms,RptLns[2],wFdeSrt1D,ref wRptHdT,ref wRptWdt,ref GlobalValues.RptHdr);
                        // Subtotals are cleared before the next job. The contract amount needs no
                        // reset because it is read fresh for every job.
                        wInvAmt = 0;
                        wOpnAmt = 0;
                        wIntAll = 0;
                        // A new buffer of the same size is created so the next record is read into
                        // empty slots.
                        wFdeSrt1D = new string[wFdeSrt1D.GetUpperBound(0) + 1];
                        wTmpStd = ZalriRix.DB.DataFunctions.Dbs_Nxt_Fil(wDatFls,wFilDbh,ref wFdeSrt1D);
                    }
                    // Rpt_End_Rpt runs only when every job was printed. A stopped run leaves the
                    // output unfinished.
                    if (!wStopped)
                    {
                        ReportUtilities.Rpt_End_Rpt(ref wRptHdT);
                    }
                }

            }
            catch (CustomErrorException)
            {
                // Report errors that are already wrapped, and the no-records case, are rethrown
                // unchanged so callers can tell them apart.
                throw;
            }
            catch (NoRecordsFoundException)
            {
                throw;
            }
            catch (Exception ex)
            {
                // Any other failure is wrapped with this method's name and the original message.
                // The original exception object is not kept.
                throw new CustomErrorException("Error in Rpt06040621. " + ex.Message);
            }
            finally
            {
                // Runs on every exit path, including an early stop, a failed check and any
                // exception, so later reports see the original DataField1[1] and DataField2[1].
                if (wFldSwp)
                {
                    ReportObjects.DataField1[1] = wEstTbl;
                    ReportObjects.DataField2[1] = wInvFld;
                }
            }
        }

        public static void Rpt06070441(string[] RptLns)
        {
            // Forwards RptLns to the two-argument overload of this name with a null drill-down
            // controller.
            Rpt06070441(RptLns,null);
        }
    }
}
