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
    /// Event handlers that the designer of 3-9 Unitary Billing hooks: header text boxes (Text1),
    /// the grid's in-place editor (Text2), the billing basis options, the form's key, drag and
    /// shown events, and the view/history/custom field/template menu items. They follow the
    /// same handlers of the other AR entry screens (3-2 Invoices, 3-6 Clients).
    /// </summary>
    internal partial class Frm3_9 : VbxForm
    {
        #region Text, Label, and Grid Column Constants
        // Layout sizes, as on 3-7 Progress Billing, whose footer this screen shares.
        private int formDesignWidth = (int)(900 * GlobalConstants.dpiFactor);
        private int formDesignMinimumWidth = (int)(800 * GlobalConstants.dpiFactor);
        private int textBoxDesignWidth = (int)(200 * GlobalConstants.dpiFactor);
        private int mediumTextBoxDesignWidth = (int)(125 * GlobalConstants.dpiFactor);
        private int footerFieldMininumSize = (int)(75 * GlobalConstants.dpiFactor);
        private int spaceBeforeColumnTwo = (int)(175 * GlobalConstants.dpiFactor);
        private int spaceBeforeColumnThree = (int)(130 * GlobalConstants.dpiFactor);
        private int spaceBetweenFooterColumns = (int)(118 * GlobalConstants.dpiFactor);
        private int maximumLabelExpansionAmount = (int)(32 * GlobalConstants.dpiFactor);
        #endregion

        #region Functional Variables
        private string LstRcd = string.Empty, GrdCmp = string.Empty, EntDta = string.Empty, bidItem = string.Empty;
        private DropManager _dropMan = new DropManager();
        private List<int> AmountCols = new List<int>();
        private ContextMenuStrip popup = new ContextMenuStrip();
        private Dictionary<GridColumn, int> hiddenColumnsAndWidths = new Dictionary<GridColumn, int>();
        private string formBasicCaption = string.Empty;
        private List<FieldChange> headerHistories = new List<FieldChange>();
        private List<FieldChange> gridHistories = new List<FieldChange>();
        private UserDefinedFields customFields = new UserDefinedFields();
        #endregion

        #region Control arrays
        public ToolStripItem[] Mnu_Pop = new ToolStripItem[1];
        public VbxPictureBox[] Btn_Find = new VbxPictureBox[1];
        public Button[] Btn_Sht = new Button[1];
        public VbxCheckBox[] Check1 = new VbxCheckBox[2];
        public Button[] Btn_Wnd = new Button[1];
        #endregion

        public Frm3_9()
        {
            if (m_vb6FormDefInstance == null && m_InitializingDefInstance)
            {
                m_vb6FormDefInstance = this;
            }
            // The flag is set while the designer code runs so that handlers can ignore events
            // raised during setup.
            isInitializingComponent = true;
            InitializeComponent();
            isInitializingComponent = false;
            InitializeMnu_Pop();
            InitializeBtn_Find();
            InitializeBtn_View();
            InitializeBtn_Gtx();
            InitializeCheck1();
            InitializeBtn_Wnd();
            InitializeBtn_Sht();
            InitializeText1();
        }

        protected override void Dispose(bool Disposing)
        {
            if (Disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(Disposing);
        }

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
                    RecordHistory.ShowFieldHistory(headerHistories, box.DataField, "Unitary Billing", Text1[0].Text, this);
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

        #region Form events
        private void Frm3_9_Shown(System.Object eventSender, System.EventArgs eventArgs)
        {
            CompressTheForm();
            this.Text = FormManager.GetDynamicWindowTitle(formBasicCaption, this.Width, this.Font, this.ControlBox, this.MinimizeBox, this.MaximizeBox);
            _udfMan.IsParentMaximized = (this.WindowState == FormWindowState.Maximized);

            if (_udfMan.IsBoltedEntryScreen && _udfMan.UDFData.Count > 0)
            {
                ShowCustomFieldsScreen(true, true);
            }

            FormManager.Frm_Tmp_Mnu(this, "M3M9");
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

        private void Frm3_9_DragEnter(System.Object sender, DragEventArgs e)
        {
            _dropMan.SetEffect(ref e);
        }

        private void Frm3_9_DragDrop(System.Object sender, DragEventArgs e)
        {
            if (_dropMan.StoreFiles(e))
            {
                // Dropped files count as an unsaved change, so they are saved with the record.
                Changes = -1;
                FormManager.Frm_Load_Attachment_Button(true, this);
            }
        }

        private void Frm3_9_KeyDown(System.Object sender, KeyEventArgs eventArgs)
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

        private void Frm3_9_KeyPress(System.Object sender, KeyPressEventArgs eventArgs)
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
            _dropMan.UpdateParentOwner(MBString.Str_Num_Val(Text1[6].Text), MBString.Str_Num_Val(Text1[0].Text), Text1[4].Text.Trim());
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
            FormManager.Frm_Sve_Tmp(this, "M3M9", _udfMan);
        }

        public void Mnu_Template_Click(System.Object eventSender, System.EventArgs eventArgs)
        {
            GlobalConstants.TmpltFrm = "M3M9";
            FormManager.Frm_Shw_Frm(Common.Templates.DefInstance, 1);
            if (GlobalConstants.DlgTxt.Length > 0)
            {
                FormManager.Frm_Lod_Tmp(this, "M3M9", GlobalConstants.DlgTxt, ref Changes, ref EntDta, _udfMan);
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
            RecordHistory.DisplayRecordHistory(new SortableBindingList<AuditRecord>(recs), "History for Unitary Billing " + Text1[0].Text, this);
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

        /// <summary>
        /// The record must be saved or discarded before security view opens. Cancelling, or a save
        /// that still leaves changes, unchecks the menu item and stays on the record.
        /// </summary>
        private void Mnu_ViewSecurity_Click(Object sender, EventArgs eventArgs)
        {
            DialogResult recordResult = DialogResult.No;
            if (Mnu_ViewSecurity.Checked == true)
            {
                // Field history and security indicators are not shown together, so field history
                // is turned off first.
                if (IsShowingFieldHistory == true)
                {
                    Mnu_ViewFieldHistory.PerformClick();
                }

                if (IsRecordChanged() != RecordStatus.RecordUnchanged)
                {
                    // The record number is read before saving or discarding so the same record can
                    // be displayed again afterward.
                    decimal recordNumber = MBString.Str_Num_Val(Text1[0].Text);
                    char vbBullet = Convert.ToChar(8226);
                    const string message = "This record contains unsaved changes. Do you want to save these changes before viewing security?\n\n   {0} Click Yes to save your changes.\n   {0} Click No to discard your changes.\n   {0} Click Cancel to return to the record without viewing security.";

                    recordResult = (DialogResult)MBMessageBox.mbMsgBox(string.Format(message, vbBullet), 3);

                    if (recordResult == DialogResult.Yes)
                    {
                        Mnu_Save.PerformClick();
                        // A save that did not clear the changes, such as one that failed
                        // validation, aborts the switch.
                        if (IsRecordChanged() != RecordStatus.RecordUnchanged)
                        {
                            Mnu_ViewSecurity.Checked = false;
                            return;
                        }
                        using (Connection connection = DatabaseConnection.singleton.Database.CreateConnection())
                        {
                            Dsp_Rcd(connection, recordNumber);
                        }
                    }
                    else if (recordResult == DialogResult.No)
                    {
                        using (Connection connection = DatabaseConnection.singleton.Database.CreateConnection())
                        {
                            // When changes are discarded on a record that was never saved, there
                            // is nothing to reload, so a new blank record is started. Changes is
                            // zeroed first so starting the new record does not prompt again.
                            if (MiddleMan.RecordExists(connection, ThsFle, recordNumber.ToString(), "recnum"))
                            {
                                Dsp_Rcd(connection, recordNumber);
                            }
                            else
                            {
                                Changes = 0;
                                Mnu_New.PerformClick();
                            }
                        }
                    }
                    else
                    {
                        Mnu_ViewSecurity.Checked = false;
                        return;
                    }
                }
                IsShowingSecurity = true;
                FormManager.SetSecurityIndicators(this, MainMenu1);
                _udfMan.IsShowingSecurity = true;
                // Custom field indicators are updated only for a bolted entry screen whose custom
                // field panel is visible.
                if (_udfMan.IsBoltedEntryScreen && customFields != null && customFields.Visible)
                {
                    customFields.IsShowingSecurity = true;
                    customFields.SetSecurityIndicators();
                }
            }
            else
            {
                IsShowingSecurity = false;
                FormManager.ClearSecurityIndicators(this, MainMenu1);
                _udfMan.IsShowingSecurity = false;
                if (_udfMan.IsBoltedEntryScreen && customFields != null && customFields.Visible)
                {
                    customFields.IsShowingSecurity = false;
                    customFields.ClearSecurityIndicators();
                }
                //only re-display the record if they were displaying a valid record to start with
                if (Text1[0].Enabled == false)
                {
                    using (Connection connection = DatabaseConnection.singleton.Database.CreateConnection())
                    {
                        Dsp_Rcd(connection, MBString.Str_Num_Val(Text1[0].Text));
                    }
                }
                else
                {
                    Mnu_New.PerformClick();
                }


            }


        }

        #region Notes and period menus
        public void Mnu_Notes_Click(System.Object eventSender, System.EventArgs eventArgs)
        {
            // The notes box (Text1[33]) is edited in the notes window; its important note is
            // shown again unless the company hides it after a save.
            string originalNotes = Text1[33].Text;
            FormManager.Frm_Edt_Nte(Text1[33], ref Changes);
            if (!GlobalConstants.HideImportantNotesPopUpOnSave)
                DisplayImportantNote(originalNotes);
            else
                ImportantNotes.Visible = false;
        }

        public void Mnu_Period_Click(System.Object eventSender, System.EventArgs eventArgs)
        {
            GlobalConstants.PmPrd = FrmPrd;
            FormManager.Frm_Act_Prd(this);
        }

        /// <summary>
        /// The grid's pop-up menu (Mnu_Pop) has one item, Display Window Lookup.
        /// </summary>
        public void Mnu_Pop_Click(System.Object eventSender, System.EventArgs eventArgs)
        {
            Grid1.Refresh();
            GlobalConstants.WndSql = "";
            if (Array.IndexOf(Mnu_Pop, eventSender) == 0)
            {
                GridManager.Grd_Wnd(Grid1, Text2, ref Changes);
            }
            GridManager.Grd_Pop_Fcs(TextPop, Text2, Grid1);
        }

        public void Mnu_Print_Click(System.Object eventSender, System.EventArgs eventArgs)
        {
            // Cancel (2) stops; Yes (6) saves first, and printing stops if changes remain.
            switch (FormManager.Frm_Ext_Msg(IsRecordChanged()))
            {
                case 2:
                    return;
                case 6:
                    Mnu_Save_Click(Mnu_Save, eventArgs);
                    if (IsRecordChanged() != 0)
                    {
                        return;
                    }
                    break;
            }
            // The report is tied to this record only when one is loaded (its number box is
            // locked). The menu numbers select this screen's report group.
            if (Text1[0].Enabled == false)
            {
                GlobalConstants.PrtRecNum = "untbll.recnum," + Text1[0].Text;
            }
            GlobalConstants.RptMn1 = 3;
            GlobalConstants.RptMn2 = 9;
            GlobalConstants.RptMn3 = 0;
            FormManager.Frm_Shw_Frm(ReportPrinting.DefInstance, Convert.ToInt32(Modal));
        }

        public void Mnu_Recall_Click(System.Object eventSender, System.EventArgs eventArgs)
        {
            // Unsaved changes are settled as for Print before the last record is shown again.
            switch (FormManager.Frm_Ext_Msg(IsRecordChanged()))
            {
                case 2:
                    return;
                case 6:
                    Mnu_Save_Click(Mnu_Save, eventArgs);
                    if (IsRecordChanged() != 0)
                    {
                        return;
                    }
                    break;
            }
            using (Connection connection = DatabaseConnection.singleton.Database.CreateConnection())
            {
                Dsp_Rcd(connection, FormManager.Frm_Lst_Rcd(ref LstRcd, this));
            }
            FormManager.Frm_Nxt_Tab(this);
        }

        #endregion

        #region Allow direct void of invoice
        /// <summary>
        /// The check is flipped and saved as the company setting M3M9AllowDirectVoid (MscDta, key padded to
        /// 150 and upper-cased), which load and 3-2 Invoices read to allow voiding this screen's
        /// invoices directly. Only supervisors have the item enabled.
        /// </summary>
        private void Mnu_AllowDirectVoidOfInvoice_Click(System.Object eventSender, System.EventArgs eventArgs)
        {
            Mnu_AllowDirectVoidOfInvoice.Checked = !Mnu_AllowDirectVoidOfInvoice.Checked;
            string key = MBString.Str_Pad_Wrd("M3M9AllowDirectVoid", 150, false).ToUpper();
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
            gridHistories = RecordHistory.GetFieldChangesForChildRecords("untlin", recordNumber, headerCreationTime);
            FormManager.SetHistoryFlagForControls(this, headerHistories, Grid1, gridHistories);
        }

        /// <summary>
        /// While a record is loading (formLoading) focus stays on the form. The screen is built
        /// anew when asked (quitOnEscape_CustomFormOverload), for example to show an invalid entry.
        /// </summary>
        private void ShowCustomFieldsScreen(bool formLoading, bool quitOnEscape_CustomFormOverload = false)
        {
            bool forceRedisplay = quitOnEscape_CustomFormOverload;
            _udfMan.SkipSettingFocusToFirstControl = formLoading;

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

        #region Period and important notes
        private void SetPeriodFromDate(Connection connection)
        {
            // The posting period follows the date in Text1[11], as on 3-7 Progress Billing.
            FormManager.SetPostingPeriodFromDate(connection, mbToolBar1, Text1[11].Text);
        }

        /// <summary>
        /// This resets the period only when periods follow dates. It uses the company default
        /// period and the current fiscal year.
        /// </summary>
        private void SetPeriodToCompanyDefault(Connection connection)
        {
            if (GlobalConstants.UsePeriodSetFromDate)
            {
                mbToolBar1.SetPostingPeriodOnButton(BusinessLogic.LedgerProps.DefaultPeriod, BusinessLogic.PeriodHelper.GetCurrentFiscalYear(connection));
            }
        }

        private void ImportantNotes_VisibleChanged(Object eventSender, EventArgs eventArgs)
        {
            // When important notes are closed while they hold focus, focus moves on to the next
            // tab stop instead of being lost.
            if (ImportantNotes.Visible == false && focusOnImportantNotes == true)
            {
                FormManager.Frm_Nxt_Tab(this);
            }
        }

        /// <summary>
        /// The notes panel is hidden when the notes box (Text1[33]) is empty, or when no alert
        /// text comes back for it.
        /// </summary>
        private void DisplayImportantNote(string existingNotes = "")
        {
            if (string.IsNullOrEmpty(Text1[33].Text))
            {
                ImportantNotes.Visible = false;
                return;
            }
            string alertText = MBString.GetImportantNotes(Text1[33].Text, existingNotes);
            if (!string.IsNullOrEmpty(alertText))
            {
                ImportantNotes.SetText(alertText);
            }
            else
            {
                ImportantNotes.Visible = false;
            }
        }
        #endregion

        #region Retention overrides (retention column and its flag column)
        /// <summary>
        /// Writes "Yes" or "No" into the hidden flag column that belongs to a retention amount
        /// column, then sets the cell's overridden display. Only the retention column has a flag
        /// column. For any other column, only the display state changes.
        /// </summary>
        private void SetGridColumnOverridden(int col, int row, bool removeOverride)
        {
            if (col == (int)GridColumn.RetentionAmount)
            {
                Grid1.set_TextMatrix(row, (int)GridColumn.IsRetainageAmountOverridden, removeOverride ? "No" : "Yes");
            }

            // This moves the grid cursor to the cell, because CurrentCellOverridden acts on the
            // current cell. Callers that care about the cursor position must restore it
            // themselves.
            Grid1.Row = row;
            Grid1.Col = col;
            Grid1.CurrentCellOverridden = !removeOverride;
        }

        /// <summary>
        /// Any flag text that starts with "Y", in any case, counts as overridden. Both "Yes" and
        /// "y" match.
        /// </summary>
        private bool IsGridColumnOverridden(int col, int row)
        {
            bool returnValue = false;

            if (col == (int)GridColumn.RetentionAmount && Grid1.get_TextMatrix(row, (int)GridColumn.IsRetainageAmountOverridden).ToUpper().StartsWith("Y"))
            {
                returnValue = true;
            }

            return returnValue;
        }

        /// <summary>
        /// Reapplies the overridden display to the retention column on every row from the flag
        /// columns. With clearGrid set, it walks every row except the header. Otherwise it stops at
        /// the last row found by Fnd_Lst.
        /// </summary>
        private void DisplayGridCellOverride(bool clearGrid)
        {
            int GrdCol = Grid1.Col;
            int GrdRow = Grid1.Row;

            // Redraw is switched off because the loop moves the cursor over every row. The cursor
            // and redraw are restored at the end.
            Grid1.Redraw = false;

            int lastRow = 0;
            if (clearGrid == true)
            {
                lastRow = Grid1.Rows - 1;
            }
            else
            {
                lastRow = GridManager.Fnd_Lst(Grid1);
            }

            // Row 0 is the header row, so the loop starts at row 1.
            for (int CntrLp = 1; CntrLp <= lastRow; CntrLp++)
            {
                Grid1.Row = CntrLp;
                Grid1.Col = (int)GridColumn.RetentionAmount;
                Grid1.CurrentCellOverridden = Grid1.get_TextMatrix(CntrLp, (int)GridColumn.IsRetainageAmountOverridden).ToUpper().StartsWith("Y");
            }

            Grid1.Row = GrdRow;
            Grid1.Col = GrdCol;
            Grid1.Redraw = true;
        }

        /// <summary>
        /// Flags the retention cells in the current selection as overridden, after the user
        /// confirms. When isDeleting is true, it instead clears the override on cells that already
        /// have one.
        /// </summary>
        private void SetOverriddenGridCells(bool isDeleting)
        {
            bool askedQuestion = false;
            bool abortOverride = false;

            int firstColumn = Grid1.Col;
            int lastColumn = Grid1.ColSel;
            int firstRow = Grid1.Row;
            int lastRow = Grid1.RowSel;

            // The corners are normalized so the loops below always run from the low index to the
            // high index. For example, Col 12 with ColSel 10 gives a loop from 10 to 12.
            if (Grid1.ColSel < Grid1.Col)
            {
                firstColumn = Grid1.ColSel;
                lastColumn = Grid1.Col;
            }

            if (Grid1.RowSel < Grid1.Row)
            {
                firstRow = Grid1.RowSel;
                lastRow = Grid1.Row;
            }

            // the selection must take in the retention column
            if (firstColumn <= (int)GridColumn.RetentionAmount && lastColumn >= (int)GridColumn.RetentionAmount)
            {
                // The cursor and selection are saved in their original orientation so they can be
                // restored exactly, even if the user dragged upward or leftward.
                int gridRow = Grid1.Row;
                int gridRowSel = Grid1.RowSel;
                int gridColumn = Grid1.Col;
                int gridColumnSel = Grid1.ColSel;
                bool resultDisplayed = false;

                for (int col = firstColumn; col <= lastColumn; col++)
                {
                    if (col == (int)GridColumn.RetentionAmount)
                    {
                        for (int row = firstRow; row <= lastRow; row++)
                        {
                            //if it is already overridden, just let the existing or deleted result stand
                            if (IsGridColumnOverridden(col, row) == false)
                            {
                                // The user is asked only once for the whole selection. The answer
                                // given for the first cell that is not overridden applies to every
                                // later cell in the same pass.
                                if (askedQuestion == false)
                                {
                                    string overrideMessage = string.Empty;
                                    // The singular wording is used only when exactly one cell is
                                    // selected. Any larger range uses the plural wording.
                                    if (firstColumn == lastColumn && firstRow == lastRow)
                                    {
                                        overrideMessage = "Reminder: You are overriding a calculated amount. The program will no longer automatically compute the value for this grid cell.\n\nIf you later change your mind, press Delete to remove the override and resume having the amount calculated.\n\nDo you want to continue?";
                                    }
                                    else
                                    {
                                        overrideMessage = "Reminder: You are overriding calculated amounts. The program will no longer automatically compute the values for these grid cells.\n\nIf you later change your mind, press Delete to remove the overrides and resume having the amounts calculated.\n\nDo you want to continue?";
                                    }

                                    if (MBMessageBox.mbMsgBox(overrideMessage, 4) == MBMessageBox.mbYes)
                                    {
                                        SetGridColumnOverridden(col, row, false);
                                        resultDisplayed = true;
                                    }
                                    else
                                    {
                                        abortOverride = true;
                                        //put back the original value
                                        if (row == firstRow)
                                        {
                                            Grid1.set_TextMatrix(row, col, EntDta);
                                        }

                                    }
                                }
                                else
                                {
                                    //if they chose not to override, clear the cell or we will set the override flag unknowingly
                                    if (abortOverride == true)
                                    {
                                        Grid1.set_TextMatrix(row, col, string.Empty);
                                    }
                                    else
                                    {
                                        SetGridColumnOverridden(col, row, false);
                                        resultDisplayed = true;
                                    }
                                }
                                // This is set after the first cell that is not overridden, whether
                                // the user accepted or declined, so the prompt never appears twice
                                // in one pass.
                                askedQuestion = true;
                            }
                            else if (isDeleting)
                            {
                                SetGridColumnOverridden(col, row, true);
                                resultDisplayed = true;
                            }
                        }
                    }
                }
                // SetGridColumnOverridden moves the current cell. The original cursor and
                // selection are restored only when at least one cell was flagged or unflagged.
                if (resultDisplayed == true)
                {
                    Grid1.Row = gridRow;
                    Grid1.Col = gridColumn;
                    Grid1.RowSel = gridRowSel;
                    Grid1.ColSel = gridColumnSel;
                }
            }
        }

        /// <summary>
        /// After an override is set or removed, each row in the range that is not overridden gets
        /// its retention again as the line percentage of the total billed to date, rounded to
        /// cents (as the line calculation does; zero shows blank), and the totals are rebuilt.
        /// </summary>
        private void RecalculateRetention(int firstRow, int lastRow)
        {
            int fromRow = Math.Min(firstRow, lastRow);
            int toRow = Math.Max(firstRow, lastRow);
            using (Connection connection = DatabaseConnection.singleton.Database.CreateConnection())
            {
                for (int row = fromRow; row <= toRow; row++)
                {
                    if (!IsGridColumnOverridden((int)GridColumn.RetentionAmount, row))
                    {
                        decimal retention = Math.Round(MBString.Str_Num_Val(Grid1.get_TextMatrix(row, (int)GridColumn.RetentionPercentage)) * MBString.Str_Num_Val(Grid1.get_TextMatrix(row, (int)GridColumn.TotalAmount)) / 100, 2, MidpointRounding.AwayFromZero);
                        Grid1.set_TextMatrix(row, (int)GridColumn.RetentionAmount, retention != 0 ? MBString.Str_Fmt_Cur(retention) : string.Empty);
                    }
                }
                Clc_Ttl(connection);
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
            // Unit price (5) through retention amount (21): the columns the line calculation reads.
            for (int col = (int)GridColumn.UnitPrice; col <= (int)GridColumn.RetentionAmount; col++)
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
        /// provincial tax boxes (Text1[47] untbll.pstsbj, Text1[48] untbll.pstamt) say QST
        /// there and PST elsewhere, as on 3-2 Invoices.
        /// </summary>
        private void SetPSTLabelsForQuebec(string province)
        {
            if (province.ToUpper() == "QC")
            {
                Grid1.set_TextMatrix(0, (int)GridColumn.IsSubjectToPST, "Subject to QST");
                Grid1.set_TextMatrix(0, (int)GridColumn.PSTAmount, "QST Amount");
                Text1[47].UpdateDynamicLabel("QST Taxable", Text1[47].ForeColor);
                Text1[48].UpdateDynamicLabel("QST", Text1[48].ForeColor);
            }
            else
            {
                Grid1.set_TextMatrix(0, (int)GridColumn.IsSubjectToPST, "Subject to PST");
                Grid1.set_TextMatrix(0, (int)GridColumn.PSTAmount, "PST Amount");
                Text1[47].UpdateDynamicLabel("PST Taxable", Text1[47].ForeColor);
                Text1[48].UpdateDynamicLabel("PST", Text1[48].ForeColor);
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
