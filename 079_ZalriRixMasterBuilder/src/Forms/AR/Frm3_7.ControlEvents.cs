using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using NorveTor.SQL;
using NorveTor.SQL.Exceptions;
using ZalriRix.DataAccess;
using ZalriRix.Messaging;
using ZalriRix.StringUtilities;
using ZalriRix.MasterBuilder.CodePort.Controls;
using ZalriRix.MasterBuilder.UIManagement;
using ZalriRix.MasterBuilder.Forms.Common;

namespace ZalriRix.MasterBuilder.Forms.AR
{
    /// <summary>
    /// Event handlers that the designer of 3-7 Progress Billing hooks: header text boxes (Text1),
    /// the grid's in-place editor (Text2), the billing basis options, the form's key, drag and
    /// shown events, and the view/history/custom field/template menu items. They follow the
    /// same handlers of the other AR entry screens (3-2 Invoices, 3-6 Clients).
    /// </summary>
    internal partial class Frm3_7 : VbxForm
    {
        /// <summary>
        /// Values that IsRecordChanged returns.
        /// </summary>
        private static class RecordStatus
        {
            public const int RecordUnchanged = 0;
        }

        /// <summary>
        /// Returns -1 when the header, grid or user-defined fields have pending edits, and 0 when
        /// there are none.
        /// </summary>
        private int IsRecordChanged()
        {
            if (Changes != 0 || _udfMan.Changes)
            {
                return -1;
            }
            return 0;
        }

        #region Text1
        private void Text1_Enter(System.Object eventSender, System.EventArgs eventArgs)
        {
            LstFcs = 0;
            FormManager.Frm_Txt_Gfc(ref Changes, Text1[Array.IndexOf(Text1, eventSender)]);
        }

        private void Text1_KeyDown(System.Object eventSender, System.Windows.Forms.KeyEventArgs eventArgs)
        {
            int KeyCode = (int)eventArgs.KeyCode;
            // KeyData carries the modifiers above bit 16, so this gives the VB shift mask.
            int Shift = (int)eventArgs.KeyData / 0x10000;

            if (IsShowingFieldHistory)
            {
                VbxTextBox box = (VbxTextBox)eventSender;
                if (box.HasChangeHistory && eventArgs.KeyCode == Keys.F12)
                {
                    RecordHistory.ShowFieldHistory(headerHistories, box.DataField, "Progress Billing", Text1[0].Text, this);
                }
                eventArgs.Handled = true;
                return;
            }
            // In security view only F7 reaches the shared key handler.
            if (IsShowingSecurity && eventArgs.KeyCode != Keys.F7)
            {
                eventArgs.Handled = true;
                return;
            }
            LstFcs = 0;
            FormManager.Frm_Key_Dwn(Text1[Array.IndexOf(Text1, eventSender)], KeyCode, Shift, ref Changes);
            if (IsShowingSecurity)
            {
                FormManager.UpdateSecurityIndicator(Text1[Array.IndexOf(Text1, eventSender)]);
            }
        }

        private void Text1_KeyPress(System.Object eventSender, System.Windows.Forms.KeyPressEventArgs eventArgs)
        {
            int KeyAscii = eventArgs.KeyChar;
            FormManager.Frm_Txt_Lng(ref Changes, ref KeyAscii, Text1[Array.IndexOf(Text1, eventSender)]);
            // The shared handler sets KeyAscii to 0 to reject a character.
            if (KeyAscii == 0)
            {
                eventArgs.Handled = true;
            }
            eventArgs.KeyChar = Convert.ToChar(KeyAscii);
        }

