/*
 * Turns a report already prepared by ReportUtilities into printed pages, an on-screen preview, a
 * PDF or RTF export file, an e-mail or fax attachment, or an Excel workbook. OutputReport is the
 * entry point: it checks the shared PrintingStopLight, picks the output route from _sendToExcel,
 * _isEmailOrFax and the printer name, asks for or builds a target file name, configures the
 * PrintDocument, and then prints or shows the previewer. The helpers below it build file names,
 * show save dialogs that remember the user's folder, decide page orientation, and open the
 * finished export file. A route that is cancelled or cannot continue sets PrintingStopLight.IsRed,
 * which later steps read as a signal not to go on.
 */
using System;
using System.Collections.Generic;
using System.Text;
using ZalriRix.BusinessLogic;
using ZalriRix.DataAccess;
using ZalriRix.ReportManager;
using ZalriRix.MasterBuilder.Forms.Common;
using ZalriRix.MasterBuilder.IO;
using ZalriRix.MasterBuilder.AppInit;
using ZalriRix.MasterBuilder.OtherFormsAndModules;
using ZalriRix.StringUtilities;
using ZalriRix.PrintingUtilities;
using ZalriRix.DataAccess.Reports;
using ZalriRix.Reporting;
using Sage.Settings;
using System.Drawing.Printing;
using System.Windows.Forms;
using System.Diagnostics;
using Sage.Diagnostics;
using System.ComponentModel;
using System.IO;
using ZalriRix.PathUtilities;
using ZalriRix.DrillDown;
using ZalriRix.Maintmsc;
using ZalriRix.Messaging;
using System.Linq;

namespace ZalriRix.MasterBuilder.Reporting
{
    public partial class ReportInitializer : IDisposable
    {
        /// <summary>
        /// Returns true only when GlobalValues.RptFnm, upper-cased so the match ignores case,
        /// equals one of the listed report file names. Any other name, including an empty one,
        /// gives false.
        /// </summary>
        bool SupressReportVariableScreen()
        {
            bool SupressReportVariableScreen = false;

            switch (GlobalValues.RptFnm.ToUpper())
            {
                case "01010021.RPF":
                case "02080021.RPF":
                case "03040021.RPF":
                case "03040022.RPF":
                case "03040023.RPF":
                case "03040024.RPF":
                case "04030421.RPF":
                case "04030521.RPF":
                case "04030522.RPF":
                case "04030523.RPF":
                case "05020421.RPF":
                case "05020422.RPF":
                case "05020431.RPF":
                case "05020432.RPF":
                case "05020436.RPF":
                case "05020437.RPF":
                case "05020442.RPF":
                case "05020443.RPF":
                case "05020452.RPF":
                case "05020457.RPF":
                case "08050021.RPF":
                case "99999999.RPF":
                    SupressReportVariableScreen = true;
                    break;
            }

            return SupressReportVariableScreen;
        }

