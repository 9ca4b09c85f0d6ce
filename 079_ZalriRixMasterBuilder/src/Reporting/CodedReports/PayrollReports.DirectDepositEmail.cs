/*
 * Builds direct deposit pay stub emails, sends them through an emailer form, assigns check numbers
 * to direct deposit payments, and formats direct deposit file lines into a report; all of this is
 * part of the payroll reports class. The list of employees comes from a payroll query filtered by
 * the report's selection and by whether check numbers are already set. The message text and the
 * send-on-check-date flag come from a stored setting. CreateEmail packages a recipient, message
 * and attachment path into EmailData, and SentEmail passes a list of those to the emailer form.
 * After printing, AssignDirectDepositCheckNumbers asks the user first, and
 * AssignDirectDepositCheckNumber then writes every number in one transaction.
 */
using ClosedXML.Excel;
using Sage.Diagnostics;
using NorveTor.SQL;
using NorveTor.SQL.Exceptions;
using NorveTor.SQL.ORM;
using ZalriRix.SelvoToEmail;
using ZalriRix.Authenticate;
using ZalriRix.BusinessLogic;
using ZalriRix.DataAccess;
using ZalriRix.DateUtilities;
using ZalriRix.FileUtilities;
using ZalriRix.MasterBuilder;
using ZalriRix.MasterBuilder.AppBusinessLogic.AppObjects;
using ZalriRix.MasterBuilder.AppBusinessLogic.AppObjects.Payroll;
using ZalriRix.MasterBuilder.AppInit;
using ZalriRix.MasterBuilder.CodePort;
using ZalriRix.MasterBuilder.CodePort.Controls;
using ZalriRix.MasterBuilder.Forms.AppMaintenance;
using ZalriRix.MasterBuilder.Forms.Payroll;
using ZalriRix.MasterBuilder.Forms.SQLTransaction;
using ZalriRix.MasterBuilder.Forms.SyncroSys;
using ZalriRix.MasterBuilder.IO;
using ZalriRix.MasterBuilder.Properties;
using ZalriRix.MasterBuilder.SQLStatementManagement;
using ZalriRix.MasterBuilder.UIManagement;
using ZalriRix.MasterBuilder.UserMessages;
using ZalriRix.Messaging;
using ZalriRix.PrintingUtilities;
using ZalriRix.ReportManager;
using ZalriRix.StringUtilities;
using ZalriRix.SyncroSysUtilities;
using ZalriRix.UserInterface.AppControls;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Timers;
using System.Windows.Forms;

namespace ZalriRix.MasterBuilder.Reporting.CodedReports
{
	public partial class PayrollReports
	{
        /// <summary>
        /// Packages one email. The subject joins company, employee and check date with two spaces
        /// between each part. SendDate is set to the check date only when hasSendOnCheckDate is
        /// true; otherwise it keeps EmailData's default.
        /// </summary>
        private static EmailData CreateEmail(string checkDate, string employeeName, string companyName, string directDepositFilePath, string directDepositEmailAddresses, string message, bool hasSendOnCheckDate)
        {
            EmailData tmpEmail = new EmailData();                                
         
            tmpEmail.Recipient = directDepositEmailAddresses;
            tmpEmail.Subject = companyName + "  " + employeeName + "  " + checkDate;
            tmpEmail.EmployeeName = employeeName;
            tmpEmail.Message = message;
            if (hasSendOnCheckDate)
            {
                tmpEmail.SendDate = checkDate;
            }
            tmpEmail.DirectDepositPayStub = directDepositFilePath;
          
            return tmpEmail;
        }
        /// <summary>
        /// Reads the pyreml column of the employ row whose recnum matches the employee number.
        /// GetEmployeeNumbersForDirectDepositEmail treats a non-empty value in that same column as
        /// the address that makes an employee eligible.
        /// </summary>
        private static string GetDirectDepositEmail(NorveTor.SQL.Connection connection, decimal employeeNumber)
        {
            return MiddleMan.GetField(connection, "employ", "pyreml", employeeNumber.ToString(), "recnum");
        }

