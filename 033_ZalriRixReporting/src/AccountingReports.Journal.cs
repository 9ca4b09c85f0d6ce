/*
 * Prints one ledger transaction for the general ledger detail report, and computes net changes and
 * opening cash for the cash flow report. Journal_PrnTrn starts at row k1 of ledgerResults and
 * reads consecutive rows that share a transaction number. It prints them through ReportUtilities
 * and hands k1, FldDta and LstSrc back positioned on the next transaction. It also records the
 * report cell keys of the debit and credit cells, so totals can be written as Sum ranges and
 * appended to tranTotalDebitGUID and tranTotalCreditGUID. The three cash flow helpers read account
 * numbers from lgract and combine GetAccountPeriodBalance results for the end period with those
 * for the period before the start.
 */
using System;
using System.Collections.Generic;
using System.Data;
using NorveTor.SQL;
using ZalriRix.DataAccess;
using ZalriRix.ReportManager;
using ZalriRix.StringUtilities;
using ZalriRix.NumberUtilities;

namespace ZalriRix.Reporting
{
    // The general ledger detail line printer (Rpt02050021) and the cash flow helpers
    // (Rpt02090021), in the SQL form of the older copy's AccountingReports.cs (072): the query
    // rows come from the report's row list and the company connection instead of CodeBase
    // cursors.
    public partial class AccountingReports
    {
        /// <summary>
        /// Prints one ledger transaction: its header line, each of its lines, the transaction
        /// totals, its note and, when asked for, its job cost lines. k1 is the index of the row in
        /// ledgerResults; on return it and FldDta stand on the first row of the next transaction,
        /// and LstSrc holds that row's source (-1 at the end of the rows).
        /// </summary>
        private static void Journal_PrnTrn
        (
            Connection dbConn,
            ref string[] FldDta,
            string[] RptLns,
            ref string RptHdr,
            ref string DtlTxt,
            ref int TxtHgt,
            ref int LstSrc,
            ref int k1,
            List<string> ledgerResults,
            string[] TtlDta,
            ref decimal GrdDbt,
            ref decimal GrdCrd,
            ref decimal SrcDbt,
            ref decimal SrcCrd,
            string FldStr,
            ref DrillDown.Controller mDrillDownController,
            ref string detailRows,
            ref int rowNumber,
            ref string tranTotalDebitGUID,
            ref string tranTotalCreditGUID,
            ref int skipJobCount)
        {
            int IssFlg = 0;
            string ColRfr = string.Empty;
            string ColRf1 = string.Empty;
            decimal ChkAmt = 0;
            decimal ChkAm3 = 0;
            decimal ChkVal1 = 0;
            string WrkVal = string.Empty;
            // Read before the loop because FldDta is replaced by later rows, so the note printed
            // after the loop is the one on the transaction's first row.
            string ChkStr = FldDta[14];
            decimal DblVal = 0;

            ReportUtilities.Rpt_Wid_Orp(dbConn, "2,3,3,4,5", RptLns, RptHdr, ref DtlTxt, ref TxtHgt);

            // Status values of 3 or more are void; the description is printed as "Void".
            if (MBString.Str_Num_Val(FldDta[15]) < 3m)
            {
                ReportUtilities.Rpt_Usg_Str(dbConn, FldStr, RptLns[2], FldDta, ref DtlTxt, ref TxtHgt, ref RptHdr);
                IssFlg = 0;
            }
            else
            {
                // Only the header print sees the changed description; FldDta is replaced as soon
                // as the loop moves to the next row.
                FldDta[5] = "Void";
                ReportUtilities.Rpt_Usg_Str(dbConn, FldStr, RptLns[2], FldDta, ref DtlTxt, ref TxtHgt, ref RptHdr);
                // IssFlg of -1 makes the loop skip printing and summing every line of the
                // transaction. It also sends the totals to RptLns[9] instead of the transaction
                // total lines.
                IssFlg = -1;
            }

            detailRows = ReportUtilities.GetBottomDetailRows(RptLns[2] + GlobalValues.CrtLnf, DtlTxt, ref rowNumber);
            ReportUtilities.CodedReportMiracleWorker(RptLns[2], detailRows, mDrillDownController, ref rowNumber, "", "", "", "", false);

            // IdnOld starts equal to IdnNew, so the loop body always handles the current row at
            // least once.
            int IdnNew = (int)MBString.Str_Num_Val(FldDta[1]);
            int IdnOld = IdnNew;
            string colKeys1 = string.Empty;
            string colKeys2 = string.Empty;
            string colVals1 = string.Empty;
            string colVals2 = string.Empty;
            bool transTotalSet = false;
            bool informedUsersLedgerJobViolated = false;

            // Ledger record of the transaction: it feeds the job security check and the job cost
            // lines.
            WrkVal = MiddleMan.GetField(dbConn, "lgrtrn", "lgrrec", IdnNew.ToString(), "recnum");

            // Consecutive rows with the same transaction number (FldDta[1]) are one transaction.
            while (IdnNew == IdnOld)
            {
                // Void transactions pass their lines without printing or adding them.
                if (IssFlg == 0)
                {
                    // DblVal is the line's ledger account, compared below against the LgrDed
                    // entries.
                    DblVal = MBString.Str_Num_Val(FldDta[8]);

                    if (GlobalValues.UserSubjectToJobLevelSecurity)
                    {
                        // Receives the line's account, its subaccount and the ledger record. When
                        // the user is not subject to job-level security, the flag stays false and
                        // every line prints.
                        informedUsersLedgerJobViolated = LedgerRecordViolatesJobSecurity(dbConn,
                            MBString.Str_Num_Val(FldDta[8]),
                            MBString.Str_Num_Val(FldDta[10]),
                            MBString.Str_Num_Val(WrkVal));
                        if (informedUsersLedgerJobViolated)
                        {
                            // skipJobCount goes up once for each hidden line, and that line adds
                            // nothing to ChkAmt or ChkAm3.
                            skipJobCount++;
                        }
                    }

                    if (!informedUsersLedgerJobViolated)
                    {
                        ColRfr = string.Empty;
                        ColRf1 = string.Empty;

                        // The ledger account decides which file names the subaccount in FldDta[11].
                        if (DblVal == GlobalValues.LgrDed[1])
                        {
                            // FldDta[11] is overwritten with the name found for the subaccount in
                            // FldDta[10]. ColRfr names the record the drill-down links to.
                            FldDta[11] = MiddleMan.GetField(dbConn, "actrec", "jobnme", FldDta[10], "recnum");
                            ColRfr = "actrec.recnum";
                        }
                        else if (DblVal == GlobalValues.LgrDed[6])
                        {
                            FldDta[11] = MiddleMan.GetField(dbConn, "actpay", "vndnme", FldDta[10], "recnum");
                            ColRfr = "actpay.recnum";
                        }
                        else if (DblVal == GlobalValues.LgrDed[2])
                        {
                            FldDta[11] = MiddleMan.GetField(dbConn, "reccln", "clnnme", FldDta[10], "recnum");
                            ColRfr = "reccln.recnum";
                        }
                        else if (DblVal == GlobalValues.LgrDed[4] || DblVal == GlobalValues.LgrDed[5] || DblVal == GlobalValues.LgrDed[7])
                        {
                            FldDta[11] = MiddleMan.GetField(dbConn, "eqpmnt", "eqpnme", FldDta[10], "recnum");
                            ColRfr = "eqpmnt.recnum";
                        }
                        else
                        {
                            // Plain ledger subaccounts are keyed by subaccount and ledger account.
                            var subKeys = new Dictionary<string, string>()
                            {
                                {"recnum", FldDta[10]},
                                {"ctract", FldDta[8]}
                            };
                            FldDta[11] = MiddleMan.GetField(dbConn, "lgrsub", "shtnme", subKeys);
                            ColRfr = "lgrsub.recnum";
                        }
                        ReportUtilities.Rpt_Wid_Orp(dbConn, "3,4,5", RptLns, RptHdr, ref DtlTxt, ref TxtHgt);
                        // Must come right before GetLastReportGUIDs(2), which reads the keys of
                        // the debit and credit cells of the row just printed.
                        ReportUtilities.Rpt_Usg_Str(dbConn, FldStr, RptLns[3], FldDta, ref DtlTxt, ref TxtHgt, ref RptHdr, "lgtnln.dbtamt,lgtnln.crdamt");

                        // The debit and credit cells of the row just printed; the first visible
                        // line starts the ranges and each later line moves their ends.
                        string lastReportGUIDs = ReportUtilities.GetLastReportGUIDs(2);
                        // Example: three visible lines with debit cells A, B and C. The first line
                        // sets colKeys1 and colVals1 to A, and the second and third move colVals1
                        // to B and then C. The range ends as A..C. Hidden lines never move it.
                        if (!transTotalSet)
                        {
                            transTotalSet = true;
                            colKeys1 = MBString.Str_Nxt_Stx(ref lastReportGUIDs, ",");
                            colKeys2 = MBString.Str_Nxt_Stx(ref lastReportGUIDs, ",");
                            colVals1 = colKeys1;
                            colVals2 = colKeys2;
                        }
                        else
                        {
                            colVals1 = MBString.Str_Nxt_Stx(ref lastReportGUIDs, ",");
                            colVals2 = MBString.Str_Nxt_Stx(ref lastReportGUIDs, ",");
                        }

                        detailRows = ReportUtilities.GetBottomDetailRows(RptLns[3] + GlobalValues.CrtLnf, DtlTxt, ref rowNumber);
                        if (ColRfr.Length > 0)
                        {
                            // Three links on the same printed row: the transaction by IdnNew, the
                            // ledger account, and the subaccount record chosen above.
                            ReportUtilities.CodedReportMiracleWorker(RptLns[3], detailRows, mDrillDownController, ref rowNumber, "lgrtrn.recnum", "", "", "", false, IdnNew.ToString());
                            ReportUtilities.CodedReportMiracleWorker(RptLns[3], detailRows, mDrillDownController, ref rowNumber, "lgract.recnum", "lgtnln.lgract", "", "", true);
                            ReportUtilities.CodedReportMiracleWorker(RptLns[3], detailRows, mDrillDownController, ref rowNumber, ColRfr, "lgtnln.subact", "", ColRf1, true);
                        }
                        else
                        {
                            ReportUtilities.CodedReportMiracleWorker(RptLns[3], detailRows, mDrillDownController, ref rowNumber, "", "", "", "", false);
                        }

                        // Fields 12 and 13 hold the line's debit and credit amounts; they are
                        // summed only for lines that printed.
                        ChkAmt = ChkAmt + MBString.Str_Num_Val(FldDta[12]);
                        ChkAm3 = ChkAm3 + MBString.Str_Num_Val(FldDta[13]);
                    }
                }

                // Next row: the caller carries on from k1, FldDta and LstSrc.
                k1++;
                // Past the last row, FldDta becomes an array of the same length with null entries.
                // IdnOld of -1 then ends the loop unless IdnNew is also -1, and LstSrc of -1 tells
                // the caller the rows are used up.
                if (k1 < ledgerResults.Count)
                {
                    FldDta = MBString.ConvertToStringArray(ledgerResults[k1]);
                    IdnOld = (int)MBString.Str_Num_Val(FldDta[1]);
                    LstSrc = (int)MBString.Str_Num_Val(FldDta[16]);
                }
                else
                {
                    FldDta = new string[FldDta.GetUpperBound(0) + 1];
                    IdnOld = -1;
                    LstSrc = -1;
                }
            }
            // Transaction total lines print only when RptCk3 is 1 and the transaction is not void.
            if (GlobalValues.RptCk3 == 1 && IssFlg == 0)
            {
                ReportUtilities.Rpt_Usg_Str(dbConn, string.Empty, RptLns[4], FldDta, ref DtlTxt, ref TxtHgt, ref RptHdr);
                // Slots 1 and 2 of TtlDta carry the formatted debit and credit totals into
                // RptLns[5].
                TtlDta[1] = MBString.Str_Fmt_Cur(ChkAmt);
                TtlDta[2] = MBString.Str_Fmt_Cur(ChkAm3);

                string sumColumnForDebits = string.Empty;
                // Example: keys A and C give "lgtnln.dbtamt", CHR164, then Sum over A..C with each
                // key wrapped in CHR167. A single line (keys equal) gives the "+" form with that
                // one key. The credit part is joined after CHR177. With no visible line the string
                // stays empty.
                if (colKeys1.Length > 0)
                {
                    if (colKeys1 != colVals1)
                    {
                        sumColumnForDebits += "lgtnln.dbtamt" + GlobalValues.CHR164 + "Sum(" + GlobalValues.CHR167 + colKeys1 + GlobalValues.CHR167 + ".." + GlobalValues.CHR167 + colVals1 + GlobalValues.CHR167 + ")";
                    }
                    else
                    {
                        sumColumnForDebits += "lgtnln.dbtamt" + GlobalValues.CHR164 + "+" + GlobalValues.CHR167 + colKeys1 + GlobalValues.CHR167;
                    }
                }
                if (colKeys2.Length > 0)
                {
                    if (colKeys2 != colVals2)
                    {
                        sumColumnForDebits += GlobalValues.CHR177 + "lgtnln.crdamt" + GlobalValues.CHR164 + "Sum(" + GlobalValues.CHR167 + colKeys2 + GlobalValues.CHR167 + ".." + GlobalValues.CHR167 + colVals2 + GlobalValues.CHR167 + ")";
                    }
                    else
                    {
                        sumColumnForDebits += GlobalValues.CHR177 + "lgtnln.crdamt" + GlobalValues.CHR164 + "+" + GlobalValues.CHR167 + colKeys2 + GlobalValues.CHR167;
                    }
                }

                ReportUtilities.Rpt_Usg_Str(dbConn, "lgtnln.dbtamt,lgtnln.crdamt", RptLns[5], TtlDta, ref DtlTxt, ref TxtHgt, ref RptHdr, "lgtnln.dbtamt,lgtnln.crdamt", sumColumnForDebits);
                // The report totals refer to the per-transaction totals.
                string transTotalGUIDs = ReportUtilities.GetLastReportGUIDs(2);
                // Each transaction appends one "+" reference to its own total cells, so the report
                // totals become a chain of transaction totals.
                if (transTotalGUIDs.Length > 0)
                {
                    tranTotalDebitGUID += "+" + GlobalValues.CHR167 + MBString.Str_Nxt_Stx(ref transTotalGUIDs, ",") + GlobalValues.CHR167;
                    tranTotalCreditGUID += "+" + GlobalValues.CHR167 + MBString.Str_Nxt_Stx(ref transTotalGUIDs, ",") + GlobalValues.CHR167;
                }
            }
            else
            {
                // Void transactions, or reports with totals off, print RptLns[9] instead. The
                // debit and credit ranges are then added straight to the report totals.
                ReportUtilities.Rpt_Usg_Str(dbConn, string.Empty, RptLns[9], TtlDta, ref DtlTxt, ref TxtHgt, ref RptHdr);

                // With transaction totals off, the report totals take the line ranges.
                if (colKeys1.Length > 0)
                {
                    if (colKeys1 != colVals1)
                    {
                        // Same range rule as above: Sum over first..last for several lines, a
                        // single "+" key for one line, nothing when no line printed.
                        tranTotalDebitGUID += "+Sum(" + GlobalValues.CHR167 + colKeys1 + GlobalValues.CHR167 + ".." + GlobalValues.CHR167 + colVals1 + GlobalValues.CHR167 + ")";
                    }
                    else
                    {
                        tranTotalDebitGUID += "+" + GlobalValues.CHR167 + colKeys1 + GlobalValues.CHR167;
                    }
                }
                if (colKeys2.Length > 0)
                {
                    if (colKeys2 != colVals2)
                    {
                        tranTotalCreditGUID += "+Sum(" + GlobalValues.CHR167 + colKeys2 + GlobalValues.CHR167 + ".." + GlobalValues.CHR167 + colVals2 + GlobalValues.CHR167 + ")";
                    }
                    else
                    {
                        tranTotalCreditGUID += "+" + GlobalValues.CHR167 + colKeys2 + GlobalValues.CHR167;
                    }
                }
            }

            // ChkStr is the note of the transaction's first row.
            if (GlobalValues.RptCk2 == 1 && !string.IsNullOrEmpty(ChkStr))
            {
                // TtlDta[1] is reused here to carry the note text into RptLns[10].
                TtlDta[1] = ChkStr;
                ReportUtilities.Rpt_Usg_Str(dbConn, "lgrtrn.ntetxt", RptLns[10], TtlDta, ref DtlTxt, ref TxtHgt, ref RptHdr);
            }

            // Void or fully hidden transactions add 0, because ChkAmt and ChkAm3 were never
            // increased. Both the grand totals and the source totals grow together.
            GrdDbt += ChkAmt;
            GrdCrd += ChkAm3;
            SrcDbt += ChkAmt;
            SrcCrd += ChkAm3;

            // Job cost lines of the ledger record, when asked for.
            if (GlobalValues.RptCk4 == 1 && MBString.Str_Num_Val(WrkVal) > 0)
            {
                // ColRf1 is reused as the field list for the cost line print. Its seven names
                // follow the order of the columns selected below.
                ColRf1 = "jobcst*recnum,jobcst*wrkord,jobcst*jobnum,actrec*shtnme,jobcst*cstcde,cstcde*cdenme,jobcst*cstamt";
                List<string[]> costRows = new List<string[]>();
                using (Command command = dbConn.CreateCommand())
                {
                    command.SetParameter("@lgrrec", MBString.Str_Num_Val(WrkVal));
                    DataTable table = command.FillTable("Select jobcst.recnum,jobcst.wrkord,jobcst.jobnum,actrec.shtnme,jobcst.cstcde,cstcde.cdenme,jobcst.cstamt " +
                        "From jobcst Left Join actrec On jobcst.jobnum = actrec.recnum Left Join cstcde On jobcst.cstcde = cstcde.recnum " +
                        "Where jobcst.lgrrec = @lgrrec Order By jobcst.recnum");
                    foreach (DataRow row in table.Rows)
                    {
                        // The array is one longer than the column count and filled from index 1.
                        // That way position n matches the nth name in ColRf1, and QryFld1[7] is
                        // cstamt; index 0 stays null.
                        string[] costRow = new string[table.Columns.Count + 1];
                        for (int c = 0; c < table.Columns.Count; c++)
                        {
                            // Values are turned into text with the invariant culture, so decimal
                            // amounts are formatted the same on any machine culture.
                            costRow[c + 1] = Convert.ToString(row[c], System.Globalization.CultureInfo.InvariantCulture);
                        }
                        costRows.Add(costRow);
                    }
                }
                if (costRows.Count > 0)
                {
                    ChkVal1 = 0;
                    ReportUtilities.Rpt_Wid_Orp(dbConn, "11,12,13", RptLns, RptHdr, ref DtlTxt, ref TxtHgt);
                    // The cost heading RptLns[11] prints once, with the first cost row, before the
                    // per-row loop.
                    ReportUtilities.Rpt_Usg_Str(dbConn, string.Empty, RptLns[11], costRows[0], ref DtlTxt, ref TxtHgt, ref RptHdr);
                    string colKeys3 = string.Empty;
                    string colVals3 = string.Empty;
                    foreach (string[] QryFld1 in costRows)
                    {
                        ChkVal1 = ChkVal1 + MBString.Str_Num_Val(QryFld1[7]);
                        ReportUtilities.Rpt_Wid_Orp(dbConn, "10,11", RptLns, RptHdr, ref DtlTxt, ref TxtHgt);
                        ReportUtilities.Rpt_Usg_Str(dbConn, ColRf1, RptLns[12], QryFld1, ref DtlTxt, ref TxtHgt, ref RptHdr, "jobcst*cstamt", PageObject.eRowType.Detail);

                        string reportGUIDs = ReportUtilities.GetLastReportGUID();
                        // colKeys3 keeps the first cost cell's key and colVals3 the last. One cost
                        // row gives a range from that key to itself.
                        if (colKeys3.Length == 0)
                        {
                            colKeys3 = reportGUIDs;
                        }
                        colVals3 = reportGUIDs;

                        detailRows = ReportUtilities.GetBottomDetailRows(RptLns[12] + GlobalValues.CrtLnf, DtlTxt, ref rowNumber);
                        ReportUtilities.CodedReportMiracleWorker(RptLns[12], detailRows, mDrillDownController, ref rowNumber, "jobcst.recnum", "jobcst*recnum", "", "", false);
                    }
                    if (GlobalValues.RptCk3 == 1)
                    {
                        TtlDta[1] = MBString.Str_Fmt_Cur(ChkVal1);
                        string pntQry = string.Empty;
                        if (colKeys3.Length > 0)
                        {
                            // Always uses the range form, even for one row; pntQry stays empty
                            // only when no cell key was returned.
                            pntQry = "jobcst*cstamt" + GlobalValues.CHR164 + "sum(" + GlobalValues.CHR167 + colKeys3 + GlobalValues.CHR167 + ".." + GlobalValues.CHR167 + colVals3 + GlobalValues.CHR167 + ")";
                        }
                        ReportUtilities.Rpt_Usg_Str(dbConn, "jobcst*cstamt", RptLns[13], TtlDta, ref DtlTxt, ref TxtHgt, ref RptHdr, "jobcst*cstamt", pntQry, PageObject.eRowType.Detail);
                    }
                    else
                    {
                        // With totals off, RptLns[9] is printed in place of the job cost total.
                        ReportUtilities.Rpt_Usg_Str(dbConn, string.Empty, RptLns[9], TtlDta, ref DtlTxt, ref TxtHgt, ref RptHdr);
                    }
                }
            }
        }