        /// <summary>
        /// Runs only while PrintingStopLight is not red. It returns early, with the light set red,
        /// when there are no report pages or the paper size is rejected. It returns quietly when
        /// the user cancels a save dialog, in which case the dialog helper has already set the
        /// light. ReportForm feeds only the orientation choice, and a null previewer means printing
        /// straight to the printer or export driver instead of showing the preview form.
        /// </summary>
        public void OutputReport(ReportPreviewer previewer, ZalriRix.DrillDown.Controller ddDrillDownController, string ReportForm)
        {
            string exportFile = string.Empty;

            #region Show warning message for report
            // Collects the messages queued in WarningManager into one text, stripping each
            // "Warning:" prefix and putting each message on its own line.
            List<string> warningList = WarningManager.Instance().GetMessages();
            string messages = "Warning: Running this report discovered the following issue(s):" + GlobalValues.CrtLnf;
            foreach (string str in warningList)
            {
                string message = str;
                message = message.Replace("Warning:", "");
                messages += message.Trim() + GlobalValues.CrtLnf;
            }
            #endregion Show warning message for report

            //WO#054184: When the red light blinks, it means that printing can't go ahead.
            if (!PrintingStopLight.IsRed)
            {
                List<ReportRows> reportPages = ReportUtilities.GetReportPages();

                // An empty page list means the selection matched nothing, so no print job is
                // started and the light is set red.
                if (reportPages.Count == 0)
                {
                    MBMessageBox.mbMsgBox("No matching records found.");
                    PrintingStopLight.IsRed = true;

                    return;
                }

                // Printer route. This branch runs only when a printer name has been chosen, and
                // with an empty name nothing is output.
                if (!_sendToExcel)
                {
                    // fix to issue 60274
                    if (PrinterSetup.PrinterName != string.Empty)
                    {
                        // The paper size check runs only when printing directly; with a previewer,
                        // pages are not sent to the printer here.
                        if (null == previewer)
                        {
                            PrintDocument thisDoc = PrinterSetup.GetDocument();
                            if (PreventInvalidPapersizePrinting(thisDoc))
                            {
                                PrintingStopLight.IsRed = true;//This prevents EmailAttachments from still trying to send after cancel.
                                return;
                            }
                        }

                        // The result is "PDF" or "RTF" only when the chosen printer is one of the
                        // two export printers and there is no previewer. Otherwise it is empty and
                        // the job prints normally.
                        string exporting = GetExportType(previewer);

                        // For a normal export the user names the file through a save dialog. For
                        // e-mail or fax the PDF name is built automatically in the temp folder,
                        // because no dialog is shown.
                        if (!_isEmailOrFax)
                        {
                            if (exporting == "PDF" || exporting == "RTF")
                            {
                                InitializeExport(exporting, ref exportFile, GetExportFileName(GlobalValues.RptFnm, GlobalValues.RepTtl));

                                if (exportFile == string.Empty)
                                {
                                    return;
                                }
                            }

                            // Clearing _pathSilentPDF marks that no automatically generated
                            // attachment path belongs to this run.
                            _pathSilentPDF = string.Empty;
                        }
                        else
                        {
                            // The name is taken by preference from the attachment name in the
                            // distribution list, then from the e-mail form name, and otherwise
                            // stays "Published Report".
                            string emailFileName = GetEmailFormFileName();

                            string uniqueFileName = "Published Report";

                            if (emailFileName.Length > 0)
                            {
                                uniqueFileName = emailFileName;
                            }

                            // Get the attachment file name.
                            string reportAttachmentFile = DistributionListManager.GetReportAttachmentFileName();

                            if (!string.IsNullOrEmpty(reportAttachmentFile))
                            {
                                uniqueFileName = DDManager.FixUpFileName(reportAttachmentFile);
                            }

                            // When a PDF of that name already exists in the temp folder, a time
                            // suffix is added so an earlier attachment is not overwritten. For
                            // example, "Published Report" could become "Published Report (20509)".
                            if (File.Exists(Path.Combine(PathHelper.TempFileFolderSQL, uniqueFileName + ".pdf")))
                            {
                                uniqueFileName = CreateUniqueFileNameForEmailOrFax(uniqueFileName);
                            }

                            exportFile = Path.Combine(PathHelper.TempFileFolderSQL, uniqueFileName + ".pdf");
                            // The attachment path is kept in _pathSilentPDF so code outside this
                            // method can find the generated file.
                            _pathSilentPDF = exportFile;

                            PrinterSetup.AmyuniDriversInitialize(exporting, GlobalValues.RptFnm, GlobalValues.RepTtl,
                                                        exportFile);
                        }

                        string reportTtl = GlobalValues.RepTtl;

                        // Cuts the title at the first "~", so "Title~extra" becomes "Title".
                        if (reportTtl.IndexOf("~") > -1)
                            reportTtl = reportTtl.Substring(0, reportTtl.IndexOf("~"));

                        PrintDocument thDoc = PrinterSetup.GetDocument();
                        // StandardPrintController prints without the status dialog that the
                        // default print controller shows.
                        thDoc.PrintController = new StandardPrintController();

                        //ORIENTATION
                        if (ReportOrientationIsPortrait(ReportForm, GlobalValues.PgeWdt, GlobalValues.PgeHgt))
                        {
                            // The orientation rule is in ReportOrientationIsPortrait. A form name
                            // ending in "_land", or a wide page over 8.5 units, gives landscape.
                            thDoc.DefaultPageSettings.Landscape = false;
                        }
                        else
                        {
                            thDoc.DefaultPageSettings.Landscape = true;
                        }
                        PrinterSetup.SetDuplex(thDoc);
                        // GlobalValues.RptPgn is set back to zero before the preview or the print
                        // starts, so a value left over from an earlier run is not carried into
                        // this one.
                        GlobalValues.RptPgn = 0;

                        if (null != previewer)
                        {
                            previewer.InitForm(ddDrillDownController);
                            previewer.Show();
                        }
                        else
                        {
                            // ReportUtilities.PrintAllPages draws the pages for each PrintPage
                            // event that Print raises. The handler is attached to the document
                            // returned by PrinterSetup.GetDocument for this run.
                            thDoc.PrintPage += new PrintPageEventHandler(ReportUtilities.PrintAllPages);
                            thDoc.Print();
                            // Only export jobs go on to open the produced file; ordinary printer
                            // output stops after Print apart from the font check.
                            if (null != exporting && (exporting == "PDF" || exporting == "RTF"))
                            {
                                if (PrinterSetup.ShowExportFile)
                                {
                                    // The file is not opened for e-mail or fax output, or when the
                                    // shared setting SkipOpeningPdfRtfReportFiles is set. In both
                                    // cases only the driver cleanup below runs.
                                    if (!_isEmailOrFax && !Sage.Settings.Shared.IsSet("SkipOpeningPdfRtfReportFiles"))
                                    {
                                        // fix to issue 91233
                                        // RTF tries to open before it is done creating. For some reason checking if a file exists does not work.
                                        if (exporting == "RTF")
                                        {
                                            // The export driver can still be writing the file when
                                            // printing returns. This polls once a second until the
                                            // file's first line reads as RTF. The wait is limited,
                                            // so a file that never gets an RTF header stops the
                                            // polling.
                                            int waitCount = 0;
                                            while (IsFileStillPDF(exportFile)) 
                                            {
                                                if (++waitCount > 60)
                                                    break;
                                                System.Threading.Thread.Sleep(1000);
                                            }
                                        }

                                        string extension = Path.GetExtension(exportFile).ToLower();

                                        try
                                        {
                                            // Asks the Windows shell which DDE application handles
                                            // the file's extension, and stores the answer in the
                                            // shared setting "RTF".
                                            string executable = GetAssociatedExecutable(Path.GetExtension(exportFile));

                                            Sage.Settings.Shared.SetSetting("RTF", executable);

                                            // When an RTF file would go to WordPad or shell32,
                                            // DownloadViewer is shown as a modal dialog first, and
                                            // the file is opened only after it closes. Failures in
                                            // that open are only logged.
                                            if (exporting.Equals("RTF", StringComparison.OrdinalIgnoreCase) &&
                                                (executable.Equals("WORDPAD", StringComparison.OrdinalIgnoreCase) ||
                                                executable.Equals("shell32", StringComparison.OrdinalIgnoreCase)))
                                            {
                                                using (ZalriRix.MasterBuilder.Forms.ReviewAndReporting.DownloadViewer dv = new ZalriRix.MasterBuilder.Forms.ReviewAndReporting.DownloadViewer(extension))
                                                {
                                                    dv.ShowDialog();

                                                    try
                                                    {
                                                        OpenFile(exportFile);
                                                    }
                                                    catch(Exception ex)
                                                    {
                                                        Log.Exception(ex, "","");
                                                    }                                                          
                                                }
                                            }
                                            else
                                            {
                                                OpenFile(exportFile);
                                            }
                                                
                                        }
                                        catch(Win32Exception ex)
                                        {
                                            Log.Exception(ex, "", "");
                                            // When Windows has no program for the extension, the
                                            // same viewer dialog is shown before the open is tried
                                            // again. Any other shell error is rethrown to the
                                            // caller.
                                            if (ex.NativeErrorCode == 1155) //ERROR_NO_ASSOCIATION
                                            {
                                                using (ZalriRix.MasterBuilder.Forms.ReviewAndReporting.DownloadViewer dv = new ZalriRix.MasterBuilder.Forms.ReviewAndReporting.DownloadViewer(extension))
                                                {
                                                    dv.ShowDialog();
 
                                                    try
                                                    {
                                                        OpenFile(exportFile);
                                                    }
                                                    catch (Exception e)
                                                    {
                                                        Log.Exception(e, "", "");
                                                    }
                                                }
                                            }
                                            else
                                                throw;
                                        }
                                    }
                                    // The export drivers are released inside the ShowExportFile
                                    // block, so they are released only when that flag is set.
                                    PrinterSetup.AmyuniDriversDispose();
                                }
                            }

                            // Checked after printing, because the invalid-font flag is known only
                            // once the pages have been drawn.
                            if (ReportUtilities.GetHasInvalidFont())
                            {
                                MBMessageBox.mbMsgBox(@"This report uses a font that is not installed on this computer or a font style setting that is not valid. The font has been changed to Arial. To determine the source of the font problem, click the 'Modify Report' button on the Report Printing window.");
                            }
                        }
                    }
                }
                else
                {
                    string InvalidMsg = string.Empty;
                    string stResult = string.Empty;

                    // WO#132914
                    bool isCloud = Sage.Cloud.IsSageCloud();

                    // Excel route. The cloud build writes an .xlsx file chosen through a save
                    // dialog. The desktop build uses ExcelOutput, which takes no file name here.
                    if (isCloud)
                    {
                        InitializeExcelExport(ref exportFile, GetExportFileName(GlobalValues.RptFnm, GlobalValues.RepTtl));

                        if (exportFile == string.Empty)
                        {
                            return;
                        }

                        ExcelOutputClosedXML excel = new ExcelOutputClosedXML();
                        // Grid-print mode is set only for the report file "00010000.rpf". This
                        // comparison is case-sensitive, unlike the switch in
                        // SupressReportVariableScreen.
                        excel.SetIsGridPrint(GlobalValues.RptFnm == "00010000.rpf");
                        bool foundFormulas = false;
                        // stResult carries an error text, which is empty on success. InvalidMsg
                        // collects notes about formulas that could not be exported. foundFormulas
                        // is not read afterwards.
                        stResult = excel.ExportToExcelClosedXML(ref InvalidMsg, exportFile, out foundFormulas);
                    }
                    else
                    {
                        ExcelOutput excel = new ExcelOutput();
                        excel.SetIsGridPrint(GlobalValues.RptFnm == "00010000.rpf");
                        stResult = excel.ExportToExcel(ref InvalidMsg);
                    }

                    #region WO#132914 SaaS Issue
                    if (!isCloud)   // Keep old flow for desktop
                    {
                        // An error is reported unless its text contains "canceled by user" in any
                        // letter case, so a user cancel stays silent.
                        if (stResult.Length > 0 && stResult.ToLower().IndexOf("canceled by user") == -1)
                        {
                            MBMessageBox.mbMsgBox("This report could not export to Excel due to the following error: " + stResult);
                        }

                        if (InvalidMsg.Length > 0)
                        {
                            string InvalidMessage = string.Empty;
                            // A text containing "OUTOFMEMORY" is replaced by a friendly
                            // explanation with a suggested solution. Any other formula note is
                            // reduced to the generic sentence only.
                            if (InvalidMsg.IndexOf("OUTOFMEMORY") > -1)
                            {
                                InvalidMessage = "\n\nSolution: Try using selection criteria on the report to reduce the size of the formulas.";
                                InvalidMsg = "A formula is too long. Excel limits the size of formulas. ";
                            }
                            else
                                InvalidMsg = "";

                            // An owner Form with TopMost set is passed so the message box appears
                            // above other windows.
                            System.Windows.Forms.MessageBox.Show(new Form() { TopMost = true }, "An error occurred while exporting a formula to Excel. Cells without the expected formula have a red background. " + InvalidMsg + InvalidMessage, GateKeeper.FullProdName);                        
                        
                        }
                    }
                    else
                    {
                        // In the cloud path, formula notes are added to the error text and are
                        // shown only when stResult is also non-empty. The result is one combined
                        // message instead of two boxes.
                        if (stResult.Length > 0 && stResult.ToLower().IndexOf("canceled by user") == -1)
                        {
                            string InvalidMessage = string.Empty;
                            //WO#132914, msg for excel err should be added instead of replace.
                            bool hasMsg = false;
                            if (InvalidMsg.Length > 0)
                            {
                                hasMsg = true;
                                if (InvalidMsg.IndexOf("OUTOFMEMORY") > -1)
                                {
                                    InvalidMessage = "\n\nSolution: Try using selection criteria on the report to reduce the size of the formulas.";
                                    InvalidMsg = "A formula is too long. Excel limits the size of formulas. ";
                                }
                                else
                                    InvalidMsg = "";
                            }


                            string messageStr = "This report could not export to Excel due to the following error: " + stResult;
                            if (hasMsg)
                                messageStr += ". An error occurred while exporting a formula to Excel. Cells without the expected formula have a red background. " + InvalidMsg + InvalidMessage;
                       
                            MBMessageBox.mbMsgBox(messageStr);
                        }
                    }
                    #endregion WO#132914 SaaS Issue
                } // if sendToExcel
            } // if not stoplight RED
        }

