/*
 * Prints a listing of a direct deposit file and holds helpers for payroll check printing.
 * Rpt05020521 picks the payroll fields for the product edition and validates them. It then reads
 * company settings to decide whether the file is read in fixed-width blocks or record by record,
 * and passes each record to DDRptDetail (Premium) or EFTRptDetail (Pro). Those calls share the
 * running subtotal, total, last group key, header text and height through ref parameters, so
 * records must go through in file order. Any failure is signalled by setting
 * PrintingStopLight.IsRed rather than by an exception or return value.
 */
using System;
using System.Windows.Forms;
using NorveTor.SQL;
using ZalriRix.MasterBuilder.AppInit;
using ZalriRix.BusinessLogic;
using ZalriRix.BusinessLogic.DataAccess;
using ZalriRix.DataAccess;
using ZalriRix.DataTypes;
using ZalriRix.Messaging;
using ZalriRix.MasterBuilder;
using ZalriRix.MasterBuilder.Forms.Payroll;
using ZalriRix.MasterBuilder.IO;
using ZalriRix.MasterBuilder.Reporting.CrystalFormulas;
using ZalriRix.ReportManager;
using ZalriRix.PrintingUtilities;
using ZalriRix.StringUtilities;
using ZalriRix.WinForm;
using ZalriRix.DateUtilities;

namespace ZalriRix.MasterBuilder.Reporting.CodedReports
{
    public partial class PayrollReports
    {
        /// <summary>
        /// Entry point for the direct deposit listing; RptLns holds the report's line templates,
        /// and indexes 1 to 6 are used for the file name, separator, detail, subtotal, subtotal
        /// amount and grand total lines.
        /// </summary>
        public static void Rpt05020521(string[] RptLns)                           // Print Direct Deposit
        {
            // One connection is opened for the whole report and passed to every lookup and print
            // call below; the using block closes it on every return path.
            using (NorveTor.SQL.Connection connection = ZalriRix.DataAccess.DatabaseConnection.singleton.Database.CreateConnection())
            {
                string LstRcd = string.Empty;
                int FleNum = 0;
                string RcdTxt = string.Empty;
                string TmpTxt = string.Empty;
                int TxtHgt = 0;
                string RptHdr = string.Empty;
                string MagPos = string.Empty;
                string DtaStr = string.Empty;
                // St is the value array handed to Rpt_Usg_Str; slots 1 to 4 are refilled before
                // each printed line, and slot 0 is never set here.
                string[] St = new string[5];
                string FlsStr = string.Empty;
                decimal SubTtl = 0;
                decimal TotTtl = 0;
                int HrdWrt = 0;

                // The field list depends on the edition; for any edition other than Premium or
                // Pro, DtaStr stays empty and is validated as such.
                if (GateKeeper.GetProductEdition() == ProductEdition.Premium)
                {
                    DtaStr = "payrec.recnum,payrec.netpay,employ.fstnme,employ.midini,employ.lstnme,employ.acttyp,employ.acttp2,employ.acttp3,employ.acttp4";
                }
                else if (GateKeeper.GetProductEdition() == ProductEdition.Pro)
                {
                    DtaStr = "payrec.recnum,payrec.netpay,employ.fstnme,employ.midini,employ.lstnme,employ.eftrtn,employ.eftrt2,employ.eftrt3,employ.eftrt4";
                }

                // Rpt_Chk_Scr may rewrite DtaStr through ref; a result of -1 stops the report
                // before anything is printed.
                if (StandardReports.Rpt_Chk_Scr(ref DtaStr) == -1)
                {
                    PrintingStopLight.IsRed = true;
                    return;
                }

                TmpTxt = GlobalValues.RptHdr;
                RptHdr = GlobalValues.RptHdr;

                // Walks the header text one line at a time, adding a tab-separated numeric field
                // from each line into TxtHgt, so the detail lines start below the header; the loop
                // ends once RptHdr has been consumed to empty.
                while (RptHdr.Length > 0)
                {
                    TxtHgt = (int)(TxtHgt + MBString.Str_Num_Val(MBString.Str_Nxt_Str(3, ref RptHdr, "\t")));
                    MBString.Str_Nxt_Str(2, ref RptHdr, GlobalConstants.CrtLnf);
                }

                // Stays false for Premium and for other editions, so only Pro can use the
                // fixed-format probe and the initial skip read below.
                bool bAreFixedFormatFilesOn = false;
                if (GateKeeper.GetProductEdition() == ProductEdition.Premium)
                {
                    // FlsStr and MagPos are both empty here, so this lookup does not pick a
                    // company record by key.
                    HrdWrt = (int)MBString.Str_Num_Val(MiddleMan.GetField(connection, "cmpany", "hrdrtn", FlsStr, MagPos));
                }
                else if (GateKeeper.GetProductEdition() == ProductEdition.Pro)
                {
                    // Pro fetches two company fields in one tab-separated string; the first gives
                    // HrdWrt and the second only needs to be non-empty to turn fixed-format files
                    // on.
                    string strRelatedValues = MiddleMan.GetField(connection, "cmpany", "pyrhrd,pyrrbc", FlsStr, MagPos);
                    HrdWrt = (int)MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref strRelatedValues, "\t"));
                    bAreFixedFormatFilesOn = MBString.Str_Nxt_Str(1, ref strRelatedValues, "\t").Length > 0;
                }