        private void Text1_Leave(System.Object eventSender, System.EventArgs eventArgs)
        {
            // LstFcs of -1 skips this leave once.
            if (LstFcs == -1)
            {
                LstFcs = 0;
                return;
            }
            if (LstFcs == 0)
            {
                int Index = Array.IndexOf(Text1, eventSender);
                FormManager.Frm_Txt_Lfc(Text1[Index]);
                // The record is looked up only while this form is the active one.
                if (Form.ActiveForm != null && Text1[Index].FindForm().Text == Form.ActiveForm.Text)
                {
                    if (Index == 0 && MBString.Str_Num_Val(Text1[0].Text) > 0 && Text1[0].Enabled)
                    {
                        using (Connection connection = DatabaseConnection.singleton.Database.CreateConnection())
                        {
                            Dsp_Rcd(connection, MBString.Str_Num_Val(Text1[0].Text));
                        }
                    }
                }
            }
        }

        private void Text1_TextChanged(System.Object eventSender, System.EventArgs eventArgs)
        {
            // Edits are counted by the key handlers (Frm_Txt_Lng, Frm_Key_Dwn); a text box of this
            // screen does nothing more when its text changes.
        }
        #endregion

        #region Text2 (grid editor)
        private void Text2_TextChanged(System.Object eventSender, System.EventArgs eventArgs)
        {
            // Keeps the grid cell in step with the in-place editor text.
            GridManager.Grd_Tbc(Grid1, Text2);
        }

        private void Text2_Enter(System.Object eventSender, System.EventArgs eventArgs)
        {
            GridManager.Grd_Fcs(Grid1, Text2);
        }

        private void Text2_KeyDown(System.Object eventSender, System.Windows.Forms.KeyEventArgs eventArgs)
        {
            int KeyCode = (int)eventArgs.KeyCode;
            GridManager.Grt_Dwn(Grid1, Text2, KeyCode, ref Changes);
        }

        private void Text2_KeyPress(System.Object eventSender, System.Windows.Forms.KeyPressEventArgs eventArgs)
        {
            using (Connection connection = DatabaseConnection.singleton.Database.CreateConnection())
            {
                int KeyAscii = eventArgs.KeyChar;
                GridManager.Grd_Prt(connection, Grid1, Text2, ref Changes, ref KeyAscii);
                if (KeyAscii == 0)
                {
                    eventArgs.Handled = true;
                }
                eventArgs.KeyChar = Convert.ToChar(KeyAscii);
            }
        }

        /// <summary>
        /// The cell-leave handlers run only when this form is active, so focus moving to another
        /// window doesn't commit the grid edit.
        /// </summary>
        private void Text2_Leave(System.Object eventSender, System.EventArgs eventArgs)
        {
            if (Form.ActiveForm != null && this.Text == Form.ActiveForm.Text)
            {
                Grid1_LeaveCellSpecial(Grid1, eventArgs);
                Grid1_LeaveCell(Grid1, eventArgs);
            }
            GridManager.Grt_Lfc(Text2, Grid1, Btn_Gtx[1]);
            Text2.Visible = false;
        }

        private void Text2_MouseDown(System.Object eventSender, MouseEventArgs eventArgs)
        {
            // MouseButtons.Left is 0x100000, giving 1; Right is 0x200000, giving 2.
            int Button = (int)eventArgs.Button / 0x100000;
            GridManager.Grt_Mse_Dwn(Button, Mnu_PopUp, Text2, Grid1, this, string.Empty, ref TextPop);
        }
        #endregion

        #region Option1 (billing basis)
        private void Option1_CheckedChanged(System.Object eventSender, System.EventArgs eventArgs)
        {
            if (isInitializingComponent)
            {
                return;
            }
            // An option that becomes checked marks the record as changed.
            if (((RadioButton)eventSender).Checked)
            {
                Changes = -1;
            }
        }

        private void Option1_KeyPress(System.Object eventSender, System.Windows.Forms.KeyPressEventArgs eventArgs)
        {
            int KeyAscii = eventArgs.KeyChar;
            FormManager.Frm_Cmb_Prs(ref KeyAscii);
            if (KeyAscii == 0)
            {
                eventArgs.Handled = true;
            }
            eventArgs.KeyChar = Convert.ToChar(KeyAscii);
        }
        #endregion