        /// <summary>
        /// Opens the file with the "open" verb of the program the shell associates with its type.
        /// Errors from Process.Start reach the caller, which in OutputReport handles Win32Exception
        /// code 1155.
        /// </summary>
        private static void OpenFile(string fileName)
        {
            ProcessStartInfo procInfo = new ProcessStartInfo();
            procInfo.FileName = fileName;
            procInfo.Verb = "open";
            procInfo.WindowStyle = ProcessWindowStyle.Normal;

            // Process.Start can return null when no new process is started. A using block on null
            // skips Dispose, so that case needs no check.
            using (Process.Start(procInfo))
            { }
        }

        /// <summary>
        /// Uses the shell's two-call pattern. The first call, with no buffer, stores the needed
        /// length in pcchOut. The second call fills a StringBuilder of that capacity with the DDE
        /// application name registered for the extension, such as ".rtf".
        /// </summary>
        private static string GetAssociatedExecutable(string extenstion)
        {
            uint pcchOut = 0;
            AssocQueryString(AssocF.Verify,AssocStr.DDEApplication,extenstion,null,null,ref pcchOut);

            StringBuilder pszOut = new StringBuilder((int)pcchOut);

            AssocQueryString(AssocF.Verify, AssocStr.DDEApplication, extenstion, null, pszOut, ref pcchOut);

            return pszOut.ToString();
        }