        /// <summary>
        /// Net change between two periods, summed over all accounts whose type lies in [Fst, Lst];
        /// NetChg is reset to 0 first.
        /// </summary>
        private static void Cash_Flow_Ttl_Rge(Connection connection, ref decimal NetChg, decimal Fst, decimal Lst,
            int Fp1, int Fp2, int postingYear1, int postingYear2)
        {
            // Reset first so a value the caller passes in by ref is not added to.
            NetChg = 0;
            DataTable accounts;
            using (Command command = connection.CreateCommand())
            {
                command.SetParameter("@fst", Fst);
                command.SetParameter("@lst", Lst);
                // Between includes both ends: Fst 1 and Lst 5 pick types 1, 2, 3, 4 and 5.
                accounts = command.FillTable("Select recnum,acttyp From lgract Where lgract.acttyp Between @fst And @lst");
            }
            foreach (DataRow row in accounts.Rows)
            {
                decimal account = Convert.ToDecimal(row[0]);
                // Balance sheet types (below 11) take end balance less the balance before the
                // start period; income and expense types sum the activity over the range.
                if (Convert.ToDecimal(row[1]) < 11)
                {
                    // Example: Fp1 4, Fp2 6. The account adds its balance at period 6 of
                    // postingYear2 and subtracts its balance at period 3 of postingYear1.
                    NetChg = NetChg + GetAccountPeriodBalance(connection, account, Fp2, postingYear2);
                    if (Fp1 == 1)
                    {
                        // When Fp1 is 1, the prior balance is period 12 of the year before
                        // postingYear1. The exception is when postingYear1 is the first posting
                        // year available; then the account's begbal field is used.
                        if (postingYear1 == GetFirstAvailablePostingYear(connection))
                        {
                            // The first year on file starts from the beginning balance.
                            NetChg -= MBString.Str_Num_Val(MiddleMan.GetField(connection, "lgract", "begbal", account.ToString(), "recnum"));
                        }
                        else
                        {
                            NetChg -= GetAccountPeriodBalance(connection, account, 12, postingYear1 - 1);
                        }
                    }
                    else
                    {
                        NetChg -= GetAccountPeriodBalance(connection, account, Fp1 - 1, postingYear1);
                    }
                }
                else
                {
                    // Accounts of type 11 and above add the result of
                    // AccumulateAccountEndingBalance over Fp1..Fp2 of the two years, with no
                    // subtraction.
                    NetChg = NetChg + AccumulateAccountEndingBalance(connection, account, Fp1, Fp2, postingYear1, postingYear2);
                }
            }
        }

