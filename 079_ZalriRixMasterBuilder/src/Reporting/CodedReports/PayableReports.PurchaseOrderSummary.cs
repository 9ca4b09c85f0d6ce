/*
 * Builds two coded payables reports and a layout check for the report writer. Vfy_AP_Chk confirms
 * that a locked report layout still holds the voucher or check fields it needs and finds each one,
 * with shorter overloads that fill the unused outputs with locals. Rpt04010299 reads vouchers and
 * compares their payable-account line amounts with their job cost postings. For each voucher whose
 * totals differ it prints the voucher, its job cost lines and a variance line, and it ends with a
 * grand total; row GUIDs from the printed lines feed formula strings for the variance lines.
 * Rpt04070521 prints a credit card reconciliation from the open reconciliation form's grid and
 * text boxes, and HandleVendorCheckPostingDateAlert sends a program alert when a check date does
 * not match its posting period.
 */
using NorveTor.SQL;
using ZalriRix.BusinessLogic;
using ZalriRix.DataAccess;
using ZalriRix.DrillDown;
using ZalriRix.MasterBuilder.AppInit;
using ZalriRix.MasterBuilder.CodePort;
using ZalriRix.MasterBuilder.CodePort.Controls;
using ZalriRix.MasterBuilder.UIManagement;
using ZalriRix.MasterBuilder.UserMessages;
using ZalriRix.MasterBuilder.Utilities;
using ZalriRix.Messaging;
using ZalriRix.PrintingUtilities;
using ZalriRix.ReportManager;
using ZalriRix.StringUtilities;
using System;
using System.Windows.Forms;

namespace ZalriRix.MasterBuilder.Reporting.CodedReports
{
    public partial class PayableReports
    {
        #region Private Methods

        /// <summary>
        /// Returns 0 when every required field name occurs in FldStr, or -1 after showing a message
        /// that names the first missing one. A Vouch of -1 selects voucher mode, which requires and
        /// finds the discount-taken, paid, invoice total, retainage, vendor and job fields. Any
        /// other value selects check mode, which finds the actpay record number and name instead.
        /// Outputs that belong to the mode not selected keep the values the caller passed.
        /// </summary>
        private static int Vfy_AP_Chk(
            string FldStr,
            ref int DscPos,
            ref int PayPos,
            ref int ApPos,
            ref int VndPos,
            ref int VNmPos,
            int Vouch,
            ref int DscTknPos,
            ref int AmtPadPos,
            ref int InvTtlPos,
            ref int RetainPos,
            ref int JobNumPos
        )
        {
            string FieldString = string.Empty;
            string ReqFlds = string.Empty;
            string FldCk = string.Empty;

            // These three invoice fields are needed in both modes. The loop below consumes this
            // string token by token, so it is rebuilt on every call.
            FldCk = "acpinv.dscavl,acpinv.setpay,acpinv.recnum";
            if (Vouch == -1)
            {
                FldCk += ",acpinv.dsctkn,acpinv.amtpad,acpinv.invttl,acpinv.retain,acpinv.vndnum,acpinv.jobnum";
                ReqFlds = "vouchers";
            }
            else
            {
                FldCk += ",actpay.recnum,actpay.vndnme";
                // The word appears only in the error message, so Canadian editions read "cheques".
                ReqFlds = GateKeeper.GetProductEdition() == ProductEdition.Canada ? "cheques" : "checks";
            }

            // Each pass takes the next comma-separated name off FldCk, which is passed by ref, and
            // the loop ends once the list is empty. The test is a case-insensitive substring
            // search over the whole layout string, because the names are lower case and FldStr is
            // lowered before the search.
            while (FldCk.Length > 0)
            {
                FieldString = MBString.Str_Nxt_Str(1, ref FldCk, ",");
                if (FldStr.ToLower().IndexOf(FieldString) + 1 == 0)
                {
                    MBMessageBox.mbMsgBox("Unable to print " + ReqFlds + ". Required field '" + FieldString + "' has been deleted from the locked report file.");
                    return (-1);
                }
            }

            // Positions are looked up only after the whole check passes, so a failed check leaves
            // every output untouched.
            DscPos = MBString.Str_Ins_Col(FldStr.ToLower(), "acpinv.dscavl", ",");
            PayPos = MBString.Str_Ins_Col(FldStr.ToLower(), "acpinv.setpay", ",");
            ApPos = MBString.Str_Ins_Col(FldStr.ToLower(), "acpinv.recnum", ",");

            if (Vouch == -1)
            {
                DscTknPos = MBString.Str_Ins_Col(FldStr.ToLower(), "acpinv.dsctkn", ",");
                AmtPadPos = MBString.Str_Ins_Col(FldStr.ToLower(), "acpinv.amtpad", ",");
                InvTtlPos = MBString.Str_Ins_Col(FldStr.ToLower(), "acpinv.invttl", ",");
                RetainPos = MBString.Str_Ins_Col(FldStr.ToLower(), "acpinv.retain", ",");
                VndPos = MBString.Str_Ins_Col(FldStr.ToLower(), "acpinv.vndnum", ",");
                JobNumPos = MBString.Str_Ins_Col(FldStr.ToLower(), "acpinv.jobnum", ",");
            }
            else
            {
                // In check mode VndPos holds the position of actpay.recnum rather than
                // acpinv.vndnum, so what it points at depends on Vouch.
                VndPos = MBString.Str_Ins_Col(FldStr.ToLower(), "actpay.recnum", ",");
                VNmPos = MBString.Str_Ins_Col(FldStr.ToLower(), "actpay.vndnme", ",");
            }

            return (0);
        }