        /// <summary>
        /// Returns false only when the file's first line, upper-cased, contains "RTF". A read
        /// error, for example a file still locked by the driver, is logged and gives true, so the
        /// caller keeps waiting. An empty file makes ReadLine return null, and the ToUpper call
        /// then throws into the same catch.
        /// </summary>
        private bool IsFileStillPDF(string exportFile)
        {
            try
            {
                // Encoding.Default reads the bytes with the system ANSI code page, so the
                // plain-ASCII RTF header is found whatever the rest of the file contains.
                using (StreamReader sr = new StreamReader(exportFile, Encoding.Default))
                {
                    string test = sr.ReadLine().ToUpper();

                    if (test.Contains("RTF"))
                        return false;
                }
            }
            catch(Exception err) 
            {
                Log.Exception(err, "", "");
            }
            return true;
        }

        /// <summary>
        /// Returns an empty string unless _isSendToOutlook is set. In that case it returns the
        /// generated export name minus any folder part before the last backslash.
        /// </summary>
        private string GetEmailFormFileName()
        {
            if (!_isSendToOutlook)
            {
                return string.Empty;
            }

            string exportTrueFileName;
            string exportFileName = GetExportFileName(GlobalValues.RptFnm, GlobalValues.RepTtl);
            // With no backslash, LastIndexOf gives -1 and Substring(0) returns the whole name.
            exportTrueFileName = exportFileName.Substring(exportFileName.LastIndexOf("\\") + 1);

            return exportTrueFileName;
        }