        #region Form events
        private void Frm3_7_Shown(System.Object eventSender, System.EventArgs eventArgs)
        {
            CompressTheForm();
            this.Text = FormManager.GetDynamicWindowTitle(formBasicCaption, this.Width, this.Font, this.ControlBox, this.MinimizeBox, this.MaximizeBox);
            _udfMan.IsParentMaximized = (this.WindowState == FormWindowState.Maximized);

            if (_udfMan.IsBoltedEntryScreen && _udfMan.UDFData.Count > 0)
            {
                ShowCustomFieldsScreen(true, true);
            }

            FormManager.Frm_Tmp_Mnu(this, "M3M7");
            // A record number handed over through DlgDrl is shown once, then cleared.
            if (MBString.Str_Num_Val(GlobalConstants.DlgDrl) > 0)
            {
                using (Connection connection = DatabaseConnection.singleton.Database.CreateConnection())
                {
                    Dsp_Rcd(connection, MBString.Str_Num_Val(GlobalConstants.DlgDrl));
                }
                GlobalConstants.DlgDrl = "";
            }
        }

        private void Frm3_7_DragEnter(System.Object sender, DragEventArgs e)
        {
            _dropMan.SetEffect(ref e);
        }

        private void Frm3_7_DragDrop(System.Object sender, DragEventArgs e)
        {
            if (_dropMan.StoreFiles(e))
            {
                // Dropped files count as an unsaved change, so they are saved with the record.
                Changes = -1;
                FormManager.Frm_Load_Attachment_Button(true, this);
            }
        }

        private void Frm3_7_KeyDown(System.Object sender, KeyEventArgs eventArgs)
        {
            if (eventArgs.KeyCode == Keys.Space)
            {
                eventArgs.Handled = BlockKeyEntry(sender, (ushort)eventArgs.KeyCode, false);
            }
            if (!eventArgs.Handled)
            {
                FormManager.DataControlHotKeyProcessor(this, mbToolBar1, eventArgs, ref isDisplayingRecord);
            }
        }

        private void Frm3_7_KeyPress(System.Object sender, KeyPressEventArgs eventArgs)
        {
            eventArgs.Handled = BlockKeyEntry(sender, (int)Keys.None, true);
        }

        /// <summary>
        /// Returns true to swallow the key in history or security view. The record number box stays
        /// usable, and F12 (history) or F7 (security) still reach their handlers.
        /// </summary>
        private bool BlockKeyEntry(object sender, int KeyAscii, bool showMessage)
        {
            if (IsShowingFieldHistory && ActiveControl != Text1[0] && KeyAscii != 123)
            {
                if (showMessage && MBMessageBox.mbMsgBox(RecordHistory.InViewHistoryModeReminderMessageText, (int)MessageBoxButtons.YesNo) == (int)DialogResult.Yes)
                {
                    Mnu_ViewFieldHistory.PerformClick();
                }
                return true;
            }
            if (IsShowingSecurity && ActiveControl != Text1[0] && KeyAscii != 118)
            {
                if (showMessage && MBMessageBox.mbMsgBox("Reminder: Entry cannot be done while viewing security.\n\nDo you want to exit this mode and return to normal entry mode?", (int)MessageBoxButtons.YesNo) == (int)DialogResult.Yes)
                {
                    Mnu_ViewSecurity.PerformClick();
                }
                return true;
            }
            return false;
        }
        #endregion

        #region Menu events
        private void Mnu_Attachments_Click(System.Object sender, EventArgs e)
        {
            _dropMan.UpdateParentOwner(MBString.Str_Num_Val(Text1[7].Text), MBString.Str_Num_Val(Text1[0].Text), Text1[4].Text.Trim());
            Common.Attachments.DefInstance.SetDropManager(_dropMan);
            FormManager.Frm_Shw_Frm(Common.Attachments.DefInstance, 1);
            if (_dropMan.Changes)
            {
                Changes = -1;
            }
            FormManager.Frm_Load_Attachment_Button(_dropMan.HasUndeletedItems(), this);
        }

