/*
 * Event handlers for a report-printing form with two tabs: a criteria/printer tab and a sample tab
 * that previews report lines. When an operator is picked, the criteria row shows one or two value
 * boxes depending on the field's type. The sample tab lays itself out from a movable slider and
 * shows over-long preview lines in a hover label. Menu commands for Excel, email, fax and
 * scheduling check that a form design is selected, then go through the print or distribution
 * routines. Flags such as HitModify, AutoHiding, SliderEnabled2, LastLeft and lastRow carry state
 * between these handlers.
 */
#undef DEBUG
#undef TRACE

using System;
using Microsoft.VisualBasic;
using System.Collections.Generic;
using System.Drawing;
using System.Runtime.InteropServices;
using ZalriRix.MasterBuilder.Forms.Common;
using System.Windows.Forms;

using NorveTor.SQL;

using ZalriRix.DataAccess;
using ZalriRix.DrillDown;
using ZalriRix.MasterBuilder.CodePort;
using ZalriRix.MasterBuilder.CodePort.Controls;
using ZalriRix.MasterBuilder.Reporting;
using ZalriRix.MasterBuilder.Reporting.CodedReports;
using static ZalriRix.MasterBuilder.Reporting.CodedReports.ReceivableReports;
using ZalriRix.MasterBuilder.UIManagement;
using ZalriRix.Messaging;
using ZalriRix.NumberUtilities;
using ZalriRix.PrintingUtilities;
using ZalriRix.ReportManager;
using ZalriRix.SharedWithWebApi.Entity.SettingsEntity;
using ZalriRix.StringUtilities;


namespace ZalriRix.MasterBuilder.Forms.Common
{
    internal partial class ReportPrinting : VbxForm
    {
        #region "Setup Code"
        #region "Combo5_SelectedIndexChanged"
        private void Combo5_SelectedIndexChanged(object eventSender, System.EventArgs eventArgs)
        {
            VbxComboBox myCombo = (VbxComboBox)eventSender;
            // The combo's Tag holds the row index shared by Combo5, FirstCriteria and
            // SecondCriteria, so the three arrays must stay aligned by index.
            int index = (int)myCombo.Tag;
            // A PeriodCombo in the first slot marks the row as a date criterion; a row without one
            // is cast to VbxTextBox, so every row must hold one of these two control types.
            bool isDate = (FirstCriteria[index] is PeriodCombo);
            MiddleMan.FldPrp rs;

            if (!isDate)
            {
                rs = ZalriRix.DataAccess.MiddleMan.Dbs_Get_Prp_New(((VbxTextBox)FirstCriteria[index]).DataField);
            }
            else
            {
                rs = ZalriRix.DataAccess.MiddleMan.Dbs_Get_Prp_New(((PeriodCombo)FirstCriteria[index]).DataField);
            }

            // The field-type code looked up for the row's bound field decides which layout branch
            // runs; a type outside the listed codes changes no visibility and only triggers the
            // final resize.
            string field = rs.FldTyp;

            switch(field)
            {
                case "D":   //  DATE
                case "N":   //  NUMBER
                case "P":   //  DOLLAR
                case "R":   //  PERCENT
                case "X":   //  FIXED POINT DECIMAL
                    // For numeric and date types, "Between" needs a low and a high value, so both
                    // boxes are shown at 150 px with the second placed at the right edge of the
                    // first.
                    if (Combo5[index].Text == "Between")
                    {

                        FirstCriteria[index].Width = 150;
                        SecondCriteria[index].Width = 150;
                        SecondCriteria[index].Left = FirstCriteria[index].Right;
                        FirstCriteria[index].Visible = true;
                        SecondCriteria[index].Visible = true;
                        // The second box gets the same DataField as the first, so both ends of the
                        // range refer to the same database field.
                        if (!isDate)
                        {
                            ((VbxTextBox)SecondCriteria[index]).DataField = ((VbxTextBox)FirstCriteria[index]).DataField;
                        }
                        else
                        {
                            ((PeriodCombo)SecondCriteria[index]).DataField = ((PeriodCombo)FirstCriteria[index]).DataField;
                        }
                    }
                    else
                    {
                        bool showFirst = true;

                        // Operators whose text contains "Zero" or "Checked" need no value, so the
                        // first box is hidden as well; for example "Is Zero" hides both boxes.
                        if (Combo5[index].Text.Contains("Zero") || Combo5[index].Text.Contains("Checked"))
                        {
                            showFirst = false;
                        }

                        FirstCriteria[index].Visible = showFirst;
                        SecondCriteria[index].Visible = false;
                    }
                    break;
                case "S":   //  CHARACTER
                case "C":   //  CODE NO
                    // For character and code fields, a range is allowed only when the field
                    // description is "CHECK#", compared case-insensitively through ToUpper.
                    if (rs.FldDsc.ToUpper() == "CHECK#" && Combo5[index].Text == "Between")
                    {
                        // Range for Check#s
                        FirstCriteria[index].Width = 150;
                        SecondCriteria[index].Width = 150;
                        SecondCriteria[index].Left = FirstCriteria[index].Right;
                        FirstCriteria[index].Visible = true;
                        SecondCriteria[index].Visible = true;
                        if (!isDate)
                        {
                            ((VbxTextBox)SecondCriteria[index]).DataField = ((VbxTextBox)FirstCriteria[index]).DataField;
                        }
                        else
                        {
                            ((PeriodCombo)SecondCriteria[index]).DataField = ((PeriodCombo)FirstCriteria[index]).DataField;
                        }
                    }
                    else
                    {
                        // Only the second box is hidden here; the first box keeps whatever
                        // visibility it already had.
                        SecondCriteria[index].Visible = false;
                    }
                    break;
            }

            // Runs after every branch so the criteria area is laid out again with the new widths
            // and visibility.
            ResizeCriteriaFields();
        }
        #endregion