        /// <summary>
        /// Net change for the accounts picked in Pck; an empty or non-positive Pck leaves NetChg at
        /// 0 and no query runs.
        /// </summary>
        private static void Cash_Flow_Chg_Bal(Connection connection, ref decimal NetChg, string Pck,
            int Fp1, int Fp2, int RptCk1, int postingYear1, int postingYear2)
        {
            NetChg = 0;
            // Str_Num_Val(Pck) above 0 gates the whole query; otherwise NetChg stays 0.
            if (MBString.Str_Num_Val(Pck) > 0)
            {
                string QryStr = "Select lgract.recnum From lgract";
                string QryWhr = " Where ";
                // Str_Sql_Adl takes QryStr, QryWhr and Pck by reference, with lgract.recnum as the
                // column, before the query runs.
                MBString.Str_Sql_Adl(0, ref QryStr, "lgract.recnum", ref QryWhr, ref Pck, 0, 0);
                foreach (string dataRow in connection.ReadData(QryStr).GetFieldData())
                {
                    // The account number is read at index 1 of the converted row, the same
                    // position the ledger rows use for their first field.
                    decimal account = MBString.Str_Num_Val(MBString.ConvertToStringArray(dataRow)[1]);
                    NetChg = NetChg + GetAccountPeriodBalance(connection, account, Fp2, postingYear2);
                    if (Fp1 == 1)
                    {
                        // Unlike Cash_Flow_Ttl_Rge, there is no begbal case here: Fp1 of 1 always
                        // subtracts period 12 of the year before postingYear1.
                        NetChg -= GetAccountPeriodBalance(connection, account, 12, postingYear1 - 1);
                    }
                    else
                    {
                        NetChg -= GetAccountPeriodBalance(connection, account, Fp1 - 1, postingYear1);
                    }
                }
                // Rounding is applied once to the sum, not per account. For example, 10.4 plus
                // 10.4 gives 20.8, which rounds to 21, while rounding each account first would
                // give 20.
                if (RptCk1 == 1)
                {
                    // Whole units, as the dollar-only display shows them.
                    NetChg = MBNumber.Rnd_Num(NetChg, 0);
                }
            }
        }

