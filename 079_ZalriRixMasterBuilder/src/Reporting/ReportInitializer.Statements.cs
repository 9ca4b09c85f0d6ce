/*
 * Runs the four accounts-receivable statement reports (Report21 to Report24) and gathers the
 * recipient data used to email them. RunStatementReport reads global flags and picks one of four
 * paths: the document-distribution dialog, printing with a warning about recipients who have an
 * email address, a separate run for each email recipient, or a plain run. OkOnStatementVariables
 * shows the statement variables form and fills GlobalValues.VarDta, and GetEmailStatementData
 * loads the recipient list for the chosen report. A stopped or cancelled run is signalled by
 * setting PrintingStopLight.IsRed. The finance-charge checks come first, and the statement date
 * variables are set before any report routine runs.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ZalriRix.BankingCloud.Client;
using ZalriRix.BankingCloud.Common;
using ZalriRix.DataAccess;
using ZalriRix.DateUtilities;
using ZalriRix.MasterBuilder.AppInit;
using ZalriRix.MasterBuilder.BusinessObjects;
using ZalriRix.MasterBuilder.BusinessObjects.Extensions;
using ZalriRix.MasterBuilder.BusinessObjects.StatementBuilder.BaseObjects;
using ZalriRix.MasterBuilder.Controllers.SecurityGroups;
using ZalriRix.MasterBuilder.Forms.AP;
using ZalriRix.MasterBuilder.Forms.AR;
using ZalriRix.MasterBuilder.Forms.Common;
using ZalriRix.MasterBuilder.Forms.CSub;
using ZalriRix.MasterBuilder.Forms.GL;
using ZalriRix.MasterBuilder.Forms.IC;
using ZalriRix.MasterBuilder.Forms.JC;
using ZalriRix.MasterBuilder.Forms.JF;
using ZalriRix.MasterBuilder.Forms.Payroll;
using ZalriRix.MasterBuilder.PasswordEncryption;
using ZalriRix.MasterBuilder.Reporting.CodedReports;
using ZalriRix.MasterBuilder.Reporting.CodedReports.CreditCardReports;
using ZalriRix.MasterBuilder.Reporting.CodedReports.JBReports;
using ZalriRix.MasterBuilder.Reporting.CodedReports.ProjectManagementReport;
using ZalriRix.MasterBuilder.Reporting.CodedReports.UPS_Reports;
using ZalriRix.MasterBuilder.Reporting.CodedReports.UPS_Reports.UPSGroundTracking;
using ZalriRix.MasterBuilder.Reporting.Connections;
using ZalriRix.MasterBuilder.Reporting.SAVServiceReference;
using ZalriRix.MasterBuilder.Reporting.SAVServiceReference.Nodes;
using ZalriRix.MasterBuilder.Reporting.SpsMaster.Interfaces;
using ZalriRix.MasterBuilder.SecurityGroups;
using ZalriRix.MasterBuilder.UIManagement;
using ZalriRix.MasterBuilder.Utilities.Extensions;
using ZalriRix.Messaging;
using ZalriRix.NumberUtilities;
using ZalriRix.PrintingUtilities;
using ZalriRix.ReportManager;
using ZalriRix.SageID;
using ZalriRix.SpsWrapper;
using NorveTor.SQL;
using ZalriRix.StringUtilities;
using ClosedXML.Excel;
using Microsoft.Office.Interop.Excel;
using Microsoft.Office.Interop.Outlook;
using PelraRo.Licensing.Proxy;
using ZalriRix.RefreshManager;
using Application = System.Windows.Forms.Application;
using DataTable = System.Data.DataTable;
using DateTime = System.DateTime;
using DialogResult = System.Windows.Forms.DialogResult;
using StatementReport = ZalriRix.MasterBuilder.Reporting.CodedReports.ReceivableReports.StatementReport;

namespace ZalriRix.MasterBuilder.Reporting
{
    public partial class ReportInitializer : IDisposable
    {
        // Statements run call
        private void RunStatementReport(Connection connection, string[] ReportLines, StatementReport statementReport)
        {
            // True only in two cases: finance charges are active (RptCk2 is 1) and the user
            // confirmed or email output skips the prompt, or posting is already requested. The
            // distribution dialog receives it as both ShowFinanceCharge and PostFinanceCharge, and
            // every report routine receives it.
            var _isShowFinanceCharge = false;
            // Records whether OkOnStatementVariables has already run in this call, so the plain
            // path at the end does not show the variables form a second time.
            var isSelectNamesOnStamentsPerformed = false;
            // Set when the form design contains the name token. That token is replaced with
            // ReceivableReports.StatementName only after the variables form has run, because the
            // form supplies the name.
            var customerDataExists = false;

            // With RptCk2 at 1 the run involves finance charges, so the user must hold save rights
            // for posting them or the run stops at once.
            if (GlobalValues.RptCk2 == 1)
            {
                if (!ReceivableReports.HasSaveRightsForPostingFinanceCharges())
                {
                    // The method never returns a status; a stopped run is marked by IsRed set to
                    // true before an early return, and every abort path below follows the same
                    // pattern.
                    PrintingStopLight.IsRed = true;
                    return;
                }

                // The reminder is skipped when previewing or when posting is already requested,
                // because in both cases _isShowFinanceCharge is decided elsewhere and the user
                // should not be asked twice.
                if (!GlobalConstants.IsStatementDocumentPreview &&
                    !GlobalConstants.IsStatementPostFinanceCharge)
                {
                    var isContinue = true;

                    // Document Distribution calls Preview first. So a prompt will already be there for this.
                    if (GlobalValues.IsEmailOutput)
                    {
                        // Email output turns the finance charge on without the reminder.
                        isContinue = false;
                        _isShowFinanceCharge = true;
                    }

                    if (isContinue)
                    {
                        using (var formDfcReminder = new ScrollableMessage(
                            GateKeeper.FullProdName,
                            DatabaseConnection.singleton.Database,
                            GlobalConstants.dpiFactor))
                        {
                            // Any answer other than Yes, including closing the box, cancels the
                            // whole run before any report or dialog starts.
                            if (formDfcReminder.Show(
                                "Reminder: You are about to calculate and post an invoice for finance charges for statements." +
                                GlobalConstants.CrtLnf +
                                GlobalConstants.CrtLnf +
                                "Do you want to continue?",
                                ScrollableMessage.MsgBoxIcon.Information,
                                ScrollableMessage.MsgBoxButtons.YesNo,
                                ScrollableMessage.MsgBoxDefaultButton.Button1) != DialogResult.Yes)
                            {
                                PrintingStopLight.IsRed = true;
                                return;
                            }
                        }

                        // Reached only after the user answered Yes.
                        _isShowFinanceCharge = true;
                    }
                }
            }

            // The posting flag turns finance charges on even when RptCk2 is not 1.
            if (GlobalConstants.IsStatementPostFinanceCharge) _isShowFinanceCharge = true;

            // Cleared so a name left over from an earlier run cannot be written into this design
            // if the variables form does not set a new one.
            ReceivableReports.StatementName = string.Empty;

            if (ReportUtilities.FormDesignContainsString("cp^curusr"))
            {
                // Tells the variables form to ask for a statement name, which later ends up in
                // ReceivableReports.StatementName for the token replacement.
                StatementVariables.DefInstance.GetStatementName = true;
                customerDataExists = true;
            }

            // A single settings instance goes to the distribution dialog and to the print path
            // calls; the email and plain paths call the six-argument report routines without it.
            var statementSettings = new StatementSettings();

            // Document distribution hands all work to the EmailStatements dialog and always ends
            // with IsRed set and a return, so none of the later paths run for it.
            if (GlobalValues.IsStatementDocumentDistribution)
            {
                var exportType = GetExportType();
                isSelectNamesOnStamentsPerformed = true;

                // The variables form must run before the data query and the name replacement,
                // since both depend on what the user enters there.
                if (!OkOnStatementVariables())
                {
                    PrintingStopLight.IsRed = true;
                    return;
                }

                if (customerDataExists)
                    ReportUtilities.ReplaceFormDesignString(
                        "cp^curusr",
                        ReceivableReports.StatementName);

                // The dialog opens only when at least one record comes back; with none, the run
                // simply stops through the lines after the block.
                var statementDocumentData = GetEmailStatementDocumentData(connection, statementReport);

                if (statementDocumentData != null && statementDocumentData.Count > 0)
                {
                    using (var emailStatements = new EmailStatements())
                    {
                        // The dialog gets a reference back to this initializer together with the
                        // report lines, report type, settings and finance-charge flags, so it can
                        // run the statements itself.
                        emailStatements.reportIntializer = this;
                        emailStatements.AvailableStatementData = statementDocumentData;
                        emailStatements.GetNameOnStatement = customerDataExists;
                        emailStatements.ShowFinanceCharge = _isShowFinanceCharge;
                        emailStatements.statementSettings = statementSettings;
                        emailStatements.statementReport = statementReport;
                        emailStatements.ReportDocumentLines = ReportLines;
                        emailStatements.PostFinanceCharge = _isShowFinanceCharge;

                        emailStatements.ShowDialog();
                    }
                }

                // Set even after the dialog closes normally, so the caller does not go on to print
                // the report again.
                PrintingStopLight.IsRed = true;
                return;
            }

            // Preview fills the statement variables directly instead of showing the form. VarDta
            // has three slots, and slots 1 and 2 pair with the two names in VarLst.
            if (GlobalConstants.IsStatementDocumentPreview)
            {
                GlobalValues.VarDta = new string[3];
                GlobalValues.VarLst = "stmdte[*],sqldte[D]";
                GlobalValues.VarDta[1] = ReceivableReports.StmDte;

                // A blank or whitespace-only statement date falls back to the current date; for
                // example, a StmDte of "   " trims to length 0, so CurDte() is used.
                if (GlobalValues.VarDta[1].TrimStart().Length == 0)
                    GlobalValues.VarDta[1] = MBDate.CurDte();

                // Both variables get the same date value.
                GlobalValues.VarDta[2] = GlobalValues.VarDta[1];
            }

            // Name replacement for every path other than distribution, which already did its own
            // before returning.
            if (customerDataExists)
                ReportUtilities.ReplaceFormDesignString(
                    "cp^curusr",
                    ReceivableReports.StatementName);

            // The print path runs when output is not email, a document email is available, and
            // nothing is being sent to Excel, email/fax or Outlook. All other cases go to the else
            // branch, which handles email output or a plain run.
            if (!GlobalValues.IsEmailOutput &&
                _isDocumentEmailAvaliable &&
                !_sendToExcel &&
                !_isEmailOrFax &&
                !_isSendToOutlook)
            {
                // On a refresh or a preview the variables form is not shown; otherwise the user
                // must confirm it or the run stops.
                if (!PrintingStopLight.IsRefresh &&
                    !GlobalConstants.IsStatementDocumentPreview)
                {
                    isSelectNamesOnStamentsPerformed = true;
                    if (!OkOnStatementVariables())
                    {
                        PrintingStopLight.IsRed = true;
                        return;
                    }
                }

                // Only records with a non-empty Email are kept; they drive the warning that some
                // recipients would normally get this document by email.
                var statementDocumentData = GetEmailStatementDocumentData(connection, statementReport)
                    .Where(x => x.Email.Length > 0)
                    .ToList();

                if (statementDocumentData != null && statementDocumentData.Count > 0)
                {
                    // Collapses the records to one per client/job pair. For example, two records
                    // for client 5 job 12 and one for client 5 job 13 give two entries, which
                    // selects the plural wording below.
                    var uniqueList = statementDocumentData
                        .GroupBy(x => new {x.ClientNumber, x.JobNumber})
                        .Select(x => x.First())
                        .ToList();

                    var recipientMessage = "job or client has";
                    if (uniqueList.Count > 1)
                        recipientMessage = "jobs or clients have";

                    // Report22, Report23 and Report24 list recipients by client name; Report21
                    // lists them by job name, and the wording changes to match.
                    var isClient = false;
                    if (statementReport == StatementReport.Report22 ||
                        statementReport == StatementReport.Report23 ||
                        statementReport == StatementReport.Report24)
                    {
                        isClient = true;
                        recipientMessage = "client has";
                        if (uniqueList.Count > 1)
                            recipientMessage = "clients have";
                    }

                    var message = $"The following {recipientMessage} a 'Primary Email' which indicates that this document should be emailed:{Environment.NewLine}{Environment.NewLine}";

                    // Each entry adds one tab-separated line with the client or job name and its
                    // email address.
                    foreach (var item in uniqueList)
                    {
                        if (isClient)
                            message += $"Client:\t{item.ClientName}\t{item.Email}{Environment.NewLine}";
                        else
                            message += $"Job/Client:\t{item.JobName}\t{item.Email}{Environment.NewLine}";
                    }

                    message += "\r\nDo you want to print this document anyway?";

                    using (var msg = new ScrollableMessage(
                        GateKeeper.FullProdName,
                        DatabaseConnection.singleton.Database,
                        GlobalConstants.dpiFactor))
                    {
                        var result = msg.Show(
                            message,
                            ScrollableMessage.MsgBoxIcon.Question,
                            ScrollableMessage.MsgBoxButtons.YesNo,
                            ScrollableMessage.MsgBoxDefaultButton.Button1);

                        // Only No cancels. It also sets NoVarVal and NoPrnRvw to 0 before
                        // stopping; Yes falls through to printing.
                        if (result == DialogResult.No)
                        {
                            GlobalConstants.NoVarVal = 0;
                            GlobalConstants.NoPrnRvw = 0;
                            PrintingStopLight.IsRed = true;
                            return;
                        }
                    }
                }

                // Passed by reference as each report routine requires; this method does not read
                // it afterwards.
                var _tmpCheck = new List<decimal>();

                // The print path uses the seven-argument overload: number 0, empty lists rather
                // than null, and the shared statementSettings.
                switch (statementReport)
                {
                    case StatementReport.Report21:
                        ReceivableReports.Rpt03040021(
                            ReportLines,
                            _isShowFinanceCharge,
                            0,
                            new List<SelectedEmailStatement>(),
                            new List<StatementData>(),
                            ref _tmpCheck,
                            statementSettings);
                        break;
                    case StatementReport.Report22:
                        ReceivableReports.Rpt03040022(
                            ReportLines,
                            _isShowFinanceCharge,
                            0,
                            new List<SelectedEmailStatement>(),
                            new List<StatementData>(),
                            ref _tmpCheck,
                            statementSettings);
                        break;
                    case StatementReport.Report23:
                        ReceivableReports.Rpt03040023(
                            ReportLines,
                            _isShowFinanceCharge,
                            0,
                            new List<SelectedEmailStatement>(),
                            new List<StatementData>(),
                            ref _tmpCheck,
                            statementSettings);
                        break;
                    case StatementReport.Report24:
                        ReceivableReports.Rpt03040024(
                            ReportLines,
                            _isShowFinanceCharge,
                            0,
                            new List<SelectedEmailStatement>(),
                            new List<StatementData>(),
                            ref _tmpCheck,
                            statementSettings);
                        break;
                }
            }
            else
            {
                // Email output with recipients runs the report once for each recipient; with no
                // recipients it runs once for the whole list, either exported or sent to the
                // selected printer.
                if (GlobalValues.IsEmailOutput)
                {
                    var _exportType = GetExportType();
                    // The data is loaded before the variables form is shown, so the form can be
                    // told through HasStatementToEmail that there are statements to email.
                    var statementData = GetEmailStatementData(connection, statementReport);

                    if (statementData != null && statementData.Count > 0)
                    {
                        StatementVariables.DefInstance.HasStatementToEmail = true;
                    }

                    isSelectNamesOnStamentsPerformed = true;

                    if (!OkOnStatementVariables())
                    {
                        PrintingStopLight.IsRed = true;
                        return;
                    }

                    var tmpCheck = new List<decimal>();

                    var recipientMessage =
                        "The following recipients are set up to receive statements via email:" +
                        GlobalConstants.CrtLnf +
                        GlobalConstants.CrtLnf;

                    // Builds the recipient list shown in the confirmation, one "Name  (Email)"
                    // line per record.
                    foreach (var item in statementData)
                        recipientMessage += item.Name + "  (" + item.Email + ")" + GlobalConstants.CrtLnf;

                    // RptSql is saved here and restored before every recipient and after the loop,
                    // so each run starts from the same SQL text whatever the previous run left in
                    // it.
                    var oldRptSql = GlobalValues.RptSql;

                    if (statementData != null && statementData.Count > 0)
                    {
                        recipientMessage += GlobalConstants.CrtLnf + "Statements will be emailed to the above recipients.";
                        DialogResult result;
                        using (var msgBox = new ScrollableMessage(
                            GateKeeper.FullProdName,
                            DatabaseConnection.singleton.Database,
                            GlobalConstants.dpiFactor))
                        {
                            // The confirmation box carries help system and edition settings taken
                            // from GateKeeper along with the usual Yes/No buttons.
                            msgBox.SetHelpSystem = ZalriRix.HelpViewer.HelpSystem.RalviZo;
                            msgBox.SetHelpEdition = (ZalriRix.HelpViewer.HelpEdition)GateKeeper.GetProductEdition();
                            result = msgBox.Show(
                                recipientMessage +
                                GlobalConstants.CrtLnf +
                                GlobalConstants.CrtLnf +
                                "Do you want to send the emails now?",
                                ScrollableMessage.MsgBoxIcon.Question,
                                ScrollableMessage.MsgBoxButtons.YesNo,
                                ScrollableMessage.MsgBoxDefaultButton.Button1,
                                true,
                                655);
                        }

                        if (result == DialogResult.Yes)
                        {
                            // Emailing needs the PDF export printer. When it is missing the user
                            // is told and the method returns at once, leaving IsRed as it is.
                            if (PrinterSetup.IsPDFPrinterAvailable())
                            {
                                PrinterSetup.SetPrinter("Sage 100 Contractor PDF Export");
                                // Stays true for the whole per-recipient loop and is reset to
                                // false once the loop ends.
                                _isEmailOrFax = true;
                            }
                            else
                            {
                                MBMessageBox.mbMsgBox(
                                    "Unable to continue. The 'Sage 100 Contractor PDF Export' printer " +
                                    "does not exist. Please reinstall the Sage 100 Contractor program and try again.");
                                return;
                            }

                            // Fixes the send order: by job number for Report21, by client then job
                            // for Report23, and by client for Report22 and Report24. For example,
                            // clients 7 and 3 with jobs 20 and 10 under Report23 give (3,10)
                            // before (7,20).
                            switch (statementReport)
                            {
                                case StatementReport.Report21:
                                    statementData = statementData.OrderBy(x => x.JobNumber).ToList();
                                    break;
                                case StatementReport.Report23:
                                    statementData = statementData.OrderBy(x => x.ClientNumber).ThenBy(y => y.JobNumber)
                                        .ToList();
                                    break;
                                case StatementReport.Report22:
                                case StatementReport.Report24:
                                    statementData = statementData.OrderBy(x => x.ClientNumber).ToList();
                                    break;
                            }

                            foreach (var data in statementData)
                            {
                                // Each recipient's run starts from a reset report file.
                                ReportUtilities.ResetReportFile();

                                GlobalValues.RptSql = oldRptSql;

                                switch (statementReport)
                                {
                                    // Each call gets the current record's job number (Report21) or
                                    // client number (the others) together with the full sorted
                                    // list.
                                    case StatementReport.Report21:
                                        ReceivableReports.Rpt03040021(
                                            ReportLines,
                                            _isShowFinanceCharge,
                                            data.JobNumber,
                                            null,
                                            statementData,
                                            ref tmpCheck);
                                        break;
                                    case StatementReport.Report22:
                                        ReceivableReports.Rpt03040022(
                                            ReportLines,
                                            _isShowFinanceCharge,
                                            data.ClientNumber,
                                            null,
                                            statementData,
                                            ref tmpCheck);
                                        break;
                                    case StatementReport.Report23:
                                        ReceivableReports.Rpt03040023(
                                            ReportLines,
                                            _isShowFinanceCharge,
                                            data.ClientNumber,
                                            null,
                                            statementData,
                                            ref tmpCheck);
                                        break;
                                    case StatementReport.Report24:
                                        ReceivableReports.Rpt03040024(
                                            ReportLines,
                                            _isShowFinanceCharge,
                                            data.ClientNumber,
                                            null,
                                            statementData,
                                            ref tmpCheck);
                                        break;
                                }

                                // A run that sets IsRed ends the loop, so no further recipients
                                // are processed.
                                if (PrintingStopLight.IsRed)
                                    break;
                            }

                            // The report file and SQL are reset once more so later work does not
                            // see the last recipient's state.
                            ReportUtilities.ResetReportFile();

                            GlobalValues.RptSql = oldRptSql;

                            _isEmailOrFax = false;
                            // Set after all emails have gone out, so the caller treats the run as
                            // finished and does not print the report again.
                            PrintingStopLight.IsRed = true;
                        }
                        else
                        {
                            PrintingStopLight.IsRed = true;
                        }
                    }
                    else if (!PrintingStopLight.IsRed)
                    {
                        // With no email recipients and the run not stopped, the report runs once
                        // using the export type. PDF keeps the current printer, RTF switches to
                        // the RTF export printer, and any other type uses the printer chosen in
                        // the report printing form.
                        if (_exportType == "PDF" || _exportType == "RTF")
                        {
                            if (_exportType == "RTF")
                                PrinterSetup.SetPrinter("Sage 100 Contractor RTF Export");
                        }
                        else
                        {
                            PrinterSetup.SetPrinter(ReportPrinting.DefInstance.PrinterList.Text);
                        }

                        // A single call with number 0 and the (empty or null) statementData covers
                        // the whole selection.
                        switch (statementReport)
                        {
                            case StatementReport.Report21:
                                ReceivableReports.Rpt03040021(
                                    ReportLines,
                                    _isShowFinanceCharge,
                                    0,
                                    null,
                                    statementData,
                                    ref tmpCheck);
                                break;
                            case StatementReport.Report22:
                                ReceivableReports.Rpt03040022(
                                    ReportLines,
                                    _isShowFinanceCharge,
                                    0,
                                    null,
                                    statementData,
                                    ref tmpCheck);
                                break;
                            case StatementReport.Report23:
                                ReceivableReports.Rpt03040023(
                                    ReportLines,
                                    _isShowFinanceCharge,
                                    0,
                                    null,
                                    statementData,
                                    ref tmpCheck);
                                break;
                            case StatementReport.Report24:
                                ReceivableReports.Rpt03040024(
                                    ReportLines,
                                    _isShowFinanceCharge,
                                    0,
                                    null,
                                    statementData,
                                    ref tmpCheck);
                                break;
                        }
                    }
                    else
                    {
                        // When the run was stopped, only the printer chosen in the report printing
                        // form is restored.
                        PrinterSetup.SetPrinter(ReportPrinting.DefInstance.PrinterList.Text);
                    }

                    // Emptied once the email path is finished with it.
                    statementData.Clear();
                }
                else
                {
                    // Plain run: the variables form appears here only if no earlier path showed it
                    // and this is not a preview, because preview already filled the variables
                    // itself.
                    if (!isSelectNamesOnStamentsPerformed && !GlobalConstants.IsStatementDocumentPreview)
                        if (!OkOnStatementVariables())
                        {
                            PrintingStopLight.IsRed = true;
                            return;
                        }

                    var tmpCheck = new List<decimal>();

                    // Both lists are passed as null, so the report routine gets no recipient
                    // selection and no statement data.
                    switch (statementReport)
                    {
                        case StatementReport.Report21:
                            ReceivableReports.Rpt03040021(
                                ReportLines,
                                _isShowFinanceCharge,
                                0,
                                null,
                                null,
                                ref tmpCheck);
                            break;
                        case StatementReport.Report22:
                            ReceivableReports.Rpt03040022(
                                ReportLines,
                                _isShowFinanceCharge,
                                0,
                                null,
                                null,
                                ref tmpCheck);
                            break;
                        case StatementReport.Report23:
                            ReceivableReports.Rpt03040023(
                                ReportLines,
                                _isShowFinanceCharge,
                                0,
                                null,
                                null,
                                ref tmpCheck);
                            break;
                        case StatementReport.Report24:
                            ReceivableReports.Rpt03040024(
                                ReportLines,
                                _isShowFinanceCharge,
                                0,
                                null,
                                null,
                                ref tmpCheck);
                            break;
                    }
                }
            }
        }

        /// <summary>
        /// Reports whether the statement variables form was completed: true once VarDta holds the
        /// statement date, false with IsRed set when FinPrd comes back as -1. Callers must check
        /// the result before running any report, since a false result means VarDta is not filled.
        /// </summary>
        private bool OkOnStatementVariables()
        {
            // A new array on each call, so values from an earlier run cannot carry over if the
            // user abandons the form.
            GlobalValues.VarDta = new string[3];
            GlobalValues.VarLst = "stmdte[*],sqldte[D]";

            FormManager.Frm_Shw_Frm(StatementVariables.DefInstance, 1);

            // Processes pending window messages after the form is shown and before FinPrd and
            // StmDte are read.
            Application.DoEvents();

            // A FinPrd of -1 is treated as the user abandoning the form, so the run is stopped.
            if (ReceivableReports.FinPrd == -1)
            {
                PrintingStopLight.IsRed = true;
                return false;
            }

            GlobalValues.VarDta[1] = ReceivableReports.StmDte;

            // A blank or whitespace-only date falls back to the current date, the same rule the
            // preview path uses.
            if (GlobalValues.VarDta[1].TrimStart().Length == 0)
                GlobalValues.VarDta[1] = MBDate.CurDte();

            // Both variables get the same date value, the same as in the preview path.
            GlobalValues.VarDta[2] = GlobalValues.VarDta[1];

            return true;
        }

        // Returns a list of StatementData objects which are used
        // to determine which clients and jobs meet the statement
        // report criteria.
        public List<StatementData> GetEmailStatementData(Connection connection, StatementReport statementReport)
        {
            // Stays null for any report type other than the four handled, and that null is what
            // the method returns. Each list is ordered by Name for display, and RunStatementReport
            // sorts it again by job or client number before sending.
            List<StatementData> _statementData = null;

            switch (statementReport)
            {
                case StatementReport.Report21:
                    // Report21 loads job statement data.
                    _statementData = ReceivableReports.GetJobStatementData(connection)
                        .OrderBy(x => x.Name).ToList();
                    break;
                case StatementReport.Report22:
                    // Report22 loads client statement data.
                    _statementData = ReceivableReports.GetClientStatementData(connection)
                        .OrderBy(x => x.Name).ToList();
                    break;
                case StatementReport.Report23:
                    // Report23 loads job/client statement data.
                    _statementData = ReceivableReports.GetJobClientStatementData(connection)
                        .OrderBy(x => x.Name).ToList();
                    break;
                case StatementReport.Report24:
                    // Report24 loads combined statement data.
                    _statementData = ReceivableReports.GetCombinedStatementData(connection)
                        .OrderBy(x => x.Name).ToList();
                    break;
            }

            return _statementData;
        }

    }
}