        private void Mnu_UserDefinedFields_Click(System.Object sender, EventArgs e)
        {
            ShowCustomFieldsScreen(false, true);
        }

        public void Mnu_Undo_Click(System.Object eventSender, System.EventArgs eventArgs)
        {
            // In the grid editor the grid undoes the cell; elsewhere the text box gets Ctrl+Z.
            if (this.ActiveControl != null && this.ActiveControl.Name.ToUpper() == "TEXT2")
            {
                GridManager.Grd_Ctl(Grid1, Text2, 90, 2);
            }
            else
            {
                SendKeys.Send("^Z");
            }
        }

        public void Mnu_SaveTmpl_Click(System.Object eventSender, System.EventArgs eventArgs)
        {
            FormManager.Frm_Sve_Tmp(this, "M3M7", _udfMan);
        }

        public void Mnu_Template_Click(System.Object eventSender, System.EventArgs eventArgs)
        {
            GlobalConstants.TmpltFrm = "M3M7";
            FormManager.Frm_Shw_Frm(Common.Templates.DefInstance, 1);
            if (GlobalConstants.DlgTxt.Length > 0)
            {
                FormManager.Frm_Lod_Tmp(this, "M3M7", GlobalConstants.DlgTxt, ref Changes, ref EntDta, _udfMan);
                DisplayImportantNote("");
                if (_udfMan.IsBoltedEntryScreen && _udfMan.UDFData.Count > 0)
                {
                    ShowCustomFieldsScreen(true, false);
                }
            }
            if (GlobalConstants.NumTmpl == 0)
            {
                Mnu_Template.Enabled = false;
            }
        }

        private void Mnu_ViewRecordHistory_Click(System.Object sender, System.EventArgs e)
        {
            decimal recordNumber = MBString.Str_Num_Val(Text1[0].Text);
            // Header and line changes are read with the same key and shown in one sortable list.
            List<AuditRecord> recs = RecordHistory.GetCompleteHistoryForRecord(ThsFle, recordNumber);
            foreach (string childTable in DataDefs.GetChildTables(ThsFle))
            {
                recs.AddRange(RecordHistory.GetCompleteHistoryForRecord(childTable, recordNumber));
            }
            RecordHistory.DisplayRecordHistory(new SortableBindingList<AuditRecord>(recs), "History for Progress Billing " + Text1[0].Text, this);
        }

        private void Mnu_ViewFieldHistory_Click(System.Object sender, System.EventArgs e)
        {
            // Checked already holds the new state, so true means the view is being turned on.
            if (Mnu_ViewFieldHistory.Checked)
            {
                // Field history and security view are not shown together.
                if (IsShowingSecurity)
                {
                    Mnu_ViewSecurity.PerformClick();
                }
                if (IsRecordChanged() != RecordStatus.RecordUnchanged)
                {
                    DialogResult dlgRes = (DialogResult)MBMessageBox.mbMsgBox(RecordHistory.UnsavedChangesMessageText, (int)MessageBoxButtons.YesNoCancel);
                    if (dlgRes == DialogResult.Yes)
                    {
                        decimal recNum = MBString.Str_Num_Val(Text1[0].Text);
                        Mnu_Save.PerformClick();
                        if (IsRecordChanged() != RecordStatus.RecordUnchanged)
                        {
                            Mnu_ViewFieldHistory.Checked = false;
                            return;
                        }
                        Mnu_ViewFieldHistory.Checked = true;
                        using (Connection connection = DatabaseConnection.singleton.Database.CreateConnection())
                        {
                            Dsp_Rcd(connection, recNum);
                        }
                    }
                    else if (dlgRes == DialogResult.No)
                    {
                        using (Connection connection = DatabaseConnection.singleton.Database.CreateConnection())
                        {
                            Dsp_Rcd(connection, MBString.Str_Num_Val(Text1[0].Text));
                        }
                    }
                    else
                    {
                        Mnu_ViewFieldHistory.Checked = false;
                        return;
                    }
                }
                IsShowingFieldHistory = true;
                SetFieldHistoryIndicators();
                _udfMan.IsShowingFieldHistory = true;
                if (_udfMan.IsBoltedEntryScreen && customFields != null && customFields.Visible)
                {
                    customFields.IsShowingFieldHistory = true;
                    customFields.SetFieldHistoryIndicators();
                }
            }
            else
            {
                IsShowingFieldHistory = false;
                _udfMan.IsShowingFieldHistory = false;
                if (_udfMan.IsBoltedEntryScreen && customFields != null && customFields.Visible)
                {
                    customFields.IsShowingFieldHistory = false;
                }
                // Re-displaying the record clears the history indicators.
                using (Connection connection = DatabaseConnection.singleton.Database.CreateConnection())
                {
                    Dsp_Rcd(connection, MBString.Str_Num_Val(Text1[0].Text));
                }
            }
        }
        #endregion

