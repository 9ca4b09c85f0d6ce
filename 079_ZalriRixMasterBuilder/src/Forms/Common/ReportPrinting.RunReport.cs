using System;
using ZalriRix.MasterBuilder;
using ZalriRix.MasterBuilder.CodePort;
using ZalriRix.MasterBuilder.CodePort.Controls;
using ZalriRix.MasterBuilder.AppInit;
using ZalriRix.MasterBuilder.ApplicationRegistry;
using ZalriRix.MasterBuilder.Forms.Main;
using ZalriRix.MasterBuilder.Forms.ReviewAndReporting;
using ZalriRix.MasterBuilder.IO;
using ZalriRix.MasterBuilder.UIManagement;
using ZalriRix.MasterBuilder.UserMessages;
using ZalriRix.MasterBuilder.Reporting;
using ZalriRix.MasterBuilder.Reporting.SchedulingHelper;

using ZalriRix.BusinessObjects;
using ZalriRix.DataAccess;
using ZalriRix.DrillDown;
using ZalriRix.Messaging;
using ZalriRix.PathUtilities;
using ZalriRix.PrintingUtilities;
using ZalriRix.ReportManager;
using SMB_Audit_Assistant;
using ZalriRix.StringUtilities;
using Sage.BankingCloud.Messaging;
using Sage.BankingCloud.Client;
using Sage.BankingCloud.Common.Client;

using System.Windows.Forms;
using System.Collections.Generic;
using System.IO;
using System.Text;
using NorveTor.SQL.Exceptions;
using NorveTor.SQL;


namespace ZalriRix.MasterBuilder.Forms.Common
{
    using Extensions;

	internal partial class ReportPrinting : VbxForm
	{
        #region Form Checks
        // 1ST Pass
        private bool IsFormDesignSelected()
        {
            // Silent PDF runs and the report books for 13-1-1 and 13-2-1 print charts rather than
            // a report form, so they pass without a form design.
            if (_isSilentPDF || _subCaption == "13-1-1" || _subCaption == "13-2-1") // report books from 13-1 and 13-2
            {
                return true;
            }

            if (string.IsNullOrEmpty(this.cmbFormDesign.Text))
            {
                MBMessageBox.mbMsgBox("Unable to continue. You need to first select a report form.");
                return false;
            }

            return true;
        }
        #endregion

        #region RunReport methods and related
        private void RunReport(Connection connection)
        {
            this.RunReport(connection, false);
        }