        /* This should only needed for Fax and Email because the file name for a report must be 
         * unique for these reports because there is not opportunity to change the temp file name
         * via a save file dialog box like there is for Export. If the user selects the same email
         * file name to create a report, fails to click Send, then truly makes a new attachment 
         * based on a change to the distribution list or something else affecting the attachment
         * generation, they would get attachments out of order per report and not be aware of
         * the problem.
         */

        private string CreateUniqueFileNameForEmailOrFax(string fileName)
        {
            string timeExtension = string.Empty;
            string currentTempFileFolder = PathHelper.TempFileFolderSQL;
            string uniqueFileName = string.Empty;

            // Repeats until no file with the candidate name exists. A new timestamp is read on
            // each pass, so a clash clears once the clock moves to the next second.
            do
            {
                DateTime now = DateTime.Now;
                // Removes colons, AM/PM markers and spaces from the long time text. Under a US
                // culture "2:05:09 PM" becomes "20509", and the suffix becomes " (20509)".
                timeExtension = now.ToLongTimeString();
                timeExtension = timeExtension.Replace(":", "");
                timeExtension = timeExtension.Replace("AM", "");
                timeExtension = timeExtension.Replace("PM", "");
                timeExtension = timeExtension.Replace(" ", "");
                timeExtension = " (" + timeExtension + ")";
                uniqueFileName = currentTempFileFolder + fileName + timeExtension + ".pdf"; 
            }
            while (File.Exists(uniqueFileName));

            // Returns the name without folder or extension, so the caller adds the temp folder and
            // ".pdf" itself.
            return fileName + timeExtension;
        }