        #region Allow direct void of invoice
        /// <summary>
        /// The check is flipped and saved as the company setting M3M7AllowDirectVoid (MscDta, key padded to
        /// 150 and upper-cased), which load and 3-2 Invoices read to allow voiding this screen's
        /// invoices directly. Only supervisors have the item enabled.
        /// </summary>
        private void Mnu_AllowDirectVoidOfInvoice_Click(System.Object eventSender, System.EventArgs eventArgs)
        {
            Mnu_AllowDirectVoidOfInvoice.Checked = !Mnu_AllowDirectVoidOfInvoice.Checked;
            string key = MBString.Str_Pad_Wrd("M3M7AllowDirectVoid", 150, false).ToUpper();
            using (Connection connection = DatabaseConnection.singleton.Database.CreateConnection())
            {
                try
                {
                    using (Transaction transaction = connection.BeginTransaction())
                    {
                        MiddleMan.IsUpdatedRecord(transaction, "MscDta", "dtalin", Mnu_AllowDirectVoidOfInvoice.Checked.ToString(), key, "dtanme");
                        transaction.Commit();
                    }
                }
                catch (SQLException exception)
                {
                    Sage.Diagnostics.Log.Exception(exception, String.Empty, String.Empty);
                    UserMessages.MessageStrings.ShowSQLErrorMessage(exception.Message);
                }
            }
        }
        #endregion

        #region History and custom fields
        private void SetFieldHistoryIndicators()
        {
            decimal recordNumber = MBString.Str_Num_Val(Text1[0].Text);
            DateTime headerCreationTime;
            headerHistories = RecordHistory.GetFieldChangesForRecord(ThsFle, recordNumber, out headerCreationTime);
            _udfMan.ParentRecordCreationTime = headerCreationTime;
            // Line changes from the header's creation onward are flagged in the grid.
            gridHistories = RecordHistory.GetFieldChangesForChildRecords("aialin", recordNumber, headerCreationTime);
            FormManager.SetHistoryFlagForControls(this, headerHistories, Grid1, gridHistories);
        }