        #region "Form_Activated"
        private void ReportPrinting_Activated(System.Object eventSender, System.EventArgs eventArgs)
        {
            // Activation clears both dashboard drill-down flags before anything else runs on this
            // screen.
            DDManager.SetDashboardDrillDownInEffect(false);
            DDManager.SetPrintingDashboard(false);

            SetFocusToReportList();

            if (HitModify)
            {   //  now the Modify Criteria has been applied
                HitModify = false;
                // The selection text is copied and GlobalConstants.DlgTxt is emptied before
                // reloading, so a later activation cannot reuse the same text.
                string tmpSelection = GlobalConstants.DlgTxt;
                GlobalConstants.DlgTxt = string.Empty;

                LoadReportsList(tmpSelection);
            }
        }

        #endregion
        #region "Form_FormClosing"
        private void ReportPrinting_FormClosing(System.Object eventSender, System.Windows.Forms.FormClosingEventArgs eventArgs)
        {
            // The prompt appears only when the user closes the window while Cmd_Cancel is visible;
            // closes from code or the system skip it.
            if (eventArgs.CloseReason == System.Windows.Forms.CloseReason.UserClosing && Cmd_Cancel.Visible)
            {
                //  did not click "Exit"
                if (MBMessageBox.mbMsgBox("Do you want to abandon this report?", MBMessageBox.mbYesNo) == MBMessageBox.mbYes)
                {
                    // On Yes, the cancel handler runs and DoEvents processes pending messages
                    // before the close goes ahead.
                    cmd_Cancel_Click(Cmd_Cancel, eventArgs);
                    Application.DoEvents();
                }
                else
                {
                    // On No, the close is cancelled and the return skips the caption reset below.
                    eventArgs.Cancel = true;
                    return;
                }
            }
            _graphCaption = "";
        }
        #endregion