        /// <summary>
        /// Shows a save dialog for a PDF or RTF export and returns the chosen path through
        /// exportFile. A chosen path starts the export drivers with it. A cancel leaves exportFile
        /// empty and sets PrintingStopLight to red, which the caller checks.
        /// </summary>
        public void InitializeExport(string exporting, ref string exportFile, string defaultFile)
        {
            // Pass to the dialog box a default file name. We don't use the file name for anything other 
            // than saving to the correct file.

            string exportTitle = "Export to File ";
            string extension;
            string filter;

            using (var connection = DatabaseConnection.singleton.Database.CreateConnection())
            {

                // Any value of exporting other than "PDF" gets the RTF extension and filter.
                GetSaveDialogData(exporting, out extension, out filter);

                // The dialog starts in the folder stored for the current user, read through the
                // same connection that later saves the new choice.
                string outFolder = UserFileSystemDefaults.GetUsersDefaultFolderForReports(connection,
                                                                    GlobalConstants.CurUsr);

                exportFile = FileIO.Fil_Fle_Nme_SaveFileDialog2(extension, filter, outFolder, exportTitle, defaultFile);

                // only save the file system default if the user didn't cancel.
                if (exportFile.Length > 0)
                {
                    // Saving the directory of the chosen file makes it the starting folder for the
                    // user's next export.
                    UserFileSystemDefaults.SaveUsersFolderForReports(connection, GlobalConstants.CurUsr,
                                                                 Path.GetDirectoryName(exportFile));
                }
            }

            if (exportFile != null && exportFile.Length > 0)
            {
                PrinterSetup.AmyuniDriversInitialize(exporting, GlobalValues.RptFnm, GlobalValues.RepTtl, exportFile);
            }
            else
            {
                PrintingStopLight.IsRed = true;
            }
        }

        /// <summary>
        /// The printer names are compared after upper-casing, so their letter case does not matter.
        /// Any previewer forces the empty result, so a previewed report is never exported.
        /// </summary>
        public static string GetExportType(ReportPreviewer previewer = null)
        {
            if (PrinterSetup.PrinterName.ToUpper() == "SAGE 100 CONTRACTOR PDF EXPORT" && previewer == null)
            {
                return "PDF";
            }
            if (PrinterSetup.PrinterName.ToUpper() == "SAGE 100 CONTRACTOR RTF EXPORT" && previewer == null)
            {
                return "RTF";
            }
            return string.Empty;
        }