        /// <summary>
        /// Returns the email body and reports through hasSendOnCheckDate whether emails should
        /// carry the check date as their send date. The flag is false unless the stored value
        /// explicitly says TRUE.
        /// </summary>
        private static string GetDirectDepositEmailMessage(NorveTor.SQL.Connection connection, out bool hasSendOnCheckDate)
        {
            string delim = MBString.CHR165;
            string directDepositMessage = string.Empty;
            hasSendOnCheckDate = false;
            string message = "DirectDepositEmailMessage";
            // The setting's name is stored padded to 150 characters and upper-cased, so the lookup
            // key must be built the same way to match dtanme.
            message = MBString.Str_Pad_Wrd(message, 150, false).ToUpper();

            string directDepositEmailMessage = MiddleMan.GetField(connection, "MscDta", "DtaLin", message, "dtanme");
            // With no stored text, this falls back to an edition-specific password hint. For an
            // edition other than United States or Canada, the body stays empty.
            if (string.IsNullOrEmpty(directDepositEmailMessage))
            {
                if (GateKeeper.GetProductEdition() == ProductEdition.UnitedStates)
                {
                    directDepositMessage = "The attached document is password protected. Enter the last four digits of your social security number in the password dialog when prompted.";
                }
                else if (GateKeeper.GetProductEdition() == ProductEdition.Canada)
                {
                    directDepositMessage = "The attached document is password protected. Enter the last three digits of your social insurance number in the password dialog when prompted.";
                }
            }
            else if (directDepositEmailMessage.Contains(delim))
            {
                directDepositMessage = MBString.Str_Nxt_Stx(ref directDepositEmailMessage, delim).Replace("|", GlobalConstants.CrtLnf);
                hasSendOnCheckDate = directDepositEmailMessage.ToUpper() == "TRUE";
            }
            else
            {
                // Without the delimiter, the whole value is the body and the flag stays false.
                // Each | still becomes a line break.
                directDepositMessage = directDepositEmailMessage.Replace("|", GlobalConstants.CrtLnf);
            }

            return directDepositMessage;
        }
        /// <summary>
        /// Builds a full path in the SQL temp folder for the pay stub PDF. The name is made of
        /// company, employee, check date and a unique temp name, so repeated runs for one employee
        /// don't collide. Any failure is logged and shown to the user, and an empty string is
        /// returned, so callers must check for empty.
        /// </summary>
        private static string BuildTempPDFFile(string checkDate, string employeeName, string companyName)
        {
            string directDepositFilePath = string.Empty;
            try
            {
             
                directDepositFilePath = MBFile.CreateUniqueFileNameInTempfile(".pdf");
                // Keeps only the name after the last backslash. The temp folder is dropped here
                // and replaced by TempFileFolderSQL below.
                directDepositFilePath = directDepositFilePath.Substring(directDepositFilePath.LastIndexOf("\\") + 1);
                directDepositFilePath = companyName + "  " + employeeName + " " + checkDate + " " + directDepositFilePath;

                // The list filled here holds the characters that are not allowed in a file name,
                // as strings for the Contains test below. Each such character, such as a slash in
                // a date or name, becomes an underscore, so "A/B" becomes "A_B".
                char[] invalidCharacters = Path.GetInvalidFileNameChars();
                List<string> validCharacters = new List<string>();
                for (int i = 0; i < invalidCharacters.Length; i++)
                {
                    validCharacters.Add(invalidCharacters[i].ToString());
                }

                StringBuilder fileName = new StringBuilder();
                foreach (char c in directDepositFilePath.ToCharArray())
                {
                    if (validCharacters.Contains(c.ToString()))
                    {
                        fileName.Append("_");
                    }
                    else
                    {
                        fileName.Append(c.ToString());
                    }
                }
                // This method writes no PDF content; it only returns the combined path.
                directDepositFilePath = FileIO.Combine(PathUtilities.PathHelper.TempFileFolderSQL, fileName.ToString());

                return directDepositFilePath;
            }
            catch (Exception exception)
            {
                Log.Exception(exception, "", "");
                MBMessageBox.mbMsgBox("Unable to create the file for the direct deposit pay stub email. " + exception.Message);
            }

            return string.Empty;
        }
        /// <summary>
        /// Returns employee numbers for payroll records that pass the current report selection and
        /// have an email address. When isReprint is true, it picks records whose check number is
        /// already assigned; otherwise it picks those still at '0000 '. An employee with several
        /// matching payroll records appears once per record, because the list is not de-duplicated.
        /// </summary>
        public static List<decimal> GetEmployeeNumbersForDirectDepositEmail(NorveTor.SQL.Connection connection, bool isReprint)
        {
            var emailData = new List<decimal>();
            var selectFields = "employ.recnum,employ.pyreml";
            var cmdStr = "Select " + selectFields + " From payrec,employ,payrec inner join employ on payrec.empnum = employ.recnum";

            var whereStr = string.Empty;
            // Rpt_Whr_Rpt fills whereStr from the report selection over these payrec fields. The
            // check number test is appended with And, so the generated clause must not be empty.
            ReportUtilities.Rpt_Whr_Rpt(connection, "payrec.status,payrec.empnum,payrec.paytyp,payrec.dirdep,payrec.payprd,payrec.recnum", ref whereStr, true);
            if (isReprint)
            {
                whereStr += " And payrec.chknum != '0000 '";
            }
            else
            {
                whereStr += " And payrec.chknum = '0000 '";
            }
            cmdStr += " Where " + whereStr;

            // Index 1 is read as the employee number and index 2 as the address, in the order of
            // the select list. The array is replaced on each row.
            string[] tmpStr = new string[3];
            var records = connection.ReadData(cmdStr);
            var row = records.GetFieldData();
            foreach (var data in row)
            {
                tmpStr = MBString.ConvertToStringArray(data);
                // Rows with an empty address are skipped, so employees without a direct deposit
                // email are never returned.
                if (tmpStr[2].Length > 0)
                {
                    emailData.Add(MBString.Str_Num_Val(tmpStr[1]));
                }
            }
            return emailData;
        }