        private void RunReport(Connection connection, bool sendToExcel)
        {
			string strDisable = string.Empty;
            string strTest = string.Empty;
            Set_Opt_Btn();
            Dsbl_Lst(ref strTest, ref strDisable);
            this.Cursor = Cursors.WaitCursor;
            // Each menu and toolbar enablement is saved here because every nested control is
            // disabled while the report runs. The saved values are written back at the end of the
            // run.
            bool wasScheduleReportEnabled = this.mnuScheduleReport.Enabled;
            bool wasCreateShortcutEnabled = this.Mnu_CreateShortcut.Enabled;
            bool wasEmailDistributionListEnabled = this.mnuEmailDistList.Enabled;
            bool wasFaxDistListEnabled = this.mnuFaxDistList.Enabled;
            bool wasSendToExcelEnabled = this.mnu_SendToExcel.Enabled;
            bool wasSendToWordEnabled = this.mnu_SendToWord.Enabled;
            bool wasSendToAdobeEnabled = this.mnu_SendToAdobe.Enabled;
            bool wasSendToOutlookEnabled = this.mnu_SendToOutlook.Enabled;
            bool wasDuplexEnabled = this.chkDuplex.Enabled;

            #region Test Selection Criteria

            // These checks run before anything is disabled, so an early return only has to reset
            // the cursor.
            if (!range_test())
            {
				Cursor = Cursors.Default;
				return;
			}
            
			if (!Select_Test())
            {
				Cursor = Cursors.Default;
                return;
            }
            
			// Payroll qtd reports need a value in the last qtd processed box for the report to run. #282213
			if (HasPayrollQuarterCriteria())
            {
				Cursor = Cursors.Default;
				return;
            }
            #endregion

            // Check for warning about Payroll Admin below...

            #region Check for limited access to restricted employees in the Payroll dept. PCR # 282916

            if (_subCaption == "5-4-3" && PayrollSecurity.PayrollAdminExists && PayrollSecurity.UserHasPayrollAdminRights == false && PayrollSecurity.RestrictedEmployeeList.Count > 0)
            {
                // This alert only has to be shown for 5-4-3: Labor Cost Report When user does not have admin rights and at least one person is restricted.
                // Other reports do not apply so do not show the alert.
                var sbMsg = new System.Text.StringBuilder();
                sbMsg.AppendLine("You do not have Payroll Admin access rights to be able to report on the employees where that access is required.");
                sbMsg.AppendLine("");
                sbMsg.AppendLine("WARNING: The report may be incomplete.");
                sbMsg.AppendLine("");
                sbMsg.AppendLine("Do you want to continue anyway?");
                using (var sm = new ScrollableMessage(AppInit.GateKeeper.FullProdName, ZalriRix.DataAccess.DatabaseConnection.singleton.Database, GlobalConstants.dpiFactor))
                    {
                    // No is the default button, so pressing Enter cancels the run.
                    var msgResult = sm.Show(sbMsg.ToString(), ScrollableMessage.MsgBoxIcon.Exclamation, ScrollableMessage.MsgBoxButtons.YesNo, ScrollableMessage.MsgBoxDefaultButton.Button2);
                    if(msgResult == System.Windows.Forms.DialogResult.No)
                        {
                        Cursor = Cursors.Default;
			            return;
			            }
                    }
            }
            #endregion

            var controls = new List<Control>();
            // Called a second time here, after the validation checks and the payroll prompt.
            Set_Opt_Btn();

            ControlArrays.GetNestedChildControls(this, controls);

            // Disables every nested control so the user cannot start another action mid-run.
            // Cancel is enabled afterwards so it stays usable.
            foreach (Control ctrl in controls)
                ctrl.Enabled = false;

            // The Min guard keeps Substring in range when RptFnm is shorter than 6 characters.
            // Reports whose name starts with "050304" never show Cancel.
            if (this.lstReportRun.Items.Count > 0 && GlobalConstants.RptFnm.Substring(0, System.Math.Min(GlobalConstants.RptFnm.Length, 6)) != "050304")
            {
                Cmd_Cancel.Visible = true;
                Cmd_Cancel.Enabled = true;
            }

            FormManager.Frm_Set_Fcs(Cmd_Cancel);
            // Lets the disabled state and the Cancel button repaint before the long-running report
            // work starts.
            System.Windows.Forms.Application.DoEvents();
            var initializer = new ReportInitializer();
            // The report manager reads the current user from its own global, so it is copied in
            // before the report is initialized.
            ZalriRix.ReportManager.GlobalValues.strUserID = GlobalConstants.CurUsr;

            // Publishing always goes to the PDF export printer, but it never sets ShowExportFile,
            // so the result is not opened.
            if (this.PrinterList.IsExport || mblnPublishReport/*PCS 792175*/)
            {
                PrinterSetup.SetExportPrinter(MBMainMenu.PDFPrinter);
                if(!mblnPublishReport/*PCS 792175*/)
                    {
                    PrinterSetup.ShowExportFile = true;
                    }
            }

            ZalriRix.ReportManager.ReportUtilities.ResetReportFile();

            if (this._subCaption == "13-1-1" || this._subCaption == "13-2-1") //####### THESE ARE RUN THROUGH AMYUIN FOR CHART BOOK PRINTING
            {
                //PCS 587205
                if (!mblnPublishReport/*PCS 792175*/)
                {
                    // Picks the printer for chart output. The list selection is used when no
                    // printer exists yet or the list is not an export target. When an export
                    // target differs from the list, the Word/PDF button choice wins, unless that
                    // choice is empty.
                    if (_printer == null)
                        this.SetUpReportPrinter(this.PrinterList.Text);
                    else if (!this.PrinterList.IsExport)
                        this.SetUpReportPrinter(this.PrinterList.Text);
                    else if (this.PrinterList.Text != this._sentToWordOrPDFButton)
                        if (this._sentToWordOrPDFButton.Length == 0)
                            this.SetUpReportPrinter(this.PrinterList.Text);
                        else
                            this.SetUpReportPrinter(this._sentToWordOrPDFButton);
                }

                string exportType = this.GetExportType();
                string strOutputFile = string.Empty, strTitle = string.Empty;

                // The printer is landscape exactly when the form is not in portrait mode.
                this._printer.DefaultPageSettings.Landscape = !this._isPortrait;
                GlobalValues.RptFnm = this._subCaption;

                if (_subCaption == "13-1-1")
                {
                    GlobalValues.RepTtl = "Financial Review";

                    if (exportType != String.Empty)
                        initializer.InitializeExport(exportType, ref strOutputFile, GlobalValues.RepTtl + " Chart");

                    // When the stop light is red, the chart is not printed, though export setup
                    // may already have run.
                    if (!PrintingStopLight.IsRed)
                        Frm13_1.DefInstance.PrintChart(_printer);
                }
                else
                {
                    GlobalValues.RepTtl = "Project Review";

                    if (exportType != String.Empty)
                        initializer.InitializeExport(exportType, ref strOutputFile, GlobalValues.RepTtl + " Chart");

                    if (!PrintingStopLight.IsRed)
                        Frm13_2.DefInstance.PrintChart(_printer);
                }

                if (exportType == "PDF" || exportType == "RTF")
                {
                    if (PrinterSetup.ShowExportFile)
                    {
                        // Opening the exported file is skipped for e-mail or fax output and when
                        // the shared setting asks to skip it.
                        if (!_isEmailOrFax && !Sage.Settings.Shared.IsSet("SkipOpeningPdfRtfReportFiles"))
                        {
                            GlobalConstants.ShellExecute(0, "Open", strOutputFile, "", "", 0);
                        }
                        PrinterSetup.AmyuniDriversDispose();
                    }
                }

                // Remembers the produced file under mstrKillFile. It stays empty when no export
                // took place.
                mstrKillFile = strOutputFile;
                // Restores the printer to the list selection, since the chart may have used the
                // Word/PDF button's printer instead.
                this.SetUpReportPrinter(this.PrinterList.Text);
            }
            else
            {
                // Must run before Init_Report so the form design and RPF files are adjusted before
                // the report reads them.
                FixContactDeprecatedFields(connection);

                if (ZalriRix.ReportManager.GlobalValues.IsPrinterOutput)
                {
                    // Cleared first so a file from a previous run is not kept if Init_Report
                    // leaves no silent PDF path.
                    mstrKillFile = string.Empty;

                    initializer.Init_Report(connection, BuildReportData(), sendToExcel, this._isEmailOrFax, this._isSendToOutlook, this._isDistributingDocument, this.IsDocumentAvailableForDistribution);
                    mstrKillFile = initializer._pathSilentPDF;
                }
                else
                {
                    //preview mode
                    ZalriRix.DrillDown.Controller drillDown = null;
                    // Drill-down is built only when the user has not disabled it. Otherwise a null
                    // controller goes to the previewer.
                    if (this.mnu_DisableDrilldown.Checked == false)
                    {
                        drillDown = new ZalriRix.DrillDown.Controller(ZalriRix.DataAccess.DatabaseConnection.singleton.Database);
                        drillDown.Init(AppInit.GateKeeper.GetProductEdition() == ZalriRix.BusinessLogic.ProductEdition.Standard);
                    }
                    initializer.Init_Report(connection, BuildReportData(), drillDown, new ReportPreviewer(), false, false);
                }
            }

            #region Application Telemetry
            // Record the Report ID or Custom Report Name. The code is in the ApplicationTelemetry class.
            Sage.ApplicationTelemetry.AppTel.RecordReport(GlobalConstants.RptFnm);
            #endregion

            #region Re-enable Vb6 Form from Disabled Control Array
            // Every control disabled above is enabled again, including ones that were disabled
            // before the run. The saved states that follow then put the tracked menus and buttons
            // back.
            foreach (Control ctrl in controls)
                ctrl.Enabled = true;
            controls.Clear();
            #endregion
            #region Report Title Button Enablement

            this.mbToolBar1.SetCommandButtonEnablement("btnPageOrientation", false);

            #endregion

            // Re_Dsbl gets the strings Dsbl_Lst filled before the run.
            Re_Dsbl(strDisable, ref strTest);
			this.mnuScheduleReport.Enabled = wasScheduleReportEnabled;
			this.mbToolBar1.SetCommandButtonEnablement("btnScheduleReport", wasScheduleReportEnabled);
			this.Mnu_CreateShortcut.Enabled = wasCreateShortcutEnabled;
			this.mbToolBar1.SetCommandButtonVisibility("dropCreateShortcut", wasCreateShortcutEnabled, true);
			this.mbToolBar1.SetCommandButtonEnablement("btnFaxReport", wasFaxDistListEnabled);
			this.mnuFaxDistList.Enabled = wasFaxDistListEnabled;
			this.mbToolBar1.SetCommandButtonEnablement("btnEmailReport", wasEmailDistributionListEnabled);
			this.mnuEmailDistList.Enabled = wasEmailDistributionListEnabled;
			this.chkDuplex.Enabled = wasDuplexEnabled;
			this.mnu_SendToWord.Enabled = wasSendToWordEnabled;
			this.mbToolBar1.SetCommandButtonEnablement("btnSendToWord", wasSendToWordEnabled);
			this.mnu_SendToAdobe.Enabled = wasSendToAdobeEnabled;
			this.mbToolBar1.SetCommandButtonEnablement("btnSendToPdf", wasSendToAdobeEnabled);
			this.mnu_SendToOutlook.Enabled = wasSendToOutlookEnabled;
            this.mbToolBar1.SetCommandButtonEnablement("btnSendToOutlook", wasSendToOutlookEnabled);
            this.Mnu_UseBasicOutlookIntegration.Enabled = this.mnu_SendToOutlook.Enabled;
			// When fax is off globally, fax stays disabled whatever the saved state was.
			if (!GlobalConstants.gblnFaxEnabled)
			{
				this.mnuFaxDistList.Enabled = false;
				this.mbToolBar1.SetCommandButtonEnablement("btnFaxReport", false);
			}
			this.mnu_SendToExcel.Enabled = wasSendToExcelEnabled;
			this.mbToolBar1.SetCommandButtonEnablement("btnSendToExcel", wasSendToExcelEnabled);

            // Chart-based runs and graphs disable the Gantt-related controls after each run.
            if (_subCaption == "13-1-1" || _subCaption == "13-2-1" || _subCaption == "Graph") // these reports have no gantt charts
                DisableControlsforGantt();

            System.Windows.Forms.Application.DoEvents();
            this.Cursor = Cursors.Default;
            Cmd_Cancel.Visible = false;
        }