        #region "Form_Resize"
        private void ReportPrinting_Resize(System.Object eventSender, System.EventArgs eventArgs)
        {
            if (isInitializingComponent)
            {
                return;
            }

            // The printer-properties panel sits 24 px (scaled) right of the printer list; at a
            // dpiFactor of 1.5 that gap is 36 px.
            pnlPrinterProps.Left = PrinterList.Right + (int)(24 * GlobalConstants.dpiFactor);
            try
            {

                // Tab index 1 is the sample tab; any other index uses the printer-tab layout.
                if (SSTab1.SelectedIndex == 1)
                {
                    //  Sample Tab

                    if (VScroll1.Visible)
                    {
                        // The preview holder starts at the slider's right edge and fills the frame
                        // minus the scrollbar and a 12 px scaled margin; for example, frame 800,
                        // slider left 30, scrollbar 17 and dpiFactor 1 give 800-30-17-12 = 741.
                        // Its height follows lstReportSample.
                        pic_Hold.SetBounds(pic_Slider2.Left + pic_Slider2.Width, pic_Hold.Top, Frame1[1].Width - pic_Slider2.Left - VScroll1.Width - (int)(12 * GlobalConstants.dpiFactor), lstReportSample.Height);
                    }
                    else
                    {
                        pic_Hold.SetBounds(pic_Slider2.Left + pic_Slider2.Width, pic_Hold.Top, Frame1[1].Width - pic_Slider2.Left - (int)(12 * GlobalConstants.dpiFactor), lstReportSample.Height);
                    }

                    // The scroll ranges are recalculated after the holder size changes, because
                    // they depend on it.
                    Set_Horz_Scroll();
                    Set_Vert_Scroll();
                }
                else
                {
                    //  Send to Printer Tab

                    //  ThereAreHiddenReports
                    pnl_ThereAreHiddenReports.Width = lstReportRun.Width;
                    // The show/hide panel is only as wide as the gap up to the slider, while the
                    // button is 2 px wider than the report list.
                    pnl_ShowHideReports.Width = pic_Slider.Left;
                    cmdShowHideReports.Width = lstReportRun.Width + 2;
                }
            }
            catch
            {
                // Ignore any resize errors
            }

            //Because the form can be resized by dragging the form border, it's necessary to update the title if the form resizes.
            if (formBasicCaption.Length > 0)
            {
                // The title is rebuilt from formBasicCaption at the new width; when
                // formBasicCaption is empty, the current title is left as it is.
                this.Text = FormManager.GetDynamicWindowTitle(formBasicCaption, this.Width, this.Font, ControlBox, MinimizeBox, MaximizeBox);
            }
        }
        #endregion
        #region "Form_Unload"
        private void ReportPrinting_Closed(System.Object eventSender, System.EventArgs eventArgs)
        {
            //  unhook events and menu handlers
            foreach (ToolStripMenuItem menuItem in MainMenu1.Items)
            {
                // Menu handlers are detached item by item from the top-level menu items before the
                // shared globals are reset.
                RemoveMenuItemHandlers(menuItem);
            }

            GlobalConstants.WndSql = "";
            GlobalConstants.WndSrc = 0;

            // Closing the screen for this one report file name also runs a menu handler on the
            // single Frm12_4 instance.
            if (GlobalConstants.RptFnm.ToUpper() == "06060521.RPF")
            {
                ZalriRix.MasterBuilder.Forms.Inventory.Frm12_4.DefInstance.Mnu_New665_Click(ZalriRix.MasterBuilder.Forms.Inventory.Frm12_4.DefInstance.Mnu_New665, eventArgs);
            }

            if (_saveDefaults)
            {
                // Only when _saveDefaults is set are the form defaults saved, together with the
                // current report-list width as text.
                FormManager.Frm_Unl_Glb(this, "", lstReportRun.Width.ToString());
            }
            // Clear_State runs last, after the code above has read lstReportRun and the global
            // report file name.
            Clear_State();
        }
        #endregion

        #region "HScroll1"
        private void HScroll1_Change(int newScrollValue)
        {

            // The scroll value is negated to shift the picture left; a value of 120 puts
            // pic_Sample.Left at -120. Focus then returns to the sample list.
            pic_Sample.Left = newScrollValue * -1;
            FormManager.Frm_Set_Fcs(lstReportSample);
        }


        private void HScroll1_Scroll_Renamed(int newScrollValue)
        {

            pic_Sample.Left = newScrollValue * -1;
            FormManager.Frm_Set_Fcs(lstReportSample);
        }
        #endregion