        /// <summary>
        /// Each shorter overload declares the trailing outputs as zeroed locals and forwards to the
        /// full version, so those positions are computed and then discarded.
        /// </summary>
        private static int Vfy_AP_Chk(
            string FldStr,
            ref int DscPos,
            ref int PayPos,
            ref int ApPos,
            ref int VndPos,
            ref int VNmPos,
            int Vouch,
            ref int DscTknPos,
            ref int AmtPadPos,
            ref int InvTtlPos,
            ref int RetainPos
        )
        {
            int JobNumPos = 0;
            return Vfy_AP_Chk(FldStr, ref DscPos, ref PayPos, ref ApPos, ref VndPos, ref VNmPos, Vouch, ref DscTknPos, ref AmtPadPos, ref InvTtlPos, ref RetainPos, ref JobNumPos);
        }

        private static int Vfy_AP_Chk(
            string FldStr,
            ref int DscPos,
            ref int PayPos,
            ref int ApPos,
            ref int VndPos,
            ref int VNmPos,
            int Vouch,
            ref int DscTknPos,
            ref int AmtPadPos,
            ref int InvTtlPos
        )
        {
            int RetainPos = 0, JobNumPos = 0;
            return Vfy_AP_Chk(FldStr, ref DscPos, ref PayPos, ref ApPos, ref VndPos, ref VNmPos, Vouch, ref DscTknPos, ref AmtPadPos, ref InvTtlPos, ref RetainPos, ref JobNumPos);
        }

        private static int Vfy_AP_Chk(
            string FldStr,
            ref int DscPos,
            ref int PayPos,
            ref int ApPos,
            ref int VndPos,
            ref int VNmPos,
            int Vouch,
            ref int DscTknPos,
            ref int AmtPadPos
        )
        {
            int InvTtlPos = 0, RetainPos = 0, JobNumPos = 0;
            return Vfy_AP_Chk(FldStr, ref DscPos, ref PayPos, ref ApPos, ref VndPos, ref VNmPos, Vouch, ref DscTknPos, ref AmtPadPos, ref InvTtlPos, ref RetainPos, ref JobNumPos);
        }

        private static int Vfy_AP_Chk(
            string FldStr,
            ref int DscPos,
            ref int PayPos,
            ref int ApPos,
            ref int VndPos,
            ref int VNmPos,
            int Vouch,
            ref int DscTknPos
        )
        {
            int AmtPadPos = 0, InvTtlPos = 0, RetainPos = 0, JobNumPos = 0;
            return Vfy_AP_Chk(FldStr, ref DscPos, ref PayPos, ref ApPos, ref VndPos, ref VNmPos, Vouch, ref DscTknPos, ref AmtPadPos, ref InvTtlPos, ref RetainPos, ref JobNumPos);
        }

        private static int Vfy_AP_Chk(
            string FldStr,
            ref int DscPos,
            ref int PayPos,
            ref int ApPos,
            ref int VndPos,
            ref int VNmPos,
            int Vouch
        )
        {
            int DscTknPos = 0, AmtPadPos = 0, InvTtlPos = 0, RetainPos = 0, JobNumPos = 0;
            return Vfy_AP_Chk(FldStr, ref DscPos, ref PayPos, ref ApPos, ref VndPos, ref VNmPos, Vouch, ref DscTknPos, ref AmtPadPos, ref InvTtlPos, ref RetainPos, ref JobNumPos);
        }