         private string GetExportType() {
            // ToUpper makes the printer name match regardless of case. Any other printer gives an
            // empty string, which means no export.
            if (this._printer.PrinterName.ToUpper() == "SAGE 100 CONTRACTOR PDF EXPORT")
                return "PDF";
            else if (this._printer.PrinterName.ToUpper() == "SAGE 100 CONTRACTOR RTF EXPORT")
                return "RTF";
            
            return string.Empty;

        }

        #region Doubling the meaning of the fields can cause issues when running older report forms.
        public void FixContactDeprecatedFields(Connection connection)
        {
            // Only standard coded jobs have their contact fields fixed. Budget, labor and system
            // reports are left unchanged.
            if (ZalriRix.ReportManager.GlobalValues.PrintJobType == PrintJobType.StandardCoded)
            {

                //Since the contact fields have moved and changed a little we need to adjust the people report forms on the fly.
                try
                {
                    ContactFieldsReplacement contactFieldsReplacement = new ContactFieldsReplacement();
                    String formDesignNoScope = ZalriRix.ReportManager.ReportUtilities.RemoveFormDesignScope(this.cmbFormDesign.Text);
                    String rfPath = PathHelper.GetReportFormPath(GlobalConstants.CurUsr, formDesignNoScope.Trim());
                    contactFieldsReplacement.FixFormDesign(connection, rfPath);

                    string f = GlobalConstants.RptFnm;
                    string path = FileIO.GetDirectoryName(ZalriRix.PathUtilities.PathHelper.GetReportPath(GlobalConstants.CurUsr, GlobalConstants.RptFnm)) + Path.DirectorySeparatorChar;
                    contactFieldsReplacement.FixRPF(connection, path, f);
                }
                catch { }
            }
        }
        #endregion