        private void ShowCustomFieldsScreen(bool skipCustomFieldsEntryFocus, bool forceRedisplay)
        {
            _udfMan.SkipSettingFocusToFirstControl = skipCustomFieldsEntryFocus;

            if (_udfMan.UDFData.Count == 0)
            {
                _udfMan.Populate(ThsFle, MBString.Str_Num_Val(Text1[0].Text));
            }

            if (_udfMan.UDFData.Count == 0)
            {
                // No custom fields defined yet: a supervisor may define one.
                if (BusinessLogic.Security.IsCurrentUserSupervisor)
                {
                    Common.UserDefinedFieldProperties.DefInstance.IsNewUDF = true;
                    Common.UserDefinedFieldProperties.DefInstance.SetUDFManager(_udfMan, string.Empty);
                    FormManager.Frm_Shw_Frm(Common.UserDefinedFieldProperties.DefInstance, 1);
                    _udfMan.Changes = false;
                }
                else
                {
                    MBMessageBox.mbMsgBox(_udfMan.GetBlockedSecurityMessage());
                }
            }
            else
            {
                _udfMan.IsShowingFieldHistory = IsShowingFieldHistory;
                _udfMan.IsShowingSecurity = IsShowingSecurity;
                _udfMan.IsParentModal = Modal;

                if (_udfMan.IsBoltedEntryScreen)
                {
                    if (customFields != null && customFields.Visible && !forceRedisplay)
                    {
                        customFields.PopulateEntries();
                    }
                    else
                    {
                        if (customFields != null)
                        {
                            customFields.Close();
                        }
                        customFields = new UserDefinedFields();
                        customFields.SetUDFManager(_udfMan);
                        customFields.Show(this);
                    }
                    this.Focus();
                }
                else
                {
                    Common.UserDefinedFields.DefInstance.SetUDFManager(_udfMan);
                    FormManager.Frm_Shw_Frm(Common.UserDefinedFields.DefInstance, 1);
                }
            }
        }

        private void RefreshCustomFields()
        {
            // Custom field values are loaded once per record, then linked to the record shown.
            if (_udfMan.UDFData.Count == 0)
            {
                _udfMan.Populate(ThsFle, MBString.Str_Num_Val(Text1[0].Text));
            }
            if (_udfMan.UDFData.Count > 0)
            {
                _udfMan.UpdateParentRecord(MBString.Str_Num_Val(Text1[0].Text));
            }
        }
        #endregion

        #region Menu item key handlers
        private void AddMenuItemHandlers(ToolStripMenuItem menuItem)
        {
            for (int i = 0; i < menuItem.DropDownItems.Count; i++)
            {
                if (menuItem.DropDownItems[i] is ToolStripMenuItem item)
                {
                    if (item.DropDownItems.Count > 0)
                    {
                        AddMenuItemHandlers(item);
                    }
                    else if (item.Tag != null)
                    {
                        menuItem.DropDown.KeyDown -= new KeyEventHandler(DropDownItem_KeyDown);
                        menuItem.DropDown.KeyDown += new KeyEventHandler(DropDownItem_KeyDown);
                    }
                }
            }
        }

        private void RemoveMenuItemHandlers(ToolStripMenuItem menuItem)
        {
            for (int i = 0; i < menuItem.DropDownItems.Count; i++)
            {
                if (menuItem.DropDownItems[i] is ToolStripMenuItem item)
                {
                    if (item.DropDownItems.Count > 0)
                    {
                        RemoveMenuItemHandlers(item);
                    }
                    else if (item.Tag != null)
                    {
                        menuItem.DropDown.KeyDown -= new KeyEventHandler(DropDownItem_KeyDown);
                    }
                }
            }
        }