        /// <summary>
        /// Unlike the other overloads, this one takes no Vouch and passes 0, which selects check
        /// mode.
        /// </summary>
        private static int Vfy_AP_Chk(
            string FldStr,
            ref int DscPos,
            ref int PayPos,
            ref int ApPos,
            ref int VndPos,
            ref int VNmPos
        )
        {
            int DscTknPos = 0, AmtPadPos = 0, InvTtlPos = 0, RetainPos = 0, JobNumPos = 0;
            return Vfy_AP_Chk(FldStr, ref DscPos, ref PayPos, ref ApPos, ref VndPos, ref VNmPos, 0, ref DscTknPos, ref AmtPadPos, ref InvTtlPos, ref RetainPos, ref JobNumPos);
        }

        #endregion Private Methods

        #region Public Methods

        /// <summary>
        /// Writes the voucher-versus-job-cost variance report through the ReportUtilities writers.
        /// RptLns[1] is the voucher line, [2] each job cost line, [3] the variance, [5] the line
        /// after the variance and [4] the grand total, so RptLns needs at least six entries.
        /// drillDownController receives rows for the voucher and job cost lines and may be null
        /// through the one-argument overload. Early exits return without ending the report.
        /// </summary>
        public static void Rpt04010299(string[] RptLns, Controller drillDownController)
        {
            // The using block disposes the connection on every return path, including the early
            // exits below.
            var transaction = DatabaseConnection.singleton.Database.CreateConnection();

            using (transaction)
            {
                decimal VchTtl;
                decimal AddlUseTx;
                string A = string.Empty;
                int i2;
                decimal PaySum, AcpStAmt = 0;
                string LnActAmts = string.Empty, Fields = string.Empty;
                string Action = string.Empty;
                decimal AcpInvTtl, LgrRcd, ActNum;
                int NumFlds, NumFld, Cnt;
                int HdrCur = 0, HdrPos = 0;
                // FldAry is reused for every printed line, with index 0 unused. Slots not set for
                // the current line keep values from earlier lines.
                string[] FldAry = new string[21];
                string[] FldAry1 = null;
                string Fld = string.Empty;
                string TmpHdr = string.Empty;
                string HdrStr = string.Empty;
                int VListNumUpperBound = 0;

                // Maps acpinv.status to display text by index. Indexes 0 and 6 stay null, and the
                // query below drops every status of 5 or higher.
                string[] VouStat = new string[7];
                VouStat[1] = "Open";
                VouStat[2] = "Review";
                VouStat[3] = "Dispute";
                VouStat[4] = "Paid";
                VouStat[5] = "Void";

                // VALIDATE PERIOD
                if (StandardReports.Rpt_Vfy_Prd(HdrCur) != 0)
                {
                    // A failed period check ends the report before any database read.
                    return;
                }

                // GET LEDGER SETUP
                if (!LedgerSetup.GetLedgerSetUp(
                        transaction,
                        ref LedgerProps.LgrDed,
                        ref LedgerProps.FiscalYearEnd,
                        ref LedgerProps.DefaultPeriod,
                        ref LedgerProps.VerifyPeriod,
                        ref LedgerProps.LgrLow,
                        ref LedgerProps.LgrHgh,
                        ref LedgerProps.LowLgr,
                        ref LedgerProps.HghLgr,
                        ref LedgerProps.POTaxSub,
                        ref LedgerProps.DirCostSub,
                        ref LedgerProps.OvrCstSub,
                        ref LedgerProps.RequireCostTypeOnExpenseAccount,
                        ref LedgerProps.UseTaxPayable,
                        ref LedgerProps.UseTaxWIP,
                        ref LedgerProps.UseTaxDirectCost,
                        ref LedgerProps.UseTaxOverheadCost,
                        ref LedgerProps.UseTaxEquipmentCost,
                        ref LedgerProps.RequireUseTaxExpensePostingAccounts))
                {
                    // If the ledger setup cannot be loaded the report stops. LedgerProps supplies
                    // the account ranges used later to pick payable lines.
                    MessageStrings.Std_Msg(4, ref HdrPos, TmpHdr);
                    return;
                }

                // SETUP REPORT HEADER
                TmpHdr = GlobalValues.RptHdr;
                // TmpHdr carries the header text passed to the writers, while HdrStr is a copy
                // that the loop below consumes.
                HdrStr = GlobalValues.RptHdr;

                // CALCULATE TAB POSITION TO END OF REPORT HEADER
                while (HdrStr.Length > 0)
                {
                    // Each pass consumes one header line from HdrStr and adds the number extracted
                    // from it to HdrCur, so HdrCur ends as the sum over all header lines. Fld only
                    // advances the string.
                    HdrCur = (int)(HdrCur + MBString.Str_Num_Val(MBString.Str_Nxt_Str(3, ref HdrStr, "\t")));
                    Fld = MBString.Str_Nxt_Str(2, ref HdrStr, GlobalConstants.CrtLnf);
                }

                // START REPORT
                // ADD VOUCHERS TO REPORT
                var passedInQuery = GlobalValues.RptSql;
                // The filter is joined with Where or And depending on whether "WHERE" appears
                // anywhere in the query text, ignoring case. Keeping statuses below 5 excludes
                // Void vouchers.
                if (GlobalValues.RptSql.ToUpper().IndexOf("WHERE") + 1 == 0)
                {
                    passedInQuery += " Where acpinv.status < 5";
                }
                else
                {
                    passedInQuery += " And acpinv.status < 5";
                }
                passedInQuery += " Order By acpinv.recnum";

                Fields = GlobalValues.AllFld;
                // The job cost and line-item fields are added so that Rpt_Chk_Scr checks them
                // along with the layout fields and the calculated and where fields.
                Fields += ",apivln.actnum,apivln.extttl,apivln.recnum,jobcst.cstamt,jobcst.recnum,jobcst.jobnum,jobcost.lgrrec,actrec.jobnme";
                Action = StandardReports.Rpt_Fld_Clc();
                string Where = StandardReports.Rpt_Whr_Fld();
                Fields += Action + Where;

                // VERIFY THAT THE REQUIRED FIELDS ARE IN THE LAYOUT AND CHECK ERRORS
                if (StandardReports.Rpt_Chk_Scr(ref Fields) == -1)
                {
                    // A -1 from the check turns the stop light red, so printing halts without
                    // output.
                    PrintingStopLight.IsRed = true;
                    return;
                }

                // ReadData overwrites Fields through its out parameter, so NumFlds below counts
                // the returned columns rather than the list built above.
                RowData queryResult = transaction.ReadData(passedInQuery, false, out Fields, false, false);
                var allFormattedLines = queryResult.GetFieldData();
                NumFld = allFormattedLines.Count;

                // COUNT FIELDS
                NumFlds = Fields.Split(',').Length;
                string[] FldArr = new string[NumFlds + 1];
                // NumFld is the row count. With no rows, a message is shown and printing stops.
                if (NumFld == 0)
                {
                    MBMessageBox.mbMsgBox("No matching records found!");
                    PrintingStopLight.IsRed = true;
                    return;
                }

                string JobStr = string.Empty;
                string VarGUIDs = string.Empty;
                foreach (var formattedLine in allFormattedLines)
                {
                    // Field values start at index 1. FldArr[1] is later used as the voucher record
                    // number, and FldArr[7] as the ledger record matched against jobcst.lgrrec.
                    FldArr = formattedLine.ConvertToStringArray();
                    // Lets pending UI events run, so a cancel that sets PrintingStopLight red is
                    // seen before the next voucher.
                    Application.DoEvents();
                    if (PrintingStopLight.IsRed)
                    {
                        return;
                    }

                    LgrRcd = FldArr[7].Str_Num_Val();
                    AcpInvTtl = FldArr[1].Str_Num_Val();

                    FldAry[1] = FldArr[1];
                    FldAry[2] = FldArr[2];
                    FldAry[3] = FldArr[3];
                    FldAry[4] = FldArr[4];
                    // A status from 1 to 4 becomes its text, and a status of 0 gives null.
                    FldAry[5] = VouStat[(int)FldArr[5].Str_Num_Val()];
                    FldAry[6] = FldArr[6];
                    PaySum = 0;

                    LnActAmts = "apivln.actnum,apivln.extttl,acpinv.pstamt";

                    // AcpInvTtl holds the record number from FldArr[1], not an amount, and it
                    // selects this voucher's line items.
                    A = "Select " + LnActAmts + " From apivln,acpinv,apivln inner join acpinv on apivln.recnum = acpinv.recnum where acpinv.recnum = " + AcpInvTtl.ToString();
                    string[] FldActAmts = new string[4];
                    RowData apivlnSqlResult = transaction.ReadData(A);
                    var allapivlnRows = apivlnSqlResult.GetFieldData();
                    AddlUseTx = 0;
                    foreach (var apivlnfieldrow in allapivlnRows)
                    {
                        FldActAmts = apivlnfieldrow.ConvertToStringArray();
                        ActNum = FldActAmts[1].Str_Num_Val();
                        // Only lines whose account number falls inside ledger range 13 or ledger
                        // range 3, inclusive at both ends, count toward PaySum.
                        if ((ActNum >= LedgerProps.LgrLow[13] && ActNum <= LedgerProps.LgrHgh[13]) || (ActNum >= LedgerProps.LgrLow[3] && ActNum <= LedgerProps.LgrHgh[3]))
                        {
                            PaySum += FldActAmts[2].Str_Num_Val();
                            if (GateKeeper.GetProductEdition() == ProductEdition.Canada)
                            {
                                // Assigned rather than added, so the tax value from the last
                                // matching line is counted once however many lines match. Example:
                                // matching lines of 100 and 50 with pstamt 7 give a PaySum of 157.
                                AddlUseTx = FldActAmts[3].Str_Num_Val();
                            }
                        }
                    }

                    PaySum += AddlUseTx;
                    // Vouchers with nothing posted to those ranges are skipped and never printed.
                    if (Math.Abs(PaySum) > 0)
                    {
                        // Clears the job cost entries from the previous voucher. The Array.Resize
                        // below then trims the array to this voucher's count.
                        if (FldAry1 != null)
                        {
                            Array.Clear(FldAry1, 0, FldAry1.Length);
                        }

                        VchTtl = 0;
                        LnActAmts = "jobcst.cstamt,jobcst.recnum,jobcst.jobnum";
                        A = "Select " + LnActAmts + " From jobcst Where lgrrec = " + LgrRcd.ToString();
                        FldActAmts = new string[4];

                        RowData jobCstSqlResult = transaction.ReadData(A);
                        var alljobCstRows = jobCstSqlResult.GetFieldData();

                        Cnt = 0;
                        i2 = 0;
                        // Each job cost row is stored from index 1 upward as record number, job
                        // number and amount joined by tabs, and its amount is added to VchTtl. i2
                        // becomes -1 once any row exists, and that gates the printing of job cost
                        // lines. With no rows, the cleared array from an earlier voucher stays as
                        // it is and is ignored.
                        foreach (var jobCstFieldRow in alljobCstRows)
                        {
                            FldActAmts = jobCstFieldRow.ConvertToStringArray();

                            i2 = -1;
                            Cnt++;
                            Array.Resize(ref FldAry1, Cnt + 1);
                            FldAry1[Cnt] = FldActAmts[2] + "\t" + FldActAmts[3] + "\t" + FldActAmts[1];
                            VchTtl += FldActAmts[1].Str_Num_Val();
                        }

                        // Only a voucher whose payable total differs from its job cost total is
                        // printed. Example: a PaySum of 500 and a VchTtl of 450 print the voucher,
                        // its job lines and a variance.
                        if (PaySum != VchTtl)
                        {
                            FldAry[7] = PaySum.Str_Fmt_Num(0);
                            ReportUtilities.Rpt_Wid_Orp(transaction, "1,2", RptLns, GlobalValues.RptHdr, ref TmpHdr, ref HdrCur);
                            ReportUtilities.Rpt_Usg_Str(transaction, "acpinv.recnum,acpinv.invnum,acpinv.invdte,acpinv.dscrpt,acpinv.status,acpinv.invttl,acpinv*jobcst", RptLns[1], FldAry, ref TmpHdr, ref HdrCur, ref GlobalValues.RptHdr, "acpinv*jobcst");

                            // The voucher line's row GUID is read right after the line is written,
                            // and it becomes the first term of the variance formula.
                            var firstRowGUID = ReportUtilities.GetLastReportGUID();
                            // Hands the rows just written to the drill-down controller.
                            // VListNumUpperBound is shared by ref across every such call.
                            JobStr = ReportUtilities.GetBottomDetailRows(RptLns[1] + GlobalConstants.CrtLnf, TmpHdr, ref VListNumUpperBound);
                            ReportUtilities.CodedReportMiracleWorker(RptLns[1], JobStr, drillDownController, ref VListNumUpperBound);

                            string beginRowGUID = string.Empty, endRowGUID = string.Empty;
                            if (i2 != 0)
                            {
                                bool getBeginRowGUIDRaw = true;
                                for (Cnt = 1; Cnt <= FldAry1.GetUpperBound(0); Cnt++)
                                {
                                    // Each stored entry is split on tabs in the order it was
                                    // built: record number into slot 1, job number into slot 2 and
                                    // amount into slot 4. Slot 3 gets the job name, looked up in
                                    // actrec by the job number.
                                    A = FldAry1[Cnt];
                                    FldAry[1] = MBString.Str_Nxt_Str(1, ref A, "\t");
                                    FldAry[2] = MBString.Str_Nxt_Str(1, ref A, "\t");
                                    FldAry[3] = MiddleMan.GetField(transaction, "actrec", "jobnme", (FldAry[2].Str_Num_Val().ToString()), "recnum");
                                    FldAry[4] = MBString.Str_Nxt_Str(1, ref A, "\t");
                                    ReportUtilities.Rpt_Usg_Str(transaction, "jobcst*recnum,jobcst*jobnum,jobcst*jobnme,acpinv*jobcst", RptLns[2], FldAry, ref TmpHdr, ref HdrCur, ref GlobalValues.RptHdr, "acpinv*jobcst");
                                    // The first job line's GUID starts the range and each later
                                    // one moves its end, so the pair spans all of this voucher's
                                    // job lines.
                                    if (getBeginRowGUIDRaw)
                                    {
                                        beginRowGUID = ReportUtilities.GetLastReportGUID();
                                        endRowGUID = beginRowGUID;
                                        getBeginRowGUIDRaw = false;
                                    }
                                    else
                                        endRowGUID = ReportUtilities.GetLastReportGUID();

                                    JobStr = ReportUtilities.GetBottomDetailRows(RptLns[2] + GlobalConstants.CrtLnf, TmpHdr, ref VListNumUpperBound);
                                    ReportUtilities.CodedReportMiracleWorker(RptLns[2], JobStr, drillDownController, ref VListNumUpperBound, "jobcst.recnum", "jobcst*recnum");
                                }
                            }

                            // The variance printed is PaySum minus VchTtl, so 500 and 450 give 50.
                            FldAry[1] = (PaySum - VchTtl).Str_Fmt_Cur();
                            var beginRowFormula = string.Empty;
                            // The formula text subtracts a Sum over the job line range from the
                            // voucher line. The GUIDs are wrapped in GlobalValues.CHR167, and
                            // CHR164 follows the field name. With no job lines, no formula is
                            // passed.
                            if (!string.IsNullOrEmpty(beginRowGUID))
                            {
                                beginRowFormula = "acpinv*varnce" + GlobalValues.CHR164 + GlobalValues.CHR167 + firstRowGUID + GlobalValues.CHR167 + "-Sum(" + GlobalValues.CHR167 + beginRowGUID + GlobalValues.CHR167 + ".." + GlobalValues.CHR167 + endRowGUID + GlobalValues.CHR167 + ")";
                            }

                            ReportUtilities.Rpt_Usg_Str(transaction, "acpinv*varnce", RptLns[3], FldAry, ref TmpHdr, ref HdrCur, ref GlobalValues.RptHdr, "acpinv*varnce", beginRowFormula);
                            var varianceGUID = ReportUtilities.GetLastReportGUID();

                            // Each variance GUID is appended with a leading "+", so the grand
                            // total formula adds them all.
                            VarGUIDs = VarGUIDs + "+" + GlobalValues.CHR167 + varianceGUID + GlobalValues.CHR167;
                            // Running total for the grand total line; variances of 50 and -20 give
                            // 30.
                            AcpStAmt = AcpStAmt + PaySum - VchTtl;
                            // RptLns[5] is written with an empty field list after each printed
                            // voucher.
                            ReportUtilities.Rpt_Usg_Str(transaction, "", RptLns[5], FldAry, ref TmpHdr, ref HdrCur, ref GlobalValues.RptHdr);
                        }
                    }

                    FldArr = new string[FldArr.GetUpperBound(0) + 1];
                }

                FldAry[1] = AcpStAmt.Str_Fmt_Cur();
                var acpInvVarGUID = string.Empty;
                if (VarGUIDs.Length > 0)
                {
                    // If no variance lines were printed, the total line gets no formula. Otherwise
                    // VarGUIDs begins with "+".
                    acpInvVarGUID = "acpinv*varnce" + GlobalValues.CHR164 + VarGUIDs;
                }
                ReportUtilities.Rpt_Usg_Str(transaction, "acpinv*varnce", RptLns[4], FldAry, ref TmpHdr, ref HdrCur, ref GlobalValues.RptHdr, "acpinv*varnce", acpInvVarGUID);
                // Ends the report using the header text as updated by the writers.
                ReportUtilities.Rpt_End_Rpt(transaction, ref TmpHdr);
            }
        }