        /// <summary>
        /// Builds one tab-separated string in a fixed order: folder, report file, title, printer
        /// settings, form design, checks and options, selection criteria, and the count of listed
        /// reports.
        /// </summary>
        private string BuildReportData()
        {
            System.Text.StringBuilder arrSendValue = new System.Text.StringBuilder();

			switch (ZalriRix.ReportManager.GlobalValues.PrintJobType)
			{
				case PrintJobType.StandardCoded:
				case PrintJobType.StandardCodedBudget:
					// With no preselected report, the name comes from the selected list item, so
					// that list must have a selection.
					if (GlobalConstants.ReportSelected == null || GlobalConstants.ReportSelected.Length == 0)
						{
						string reportName = this.lstReportRun.SelectedItem.ToString();
						string strur = FileIO.GetDirectoryName(ZalriRix.PathUtilities.PathHelper.GetReportPath(GlobalConstants.CurUsr, GlobalConstants.RptFnm)) + Path.DirectorySeparatorChar;
						arrSendValue.Append(strur + "\t");
						arrSendValue.Append(GlobalConstants.RptFnm + "\t");
						
						if(reportName.EndsWith("[Private]"))
                        {
							// Removes the tag and the one character before it: "[Private]" and
							// "[Company]" are 9 characters, so 10 are cut. For example, "Job List
							// [Private]" becomes "Job List".
							reportName = reportName.Substring(0, reportName.Length - 10);
                            ZalriRix.ReportManager.GlobalValues.CustomReportType = GlobalValues.ReportType.Private;
                        }
						else if(reportName.EndsWith("[Company]"))
                        {
							reportName = reportName.Substring(0, reportName.Length - 10);
                            ZalriRix.ReportManager.GlobalValues.CustomReportType = GlobalValues.ReportType.Company;
                        }
						else if(reportName.EndsWith("[Shared]"))
                        {
							// "[Shared]" is 8 characters, so 9 are cut, which also drops the
							// character before the tag.
							reportName = reportName.Substring(0, reportName.Length - 9);
                            ZalriRix.ReportManager.GlobalValues.CustomReportType = GlobalValues.ReportType.Shared;
                        }
						else
                        {
                            // Any name without a scope tag is treated as a coded report.
                            // CustomReportType is set on every pass, so no value from an earlier
                            // run carries over.
                            ZalriRix.ReportManager.GlobalValues.CustomReportType = GlobalValues.ReportType.Coded;
                        }

						arrSendValue.Append(reportName + "\t");
						}
					else
						{
						string strur = FileIO.GetDirectoryName(ZalriRix.PathUtilities.PathHelper.GetReportPath(GlobalConstants.CurUsr, GlobalConstants.RptFnm)) + Path.DirectorySeparatorChar;
						arrSendValue.Append(strur + "\t");
						arrSendValue.Append(GlobalConstants.ReportSelected + "\t");
						arrSendValue.Append(_reportTitle + "\t");
						// ReportSelected is cleared after one use, so the next run falls back to
						// the list selection.
						GlobalConstants.ReportSelected = string.Empty;
						}
					break;
					
				case PrintJobType.LaborPackage:
					arrSendValue.Append(ZalriRix.PathUtilities.PathHelper.SystemReportsFolder + "\t" + "00010000.rpf" + "\t" + GlobalConstants.DlgTtl + "\t");
					break;
					
				case PrintJobType.SystemReport:
					// System reports leave the title field empty, hence the double tab.
					arrSendValue.Append(ZalriRix.PathUtilities.PathHelper.SystemReportsFolder + "\t" + FrmNme + "\t\t");
					break;
			}
			
			arrSendValue.Append(Get_Printer_Settings(false));
			
			// With no form design chosen, "System.Report" is sent and also becomes the report
			// manager's RptFnm.
			if (cmbFormDesign.Text == null || cmbFormDesign.Text.Length == 0)
			{
                arrSendValue.Append("System.Report" + GlobalValues.CHR165.ToString() + "\t");
                ZalriRix.ReportManager.GlobalValues.RptFnm = "System.Report";
            }
			else
			{
				string formDesignNoScope = ZalriRix.ReportManager.ReportUtilities.RemoveFormDesignScope(cmbFormDesign.Text);
				// The scope is stripped from the form design name before it is sent, and the
				// CHR165 separator ends the field.
				arrSendValue.Append(formDesignNoScope + GlobalValues.CHR165.ToString() + "\t");
			}

			arrSendValue.Append(Get_Checks_And_Options());

			arrSendValue.Append(Get_Selection_Criteria() + "\t");
			arrSendValue.Append(lstReportRun.Items.Count + "\t");

			return arrSendValue.ToString();
    }
        #endregion