        /// <summary>
        /// Adds to BegBal the cash-type (acttyp 1) balances as of the end of the period before Fp1;
        /// BegBal is not reset here, so the caller starts it at 0.
        /// </summary>
        private static void Cash_Flow_Ttl_Csh(Connection connection, int Fp1, ref decimal BegBal, int RptCk1, int postingYear1)
        {
            // Every account of type 1 is summed; no range or pick list limits the query.
            foreach (string dataRow in connection.ReadData("Select recnum From lgract Where lgract.acttyp = 1").GetFieldData())
            {
                decimal account = MBString.Str_Num_Val(MBString.ConvertToStringArray(dataRow)[1]);
                if (Fp1 == 1)
                {
                    // Fp1 of 1 reads period 12 of the year before postingYear1; any other Fp1
                    // reads period Fp1 - 1 of postingYear1. For example, Fp1 7 reads period 6.
                    BegBal = BegBal + GetAccountPeriodBalance(connection, account, 12, postingYear1 - 1);
                }
                else
                {
                    BegBal = BegBal + GetAccountPeriodBalance(connection, account, Fp1 - 1, postingYear1);
                }
            }
            if (RptCk1 == 1)
            {
                // As in Cash_Flow_Chg_Bal, rounding is applied once to the whole BegBal after all
                // accounts are added. This includes any amount the caller had already put in
                // BegBal.
                BegBal = MBNumber.Rnd_Num(BegBal, 0);
            }
        }
    }
}