        /// <summary>
        /// Runs the report without a drill-down controller.
        /// </summary>
        public static void Rpt04010299(string[] RptLns)
        {
            Rpt04010299(RptLns, null);
        }

        /// <summary>
        /// Prints the credit card reconciliation from the open form named FRM4_7_5 and returns
        /// silently if none is open. Controls are fetched by name through reflection, so a renamed
        /// control fails at run time, and the error is caught, logged and shown below. RptLns[1] to
        /// [9] are used, so the array needs at least ten entries.
        /// </summary>
        public static void Rpt04070521(string[] RptLns)
        {
            try
            {
                string RpB = string.Empty, RptCB = string.Empty, RptCD = string.Empty;
                int k = 0, I1;
                string A1 = string.Empty, A2 = string.Empty;
                string[] BlnAry = new string[9]; // RPT.4.7.5.13
                string[] EndAry = new string[3]; // RPT.4.7.5.21

                Form Frm1 = null;
                bool modalFormOpen = false;

                // When several FRM4_7_5 forms are open, a modal one is preferred. The first loop
                // notes whether any of them is modal, and the second skips non-modal ones in that
                // case; otherwise the first match is taken.
                foreach (Form frm in Application.OpenForms)
                {
                    if (frm.Name.ToUpper() == "FRM4_7_5" && frm.Modal)
                    {
                        modalFormOpen = true;
                        break;
                    }
                }

                foreach (Form frm in Application.OpenForms)
                {
                    if (frm.Name.ToUpper() == "FRM4_7_5")
                    {
                        if (modalFormOpen && !frm.Modal)
                        {
                            continue;
                        }

                        Frm1 = frm;
                        break;
                    }
                }

                if (Frm1 == null)
                {
                    return;
                }

                var transaction = DatabaseConnection.singleton.Database.CreateConnection();

                using (transaction)
                {
                    // Print Report
                    VbxTextBox[] txt1 = ZalriRix.MasterBuilder.CodePort.TypeResolver.GetReflectedFieldFromForm<VbxTextBox[]>(Frm1, "Text1");
                    // Text1 is an array of text boxes. Element 2 holds the statement date, and
                    // element 4 holds the current balance printed at the end.
                    RptCD = txt1[2].Text;
                    VbxComboBox MBComboBox1 = ZalriRix.MasterBuilder.CodePort.TypeResolver.GetReflectedFieldFromForm<VbxComboBox>(Frm1, "cmbCardIssuer");

                    // The selection caption shows the card issuer, followed by the statement date
                    // when one is entered.
                    if (RptCD.Length > 0)
                    {
                        GlobalValues.RepSel = MBComboBox1.Text + "  Statement Date: " + RptCD.Trim();
                    }
                    else
                    {
                        GlobalValues.RepSel = MBComboBox1.Text;
                    }

                    RptCB = GlobalValues.RptHdr;
                    RpB = GlobalValues.RptHdr;

                    // This is the same header pass as in the voucher report: k ends as the sum of
                    // the numbers extracted from each header line.
                    while (RpB.Length > 0)
                    {
                        k = (int)(k + MBString.Str_Num_Val(MBString.Str_Nxt_Str(3, ref RpB, "\t")));
                        A2 = MBString.Str_Nxt_Str(2, ref RpB, GlobalValues.CrtLnf);
                    }

                    MBGrid Grid1 = ZalriRix.MasterBuilder.CodePort.TypeResolver.GetReflectedFieldFromForm<MBGrid>(Frm1, "Grid1");
                    // Grid rows run from 1 to the count that Fnd_Lst returns, so row 0 is never
                    // printed.
                    for (I1 = 1; I1 <= GridManager.Fnd_Lst(Grid1); I1++)
                    {
                        // A new array for each row stops a status from an earlier row from
                        // carrying over, because slot 2 is set only for cleared rows.
                        BlnAry = new string[9]; // RPT.4.7.5.13

                        // Rows that the form's IsCreditCardRow method flags print as section lines
                        // showing column 1. All other rows print as detail lines.
                        if (ZalriRix.MasterBuilder.CodePort.TypeResolver.InvokeReflectedBooleanMethodOnForm(Frm1, "IsCreditCardRow", I1))
                        {
                            EndAry[1] = Grid1.get_TextMatrix(I1, 1).Trim();
                            ReportUtilities.Rpt_Usg_Str(transaction, "lgrtrn*secnme", RptLns[1], EndAry, ref RptCB, ref k, ref GlobalValues.RptHdr);
                        }
                        else
                        {
                            BlnAry[1] = Grid1.get_TextMatrix(I1, 1);

                            // Only the exact text "Clear" in column 2 prints "On Statement"; any
                            // other value leaves the status empty.
                            if (Grid1.get_TextMatrix(I1, 2) == "Clear")
                            {
                                BlnAry[2] = "On Statement";
                            }

                            BlnAry[3] = Grid1.get_TextMatrix(I1, 3);
                            BlnAry[4] = Grid1.get_TextMatrix(I1, 4);
                            BlnAry[5] = Grid1.get_TextMatrix(I1, 5);
                            BlnAry[6] = Grid1.get_TextMatrix(I1, 6);
                            BlnAry[7] = Grid1.get_TextMatrix(I1, 7);

                            ReportUtilities.Rpt_Usg_Str(transaction, "lgrtrn*recnum,lgrtrn*status,lgrtrn*trnnum,lgrtrn*trndte,lgrtrn*payee1,lgrtrn*crdamt,lgrtrn*chgamt", RptLns[2], BlnAry, ref RptCB, ref k, ref GlobalValues.RptHdr);
                        }
                    }

                    // An empty array and the empty A1 write RptLns[3] with no fields.
                    BlnAry = new string[9]; // RPT.4.7.5.13
                    ReportUtilities.Rpt_Usg_Str(transaction, A1, RptLns[3], BlnAry, ref RptCB, ref k, ref GlobalValues.RptHdr);

                    // Each summary line puts one text box value in slot 1. These are written
                    // against lgrtrn*begbal, *crdvfy, *chgvfy and *endbal from Text11, Text3,
                    // Text5 and Text12 in turn.
                    VbxTextBox Text11A = ZalriRix.MasterBuilder.CodePort.TypeResolver.GetReflectedFieldFromForm<VbxTextBox>(Frm1, "Text11");
                    BlnAry[1] = Text11A.Text;
                    ReportUtilities.Rpt_Usg_Str(transaction, "lgrtrn*begbal", RptLns[4], BlnAry, ref RptCB, ref k, ref GlobalValues.RptHdr);

                    VbxTextBox Text3 = ZalriRix.MasterBuilder.CodePort.TypeResolver.GetReflectedFieldFromForm<VbxTextBox>(Frm1, "Text3");
                    BlnAry[1] = Text3.Text;
                    ReportUtilities.Rpt_Usg_Str(transaction, "lgrtrn*crdvfy", RptLns[5], BlnAry, ref RptCB, ref k, ref GlobalValues.RptHdr);

                    VbxTextBox Text5 = ZalriRix.MasterBuilder.CodePort.TypeResolver.GetReflectedFieldFromForm<VbxTextBox>(Frm1, "Text5");
                    BlnAry[1] = Text5.Text;
                    ReportUtilities.Rpt_Usg_Str(transaction, "lgrtrn*chgvfy", RptLns[6], BlnAry, ref RptCB, ref k, ref GlobalValues.RptHdr);

                    VbxTextBox Text12 = ZalriRix.MasterBuilder.CodePort.TypeResolver.GetReflectedFieldFromForm<VbxTextBox>(Frm1, "Text12");
                    BlnAry[1] = Text12.Text;
                    ReportUtilities.Rpt_Usg_Str(transaction, "lgrtrn*endbal", RptLns[7], BlnAry, ref RptCB, ref k, ref GlobalValues.RptHdr);
                    ReportUtilities.Rpt_Usg_Str(transaction, A1, RptLns[8], BlnAry, ref RptCB, ref k, ref GlobalValues.RptHdr);

                    // EndAry is reused, so its slot 1 now holds the current balance instead of the
                    // last section name.
                    EndAry[1] = txt1[4].Text;
                    ReportUtilities.Rpt_Usg_Str(transaction, "lgrtrn*curbal", RptLns[9], EndAry, ref RptCB, ref k, ref GlobalValues.RptHdr);

                    ReportUtilities.Rpt_End_Rpt(transaction, ref RptCB);
                }
            }
            catch (Exception ex)
            {
                // Any failure, including a missing control, is logged and shown instead of
                // reaching the caller.
                Sage.Diagnostics.Log.Exception(ex);
                MBMessageBox.mbMsgBox("Unable to print the Credit Card Reconciliation report due to the following error: " + ex.Message);
            }
        }