        /// <summary>
        /// Matches the leading fields of BuildReportData, then appends only the selection criteria.
        /// It does not strip scope tags or set CustomReportType.
        /// </summary>
        private string BuildReportDataForCriteriaOnly()
        {
            System.Text.StringBuilder arrSendValue = new System.Text.StringBuilder();

            switch (ZalriRix.ReportManager.GlobalValues.PrintJobType)
            {
                case PrintJobType.StandardCoded:
                case PrintJobType.StandardCodedBudget:
                    if (GlobalConstants.ReportSelected == null || GlobalConstants.ReportSelected.Length == 0)
                    {
                        string reportName = this.lstReportRun.SelectedItem.ToString();
                        string strur = FileIO.GetDirectoryName(ZalriRix.PathUtilities.PathHelper.GetReportPath(GlobalConstants.CurUsr, GlobalConstants.RptFnm)) + Path.DirectorySeparatorChar;
                        arrSendValue.Append(strur + "\t");
                        arrSendValue.Append(GlobalConstants.RptFnm + "\t");
                    }
                    else
                    {
                        string strur = FileIO.GetDirectoryName(ZalriRix.PathUtilities.PathHelper.GetReportPath(GlobalConstants.CurUsr, GlobalConstants.RptFnm)) + Path.DirectorySeparatorChar;
                        arrSendValue.Append(strur + "\t");
                        arrSendValue.Append(GlobalConstants.ReportSelected + "\t");
                        arrSendValue.Append(_reportTitle + "\t");
                        GlobalConstants.ReportSelected = string.Empty;
                    }
                    break;

                case PrintJobType.LaborPackage:
                    arrSendValue.Append(ZalriRix.PathUtilities.PathHelper.SystemReportsFolder + "\t" + "00010000.rpf" + "\t" + GlobalConstants.DlgTtl + "\t");
                    break;

                case PrintJobType.SystemReport:
                    arrSendValue.Append(ZalriRix.PathUtilities.PathHelper.SystemReportsFolder + "\t" + FrmNme + "\t\t");
                    break;
            }


            arrSendValue.Append(Get_Selection_Criteria() + "\t");

            return arrSendValue.ToString();
        }