                string strDirDepFileName = Frm5_2_5.DefInstance.DirDepFileFullPath;

                bool bHasAuditError = false;
                // Probe read for fixed-format files without the record setting: one 1464-character
                // block is read, and if it contains a CR/LF pair the file is treated as
                // line-delimited by setting bHasAuditError.
                if (bAreFixedFormatFilesOn && (HrdWrt == 0))
                {
                    MasterBuilder.IO.FileIO.OpenReader(strDirDepFileName, out FleNum);
                    if (FleNum > 0)
                    {
                        char[] ReadBuffer = null;
                        ReadBuffer = new char[1464];
                        RcdTxt = MasterBuilder.IO.FileIO.Read(FleNum, ReadBuffer, 0, ReadBuffer.Length);
                        // A null read means the file could not be read at all, so the reader is
                        // released before the red light is set and the method returns.
                        if (RcdTxt == null)
                        {
                            MasterBuilder.IO.FileIO.RemoveReader(FleNum);
                            PrintingStopLight.IsRed = true;
                            return;
                        }
                        if (RcdTxt.Contains("\r\n"))
                        {
                            bHasAuditError = true;
                        }
                        // The probe reader is closed so that the main pass below can reopen the
                        // file from its start.
                        MasterBuilder.IO.FileIO.RemoveReader(FleNum);
                    }
                    else
                    {
                        // When the probe cannot open the file, the light is set red, but execution
                        // still goes on to the main open below.
                        PrintingStopLight.IsRed = true;
                    }
                }

