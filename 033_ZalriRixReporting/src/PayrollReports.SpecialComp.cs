/*
 * Produces a state's special workers' comp report for PA, WY or WA. Public entry points pass a
 * state code and an optional Controller to Special_Comp_Reports. It loads all comp codes from
 * wkrcmp and reads the payroll checks matching the selection. For each check it sums tmcdln cmpgrs
 * and cmpwge per code whose wkrcmp state is the requested one, and prices the wages with the
 * code's rate and modifiers. Each check with matching lines prints a header and one line per code,
 * while per-code and grand totals feed the closing summary. RowHeader and Column are passed by ref
 * through every print call, and mController carries the Controller to CodedReportMiracleWorker.
 */
using System;
using ZalriRix.Foundation;
using ZalriRix.DataAccess;
using ZalriRix.ReportManager;
using ZalriRix.DateUtilities;
using ZalriRix.FileUtilities;
using ZalriRix.StringUtilities;
using ZalriRix.DrillDown;
using ZalriRix.NumberUtilities;
using ZalriRix.PrintingUtilities;

namespace ZalriRix.Reporting
{
    public partial class PayrollReports
    {
        /// <summary>
        /// PA report with no controller; null reaches mController.
        /// </summary>
        public static void Rpt05010587(string[] RptLns)
        {
            Special_Comp_Reports(RptLns, "PA", null);
        }

        /// <summary>
        /// PA report with a Controller, kept in mController for the CodedReportMiracleWorker calls.
        /// </summary>
        public static void Rpt05010587(string[] RptLns, Controller Controller)
        {
            Special_Comp_Reports(RptLns, "PA", Controller);
        }

        /// <summary>
        /// WY report with no controller.
        /// </summary>
        public static void Rpt05010599(string[] RptLns)
        {
            Special_Comp_Reports(RptLns, "WY", null);
        }

        /// <summary>
        /// WY report with a Controller for the CodedReportMiracleWorker calls.
        /// </summary>
        public static void Rpt05010599(string[] RptLns, Controller Controller)
        {
            Special_Comp_Reports(RptLns, "WY", Controller);
        }

        // A state's special comp report, run from a schedule. Which state is not written anywhere:
        // Washington ("WA") is taken from its number, between Pennsylvania's and Wyoming's.
        public static void Rpt05010593(string[] RptLns)
        {
            Special_Comp_Reports(RptLns, "WA", null);
        }

        /// <summary>
        /// Overload with no controller; it passes null.
        /// </summary>
        private static void Special_Comp_Reports(string[] RptLns, string strState)
        {
            Special_Comp_Reports(RptLns, strState, null);
        }