        #region Save Report Defaults
        public void Mnu_SaveDefaults_Click(object eventSender, System.EventArgs eventArgs)
        {
            // Only elements 1 (key) and 2 (data) are filled.
            string[] dbCriteria = new string[3];
            dbCriteria[1] = GlobalConstants.RptFnm + GlobalConstants.CurUsr;
            // The key is report name plus user, uppercased and then padded to 150 characters,
            // matching the stored rptnme field.
            dbCriteria[1] = dbCriteria[1].ToUpper().Str_Pad_Wrd(150);

            dbCriteria[2] = Get_Printer_Settings(true);
            
            // Unlike BuildReportData, the form design is saved with its scope included.
            dbCriteria[2] += cmbFormDesign.Text + GlobalValues.CHR165.ToString();
            dbCriteria[2] += GetDefaultSelectionCriteria();

            using (var cn = ZalriRix.DataAccess.DatabaseConnection.singleton.Database.CreateConnection())
            {
                try
                {
                    using (var trans = cn.BeginTransaction())
                    {
                        // Writes the defaults to RptDft.dftdta for the row whose rptnme equals the
                        // key, inside a transaction. SQL errors are shown to the user and nothing
                        // is committed.
                        MiddleMan.IsUpdatedRecord(trans, "RptDft", "dftdta", dbCriteria[2], dbCriteria[1], "rptnme");

                        trans.Commit();
                    }
                }
                catch (NorveTor.SQL.Exceptions.SQLException e)
                {
                    MessageStrings.ShowSQLErrorMessage(e.Message);
                }
            }
		}