        private void GetSaveDialogData(string exporting, out string extension, out string filter)
        {
            if (exporting == "PDF")
            {
                extension = "*.PDF";
                filter = "Sage 100 Contractor PDF Export(*PDF)|*.PDF";
            }
            else // exporting is RTF
            {
                extension = "*.RTF";
                filter = "Sage 100 Contractor RTF Export(*RTF)|*.RTF";
            }
        }


        // WO#132914
        public void InitializeExcelExport(ref string exportFile, string defaultFile)
        {
            // Pass to the dialog box a default file name. We don't use the file name for anything other 
            // than saving to the correct file.

            string exportTitle = "Export to File ";

            // Works like InitializeExport but always offers .xlsx and does not start the export
            // drivers, because the cloud Excel writer creates the file itself.
            using (var connection = DatabaseConnection.singleton.Database.CreateConnection())
            {
                string extension = "*.XLSX";
                string filter = "Excel Files (*.xlsx)|*.xlsx";

                string outFolder = UserFileSystemDefaults.GetUsersDefaultFolderForReports(connection,
                                                                    GlobalConstants.CurUsr);

                exportFile = FileIO.Fil_Fle_Nme_SaveFileDialog2(extension, filter, outFolder, exportTitle, defaultFile);


                // only save the file system default if the user didn't cancel.
                if (exportFile.Length > 0)
                {
                    UserFileSystemDefaults.SaveUsersFolderForReports(connection, GlobalConstants.CurUsr,
                                                                 Path.GetDirectoryName(exportFile));
                }
            }

            // A cancelled dialog leaves the path empty. The light is then set red, and
            // OutputReport also returns on the empty path.
            if (string.IsNullOrEmpty(exportFile))
            {
                PrintingStopLight.IsRed = true;
                return;
            }
         }

        /// <summary>
        /// WO#034836
        /// Pass in the report file name and the report title.
        /// Return a string that appends the report number from the report file name and the 
        /// second word in the report title.
        /// </summary>
        /// <param name="reportFile"></param>
        /// <param name="reportTitle"></param>
        /// <returns></returns>
        private string GetExportFileName(string reportFile, string reportTitle)
        {
            // Builds a name of the form "<formatted report number><title part>-<timestamp>". The
            // title part stays empty when the title is null or empty, so the name then starts with
            // "-" plus the timestamp.
            string exportTrueFileName = string.Empty;

            if (reportTitle != null && reportTitle.Length > 0)
            {
                // Applies only when characters 3 and 4 of the title are " -", as in "AB - Title".
                // The title is then passed through Str_Nxt_Str with the separator "- " before the
                // "~" split below.
                if (reportTitle.Substring(2, 2) == " -")
                {
                    reportTitle = MBString.Str_Nxt_Str(2, ref reportTitle, "- ");
                }
                // Str_Nxt_Stx is applied to the title with "~", and its result becomes the title
                // part of the name.
                exportTrueFileName = MBString.Str_Nxt_Stx(ref reportTitle, "~");

            }
            // The timestamp keeps repeated exports of the same report from proposing the same
            // default name.
            exportTrueFileName = exportTrueFileName + "-" + MBString.GetTimeStampForExportFile();

            // DDManager.FixUpFileName is run on the combined title and timestamp before it is used
            // as a file name.
            exportTrueFileName = DDManager.FixUpFileName(exportTrueFileName);
            string result = MBString.FormatReportNumber(reportFile);

            // The formatted report number is placed in front, so files of one report sort together
            // in a folder.
            return result + exportTrueFileName;
        }

        
        /// <summary>
        /// Portrait is the default. Landscape is chosen when the form name ends in "_land" in any
        /// case, or when the page is wider than tall and wider than 8.5. Width 11 and height 8.5
        /// give landscape. Width 8 and height 7 stay portrait, because 8 does not exceed 8.5.
        /// </summary>
        public static bool ReportOrientationIsPortrait(string ReportForm, float width, float height)
        {
            //WO#053163
            //We are going to use the convention that the report name ends with "_Land". 
            //This isn't a problem if the report name simply doesn't exist as a variable 
            if (ReportForm.ToLower().EndsWith("_land"))
            {
                return false; 
            }
            //WO#038200
            else if (width > height && width > 8.5)
            {
                return false; //landscape
            }

            return true;
        }

                
    }
}
