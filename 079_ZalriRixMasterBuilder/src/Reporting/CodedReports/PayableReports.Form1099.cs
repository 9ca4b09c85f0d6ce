/*
 * Prints a check transmittal report that groups query rows by their first column and prints only
 * the groups that meet a minimum count chosen by the user. The method checks the report setup,
 * asks for the minimum through a form, saves that minimum to MscTbl, and then runs the report
 * query. In a first pass it splits each row's amount across the payee rows read from scdpay. This
 * builds parallel 1-based arrays of tab-joined lines, group keys, payee names and print flags. In
 * a second pass it prints each flagged entry as one check, with a header, detail rows, totals and
 * a trailer, and restores the saved header state after each check. PrintingStopLight is checked
 * between rows so the user can cancel.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;
using NorveTor.SQL;
using NorveTor.SQL.Exceptions;
using SageDiagnostics = Sage.Diagnostics;
using ZalriRix.BusinessLogic;
using ZalriRix.DataAccess;
using ZalriRix.MasterBuilder.AppInit;
using ZalriRix.MasterBuilder.Forms.AP;
using ZalriRix.MasterBuilder.UIManagement;
using ZalriRix.Messaging;
using ZalriRix.PrintingUtilities;
using ZalriRix.ReportManager;
using static ZalriRix.ReportManager.PageObject;
using ZalriRix.StringUtilities;
using static ZalriRix.StringUtilities.MBString;
using static System.Math;

namespace ZalriRix.MasterBuilder.Reporting.CodedReports
{
    public partial class PayableReports
    {

        /// <summary>
        /// All arrays here are 1-based, and index 0 is never filled. RptLns[1] is the check header
        /// line, RptLns[2] the detail line, and RptLns[3] and RptLns[4] the totals and trailer
        /// lines.
        /// </summary>
        public static void Rpt04030221(string[] RptLns)
        {   // Check Transmittal Printing With User-Selectable Count
            // Printing Check Transmittal Group By Vendor Number and Invoice Number
            // The minimum number of invoices is kept in MscTbl (MININV)

            using (var connection = DatabaseConnection.singleton.Database.CreateConnection())
            {
                // These are running totals for detail columns 4 to 7 of one check, and they are
                // cleared after that check's trailer.
                decimal MatPrc3 = 0, Dis2 = 0, Ret2 = 0, LinAmt1 = 0;
                int PagNum = 0;
                string Dta = string.Empty;
                int PagPtr = 0;
                int AryCnt = 0;
                int InvCnt = 0;
                StringBuilder sbBld = new StringBuilder();
                sbBld.Append("");
                decimal CurAmt = 0;
                string TmpQry = string.Empty;
                string sInvnum2Lst = string.Empty;
                decimal AmtApp = 0;
                decimal AmtLft = 0;
                decimal dPayAmt = 0;
                string ErrVal = string.Empty;
                decimal MatPrc2 = 0, Dis1 = 0, AmtPad = 0, InvTtl = 0;
                string BalDta = string.Empty;
                decimal CurRec = 0, InvAmt = 0, MatPrc1 = 0;
                int CurNdx = 0;
                int oGlbFldList = 0;
                int matchesCount = 0;
                string tableField = string.Empty;
                int MinCnt = 0;
                string DtaNme = string.Empty;
                string TtlRow = string.Empty;
                int PagCnt = 0;
                int BegRow = 0;
                string AllDta = string.Empty;
                string RptLin = string.Empty;
                string FldLst = string.Empty;
                // Tmp is the 1-based value list handed to each report line, and only as many slots
                // as that line uses are set.
                string[] Tmp = new string[11];
                // PreDta, LinAmt, Hldflg and Totflg grow together, so index n in each of them
                // describes the same printable entry.
                string[] PreDta = null;
                decimal[] LinAmt = null;
                string[] Hldflg = null;
                int[] Totflg = null;

                FldLst = GlobalValues.AllFld;
                FldLst = FldLst + StandardReports.Rpt_Fld_Clc() + StandardReports.Rpt_Whr_Fld();
                // A -1 from the setup check aborts before any query runs, and the red stop light
                // tells the caller that printing stopped.
                if (StandardReports.Rpt_Chk_Scr(ref FldLst) == -1)
                {
                    PrintingStopLight.IsRed = true;
                    return;
                }
                RptLin = GlobalValues.RptHdr;

                AllDta = GlobalValues.RptHdr;
                // Walks RptHdr line by line and adds one numeric tab field per line into BegRow.
                // For example, lines giving 2 and 3 start the report at row 5.
                while (AllDta.Length > 0)
                {
                    BegRow = (int)(BegRow + Str_Num_Val(Str_Nxt_Str(3, ref AllDta, "\t")));
                    Str_Nxt_Str(2, ref AllDta, GlobalConstants.CrtLnf);
                }
                // PagCnt and TtlRow keep the starting row and header text. Each printed check
                // consumes them through ref parameters, and they are restored after its trailer.
                PagCnt = BegRow;

                TtlRow = RptLin;  // Save for reset

                FormManager.Frm_Shw_Frm(CheckTransmittalMinimum.DefInstance, 1);

                // MinNumInv is set by the minimum form, and -1 means its window was closed.
                if (MinNumInv == -1)  // Cancelled by Close Window Click, Aborting
                {
                    PrintingStopLight.IsRed = true;
                    return;
                }

                //********* For Audit Log Information *********
                MinCnt = MinNumInv;
                // The update finds the row whose dtanme equals "MININV" padded to 150 characters
                // and upper-cased.
                DtaNme = Str_Pad_Wrd("MININV", 150, false);

                // A database error while saving the minimum is only logged, and the report still
                // runs with the value the user entered.
                try
                {
                    using (var transaction = connection.BeginTransaction())
                    {
                        MiddleMan.IsUpdatedRecord(transaction, "MscTbl", "dtalin", MinCnt.ToString(), DtaNme.ToUpper(), "dtanme");
                        transaction.Commit();
                    }
                }
                catch (SQLException er)
                {
                    SageDiagnostics.Log.Exception(er, "", "");
                }

                string InTrn1 = GlobalValues.RptSql;
                // RptOpt 1 orders by vendor number, and any other value orders by upper-cased
                // vendor name. The grouping below joins only consecutive rows that share the first
                // column.
                if (GlobalValues.RptOpt == 1)
                {
                    InTrn1 += " Order by acpinv.vndnum";
                }
                else
                {
                    InTrn1 += " Order by Ucase$(actpay.vndnme)";
                }
                RowData aReader = MiddleMan_Extensions.ReadData(connection, InTrn1, false, out tableField, false, false);
                List<string> queryMatches = aReader.GetFieldData();

                matchesCount = queryMatches.Count;
                GlobalValues.GlbFld = tableField;
                // The field count is one more than the number of commas in the returned field
                // list, so "a,b,c" gives 3. ExpAry gets one extra slot for its unused index 0.
                oGlbFldList = Str_Ins_Cnt(tableField, ",") + 1;
                string[] ExpAry = new string[oGlbFldList + 1];

                if (matchesCount == 0)
                {
                    // We have no matching records, bail now.
                    MBMessageBox.mbMsgBox("No matching records found!");
                    PrintingStopLight.IsRed = true;
                    return;
                }

                int tempQryPtr = 0;
                // Each outer pass starts a group at tempQryPtr. The inner loop advances tempQryPtr
                // past every consecutive row in that group, so no row is read twice as a group
                // start.
                while (tempQryPtr < queryMatches.Count)
                {
                    ExpAry = ConvertToStringArray(queryMatches[tempQryPtr]);

                    GlobalValues.GlbDta = new string[ExpAry.GetUpperBound(0) + 1];
                    for (int tmpQryPadRPtr = 1; tmpQryPadRPtr <= ExpAry.GetUpperBound(0); tmpQryPadRPtr++)
                    {
                        GlobalValues.GlbDta[tmpQryPadRPtr] = ExpAry[tmpQryPadRPtr];
                    }
                    // DoEvents lets a cancel click set the stop light, which is checked right
                    // after.
                    Application.DoEvents();

                    if (PrintingStopLight.IsRed)
                    {
                        return;
                    }

                    CurNdx = 0;
                    MatPrc1 = Str_Num_Val(ExpAry[1]);
                    InvAmt = 0;
                    // Column 8 holds the acpinv record number that links the row to its invoice
                    // balances and to its scdpay rows.
                    CurRec = Str_Num_Val(ExpAry[8]);
                    BalDta = MiddleMan.GetField(connection, "acpinv", "invttl,amtpad,dsctkn", CurRec.ToString(), "recnum");

                    // The values come back tab-separated in the order requested: invoice total,
                    // amount paid, discount taken.
                    InvTtl = Str_Num_Val(Str_Nxt_Str(1, ref BalDta, "\t"));
                    AmtPad = Str_Num_Val(Str_Nxt_Str(1, ref BalDta, "\t"));
                    Dis1 = Str_Num_Val(Str_Nxt_Str(1, ref BalDta, "\t"));

                    MatPrc2 = MatPrc1;
                    ErrVal = "";

                    // MatPrc1 is the group key. The loop ends when the next row's first column
                    // differs, or at the end of the list, where MatPrc2 is set to 0.
                    while (MatPrc2 == MatPrc1)
                    {
                        dPayAmt = Str_Num_Val(ExpAry[7]) + Str_Num_Val(ExpAry[6]);
                        AmtLft = InvTtl - AmtPad - Dis1;
                        // AmtApp starts as the row's column 7 amount and is reduced by each
                        // positive scdpay amount. For example, 500 with scdpay amounts of 200 and
                        // 100 leaves 200.
                        AmtApp = Str_Num_Val(ExpAry[7]);
                        sInvnum2Lst = "scdpay.paynme,scdpay.setpay";
                        TmpQry = "Select " + sInvnum2Lst + " from scdpay Where recnum = " + CurRec.ToString()
                            + " Order by Ucase$(scdpay.paynme)";
                        string[] Setpay = new string[3];
                        RowData Row_Setpay = MiddleMan_Extensions.ReadData(connection, TmpQry);
                        List<string> tstSetpay = Row_Setpay.GetFieldData();

                        foreach (string Sert in tstSetpay)
                        {
                            Setpay = ConvertToStringArray(Sert);
                            CurAmt = Str_Num_Val(Setpay[2]);

                            // An amount is split off only when it is positive and something is
                            // still left to apply. An amount larger than what remains drives
                            // AmtApp negative.
                            if (CurAmt > 0 && AmtApp > 0)
                            {
                                AmtApp -= CurAmt;
                                sbBld = new StringBuilder("");
                                // Builds a copy of the row with column 7 replaced by this payee's
                                // amount and every other column kept.
                                for (int tmpCnt = 1; tmpCnt <= 6; tmpCnt++)
                                {
                                    sbBld.Append(ExpAry[tmpCnt] + "\t");
                                }
                                sbBld.Append(Str_Fmt_Num(CurAmt, 0) + "\t");

                                for (int tmpCnt = 8; tmpCnt <= ExpAry.GetUpperBound(0); tmpCnt++)
                                {
                                    sbBld.Append(ExpAry[tmpCnt] + "\t");
                                }
                                // InvCnt is always 1 at this point, so a payee entry gets a print
                                // flag only when the minimum is 1 or less.
                                InvCnt = 1;
                                AryCnt++;

                                // Each array is reallocated one slot larger and its old contents
                                // are copied, which keeps all four arrays the same length.
                                string[] TmpDta = new string[AryCnt + 1];
                                if (PreDta != null)
                                    System.Array.Copy(PreDta, TmpDta, Min(PreDta.Length, TmpDta.Length));
                                PreDta = TmpDta;

                                decimal[] TmpAmt = new decimal[AryCnt + 1];
                                if (LinAmt != null)
                                    System.Array.Copy(LinAmt, TmpAmt, Min(LinAmt.Length, TmpAmt.Length));
                                LinAmt = TmpAmt;

                                string[] TmpHld = new string[AryCnt + 1];
                                if (Hldflg != null)
                                    System.Array.Copy(Hldflg, TmpHld, Min(Hldflg.Length, TmpHld.Length));
                                Hldflg = TmpHld;

                                int[] TmpTot = new int[AryCnt + 1];
                                if (Totflg != null)
                                    System.Array.Copy(Totflg, TmpTot, Min(Totflg.Length, TmpTot.Length));
                                Totflg = TmpTot;

                                PreDta[AryCnt] = sbBld.ToString();
                                LinAmt[AryCnt] = MatPrc1;
                                // A non-empty Hldflg marks a payee entry. The print pass uses it
                                // to add the payee to the header and to blank columns 5 and 6.
                                Hldflg[AryCnt] = Setpay[1];
                                if (InvCnt >= MinCnt)
                                {
                                    Totflg[AryCnt] = 1;
                                }
                                else
                                {
                                    Totflg[AryCnt] = 0;
                                }
                            }
                        }

                        // Whatever was not split to payees stays with the vendor group. Each row
                        // with a nonzero remainder is appended to ErrVal as a tab-joined line,
                        // with that remainder in column 7.
                        InvAmt += AmtApp;
                        if (AmtApp != 0)
                        {
                            CurNdx++;
                            for (int TmpCnt = 1; TmpCnt <= 6; TmpCnt++)
                            {
                                ErrVal = ErrVal + ExpAry[TmpCnt] + "\t";
                            }
                            ErrVal = ErrVal + Str_Fmt_Num(AmtApp, 0) + "\t";
                            for (int TmpCnt = 8; TmpCnt <= ExpAry.GetUpperBound(0); TmpCnt++)
                            {
                                ErrVal = ErrVal + ExpAry[TmpCnt] + "\t";
                            }
                        }
                        // Clearing ExpAry keeps its length, and the print pass later uses that
                        // length as the field count.
                        ExpAry = new string[ExpAry.GetUpperBound(0) + 1];
                        tempQryPtr++;
                        if (tempQryPtr == queryMatches.Count)
                        {
                            MatPrc2 = 0;
                        }
                        else
                        {
                            ExpAry = ConvertToStringArray(queryMatches[tempQryPtr]);
                            MatPrc2 = Str_Num_Val(ExpAry[1]);
                            CurRec = Str_Num_Val(ExpAry[8]);
                            // This lookup asks for amtpad first, so the parse order below differs
                            // from the first lookup but matches the fields requested here.
                            BalDta = MiddleMan.GetField(connection, "acpinv", "amtpad,invttl,dsctkn", CurRec.ToString(), "recnum");
                            AmtPad = Str_Num_Val(Str_Nxt_Str(1, ref BalDta, "\t"));
                            InvTtl = Str_Num_Val(Str_Nxt_Str(1, ref BalDta, "\t"));
                            Dis1 = Str_Num_Val(Str_Nxt_Str(1, ref BalDta, "\t"));
                        }
                    }
                    // The group's combined entry is added only when its remainders sum above zero.
                    // It is flagged for printing when at least MinCnt rows kept a remainder, as
                    // with 3 such rows and a minimum of 2.
                    if (InvAmt > 0)
                    {
                        AryCnt++;
                        string[] TmpDta = new string[AryCnt + 1];
                        if (PreDta != null)
                            System.Array.Copy(PreDta, TmpDta, Min(PreDta.Length, TmpDta.Length));
                        PreDta = TmpDta;

                        decimal[] TmpAmt = new decimal[AryCnt + 1];
                        if (LinAmt != null)
                            System.Array.Copy(LinAmt, TmpAmt, Min(LinAmt.Length, TmpAmt.Length));
                        LinAmt = TmpAmt;

                        string[] TmpHld = new string[AryCnt + 1];
                        if (Hldflg != null)
                            System.Array.Copy(Hldflg, TmpHld, Min(Hldflg.Length, TmpHld.Length));
                        Hldflg = TmpHld;

                        int[] TmpTot = new int[AryCnt + 1];
                        if (Totflg != null)
                            System.Array.Copy(Totflg, TmpTot, Min(Totflg.Length, TmpTot.Length));
                        Totflg = TmpTot;

                        PreDta[AryCnt] = ErrVal;
                        LinAmt[AryCnt] = MatPrc1;
                        // An empty Hldflg marks this as the vendor's own entry rather than a payee
                        // entry.
                        Hldflg[AryCnt] = "";
                        if (CurNdx >= MinCnt)
                        {
                            Totflg[AryCnt] = 1;
                        }
                        else
                        {
                            Totflg[AryCnt] = 0;
                        }
                    }
                }
                if (LinAmt != null)
                { // Start printable
                    // Only entries whose Totflg is 1 are printed, each as one check with its
                    // header, detail rows, totals and trailer.
                    for (int prtPtr = 1; prtPtr <= LinAmt.GetUpperBound(0); prtPtr++)
                    {
                        if (Totflg[prtPtr] == 1)
                        {
                            // Cancel and Minimize
                            Application.DoEvents();
                            if (PrintingStopLight.IsRed)
                            {
                                return;
                            }
                            // PagPtr becomes -1 once any entry prints. If it stays 0, the closing
                            // message is shown.
                            PagPtr = -1;
                            Dta = PreDta[prtPtr];
                            // Takes the first row of the entry's tab-joined data, and Dta keeps
                            // the remaining rows for the loop below.
                            for (int fldPtr = 1; fldPtr <= ExpAry.GetUpperBound(0); fldPtr++)
                            {
                                ExpAry[fldPtr] = Str_Nxt_Str(1, ref Dta, "\t");
                            }
                            Tmp[1] = ExpAry[1];
                            Tmp[2] = ExpAry[2];
                            if (Hldflg[prtPtr].Length > 0)
                            {
                                Tmp[2] = Tmp[2] + "  And  " + Hldflg[prtPtr];
                                ExpAry[5] = "";
                                ExpAry[6] = "";
                            }
                            // Columns 1 and 2, plus the payee when there is one, are printed as
                            // the form header.
                            ReportUtilities.Rpt_Usg_Str(connection, "acpinv.vndnum,actpay.vndnme", RptLns[1], Tmp, ref RptLin, ref BegRow, ref GlobalValues.RptHdr, eRowType.FORMHEADER);
                            PagNum = -1;
                            // PagNum -1 forces at least one pass. Each pass prints the current row
                            // and then reads the next one from Dta until Dta is empty.
                            while ((Dta.Length > 0) || (PagNum == -1))
                            {
                                PagNum = 0;
                                Tmp[1] = ExpAry[3];
                                // Column 9 holds a job record number. When it is set, the job name
                                // from actrec is shown beside it; otherwise column 10 is shown as
                                // is.
                                if (ExpAry[9].Length > 0)
                                {
                                    Tmp[2] = ExpAry[9] + "   " + MiddleMan.GetField(connection, "actrec", "jobnme", Str_Num_Val(ExpAry[9]).ToString(), "recnum");
                                }
                                else
                                {
                                    Tmp[2] = ExpAry[10];
                                }
                                Tmp[3] = ExpAry[4];
                                Tmp[4] = ExpAry[5];
                                Tmp[5] = ExpAry[6];
                                Tmp[6] = ExpAry[7];

                                // Premium shows the hldrem column and Professional the retain
                                // column. Any other edition prints no detail line, but the row
                                // still goes into the totals.
                                if (GateKeeper.GetProductEdition() == ProductEdition.Premium)
                                {
                                    ReportUtilities.Rpt_Usg_Str(connection, "acpinv.invnum,acpinv*jobnam,acpinv.invbal,acpinv.hldrem,acpinv.dscavl,acpinv.setpay", RptLns[2], Tmp, ref RptLin, ref BegRow, ref GlobalValues.RptHdr);
                                }
                                else if (GateKeeper.GetProductEdition() == ProductEdition.Professional)
                                {
                                    ReportUtilities.Rpt_Usg_Str(connection, "acpinv.invnum,acpinv*jobnam,acpinv.invbal,acpinv.retain,acpinv.dscavl,acpinv.setpay", RptLns[2], Tmp, ref RptLin, ref BegRow, ref GlobalValues.RptHdr);
                                }

                                LinAmt1 += Str_Num_Val(ExpAry[4]);
                                Ret2 += Str_Num_Val(ExpAry[5]);
                                Dis2 += Str_Num_Val(ExpAry[6]);
                                MatPrc3 += Str_Num_Val(ExpAry[7]);
                                // GlbDta is reloaded with the row just printed, using the same
                                // 1-based layout as ExpAry.
                                GlobalValues.GlbDta = new string[ExpAry.GetUpperBound(0) + 1];
                                for (int glbPtr = 1; glbPtr <= ExpAry.GetUpperBound(0); glbPtr++)
                                {
                                    GlobalValues.GlbDta[glbPtr] = ExpAry[glbPtr];
                                }
                                ExpAry = new string[ExpAry.GetUpperBound(0) + 1];
                                if (Dta.Length == 0)
                                {
                                    break;
                                }
                                PagNum = -1;
                                for (int fldPtr = 1; fldPtr <= ExpAry.GetUpperBound(0); fldPtr++)
                                {
                                    ExpAry[fldPtr] = Str_Nxt_Str(1, ref Dta, "\t");
                                }
                            }

                            Tmp[1] = Str_Fmt_Num(LinAmt1, 0);
                            Tmp[2] = Str_Fmt_Num(Ret2, 0);
                            Tmp[3] = Str_Fmt_Num(Dis2, 0);
                            Tmp[4] = Str_Fmt_Num(MatPrc3, 0);

                            // Called with the indexes of the totals and trailer lines just before
                            // those lines print.
                            ReportUtilities.Rpt_Wid_Orp(connection, "3,4", RptLns, GlobalValues.RptHdr, ref RptLin, ref BegRow);

                            ReportUtilities.Rpt_Usg_Str(connection, "", RptLns[3], Tmp, ref RptLin, ref BegRow, ref GlobalValues.RptHdr);

                            if (GateKeeper.GetProductEdition() == ProductEdition.Premium)
                            {
                                ReportUtilities.Rpt_Usg_Str(connection, "acpinv.invbal,acpinv.hldrem,acpinv.dscavl,acpinv.setpay", RptLns[4], Tmp, ref RptLin, ref BegRow, ref GlobalValues.RptHdr, eRowType.TRAILER);
                            }
                            else if (GateKeeper.GetProductEdition() == ProductEdition.Professional)
                            {
                                ReportUtilities.Rpt_Usg_Str(connection, "acpinv.invbal,acpinv.retain,acpinv.dscavl,acpinv.setpay", RptLns[4], Tmp, ref RptLin, ref BegRow, ref GlobalValues.RptHdr, eRowType.TRAILER);
                            }

                            // The totals are reset so the next check starts from zero. BegRow and
                            // RptLin go back to the values saved before any check printed.
                            LinAmt1 = 0;
                            Ret2 = 0;
                            Dis2 = 0;
                            MatPrc3 = 0;
                            ReportUtilities.Rpt_End_Rpt(connection, ref RptLin);
                            BegRow = PagCnt;
                            RptLin = TtlRow;
                        }
                    }
                }
                // If no check was printed, tell the user.
                string ChkNam = "checks";
                // Premium uses the word "cheques", and all other editions use "checks".
                if (GateKeeper.GetProductEdition() == ProductEdition.Premium)
                {
                    ChkNam = "cheques";
                }
                // This is also reached when entries existed but none of them met the minimum.
                if (PagPtr == 0)
                {
                    MBMessageBox.mbMsgBox("No " + ChkNam + " meet the minimum number of invoices.");
                    PrintingStopLight.IsRed = true;
                }
            }
        }
    }
}