        #region "lst_Report"
        private void lst_Report_MouseMove(System.Object eventSender, System.Windows.Forms.MouseEventArgs eventArgs)
        {

            // While auto-hiding is on, moving over the list restores the slider: movement is
            // enabled for one simulated mouse move with zero coordinates, then disabled again, and
            // the resize cursor comes back.
            if (AutoHiding)
            {
                SliderEnabled2 = true;
                pic_Slider2_MouseMove(pic_Slider2, new System.Windows.Forms.MouseEventArgs(System.Windows.Forms.MouseButtons.None, 0, 0, 0, 0));
                SliderEnabled2 = false;
                AutoHiding = false;
                pic_Slider2.Cursor = Cursors.SizeWE;
            }

            float Y1 = eventArgs.Y;
            // The row under the pointer is Y divided by the item height; for example, Y 45 with a
            // 14 px item height gives row 3.
            int rowHit = (int)Y1 / lstReportSample.ItemHeight;

            // lastRow stops the label from being rebuilt while the pointer stays on the same row.
            if (rowHit != lastRow && rowHit < lstReportSample.Items.Count)
            {
                lastRow = rowHit;
                if (IsTextTooLong(lstReportSample.Items[rowHit].ToString(), true))
                {
                    lblSample.Text = lstReportSample.Items[rowHit].ToString();
                    // The label is placed exactly over the hit row, because the -1 and +1 cancel
                    // out to rowHit * ItemHeight + Top.
                    lblSample.Top = rowHit * lstReportSample.ItemHeight - 1 + lstReportSample.Top + 1;
                    lblSample.Left = lstReportSample.Left;
                    lblSample.Enabled = false;
                    lblSample.Visible = true;
                }
                else
                {
                    lblSample.Visible = false;
                }
            }
            else if (rowHit >= lstReportSample.Items.Count)
            {
                // Below the last item, the hover label is hidden.
                lblSample.Visible = false;
            }
        }
        #endregion
        #region "mnu_DisableDrilldown"

        public void mnu_DisableDrilldown_Click(object eventSender, EventArgs eventArgs)
        {
            // The check state is toggled first, so the notice appears only when drill-down has
            // just been disabled.
            mnu_DisableDrilldown.Checked = !(mnu_DisableDrilldown.Checked);
            if (mnu_DisableDrilldown.Checked)
            {
                ZalriRix.Messaging.MBMessageBox.mbMsgBox("When you disable drill down on a Report Printing screen, drill down is disabled for all the listed reports until the Report Printing screen is closed.");
            }
        }
        #endregion

        #region "Send to Excel"
        public void mnu_SendToExcel_Click(object eventSender, EventArgs eventArgs)
        {
            if (!IsFormDesignSelected())
            {
                return;
            }
            Sage.ApplicationTelemetry.AppTel.RecordUsage("Excel");
            // The Excel flag must be set before the print handler runs, because that handler does
            // the export.
            mblnSendToExcel = true;
            Mnu_Print_Click(Mnu_Print, eventArgs);

        }
        #endregion

        #region "Email Distribution List"
        public void mnuEmailDistList_Click(System.Object eventSender, System.EventArgs eventArgs)
        {
            if (!IsFormDesignSelected())
            {
                return;
            }
            string invoiceNumber = String.Empty;
            decimal paymentNumber = 0;

            // Statement reports with email recipients take a print-based path; all other reports
            // send one form or use the distribution list.
            bool isStatementEmail = HasStatementEmailRecipients();

            // statements no form selection is required for.
            if (isStatementEmail)
            {
                // Email output is switched on only for the print call; afterwards the email and
                // Outlook flags are cleared and the printer is set again from the list.
                GlobalValues.IsEmailOutput = true;
                Mnu_Print_Click(Mnu_Print, eventArgs);
                _isEmailOrFax = false;
                _isSendToOutlook = false;
                PrinterSetup.SetPrinter(PrinterList.Text);
            }
            if (!isStatementEmail)
            {
                // When the criteria match exactly one form record, that form is emailed using its
                // invoice and payment numbers; otherwise the report goes to the email distribution
                // list under code "E".
                if (SelectionCriteriaMatchesOneFormRecord(out invoiceNumber, out paymentNumber))
                {
                    using (Connection con = DatabaseConnection.singleton.Database.CreateConnection())
                    {
                        SendFormByEmail(con, false, invoiceNumber, paymentNumber);
                    }
                }
                else
                {
                    using (Connection con = DatabaseConnection.singleton.Database.CreateConnection())
                    {
                        Distribute_Report(con, "Email Distribution", "E");
                    }
                }

            }
            // Reached on both paths, so the email-output flag is always cleared after a send; the
            // early return above happens before the flag is ever set.
            GlobalValues.IsEmailOutput = false;
        }

