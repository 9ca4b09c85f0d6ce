using System;
using System.Linq;
using System.Windows.Forms;
using System.Collections.Generic;
using System.Text;
using ZalriRix.DataAccess;
using ZalriRix.ReportManager;
using ZalriRix.StringUtilities;
using ZalriRix.PrintingUtilities;
using ZalriRix.Messaging;
using static ZalriRix.ReportManager.PageObject;
using ZalriRix.MasterBuilder.AppInit;
using ZalriRix.BusinessLogic;
using ZalriRix.MasterBuilder.Forms.Payroll;
using NorveTor.SQL;
using System.Drawing.Printing;
using ZalriRix.MasterBuilder.Forms.Main;
using ZalriRix.FileUtilities;
using ZalriRix.PathUtilities;
using ZalriRix.MasterBuilder.IO;
using System.IO;

namespace ZalriRix.MasterBuilder.Reporting.CodedReports
{
    public partial class PayableReports
    {
        #region Variables

        public static int MinNumInv = 0;

        // Posting year and period
        public static int APPrd = 0;

        public static int APPostingYear = 0;

        public static List<string> _directDepositEmailReceiptFilePaths = new List<string>();

        #endregion Variables

        /// <summary>
        /// Describes the content of the 03439 and 03441 report
        /// </summary>
        /// <param name="RptLns"></param>
        /// <param name="vendorNumberToEmail"></param>
        /// <param name="vendorsExcludePrint"></param>
        public static void Rpt04030821CAN(string[] RptLns, decimal vendorNumberToEmail, List<decimal> vendorsExcludePrint)
        {
            // build data string array
            // Payment vendor; check date; discount taken; amount paid

            using (Connection connection = DatabaseConnection.singleton.Database.CreateConnection())
            {
                decimal bigAmt = 0;
                decimal disTkn = 0;
                decimal discAmt = 0;

                decimal chkNum;
                string chkUr1;
                string chkUr2;

                int i;
                int j;
                int jj = 0;
                int k;

                string chkDte;
                decimal c0 = 0;
                string cc;
                string cd;
                string ccLstKey;
                string chkLst = string.Empty;
                string[] cp = new string[11];

                /* validate the input fields on the RDO screen */
                cc = GlobalValues.AllFld;
                cd = StandardReports.Rpt_Fld_Clc();
                string cw = StandardReports.Rpt_Whr_Fld();
                cc += cd + cw;

                if (StandardReports.Rpt_Chk_Scr(ref cc) == -1)
                {
                    PrintingStopLight.IsRed = true;
                    return;
                }

                chkUr1 = GlobalValues.RptHdr;
                chkUr2 = GlobalValues.RptHdr;
                string cs = string.Empty;
                while (chkUr2.Length > 0)
                {
                    // Each header line adds the number parsed from its third tab-separated field
                    // to jj; k keeps that starting value so jj can be reset after each vendor.
                    jj = (int)(jj + MBString.Str_Num_Val(MBString.Str_Nxt_Str(3, ref chkUr2, "\t")));
                    cs = MBString.Str_Nxt_Str(2, ref chkUr2, GlobalConstants.CrtLnf);
                }

                k = jj;
                // chkUr2 holds an untouched copy of the header text, because Rpt_Usg_Str and
                // Rpt_End_Rpt change chkUr1 through ref and it is restored from this copy after
                // each vendor.
                chkUr2 = chkUr1;

                ccLstKey = GlobalValues.RptSql;

                // only apply filter to Email button, does not affect Print button
                if (vendorNumberToEmail > 0)
                {
                    // The vendor filter is added before the Order By clause, because ccLstKey is
                    // assumed to already end in a where clause that can take an extra And.
                    ccLstKey += " And acpinv.vndnum = " + vendorNumberToEmail.ToString();
                }
                if (GlobalValues.RptCk1 == 1)
                {
                    ccLstKey += " Order By actpay.vndnme, acpinv.invdte DESC";
                }
                else
                {
                    ccLstKey += " Order by acpinv.vndnum, acpinv.invdte DESC";
                }
                DataAccess.RowData chkLstData = connection.ReadData(ccLstKey, false, out chkLst, false, false);
                List<string> idbRSKeyData = chkLstData.GetFieldData();
                j = idbRSKeyData.Count;
                GlobalValues.GlbFld = chkLst;
                // The field count is the number of commas in the field list plus one; data is
                // sized one larger because the row arrays are read from index 1 and slot 0 is
                // unused.
                i = MBString.Str_Ins_Cnt(chkLst, ",") + 1;
                string[] data = new string[(i + 1)];

                if (j == 0)
                {
                    MBMessageBox.mbMsgBox("No matching records found!");
                    PrintingStopLight.IsRed = true;
                    return;
                }

                // stop if email button is pressed and there are no vendors with direct deposit email
                if (vendorNumberToEmail == 0 && vendorsExcludePrint.Count == j)
                {
                    PrintingStopLight.IsRed = true;
                    return;
                }

                /* Start processing report
                 ******************************************/
                int _idbRSRecNum = 0;
                while (_idbRSRecNum < idbRSKeyData.Count)
                {
                    data = idbRSKeyData[_idbRSRecNum].ConvertToStringArray();
                    // GlbDta mirrors only the first row of each vendor group, copied from index 1
                    // to match the 1-based row arrays.
                    GlobalValues.GlbDta = new string[data.GetUpperBound(0) + 1];

                    for (int i2 = 1; i2 <= data.GetUpperBound(0); ++i2)
                    {
                        GlobalValues.GlbDta[i2] = data[i2];
                    }

                    // DoEvents lets a stop request from the UI set the stop light between vendors;
                    // the run returns without clearing totals or restoring chkUr1.
                    Application.DoEvents();
                    if (PrintingStopLight.IsRed == true)
                    {
                        return;
                    }
                    // c0 is the vendor number of the group being printed; chkNum is moved forward
                    // inside the inner loop, and the group ends when it no longer equals c0.
                    c0 = MBString.Str_Num_Val(data[1]);
                    chkNum = c0;

                    // not including hold pay vendor; should skip printing this vendor
                    if (vendorNumberToEmail == 0 && vendorsExcludePrint.Contains(MBString.Str_Num_Val(data[1])))
                    {
                        jj = k;
                        data = new string[data.GetUpperBound(0) + 1];
                        _idbRSRecNum++;
                        continue;
                    }

                    // The date of the group's first row is kept for the email subject, message and
                    // PDF file name.
                    chkDte = data[13];
                    ReportUtilities.Rpt_Usg_Str(connection, chkLst, RptLns[1], data, ref chkUr1, ref jj, ref GlobalValues.RptHdr, eRowType.GrpHdr); /*vendor name*/

                    // Rows must come in vendor order, by number or by name, for each vendor to
                    // form one group. With the name sort, two vendors sharing a name would still
                    // split into separate groups, because the test is on vendor number.
                    while (chkNum == c0)
                    {
                        // Count and sum discounts
                        /* Add the discount and the payment amounts to the totals bucket
                         ********************************************************/

                        discAmt = discAmt + MBString.Str_Num_Val(data[7]) + MBString.Str_Num_Val(data[8]) + MBString.Str_Num_Val(data[9]);
                        disTkn = disTkn + MBString.Str_Num_Val(data[8]);
                        bigAmt = bigAmt + MBString.Str_Num_Val(data[9]);

                        cp[1] = data[5];
                        cp[2] = data[6];
                        if (data[11].Length > 0)
                        {
                            // A non-empty field 11 is treated as a record number and shown with
                            // the job name read from actrec; otherwise field 12 is printed as it
                            // stands.
                            cp[3] = data[11] + "   " + MiddleMan.GetField(connection, "actrec", "jobnme", MBString.Str_Num_Val(data[11]).ToString(), "recnum");
                        }
                        else
                        {
                            cp[3] = data[12];
                        }
                        ReportUtilities.Rpt_Usg_Str(connection, "acpinv.invnum,acpinv.invdte,acpinv*jobnam", RptLns[2], cp, ref chkUr1, ref jj, ref GlobalValues.RptHdr); /*variable data*/

                        cp[1] = MBString.Str_Fmt_Cur(MBString.Str_Num_Val(data[7]) + MBString.Str_Num_Val(data[8]) + MBString.Str_Num_Val(data[9]));
                        cp[2] = data[8];
                        cp[3] = data[9];

                        ReportUtilities.Rpt_Usg_Str(connection, "acpinv.invbal,acppmt.dsctkn,acppmt.amount", RptLns[3], cp, ref chkUr1, ref jj, ref GlobalValues.RptHdr); /* variable data*/

                        // reset the RDO value array - needed when a single transaction is selected for the report
                        data = new string[data.GetUpperBound(0) + 1];
                        _idbRSRecNum++;
                        if (_idbRSRecNum == idbRSKeyData.Count)
                        {
                            // A chkNum of 0 ends the inner loop at the end of the data, since
                            // vendor numbers in c0 are taken to be nonzero.
                            chkNum = 0;
                        }
                        else
                        {
                            data = idbRSKeyData[_idbRSRecNum].ConvertToStringArray();
                            chkNum = MBString.Str_Num_Val(data[1]);
                        }
                    }

                    cp[1] = MBString.Str_Fmt_Num(discAmt, 0);
                    cp[2] = MBString.Str_Fmt_Num(disTkn, 0);
                    cp[3] = MBString.Str_Fmt_Num(bigAmt, 0);
                    // Rpt_Wid_Orp is called before the total lines 4 and 5 are written, with jj
                    // passed by reference.
                    ReportUtilities.Rpt_Wid_Orp(connection, "4,5", RptLns, GlobalValues.RptHdr, ref chkUr1, ref jj);
                    ReportUtilities.Rpt_Usg_Str(connection, "", RptLns[4], cp, ref chkUr1, ref jj, ref GlobalValues.RptHdr); /* total for this payment */
                    ReportUtilities.Rpt_Usg_Str(connection, "acpinv.invbal,acppmt.dsctkn,acppmt.amount", RptLns[5], cp, ref chkUr1, ref jj, ref GlobalValues.RptHdr, eRowType.GrpTrl); /* column header */
                    ReportUtilities.Rpt_Usg_Str(connection, "", RptLns[6], cp, ref chkUr1, ref jj, ref GlobalValues.RptHdr); /* blank line after total for this vendor */
                    ReportUtilities.Rpt_Usg_Str(connection, "", RptLns[7], cp, ref chkUr1, ref jj, ref GlobalValues.RptHdr); /* form feed if 1 */

                    // Each vendor group ends its own report pass. jj and chkUr1 are reset just
                    // after so that the next vendor starts from the original header state.
                    ReportUtilities.Rpt_End_Rpt(connection, ref chkUr1);

                    // Clean up array to fix error when continue in same session
                    jj = k;
                    chkUr1 = chkUr2;

                    // clicking Email button triggers the Direct Deposit email for this vendor
                    if (vendorNumberToEmail > 0)
                    {
                        PrintDocument printerOutput = PrinterSetup.GetDocument();
                        // StandardPrintController prints without the progress dialog.
                        printerOutput.PrintController = new StandardPrintController();
                        printerOutput.DefaultPageSettings.Landscape = PrinterSetup.Orientation == "L" ? true : false;
                        printerOutput.PrintPage += new PrintPageEventHandler(ReportUtilities.PrintAllPages);
                        GlobalValues.IsPrinterOutput = true;
                        GlobalValues.RptPgn = 0;

                        // Build the name of the PDF attachment.
                        string directPayStubFilePath = string.Empty;

                        string vendorName = MiddleMan.GetField(connection, "actpay", "vndnme", vendorNumberToEmail.ToString(), "recnum");
                        string companyName = MiddleMan.GetField(connection, "cmpany", "cmpnme", "", "");

                        // If BuildTempPDFFile fails it returns an empty string, and the print and
                        // email below still go ahead with that empty path.
                        directPayStubFilePath = BuildTempPDFFile(chkDte, vendorName, companyName);

                        // Set PDF Printer parameters, start Print.
                        PrinterSetup.SetExportPrinter(MBMainMenu.PDFPrinter);
                        // The Amyuni PDF driver is set to write to directDepositPayStubFilePath,
                        // so the Print call below produces the attachment file rather than paper
                        // output.
                        PrinterSetup.AmyuniDriversInitialize("PDF", GlobalValues.RptFnm, GlobalValues.RepTtl, directPayStubFilePath);

                        printerOutput.Print();

                        // The PDF paths build up in a static list across calls; nothing in this
                        // file removes them.
                        _directDepositEmailReceiptFilePaths.Add(directPayStubFilePath);

                        // create the email for files with export specifications
                        List<EmailData> payableEmails = new List<EmailData>();
                        // bigAmt is the sum of payments for this vendor only, because it is
                        // cleared at the bottom of the outer loop.
                        payableEmails.Add(CreateEmail(chkDte, vendorName, companyName, directPayStubFilePath, GetDirectDepositEmail(connection, vendorNumberToEmail), bigAmt));

                        // send the email with the EmailService

                        bool result = SentEmail(payableEmails);
                        // When the user cancels the email dialog, the whole run stops.
                        if (result == false)
                        {
                            PrintingStopLight.IsRed = true;
                            return;
                        }
                    }

                    // The totals are cleared only after the email is built, because CreateEmail
                    // uses bigAmt as the deposit amount.
                    discAmt = 0;
                    disTkn = 0;
                    bigAmt = 0;
                }
            }
        }

