/*
 * Prints customer service-invoice statements, one report per client, grouped by location, and
 * optionally posts finance charges and emails the result. The field list and WHERE clause are
 * assembled from the RptCk flags and the options screen, then the rows are read once, ordered by
 * client, location and invoice. When finance charges are requested, a first pass posts them client
 * by client without printing. The loop then reads the rows again and prints them. For each client,
 * Statement_PrtSrvInv consumes invoice rows through the shared index i, and location subtotals and
 * client totals are printed after it. PrintingStopLight.IsRed is the shared signal used to abort
 * at any point.
 */
using System;
using System.Windows.Forms;
using Sage.Diagnostics;
using NorveTor.SQL;
using ZalriRix.DataAccess;
using ZalriRix.DateUtilities;
using ZalriRix.Messaging;
using ZalriRix.PrintingUtilities;
using ZalriRix.ReportManager;
using ZalriRix.StringUtilities;

namespace ZalriRix.MasterBuilder.Reporting.CodedReports
{
    public partial class ReceivableReports
    {
        /// <summary>
        /// Prints statements for all matching clients, or for one client when recordNumberToEmail
        /// is above zero. A client listed in statementsData is skipped when printing all clients. A
        /// client listed in clientsExcludeFinanceCharge gets no finance charge posted. RptLns holds
        /// the layout lines, indexed 1 to 7, that are passed to the printing helpers.
        /// </summary>
        public static void Rpt03040022
            (
                string[] RptLns,
                bool postFinanceCharge,
                decimal recordNumberToEmail,
                System.Collections.Generic.List<SelectedEmailStatement> selectedStatementsData,
                System.Collections.Generic.List<StatementData> statementsData,
                ref System.Collections.Generic.List<decimal> clientsExcludeFinanceCharge,
                StatementSettings statementSettings = null
            )
        {
            #region Declarations
            // One connection is held for the whole run and shared by every lookup and print helper
            // call below. The email log later opens its own connection for its transaction.
            using (Connection localConn = DatabaseConnection.singleton.Database.CreateConnection())
            {
                decimal CurCln = 0;
                decimal RowCln = 0;
                decimal BegLoc = 0;
                decimal CurLoc = 0;
                int AppTyp = 0;
                int FldCnt = 0;
                int NxtCmn = 0;
                int RptCnt = 0;
                int RptNbr = 0;
                string GetFld = string.Empty;
                string LocNme = string.Empty;
                string RptFtr = string.Empty;
                string SrvInv = string.Empty;
                string RptSrt = string.Empty;
                string RptWrk = string.Empty;
                string IdxWrk = string.Empty;
                string WrkStr = string.Empty;
                string AndOr = string.Empty;
                int TypLoc = 0;
                int WrkNbr = 0;
                string LastFttr = string.Empty;
                string LastIdxw = string.Empty;
                string[] SrvDtl = null;
                string[] Rpt_StrA = new string[7];

                // A value of -1 marks the finance-charge posting pass and 0 marks the printing
                // pass. Without postFinanceCharge the method starts directly in the printing pass
                // and runs the outer loop only once.
                int beginSrvLoc = (postFinanceCharge) ? -1 : 0;
                #endregion

                // Comma-separated column list for the query. Each RptCk flag set to 1 appends the
                // extra columns its features read later.
                string Rpt_Flds = GlobalConstants.AllFld;
                Rpt_Flds += ",srvinv.status,srvinv.clnnum, srvinv.locnum, srvinv.recnum,srvloc.locnme";

                // When RptCk1 is 1, the ending balance column is added, and the WHERE clause below
                // also filters on reccln.endbal <> 0.
                if (GlobalValues.RptCk1 == 1)
                {
                    Rpt_Flds += ",reccln.endbal";
                }

                // RptCk2 adds the address, terms, rate and ledger columns, and it also turns on
                // the finance-charge type lookup below.
                if (GlobalValues.RptCk2 == 1)
                {
                    Rpt_Flds += ",srvtyp.recnum,srvtyp.dptmnt,srvtyp.taxinc,srvinv.duedte,srvinv.invttl,srvinv.amtpad,srvinv.dsctkn,lgract.recnum,lgract.subact,clncnt.cntnme,clncnt.phnnum,reccln.addrs1,reccln.addrs2,reccln.ctynme,reccln.state_,reccln.zipcde,reccln.duetrm,reccln.finrte";
                }

                if (GlobalValues.RptCk4 == 1)
                {
                    Rpt_Flds += ",srvinv.amtpad,srvinv.dsctkn,srvpmt.chknum,srvpmt.chkdte,srvpmt.dsctkn,srvpmt.aplcrd,srvpmt.amount,srvpmt.recnum";
                }

                #region 'OPTIONS SETUP SCREEN
                //- OPEN OPTION
                string Rpt_Wrk = StandardReports.Rpt_Fld_Clc();

                //- CHECK FOR SPECIAL RESULTS
                string Rpt_Or = StandardReports.Rpt_Whr_Fld(); //-- CHECKS WHERE CLAUSE

                //- COMPLETE SQL AND RESULTING FIELD SET
                Rpt_Flds = Rpt_Flds + Rpt_Wrk + Rpt_Or;

                //-- SET OPTION SCREEN VALUES
                if (StandardReports.Rpt_Chk_Scr(ref Rpt_Flds) == -(1))
                {
                    // A result of -1 from the options screen ends the report with the stop light
                    // set, so the caller sees it as aborted.
                    PrintingStopLight.IsRed = true;
                    return;
                }
                #endregion

                #region 'N001 - PROCESS LOOP DATA

                //- ESTABLISH PLATFORM SETTINGS
                if (!PrintingStopLight.IsRefresh)
                {
                    // On a refresh the statement dates already in VarDta are kept. Otherwise slot
                    // 1 takes StmDte, falling back to the current date when it is blank or
                    // whitespace, and slot 2 is a copy of slot 1.
                    GlobalValues.VarDta[0x1] = StmDte;
                    if (!(GlobalValues.VarDta[0x1].TrimStart(new char[0]).Length > 0))
                    { GlobalValues.VarDta[0x1] = MBDate.CurDte(); }
                    GlobalValues.VarDta[0x2] = GlobalValues.VarDta[0x1];
                }

                // Finance-charge ledger account, department and service type record. They stay 0
                // unless RptCk2 is set and the lookup finds them.
                decimal FinChgAct = 0;
                decimal FinChgDpt = 0;
                decimal FinChgTyp = 0;

                //- GET FINANCE CHARGE DATA FROM SRVTYP
                if (GlobalValues.RptCk2 == 1)
                {
                    // The type name is padded to 20 characters before it is used as the typnme
                    // lookup key.
                    string strTypFnd = MBString.Str_Pad_Wrd("FINANCE CHARGE", 20, false);
                    GetFld = MiddleMan.GetField(localConn, "srvtyp", "recnum,dptmnt,ntxinc", strTypFnd, "typnme");
                    // The tab-separated result is consumed in request order, so recnum, dptmnt and
                    // ntxinc go to the type, department and account values.
                    FinChgTyp = MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref GetFld, "\t"));
                    FinChgDpt = MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref GetFld, "\t"));
                    FinChgAct = MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref GetFld, "\t"));
                    
                    // When the looked-up account has no sub-account, the department is cleared.
                    // When a sub-account exists, a missing department is a hard error that stops
                    // the report.
                    if (FinChgAct > 0)
                    {
                        GetFld = MiddleMan.GetField(localConn, "lgract", "subact", FinChgAct.ToString(), "recnum");
                        //- GETTING FINANCE CHARGE ACCOUNT INFO
                        TypLoc = (int)MBString.Str_Num_Val(GetFld);
                        if (TypLoc == 0)
                        { FinChgDpt = 0; }
                        else
                        {
                            if (FinChgDpt == 0)
                            {
                                MBMessageBox.mbMsgBox("Unable to calculate finance charges. Service Invoice Type ''" + FinChgTyp.ToString() + " - Finance Charge'' is missing a Department. To resolve this problem, see the Help topic ''Setting up finance charges for service work''.");
                                PrintingStopLight.IsRed = true;
                                return;
                            }
                        }
                    }
                }

                //- BUILD WHERE
                if ((GlobalValues.RptSql.ToUpper()).IndexOf("WHERE") >= 0)
                { AndOr = " And "; }
                else
                { AndOr = " Where "; }

                // The status cutoff always becomes the first added condition. RptCk3 widens it
                // from status below 4 to status below 5.
                if (GlobalValues.RptCk3 == 1)
                {
                    RptSrt = RptSrt + AndOr + "srvinv.status < 5";
                }
                else
                {
                    RptSrt = RptSrt + AndOr + "srvinv.status < 4";
                }

                if (GlobalValues.RptCk1 == 1)
                {
                    // The status condition has already opened the clause, so any following
                    // condition must be joined with And.
                    if (AndOr == " Where ")
                    { AndOr = " And "; }
                    RptSrt = RptSrt + AndOr + "reccln.endbal <> 0 ";
                }
                
                // The status condition always comes first, so the literal And here is always
                // valid. It restricts the rows to the single client being emailed.
                if (recordNumberToEmail > 0)
                {
                    RptSrt = RptSrt + " And reccln.recnum = " + recordNumberToEmail.ToString();
                }
                // The grouping loops below depend on this ordering. Each client's rows, and within
                // them each location's rows, must be contiguous.
                RptSrt += " order by srvinv.clnnum, srvinv.locnum, srvinv.recnum";

                //-- BUILD SQL STATEMENT
                RptWrk = GlobalValues.RptSql + RptSrt;

                // Per-client range markers used to build the Sum expressions for the location
                // subtotal lines. Index 0 is unused.
                string[] RptInv = new string[3] { "", "", "" };
                string[] RptMax = new string[3] { "", "", "" };
                bool LocNmeFnd = false;

                String PaidIds = string.Empty;

                // RptFtr and LocNme both start from the header text, and LocNme is consumed line
                // by line by the loop below.
                RptFtr = GlobalValues.RptHdr;
                LocNme = GlobalValues.RptHdr;
                while (LocNme.Length > 0)
                {
                    // A numeric value taken from each header line is summed into RptNbr, and
                    // RptCnt starts at that total. With header values 2 and 3, RptNbr becomes 5.
                    // RptCnt is reset to RptNbr after every client.
                    RptNbr = (int)(RptNbr + MBString.Str_Num_Val(MBString.Str_Nxt_Str(3, ref LocNme, "\t")));
                    RptCnt = RptNbr;
                    GetFld = MBString.Str_Nxt_Str(2, ref LocNme, GlobalConstants.CrtLnf);
                }

                // This loop runs at most twice: once for the finance-charge pass and once for
                // printing. The rows are re-read on each pass, so the printed statements include
                // any charges posted in the first pass.
                while (1 > 0)
                {
                    #region Directed Flow
                    // LastFttr receives the comma-separated names of the columns actually
                    // returned, and it is passed to the print helpers as the field map for GlbRds.
                    var rowData = localConn.ReadData(RptWrk, false, out LastFttr, false, false);
                    System.Collections.Generic.List<string> fieldData = rowData.GetFieldData();

                    FldCnt = fieldData.Count;

                    // The number of columns is the comma count plus one. For "a,b,c" that is 3,
                    // and GlbRds is sized 4 so the columns can be addressed from index 1.
                    AppTyp = MBString.Str_Ins_Cnt(LastFttr, ",") + 0x1;

                    string[] GlbRds = new string[AppTyp + 0x1];
                    // An empty result stops the whole report on either pass.
                    if (FldCnt == 0)
                    {
                        MBMessageBox.mbMsgBox("No matching records found!");
                        PrintingStopLight.IsRed = true;
                        return;
                    }

                    // The loop has no increment. The index i is advanced by the skip branch below,
                    // by Statement_PrtSrvInv through ref, or by the finance-pass branch.
                    for (int i = 0; i < fieldData.Count; )
                    {
                        //-  GET FIELDS AND RESULTING DATA
                        GlbRds = MBString.ConvertToStringArray(fieldData[i]);

                        // Lets the UI process events, so a stop request can set IsRed between
                        // rows.
                        Application.DoEvents();
                        if (PrintingStopLight.IsRed)
                        {
                            return;
                        }

                        // Copies the row into GlbDta from index 1 onward, and index 0 is left
                        // unset.
                        GlobalValues.GlbDta = new string[GlbRds.GetUpperBound(0x0) + 0x1];
                        for (int i_0 = 0x1; i_0 <= GlbRds.GetUpperBound(0x0); i_0 += 0x1)
                        { GlobalValues.GlbDta[i_0] = GlbRds[i_0]; }
                        GlobalValues.GlbFld = LastFttr;

                        //- NEW CLIENT
                        CurCln = MBString.Str_Num_Val(GlbRds[7]);

                        // In a full run, rows belonging to clients already listed in
                        // statementsData are skipped one row at a time. If the list size equals
                        // the row count, the run stops instead.
                        if (recordNumberToEmail == 0 && statementsData != null)
                        {
                            if (statementsData.Exists(x => x.ClientNumber == CurCln))
                            {
                                if (statementsData.Count == FldCnt)
                                {
                                    PrintingStopLight.IsRed = true;
                                    return;
                                }
                                RptCnt = 0;
                                GlbRds = new string[GlbRds.GetUpperBound(0x0) + 0x1];
                                i += 0x1;
                                continue;
                            }
                        }

                        //- GET LAST CLIENT
                        RowCln = CurCln;

                        // Finance charges are posted only in the first pass, and only for clients
                        // not on the exclusion list. A failed posting ends the method.
                        if (beginSrvLoc == -1 && !(clientsExcludeFinanceCharge.Contains(CurCln)))
                        {
                            if (!Statement_Srv_Pst_Fin(CurCln, GlobalValues.VarDta, FinPrd, FinChgAct, FinChgTyp, FinChgDpt, FinYear))
                            {
                                return;
                            }
                        }

                        //-   START PRINTING
                        decimal[] Rpt_Tot = new decimal[6];

                        //- SETUP STATEMENT TALLIES
                        WrkNbr = 0;
                        // WrkNbr counts the locations printed for this client. That count decides
                        // below whether the client total block is printed.
                        LocNmeFnd = true;

                        //- SET FIELDS FOR INCREMENTAL LOCATIONS
                        LastIdxw = string.Empty;
                        // Range markers and the location-line ID lists are cleared, so no Sum
                        // expression reaches across clients.
                        for (int i_0 = 0X0; i_0 < RptInv.Length; i_0 += 0x1)
                        {
                            RptInv[i_0] = string.Empty;
                            RptMax[i_0] = string.Empty;
                        }

                        PaidIds = string.Empty;
                        IdxWrk = string.Empty;

                        //Outstanding Service Invoices  STraverse
                        while (RowCln == CurCln && i < fieldData.Count)
                        {
                            Application.DoEvents();
                            if (PrintingStopLight.IsRed)
                            {
                                return;
                            }

                            // In the printing pass, each iteration of this loop handles one
                            // location of the current client.
                            if (beginSrvLoc == 0)
                            {
                                CurLoc = MBString.Str_Num_Val(GlbRds[8]);
                                BegLoc = CurLoc; //FIrst location from current client
                                WrkNbr++;
                                decimal[] Rpt_Amt = new decimal[3];
                                string[] RptDta = new string[2];
                                System.Collections.Generic.Dictionary<string, string> keys = new System.Collections.Generic.Dictionary<string, string>();
                                keys.Add("recnum", CurCln.ToString());
                                keys.Add("locnum", CurLoc.ToString());
                                RptDta[0x1] = MiddleMan.GetField(localConn, "srvloc", "locnme", keys);
                                if (RptDta[0x1] != "")
                                {
                                    ReportUtilities.Rpt_Wid_Orp(localConn, "1,2", RptLns, GlobalValues.RptHdr, ref RptFtr, ref RptCnt);
                                    ReportUtilities.Rpt_Usg_Str(localConn, "srvinv*locnme", RptLns[0x1], RptDta, ref RptFtr, ref RptCnt, ref GlobalValues.RptHdr);
                                    LocNmeFnd = true;
                                }

                                //- [FOR EACH LOCATION]
                                while (BegLoc == CurLoc && RowCln == CurCln && i < fieldData.Count)
                                {
                                    Statement_PrtSrvInv(fieldData, LastFttr, GlbRds[9], Rpt_Tot, Rpt_Amt, SrvDtl, RptLns, ref GlobalValues.RptHdr, ref RptFtr, ref RptCnt, ref i, SrvInv, NxtCmn, ref RowCln, ref BegLoc, ref GlbRds, ref LocNmeFnd, RptInv, RptMax, ref LastIdxw);
                                }

                                Rpt_StrA[0x1] = MBString.Str_Fmt_Cur(Rpt_Amt[1]);
                                Rpt_StrA[0x2] = MBString.Str_Fmt_Cur(Rpt_Amt[0x2]);
                                ReportUtilities.Rpt_Wid_Orp(localConn, "4,5", RptLns, GlobalValues.RptHdr, ref RptFtr, ref RptCnt);
                                ReportUtilities.Rpt_Usg_Str(localConn, LastFttr, RptLns[0x4], GlbRds, ref RptFtr, ref RptCnt, ref GlobalValues.RptHdr);

                                string Rpt_Str = string.Empty;
                                string fldToSum = "srvinv*invttl,srvinv*invbal";
                                // Builds one expression per field, separated by CHR177. When the
                                // ranges are set, T=1 gives "srvinv*invttl" CHR164 "Sum(" CHR167
                                // start CHR167 ".." CHR167 end CHR167 ")". Then "-" and a quoted
                                // entry are appended for each entry in LastIdxw.
                                for (int T = 0x1; T <= 0x2; T += 0x1)
                                {
                                    if (T == 0x1)
                                    {
                                        Rpt_Str = MBString.Str_Nxt_Stx(ref fldToSum, ",");
                                    }
                                    else
                                    {
                                        Rpt_Str = Rpt_Str + GlobalValues.CHR177 + MBString.Str_Nxt_Stx(ref fldToSum, ",");
                                    }
                                    if (RptInv[0x1].Length > 0)
                                    {
                                        Rpt_Str = Rpt_Str + GlobalValues.CHR164 + "Sum(" + GlobalValues.CHR167 + RptInv[T] + GlobalValues.CHR167 + ".." + GlobalValues.CHR167 + RptMax[T] + GlobalValues.CHR167 + ")";

                                        if (T == 0x1 && LastIdxw.Length > 0)
                                        {
                                            // LastIdxw is consumed here in the T=1 step, so it is
                                            // empty by the time T=2 runs and after the loop ends.
                                            while (LastIdxw.Length > 0)
                                            {
                                                WrkStr = MBString.Str_Nxt_Stx(ref LastIdxw, ",");
                                                Rpt_Str = Rpt_Str + "-" + GlobalValues.CHR167 + WrkStr + GlobalValues.CHR167;
                                            }
                                        }
                                    }
                                }

                                ReportUtilities.Rpt_Usg_Str(localConn, "srvinv*invttl,srvinv*invbal", RptLns[0x5], Rpt_StrA, ref RptFtr, ref RptCnt, ref GlobalValues.RptHdr, "srvinv*invttl,srvinv*invbal", Rpt_Str);

                                // Fetches the IDs of the two fields on the subtotal line just
                                // printed. Adding them to PaidIds and IdxWrk lets the client total
                                // line sum the location subtotals, for example "+«id1»+«id3»" for
                                // two locations.
                                string Rpt_S = ReportUtilities.GetLastReportGUIDs(2);
                                PaidIds = PaidIds + "+" + GlobalValues.CHR167 + MBString.Str_Nxt_Stx(ref Rpt_S, ",") + GlobalValues.CHR167;
                                IdxWrk = IdxWrk + "+" + GlobalValues.CHR167 + MBString.Str_Nxt_Stx(ref Rpt_S, ",") + GlobalValues.CHR167;
                            }
                            else
                            {
                                // In the finance-charge pass the client's rows are only skipped.
                                // Setting RowCln to -1 after the last row ends the client loop,
                                // since no real client number can match it.
                                i += 0x1;
                                if (i == fieldData.Count)
                                {
                                    RowCln = -1;
                                }
                                else
                                {
                                    GlbRds = MBString.ConvertToStringArray(fieldData[i]);
                                    RowCln = MBString.Str_Num_Val(GlbRds[0x7]);
                                }
                            }
                        }

                        if (beginSrvLoc == 0)
                        {
                            // Client totals are printed only when the client has more than one
                            // location. With a single location, its subtotal line already holds
                            // the client's totals.
                            if (WrkNbr > 0x1)
                            {
                                string[] Tfr_Str = new string[3];
                                Tfr_Str[0x1] = MBString.Str_Fmt_Cur(Rpt_Tot[0x1]);
                                Tfr_Str[0x2] = MBString.Str_Fmt_Cur(Rpt_Tot[0x2]);
                                ReportUtilities.Rpt_Wid_Orp(localConn, "6,7", RptLns, GlobalValues.RptHdr, ref RptFtr, ref RptCnt);
                                ReportUtilities.Rpt_Usg_Str(localConn, LastFttr, RptLns[0x6], GlbRds, ref RptFtr, ref RptCnt, ref GlobalValues.RptHdr);

                                string Rpt_Str = string.Empty;

                                // The totals line combines the invoice total and balance
                                // expressions with CHR177, and each one sums the subtotal lines
                                // collected for this client.
                                if (PaidIds.Length > 0)
                                {
                                    Rpt_Str = "srvinv*invttl" + GlobalValues.CHR164 + PaidIds;
                                }

                                if (IdxWrk.Length > 0)
                                {
                                    Rpt_Str = Rpt_Str + GlobalValues.CHR177 + "srvinv*invbal" + GlobalValues.CHR164 + IdxWrk;
                                }
                                ReportUtilities.Rpt_Usg_Str(localConn, "srvinv*invttl,srvinv*invbal", RptLns[0x7], Tfr_Str, ref RptFtr, ref RptCnt, ref GlobalValues.RptHdr, "srvinv*invttl,srvinv*invbal", Rpt_Str);
                            }
                            GlobalValues.GlbFld = LastFttr;
                            //- PRINT FOOTER CODE

                            RptCnt = 0;
                            // Each client is closed as a separate report, which starts a new page
                            // and ends the report before the next client begins.
                            ReportUtilities.Rpt_New_Pge(localConn, ref RptFtr, true, GlobalValues.PagNbr, ref GlobalValues.DspPgn);
                            ReportUtilities.Rpt_End_Rpt(localConn, ref RptFtr);

                            // When a single client is emailed, the statement is sent using its
                            // statementsData entry. A failed send stops the run.
                            if (recordNumberToEmail > 0 && statementsData != null && statementsData.Count > 0)
                            {
                                StatementData rowInfo = statementsData.Find(x => x.ClientNumber == recordNumberToEmail);
                                if (statementsData != null && !SentEmailStatement(rowInfo))
                                {
                                    PrintingStopLight.IsRed = true;
                                    return;
                                }
                            }

                            // Sends with the chosen recipients and settings. After a successful
                            // send, a clndoc child record is written with the statement date,
                            // sender and recipients.
                            if (recordNumberToEmail > 0 && selectedStatementsData != null && selectedStatementsData.Count > 0)
                            {
                                SelectedEmailStatement rowInfo = selectedStatementsData.Find(x => x.Client == recordNumberToEmail);
                                if (rowInfo != null)
                                {
                                    if (!SentEmailStatement(rowInfo, statementSettings, false))
                                    {
                                        PrintingStopLight.IsRed = true;
                                        return;
                                    }
                                    // Errors while writing the log record are logged and otherwise
                                    // ignored, so the statement itself still counts as sent.
                                    try
                                    {
                                        using (Connection conn = VELNENIX.DataAccess.DatabaseConnection.singleton.Database.CreateConnection())
                                        {
                                            EmailHandler.EmailMethod emailType = EmailHandler.GetUsersEmailMethod(conn, GlobalConstants.CurUsr, EmailHandler.EmailSource.Statement);
                                            string emailFrom = EmailHandler.GetUsersEmailAddress(conn, GlobalConstants.CurUsr, emailType);

                                            // Fetches the client's _idnum, which becomes _idref
                                            // and links the new clndoc record to the client.
                                            string recordInfo = MiddleMan.GetField(conn, "reccln", "_idnum,status", recordNumberToEmail.ToString(), "recnum");
                                            string _idnum = MBString.Str_Nxt_Stx(ref recordInfo, "\t");
                                            string status = MBString.Str_Nxt_Stx(ref recordInfo, "\t");

                                            using (Transaction tran = conn.BeginTransaction())
                                            {
                                                System.Collections.Generic.List<RecordDataInfo> newChildRecord = new System.Collections.Generic.List<RecordDataInfo>();
                                                newChildRecord.Add(new RecordDataInfo("_idref", _idnum));
                                                newChildRecord.Add(new RecordDataInfo("recnum", recordNumberToEmail.ToString()));
                                                newChildRecord.Add(new RecordDataInfo("stmdte", StmDte));
                                                newChildRecord.Add(new RecordDataInfo("doctyp", "2"));
                                                newChildRecord.Add(new RecordDataInfo("method", "1"));
                                                newChildRecord.Add(new RecordDataInfo("lstdte", MBDate.CurDte()));
                                                newChildRecord.Add(new RecordDataInfo("sntfrm", emailFrom));
                                                newChildRecord.Add(new RecordDataInfo("sentto", rowInfo.EmailTo));
                                                newChildRecord.Add(new RecordDataInfo("sentcc", rowInfo.EmailCC));
                                                newChildRecord.Add(new RecordDataInfo("sntbcc", rowInfo.EmailBCC));

                                                MiddleMan.AddNewChildRecord(tran, "clndoc", newChildRecord);
                                                tran.Commit();
                                            }
                                        }
                                    }
                                    catch (System.Exception ex)
                                    {
                                        Log.Exception(ex, "", "");
                                    }
                                }
                            }

                            //- RESET COUNTERS
                            RptCnt = RptNbr;
                            LocNme = GlobalValues.RptHdr;
                            RptFtr = GlobalValues.RptHdr;
                        }
                    }
                    #endregion

                    // After the finance-charge pass the method switches to printing and reads the
                    // rows again. After the printing pass the outer loop ends.
                    if ((postFinanceCharge) && (beginSrvLoc == -1))
                    {
                        beginSrvLoc = 0;
                    }
                    else
                    {
                        break;
                    }
                } //-- WHILE END - Second time though to process Statememt only
            }
            #endregion
        }
    }
}