        /// <summary>
        /// Does nothing unless DateFunctions.AlertPostDateMismatch reports a mismatch between the
        /// check date and the posting year and period. In that case it builds one alert that points
        /// at ledger record LgrRcd in lgrtrn and sends it.
        /// </summary>
        public static void HandleVendorCheckPostingDateAlert(Transaction transaction, int postingYear, int PrdSet, string ChkDate, decimal LgrRcd)
        {
            bool postDateMismatch = DateFunctions.AlertPostDateMismatch(transaction, PrdSet, postingYear, ChkDate);
            if (postDateMismatch)
            {
                ProgramAlertManager.ProgramAlert programAlert = ProgramAlertManager.InitializeAlert();
                programAlert.RecordNumber = LgrRcd;
                programAlert.DrillTable = "lgrtrn";
                //Below is the value for - Accounts Payable Vendor Payment
                programAlert.TransactionSource = 14;
                programAlert.TransactionEnteredBy = GlobalConstants.CurUsr;
                programAlert.PostDateMismatch = postDateMismatch;
                programAlert.PostingYear = postingYear;
                programAlert.Period = PrdSet;
                programAlert.TransactionDate = ChkDate;

                // The alert is sent within the caller's transaction.
                ProgramAlertManager.SendProgamAlerts(transaction, programAlert);
            }
        }
        #endregion Public Methods
    }
}