        /// <summary>
        /// Returns a list of vendor numbers that have a direct deposit email address, based on the report batch and whether this is a report reprint.
        /// </summary>
        /// <param name="connection">The database connection</param>
        /// <param name="isReprint">if set to <c>true</c> [is report is being reprinted].</param>
        /// <returns>
        /// Vendor numbers with a direct deposit email address
        /// </returns>
        public static System.Collections.Generic.List<decimal> GetVendorNumbersForDirectDepositEmail(Connection connection, bool isReprint)
        {
            List<decimal> vendorNumbers = new List<decimal>();
            string emailField = string.Empty;
            // Canada keeps the direct-deposit email in efteml, and other editions keep it in
            // acheml.
            if (GateKeeper.GetProductEdition() == ProductEdition.Canada)
            {
                emailField = "acpinv.vndnum,actpay.efteml";
            }
            else
            {
                emailField = "acpinv.vndnum,actpay.acheml";
            }

            string whereClause = "Select " + emailField + " from acppmt,acpinv,actpay,acppmt Inner Join acpinv on acppmt.recnum = acpinv.recnum, acpinv Inner Join actpay on acpinv.vndnum = actpay.recnum";

            string batchNumber = string.Empty;
            if (isReprint)
            {
                // On a reprint the where clause is built from both the ACH batch and the vendor
                // number.
                batchNumber = "acppmt.achbch,acpinv.vndnum";
            }
            else
            {
                batchNumber = "acppmt.achbch";
            }

            string achBatch = string.Empty;
            ZalriRix.ReportManager.ReportUtilities.Rpt_Whr_Rpt(connection, batchNumber, ref achBatch, true);
            if (GateKeeper.GetProductEdition() == ProductEdition.UnitedStates)
            {
                // In the US edition, only vendors with prente = 3 are included.
                whereClause = whereClause + " Where " + achBatch + " And actpay.prente = 3";
            }
            else
            {
                whereClause = whereClause + " Where " + achBatch;
            }

            // The optional sort by name follows the report's own sort choice. Without RptCk1 no
            // order is requested, which is fine because the result is used only as a set.
            if (GlobalValues.RptCk1 == 1)
            {
                whereClause = whereClause + " Order By actpay.vndnme";
            }

            int numFlds = 2;
            string[] arr = new string[(numFlds + 1)];

            RowData vendorRowData = connection.ReadData(whereClause);
            List<string> vendorDirectDepositData = vendorRowData.GetFieldData();
            foreach (string row in vendorDirectDepositData)
            {
                arr = row.ConvertToStringArray();
                decimal vendorNumber = MBString.Str_Num_Val(arr[1]);
                // Vendors with an empty email field are left out, and the Contains check keeps
                // each vendor number once, even when it has several invoices.
                if (arr[2].Length > 0 && !vendorNumbers.Contains(vendorNumber))
                {
                    // add all vendors that will be printed when Print button is used
                    vendorNumbers.Add(vendorNumber);
                }
            }
            return vendorNumbers;
        }