        private bool HasStatementEmailRecipients()
        {
            bool result = false;
            // Only report file names starting with "030400" are checked; Math.Min keeps Substring
            // from throwing on names shorter than six characters.
            if (GlobalConstants.RptFnm.Substring(0, Math.Min(GlobalConstants.RptFnm.Length, 6)) == "030400")
            {
                ReportInitializer aReport = new ReportInitializer();
                using (Connection con = DatabaseConnection.singleton.Database.CreateConnection())
                {
                    // The report is set up for criteria only, and recipients are looked up only if
                    // that setup succeeds.
                    if (aReport.IntializeForCriteriaOnly(con, BuildReportDataForCriteriaOnly()))
                    {
                        int reportType = 0;

                        // A "030400" name outside these four cases leaves reportType at 0, which
                        // is still cast and passed on.
                        switch (GlobalConstants.RptFnm.ToUpper())
                        {
                            case "03040021.RPF":
                                reportType = 1; // StatementReport.FirstReminderNotice;
                                break;
                            case "03040022.RPF":
                                reportType = 2; // StatementReport.SecondReminderNotice;
                                break;
                            case "03040023.RPF":
                                reportType = 3; // StatementReport.FinalReminderNotice;
                                break;
                            case "03040024.RPF":
                                reportType = 4; // StatementReport.NormalStatement;
                                break;
                        }

                        List<StatementData> data = aReport.GetEmailStatementData(con, (StatementReport)reportType);

                        // A null or empty recipient list leaves the result false.
                        if (data != null && data.Count > 0)
                        {
                            result = true;
                        }
                    }
                }
            }

            return result;
        }
        #endregion

        #region "Fax Distribution List"
        public void mnuFaxDistList_Click(System.Object eventSender, System.EventArgs eventArgs)
        {
            // The connection is opened before the form-design check, and the early return still
            // disposes it through the using block.
            using (Connection con = DatabaseConnection.singleton.Database.CreateConnection())
            {
                if (!IsFormDesignSelected())
                {
                    return;
                }
                // Fax distribution uses code "F", in the same way email distribution uses "E".
                Distribute_Report(con, "Fax Distribution", "F");
            }
        }
        #endregion

        #region "Email/Fax/PDF Distribution List"
        public void mnuScheduleReport_Click(System.Object eventSender, System.EventArgs eventArgs)
        {
            // In cloud mode, scheduling is refused until global email settings exist.
            if (Sage.Cloud.IsSageCloud() && !EmailHandler.HasGlobalTwilioSettings())
            {
                _ = MBMessageBox.mbMsgBox("Unable to schedule report printing. Before you can schedule reports, you need to specify Twilio email settings in Database Administration.");
                return;
            }
            if (!IsFormDesignSelected())
            {
                return;
            }

            // The current printer is applied first, and the scheduling form's printer label is set
            // to the same name.
            PrinterSetup.SetPrinter(PrinterList.Text);
            ReportScheduling.DefInstance.lblCurPrinter.Text = PrinterList.Text;
            // The printer setup is one string of fields separated by GlobalValues.CHR165 in a
            // fixed order: printer, "P", duplex state, tray, quality, paper size, UpDown1 value,
            // from page and to page. Whatever reads it depends on this order.
            ReportScheduling.DefInstance.mstrPrinterSetup = PrinterList.Text + GlobalValues.CHR165 + "P" + GlobalValues.CHR165 + chkDuplex.CheckState + GlobalValues.CHR165 + cmbTray.Text + GlobalValues.CHR165 + cmbQuality.Text + GlobalValues.CHR165 + cmbPaperSize.Text + GlobalValues.CHR165 + UpDown1.Value + GlobalValues.CHR165 + txtFromPage.Text + GlobalValues.CHR165 + txtToPage.Text;
            ReportScheduling.DefInstance.mstrFormDesign = ReportUtilities.RemoveFormDesignScope(cmbFormDesign.Text);
            ReportScheduling.DefInstance.mstrReportCriteria = Get_Selection_Datafields();
            // The options string ends with the number of items in lstReportRun, followed by a
            // closing separator.
            ReportScheduling.DefInstance.mstrChecksOptions = Get_Checks_And_Options() + Get_Selection_Criteria_Text() + Conversion.Str(lstReportRun.Items.Count) + GlobalValues.CHR165;

            //this is what we need to get the proper title.
            ReportScheduling.DefInstance.mstrReportTitle = ZalriRix.ReportManager.ReportUtilities.Rpt_Fmt_Shortcut(Strings.Left(Label4.Text, 2), Strings.Mid(Label4.Text, 3, 2), Strings.Mid(Label4.Text, 5, 2), lstReportRun.SelectedItem.ToString());

            // The report title is built from three two-character pieces of Label4 (characters 1-2,
            // 3-4 and 5-6) plus the selected report, and is then added to the scheduling window's
            // caption.
            ReportScheduling.DefInstance.Text = ReportScheduling.DefInstance.Text + " " + ReportScheduling.DefInstance.mstrReportTitle;
            ReportScheduling.DefInstance.Show();
            ReportScheduling.DefInstance = null;
        }