        /// <summary>
        /// Shows the emailer form on top, sends the whole list through it, and returns true unless
        /// the user cancelled. The list is passed by ref, so the form may change it. isCancel is
        /// read before Dispose, because the form is no longer usable afterwards.
        /// </summary>
        private static bool SentEmail(List<EmailData> emails)
        {
            bool emailCancelled = false;
            DirectDepositEmailer emailer = new DirectDepositEmailer();
            emailer.TopMost = true;
            emailer.Show();
            emailer.SendEmail(ref emails);
            emailCancelled = emailer.isCancel;
            emailer.Dispose();
            
            return  !emailCancelled;
        }
        /// <summary>
        /// Runs only for printer output. It outputs the report file, then asks whether to assign
        /// the numbers, calling them cheques in the Canadian edition. On a yes and a successful
        /// save, the map is cleared, ReportPrinting forms are closed, and Frm5_2_5 is shown with
        /// DepDte taken from VarDta[9]. On a no or a failure, the map is left as it is.
        /// </summary>
        public static void AssignDirectDepositCheckNumbers(Dictionary<decimal, string> _directDepositChecks)
        {
            if (GlobalValues.IsPrinterOutput)
            {
                var _ReportInitializer = new ReportInitializer();
                _ReportInitializer.OutputReport(null, null, GlobalValues.RptFnm);
                // PrintingStopLight.IsRed is set before the prompt and again after the new form is
                // shown.
                PrintingStopLight.IsRed = true;
                var checkText = "check";
                if (GateKeeper.GetProductEdition() == ProductEdition.Canada)
                {
                    checkText = "cheque";
                }
                // Only a Yes answer continues; any other answer leaves the map and open forms
                // untouched.
                if (MBMessageBox.mbMsgBox("Do you want to assign the direct deposit " + checkText + " numbers?", 4 + 32, string.Empty) == MBMessageBox.mbYes) //btnYes + icoQuestion
                {
                    if (AssignDirectDepositCheckNumber(_directDepositChecks))
                    {
                        _directDepositChecks.Clear();
                        // Walks OpenForms backwards because closing a form removes it from the
                        // collection, which would skip entries if the loop went forward.
                        for (int formIndex = Application.OpenForms.Count - 1; formIndex >= 0; formIndex--)
                        {
                            if (Application.OpenForms[formIndex].Name == "ReportPrinting")
                            {
                                ((VbxForm)Application.OpenForms[formIndex]).Close();
                            }
                        }
                        // VarDta[9] is the same value that AssignDirectDepositCheckNumber passes
                        // to Upd_Trn_Num for each check.
                        Frm5_2_5.DefInstance.DepDte = GlobalValues.VarDta[9];
                        FormManager.Frm_Shw_Frm(Frm5_2_5.DefInstance, 1);
                        PrintingStopLight.IsRed = true;
                    }
                }
            }
        }
        /// <summary>
        /// Saves every entry of the map in one transaction. Upd_Trn_Num is called per entry with
        /// its key, its check number and VarDta[9], and it may raise numCnt through ref. The method
        /// returns false only on an SQLException, which is logged and shown, and in that case
        /// Commit is never reached. Other exceptions are not caught here.
        /// </summary>
        public static bool AssignDirectDepositCheckNumber(Dictionary<decimal, string> _directDepositChecks)
        {
            var checkNumber = string.Empty;
            var tempStr = string.Empty;
            var numCnt = 0;
            var success = true;
            using (var connection = DatabaseConnection.singleton.Database.CreateConnection())
            {
                try
                {
                    using (var transaction = connection.BeginTransaction())
                    {
                        foreach (var directStubCheck in _directDepositChecks)
                        {
                            Upd_Trn_Num(transaction, directStubCheck.Key, directStubCheck.Value.ToString(), GlobalValues.VarDta[9], ref numCnt);
                            // checkNumber ends as the last non-empty value in the dictionary's
                            // enumeration order. For example, values "1001", "", "1003" leave
                            // "1003". If every value is empty, checkNumber stays empty and that
                            // empty value is stored.
                            if (directStubCheck.Value.ToString() != "")
                            {
                                checkNumber = directStubCheck.Value.ToString();
                            }
                        }
                        // Stores that last number under the padded LASTDIRECTDEPOSITCHECKNUMBER
                        // key in MscTbl within the same transaction, so it is saved only if every
                        // check update commits too.
                        tempStr = "LASTDIRECTDEPOSITCHECKNUMBER";
                        tempStr = MBString.Str_Pad_Wrd(tempStr, 150, false);
                        MiddleMan.IsUpdatedRecord(transaction, "MscTbl", "dtalin", checkNumber, tempStr, "dtanme");

                        transaction.Commit();
                    }

                }
                catch (SQLException e)
                {
                    Log.Exception(e, "", "");
                    MessageStrings.ShowSQLErrorMessage(e.Message);
                    success = false;
                }
                // This test sits outside the try, so the audit warning is shown whenever numCnt is
                // positive, even when the transaction failed and was not committed.
                if (numCnt > 0)
                {
                    ShowMessageForPossibleAuditErrorDueToCheckDateChange(connection, numCnt);
                }
            }
            return success;

        }
        /// <summary>
        /// Turns one fixed-width line of a direct deposit file into report lines. Lines starting
        /// with C hold six deposit slots at 240-character steps, and Z holds the file total; other
        /// codes are ignored. LstRcd and SubTtl are carried by ref, so the caller must start LstRcd
        /// empty and SubTtl at zero and keep both between lines for subtotals to group correctly.
        /// </summary>
        private static void EFTRptDetail(NorveTor.SQL.Connection connection, string DtaStr, ref string LstRcd, string[] RptLns, string RptHdr, ref string DtlTxt, ref int TxtHgt, string[] St, ref decimal SubTtl, ref decimal curTtlDirDept)
        {
            var tempdec = default(decimal);
            var tempstr = string.Empty;
            // Takes at most the first character, so an empty line gives an empty code and matches
            // no case.
            var DtaCde = DtaStr.Substring(0, Math.Min(Convert.ToString(DtaStr).Length, 1));
            switch (DtaCde)
            {
                case "C":
                    // Process an Employee Record
                    tempstr = DtaStr.Substring(27, 10);
                    // The 10-digit amount has an implied decimal point before its last two digits:
                    // "0000012345" becomes "00000123.45", which is 123.45. A slot whose amount is
                    // zero or less is skipped.
                    tempstr = tempstr.Substring(0, Math.Min(tempstr.Length, 8)) + "." + tempstr.Substring(tempstr.Length - Math.Min(tempstr.Length, 2));
                    tempdec = MBString.Str_Num_Val(tempstr);
                    if (tempdec > 0m)
                    {
                        // When the 19-character field at 174 differs from the previous one, the
                        // previous group's subtotal is printed and reset before this slot is
                        // added. The first slot after an empty LstRcd starts a group without
                        // printing anything.
                        if (LstRcd.Length > 0 && LstRcd != DtaStr.Substring(174, 19).Trim())
                        {
                            //==* Bank Changes
                            ReportUtilities.Rpt_Wid_Orp(connection, "4,5", RptLns, RptHdr, ref DtlTxt, ref TxtHgt);
                            ReportUtilities.Rpt_Usg_Str(connection, string.Empty, RptLns[4], St, ref DtlTxt, ref TxtHgt, ref RptHdr);
                            St[1] = MBString.Str_Fmt_Cur(SubTtl);
                            ReportUtilities.Rpt_Usg_Str(connection, "depline*amount", RptLns[5], St, ref DtlTxt, ref TxtHgt, ref RptHdr, PageObject.eRowType.eTotal);
                            ReportUtilities.Rpt_Usg_Str(connection, string.Empty, RptLns[2], St, ref DtlTxt, ref TxtHgt, ref RptHdr, PageObject.eRowType.Detail);
                            SubTtl = 0m;
                        }
                        SubTtl += tempdec;
                        // The 9-character field at 43 is trimmed and its first four characters are
                        // dropped, so it must still have at least four characters after trimming
                        // or Substring throws.
                        tempstr = DtaStr.Substring(43, 9).Trim();
                        St[1] = tempstr.Substring(4);
                        St[2] = MBString.Str_Fmt_Cur(tempdec);
                        St[3] = DtaStr.Substring(174, 19).Trim();
                        St[4] = DtaStr.Substring(104, 30).Trim();
                        // St[1] to St[4] fill the four fields named in this list, in order. St[0]
                        // is not used, so St needs at least five entries and RptLns at least six.
                        ReportUtilities.Rpt_Usg_Str(connection, "accont*rtnnbr,depline*amount,payrec*recnum,employ*name", RptLns[3], St, ref DtlTxt, ref TxtHgt, ref RptHdr);
                        // LstRcd takes this slot's 19-character field, the value the next slot or
                        // the next line is compared against.
                        LstRcd = St[3];
                    }
                    // Slot 2 repeats slot 1 with every offset 240 higher: amount 267, field 283,
                    // name 344, group field 414.
                    tempstr = DtaStr.Substring(267, 10);
                    tempstr = tempstr.Substring(0, Math.Min(tempstr.Length, 8)) + "." + tempstr.Substring(tempstr.Length - Math.Min(tempstr.Length, 2));
                    tempdec = MBString.Str_Num_Val(tempstr);
                    if (tempdec > 0m)
                    {
                        if (LstRcd.Length > 0 && LstRcd != DtaStr.Substring(414, 19).Trim())
                        {
                            //==* Bank Changes
                            ReportUtilities.Rpt_Wid_Orp(connection, "4,5", RptLns, RptHdr, ref DtlTxt, ref TxtHgt);
                            ReportUtilities.Rpt_Usg_Str(connection, string.Empty, RptLns[4], St, ref DtlTxt, ref TxtHgt, ref RptHdr);
                            St[1] = MBString.Str_Fmt_Cur(SubTtl);
                            ReportUtilities.Rpt_Usg_Str(connection, "depline*amount", RptLns[5], St, ref DtlTxt, ref TxtHgt, ref RptHdr, PageObject.eRowType.eTotal);
                            ReportUtilities.Rpt_Usg_Str(connection, string.Empty, RptLns[2], St, ref DtlTxt, ref TxtHgt, ref RptHdr, PageObject.eRowType.Detail);
                            SubTtl = 0m;
                        }
                        SubTtl += tempdec;
                        tempstr = DtaStr.Substring(283, 9).Trim();
                        St[1] = tempstr.Substring(4);
                        St[2] = MBString.Str_Fmt_Cur(tempdec);
                        St[3] = DtaStr.Substring(414, 19).Trim();
                        St[4] = DtaStr.Substring(344, 30).Trim();
                        ReportUtilities.Rpt_Usg_Str(connection, "accont*rtnnbr,depline*amount,payrec*recnum,employ*name", RptLns[3], St, ref DtlTxt, ref TxtHgt, ref RptHdr);
                        LstRcd = St[3];
                    }
                    // Slot 3 uses offsets 507, 523, 584 and 654.
                    tempstr = DtaStr.Substring(507, 10);
                    tempstr = tempstr.Substring(0, Math.Min(tempstr.Length, 8)) + "." + tempstr.Substring(tempstr.Length - Math.Min(tempstr.Length, 2));
                    tempdec = MBString.Str_Num_Val(tempstr);
                    if (tempdec > 0m)
                    {
                        if (LstRcd.Length > 0 && LstRcd != DtaStr.Substring(654, 19).Trim())
                        {
                            //==* Bank Changes
                            ReportUtilities.Rpt_Wid_Orp(connection, "4,5", RptLns, RptHdr, ref DtlTxt, ref TxtHgt);
                            ReportUtilities.Rpt_Usg_Str(connection, string.Empty, RptLns[4], St, ref DtlTxt, ref TxtHgt, ref RptHdr);
                            St[1] = MBString.Str_Fmt_Cur(SubTtl);
                            ReportUtilities.Rpt_Usg_Str(connection, "depline*amount", RptLns[5], St, ref DtlTxt, ref TxtHgt, ref RptHdr, PageObject.eRowType.eTotal);
                            ReportUtilities.Rpt_Usg_Str(connection, string.Empty, RptLns[2], St, ref DtlTxt, ref TxtHgt, ref RptHdr, PageObject.eRowType.Detail);
                            SubTtl = 0m;
                        }
                        SubTtl += tempdec;
                        tempstr = DtaStr.Substring(523, 9).Trim();
                        St[1] = tempstr.Substring(4);
                        St[2] = MBString.Str_Fmt_Cur(tempdec);
                        St[3] = DtaStr.Substring(654, 19).Trim();
                        St[4] = DtaStr.Substring(584, 30).Trim();
                        ReportUtilities.Rpt_Usg_Str(connection, "accont*rtnnbr,depline*amount,payrec*recnum,employ*name", RptLns[3], St, ref DtlTxt, ref TxtHgt, ref RptHdr);
                        LstRcd = St[3];
                    }
                    // Slot 4 uses offsets 747, 763, 824 and 894.
                    tempstr = DtaStr.Substring(747, 10);
                    tempstr = tempstr.Substring(0, Math.Min(tempstr.Length, 8)) + "." + tempstr.Substring(tempstr.Length - Math.Min(tempstr.Length, 2));
                    tempdec = MBString.Str_Num_Val(tempstr);
                    if (tempdec > 0m)
                    {
                        if (LstRcd.Length > 0 && LstRcd != DtaStr.Substring(894, 19).Trim())
                        {
                            //==* Bank Changes
                            ReportUtilities.Rpt_Wid_Orp(connection, "4,5", RptLns, RptHdr, ref DtlTxt, ref TxtHgt);
                            ReportUtilities.Rpt_Usg_Str(connection, string.Empty, RptLns[4], St, ref DtlTxt, ref TxtHgt, ref RptHdr);
                            St[1] = MBString.Str_Fmt_Cur(SubTtl);
                            ReportUtilities.Rpt_Usg_Str(connection, "depline*amount", RptLns[5], St, ref DtlTxt, ref TxtHgt, ref RptHdr, PageObject.eRowType.eTotal);
                            ReportUtilities.Rpt_Usg_Str(connection, string.Empty, RptLns[2], St, ref DtlTxt, ref TxtHgt, ref RptHdr, PageObject.eRowType.Detail);
                            SubTtl = 0m;
                        }
                        SubTtl += tempdec;
                        tempstr = DtaStr.Substring(763, 9).Trim();
                        St[1] = tempstr.Substring(4);
                        St[2] = MBString.Str_Fmt_Cur(tempdec);
                        St[3] = DtaStr.Substring(894, 19).Trim();
                        St[4] = DtaStr.Substring(824, 30).Trim();
                        ReportUtilities.Rpt_Usg_Str(connection, "accont*rtnnbr,depline*amount,payrec*recnum,employ*name", RptLns[3], St, ref DtlTxt, ref TxtHgt, ref RptHdr);
                        LstRcd = St[3];
                    }
                    // Slot 5 uses offsets 987, 1003, 1064 and 1134.
                    tempstr = DtaStr.Substring(987, 10);
                    tempstr = tempstr.Substring(0, Math.Min(tempstr.Length, 8)) + "." + tempstr.Substring(tempstr.Length - Math.Min(tempstr.Length, 2));
                    tempdec = MBString.Str_Num_Val(tempstr);
                    if (tempdec > 0m)
                    {
                        if (LstRcd.Length > 0 && LstRcd != DtaStr.Substring(1134, 19).Trim())
                        {
                            //==* Bank Changes
                            ReportUtilities.Rpt_Wid_Orp(connection, "4,5", RptLns, RptHdr, ref DtlTxt, ref TxtHgt);
                            ReportUtilities.Rpt_Usg_Str(connection, string.Empty, RptLns[4], St, ref DtlTxt, ref TxtHgt, ref RptHdr);
                            St[1] = MBString.Str_Fmt_Cur(SubTtl);
                            ReportUtilities.Rpt_Usg_Str(connection, "depline*amount", RptLns[5], St, ref DtlTxt, ref TxtHgt, ref RptHdr, PageObject.eRowType.eTotal);
                            ReportUtilities.Rpt_Usg_Str(connection, string.Empty, RptLns[2], St, ref DtlTxt, ref TxtHgt, ref RptHdr, PageObject.eRowType.Detail);
                            SubTtl = 0m;
                        }
                        SubTtl += tempdec;
                        tempstr = DtaStr.Substring(1003, 9).Trim();
                        St[1] = tempstr.Substring(4);
                        St[2] = MBString.Str_Fmt_Cur(tempdec);
                        St[3] = DtaStr.Substring(1134, 19).Trim();
                        St[4] = DtaStr.Substring(1064, 30).Trim();
                        ReportUtilities.Rpt_Usg_Str(connection, "accont*rtnnbr,depline*amount,payrec*recnum,employ*name", RptLns[3], St, ref DtlTxt, ref TxtHgt, ref RptHdr);
                        LstRcd = St[3];
                    }
                    // Slot 6's group field ends at 1393, so a C line shorter than 1393 characters
                    // throws here or at an earlier slot.
                    tempstr = DtaStr.Substring(1227, 10);
                    tempstr = tempstr.Substring(0, Math.Min(tempstr.Length, 8)) + "." + tempstr.Substring(tempstr.Length - Math.Min(tempstr.Length, 2));
                    tempdec = MBString.Str_Num_Val(tempstr);
                    if (tempdec > 0m)
                    {
                        if (LstRcd.Length > 0 && LstRcd != DtaStr.Substring(1374, 19).Trim())
                        {
                            //==* Bank Changes
                            ReportUtilities.Rpt_Wid_Orp(connection, "4,5", RptLns, RptHdr, ref DtlTxt, ref TxtHgt);
                            ReportUtilities.Rpt_Usg_Str(connection, string.Empty, RptLns[4], St, ref DtlTxt, ref TxtHgt, ref RptHdr);
                            St[1] = MBString.Str_Fmt_Cur(SubTtl);
                            ReportUtilities.Rpt_Usg_Str(connection, "depline*amount", RptLns[5], St, ref DtlTxt, ref TxtHgt, ref RptHdr, PageObject.eRowType.eTotal);
                            ReportUtilities.Rpt_Usg_Str(connection, string.Empty, RptLns[2], St, ref DtlTxt, ref TxtHgt, ref RptHdr, PageObject.eRowType.Detail);
                            SubTtl = 0m;
                        }
                        SubTtl += tempdec;
                        tempstr = DtaStr.Substring(1243, 9).Trim();
                        St[1] = tempstr.Substring(4);
                        St[2] = MBString.Str_Fmt_Cur(tempdec);
                        St[3] = DtaStr.Substring(1374, 19).Trim();
                        St[4] = DtaStr.Substring(1304, 30).Trim();
                        ReportUtilities.Rpt_Usg_Str(connection, "accont*rtnnbr,depline*amount,payrec*recnum,employ*name", RptLns[3], St, ref DtlTxt, ref TxtHgt, ref RptHdr);
                        LstRcd = St[3];
                    }
                    break;
                case "Z":
                    // Process the Total Record
                    tempstr = DtaStr.Substring(46, 14);
                    // The 14-digit total also has an implied decimal point before its last two
                    // digits: "00000001234567" becomes 12345.67. It is stored in curTtlDirDept,
                    // and nothing is printed for this line.
                    tempstr = tempstr.Substring(0, Math.Min(tempstr.Length, 12)) + "." + tempstr.Substring(tempstr.Length - Math.Min(tempstr.Length, 2));
                    curTtlDirDept = MBString.Str_Num_Val(tempstr);
                    break;
            }
        }
		/// <summary>
		/// Direct Deposit Advice Forms
		/// </summary>
		public static void Rpt05040321(string[] RptLns)
		{
			// Forwards with null as the second argument, leaving its handling to the two-argument
			// overload.
			Rpt05040321(RptLns, null);
		}
	}
}