        /// <summary>
        /// Creates the email with export specifications using the provided parameters.
        /// </summary>
        /// <param name="depositDate">The deposit date.</param>
        /// <param name="vendorName">Name of the vendor.</param>
        /// <param name="companyName">Name of the company.</param>
        /// <param name="directDepositFilePath">The direct deposit file path.</param>
        /// <param name="directDepositEmailAddresses">The direct deposit email addresses.</param>
        /// <param name="depositAmount">The deposit amount.</param>
        /// <returns>
        /// Email data with export specifications
        /// </returns>
        private static EmailData CreateEmail(string depositDate, string vendorName, string companyName, string directDepositFilePath, string directDepositEmailAddresses, decimal depositAmount)
        {
            //Create the email profile
            EmailData email = new EmailData();
            email.Recipient = directDepositEmailAddresses;
            email.Subject = companyName + " ACH Payment " + depositDate;
            email.EmployeeName = vendorName;
            email.Message = "An ACH payment from " + companyName + " for " + MBString.Str_Fmt_Cur(depositAmount) + " was created on " + depositDate + ", and you should expect to receive the payment to your account. ";
            email.Message += "Open the attached ACH payment receipt to view the details of the invoices paid with this deposit.";

            if (GateKeeper.GetProductEdition() == ProductEdition.Canada)
            {
                // The Canadian edition calls these payments EFT. The spaces around " ACH " limit
                // the replace to the whole word.
                email.Subject = email.Subject.Replace(" ACH ", " EFT ");
                email.Message = email.Message.Replace(" ACH ", " EFT ");
            }

            email.DirectDepositPayStub = directDepositFilePath;

            return email;
        }