        #endregion


        #region "pic_Sample"
        private void pic_Sample_MouseMove(System.Object eventSender, System.Windows.Forms.MouseEventArgs eventArgs)
        {
            if (!AutoHiding)
            {
                // The slider position is stored in LastLeft before auto-hiding moves it; the
                // printer tab restores it from there.
                LastLeft = pic_Slider2.Left;
                // Each sample line is taken as 14 px; if the lines overflow the list height, the
                // slider parks at 40 px, otherwise at 22 px (both scaled). For example, 30 lines
                // make 420 px, which is more than 400, so it parks at 40.
                if (lstReportSample.Items.Count * 14 > lstReportSample.Height)
                {
                    pic_Slider2.Left = (int)(40 * GlobalConstants.dpiFactor);
                }
                else
                {
                    pic_Slider2.Left = (int)(22 * GlobalConstants.dpiFactor);
                }
                // The slider's move handler runs once with movement enabled, to lay out the
                // preview at the new position; then auto-hide is marked active.
                SliderEnabled2 = true;
                pic_Slider2_MouseMove(pic_Slider2, new System.Windows.Forms.MouseEventArgs(System.Windows.Forms.MouseButtons.None, 0, 0, 0, 0));
                SliderEnabled2 = false;
                AutoHiding = true;
                pic_Slider2.Cursor = Cursors.Default;
            }
        }
        #endregion
        #region "SSTab1"
        private void SSTab1_SelectedIndexChanged(System.Object eventSender, System.EventArgs eventArgs)
        {
            // The layout is redone for the newly chosen tab before focus and the buttons are set.
            ReportPrinting_Resize(this, eventArgs);
            SetFocusToReportList();
            ClearStatusBar();
            if (SSTab1.SelectedIndex == 0)
            {
                pic_Slider.Visible = true;
                pic_Slider2.Left = LastLeft;
                pic_Slider2.Visible = false;
                cmbFormDesign.Visible = true;
                ResizeCriteriaFields();
                Prt_Or_Lnd();
            }
            else
            {
                pic_Slider.Visible = false;
                pic_Slider2.Visible = true;
                // AutoHiding is true only during the simulated move, then turned off, so the
                // sample tab opens with the slider in its auto-hide layout.
                AutoHiding = true;
                pic_Slider2_MouseMove(pic_Slider2, new System.Windows.Forms.MouseEventArgs(System.Windows.Forms.MouseButtons.None, 0, 0, 0, 0));
                AutoHiding = false;
                // The sample list takes the same selection as the report list, and its click
                // handler runs so the preview shows that report.
                lstReportSample.SelectedIndex = lstReportRun.SelectedIndex;
                lst_Report_Click(lstReportSample, eventArgs);
            };

            // Buttons are refreshed unless this is a multi-select job with an empty report list.
            if (GlobalValues.PrintJobType != PrintJobType.MultiSelect || (GlobalValues.PrintJobType == PrintJobType.MultiSelect && lstReportRun.Items.Count > 0))
            {
                Set_Buttons();
            }

            // The tab just chosen is stored as the previous tab for later handlers.
            SSTab1PreviousTab = SSTab1.SelectedIndex;
        }

        private void SetFocusToReportList()
        {
            if (SSTab1.SelectedIndex == 0)
            {
                FormManager.Frm_Set_Fcs(lstReportRun);
            }
            else
            {
                FormManager.Frm_Set_Fcs(lstReportSample);
            }
        }
        #endregion

        #region "VScroll~"
        private void VScroll1_Change(int newScrollValue)
        {
            // In the same way as the horizontal scroll, a negated value moves the picture up; a
            // value of 60 sets Top to -60.
            pic_Sample.Top = newScrollValue * -1;
            FormManager.Frm_Set_Fcs(lstReportSample);
        }

        private void VScroll1_Scroll_Renamed(int newScrollValue)
        {
            pic_Sample.Top = newScrollValue * -1;
            FormManager.Frm_Set_Fcs(lstReportSample);
        }
        #endregion
        #endregion
    }
}