        /// <summary>
        /// strState must be uppercase, because it is compared with the uppercased wkrcmp.taxste of
        /// each line's code.
        /// </summary>
        private static void Special_Comp_Reports(string[] RptLns, string strState, Controller Controller)
        {
            string SQLStatement = string.Empty;
            string Temp = string.Empty;
            int WkrCnt = 0;
            string RowHeader = string.Empty;
            string RowDataBuf = string.Empty;
            int Column = 0;
            string NxtRow = string.Empty;
            int MaxCol = 0;
            string Fld = string.Empty;
            string Whr = string.Empty;
            string Emp_File = string.Empty;
            string Emp_Lst = string.Empty;
            string Emp_Fst = string.Empty;
            string Emp_Mid = string.Empty;
            string Emp_City = string.Empty;
            string Emp_Inf = string.Empty;
            // Job bounds come from selection 4 and cmpcde bounds from selection 5; both bounds
            // zero means no filter on that value.
            decimal QryJob = decimal.Zero;
            decimal QryJbAsc = decimal.Zero;
            decimal QryCost = decimal.Zero;
            decimal QryCostAsc = decimal.Zero;
            string QryState = string.Empty;
            string WageData = string.Empty;
            decimal WrkRec = decimal.Zero;
            int WrkCls = 0;
            int CmpIdx = 0;
            decimal WrkGrs = decimal.Zero;
            decimal WrkWge = decimal.Zero;
            string Emp_Nme = string.Empty;
            int EmpDn = 0;
            int PdsDn = 0;
            string TxaSte = string.Empty;
            decimal GraWge = decimal.Zero;
            decimal SubWge = decimal.Zero;
            decimal ModWge = decimal.Zero;
            decimal CmpRte = decimal.Zero;
            decimal ExpMod = decimal.Zero;
            decimal AddMod = decimal.Zero;
            decimal RptTtl = decimal.Zero;
            decimal CmpTtl = decimal.Zero;
            string TotalHold = string.Empty;
            int TotalDown = 0;
            string StrDn = string.Empty;
            string RowArray = string.Empty;
            string[] Lp_Fld = new string[11];
            string[] Pt_Dta;
            int[] WrkNum;
            // The Ttl arrays hold report totals per code, with index 0 as the grand total. The Emp
            // arrays hold one check's figures per code and are renewed for every check.
            decimal[] TtlCmp;
            decimal[] TtlGrs;
            decimal[] TtlWge;
            decimal[] EmpCmp;
            decimal[] EmpGrs;
            decimal[] EmpWge;
            string GrpPrn = string.Empty;
            decimal WrkDn = decimal.Zero;
            string BotLst = string.Empty;
            int BotLstRows = 0;
            // mController is set before any printing, so the detail calls below see this run's
            // Controller.
            mController = Controller;

            // The selection is saved here and put back after the report prints.
            string hold =  GlobalValues.RepSel;
            try
            {
                using(NorveTor.SQL.Connection cnn = DatabaseConnection.singleton.Database.CreateConnection())
                {
                    //GRAB QUERY PARAMETERS
                    QryJbAsc = MBString.Str_Num_Val(ReportObjects.Selection1[4]);
                    QryJob = MBString.Str_Num_Val(ReportObjects.Selection2[4]);
                    // A job start with no end selects that single job. Otherwise a filled job
                    // selection must use Between, and so must a filled cost selection; the
                    // single-job case skips the job's Between check.
                    if (QryJbAsc > decimal.Zero && QryJob == decimal.Zero)
                    {
                        QryJob = QryJbAsc;
                    }
                    else if (ReportObjects.WhereType[4] != "Between" && ReportObjects.Selection1[4].Length > 0)
                    {
                        PrintingStopLight.IsRed = true;

                        throw new CustomErrorException("The Job needs to be set to 'Between'");
                    }
                    if (ReportObjects.WhereType[5] != "Between" && ReportObjects.Selection1[5].Length > 0)
                    {
                        PrintingStopLight.IsRed = true;
                        throw new CustomErrorException("The Cost Code needs to be set to 'Between'");
                    }
                    QryState = strState;


                    //LOAD COMPENSATION CODES
                    Fld = "wkrcmp.recnum";
                    SQLStatement = "Select " + Fld + " from wkrcmp";
                    string[] rowData;

                    RowData rowData_CompensationCodes = ZalriRix.DataAccess.MiddleMan_Extensions.ReadData(cnn, SQLStatement);
                    System.Collections.Generic.List<string> compensationCodes = rowData_CompensationCodes.GetFieldData();
                    WkrCnt = compensationCodes.Count;
                    // Sized one larger so the codes sit at 1..WkrCnt, and index 0 of the Ttl
                    // arrays is free for grand totals.
                    WrkNum   = new int[WkrCnt + 1];
                    TtlCmp = new decimal[WkrCnt + 1];
                    TtlGrs = new decimal[WkrCnt + 1];
                    TtlWge = new decimal[WkrCnt + 1];
                    EmpCmp = new decimal[WkrCnt + 1];
                    EmpWge = new decimal[WkrCnt + 1];
                    EmpGrs = new decimal[WkrCnt + 1];

                    // WkrCnt is recounted while loading and ends equal to the number of codes
                    // stored; each recnum is cast to int.
                    WkrCnt = 0;
                    rowData = new string[2];
                    foreach(string row in compensationCodes)
                    {
                        rowData = row.ConvertToStringArray();
                        WkrCnt++;
                        WrkNum[WkrCnt] = (int)MBString.Str_Num_Val(rowData[1]);
                    }

                    //GET COLUMN HEADINGS
                    GlobalValues.RptHdr = GlobalValues.ResetReportHdr;
                    RowHeader = GlobalValues.RptHdr;
                    RowDataBuf = GlobalValues.RptHdr;
                    while (RowDataBuf.Length > 0)
                    {
                        Column = (int)(Column + MBString.Str_Num_Val(MBString.Str_Nxt_Str(3, ref RowDataBuf, "\t")));
                        NxtRow = MBString.Str_Nxt_Str(2, ref RowDataBuf, GlobalValues.CrtLnf);
                    }
                    MaxCol = Column;


                    //DEFINE PAYROLL QUERY

                    Fld = "payrec.empnum,payrec.recnum,payrec.chknum,payrec.payprd,payrec.taxste,payrec.salary,payrec.grspay";
                    Temp = GlobalValues.RepSel;
                    // The where clause covers empnum, payprd and chkdte. Rpt_Whr_Rpt may change
                    // GlobalValues.RepSel, so it is put back from Temp.
                    ReportUtilities.Rpt_Whr_Rpt(cnn, "payrec.empnum,payrec.payprd,payrec.chkdte", ref Whr);
                    GlobalValues.RepSel = Temp;
                    // Every check in the selected range is read, and no annual wage maximum
                    // applies.
                    Temp = "Select " + Fld + " from payrec Where payrec.status Between 2 and 3 And payrec.paytyp <> 5";
                    SQLStatement = ReportUtilities.BuildNewQuery(Temp,Whr," Order By payrec.empnum, payrec.recnum");

                    Fld = "payrec.empnum,payrec.recnum,payrec.chknum,payrec.payprd,payrec.status,payrec.taxste,payrec.salary,payrec.grspay";
                    Fld = Fld + ",wkrcmp.recnum,payded.maxtyp,payded.taxste";
                    Fld = Fld + ",tmcdln.cmpcde,tmcdln.jobnum,tmcdln.cmpgrs,tmcdln.cmpwge";
                    Fld = Fld + ",wkrcmp.taxste,employ.wrkcmp,employ.fstnme,employ.midini,employ.lstnme,wkrcmp.cdenme,wkrcmp.expmod,wkrcmp.addmod";
                    Temp = StandardReports.Rpt_Fld_Clc();
                    Whr = StandardReports.Rpt_Whr_Fld();
                    Fld += Temp + Whr;
                    // Fld is only checked by Rpt_Chk_Scr; a -1 ends the report with the stop flag
                    // set and no exception.
                    if (StandardReports.Rpt_Chk_Scr(ref Fld) == -1)
                    {
                        PrintingStopLight.IsRed = true;
                        return;
                    }



                    //LOAD PARAMETERS
                    QryCostAsc = MBString.Str_Num_Val(ReportObjects.Selection1[5]);
                    QryCost = MBString.Str_Num_Val(ReportObjects.Selection2[5]);
                    // RowDataBuf receives the returned field list, and EmpDn counts its fields.
                    RowData rowData_TimecardLines = ZalriRix.DataAccess.MiddleMan_Extensions.ReadData(cnn, SQLStatement, false, out RowDataBuf, false, false);
                    System.Collections.Generic.List<string> timecardLines = rowData_TimecardLines.GetFieldData();
                    PdsDn  = timecardLines.Count;
                    EmpDn  = MBString.Str_Ins_Cnt(RowDataBuf, ",") + 1;
                    Pt_Dta = new string[EmpDn + 1];

                    if (PdsDn == 0)
                    {
                        PrintingStopLight.IsRed = true;
                        throw new NoRecordsFoundException();
                    }

                    // Each payroll check is priced on its own; nothing is grouped by employee.
                    foreach(string timecard in timecardLines)
                    {
                        Pt_Dta = timecard.ConvertToStringArray();
                        // DoEvents lets the window handle pending messages, and a stop flag set
                        // during them returns before the rest prints.
                        System.Windows.Forms.Application.DoEvents();
                        if (PrintingStopLight.IsRed)
                        {
                            return;
                        }
                        // Pt_Dta follows the query's field order: [1] empnum, [2] recnum, [3]
                        // chknum, [4] payprd.
                        WrkRec  = MBString.Str_Num_Val(Pt_Dta[1]);
                        WrkDn   = MBString.Str_Num_Val(Pt_Dta[2]);
                        WrkGrs  = MBString.Str_Num_Val(Pt_Dta[6]);
                        WrkWge  = MBString.Str_Num_Val(Pt_Dta[7]);
                        Emp_Inf = Pt_Dta[5].Trim().ToUpper();
                        GraWge  = decimal.Zero;
                        SQLStatement = "Select tmcdln.cmpcde,tmcdln.jobnum,tmcdln.cmpgrs,tmcdln.cmpwge";
                        // The check's tmcdln lines share its recnum. Columns of row: [1] cmpcde,
                        // [2] jobnum, [3] cmpgrs, [4] cmpwge.
                        SQLStatement += " from tmcdLn Where recnum = " + WrkDn.ToString();
                        int Tcl = 0;
                        // Per-check arrays are renewed here, and Tcl turns -1 once any line
                        // counts.
                        EmpCmp = new decimal [WkrCnt + 1];
                        EmpWge = new decimal[WkrCnt + 1];
                        EmpGrs = new decimal[WkrCnt + 1];
                        string[] row = new string[5];
                        bool log = true;
                        RowData rowData_TimecardLine = ZalriRix.DataAccess.MiddleMan_Extensions.ReadData(cnn, SQLStatement, false, log);
                        System.Collections.Generic.List<string> FoundRows = rowData_TimecardLine.GetFieldData();
                        foreach (string FoundRow in FoundRows)
                        {
                            row = FoundRow.ConvertToStringArray();
                            decimal CmpCde = MBString.Str_Num_Val(row[1]);
                            decimal JobNum = MBString.Str_Num_Val(row[2]);
                            if (CmpCde > decimal.Zero)
                            {
                                // && binds tighter than ||, so each test reads as within the
                                // range, or both bounds zero. The cost range is tested against
                                // cmpcde.
                                if (JobNum >= QryJbAsc && JobNum <= QryJob || QryJbAsc == decimal.Zero && QryJob == decimal.Zero)
                                {
                                    if (CmpCde >= QryCostAsc && CmpCde <= QryCost || QryCostAsc == decimal.Zero && QryCost == decimal.Zero)
                                    {
                                        TxaSte = MiddleMan.GetField(cnn, "wkrcmp", "taxste", CmpCde.ToString(), "recnum");
                                        WrkCls = (int)CmpCde;
                                        // A code missing from WrkNum stops the report, while a
                                        // code from another state is skipped silently.
                                        CmpIdx = MBNumber.Sch_Num_Lng(0, WrkNum, WrkCls, WrkNum.GetUpperBound(0));
                                        if (CmpIdx > 0)
                                        {
                                            // TxaSte is uppercased before comparing but not
                                            // trimmed.
                                            if (TxaSte.ToUpper() == QryState)
                                            {
                                                Tcl = -1;
                                                EmpGrs[CmpIdx] += MBString.Str_Num_Val(row[3]);
                                                EmpWge[CmpIdx] += MBString.Str_Num_Val(row[4]);
                                                GraWge += MBString.Str_Num_Val(row[3]);
                                                Fld = "pctrte,expmod,addmod";
                                                StrDn = MiddleMan.GetField(cnn, "wkrcmp", Fld, CmpCde.ToString(), "recnum");
                                                CmpRte = MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref StrDn, "\t"));
                                                ExpMod = MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref StrDn, "\t"));
                                                AddMod = MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref StrDn, "\t"));
                                                // The premium is recomputed from the code's running
                                                // cmpwge on this check and assigned, not added, so
                                                // several lines with one code give one premium
                                                // rounded once. Example: lines of 300 and 200 at
                                                // pctrte 3 give 9.00, then 15.00 on 500.
                                                SubWge = MBNumber.Rnd_Num((CmpRte * EmpWge[CmpIdx]) / 100, 2);
                                                // A positive expmod multiplies the premium, then a
                                                // positive addmod multiplies again, each rounded to
                                                // 2 places; addmod alone has no effect. Example:
                                                // 15.00 × 1.2 = 18.00, × 1.1 = 19.80.
                                                if (ExpMod > decimal.Zero)
                                                {
                                                    if (AddMod > decimal.Zero)
                                                    {
                                                        ModWge = MBNumber.Rnd_Num(ExpMod * SubWge, 2);
                                                        SubWge = MBNumber.Rnd_Num(AddMod * ModWge, 2);
                                                    }
                                                    else
                                                    {
                                                        SubWge = MBNumber.Rnd_Num(ExpMod * SubWge, 2);
                                                    }
                                                }
                                                EmpCmp[CmpIdx] = SubWge;
                                            }
                                        }
                                        else
                                        {
                                            PrintingStopLight.IsRed = true;
                                            throw new CustomErrorException("Warning: Missing compensation code#" + CmpCde.ToString() + ". Enter this comp code and re-run report.");
                                        }
                                    }
                                }
                            }
                        }

                        //LOAD COMP TABLE DATA
                        if (Tcl != 0)
                        {
                            // A nonzero RptCk1 suppresses detail output, while the totals below
                            // still gather.
                            if (GlobalValues.RptCk1 == 0)
                            {
                                // The check header carries recnum, chknum, payprd and the employee
                                // name, with the middle initial left out when empty.
                                Lp_Fld[1] = Pt_Dta[2];
                                Lp_Fld[2] = Pt_Dta[3];
                                Lp_Fld[3] = Pt_Dta[4];

                                //GET EMPLOYEE NAME
                                Fld = "fstnme,midini,lstnme";
                                Emp_File = MiddleMan.GetField(cnn, "employ", Fld, WrkRec.ToString(), "recnum");
                                Emp_Fst = MBString.Str_Nxt_Str(1, ref Emp_File, "\t");
                                Emp_Mid = MBString.Str_Nxt_Str(1, ref Emp_File, "\t");
                                Emp_Lst = MBString.Str_Nxt_Str(1, ref Emp_File, "\t");
                                if (Emp_Mid == "")
                                {
                                    Emp_Nme = Emp_Fst + " " + Emp_Lst;
                                }
                                else
                                {
                                    Emp_Nme = Emp_Fst + " " + Emp_Mid + " " + Emp_Lst;
                                }
                                Lp_Fld[4] = Emp_Nme;

                                ReportUtilities.Rpt_Wid_Orp(cnn, "1,2", RptLns, GlobalValues.RptHdr, ref RowHeader, ref Column);
                                ReportUtilities.Rpt_Usg_Str(cnn, "payrec.recnum,payrec.chknum,payrec.payprd,payrec*empnme", RptLns[1], Lp_Fld, ref RowHeader, ref Column, ref GlobalValues.RptHdr);


                                // After a detail line prints, the rows it added are taken from
                                // RowHeader and handed with mController to
                                // CodedReportMiracleWorker; the code lines also pass wkrcmp.recnum
                                // and payrec*cmpnme.
                                BotLst = ReportUtilities.GetBottomDetailRows(RptLns[1] + GlobalValues.CrtLnf, RowHeader, ref BotLstRows);
                                ReportUtilities.CodedReportMiracleWorker(RptLns[1], BotLst, mController, ref BotLstRows, "", "", "", "", false);
                            }

                            // Codes with any gross or subject wage on this check print, and their
                            // figures add both to the per-code totals and to index 0.
                            for (int Cde_lst = 1; Cde_lst <= WkrCnt; Cde_lst++)
                            {
                                if (Math.Abs(EmpGrs[Cde_lst]) > decimal.Zero || Math.Abs(EmpWge[Cde_lst]) > decimal.Zero)
                                {
                                    Emp_City = MiddleMan.GetField(cnn, "wkrcmp", "cdenme", WrkNum[Cde_lst].ToString(), "recnum");
                                    Emp_City = WrkNum[Cde_lst].ToString().Trim() + "   " + Emp_City;
                                    if (GlobalValues.RptCk1 == 0)
                                    {
                                        Lp_Fld[1] = Emp_City;
                                        Lp_Fld[2] = MBString.Str_Fmt_Num(EmpGrs[Cde_lst]);
                                        Lp_Fld[3] = MBString.Str_Fmt_Num(EmpWge[Cde_lst]);
                                        Lp_Fld[4] = MBString.Str_Fmt_Num(EmpCmp[Cde_lst]);

                                        ReportUtilities.Rpt_Usg_Str(cnn, "payrec*cmpnme,payrec*grswge,payrec*sbjwge,payrec*cmpamt", RptLns[2], Lp_Fld, ref RowHeader, ref Column, ref GlobalValues.RptHdr);


                                        BotLst = ReportUtilities.GetBottomDetailRows(RptLns[2] + GlobalValues.CrtLnf, RowHeader, ref BotLstRows);
                                        ReportUtilities.CodedReportMiracleWorker(RptLns[2], BotLst, mController, ref BotLstRows, "wkrcmp.recnum", "payrec*cmpnme", "", "", false);

                                    }
                                    TtlGrs[Cde_lst] += EmpGrs[Cde_lst];
                                    TtlWge[Cde_lst] += EmpWge[Cde_lst];
                                    TtlCmp[Cde_lst] += EmpCmp[Cde_lst];
                                    TtlGrs[0] += EmpGrs[Cde_lst];
                                    TtlWge[0] += EmpWge[Cde_lst];
                                    TtlCmp[0] += EmpCmp[Cde_lst];
                                }
                            }
                            if (GlobalValues.RptCk1 == 0)
                            {
                                ReportUtilities.Rpt_Usg_Str(cnn, "",RptLns[3], Pt_Dta, ref RowHeader, ref Column,  ref GlobalValues.RptHdr);
                            }
                        }
                        // After the loop Pt_Dta is an empty array of the same length, and it is
                        // what the later heading calls receive.
                        Pt_Dta = new string[Pt_Dta.GetUpperBound(0) + 1];
                    }
                    // The grand-total section is RptLns[4], then [5] as a Total row holding the
                    // three index-0 sums.
                    if (GlobalValues.RptCk1 == 0)
                    {
                        Lp_Fld[1] = MBString.Str_Fmt_Cur(TtlGrs[0]);
                        Lp_Fld[2] = MBString.Str_Fmt_Cur(TtlWge[0]);
                        Lp_Fld[3] = MBString.Str_Fmt_Cur(TtlCmp[0]);

                        ReportUtilities.Rpt_Wid_Orp(cnn, "4,5", RptLns, GlobalValues.RptHdr, ref RowHeader, ref Column);
                        ReportUtilities.Rpt_Usg_Str(cnn, "",RptLns[4], Pt_Dta, ref RowHeader,  ref Column, ref GlobalValues.RptHdr);
                        ReportUtilities.Rpt_Usg_Str(cnn, "payrec*grswge,payrec*sbjwge,payrec*cmpamt", RptLns[5], Lp_Fld, ref RowHeader, ref Column, ref GlobalValues.RptHdr, PageObject.eRowType.Total);
                    }
                    // RptLns[3] prints here whether or not detail was suppressed.
                    ReportUtilities.Rpt_Usg_Str(cnn, "",RptLns[3], Pt_Dta, ref RowHeader, ref Column, ref GlobalValues.RptHdr);

                    // GrpPrn lists the RptLns numbers used by the summary, adding 10 and 11 once
                    // per code with totals because each such code prints both.
                    GrpPrn = "6,7,8,9";
                    for (TotalDown = 1; TotalDown <= WkrCnt; TotalDown++)
                    {

                        if (TtlGrs[TotalDown] != decimal.Zero || TtlWge[TotalDown] != decimal.Zero)
                        {
                            GrpPrn = GrpPrn + ",10,11";
                        }
                    }
                    GrpPrn = GrpPrn + ",12,13";

                    ReportUtilities.Rpt_Wid_Orp(cnn, GrpPrn, RptLns, GlobalValues.RptHdr, ref RowHeader, ref Column);
                    ReportUtilities.Rpt_Usg_Str(cnn, "", RptLns[6], Pt_Dta, ref RowHeader, ref Column, ref GlobalValues.RptHdr);
                    ReportUtilities.Rpt_Usg_Str(cnn, "",RptLns[7], Pt_Dta, ref RowHeader, ref Column, ref GlobalValues.RptHdr);
                    ReportUtilities.Rpt_Usg_Str(cnn, "",RptLns[8], Pt_Dta, ref RowHeader, ref Column, ref GlobalValues.RptHdr, PageObject.eRowType.Title);
                    ReportUtilities.Rpt_Usg_Str(cnn, "", RptLns[9], Pt_Dta, ref RowHeader, ref Column, ref GlobalValues.RptHdr);
                    RptTtl = decimal.Zero;
                    // Each code's base premium is recomputed from its total cmpwge and rounded
                    // once, so RptTtl can differ by rounding from the sum of per-check premiums.
                    // Lp_Fld[7] and CmpTtl use TtlCmp, whose per-check amounts already include the
                    // modifiers.
                    for (TotalDown = 1; TotalDown <= WkrCnt; TotalDown++)
                    {
                        if (TtlGrs[TotalDown] != decimal.Zero || TtlWge[TotalDown] != decimal.Zero)
                        {
                            Emp_City = MiddleMan.GetField(cnn, "wkrcmp", "cdenme", WrkNum[TotalDown].ToString(), "recnum");
                            Emp_City = WrkNum[TotalDown].ToString().Trim() + "   " + Emp_City;
                            Lp_Fld[1] = Emp_City;

                            ReportUtilities.Rpt_Usg_Str(cnn, "payrec*cmpnme", RptLns[10], Lp_Fld, ref RowHeader, ref Column, ref GlobalValues.RptHdr);
                            Lp_Fld[1] = MBString.Str_Fmt_Num(TtlGrs[TotalDown]);
                            Lp_Fld[2] = MBString.Str_Fmt_Num(TtlWge[TotalDown]);

                            Lp_Fld[3] = MiddleMan.GetField(cnn, "wkrcmp", "pctrte", WrkNum[TotalDown].ToString(), "recnum");
                            Lp_Fld[4] = MBString.Str_Fmt_Num(MBNumber.Rnd_Num((MBString.Str_Num_Val(Lp_Fld[3]) * TtlWge[TotalDown]) / 100, 2));
                            Lp_Fld[5] = MiddleMan.GetField(cnn, "wkrcmp", "expmod", WrkNum[TotalDown].ToString(), "recnum");
                            Lp_Fld[6] = MiddleMan.GetField(cnn, "wkrcmp", "addmod", WrkNum[TotalDown].ToString(), "recnum");
                            Lp_Fld[7] = MBString.Str_Fmt_Num(TtlCmp[TotalDown]);
                            RptTtl = RptTtl + MBString.Str_Num_Val(Lp_Fld[4]);
                            CmpTtl = CmpTtl + TtlCmp[TotalDown];

                            // Only payrec*cmpamt gets expression text, built as round(sbjwge / 100
                            // × cmprte, 2) in the same form as the Nevada summary.
                            string cstexp = "ROUND((" + GlobalValues.CHR167+ "payrec*sbjwge" + GlobalValues.CHR167 + "/100)*" + GlobalValues.CHR167 + "payrec*cmprte" + GlobalValues.CHR167 + ", 2)";
                            string expression = "payrec*cmpamt" + GlobalValues.CHR164 +  cstexp;

                            ReportUtilities.Rpt_Usg_Str(cnn, "payrec*cmpwge,payrec*sbjwge,payrec*cmprte,payrec*cmpamt,payrec*mod1rt,payrec*mod2rt,payrec*ttlcmp", RptLns[11], Lp_Fld, ref RowHeader, ref Column, ref GlobalValues.RptHdr,"payrec*sbjwge,payrec*cmprte,payrec*cmpamt", expression);
                        }
                    }
                    // The closing lines are RptLns[12], then [13] with the grand gross, the
                    // subject wages, the recomputed base premium and the per-check final premium.
                    ReportUtilities.Rpt_Usg_Str(cnn, "", RptLns[12], Pt_Dta, ref RowHeader, ref Column, ref GlobalValues.RptHdr);
                    Lp_Fld[1] = MBString.Str_Fmt_Cur(TtlGrs[0]);
                    Lp_Fld[2] = MBString.Str_Fmt_Cur(TtlWge[0]);
                    Lp_Fld[3] = MBString.Str_Fmt_Cur(RptTtl);
                    Lp_Fld[4] = MBString.Str_Fmt_Cur(CmpTtl);

                    ReportUtilities.Rpt_Usg_Str(cnn, "payrec*cmpwge,payrec*sbjwge,payrec*cmpamt,payrec*ttlcmp", RptLns[13], Lp_Fld, ref RowHeader, ref Column, ref GlobalValues.RptHdr, PageObject.eRowType.Detail);

                    ReportUtilities.Rpt_End_Rpt(cnn, ref RowHeader);
                    // Restores the selection saved at entry.
                    GlobalValues.RepSel = hold;
                }
            }
            catch (CustomErrorException ce)
            {
                // A CustomErrorException is logged and rethrown as it is.
                Sage.Diagnostics.Log.Exception(ce,"","");
                throw ce;
            }
            catch (NoRecordsFoundException nrfe)
            {
                Sage.Diagnostics.Log.Exception(nrfe,"","");
                throw nrfe;
            }
            catch (Exception err)
            {
                // Any other exception is logged and wrapped in a CustomErrorException naming
                // Special_Comp_Reports, with its message appended.
                Sage.Diagnostics.Log.Exception(err,"","");
                throw new CustomErrorException("Error in Special_Comp_Reports. " + err.Message);
            }
        }
    }
}
