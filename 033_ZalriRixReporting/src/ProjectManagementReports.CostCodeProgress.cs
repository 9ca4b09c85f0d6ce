/*
 * Builds a cost code progress report for each job that passes the report criteria. It first loads
 * every cost code as a column position, then, for each job, prints the original contract, its
 * change orders and the revised contract. It then totals posted costs, original budgets and
 * change-order budgets into per cost type, per cost code grids and prints one detail row for each
 * non-zero pair. After that come a billing and receipts block, a per cost type summary and grand
 * totals with gross profit. Detail rows report the GUIDs of their printed cells, and the summary
 * and total rows use formulas that refer back to those GUIDs, so computed cells sum the printed
 * detail.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using ZalriRix.ReportManager;
using ZalriRix.BusinessObjects;
using ZalriRix.DrillDown;
using ZalriRix.BusinessLogic;
using ZalriRix.DataAccess;
using ZalriRix.StringUtilities;
using ZalriRix.DateUtilities;
using ZalriRix.PrintingUtilities;
using NorveTor.SQL;

namespace ZalriRix.Reporting
{
    public partial class ProjectManagementReports
    {

        /// <summary>
        /// Prints one report section per selected job, using RptLns[1] to RptLns[20] as line
        /// templates with index 0 unused. The controller is stored in the shared
        /// mDrillDownController field before any drill-down is attached. Any failure is logged, and
        /// errors other than the two report exceptions are rethrown as CustomErrorException.
        /// </summary>
        public static void Rpt06010131(string[] RptLns, ZalriRix.DrillDown.Controller drillDownController)
        {


            // All queries and field lookups in the method share this one connection, which the
            // using block disposes when the report finishes or throws.
            using (Connection conn = DatabaseConnection.singleton.Database.CreateConnection())
            {
                // Each grid's first index is a cost type (1 to 9) and its second is a cost code's
                // position in MnuSch, reallocated per job once FldQty is known. PrjBdg holds total
                // posted cost, PrjSch original budget, ActBdg current budget (original plus change
                // orders) and PrjBil current-period cost.
                decimal[,] PrjSch = new decimal[0, 0];
                decimal[,] PrjBdg = new decimal[0, 0];
                decimal[,] ActBdg = new decimal[0, 0];
                decimal[,] PrjBil = new decimal[0, 0];
                // Grand totals for one job in slots 1 to 6: original budget, current budget,
                // current cost, total cost, percent complete and projected cost.
                decimal[] TTLs = new decimal[7+1];
                // Per cost type totals for one job, indexed 1 to 9, summed over every cost code
                // printed for that type.
                decimal[] OrgBudTTL = new decimal[9+1];
                decimal[] CurBudTTL = new decimal[9+1];
                decimal[] CurChgTTL = new decimal[9+1];
                decimal[] TTLBudTTL = new decimal[9+1];
                decimal[] PrjCstTTL = new decimal[9+1];
                // Per cost type formula fragments of the form +<guid>+<guid>, with each GUID
                // wrapped in CHR167. The summary row uses them so that its cells add up the
                // matching detail cells.
                string[] TTLOrgBud = new string[9+1];
                string[] TTLCurBud = new string[9+1];
                string[] TTLTTLCst = new string[9+1];
                string[] TTLCurChg = new string[9+1];
                string[] TTLPrjCst = new string[9+1];
                // Each fragment starts empty so that later appends build only the references
                // collected for the current job.
                for (int i = 0; i < TTLOrgBud.Length; i++)
                {
                    TTLOrgBud[i] = string.Empty;
                    TTLCurBud[i] = string.Empty;
                    TTLTTLCst[i] = string.Empty;
                    TTLCurChg[i] = string.Empty;
                    TTLPrjCst[i] = string.Empty;
                }
                // Value slots handed to a template line when it is printed; slots 1 to 9 are
                // filled positionally to match the column list passed with it.
                string[] RfmFld = new string[20+1];
                string[] CstTyp = new string[9+1];
                // Cost code record numbers in ascending order, indexed from 1; a code's index here
                // is its column in the grids.
                decimal[] MnuSch = { };
                string AllFlt = "";
                string RcvFlt = "";
                int MnuPtr = 0;
                string PrmChgKey = "";
                string PrntGUID = "";
                string ChgGUID = "";
                string ScrLnf = "";
                string ScrLst = "";
                string ScrLin = "";
                int ScrSiz = 0;
                string InvLnfLab = "";
                string InvLnf = "";
                string WrkKey = "";
                decimal JobNum = 0;
                decimal ContrAmt = 0;
                int CstPtr = 0;
                decimal CstKey = 0;
                string CstFlt = "";
                string CstFld = "";
                string ColFld = "";
                int ScrRec = 0;
                int RtnVal = 0;
                decimal PrjCst = 0;
                decimal Mertics = 0;
                int Period = 0;
                int PostYr = 0;
                int ToDat = 0;
                int PrntFmt = 0;
                string RtnFld = "";
                int FldQty = 0;
                int RtnQty = 0;
                int RtrInf = 0;
                string RlnfKey = "";
                string SortFld = "", SavGUID = "";

                // Selects this report's drill-down option before any rows are produced.
                DDManager.SetDrillDownReportOption("06010131");
                try {
                    mDrillDownController = drillDownController;
                    // Loads every cost code. ConvertToStringArray puts the first selected field at
                    // index 1, so dr[1] is the record number.
                    RtnFld = "Select recnum From cstcde order by cstcde.recnum";
                    string[] dr = { };
                    RowData dt = conn.ReadData(RtnFld);
                    FldQty = 0;
                    foreach (string dd in dt.GetFieldData())
                    {
                        dr = dd.ConvertToStringArray();
                        FldQty = FldQty + 1;
                        {
                            // The array grows by one per row, so after the loop MnuSch[1..FldQty]
                            // holds the codes and slot 0 stays unused.
                            Array.Resize<decimal>(ref MnuSch, FldQty + 1);
                            MnuSch[FldQty] = dr[1].Str_Num_Val();
                        }
                    }
                    
                    // Types 1 to 5 have fixed names; the names of types 6 to 9 are read from the
                    // csttyp table.
                    CstTyp[1] = "Material";
                    CstTyp[2] = "Labor";
                    CstTyp[3] = "Equipment";
                    CstTyp[4] = "Subcontract";
                    CstTyp[5] = "Other";
                    CstTyp[6] = MiddleMan.GetField(conn, "csttyp", "typnme", "6");
                    CstTyp[7] = MiddleMan.GetField(conn, "csttyp", "typnme", "7");
                    CstTyp[8] = MiddleMan.GetField(conn, "csttyp", "typnme", "8");
                    CstTyp[9] = MiddleMan.GetField(conn, "csttyp", "typnme", "9");
                    RtrInf = 0;
                    // PostYr receives the selected period and RtrInf the posting year. Later they
                    // are compared with actprd and postyr respectively.
                    ReportUtilities.GetPeriodAndYearFromCriteria(ReportObjects.PeriodYearSelection1, out PostYr, out RtrInf);
                    // When no year was chosen, the period defaults to the company period (or 1 if
                    // that is not positive), the year defaults to the fiscal year and the
                    // selection is written back so that the subtitle can show it.
                    if (RtrInf == 0)
                    {
                        if (GlobalValues.CmpPer > 0)
                            PostYr = GlobalValues.CmpPer;
                        else
                            PostYr = 1;

                        ReportObjects.PeriodYearSelection1 = ReportUtilities.SetPeriodYearSelection(PostYr);
                        RtrInf = MBDate.GetYearValue(GlobalValues.FscYrd);
                    }

                    // The user's first data fields are saved here and forced to the job record
                    // number for this report. They are restored after the job loop on the normal
                    // path.
                    SortFld = ReportObjects.DataField1[1];
                    InvLnfLab = ReportObjects.DataField2[1];
                    ReportObjects.DataField1[1] = "actrec.recnum";
                    ReportObjects.DataField2[1] = "actrec.recnum";
                    RlnfKey = "recnum,sprvsr,jobtyp";
                    RtnFld = "Select " + RlnfKey + " From actrec";
                    // Appends any criteria the user set on job number, job type, status or
                    // supervisor as a WHERE clause.
                    ReportUtilities.Rpt_Whr_Rpt(conn, "actrec.recnum,actrec.jobtyp,actrec.status,actrec.sprvsr", ref WrkKey);
                    if (WrkKey != "")
                        RtnFld = RtnFld + " Where " + WrkKey;

                    // Report options 1 to 4 choose the job order; any other value leaves the query
                    // without ORDER BY.
                    switch (GlobalValues.RptOpt)
                    {

                        case 1:
                            {
                                RtnFld = RtnFld + " Order by actrec.recnum";
                                break;
                            }

                        case 2:
                            {
                                RtnFld = RtnFld + " Order by Ucase$(actrec.jobnme)";
                                break;
                            }

                        case 3:
                            {
                                RtnFld = RtnFld + " Order by actrec.sprvsr, actrec.recnum";
                                break;
                            }

                        case 4:
                            {
                                RtnFld = RtnFld + " Order by actrec.jobtyp, actrec.recnum";
                                break;
                            }
                    }
                    // Collects every field the report may touch so Rpt_Chk_Scr can check it. A -1
                    // result sets the stop light and nothing is printed.
                    AllFlt = GlobalValues.AllFld;
                    AllFlt = AllFlt + ",actrec.jobnme,actrec.cntrct,actrec.ctcdte,jobcst.jobnum,jobcst.actprd,jobcst.cstamt,jobcst.status,jobcst.cstcde,jobcst.csttyp" + ("prmchg.recnum,prmchg.chgnum,prmchg.dscrpt,prmchg.chgdte,prmchg.appamt,prmch.status,prmchg.jobnum" + (",bdglin.matbdg,bdglin.labbdg,bdglin.eqpbdg,bdglin.subbdg,bdglin.othbdg,bdglin.usrcs7,bdglin.usrcs8,bdglin.usrcs9,bdglin.recnum,bdglin.cstcde" + (",sbcgln.bdgprc,prmchg.jobnum,sbcgln.cstcde,sbcgln.csttyp" + (",acrinv.recnum,acrinv.actper,acrinv.invttl,acrinv.amtpad,acrinv.dsctkn,acrinv.job,acrinv.status" + (",acrpmt.actper,acrpmt.amount,acrpmt.dsctkn,acrpmt.aplcrd,acrpmt.recnum")))));
                    RcvFlt = StandardReports.Rpt_Fld_Clc();
                    RcvFlt = RcvFlt + StandardReports.Rpt_Whr_Fld();
                    AllFlt = AllFlt + RcvFlt;
                    if (StandardReports.Rpt_Chk_Scr(ref AllFlt) == -1)
                    {
                        PrintingStopLight.IsRed = true;
                    }
                    else
                    {
                        // RlnfKey is overwritten with the returned field list. The field count is
                        // its comma count plus one, for example "recnum,sprvsr,jobtyp" gives 2 + 1
                        // = 3.
                        RowData rd = conn.ReadData(RtnFld, false, out RlnfKey, false, false);
                        List<string> data = rd.GetFieldData();
                        var cntData = data.Count;
                        RtnQty = RlnfKey.Str_Ins_Cnt(",") + 1;
                        // An empty job set stops printing and throws, and the catch below logs and
                        // rethrows the exception unchanged.
                        if (cntData == 0)
                        {
                            PrintingStopLight.IsRed = true;
                            throw new NoRecordsFoundException();
                        }
                        else
                        {
                            // Walks the reset header, adding the number in each line's third
                            // tab-separated field to ScrSiz until the ref calls have consumed
                            // ScrLin. ScrRec keeps the result so every job starts from the same
                            // size.
                            GlobalValues.RptHdr = GlobalValues.ResetReportHdr;
                            InvLnf = GlobalValues.RptHdr;
                            ScrLnf = GlobalValues.RptHdr;
                            ScrLin = GlobalValues.RptHdr;
                            while (ScrLin.Length > 0)
                            {
                                ScrSiz = (int)(ScrSiz + MBString.Str_Nxt_Str(3, ref ScrLin, "\t").Str_Num_Val());
                                ScrLst = MBString.Str_Nxt_Str(2, ref ScrLin, GlobalValues.CrtLnf);
                            }
                            ScrRec = ScrSiz;
                        }
                        string[] ActRec = new string[RtnQty + 1];
                        // One pass per job: header, contract block, cost code detail, billing,
                        // summary and totals, then the section end.
                        foreach (string d in data)
                        {
                            ActRec = d.ConvertToStringArray();


                            ScrSiz = ScrRec;
                            GlobalValues.RptHdr = ScrLnf;
                            InvLnf = GlobalValues.RptHdr;
                            // Lets the UI process messages so a stop request can set the stop
                            // light, which ends the loop before the next job is printed.
                            System.Windows.Forms.Application.DoEvents();
                            if (PrintingStopLight.IsRed)
                                break;
                            // The job number drives every per-job query below, and it is combined
                            // with the job name as the section subtitle.
                            JobNum = ActRec[1].Str_Num_Val();
                            GlobalValues.RepSel = "Job# " + JobNum.ToString() + "  " + MiddleMan.GetField(conn, "actrec", "jobnme", JobNum.ToString());
                            switch (GlobalValues.RptOpt)
                            {

                                // For the supervisor sort, the subtitle names the supervisor from
                                // the employee table. A value of zero or one that is not numeric
                                // is shown as "0  None".
                                case 3:
                                    {
                                        string strSprvsr = ActRec[2];
                                        if (strSprvsr.Str_Num_Val() > 0)
                                            strSprvsr = strSprvsr + "  " + MiddleMan.GetField(conn, "employ", "fulfst", strSprvsr);
                                        else
                                            strSprvsr = "0  None";

                                        GlobalValues.RepSel = GlobalValues.RepSel + ", Supervisor  " + strSprvsr;
                                        break;
                                    }


                                // The job-type sort follows the same pattern, using the jobtyp
                                // table.
                                case 4:
                                    {
                                        string strJobTyp = ActRec[3];
                                        if (strJobTyp.Str_Num_Val() > 0)
                                            strJobTyp = strJobTyp + "  " + MiddleMan.GetField(conn, "jobtyp", "typnme", strJobTyp);
                                        else
                                            strJobTyp = "0  None";
                                        GlobalValues.RepSel = GlobalValues.RepSel + ", Job Type  " + strJobTyp;
                                        break;
                                    }
                            }


                            if (PostYr > 0)
                                GlobalValues.RepSel = GlobalValues.RepSel + GlobalValues.CrtLnf + "Period = " + ReportUtilities.GetPeriodReportSubTitle(ReportObjects.PeriodYearSelection1);


                            // New per-job totals and formula fragments, sized 10 like the
                            // originals, so nothing carries over from the previous job.
                            CurBudTTL = new decimal[10];
                            CurChgTTL = new decimal[10];
                            OrgBudTTL = new decimal[10];
                            PrjCstTTL = new decimal[10];
                            TTLBudTTL = new decimal[10];
                            TTLOrgBud = new string[10];
                            TTLCurBud = new string[10];
                            TTLCurChg = new string[10];
                            TTLTTLCst = new string[10];
                            TTLPrjCst = new string[10];

                            for (int i = 0; i < TTLOrgBud.Length; i++)
                            {
                                TTLOrgBud[i] = string.Empty;
                                TTLCurBud[i] = string.Empty;
                                TTLTTLCst[i] = string.Empty;
                                TTLCurChg[i] = string.Empty;
                                TTLPrjCst[i] = string.Empty;
                            }

                            // ContrAmt starts as the contract amount and grows with each change
                            // order. The first contract row leaves number and item blank and shows
                            // the contract date and amount.
                            ContrAmt = MiddleMan.GetField(conn, "actrec", "cntrct", JobNum.ToString()).Str_Num_Val();
                            RfmFld[1] = "";
                            RfmFld[2] = "";
                            RfmFld[3] = "Original Contract";
                            RfmFld[4] = MiddleMan.GetField(conn, "actrec", "ctcdte", JobNum.ToString());
                            RfmFld[5] = ContrAmt.Str_Fmt_Num();

                            // Templates 1 and 2 are the job header. Template 3 is the contract
                            // line, used once for the original contract and again for each change
                            // order.
                            ReportUtilities.Rpt_Usg_Str(conn, "", RptLns[1], ActRec, ref InvLnf, ref ScrSiz, ref GlobalValues.RptHdr);
                            ReportUtilities.Rpt_Usg_Str(conn, "", RptLns[2], ActRec, ref InvLnf, ref ScrSiz, ref GlobalValues.RptHdr);
                            ReportUtilities.Rpt_Usg_Str(conn, "acrinv*recnum,acrinv*itmnum,acrinv*dscrpt,acrinv*chgdte,acrinv*amount", RptLns[3], RfmFld, ref InvLnf, ref ScrSiz, ref GlobalValues.RptHdr);
                            // The bottom detail rows identify the row just printed, and the
                            // drill-down for its amount cell is keyed by the job number.
                            string RpwFld = ReportUtilities.GetBottomDetailRows(RptLns[3] + GlobalValues.CrtLnf, InvLnf, ref PrntFmt);
                            ReportUtilities.CodedReportMiracleWorker(RptLns[3], RpwFld, mDrillDownController, ref PrntFmt, "actrec.recnum", "acrinv*amount", "", "", false, JobNum.ToString());

                            // Change orders for the job. With RptCk1 at 0 only status 1 is
                            // included; otherwise any status below 5 is included.
                            PrmChgKey = "prmchg.recnum,prmchg.chgnum,prmchg.dscrpt,prmchg.chgdte,prmchg.appamt";

                            RtnFld = "Select " + PrmChgKey + " From prmchg Where jobnum = " + JobNum.ToString();
                            if (GlobalValues.RptCk1 == 0)
                                RtnFld = RtnFld + " And Status = 1";
                            else
                                RtnFld = RtnFld + " And Status < 5";
                            string[] chgInfo = new string[5 + 1];

                            RowData chgData = conn.ReadData(RtnFld);
                            foreach (string chgRow in chgData.GetFieldData())
                            {
                                chgInfo = chgRow.ConvertToStringArray();

                                RfmFld[1] = chgInfo[1];
                                RfmFld[2] = chgInfo[2]; 
                                RfmFld[3] = chgInfo[3]; 
                                RfmFld[4] = chgInfo[4]; 
                                RfmFld[5] = chgInfo[5]; 
                                ReportUtilities.Rpt_Usg_Str(conn, "acrinv*recnum,acrinv*itmnum,acrinv*dscrpt,acrinv*chgdte,acrinv*amount", RptLns[3], RfmFld, ref InvLnf, ref ScrSiz, ref GlobalValues.RptHdr);

                                RpwFld = ReportUtilities.GetBottomDetailRows(RptLns[3] + GlobalValues.CrtLnf, InvLnf, ref PrntFmt);
                                ReportUtilities.CodedReportMiracleWorker(RptLns[3], RpwFld, mDrillDownController, ref PrntFmt, "prmchg.recnum", "acrinv*recnum", "", "", false);

                
                                // Adds each change order's amount to the contract, for example
                                // 100,000 + 5,000 − 2,000 = 103,000 revised contract.
                                ContrAmt = ContrAmt + (chgInfo[5].Str_Num_Val());
                            }
                            ReportUtilities.Rpt_Usg_Str(conn, "", RptLns[4], ActRec, ref InvLnf, ref ScrSiz, ref GlobalValues.RptHdr);
                            // Called with the template numbers of the next block before that block
                            // is printed; the same call precedes each later block.
                            ReportUtilities.Rpt_Wid_Orp(conn, "5,6", RptLns, GlobalValues.RptHdr, ref InvLnf, ref ScrSiz);

                            ReportUtilities.Rpt_Usg_Str(conn, "", RptLns[5], ActRec, ref InvLnf, ref ScrSiz, ref GlobalValues.RptHdr);
                            // Prints the revised contract on template 6. Its GUID is kept in
                            // SavGUID so the gross profit formula can refer to this cell.
                            RfmFld[1] = ContrAmt.Str_Fmt_Num();
                            ReportUtilities.Rpt_Usg_Str(conn, "acrinv*todate", RptLns[6], RfmFld, ref InvLnf, ref ScrSiz, ref GlobalValues.RptHdr, "acrinv*todate", PageObject.eRowType.Header);
                            SavGUID = ReportUtilities.GetLastReportGUID();
                            ReportUtilities.Rpt_Usg_Str(conn, "", RptLns[7], ActRec, ref InvLnf, ref ScrSiz, ref GlobalValues.RptHdr);
                            ReportUtilities.Rpt_Wid_Orp(conn, "8,9", RptLns, GlobalValues.RptHdr, ref InvLnf, ref ScrSiz);
                            ReportUtilities.Rpt_Usg_Str(conn, "", RptLns[8], ActRec, ref InvLnf, ref ScrSiz, ref GlobalValues.RptHdr);
                            GlobalValues.RptHdr = ScrLnf + RptLns[8] + GlobalValues.CrtLnf;
                            // Ten rows cover cost types 0 to 9, and FldQty + 1 columns cover
                            // positions 0 to FldQty, so lookup position 0 is never written.
                            PrjBdg = new decimal[10, FldQty + 1];
                            PrjSch = new decimal[10, FldQty + 1];
                            ActBdg = new decimal[10, FldQty + 1];
                            PrjBil = new decimal[10, FldQty + 1];

                            // Posted costs for the job. The fields arrive as cstcde, csttyp,
                            // actprd, cstamt and postyr, so Period holds the cost type despite its
                            // name.
                            CstFld = "jobcst.cstcde,jobcst.csttyp,jobcst.actprd,jobcst.cstamt,jobcst.postyr";
                            CstFlt = "Select " + CstFld + " From jobcst Where jobcst.jobnum = " + JobNum.ToString() + " And jobcst.status = 1 order by jobcst.cstcde";
                            string[] cstInfo = new string[5+1];
                            RowData cstData = conn.ReadData(CstFlt);
                            foreach (string cstRow in cstData.GetFieldData())
                            {
                                cstInfo = cstRow.ConvertToStringArray();

                                CstKey = cstInfo[1].Str_Num_Val();
                                // Finds the code's position in MnuSch; a result of 0 means the
                                // code is not in the list and the row is skipped.
                                MnuPtr = NumberUtilities.MBNumber.Sch_Num_Cur(1, MnuSch, CstKey, FldQty);
                                if (MnuPtr > 0)
                                {
                                    Period = (int)cstInfo[2].Str_Num_Val();
                                    // Every posted amount adds to total cost, and only rows whose
                                    // period and year match the selection add to current cost. A
                                    // type outside 0 to 9 falls outside the grid and surfaces as
                                    // CustomErrorException through the general catch.
                                    PrjBdg[Period, MnuPtr] = PrjBdg[Period, MnuPtr] + cstInfo[4].Str_Num_Val();
                                    if (cstInfo[3].Str_Num_Val() == PostYr && cstInfo[5].Str_Num_Val() == RtrInf)
                                        PrjBil[Period, MnuPtr] = PrjBil[Period, MnuPtr] + cstInfo[4].Str_Num_Val();
                                }
                            }
                            // Budget lines carry nine budget columns after the cost code, in cost
                            // type order, so type CstPtr is read from budInfo[CstPtr + 1]. For
                            // example, type 1 reads budInfo[2], which is matbdg.
                            CstFld = "bdglin.cstcde";
                            CstFld = CstFld + "," + "bdglin.matbdg,bdglin.labbdg,bdglin.eqpbdg,bdglin.subbdg,bdglin.othbdg,bdglin.usrcs6,bdglin.usrcs7,bdglin.usrcs8,bdglin.usrcs9";
                            CstFlt = "Select " + CstFld + " From bdglin Where recnum = " + JobNum.ToString() + " order by bdglin.cstcde";
                            string[] budInfo = new string[10 + 1];

                            RowData budData = conn.ReadData(CstFlt);
                            foreach (string budRow in budData.GetFieldData())
                            {
                                budInfo = budRow.ConvertToStringArray();
                                    
                                CstKey = budInfo[1].Str_Num_Val();
                                MnuPtr = NumberUtilities.MBNumber.Sch_Num_Cur(1, MnuSch, CstKey, FldQty);
                                if (MnuPtr > 0) 
                                    for (CstPtr = 1; CstPtr <= 9; CstPtr++)
                                    {
                                        // The budget seeds both the original and the current
                                        // budget. Change-order lines below then add only to the
                                        // current budget.
                                        PrjSch[CstPtr, MnuPtr] = PrjSch[CstPtr, MnuPtr] + (budInfo[CstPtr + 1].Str_Num_Val());
                                        ActBdg[CstPtr, MnuPtr] = ActBdg[CstPtr, MnuPtr] + (budInfo[CstPtr + 1].Str_Num_Val());
                                    }
                            }

                            // Subcontract change-order lines for the job add their budget price to
                            // the current budget of their own cost type, using the same status
                            // rule as the change-order list.
                            PrmChgKey = "sbcgln.cstcde,sbcgln.csttyp,sbcgln.bdgprc";
                            CstFlt = "Select " + PrmChgKey + " From sbcgln,prmchg,sbcgln Inner Join prmchg On prmchg.recnum = sbcgln.recnum Where prmchg.jobnum = " + JobNum.ToString();
                            if (GlobalValues.RptCk1 == 0)
                                CstFlt = CstFlt + " And prmchg.status = 1";
                            else
                                CstFlt = CstFlt + " And prmchg.status < 5";
                            CstFlt = CstFlt + " order by sbcgln.cstcde";
                            string[] bdgInfo = new string[3 + 1];

                            RowData bdgData = conn.ReadData(CstFlt);
                            foreach (string bdgRow in bdgData.GetFieldData())
                            {
                                bdgInfo = bdgRow.ConvertToStringArray();
                                    
                                CstKey = bdgInfo[1].Str_Num_Val();
                                MnuPtr = NumberUtilities.MBNumber.Sch_Num_Cur(1, MnuSch, CstKey, FldQty);
                                if (MnuPtr > 0)
                                {
                                    CstPtr = (int)bdgInfo[2].Str_Num_Val();
                                    ActBdg[CstPtr, MnuPtr] = ActBdg[CstPtr, MnuPtr] + bdgInfo[3].Str_Num_Val();
                                }
                            }

                            // ColPrn holds the cost code whose number and name are already shown,
                            // so only the first printed type of a code carries them. It is reset
                            // after each code.
                            int ColPrn = 0;
                            for (MnuPtr = 1; MnuPtr <= FldQty; MnuPtr++)
                            {
                                for (CstPtr = 1; CstPtr <= 9; CstPtr++)
                                {
                                    // A type and code pair is printed only if at least one of its
                                    // four values is non-zero.
                                    if ((System.Math.Abs(PrjSch[CstPtr, MnuPtr]) > 0) || (System.Math.Abs(ActBdg[CstPtr, MnuPtr]) > 0) || (System.Math.Abs(PrjBil[CstPtr, MnuPtr]) > 0) || (System.Math.Abs(System.Convert.ToDouble(PrjBdg[CstPtr, MnuPtr])) > 0))
                                    {
                                        // Percent-complete formula for the printed row: 100 ×
                                        // total cost ÷ current budget, or 0 without a budget.
                                        // PrjCst computes the same value for the static cell, for
                                        // example 2,500 ÷ 10,000 gives 25.
                                        string PctCmp = "acrinv*prccmp" + GlobalValues.CHR164 + "IF(" + GlobalValues.CHR167 + "acrinv*curbud" + GlobalValues.CHR167 + ">0,(100*" + GlobalValues.CHR167 + "acrinv*ttlcst" + GlobalValues.CHR167 + ")/" + GlobalValues.CHR167 + "acrinv*curbud" + GlobalValues.CHR167 + ",0)";
                                        if (System.Math.Abs(ActBdg[CstPtr, MnuPtr]) > 0)
                                            PrjCst = (100 * PrjBdg[CstPtr, MnuPtr]) / ActBdg[CstPtr, MnuPtr];
                                        else
                                            PrjCst = 0;

                                        // Projected cost is the larger of total cost and current
                                        // budget; for example, cost 12,000 against budget 10,000
                                        // gives 12,000. Mertics holds the same value.
                                        PctCmp = PctCmp + GlobalValues.CHR177 + "acrinv*prjcst" + GlobalValues.CHR164 + "IF(" + GlobalValues.CHR167 + "acrinv*ttlcst" + GlobalValues.CHR167 + ">" + GlobalValues.CHR167 + "acrinv*curbud" + GlobalValues.CHR167 + "," + GlobalValues.CHR167 + "acrinv*ttlcst" + GlobalValues.CHR167 + "," + GlobalValues.CHR167 + "acrinv*curbud" + GlobalValues.CHR167 + ")";
                                        if (PrjBdg[CstPtr, MnuPtr] > ActBdg[CstPtr, MnuPtr])
                                            Mertics = PrjBdg[CstPtr, MnuPtr];
                                        else
                                            Mertics = ActBdg[CstPtr, MnuPtr];

                                        if (MnuPtr != ColPrn)
                                        {
                                            RfmFld[1] = MnuSch[MnuPtr].ToString("##############0.000");
                                            RfmFld[2] = MiddleMan.GetField(conn, "cstcde", "cdenme", MnuSch[MnuPtr].ToString());
                                            ColPrn = MnuPtr;
                                        }
                                        else
                                        {
                                            RfmFld[1] = "";
                                            RfmFld[2] = "";
                                        }
                                        RfmFld[3] = CstTyp[CstPtr];
                                        RfmFld[4] = PrjSch[CstPtr, MnuPtr].Str_Fmt_Num();
                                        RfmFld[5] = ActBdg[CstPtr, MnuPtr].Str_Fmt_Num();
                                        RfmFld[6] = PrjBil[CstPtr, MnuPtr].Str_Fmt_Num();
                                        RfmFld[7] = (Convert.ToDecimal(PrjBdg[CstPtr, MnuPtr])).Str_Fmt_Num();
                                        RfmFld[8] = PrjCst.Str_Fmt_Num();
                                        RfmFld[9] = Mertics.Str_Fmt_Num();
                                        // The row carries formulas for its computed columns. The
                                        // six GUIDs returned after it follow the column order
                                        // orgbud, curbud, curcsr, ttlcst, prccmp, prjcst.
                                        ReportUtilities.Rpt_Usg_Str(conn, "acrinv*cstcde,acrinv*cstdsc,acrinv*csttyp,acrinv*orgbud,acrinv*curbud,acrinv*curcsr,acrinv*ttlcst,acrinv*prccmp,acrinv*prjcst", RptLns[9], RfmFld, ref InvLnf, ref ScrSiz, ref GlobalValues.RptHdr, "acrinv*orgbud,acrinv*curbud,acrinv*curcsr,acrinv*ttlcst,acrinv*prccmp,acrinv*prjcst", PctCmp);
                                        PrntGUID = ReportUtilities.GetLastReportGUIDs(6);
                                        if (PrntGUID.Length > 0)
                                        {
                                            // Four GUIDs are appended to their type's fragments,
                                            // the fifth (percent complete) is read and discarded,
                                            // and the sixth feeds the projected cost fragment.
                                            TTLOrgBud[CstPtr] = TTLOrgBud[CstPtr] + "+" + GlobalValues.CHR167 + MBString.Str_Nxt_Stx(ref PrntGUID, ",") + GlobalValues.CHR167;
                                            TTLCurBud[CstPtr] = TTLCurBud[CstPtr] + "+" + GlobalValues.CHR167 + MBString.Str_Nxt_Stx(ref PrntGUID, ",") + GlobalValues.CHR167;
                                            TTLCurChg[CstPtr] = TTLCurChg[CstPtr] + "+" + GlobalValues.CHR167 + MBString.Str_Nxt_Stx(ref PrntGUID, ",") + GlobalValues.CHR167;
                                            TTLTTLCst[CstPtr] = TTLTTLCst[CstPtr] + "+" + GlobalValues.CHR167 + MBString.Str_Nxt_Stx(ref PrntGUID, ",") + GlobalValues.CHR167;
                                            MBString.Str_Nxt_Stx(ref PrntGUID, ",");
                                            TTLPrjCst[CstPtr] = TTLPrjCst[CstPtr] + "+" + GlobalValues.CHR167 + MBString.Str_Nxt_Stx(ref PrntGUID, ",") + GlobalValues.CHR167;
                                        }
                                        // Attaches drill-downs to this row: the cost code cell,
                                        // the current budget cell, the current cost cell limited
                                        // to the selected period and year, and the total cost cell
                                        // without that limit.
                                        RpwFld = ReportUtilities.GetBottomDetailRows(RptLns[9] + GlobalValues.CrtLnf, InvLnf, ref PrntFmt);
                                        ReportUtilities.CodedReportMiracleWorker(RptLns[9], RpwFld, mDrillDownController, ref PrntFmt, "cstcde.recnum", "acrinv*cstcde", "", "", true);
                                        // The current budget filter adds a status condition only
                                        // when RptCk1 is 0; otherwise no status condition is
                                        // added.
                                        PrmChgKey = "bdglin.recnum = " + JobNum.ToString() + " And bdglin.cstcde = " + MnuSch[MnuPtr].ToString() + " And sbcgln.csttyp = " + CstPtr.ToString();
                                        if (GlobalValues.RptCk1 == 0)
                                            PrmChgKey = PrmChgKey + " And prmchg.status = 1";

                                        ReportUtilities.CodedReportMiracleWorker(RptLns[9], RpwFld, mDrillDownController, ref PrntFmt, "", "acrinv*curbud", "70000001.RPF", PrmChgKey, true);
                                        PrmChgKey = "jobcst.jobnum = " + JobNum.ToString() + " And jobcst.status = 1 and jobcst.cstcde = " + MnuSch[MnuPtr].ToString() + " And jobcst.csttyp = " + CstPtr.ToString() + " And jobcst.actprd = " + PostYr.ToString() + " And jobcst.postyr = " + RtrInf.ToString();
                                        ReportUtilities.CodedReportMiracleWorker(RptLns[9], RpwFld, mDrillDownController, ref PrntFmt, "", "acrinv*curcsr", "06010221.RPF", PrmChgKey, true);
                                        PrmChgKey = "jobcst.jobnum = " + JobNum.ToString() + " And jobcst.status = 1 and jobcst.cstcde = " + MnuSch[MnuPtr].ToString() + " And jobcst.csttyp = " + CstPtr.ToString();
                                        ReportUtilities.CodedReportMiracleWorker(RptLns[9], RpwFld, mDrillDownController, ref PrntFmt, "", "acrinv*ttlcst", "06010221.RPF", PrmChgKey, true);
                                        // Per-type totals add only pairs that were printed, so the
                                        // summary matches the detail rows.
                                        OrgBudTTL[CstPtr] = OrgBudTTL[CstPtr] + PrjSch[CstPtr, MnuPtr];
                                        CurBudTTL[CstPtr] = CurBudTTL[CstPtr] + ActBdg[CstPtr, MnuPtr];
                                        CurChgTTL[CstPtr] = CurChgTTL[CstPtr] + PrjBil[CstPtr, MnuPtr];
                                        TTLBudTTL[CstPtr] = TTLBudTTL[CstPtr] + PrjBdg[CstPtr, MnuPtr];
                                        PrjCstTTL[CstPtr] = PrjCstTTL[CstPtr] + Mertics;
                                    }
                                }

                                ColPrn = 0;
                            }
                            ReportUtilities.Rpt_Usg_Str(conn, "", RptLns[10], ActRec, ref InvLnf, ref ScrSiz, ref GlobalValues.RptHdr);
                            ReportUtilities.Rpt_Wid_Orp(conn, "11,12", RptLns, GlobalValues.RptHdr, ref InvLnf, ref ScrSiz);
                            ReportUtilities.Rpt_Usg_Str(conn, "", RptLns[11], ActRec, ref InvLnf, ref ScrSiz, ref GlobalValues.RptHdr);

                            // Invoices for the job with status below 5. The Canada version reads
                            // subttl in place of invttl as the invoice total.
                            PrmChgKey = "acrinv.recnum,acrinv.actper,acrinv.invttl,acrinv.amtpad,acrinv.dsctkn,acrinv.postyr";
                            if (GlobalValues.IsCanadaVersion)
                                PrmChgKey = PrmChgKey.Replace("acrinv.invttl", "acrinv.subttl");
                            CstFlt = "Select " + PrmChgKey + " From acrinv Where jobnum = " + JobNum.ToString() + " And status < 5";

                            string[] invInfo = new string[6+1];
                            decimal CurBil = 0;
                            decimal CurCrv = 0;
                            decimal JTDBil = 0;
                            decimal JTDCrv = 0;
                            decimal JTDDue = 0;

                            RowData invData = conn.ReadData(CstFlt);
                            foreach (string invRow in invData.GetFieldData())
                            {
                                invInfo = invRow.ConvertToStringArray();
                                    
                                // For each invoice, billed to date adds the total, received to
                                // date adds paid plus discount, and due adds the total less both.
                                // For example, 1,000 with 600 paid and 20 discount gives 620
                                // received and 380 due.
                                ToDat = (int)invInfo[2].Str_Num_Val();
                                // Current billing counts only invoices posted in the selected
                                // period and year.
                                if (ToDat == PostYr && invInfo[6].Str_Num_Val() == RtrInf)
                                    CurBil = CurBil + invInfo[3].Str_Num_Val();
                                JTDBil = JTDBil + invInfo[3].Str_Num_Val();
                                JTDDue = JTDDue + invInfo[3].Str_Num_Val() - invInfo[4].Str_Num_Val() - invInfo[5].Str_Num_Val();
                                JTDCrv = JTDCrv + invInfo[4].Str_Num_Val() + invInfo[5].Str_Num_Val();
                                PrmChgKey = "acrpmt.actper,acrpmt.amount,acrpmt.dsctkn,acrpmt.aplcrd,acrpmt.postyr";
                                // Each invoice's payments add amount, discount and applied credit
                                // to current receipts when their period and year match the
                                // selection.
                                CstFlt = "Select " + PrmChgKey + " From acrpmt Where recnum = " + (invInfo[1].Str_Num_Val()).ToString();

                                string[] pmtInfo = new string[5+1];
                                RowData pmtData = conn.ReadData(CstFlt);
                                foreach (string pmtRow in pmtData.GetFieldData())
                                {
                                    pmtInfo = pmtRow.ConvertToStringArray();
                                        
                                    ToDat = (int)pmtInfo[1].Str_Num_Val();
                                    if (ToDat == PostYr && pmtInfo[5].Str_Num_Val() == RtrInf)
                                        CurCrv = CurCrv + pmtInfo[2].Str_Num_Val() + pmtInfo[3].Str_Num_Val() + pmtInfo[4].Str_Num_Val();
                                }
                            }

                            RfmFld[1] = CurBil.Str_Fmt_Num();
                            RfmFld[2] = CurCrv.Str_Fmt_Num();
                            RfmFld[3] = JTDBil.Str_Fmt_Num();
                            RfmFld[4] = JTDCrv.Str_Fmt_Num();
                            RfmFld[5] = JTDDue.Str_Fmt_Num();
                            ReportUtilities.Rpt_Usg_Str(conn, "acrinv*curbil,acrinv*currcv,acrinv*jtdbil,acrinv*jtdrcv,acrinv*jtddue", RptLns[12], RfmFld, ref InvLnf, ref ScrSiz, ref GlobalValues.RptHdr);

                            ReportUtilities.Rpt_Usg_Str(conn, "", RptLns[13], ActRec, ref InvLnf, ref ScrSiz, ref GlobalValues.RptHdr);

                            // Fresh grand totals for this job.
                            TTLs = new decimal[8];
                            // The list passed depends on whether the sixth cost type name begins
                            // with USER: it repeats template 16 five times in that case and nine
                            // times otherwise.
                            if (CstTyp[6].ToUpper().StartsWith("USER"))
                                ReportUtilities.Rpt_Wid_Orp(conn, "14,15,16,16,16,16,16,17,18,19,20", RptLns, GlobalValues.RptHdr, ref InvLnf, ref ScrSiz);
                                else
                                    ReportUtilities.Rpt_Wid_Orp(conn, "14,15,16,16,16,16,16,16,16,16,16,17,18,19,20", RptLns, GlobalValues.RptHdr, ref InvLnf, ref ScrSiz);
                            ReportUtilities.Rpt_Usg_Str(conn, "", RptLns[14], ActRec, ref InvLnf, ref ScrSiz, ref GlobalValues.RptHdr, PageObject.eRowType.ColumnHeader);
                            ReportUtilities.Rpt_Usg_Str(conn, "", RptLns[15], ActRec, ref InvLnf, ref ScrSiz, ref GlobalValues.RptHdr);
                            // Summary by cost type. Types 1 to 5 always print, while types 6 to 9
                            // print only when their original budget, current budget, current cost
                            // or projected cost total is non-zero. RtnVal at -1 marks a printable
                            // row.
                            for (CstPtr = 1; CstPtr <= 9; CstPtr++)
                            {
                                // Percent complete for the type is 100 × total cost ÷ current
                                // budget, or 0 when there is no current budget.
                                if (System.Math.Abs(CurBudTTL[CstPtr]) > 0)
                                    PrjCst = (100 * TTLBudTTL[CstPtr]) / CurBudTTL[CstPtr];
                                else
                                    PrjCst = 0;
                                RtnVal = 0;
                                if (CstPtr > 5)
                                {
                                    if ((OrgBudTTL[CstPtr] != 0) || (CurBudTTL[CstPtr] != 0) || (CurChgTTL[CstPtr] != 0) || (PrjCstTTL[CstPtr] != 0))
                                        RtnVal = -1;
                                }
                                else
                                    RtnVal = -1;
                                if (RtnVal == -1)
                                {
                                    RfmFld[1] = CstTyp[CstPtr];
                                    RfmFld[2] = OrgBudTTL[CstPtr].Str_Fmt_Num();
                                    RfmFld[3] = CurBudTTL[CstPtr].Str_Fmt_Num();
                                    RfmFld[4] = CurChgTTL[CstPtr].Str_Fmt_Num();
                                    RfmFld[5] = TTLBudTTL[CstPtr].Str_Fmt_Num();
                                    RfmFld[6] = PrjCst.Str_Fmt_Num();
                                    RfmFld[7] = PrjCstTTL[CstPtr].Str_Fmt_Num();
                                    ColFld = "acrinv*csttyp,acrinv*orgbud,acrinv*curbud,acrinv*curcst,acrinv*ttlcst,acrinv*prccmp,acrinv*prjcst";
                                    // Each computed summary cell sums the detail GUIDs collected
                                    // for this type. Percent complete is recomputed from the row's
                                    // own cells, not summed.
                                    CstFld = "acrinv*orgbud" + GlobalValues.CHR164 + TTLOrgBud[CstPtr];
                                    CstFld = CstFld + GlobalValues.CHR177 + "acrinv*curbud" + GlobalValues.CHR164 + TTLCurBud[CstPtr];
                                    CstFld = CstFld + GlobalValues.CHR177 + "acrinv*curcst" + GlobalValues.CHR164 + TTLCurChg[CstPtr];
                                    CstFld = CstFld + GlobalValues.CHR177 + "acrinv*ttlcst" + GlobalValues.CHR164 + TTLTTLCst[CstPtr];
                                    CstFld = CstFld + GlobalValues.CHR177 + "acrinv*prccmp" + GlobalValues.CHR164 + "IF(" + GlobalValues.CHR167 + "acrinv*curbud" + GlobalValues.CHR167 + ">0,(100*" + GlobalValues.CHR167 + "acrinv*ttlcst" + GlobalValues.CHR167 + ")/" + GlobalValues.CHR167 + "acrinv*curbud" + GlobalValues.CHR167 + ",0)";
                                    CstFld = CstFld + GlobalValues.CHR177 + "acrinv*prjcst" + GlobalValues.CHR164 + TTLPrjCst[CstPtr];
                                    ReportUtilities.Rpt_Usg_Str(conn, ColFld, RptLns[16], RfmFld, ref InvLnf, ref ScrSiz, ref GlobalValues.RptHdr, "acrinv*orgbud,acrinv*curbud,acrinv*curcst,acrinv*ttlcst,acrinv*prccmp,acrinv*prjcst", CstFld);
                                    // Slot 5 is skipped here because it holds the percentage
                                    // computed from slots 2 and 4 after the loop.
                                    TTLs[1] = TTLs[1] + OrgBudTTL[CstPtr];
                                    TTLs[2] = TTLs[2] + CurBudTTL[CstPtr];
                                    TTLs[3] = TTLs[3] + CurChgTTL[CstPtr];
                                    TTLs[4] = TTLs[4] + TTLBudTTL[CstPtr];
                                    TTLs[6] = TTLs[6] + PrjCstTTL[CstPtr];
                                }
                            }
                            ReportUtilities.Rpt_Usg_Str(conn, "", RptLns[17], ActRec, ref InvLnf, ref ScrSiz, ref GlobalValues.RptHdr);
                            // Overall percent complete, for example 40,000 cost on an 80,000
                            // budget gives 50.
                            if (System.Math.Abs(TTLs[2]) > 0)
                                TTLs[5] = (100 * TTLs[4]) / TTLs[2];
                            else
                                TTLs[5] = 0;
                            RfmFld[1] = TTLs[1].Str_Fmt_Num();
                            RfmFld[2] = TTLs[2].Str_Fmt_Num();
                            RfmFld[3] = TTLs[3].Str_Fmt_Num();
                            RfmFld[4] = TTLs[4].Str_Fmt_Num();
                            RfmFld[5] = TTLs[5].Str_Fmt_Num();
                            RfmFld[6] = TTLs[6].Str_Fmt_Num();
                            PrmChgKey = "acrinv*prccmp" + GlobalValues.CHR164 + "IF(" + GlobalValues.CHR167 + "acrinv*curbud" + GlobalValues.CHR167 + ">0,(100*" + GlobalValues.CHR167 + "acrinv*ttlcst" + GlobalValues.CHR167 + ")/" + GlobalValues.CHR167 + "acrinv*curbud" + GlobalValues.CHR167 + ",0)";
                            ReportUtilities.Rpt_Usg_Str(conn, "acrinv*orgbud,acrinv*curbud,acrinv*curcst,acrinv*ttlcst,acrinv*prccmp,acrinv*prjcst", RptLns[18], RfmFld, ref InvLnf, ref ScrSiz, ref GlobalValues.RptHdr, "acrinv*curbud,acrinv*ttlcst,acrinv*prccmp,acrinv*prjcst", PrmChgKey, PageObject.eRowType.TotalLine);
                            // The total row's GUID is used twice: the projected cost line refers
                            // to it, and the gross profit formula subtracts it.
                            PrntGUID = ReportUtilities.GetLastReportGUID();
                            RfmFld[1] = TTLs[6].Str_Fmt_Num();
                            ChgGUID = "+" + GlobalValues.CHR167 + PrntGUID + GlobalValues.CHR167;
                            ReportUtilities.Rpt_Usg_Str(conn, "acrinv*prjcst", RptLns[19], RfmFld, ref InvLnf, ref ScrSiz, ref GlobalValues.RptHdr, "acrinv*prjcst", ChgGUID);
                            // Gross profit is the revised contract less total projected cost, for
                            // example 103,000 − 95,000 = 8,000. Its formula subtracts the total
                            // row cell from the saved revised-contract cell.
                            RfmFld[1] = (ContrAmt - TTLs[6]).Str_Fmt_Num();
                            PrmChgKey = "acrinv*grspft" + GlobalValues.CHR164 + GlobalValues.CHR167 + SavGUID + GlobalValues.CHR167 + "-" + GlobalValues.CHR167 + PrntGUID + GlobalValues.CHR167;
                            ReportUtilities.Rpt_Usg_Str(conn, "acrinv*grspft", RptLns[20], RfmFld, ref InvLnf, ref ScrSiz, ref GlobalValues.RptHdr, "acrinv*grspft", PrmChgKey);

                            // Closes the job's section. ScrSiz is cleared here and reset from
                            // ScrRec at the start of the next job.
                            ReportUtilities.Rpt_End_Rpt(conn, ref InvLnf);
                            ActRec = new string[ActRec.GetUpperBound(0) + 1];
                            ScrSiz = 0;
                        }
                        
                    }
                    // Puts back the user's data fields that were replaced before the job query.
                    ReportObjects.DataField1[1] = SortFld;
                    ReportObjects.DataField2[1] = InvLnfLab;
                    return;
                }
                
                
                catch (CustomErrorException ex)
                {
                    Sage.Diagnostics.Log.Exception(ex);
                    throw ex;
                }
                catch (NoRecordsFoundException ex)
                {
                    Sage.Diagnostics.Log.Exception(ex);
                    throw ex;
                }
                catch (Exception ex)
                {
                    Sage.Diagnostics.Log.Exception(ex);
                    throw new CustomErrorException("Error in Rpt06010247. " + ex.Message);
                }

            }
            
        }
    }
}