        private string GetDefaultSelectionCriteria()
        {
            StringBuilder sb = new StringBuilder();

            sb.Append(Get_Checks_And_Options());
            
            // Each criteria row is saved as CHR165-separated fields: the joiner, the Combo7
            // length, the operator index, the first value, the second value for Between only, and
            // then the Combo4 length.
            if (this.FirstCriteria.Count > 0)
            {
                for (int i = 0; i < this.FirstCriteria.Count; ++i)
                {
                    // "And" is stored as 0 and anything else as 1.
                    if (this.Combo6[i] == "And")
                        sb.Append("0" + GlobalValues.CHR165);
                    else
                        sb.Append("1" + GlobalValues.CHR165);

                    sb.Append(this.Combo7[i].Length + GlobalValues.CHR165.ToString());
                    sb.Append(this.Combo5[i].SelectedIndex + GlobalValues.CHR165.ToString());
                    sb.Append(this.FirstCriteria[i].Text + GlobalValues.CHR165.ToString());

                    if (this.Combo5[i].Text == "Between")
                    {
                        // The second value is written only for Between, so the number of fields
                        // per row depends on the operator.
                        sb.Append(this.SecondCriteria[i].Text + GlobalValues.CHR165.ToString());
                    }

                    sb.Append(this.Combo4[i].Length + GlobalValues.CHR165.ToString());
                }
            }

            return sb.ToString();
        }

        public void mnu_SaveDefRep_Click(object eventSender, System.EventArgs eventArgs)
        {
			string tmpKey = string.Empty;
			string[] Send_Value = new string[3];
            // The key is built from the three menu parts plus the user. It is padded to 150
            // characters before uppercasing, in the reverse order from the RptDft key.
            tmpKey = _menu001 + _menu002 + _menu003 + GlobalConstants.CurUsr;

            tmpKey = tmpKey.Str_Pad_Wrd(150);
            Send_Value[1] = tmpKey.ToUpper();
            Send_Value[2] = Label4.Text;

            using (var cn = ZalriRix.DataAccess.DatabaseConnection.singleton.Database.CreateConnection())
            {
                try
                {
                    using (var trans = cn.BeginTransaction())
                    {
                        // Stores Label4's text in MscTbl.dtalin under the dtanme key.
                        MiddleMan.IsUpdatedRecord(trans, "MscTbl", "dtalin", Send_Value[2], Send_Value[1], "dtanme");

                        trans.Commit();
                    }
                }
                catch (NorveTor.SQL.Exceptions.SQLException e)
                {
                    MessageStrings.ShowSQLErrorMessage(e.Message);
                }
            }
        }
        #endregion

		#region Processing Actions
		public void Mnu_View_Click(System.Object eventSender, System.EventArgs eventArgs)
		{
			if (RemoveOldPreview)
			{
				CloseOpenPreviews();
			}
            // The connection is disposed as soon as the run returns, including the preview path.
            using (var connection = ZalriRix.DataAccess.DatabaseConnection.singleton.Database.CreateConnection())
            {
                if (IsFormDesignSelected() == false)
                    return;

                // indicate user selected to preview the report
                ZalriRix.ReportManager.GlobalValues.IsPrinterOutput = false;
                RunReport(connection);
            }
		}

		private void PaperOrt_Click(Object eventSender, System.EventArgs eventArgs)
		{
            // Portrait and ForceLandscape are always kept opposite to each other.
            if (_isPortrait)
            {
                _isPortrait = false;
                ForceLandscape = true;
            }
            else
            {
                _isPortrait = true;
                ForceLandscape = false;
            }
            // The toolbar image follows the new orientation.
            this.SetOrientationPicture(_isPortrait);
        }
        #endregion

        private void SetOrientationPicture(bool _isPortait)
        {
            if (_isPortait == false)
            {
                this.mbToolBar1.SetPageOrientationImage(ZalriRix.MasterBuilder.CodePort.Controls.MBToolBar.PageOrientation.Landscape);
            }
            else
            {
                this.mbToolBar1.SetPageOrientationImage(ZalriRix.MasterBuilder.CodePort.Controls.MBToolBar.PageOrientation.Portrait);
            }
        }