        /// <summary>
        /// Gets the vendor's email address for the direct deposit email
        /// </summary>
        /// <param name="connection">The connection.</param>
        /// <param name="vendorNumber">The vendor number.</param>
        /// <returns>Direct deposit email address</returns>
        private static string GetDirectDepositEmail(Connection connection, decimal vendorNumber)
        {
            string emailField = "acheml";
            if (GateKeeper.GetProductEdition() == ProductEdition.Canada)
            {
                emailField = "efteml";
            }

            return MiddleMan.GetField(connection, "actpay", emailField, vendorNumber.ToString(), "recnum");
        }

        /// <summary>
        /// Creates a temp file for the PDF attached to the email.
        /// </summary>
        /// <param name="transactionDate">The transaction date.</param>
        /// <param name="vendorName">Name of the vendor.</param>
        /// <param name="companyName">Name of the company.</param>
        /// <returns>
        /// A temp file for the PDF attached to the email or empty string if there was an error.
        /// </returns>
        private static string BuildTempPDFFile(string transactionDate, string vendorName, string companyName)
        {
            string tempFilePath = string.Empty;
            try
            {
                //Create unique file for attachment.
                tempFilePath = MBFile.CreateUniqueFileNameInTempfile(".pdf");
                // Only the unique file name is kept, so that it can be prefixed and then placed in
                // the SQL temp folder.
                tempFilePath = tempFilePath.Substring(tempFilePath.LastIndexOf("\\") + 1); // strip path from file name
                // Slashes in the date would otherwise be read as path separators.
                transactionDate = transactionDate.Replace("/", "-"); // replace slashes with dashes
                // The random part at the end keeps names unique when the same vendor is emailed
                // twice on the same date.
                tempFilePath = companyName + "  " + vendorName + " " + transactionDate + " " + tempFilePath; // name file using paystub customer's name and date            

                // Check for invalid file name characters and replace them with underscores
                char[] invalidFileNameChars = Path.GetInvalidFileNameChars();
                List<string> invalidFileNameCharStrings = new List<string>();
                for (int i = 0; i < invalidFileNameChars.Length; i++)
                {
                    invalidFileNameCharStrings.Add(invalidFileNameChars[i].ToString());
                }
                StringBuilder output = new StringBuilder();
                char[] stringChars = tempFilePath.ToCharArray();

                for (int i = 0; i < stringChars.Length; i++)
                {
                    // Every character not allowed in a file name becomes an underscore. For
                    // example, "A/B Co" would already be "A-B Co" after the date replace, and a
                    // ':' or '?' in a company name becomes '_'.
                    if (invalidFileNameCharStrings.Contains(stringChars[i].ToString()))
                    {
                        output.Append("_");
                    }
                    else
                    {
                        output.Append(stringChars[i]);
                    }
                }
                tempFilePath = FileIO.Combine(PathHelper.TempFileFolderSQL, output.ToString());

                return tempFilePath;
            }
            catch (Exception exception)
            {
                Sage.Diagnostics.Log.Exception(exception, "", "");
                string paymentType = "ACH";
                if (GateKeeper.GetProductEdition() == ProductEdition.Canada)
                {
                    paymentType = "EFT";
                }
                MBMessageBox.mbMsgBox("Unable to create the file for the " + paymentType + " payment receipt email. " + exception.Message);
            }

            // This is reached only after the exception has been logged and the user has been told.
            return string.Empty;
        }

        /// <summary>
        /// Sends the emails for the direct deposit email.
        /// </summary>
        /// <param name="emails">The emails.</param>
        /// <returns>True if sent email; otherwise false</returns>
        private static bool SentEmail(List<EmailData> emails)
        {
            bool isCancelSelected = false;

            // send emails
            DirectDepositEmailer dialog = new DirectDepositEmailer();
            dialog.isVendorACH = true;
            dialog.TopMost = true;
            // The dialog is shown modelessly and TopMost so it stays above the report window while
            // SendEmail runs.
            dialog.Show();
            dialog.SendEmail(ref emails);

            // if value is true than iser selected 'Cancel' button.
            isCancelSelected = dialog.isCancel;

            dialog.Dispose();

            //return the cancel value. if false then user select send, if true its ok.
            return !isCancelSelected;
        }
    }
}