                // Main pass: the file is opened again and read from the beginning.
                MasterBuilder.IO.FileIO.OpenReader(strDirDepFileName, out FleNum);
                if (FleNum > 0)
                {
                    // The full path is printed as the first line, followed by a separator row.
                    St[1] = Frm5_2_5.DefInstance.DirDepFileFullPath;
                    ReportUtilities.Rpt_Usg_Str(connection, "file*name", RptLns[1], St, ref TmpTxt, ref TxtHgt, ref GlobalValues.RptHdr);
                    ReportUtilities.Rpt_Usg_Str(connection, "", RptLns[2], St, ref TmpTxt, ref TxtHgt, ref GlobalValues.RptHdr, PageObject.eRowType.ChkLin);

                    // With fixed-format files on, one record or block is read here before the main
                    // loops, using the same reading mode as the loop that follows.
                    if (bAreFixedFormatFilesOn)
                    {
                        if (HrdWrt == 1 | bHasAuditError)
                        {
                            RcdTxt = MasterBuilder.IO.FileIO.ReadRecordFile(FleNum);
                        }
                        else
                        {
                            char[] buffer = new char[1464];
                            RcdTxt = MasterBuilder.IO.FileIO.Read(FleNum, buffer, 0, buffer.Length);
                        }
                    }

                    // Record-by-record mode, used when the company setting is 1 or the probe found
                    // CR/LF line endings.
                    if (HrdWrt == 1 || bHasAuditError)
                    {
                        RcdTxt = MasterBuilder.IO.FileIO.ReadRecordFile(FleNum);

                        do
                        {
                            // The null check runs before any record is used, so an empty or
                            // unreadable file sets the red light and returns without printing
                            // totals.
                            if (RcdTxt == null)
                            {
                                MasterBuilder.IO.FileIO.RemoveReader(FleNum);
                                PrintingStopLight.IsRed = true;
                                return;
                            }

                            // Only the Premium and Pro editions print details; for any other
                            // edition the records are read but nothing is printed or totalled.
                            if (GateKeeper.GetProductEdition() == ProductEdition.Premium)
                            {
                                DDRptDetail(connection, RcdTxt, ref LstRcd, RptLns, GlobalValues.RptHdr, ref TmpTxt, ref TxtHgt, St, ref SubTtl, ref TotTtl);
                            }
                            else if (GateKeeper.GetProductEdition() == ProductEdition.Pro)
                            {
                                EFTRptDetail(connection, RcdTxt, ref LstRcd, RptLns, GlobalValues.RptHdr, ref TmpTxt, ref TxtHgt, St, ref SubTtl, ref TotTtl);
                            }

                            // The next read is done at the end of the body, and a null result ends
                            // the do-while loop.
                            RcdTxt = MasterBuilder.IO.FileIO.ReadRecordFile(FleNum);

                        } while (RcdTxt != null);
                    }
                    else
                    {
                        // Fixed-width mode: the block size depends on the edition, 1464 characters
                        // for Pro and 94 for Premium. For other editions it stays 0, and the
                        // buffer is empty.
                        int lineWidth = 0;
                        if (GateKeeper.GetProductEdition() == ProductEdition.Pro)
                        {
                            lineWidth = 1464;
                        }
                        else if (GateKeeper.GetProductEdition() == ProductEdition.Premium)
                        {
                            lineWidth = 94;
                        }

                        char[] Buffer = new char[lineWidth];
                        RcdTxt = MasterBuilder.IO.FileIO.Read(FleNum, Buffer, 0, Buffer.Length);

                        // Same read-then-print loop as above, but each step reads exactly one
                        // block of lineWidth characters instead of one record.
                        do
                        {
                            if (RcdTxt == null)
                            {
                                MasterBuilder.IO.FileIO.RemoveReader(FleNum);
                                PrintingStopLight.IsRed = true;
                                return;
                            }
                            if (GateKeeper.GetProductEdition() == ProductEdition.Premium)
                            {
                                DDRptDetail(connection, RcdTxt, ref LstRcd, RptLns, GlobalValues.RptHdr, ref TmpTxt, ref TxtHgt, St, ref SubTtl, ref TotTtl);
                            }
                            else if (GateKeeper.GetProductEdition() == ProductEdition.Pro)
                            {
                                EFTRptDetail(connection, RcdTxt, ref LstRcd, RptLns, GlobalValues.RptHdr, ref TmpTxt, ref TxtHgt, St, ref SubTtl, ref TotTtl);
                            }

                            RcdTxt = MasterBuilder.IO.FileIO.Read(FleNum, Buffer, 0, Buffer.Length);
                        } while (RcdTxt != null);
                    }

                    // Prints the subtotal of the last account group, because DDRptDetail only
                    // prints a group's subtotal when the next group begins.
                    if (SubTtl > 0)
                    {
                        ReportUtilities.Rpt_Wid_Orp(connection, "4,5", RptLns, GlobalValues.RptHdr, ref TmpTxt, ref TxtHgt);
                        ReportUtilities.Rpt_Usg_Str(connection, "", RptLns[4], St, ref TmpTxt, ref TxtHgt, ref GlobalValues.RptHdr);
                        St[1] = SubTtl.Str_Fmt_Num(0);
                        ReportUtilities.Rpt_Usg_Str(connection, "depline*amount", RptLns[5], St, ref TmpTxt, ref TxtHgt, ref GlobalValues.RptHdr, PageObject.eRowType.UnderLine);
                    }

                    // TotTtl is not a running sum: DDRptDetail overwrites it from each record
                    // starting with "8", so the printed value comes from the last such record. Two
                    // separator rows come before it.
                    if (TotTtl > 0)
                    {
                        ReportUtilities.Rpt_Usg_Str(connection, "", RptLns[2], St, ref TmpTxt, ref TxtHgt, ref GlobalValues.RptHdr);
                        ReportUtilities.Rpt_Usg_Str(connection, "", RptLns[2], St, ref TmpTxt, ref TxtHgt, ref GlobalValues.RptHdr);
                        St[1] = TotTtl.Str_Fmt_Num(0);
                        ReportUtilities.Rpt_Usg_Str(connection, "depline*ttldep", RptLns[6], St, ref TmpTxt, ref TxtHgt, ref GlobalValues.RptHdr);
                    }

                    // The report is finished before the reader is released; both happen only on
                    // the success path.
                    ReportUtilities.Rpt_End_Rpt(connection, ref TmpTxt);
                    MasterBuilder.IO.FileIO.RemoveReader(FleNum);
                }
                else
                {
                    PrintingStopLight.IsRed = true;
                }
            }
        }

        /// <summary>
        /// Checks that the report field list FldStr names every required payroll field, then
        /// returns each field's column position through the ref parameters; it returns -1 after
        /// showing a message, or 0 on success.
        /// </summary>
        private static int Vfy_Pyr_Chk(string FldStr, ref int RecPos, ref int EmpPos, ref int NetPos, ref int checkNumberPos, ref int checkDatePos)
        {
            string TmpStr = string.Empty;
            string OneStr = string.Empty;
            string ChkLst = string.Empty;

            ChkLst = "payrec.recnum,employ.recnum,payrec.netpay,payrec.chknum,payrec.chkdte";
            // The user-facing word follows the edition: "cheques" for Pro, "checks" for every
            // other edition.
            string mbStr = GateKeeper.GetProductEdition() == ProductEdition.Pro ? "cheques" : "checks";

            while (ChkLst.Length > 0)
            {
                OneStr = MBString.Str_Nxt_Str(1, ref ChkLst, ",");
                // IndexOf returns -1 when the name is missing, so adding 1 turns "not found" into
                // 0; the match is a plain substring test on the lower-cased list.
                if (FldStr.ToLower().IndexOf(OneStr) + 1 == 0)
                {
                    MBMessageBox.mbMsgBox("Unable to print " + mbStr + ". Required Field '" + OneStr + "' has been deleted from the locked report.");
                    return -1;
                }
            }

            // Any reference to tmcdln in the report SQL rejects the form; the message quotes the
            // 13 characters starting at the match.
            if (GlobalConstants.RptSql.ToLower().IndexOf("tmcdln") >= 0)
            {
                TmpStr = GlobalConstants.RptSql.ToLower().Substring(GlobalConstants.RptSql.ToLower().IndexOf("tmcdln"), 13);
                MBMessageBox.mbMsgBox("Unable to print " + mbStr + ". Field '" + TmpStr + "' is not allowed on payable check forms.");
                return -1;
            }

            // The positions are looked up only after all checks pass, so on a -1 return the ref
            // arguments keep their incoming values.
            RecPos = FldStr.ToLower().Str_Ins_Col("payrec.recnum", ",");
            EmpPos = FldStr.ToLower().Str_Ins_Col("employ.recnum", ",");
            NetPos = FldStr.ToLower().Str_Ins_Col("payrec.netpay", ",");
            checkNumberPos = FldStr.ToLower().Str_Ins_Col("payrec.chknum", ",");
            checkDatePos = FldStr.ToLower().Str_Ins_Col("payrec.chkdte", ",");

            return 0;
        }

        /// <summary>
        /// Writes a new check number and date to one payroll record inside the caller's
        /// transaction, then copies the number to the linked ledger, job cost and equipment cost
        /// rows; the counter is shared across calls and goes up when the date moves to another
        /// quarter.
        /// </summary>
        private static void Upd_Trn_Num(Transaction transaction, decimal PyrRec, string NewTrn, string ChkDte, ref int numberOfCheckDateChangesCausingPayrollAuditError)
        {
            string Update_A_Statement = string.Empty;
            string LabUpdate_Statement = string.Empty;
            string Update_C = string.Empty;
            string trnnum = string.Empty;
            string trncur = string.Empty;
            decimal lgrRec;
            string fieldName = string.Empty;
            string fieldValue = string.Empty;
            string fldCur = string.Empty;
            string trnCur = string.Empty;

            // The old check date must be read before the update overwrites it, because the quarter
            // comparison below needs it.
            string trnRcd = MiddleMan.GetField(transaction, "payrec", "lgrrec,chkdte", PyrRec.ToString(), "recnum");
            // Str_Nxt_Stx consumes trnRcd field by field, so lgrrec is taken first and chkdte
            // second, in the order they were requested.
            lgrRec = MBString.Str_Num_Val(MBString.Str_Nxt_Stx(ref trnRcd, "\t"));
            trnCur = MBString.Str_Nxt_Stx(ref trnRcd, "\t");
            fldCur = PyrRec.ToString();
            fieldValue = NewTrn + '\t' + ChkDte + '\t';
            fieldName = "chknum\tchkdte\t";
            // Field names and values are parallel tab-terminated lists, so chknum gets NewTrn and
            // chkdte gets ChkDte.
            MiddleMan.IsUpdatedField(transaction, "payrec", fieldName, fieldValue, fldCur, "recnum", false);

            if (IsCheckDateChangeCausingPayrollAuditError(trnCur, ChkDte))
            {
                numberOfCheckDateChangesCausingPayrollAuditError++;
            }

            trnnum = NewTrn;
            // A ledger record number of 0 or less means there is no linked ledger transaction to
            // renumber.
            if (lgrRec > 0)
            {
                MiddleMan.IsUpdatedField(transaction, "lgrtrn", "trnnum", trnnum, lgrRec.ToString(), "lgrrec", false);
            }

            trncur = NewTrn;
            Update_C = "Select jobcst.recnum from jobcst where jobcst.payrec = " + PyrRec.ToString();
            // Every jobcst row whose payrec matches gets the new number, and the equipment cost
            // rows are handled the same way next.
            MiddleMan.Dbs_Upd_Qry(transaction, Update_C, "trnnum", trncur);

            LabUpdate_Statement = NewTrn;
            Update_A_Statement = "Select eqpcst.recnum from eqpcst where eqpcst.payrec = " + PyrRec.ToString();
            MiddleMan.Dbs_Upd_Qry(transaction, Update_A_Statement, "trnnum", LabUpdate_Statement);
        }

        /// <summary>
        /// Returns true when the new date falls in a different calendar quarter or year; for
        /// example March to April gives true (quarter 1 to 2), May to June gives false (both
        /// quarter 2), and any change of year gives true.
        /// </summary>
        private static bool IsCheckDateChangeCausingPayrollAuditError(string existingCheckDate, string newCheckDate)
        {
            int existingCheckDateMonth = MBDate.GetMonthValue(existingCheckDate);
            int existingCheckDateYear = MBDate.GetYearValue(existingCheckDate);
            int newCheckDateMonth = MBDate.GetMonthValue(newCheckDate);
            int newCheckDateYear = MBDate.GetYearValue(newCheckDate);

            if (existingCheckDateYear != newCheckDateYear)
            {
                return true;
            }

            // Each branch fixes the old date's quarter by its upper month (3, 6, 9 or 12) and
            // tests whether the new month falls outside that range.
            if (existingCheckDateMonth <= 3)
            {
                if (newCheckDateMonth > 3)
                {
                    return true;
                }
            }
            else if (existingCheckDateMonth <= 6)
            {
                if (newCheckDateMonth <= 3 || newCheckDateMonth > 6)
                {
                    return true;
                }
            }
            else if (existingCheckDateMonth <= 9)
            {
                if (newCheckDateMonth <= 6 || newCheckDateMonth > 9)
                {
                    return true;
                }
            }
            else
            {
                if (newCheckDateMonth <= 9)
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Shows one summary warning after check printing; a count of 0 returns at once, so it can
        /// be called unconditionally.
        /// </summary>
        private static void ShowMessageForPossibleAuditErrorDueToCheckDateChange(Connection connection, int numberOfCheckDateChangesCausingPayrollAuditError)
        {
            if (numberOfCheckDateChangesCausingPayrollAuditError == 0)
            {
                return;
            }

            string check = "check";
            if (GateKeeper.GetProductEdition() == ProductEdition.Pro)
            {
                check = "cheque";
            }

            string records = "one payroll record";
            string them = "it";

            // The wording follows the count; for example, 3 gives "3 payroll records" and "them",
            // while 1 keeps "one payroll record" and "it".
            if (numberOfCheckDateChangesCausingPayrollAuditError > 1)
            {
                records = numberOfCheckDateChangesCausingPayrollAuditError.ToString() + " payroll records";
                them = "them";
            }

            string priorYearAuditAdvice = string.Empty;
            int currentPayYear = (int)MBString.Str_Num_Val(MiddleMan.GetField(connection, "dbprps", "pryear", string.Empty, string.Empty));
            // The prior-year hint is added only when the stored pay year parses to a positive
            // number; for example, a pay year of 2024 names 2023.
            if (currentPayYear > 0)
            {
                priorYearAuditAdvice = " It's a good idea to run the audit for the prior year as well, in case any of the changes affected " + (currentPayYear - 1).ToString() + ".";
            }

            MBMessageBox.mbMsgBox("IMPORTANT: During " + check + " printing, the " + check + " date on " + records + " changed, moving " + them + " to another payroll quarter or year.\n\nReview the 5-3-7 Payroll Audit to determine whether you need to make any corrections." + priorYearAuditAdvice);
        }

        /// <summary>
        /// Handles one Premium record: records starting with "6" print a detail line and add to the
        /// group subtotal, records starting with "8" set the file total, and any other record,
        /// including an empty string, is ignored.
        /// </summary>
        private static void DDRptDetail(Connection connection, string DtaStr, ref string LstRcd, string[] RptLns, string RptHdr, ref string DtlTxt, ref int TxtHgt, string[] St, ref decimal SubTtl, ref decimal curTtlDirDept)
        {
            // Math.Min keeps Substring in range for an empty record, giving "" and matching no
            // case.
            switch (DtaStr.Substring(0, Math.Min(Convert.ToString(DtaStr).Length, 1)))
            {
                case "6":
                    // The text at offset 39 (15 characters) is the grouping key; when it differs
                    // from the previous non-empty key, the previous group's subtotal is printed
                    // and reset before this record is added.
                    if (LstRcd.Length > 0 && LstRcd != DtaStr.Substring(39, 15).Trim())
                    {
                        ReportUtilities.Rpt_Wid_Orp(connection, "4,5", RptLns, RptHdr, ref DtlTxt, ref TxtHgt);
                        ReportUtilities.Rpt_Usg_Str(connection, "", RptLns[4], St, ref DtlTxt, ref TxtHgt, ref RptHdr);
                        St[1] = SubTtl.Str_Fmt_Cur();
                        ReportUtilities.Rpt_Usg_Str(connection, "depline*amount", RptLns[5], St, ref DtlTxt, ref TxtHgt, ref RptHdr, PageObject.eRowType.UnderLine);
                        ReportUtilities.Rpt_Usg_Str(connection, "", RptLns[2], St, ref DtlTxt, ref TxtHgt, ref RptHdr, PageObject.eRowType.ChkLin);
                        SubTtl = 0;
                    }
                    // The three-character prefix picks the account type label; an unlisted code
                    // leaves St[1] with whatever value it had before.
                    switch (DtaStr.Substring(0, Math.Min(Convert.ToString(DtaStr).Length, 3)))
                    {
                        case "622": St[1] = "Checking"; // 622
                            break;
                        case "623": St[1] = "PreNote Checking"; // 623
                            break;
                        case "632": St[1] = "Savings"; // 632
                            break;
                        case "633": St[1] = "PreNote Savings"; // 633
                            break;
                        case "627": St[1] = "Checking Payment"; // 627
                            break;
                        case "637": St[1] = "Savings Payment"; // 637
                            break;
                    }
                    var dollars = DtaStr.Substring(29, 10);
                    // The 10-digit amount gets a decimal point before its last two digits; for
                    // example, "0000012345" becomes "00000123.45", which parses to 123.45.
                    dollars = dollars.Substring(0, Math.Min(dollars.Length, 8)) + '.' + dollars.Substring(dollars.Length - Math.Min(dollars.Length, 2));
                    var mas = dollars.Str_Num_Val();
                    SubTtl += mas;
                    St[2] = mas.Str_Fmt_Cur();
                    St[3] = DtaStr.Substring(39, 15).Trim();
                    St[4] = Convert.ToString(DtaStr).Substring(54, 22);
                    // The key is remembered so that the next record can detect a change of group.
                    LstRcd = St[3];
                    ReportUtilities.Rpt_Usg_Str(connection, "account*type,depline*amount,payrec*recnum,employ*name", RptLns[3], St, ref DtlTxt, ref TxtHgt, ref RptHdr);
                    break;
                case "8":
                    var curTtl = DtaStr.Substring(32, 12);
                    // The 12-digit total is split the same way; for example, "000000150000"
                    // becomes "0000001500.00", or 1500.00, and it replaces the caller's total
                    // rather than adding to it.
                    curTtl = curTtl.Substring(0, Math.Min(curTtl.Length, 10)) + '.' + curTtl.Substring(curTtl.Length - Math.Min(curTtl.Length, 2));
                    curTtlDirDept = curTtl.Str_Num_Val();
                    break;
            }
        }
    }
}