        /// <summary>
        /// F7 on a tagged menu item sets its security; the indicator is refreshed only while the
        /// security view is on.
        /// </summary>
        private void DropDownItem_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.F7)
            {
                ToolStripDropDownMenu menuItem = (ToolStripDropDownMenu)sender;
                FormManager.SetOptionSecurity(menuItem);
                if (IsShowingSecurity)
                {
                    FormManager.UpdateSecurityIndicatorForMenuItem(this, menuItem);
                }
            }
        }
        #endregion

        #region Grid checks
        /// <summary>
        /// Lists the grid columns whose values the line calculation reads and whose totals are
        /// compared to see whether the grid changed since it was calculated.
        /// </summary>
        private void PopulateAmountColumnList()
        {
            AmountCols.Clear();
            // Scheduled (5) through total retention (19): the columns the line calculation reads.
            for (int col = (int)GridColumn.Scheduled; col <= (int)GridColumn.TotalRetention; col++)
            {
                AmountCols.Add(col);
            }
        }

        /// <summary>
        /// True when any line has a retention rate other than zero.
        /// </summary>
        private bool GridHasRetention(GridManager.GridColumnValues values)
        {
            return values.GridValues.Any(value => MBString.Str_Num_Val(value.CellText) != 0);
        }

        /// <summary>
        /// True when any line is marked taxable (Yes).
        /// </summary>
        private bool GridHasTaxableYes(GridManager.GridColumnValues values)
        {
            return values.GridValues.Any(value => value.CellText.Trim().ToUpper().StartsWith("Y"));
        }
        #endregion

        #region Sales tax column visibility
        private void SetPstTaxColumnsVisible(bool visible)
        {
            SetColumnVisibility(new List<GridColumn>() { GridColumn.IsSubjectToPST, GridColumn.PSTAmount }, visible);
        }

        private void SetGstTaxColumnsVisible(bool visible)
        {
            SetColumnVisibility(new List<GridColumn>() { GridColumn.IsSubjectToGST, GridColumn.GSTAmount }, visible);
        }

        private void SetHstTaxColumnsVisible(bool visible)
        {
            SetColumnVisibility(new List<GridColumn>() { GridColumn.IsSubjectToHST, GridColumn.HSTAmount }, visible);
        }

        /// <summary>
        /// In Quebec the provincial tax is QST: the grid headings and the footer labels of the
        /// provincial tax boxes (Text1[53] aiafrm.pstsbj, Text1[54] aiafrm.pstamt) say QST
        /// there and PST elsewhere, as on 3-2 Invoices.
        /// </summary>
        private void SetPSTLabelsForQuebec(string province)
        {
            if (province.ToUpper() == "QC")
            {
                Grid1.set_TextMatrix(0, (int)GridColumn.IsSubjectToPST, "Subject to QST");
                Grid1.set_TextMatrix(0, (int)GridColumn.PSTAmount, "QST Amount");
                Text1[53].UpdateDynamicLabel("QST Taxable", Text1[53].ForeColor);
                Text1[54].UpdateDynamicLabel("QST", Text1[54].ForeColor);
            }
            else
            {
                Grid1.set_TextMatrix(0, (int)GridColumn.IsSubjectToPST, "Subject to PST");
                Grid1.set_TextMatrix(0, (int)GridColumn.PSTAmount, "PST Amount");
                Text1[53].UpdateDynamicLabel("PST Taxable", Text1[53].ForeColor);
                Text1[54].UpdateDynamicLabel("PST", Text1[54].ForeColor);
            }
        }

        /// <summary>
        /// Hiding a column keeps its width in hiddenColumnsAndWidths, so showing it again restores
        /// that width; the saved grid view gets -1 for a hidden column.
        /// </summary>
        private void SetColumnVisibility(List<GridColumn> columns, bool visible)
        {
            foreach (GridColumn column in columns)
            {
                if (visible)
                {
                    if (hiddenColumnsAndWidths.ContainsKey(column))
                    {
                        int columnWidth = hiddenColumnsAndWidths[column];
                        Grid1.set_ColWidth((int)column, columnWidth);
                        Grid1.UserTag1 = GridManager.Grd_View_Upd(Grid1, ((int)column).ToString(), columnWidth.ToString());
                        hiddenColumnsAndWidths.Remove(column);
                    }
                }
                else if (!hiddenColumnsAndWidths.ContainsKey(column))
                {
                    hiddenColumnsAndWidths[column] = Grid1.get_ColWidth((int)column);
                    Grid1.set_ColWidth((int)column, 0);
                    Grid1.UserTag1 = GridManager.Grd_View_Upd(Grid1, ((int)column).ToString(), "-1");
                }
            }
        }
        #endregion
    }
}