        #region ToolBar methods
        private void ConfigureToolBar()
        {
            // get rid of all the unnecessary buttons on the toolbar.
            mbToolBar1.RemoveAllCommandButtonsExcept(new string[] { "btnNew", "btnPasteSeparator", "btnNotes", "btnPrint" });

            // add in the desired buttons in the order that they should display

            mbToolBar1.AddCommandButton(MBToolBar.CommandButton.PageOrientation, "btnPrint");
            // The true argument here and on later calls is passed to AddCommandButton at the end
            // of each button group.
            mbToolBar1.AddCommandButton(MBToolBar.CommandButton.ScheduleReport, "btnPrint", MBToolBar.InsertRelation.InsertBefore, true);

            mbToolBar1.AddCommandButton(MBToolBar.CommandButton.FaxReport, "btnPrint");
            mbToolBar1.AddCommandButton(MBToolBar.CommandButton.EmailReport, "btnPrint");
            mbToolBar1.AddCommandButton(MBToolBar.CommandButton.SendToOutlook, "btnPrint", MBToolBar.InsertRelation.InsertBefore, true);

            mbToolBar1.AddCommandButton(MBToolBar.CommandButton.SendToPdf, "btnPrint");
            mbToolBar1.AddCommandButton(MBToolBar.CommandButton.SendToWord, "btnPrint");
            mbToolBar1.AddCommandButton(MBToolBar.CommandButton.SendToExcel, "btnPrint", MBToolBar.InsertRelation.InsertBefore, true);


            mbToolBar1.AddCommandButton(MBToolBar.CommandButton.PrintPreview, "btnPrint");
            mbToolBar1.AddCommandButton(MBToolBar.CommandButton.ModifyReport, "btnNew", MBToolBar.InsertRelation.InsertBefore, true);
            List<string> tabTitles = MBMainMenu.DefInstance.GetTabTitles();
            mbToolBar1.AddCommandDropDownButton(MBToolBar.CommandDropDownButton.CreateShortcut, true, "btnNew", MBToolBar.InsertRelation.InsertBefore, true, tabTitles);


            // Menu codes (RptMn1/2/3) choose the reports where documents can be distributed. That
            // sets the Send Documents button, the menu item and IsDocumentAvailableForDistribution
            // together.
            if (GlobalConstants.RptMn1 == 3 && (GlobalConstants.RptMn2 == 2 || GlobalConstants.RptMn2 == 7 ||
                                                (GlobalConstants.RptMn2 == 10 && GlobalConstants.RptMn3 == 3)) ||
                                                (GlobalConstants.RptMn1 == 11 && GlobalConstants.RptMn2 == 2) || //Inquiries: Customer List
						                        (GlobalConstants.RptMn1 == 3 && GlobalConstants.RptMn2 == 4) || //Inquiries: Projects
						                        (GlobalConstants.RptMn1 == 3 && GlobalConstants.RptMn2 == 1 && GlobalConstants.RptMn3 == 9) || //Payables: Vendors
                                                (GlobalConstants.RptMn1 == 11 && GlobalConstants.RptMn2 == 1 && GlobalConstants.RptMn3 == 11) || //Receivables: Customers
                                                (GlobalConstants.RptMn1 == 6 && GlobalConstants.RptMn2 == 6 && GlobalConstants.RptMn3 == 1) || (GlobalConstants.RptMn1 == 6 && GlobalConstants.RptMn2 == 7 && GlobalConstants.RptMn3 == 2) || //Human Resources: Employees, Payroll: Employees
                                                (GlobalConstants.RptMn1 == 4 && GlobalConstants.RptMn2 == 3 && GlobalConstants.RptMn3 == 3) //Job Management: Timesheets
                                                )
            {
                //Work open-if there was a report generated (proven true) and it is one of the above reports where a contact is assigned to the transmittal then, display the button.
                //Otherwise display nothing.
                mbToolBar1.AddCommandButton(MBToolBar.CommandButton.SendDocuments, "btnPrint", MBToolBar.InsertRelation.InsertAfter);

                Mnu_DistributeDocument.Visible = true;
                IsDocumentAvailableForDistribution = true;
            }
            mbToolBar1.SetCommandButtonToolTip("btnPrint", "Send report to the selected printer  (Ctrl+P)");
            mbToolBar1.SetCommandButtonToolTip("btnNotes", "Enter a memo note to print on reports");

            // Click handlers are attached only after all buttons are added, so any button added
            // later would not be wired. Drop-down entries open a report shortcut instead of
            // running a command.
            foreach (ToolStripItem item in mbToolBar1.toolStrip_CommandButtons.Items)
            {
                if (item is ToolStripButton)
				{
					item.Click += Btn_Cmd_Click;
				}

				if (item is ToolStripDropDownButton)
				{
                    var dropDownbutton = (ToolStripDropDownButton)item;
                    foreach (ToolStripDropDownItem menuItem in dropDownbutton.DropDownItems)
					{
                        menuItem.Click += OnCreateReportShortcut;
                    }
                }
            }
        }        

        #endregion
    }
}
