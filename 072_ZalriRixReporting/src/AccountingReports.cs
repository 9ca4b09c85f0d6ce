/*
 * Private static helpers of the partial AccountingReports class that print a journal transaction
 * and compute cash flow, balance sheet and income statement figures. Journal_PrnTrn works on a
 * ledger query file the caller has already opened: it prints the transaction header, reads detail
 * rows until the transaction number changes, and appends total and formula text to the report. It
 * hands back the first row of the next transaction and running totals through its ref parameters.
 * The three Cash_Flow helpers run their own LgrAct queries and combine GetAccountPeriodBalance
 * results into a net change or a beginning cash balance. The remaining helpers keep balance sheet
 * totals in balance and format dollar amounts, account type labels and period text.
 */
using System;
using ZalriRix.DB;
using ZalriRix.ReportManager;
using ZalriRix.StringUtilities;
using ZalriRix.NumberUtilities;
using ZalriRix.DateUtilities;

namespace ZalriRix.Reporting
{
    public partial class AccountingReports
    {

        /// <summary>
        /// Prints one transaction. On entry FldDta must hold that transaction's first row. On
        /// return it holds the row read after the last detail line, and Rfi and LstSrc describe
        /// that row. Debit and credit totals go into GrdDbt/GrdCrd and SrcDbt/SrcCrd. Cell
        /// references are appended to tranTotalDebitGUID and tranTotalCreditGUID, and lines hidden
        /// by job security are counted in skipJobCount.
        /// </summary>
        private static void Journal_PrnTrn
        (
            ref string[] FldDta,
            string[] RptLns,
            ref string RptHdr,
            ref string DtlTxt,
            ref int TxtHgt,
            ref int LstSrc,
            ref int Rfi,
            ref string QryFil,
            ref int FilNum,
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
            // These buffers feed only the job cost query at the end. QryFld1 is indexed from 1,
            // and slots 1 to 7 match the seven columns in that query's select list.
            int[] FldLen = new int[11];
            string[] QryFld1 = new string[8];
            string[] FldDsc = new string[11];

            int IssFlg = 0;
            string ColRfr = string.Empty;
            string ColRf1 = string.Empty;
            decimal ChkAmt = 0;
            decimal ChkAm3 = 0;
            string QryStr1 = string.Empty;
            decimal ChkVal1 = 0;
            string StxByt = string.Empty;
            string WrkVal = string.Empty;
            // FldDta[14] is read now because FldDta is replaced while the loop reads rows. The
            // note line printed after the totals needs the value from the transaction's own first
            // row.
            string ChkStr = FldDta[14];
            int FilPtr1 = 0;
            int FilPtr2 = 0;
            int Qry1 = 0;
            int Rf1 = 0;
            decimal DblVal = 0;

            ZalriRix.ReportManager.ReportUtilities.Rpt_Wid_Orp("2,3,3,4,5", RptLns, RptHdr, ref DtlTxt, ref TxtHgt);

            // When FldDta[15] is 3 or more, the header still prints, but with "Void" in field 5.
            // IssFlg then becomes -1, which skips every detail line, the detail totals and the
            // formula ranges.
            if (MBString.Str_Num_Val(FldDta[15]) < 3m)
            // Less than three means this is not a Void transaction.
            {
                ReportUtilities.Rpt_Usg_Str(FldStr, RptLns[2], FldDta, ref DtlTxt, ref TxtHgt, ref RptHdr);
                IssFlg = 0;
            }
            else
            {
                FldDta[5] = "Void";
                ReportUtilities.Rpt_Usg_Str(FldStr, RptLns[2], FldDta, ref DtlTxt, ref TxtHgt, ref RptHdr);

                IssFlg = -1;
            }

            // The header row gets a drill-down entry with no keys, so it links to nothing.
            detailRows = ReportUtilities.GetBottomDetailRows(RptLns[2] + GlobalValues.CrtLnf, DtlTxt, ref rowNumber);
            ReportUtilities.CodedReportMiracleWorker(RptLns[2], detailRows, mDrillDownController, ref rowNumber, "", "", "", "", false);

            // The loop below runs while each newly read row carries this transaction number.
            // IdnOld takes the number of every row read, and -1 at end of file ends the loop.
            int IdnNew = (int)MBString.Str_Num_Val(FldDta[1]);
            int IdnOld = IdnNew;
            string colKeys1 = string.Empty;
            string colKeys2 = string.Empty;
            string colVals1 = string.Empty;
            string colVals2 = string.Empty;

            bool transTotalSet = false;

            bool informedUsersLedgerJobViolated = false;

            // The lgrtrn record for this transaction supplies the lgrrec value. It is passed to
            // the job security check and decides whether job cost rows print at the end.
            WrkVal = DB.CBFunctions.Dbs_Get_Fld(DataFunctions.GetDataPath(), "lgrtrn", "lgrrec", IdnNew.ToString(), "recnum");

            while (IdnNew == IdnOld)
            {
                if (IssFlg == 0)
                {
                    // FldDta[8] picks the table the sub-account name comes from. It is matched
                    // against entries of GlobalValues.LgrDed, and the first match wins.
                    DblVal = MBString.Str_Num_Val(FldDta[8]);

                    if (GlobalValues.UserSubjectToJobLevelSecurity)
                    {
                        // check to see if job level security stops us from displaying this line
                        informedUsersLedgerJobViolated = LedgerRecordViolatesJobSecurity(
                            MBString.Str_Num_Val(FldDta[8]),
                            MBString.Str_Num_Val(FldDta[10]),
                            MBString.Str_Num_Val(WrkVal)
                        );

                        // if job level security prevents viewing this line, we act like the line
                        // is never there - and keep a running skip job count
                        if (informedUsersLedgerJobViolated)
                        {
                            // A hidden line adds nothing to the totals or the formula ranges. The
                            // caller gets the running count through the ref parameter.
                            skipJobCount++;
                        }
                    }

                    if (!informedUsersLedgerJobViolated)
                    {
                        // ColRf1 is cleared here and no branch below sets it again, so the
                        // sub-account drill-down always gets it empty.
                        ColRfr = string.Empty;
                        ColRf1 = string.Empty;

                        if (DblVal == GlobalValues.LgrDed[1])
                        {
                            // FldDta[10] holds the sub-account record number. The looked-up name
                            // goes into FldDta[11], so it prints in the detail line.
                            FldDta[11] = DB.CBFunctions.Dbs_Get_Fld(DataFunctions.GetDataPath(), "actrec", "jobnme", FldDta[10], "recnum");
                            ColRfr = "actrec.recnum";
                        }
                        else if (DblVal == GlobalValues.LgrDed[6])
                        {
                            FldDta[11] = DB.CBFunctions.Dbs_Get_Fld(DataFunctions.GetDataPath(), "actpay", "vndnme", FldDta[10], "recnum");
                            ColRfr = "actpay.recnum";
                        }
                        else if (DblVal == GlobalValues.LgrDed[2])
                        {
                            FldDta[11] = DB.CBFunctions.Dbs_Get_Fld(DataFunctions.GetDataPath(), "reccln", "clnnme", FldDta[10], "recnum");
                            ColRfr = "reccln.recnum";
                        }
                        else if (DblVal == GlobalValues.LgrDed[4] || DblVal == GlobalValues.LgrDed[5] || DblVal == GlobalValues.LgrDed[7])
                        {
                            FldDta[11] = DB.CBFunctions.Dbs_Get_Fld(DataFunctions.GetDataPath(), "eqpmnt", "eqpnme", FldDta[10], "recnum");
                            ColRfr = "eqpmnt.recnum";
                        }
                        else
                        {
                            // The lgrsub lookup uses the actidx key rather than recnum. That key
                            // is FldDta[8] and FldDta[10], each padded by Str_Pad_Str with spaces
                            // to 10, for 20 characters in all.
                            StxByt = MBString.Str_Pad_Str(FldDta[8], " ", 10) + MBString.Str_Pad_Str(FldDta[10], " ", 10);
                            FldDta[11] = DB.CBFunctions.Dbs_Get_Fld(DataFunctions.GetDataPath(), "lgrsub", "shtnme", StxByt, "actidx");
                            ColRfr = "lgrsub.recnum";
                        }
                        ReportUtilities.Rpt_Wid_Orp("3,4,5", RptLns, RptHdr, ref DtlTxt, ref TxtHgt);
                        // The last argument names the debit and credit columns. Those two cells'
                        // references are then read back through GetLastReportGUIDs(2).
                        ReportUtilities.Rpt_Usg_Str(FldStr, RptLns[3], FldDta, ref DtlTxt, ref TxtHgt, ref RptHdr, "lgtnln.dbtamt,lgtnln.crdamt");

                        // GetLastReportGUIDs returns a comma-separated list, and Str_Nxt_Stx takes
                        // items off its front in order: debit first, then credit.
                        string lastReportGUIDs = ReportUtilities.GetLastReportGUIDs(2);
                        // The first visible line sets both the start (colKeys) and the end
                        // (colVals) of the debit and credit ranges. Later lines only move the end.
                        // With lines A, B and C, the debit range runs from A's debit cell to C's
                        // debit cell.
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
                            // Three links are added for the line: the transaction itself, the
                            // ledger account in lgtnln.lgract, and the sub-account table chosen
                            // above in lgtnln.subact.
                            ReportUtilities.CodedReportMiracleWorker(RptLns[3], detailRows, mDrillDownController, ref rowNumber, "lgrtrn.recnum", "", "", "", false, IdnNew.ToString());
                            ReportUtilities.CodedReportMiracleWorker(RptLns[3], detailRows, mDrillDownController, ref rowNumber, "lgract.recnum", "lgtnln.lgract", "", "", true);
                            ReportUtilities.CodedReportMiracleWorker(RptLns[3], detailRows, mDrillDownController, ref rowNumber, ColRfr, "lgtnln.subact", "", ColRf1, true);
                        }
                        else
                        {
                            ReportUtilities.CodedReportMiracleWorker(RptLns[3], detailRows, mDrillDownController, ref rowNumber, "", "", "", "", false);
                        }



                        // FldDta[12] and FldDta[13] are the line's debit and credit amounts. Only
                        // lines shown in the report count toward them.
                        ChkAmt = ChkAmt + MBString.Str_Num_Val(FldDta[12]);
                        ChkAm3 = ChkAm3 + MBString.Str_Num_Val(FldDta[13]);
                    }
                }

                // A new array of the same length goes to Dbs_Nxt_Fil, so no field of the previous
                // row can remain. Because FldDta is a ref parameter, the caller sees this new
                // array.
                FldDta = new string[FldDta.GetUpperBound(0) + 1];

                Rfi = DataFunctions.Dbs_Nxt_Fil(QryFil, FilNum, ref FldDta);
                if (Rfi != 0)
                {
                    IdnOld = (int)MBString.Str_Num_Val(FldDta[1]);
                    LstSrc = (int)MBString.Str_Num_Val(FldDta[16]);
                }
                else
                {
                    // -1 stops the loop and tells the caller that no further row was read.
                    IdnOld = -1;
                    LstSrc = -1;
                }
            }
            // Totals with formulas print only when RptCk3 is 1 and the transaction is not void. A
            // void transaction goes to the else branch with empty colKeys, so it adds nothing to
            // the running formulas.
            if (GlobalValues.RptCk3 == 1 && IssFlg == 0)
            {
                ReportUtilities.Rpt_Usg_Str(string.Empty, RptLns[4], FldDta, ref DtlTxt, ref TxtHgt, ref RptHdr);
                // TtlDta slots 1 and 2 hold the fixed totals, formatted as currency. The formula
                // built below lets the report compute the same sums from the detail cells.
                TtlDta[1] = MBString.Str_Fmt_Cur(ChkAmt);
                TtlDta[2] = MBString.Str_Fmt_Cur(ChkAm3);

                string sumColumnForDebits = string.Empty;
                if (colKeys1.Length > 0)
                {
                    if (colKeys1 != colVals1)
                    {
                        // When more than one line was printed, the start and end references differ
                        // and a Sum over the range is written. A single line gives a plain "+"
                        // reference. The credit part below is joined on with CHR177.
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

                ReportUtilities.Rpt_Usg_Str("lgtnln.dbtamt,lgtnln.crdamt", RptLns[5], TtlDta, ref DtlTxt, ref TxtHgt, ref RptHdr, "lgtnln.dbtamt,lgtnln.crdamt", sumColumnForDebits);
                // These are the cells of the two total values just printed. The running grand
                // total formulas refer to these cells, not to each detail line.
                string transTotalGUIDs = ReportUtilities.GetLastReportGUIDs(2);
                if (transTotalGUIDs.Length > 0)
                {
                    tranTotalDebitGUID += "+" + GlobalValues.CHR167 + MBString.Str_Nxt_Stx(ref transTotalGUIDs, ",") + GlobalValues.CHR167;
                    tranTotalCreditGUID += "+" + GlobalValues.CHR167 + MBString.Str_Nxt_Stx(ref transTotalGUIDs, ",") + GlobalValues.CHR167;
                }

            }
            else
            {
                // Without a transaction total line, the running formulas refer straight to the
                // detail cells, as a range or as a single cell.
                ReportUtilities.Rpt_Usg_Str(string.Empty, RptLns[9], TtlDta, ref DtlTxt, ref TxtHgt, ref RptHdr);

                // set up the rolling report total so we can assemble it in real time
                if (colKeys1.Length > 0)
                {
                    if (colKeys1 != colVals1)
                    {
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

            // Prints the transaction note, if there is one, when RptCk2 is 1.
            if (GlobalValues.RptCk2 == 1 && ChkStr != string.Empty)
            {
                TtlDta[1] = ChkStr;
                ReportUtilities.Rpt_Usg_Str("lgrtrn.ntetxt", RptLns[10], TtlDta, ref DtlTxt, ref TxtHgt, ref RptHdr);
            }

            // Void transactions add zero, because their detail lines were never summed.
            GrdDbt += ChkAmt;
            GrdCrd += ChkAm3;
            SrcDbt += ChkAmt;
            SrcCrd += ChkAm3;
            ChkAmt = 0;
            ChkAm3 = 0;
            // Job cost rows linked to this transaction print when RptCk4 is 1 and lgrrec is
            // positive. The void flag is not checked here, so this applies to void transactions as
            // well.
            if (GlobalValues.RptCk4 == 1 && MBString.Str_Num_Val(WrkVal) > 0)
            {
                ColRfr = "jobcst.recnum,jobcst.wrkord,jobcst.jobnum,actrec.shtnme,jobcst.cstcde,cstcde.cdenme,jobcst.cstamt";
                ColRf1 = "jobcst*recnum,jobcst*wrkord,jobcst*jobnum,actrec*shtnme,jobcst*cstcde,cstcde*cdenme,jobcst*cstamt";
                // The lgrrec value is written with the invariant culture, so the number in the SQL
                // text does not change with the user's locale.
                QryStr1 = "Select " + ColRfr + " From jobcst,actrec,cstcde,jobcst inner join actrec on jobcst.jobnum = actrec.recnum,jobcst inner join cstcde on jobcst.cstcde = cstcde.recnum where jobcst.lgrrec = " + MBString.Str_Num_Val(WrkVal).ToString(System.Globalization.CultureInfo.InvariantCulture);
                Qry1 = DB.CBFunctions.Dbs_Opn_Qry(FilPtr1, DataFunctions.GetDataPath(), QryStr1, QryFld1, ref ColRfr, ref FilPtr2, ref FldLen, ref FldDsc, ref Rf1);
                if (Qry1 != 0)
                {
                    ChkVal1 = 0;
                    ReportUtilities.Rpt_Wid_Orp("11,12,13", RptLns, RptHdr, ref DtlTxt, ref TxtHgt);
                    ReportUtilities.Rpt_Usg_Str(string.Empty, RptLns[11], QryFld1, ref DtlTxt, ref TxtHgt, ref RptHdr);
                    string colKeys3 = string.Empty;
                    string colVals3 = string.Empty;

                    bool transTotalSet2 = false;
                    while (Qry1 != 0)
                    {
                        // QryFld1[7] is jobcst.cstamt, the seventh column in the select list, so
                        // ChkVal1 sums the cost amounts shown.
                        ChkVal1 = ChkVal1 + MBString.Str_Num_Val(QryFld1[7]);
                        ReportUtilities.Rpt_Wid_Orp("10,11", RptLns, RptHdr, ref DtlTxt, ref TxtHgt);
                        ReportUtilities.Rpt_Usg_Str(ColRf1, RptLns[12], QryFld1, ref DtlTxt, ref TxtHgt, ref RptHdr, "jobcst*cstamt", PrintingUtilities.PageObject.eRowType.Detail);

                        // Only the last cell, the cost amount, is tracked. The first row fixes the
                        // start of the range and each later row moves the end, as with the ledger
                        // lines above.
                        string reportGUIDs = ReportUtilities.GetLastReportGUID();

                        if (!transTotalSet2)
                        {
                            transTotalSet2 = true;
                            colKeys3 = reportGUIDs;
                            colVals3 = reportGUIDs;
                        }
                        else
                        {
                            colVals3 = reportGUIDs;
                        }

                        detailRows = ReportUtilities.GetBottomDetailRows(RptLns[12] + GlobalValues.CrtLnf, DtlTxt, ref rowNumber);
                        ReportUtilities.CodedReportMiracleWorker(RptLns[12], detailRows, mDrillDownController, ref rowNumber, "jobcst.recnum", "jobcst*recnum", "", "", false);

                        Qry1 = DB.CBFunctions.Dbs_Nxt_Qry(FilPtr1, QryFld1, ColRfr, FilPtr2, FldLen, FldDsc);
                    }
                    // The query is closed only after all rows have been read. Any later query
                    // therefore starts from a released FilPtr2.
                    Qry1 = DB.CBFunctions.Dbs_Cls_Qry(ref FilPtr2, FldDsc);
                    if (GlobalValues.RptCk3 == 1)
                    {
                        TtlDta[1] = MBString.Str_Fmt_Cur(ChkVal1);
                        string pntQry = string.Empty;
                        if (colKeys3.Length > 0)
                        {
                            // If no row came back, pntQry stays empty and the total prints without
                            // a formula.
                            pntQry = "jobcst*cstamt" + GlobalValues.CHR164 + "sum(" + GlobalValues.CHR167 + colKeys3 + GlobalValues.CHR167 + ".." + GlobalValues.CHR167 + colVals3 + GlobalValues.CHR167 + ")";
                        }

                        ReportUtilities.Rpt_Usg_Str("jobcst*cstamt", RptLns[13], TtlDta, ref DtlTxt, ref TxtHgt, ref RptHdr, "jobcst*cstamt", pntQry, PrintingUtilities.PageObject.eRowType.Detail);
                    }
                    else
                    {
                        ReportUtilities.Rpt_Usg_Str(string.Empty, RptLns[9], TtlDta, ref DtlTxt, ref TxtHgt, ref RptHdr);
                    }
                }
            }
        }

        /// <summary>
        /// Sets NetChg to the total change over the periods for every LgrAct account whose acttyp
        /// lies between Fst and Lst. The range runs from period Fp1 of postingYear1 to period Fp2
        /// of postingYear2. Any value passed in through NetChg is discarded first.
        /// </summary>
        private static void Cash_Flow_Ttl_Rge
        (
            ref decimal NetChg,
            decimal Fst,
            decimal Lst,
            int Fp1,
            int Fp2,
            int postingYear1,
            int postingYear2
        )
        {
            string QryStr = string.Empty;
            string QryCol = string.Empty;
            int FilPtr1 = 0;
            int FilPtr2 = 0;
            int Rf1 = 0;
            int Bal1 = 0;
            NetChg = 0;
            // Fst and Lst are concatenated with the default culture. QryFld1 is indexed from 1:
            // slot 1 is recnum and slot 2 is acttyp.
            QryStr = "Select recnum,acttyp From LgrAct Where lgract.acttyp Between " + Fst + " And " + Lst;
            int[] FldLen = new int[2];
            string[] QryFld1 = new string[3];
            string[] FldDsc = new string[2];
            int Qry1 = DB.CBFunctions.Dbs_Opn_Qry(FilPtr1, DataFunctions.GetDataPath(), QryStr, QryFld1, ref QryCol, ref FilPtr2, ref FldLen, ref FldDsc, ref Rf1);
            while (Qry1 != 0)
            {
                Bal1 = (int)MBString.Str_Num_Val(QryFld1[2]);
                // Account types below 11 are measured as closing balance minus opening balance.
                // Example: Fp1 4 and Fp2 6 in the same year give the period 6 balance minus the
                // period 3 balance. Types 11 and above are summed by
                // AccumulateAccountEndingBalance over the whole range.
                if (Bal1 < 11)
                {
                    // The closing side is the balance at the end of Fp2 in postingYear2.
                    NetChg = NetChg + GetAccountPeriodBalance(MBString.Str_Num_Val(QryFld1[1]), Fp2, postingYear2);
                    if (Fp1 == 1)
                    {
                        // If Pr1 = 1 and begin year is current earliest year
                        if (postingYear1 == GetFirstAvailablePostingYear())
                        {
                            // then subtract the beginning balance
                            NetChg -= MBString.Str_Num_Val(DB.CBFunctions.Dbs_Get_Fld(DataFunctions.GetDataPath(), "lgract", "begbal", QryFld1[1], "recnum"));
                        }
                        else
                        {
                            // or subtract the ending balance from previous year
                            NetChg -= GetAccountPeriodBalance(MBString.Str_Num_Val(QryFld1[1]), 12, postingYear1 - 1);
                        }
                    }
                    else
                    {
                        // When the range does not start in period 1, the opening figure is the
                        // balance at the end of the period just before Fp1 in the same year.
                        NetChg -= GetAccountPeriodBalance(MBString.Str_Num_Val(QryFld1[1]), Fp1 - 1, postingYear1);
                    }
                }
                else
                {
                    // The range boundaries are passed through unchanged, so
                    // AccumulateAccountEndingBalance handles ranges that cross a year.
                    NetChg = NetChg + AccumulateAccountEndingBalance(MBString.Str_Num_Val(QryFld1[1]), Fp1, Fp2, postingYear1, postingYear2);
                }
                Qry1 = DB.CBFunctions.Dbs_Nxt_Qry(FilPtr1, QryFld1, QryCol, FilPtr2, FldLen, FldDsc);
            }
            Qry1 = DB.CBFunctions.Dbs_Cls_Qry(ref FilPtr2, FldDsc);
        }

        /// <summary>
        /// Sets NetChg to the change between the two periods, summed over the accounts selected by
        /// Pck. If Pck does not read as a positive number, no query runs and NetChg stays 0.
        /// </summary>
        private static void Cash_Flow_Chg_Bal
        (
            ref decimal NetChg,
            string Pck,
            int Fp1,
            int Fp2,
            int RptCk1,
            int postingYear1,
            int postingYear2
        )
        {
            int[] FldLen = new int[2];
            string[] QryFld1 = new string[2];
            string[] FldDsc = new string[2];
            string QryStr = string.Empty;
            string QryCol = string.Empty;
            int FilPtr1 = 0;
            int FilPtr2 = 0;
            int Rf1 = 0;
            int Qry1 = 0;
            string QryWhr = string.Empty;

            NetChg = 0;
            if (MBString.Str_Num_Val(Pck) > 0)
            {
                QryStr = "Select lgract.recnum From LgrAct";
                QryWhr = " Where ";
                // Str_Sql_Adl receives the select text, the recnum column, the where text and Pck.
                // It builds the account filter from Pck before the query opens.
                MBString.Str_Sql_Adl(FilPtr1, ref QryStr, "lgract.recnum", ref QryWhr, ref Pck, 0, 0);
                Qry1 = DB.CBFunctions.Dbs_Opn_Qry(FilPtr1, DataFunctions.GetDataPath(), QryStr, QryFld1, ref QryCol, ref FilPtr2, ref FldLen, ref FldDsc, ref Rf1);
                while (Qry1 != 0)
                {
                    NetChg = NetChg + GetAccountPeriodBalance(MBString.Str_Num_Val(QryFld1[1]), Fp2, postingYear2);
                    if (Fp1 == 1)
                    {
                        // Here a range starting at period 1 always takes period 12 of the previous
                        // year as its opening figure. The earliest year is not given the special
                        // treatment it gets in Cash_Flow_Ttl_Rge.
                        NetChg -= GetAccountPeriodBalance(MBString.Str_Num_Val(QryFld1[1]), 12, postingYear1 - 1);
                    }
                    else
                    {
                        NetChg -= GetAccountPeriodBalance(MBString.Str_Num_Val(QryFld1[1]), Fp1 - 1, postingYear1);
                    }
                    Qry1 = DB.CBFunctions.Dbs_Nxt_Qry(FilPtr1, QryFld1, QryCol, FilPtr2, FldLen, FldDsc);
                }
                Qry1 = DB.CBFunctions.Dbs_Cls_Qry(ref FilPtr2, FldDsc);
                // The sum is rounded to whole units only after every account has been added, so
                // only the total is rounded, not each account.
                if (RptCk1 == 1)
                {
                    NetChg = (decimal)MBNumber.Rnd_Num(NetChg, 0);
                }
            }
        }

        /// <summary>
        /// Adds, for every LgrAct account with acttyp 1, the balance at the end of the period
        /// before Fp1 to BegBal. For Fp1 of 1 that is period 12 of the previous year. BegBal is not
        /// reset first, so whatever the caller passes in is kept and added to.
        /// </summary>
        private static void Cash_Flow_Ttl_Csh
        (
            int Fp1,
            ref decimal BegBal,
            int RptCk1,
            int postingYear1
        )
        {
            string QryCol = string.Empty;
            string QryStr = "Select recnum From LgrAct Where lgract.acttyp = 1";
            int[] FldLen = new int[2];
            string[] QryFld1 = new string[2];
            string[] FldDsc = new string[2];
            int FilPtr1 = 0;
            int FilPtr2 = 0;
            int Rf1 = 0;
            int Qry1 = DB.CBFunctions.Dbs_Opn_Qry(FilPtr1, DataFunctions.GetDataPath(), QryStr, QryFld1, ref QryCol, ref FilPtr2, ref FldLen, ref FldDsc, ref Rf1);
            while (Qry1 != 0)
            {
                if (Fp1 == 1)
                {
                    BegBal = BegBal + GetAccountPeriodBalance(MBString.Str_Num_Val(QryFld1[1]), 12, postingYear1 - 1);
                }
                else
                {
                    BegBal = BegBal + GetAccountPeriodBalance(MBString.Str_Num_Val(QryFld1[1]), Fp1 - 1, postingYear1);
                }
                Qry1 = DB.CBFunctions.Dbs_Nxt_Qry(FilPtr1, QryFld1, QryCol, FilPtr2, FldLen, FldDsc);
            }
            Qry1 = DB.CBFunctions.Dbs_Cls_Qry(ref FilPtr2, FldDsc);
            // With RptCk1 equal to 1, the whole BegBal is rounded, including the amount the caller
            // passed in.
            if (RptCk1 == 1)
            {
                BegBal = (decimal)MBNumber.Rnd_Num(BegBal, 0);
            }
        }

        /// <summary>
        /// Arrays are indexed from 1 with at least 18 slots. In each, 1 to 5 minus 6 form the
        /// assets side, and 7 to 9 minus 10 plus the 11 to 17 sum form the other side. acurTtlBal
        /// and acurTtlYtd are changed in place at slot 9. The method always returns true.
        /// </summary>
        private static bool Checked_Balance_Sheet_Rounding_Adjust(
            decimal[] acurTtlBal,
            decimal[] acurTtlYtd,
            decimal[] acurTtlBalNoRound,
            decimal[] acurTtlLastYrNoRound,
            bool blnPrintCompareRpt,
            ref decimal curAdjustment,
            ref decimal curLastYearAdjustment)
        //This subrountine will check the rounding of balance sheet totals
        //It will put any rounding error in the retained earnings lines
        //This will make it easier for accountants
        {
            bool results = false;
            decimal curAssetsNoRound;
            decimal curLiabilitiesPlusEquityNoRound;
            decimal curAssetsLastYearNoRound;
            decimal curLiabilitiesPlusEquityLastYearNoRound;
            decimal curTotalAssets;
            decimal curTotalLiabilitySum;
            decimal curliabilityOrEquityRoundError;
            decimal curTotalLastYrAssets;
            decimal curTotalLastYrLiabilitySum;
            decimal curliabilityOrEquityLastYearRoundError;
            results = true;

            //Remove decimal places (rounding)
            //Calculate the Dollar rounding Total
            curTotalAssets =
                acurTtlBal[1] +
                acurTtlBal[2] +
                acurTtlBal[3] +
                acurTtlBal[4] +
                acurTtlBal[5] -
                acurTtlBal[6];

            // acurTtlYtd is the comparison column. It is only checked when blnPrintCompareRpt is
            // true.
            curTotalLastYrAssets =
                acurTtlYtd[1]
                + acurTtlYtd[2]
                + acurTtlYtd[3]
                + acurTtlYtd[4]
                + acurTtlYtd[5]
                - acurTtlYtd[6];

            // Slots 11 and 12 are added and slots 13 to 17 are subtracted.
            curTotalLiabilitySum =
                acurTtlBal[11]
                + acurTtlBal[12]
                - acurTtlBal[13]
                - acurTtlBal[14]
                - acurTtlBal[15]
                - acurTtlBal[16]
                - acurTtlBal[17];

            curTotalLastYrLiabilitySum =
                acurTtlYtd[11]
                + acurTtlYtd[12]
                - acurTtlYtd[13]
                - acurTtlYtd[14]
                - acurTtlYtd[15]
                - acurTtlYtd[16]
                - acurTtlYtd[17];

            curliabilityOrEquityRoundError =
                acurTtlBal[7]
                + acurTtlBal[8]
                + acurTtlBal[9]
                - acurTtlBal[10]
                + curTotalLiabilitySum;

            curliabilityOrEquityLastYearRoundError =
                acurTtlYtd[7]
                + acurTtlYtd[8]
                + acurTtlYtd[9]
                - acurTtlYtd[10]
                + curTotalLastYrLiabilitySum;

            // check to see if totals will be off due to rounding
            curAssetsNoRound = curTotalAssets - curliabilityOrEquityRoundError;

            // Despite its name, this is the difference between the two sides of the comparison
            // column, using the values passed in.
            curLiabilitiesPlusEquityNoRound = curTotalLastYrAssets - curliabilityOrEquityLastYearRoundError;

            // && binds tighter than ||. The block runs if the current difference is nonzero, or if
            // the comparison report is on and its difference is nonzero.
            if (Math.Abs(curAssetsNoRound) > 0 || blnPrintCompareRpt && Math.Abs(curLiabilitiesPlusEquityNoRound) > 0)
            {
                //Need to make adjustment to retained earnings total
                curAssetsLastYearNoRound =
                    acurTtlBalNoRound[1]
                    + acurTtlBalNoRound[2]
                    + acurTtlBalNoRound[3]
                    + acurTtlBalNoRound[4]
                    + acurTtlBalNoRound[5]
                    - acurTtlBalNoRound[6];

                curLiabilitiesPlusEquityLastYearNoRound =
                    acurTtlLastYrNoRound[1]
                    + acurTtlLastYrNoRound[2]
                    + acurTtlLastYrNoRound[3]
                    + acurTtlLastYrNoRound[4]
                    + acurTtlLastYrNoRound[5]
                    - acurTtlLastYrNoRound[6];

                curTotalLiabilitySum =
                    acurTtlBalNoRound[11]
                    + acurTtlBalNoRound[12]
                    - acurTtlBalNoRound[13]
                    - acurTtlBalNoRound[14]
                    - acurTtlBalNoRound[15]
                    - acurTtlBalNoRound[16]
                    - acurTtlBalNoRound[17];

                curTotalLastYrLiabilitySum =
                    acurTtlLastYrNoRound[11]
                    + acurTtlLastYrNoRound[12]
                    - acurTtlLastYrNoRound[13]
                    - acurTtlLastYrNoRound[14]
                    - acurTtlLastYrNoRound[15]
                    - acurTtlLastYrNoRound[16]
                    - acurTtlLastYrNoRound[17];

                curliabilityOrEquityRoundError =
                    acurTtlBalNoRound[7]
                    + acurTtlBalNoRound[8]
                    + acurTtlBalNoRound[9]
                    - acurTtlBalNoRound[10]
                    + curTotalLiabilitySum;

                curliabilityOrEquityLastYearRoundError =
                    acurTtlLastYrNoRound[7]
                    + acurTtlLastYrNoRound[8]
                    + acurTtlLastYrNoRound[9]
                    - acurTtlLastYrNoRound[10]
                    + curTotalLastYrLiabilitySum;

                // this is where the adjustment needs to take place
                curTotalAssets = curAssetsLastYearNoRound - curliabilityOrEquityRoundError;
                curTotalLastYrAssets = curLiabilitiesPlusEquityLastYearNoRound - curliabilityOrEquityLastYearRoundError;

                // The adjustment is made only when the two sides balance without rounding.
                // Example: rounded sides 1001 and 1000, unrounded sides both 1000.40. The
                // difference of 1 goes into curAdjustment and is added to slot 9, so both sides
                // show 1001.
                if (curTotalAssets == 0)
                {
                    curAdjustment = curAssetsNoRound;
                    acurTtlBal[9] += curAdjustment;
                }

                // The adjustment outputs are assigned only in these branches. Otherwise they keep
                // the values the caller passed in.
                if (blnPrintCompareRpt && curTotalLastYrAssets == 0)
                {
                    curLastYearAdjustment = curLiabilitiesPlusEquityNoRound;
                    acurTtlYtd[9] += curLastYearAdjustment;
                }
            }

            return results;
        }

        /// <summary>
        /// An intRoundChkVal of 0 shows cents, and any other value shows whole units. The dollar
        /// sign appears only on the first call that sees blnPrintedDollarSign false. That call sets
        /// the flag, so later amounts in the same column have no sign.
        /// </summary>
        private static string Format_Dollar_With_Sign(decimal curValue, int intRoundChkVal, ref bool blnPrintedDollarSign)
        {
            if (intRoundChkVal == 0)
            {
                if (blnPrintedDollarSign == false)
                {
                    blnPrintedDollarSign = true;
                    return Format_Dollar(curValue, true, true);
                }
                else
                {
                    return Format_Dollar(curValue, true, false);
                }
            }
            else
            {
                if (blnPrintedDollarSign == false)
                {
                    blnPrintedDollarSign = true;
                    return Format_Dollar(curValue, false, true);
                }
                else
                {
                    return Format_Dollar(curValue, false, false);
                }
            }
        }

        private static string Format_Dollar(decimal curValue, bool blnShowDecimal, bool blnShowDollarSign)
        {
            string strResult = string.Empty;

            // SetParenthesisFormatting(true) is called before every format, whichever branch
            // follows.
            ReportUtilities.SetParenthesisFormatting(true);
            if (blnShowDecimal)
            {
                strResult = MBString.Str_Fmt_Cur(curValue);
            }
            else
            {
                // The custom format has no decimal places, so the value is rounded to whole units
                // and grouped by thousands.
                strResult = curValue.ToString("###,###,##0");
            }

            if (curValue < 0)
            {
                // A negative amount loses its first character, the minus sign, and is wrapped in
                // parentheses. Example: -1234 without decimals becomes "-1,234", then "(1,234)",
                // then "$(1,234)" when the sign is shown.
                strResult = "(" + strResult.Substring(1) + ")";
            }

            if (blnShowDollarSign)
            {
                strResult = "$" + strResult;
            }

            return strResult;
        }


        /// <summary>
        /// Maps income statement account types 11 to 17 to labels. Any other type returns an empty
        /// string.
        /// </summary>
        private static string Get_Account_Type_Description(int intActTyp)
        {
            string strAccountTypeDescription = string.Empty;

            switch (intActTyp)
            {
                case 11:
                    strAccountTypeDescription = "Operating Income";
                    break;
                case 12:
                    strAccountTypeDescription = "Other Income";
                    break;
                case 13:
                    strAccountTypeDescription = "Direct Expense";
                    break;
                case 14:
                    strAccountTypeDescription = "Equip/Shop Expense";
                    break;
                case 15:
                    strAccountTypeDescription = "Overhead Expense";
                    break;
                case 16:
                    strAccountTypeDescription = "Administrative Expense";
                    break;
                case 17:
                    strAccountTypeDescription = "After Tax Expense";
                    break;
            }
            return strAccountTypeDescription;
        }

        //Income_Statement_Reporting_Period
        //
        //This procedure will format the reporting options from the income statement to
        //display how many months are being reported on.
        //
        private static void Income_Statement_Reporting_Period(int intPr1, int intPr2, int yearSelection1, int yearSelection2, ref string RepSel)
        {
            string strMonthEnding = string.Empty;
            string s2 = string.Empty;
            int intNumberMonths = 0;

            // If GlobalValues.FscYrd is empty, the count stays 0 and the month name stays empty,
            // giving "For 0 Months Ending ".
            if (GlobalValues.FscYrd.Length > 0)
            {
                var firstPeriod = ReportUtilities.GetCalendarDateForPeriod(yearSelection1, intPr1);
                var lastPeriod = ReportUtilities.GetCalendarDateForPeriod(yearSelection2, intPr2);

                s2 = (lastPeriod.ToString("MMMM yyyy"));
                // Math.Abs makes the count independent of which period is later. Example: March of
                // one year to February of the next gives (-12) + 3 - 2 = -11, 11 after Abs, and 12
                // after the increment.
                intNumberMonths = (int)Math.Abs(((firstPeriod.Year - lastPeriod.Year) * 12) + firstPeriod.Month - lastPeriod.Month);
                intNumberMonths++;
            }

            if (intNumberMonths == 1)
            {
                strMonthEnding = " Month Ending ";
            }
            else
            {
                strMonthEnding = " Months Ending ";
            }

            // The text is appended after a comma when RepSel already holds other selection text.
            // Otherwise it starts RepSel.
            if (RepSel.Length > 0)
            {
                RepSel += ", For " + intNumberMonths.ToString() + strMonthEnding + s2;
            }
            else
            {
                RepSel = "For " + intNumberMonths.ToString() + strMonthEnding + s2;
            }
        }

        /// <summary>
        /// Fills slots 1 to 7 with the account types in print order: operating income, the four
        /// expense types, other income, then after-tax expense. Slot 0 is left unchanged, so the
        /// array needs at least 8 elements.
        /// </summary>
        private static void Populate_Account_Type_Array(int[] aintAccountTypeOrder)
        {
            aintAccountTypeOrder[1] = 11;
            aintAccountTypeOrder[2] = 13;
            aintAccountTypeOrder[3] = 14;
            aintAccountTypeOrder[4] = 15;
            aintAccountTypeOrder[5] = 16;
            aintAccountTypeOrder[6] = 12;
            aintAccountTypeOrder[7] = 17;
        }
    }
}
