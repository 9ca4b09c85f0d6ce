/*
 * Gives the subcontract record form ("subcon" header, "sbcnln" lines) its custom-fields screen,
 * its important-notes panel and two read-only viewing modes: field history and security. Toggling
 * either mode from its menu item first settles unsaved edits: Yes saves, No reloads or starts a
 * new record, Cancel unchecks the menu and stops. Only then is the mode flag set on the form, on
 * _udfMan and on a visible bolted customFields window. The two modes are exclusive: turning one on
 * clicks the other's menu item to leave it first. While a mode is on, BlockKeyEntry swallows
 * typing outside the record-number box. The DefInstance property and constructor keep one shared
 * default form instance.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;
using Sage.Diagnostics;
using NorveTor.ORM;
using NorveTor.SQL;
using ZalriRix.BusinessLogic;
using ZalriRix.BusinessObjects;
using ZalriRix.DataAccess;
using ZalriRix.DateUtilities;
using ZalriRix.MasterBuilder.CodePort.Controls;
using ZalriRix.MasterBuilder.Foundation;
using ZalriRix.MasterBuilder.Forms.Common;
using ZalriRix.MasterBuilder.Forms.ProjectManagement;
using ZalriRix.MasterBuilder.UIManagement;
using ZalriRix.Messaging;
using ZalriRix.NumberUtilities;
using ZalriRix.StringUtilities;

namespace ZalriRix.MasterBuilder.Forms.ProjectManagement
{
    internal partial class Frm6_7_1 : VbxForm
    {
        #region Variables used by Code Port

        #region Variables

        /// <summary>
        /// Table name passed to _udfMan.Populate and to MiddleMan.RecordExists when edits are
        /// discarded before viewing security.
        /// </summary>
        private string ThsFle = string.Empty;
        private string LstRcd = string.Empty;
        private string QryFil = string.Empty;
        private string CpyTxt = string.Empty;
        private string EntDta = string.Empty;
        private string VndCstCde = string.Empty;
        private string formBasicCaption = string.Empty;

        // CodePort+: Added from VB6 const section
        private int formDesignWidth = (int)(950 * GlobalConstants.dpiFactor);
        private int formDesignMinimumWidth = (int)(800 * GlobalConstants.dpiFactor);
        private int textBoxDesignWidth = (int)(200 * GlobalConstants.dpiFactor);
        private int mediumTextBoxDesignWidth = (int)(175 * GlobalConstants.dpiFactor);
        private int smallTextBoxDesignWidth = (int)(125 * GlobalConstants.dpiFactor);
        private int footerFieldMininumSize = (int)(88 * GlobalConstants.dpiFactor);
        private int spaceBeforeColumnTwo = (int)(160 * GlobalConstants.dpiFactor);
        private int spaceBeforeColumnThree = (int)(120 * GlobalConstants.dpiFactor);
        private int spaceBeforeSecondFooterColumn = (int)(92 * GlobalConstants.dpiFactor);
        private int spaceBeforeThirdFooterColumn = (int)(100 * GlobalConstants.dpiFactor);
        private int spaceBeforeLastFooterColumn = (int)(144 * GlobalConstants.dpiFactor);
        private int maximumLabelExpansionAmount = (int)(32 * GlobalConstants.dpiFactor);
        // CodePort-: Added from VB6 const section

        private DropManager _dropMan = new DropManager();
        private ContextMenuStrip popup = new ContextMenuStrip();
        /// <summary>
        /// Filled by SetFieldHistoryIndicators from the "subcon" header history; leaving history
        /// mode does not clear it.
        /// </summary>
        private List<FieldChange> headerHistories = new List<FieldChange>();
        /// <summary>
        /// Line-level changes from "sbcnln"; reset to an empty list when history mode is turned
        /// off.
        /// </summary>
        private List<FieldChange> gridHistories = new List<FieldChange>();
        /// <summary>
        /// Custom-field data for the current record; its Changes flag also counts as an unsaved
        /// edit in IsRecordChanged.
        /// </summary>
        private UDFManager _udfMan = new UDFManager();
        private UDFManager _copyUDMan = new UDFManager();
        /// <summary>
        /// The bolted custom-fields window; ShowCustomFieldsScreen may close it, set it to null and
        /// create a new one, so every use checks it for null first.
        /// </summary>
        private UserDefinedFields customFields = new UserDefinedFields();
        #endregion

        #region Control Arrays

        /// <summary>
        /// Fixed-size control arrays filled by the Initialize* calls in the constructor. In this
        /// file Text1[0] holds the record number and Text1[33] the text behind the important notes.
        /// </summary>
        public VbxPictureBox[] Btn_Find = new VbxPictureBox[1];
        public Button[] Btn_Gtx = new Button[2];
        public Button[] Btn_Sht = new Button[1];
        public Button[] Btn_View = new Button[5];
        public Button[] Btn_Wnd = new Button[1];
        public VbxCheckBox[] Check1 = new VbxCheckBox[4];
        public Button[] Cmb_Lst = new Button[3];
        public ToolStripItem[] Mnu_Pop = new ToolStripItem[1];
        public VbxComboBox[] SubComb = new VbxComboBox[3];
        public VbxTextBox[] Text1 = new VbxTextBox[50];
        #endregion
        #endregion

        #region Methods
        #region ProcessVB6

        /// <summary>
        /// Loads custom fields on demand. If the table still has none, a supervisor gets the
        /// field-definition dialog and anyone else gets a blocked message. Otherwise the current
        /// modes are passed on and the fields are shown, either in the bolted window or in the
        /// shared modal form.
        /// </summary>
        private void ShowCustomFieldsScreen(bool skipCustomFieldsEntryFocus, bool forceRedisplay)
        {
            _udfMan.SkipSettingFocusToFirstControl = skipCustomFieldsEntryFocus;
            if (_udfMan.UDFData.Count == 0)
            {
                // Populate runs only while UDFData is empty, so fields already loaded for this
                // record are not read again.
                _udfMan.Populate(ThsFle, Text1[0].Text.Str_Num_Val());
            }

            // Checked a second time because Populate can still return no fields when none are
            // defined for this table.
            if (_udfMan.UDFData.Count == 0)
            {
                if (Security.IsCurrentUserSupervisor)
                {
                    UserDefinedFieldProperties.DefInstance.IsNewUDF = true;
                    UserDefinedFieldProperties.DefInstance.SetUDFManager(_udfMan, string.Empty);
                    FormManager.Frm_Shw_Frm(UserDefinedFieldProperties.DefInstance, (int)FormShowConstants.Modal);
                    // Reset after the definition dialog, because IsRecordChanged reads this flag
                    // and would otherwise treat defining fields as an unsaved record edit.
                    _udfMan.Changes = false;
                }
                else
                {
                    MBMessageBox.mbMsgBox(_udfMan.GetBlockedSecurityMessage());
                }
            }
            else
            {
                // The custom-fields screen gets the same mode flags and modal state, so it shows
                // the same indicators and blocks entry in the same way.
                _udfMan.IsShowingFieldHistory = IsShowingFieldHistory;
                _udfMan.IsShowingSecurity = IsShowingSecurity;
                _udfMan.IsParentModal = Modal;

                if (_udfMan.IsBoltedEntryScreen)
                {
                    // A visible bolted window is only refreshed with PopulateEntries, unless
                    // forceRedisplay asks for a new one.
                    if (customFields != null && customFields.Visible && !forceRedisplay)
                    {
                        customFields.PopulateEntries();
                    }
                    else
                    {
                        // The old window is closed and replaced, and the new one is shown as a
                        // window owned by this form.
                        if (customFields != null)
                        {
                            customFields.Close();
                        }
                        customFields = null;
                        customFields = new UserDefinedFields();
                        customFields.SetUDFManager(_udfMan);
                        customFields.Show(this);
                    }
                    // Focus goes back to this form after the bolted window is refreshed or opened.
                    Focus();
                }
                else
                {
                    // Without a bolted screen the shared default instance is shown modally.
                    UserDefinedFields.DefInstance.SetUDFManager(_udfMan);
                    FormManager.Frm_Shw_Frm(UserDefinedFields.DefInstance, (int)FormShowConstants.Modal);
                }
            }
        }

        /// <summary>
        /// focusOnImportantNotes is recorded in ProcessCmdKey before a key is handled. If the notes
        /// had focus when they were hidden, focus moves to the next tab stop.
        /// </summary>
        private void ImportantNotes_VisibleChanged(object sender, EventArgs e)
        {
            if (!ImportantNotes.Visible && focusOnImportantNotes)
                FormManager.Frm_Nxt_Tab(this);
        }

        /// <summary>
        /// The panel is hidden when Text1[33] is empty or when GetImportantNotes returns nothing
        /// for it and existingNotes. Otherwise only the text is set; this method never sets Visible
        /// to true.
        /// </summary>
        private void DisplayImportantNote(string existingNotes = "")
        {
            if (string.IsNullOrEmpty(Text1[33].Text))
            {
                ImportantNotes.Visible = false;
                return;
            }
            string notesHeader = MBString.GetImportantNotes(Text1[33].Text, existingNotes);
            if (!string.IsNullOrEmpty(notesHeader))
                ImportantNotes.SetText(notesHeader);
            else
                ImportantNotes.Visible = false;
        }

        private void Mnu_ViewRecordHistory_Click(object sender, EventArgs e)
        {
            // Str_Num_Val turns the record-number text into a decimal used as the key for every
            // history query.
            decimal recordNum = MBString.Str_Num_Val(Text1[0].Text);
            // The header history comes first, followed by each child table's history in the order
            // DataDefs lists them. Sorting is left to the SortableBindingList shown to the user.
            List<AuditRecord> history = RecordHistory.GetCompleteHistoryForRecord("subcon", recordNum);
            foreach (string childTable in DataDefs.GetChildTables("subcon"))
            {
                history.AddRange(RecordHistory.GetCompleteHistoryForRecord(childTable, recordNum));
            }
            RecordHistory.DisplayRecordHistory(new SortableBindingList<AuditRecord>(history), "History for Subcontract Record " + Text1[0].Text, this);
        }

        /// <summary>
        /// Checked is read as the requested state: checked enters history mode, unchecked leaves it
        /// and reloads the record.
        /// </summary>
        private void Mnu_ViewFieldHistory_Click(object sender, EventArgs e)
        {
            if (Mnu_ViewFieldHistory.Checked)
            {
                // Clicking the security item runs its handler so security mode is left before
                // history mode starts.
                if (IsShowingSecurity)
                {
                    Mnu_ViewSecurity.PerformClick();
                }

                // reloading the display will lose editing information
                if (IsRecordChanged() != 0)
                {
                    DialogResult result = (DialogResult)MBMessageBox.mbMsgBox(RecordHistory.UnsavedChangesMessageText, MBMessageBoxButtons.YesNoCancel);
                    if (result == DialogResult.Yes)
                    {
                        // The number is taken before saving, so the reload afterwards uses the
                        // record the user chose to save.
                        decimal saveReNum = MBString.Str_Num_Val(Text1[0].Text);
                        Mnu_Save.PerformClick();
                        // If the record still reads as changed, the save did not finish; the menu
                        // is unchecked and the mode is not entered.
                        if (IsRecordChanged() != 0)
                        {
                            Mnu_ViewFieldHistory.Checked = false;
                            return;
                        }
                        Mnu_ViewFieldHistory.Checked = true; // save clears history flag
                        using (Connection cnn = DatabaseConnection.singleton.Database.CreateConnection())
                            Dsp_Rcd(cnn, saveReNum);
                    }
                    else if (result == DialogResult.No)
                    {
                        // user clicked no - history mode so don't save
                        using (Connection cnn = DatabaseConnection.singleton.Database.CreateConnection())
                            Dsp_Rcd(cnn, MBString.Str_Num_Val(Text1[0].Text));
                    }
                    else
                    {
                        // Cancel leaves the record and its edits as they are.
                        Mnu_ViewFieldHistory.Checked = false;
                        return; // cancel was pressed, so don't need to do anything     
                    }
                }
                else if (sortedEditableGridWithLineNum)
                {
                    // changing sorts if history isn't loaded would cause save to lose information
                    DialogResult result = (DialogResult)MBMessageBox.mbMsgBox(RecordHistory.GridSortedMessageText, MBMessageBoxButtons.YesNo);
                    // Yes reloads the record so the stored line order replaces the sorted grid. No
                    // leaves history mode off.
                    if (result == DialogResult.Yes)
                    {
                        decimal saveReNum = MBString.Str_Num_Val(Text1[0].Text);
                        using (Connection cnn = DatabaseConnection.singleton.Database.CreateConnection())
                            Dsp_Rcd(cnn, saveReNum);
                        // current state of data is lost when sort column changes
                    }
                    else if (result == DialogResult.No)
                    {
                        Mnu_ViewFieldHistory.Checked = false;
                        return; // no was pressed, so don't need to do anything
                    }
                }

                // The flag is set before SetFieldHistoryIndicators because that method branches on
                // it.
                IsShowingFieldHistory = true;
                SetFieldHistoryIndicators();
                // The custom-field manager and a visible bolted window get the flag and their own
                // indicators, so both screens match.
                _udfMan.IsShowingFieldHistory = true;
                // bolted custom fields screen need to be set as well
                if (_udfMan.IsBoltedEntryScreen && customFields != null && customFields.Visible)
                {
                    customFields.IsShowingFieldHistory = true;
                    customFields.SetFieldHistoryIndicators();
                }
            }
            else
            {
                // Leaving the mode clears the flags. The Dsp_Rcd reload that follows removes the
                // indicators from the screen.
                IsShowingFieldHistory = false;
                _udfMan.IsShowingFieldHistory = false;
                // bolted custom fields screen need to be set as well
                if (_udfMan.IsBoltedEntryScreen && customFields != null && customFields.Visible)
                {
                    customFields.IsShowingFieldHistory = false;
                }

                // get current data
                // this unfortunately means they lose any unsaved changes
                using (Connection cnn = DatabaseConnection.singleton.Database.CreateConnection())
                    Dsp_Rcd(cnn, MBString.Str_Num_Val(Text1[0].Text));
            }
        }

        /// <summary>
        /// Grid redraw is turned off while the flags are applied, then turned back on. The record's
        /// creation time comes back as an out value; it is stored on _udfMan and also used as the
        /// cutoff for line changes.
        /// </summary>
        private void SetFieldHistoryIndicators()
        {
            Grid1.Redraw = false;
            if (IsShowingFieldHistory)
            {
                decimal recordNum = MBString.Str_Num_Val(Text1[0].Text);

                DateTime recordCreatedTime;
                headerHistories = RecordHistory.GetFieldChangesForRecord("subcon", recordNum, out recordCreatedTime);
                _udfMan.ParentRecordCreationTime = recordCreatedTime;
                // The cutoff for line history is the creation time plus one minute; for example, a
                // record created at 10:00:00 gives 10:01:00.
                gridHistories = RecordHistory.GetFieldChangesForChildRecords("sbcnln", recordNum, recordCreatedTime.AddMinutes(1)); // adding a minute to allow time for UIDoc
                FormManager.SetHistoryFlagForControls(this, headerHistories, Grid1, gridHistories);
            }
            else
            {
                // Only the grid list is reset; the controls' indicators are cleared through
                // FormManager.
                gridHistories = new List<FieldChange>();
                FormManager.ClearHistoryIndicatorsForControls(this);
            }
            Grid1.Redraw = true;
        }

        /// <summary>
        /// Keys.None is passed as the key, so neither the F12 nor the F7 exception applies and
        /// every character typed outside the record number is blocked with a reminder.
        /// </summary>
        private void Frm6_7_1_KeyPress(object sender, KeyPressEventArgs eventArgs)
        {
            eventArgs.Handled = BlockKeyEntry(sender, (int)Keys.None, true);
        }

        /// <summary>
        /// Returns true to swallow the key. Field history is checked before security. If the user
        /// answers yes to the reminder, the matching menu click leaves the mode, but the key is
        /// still swallowed.
        /// </summary>
        private bool BlockKeyEntry(object sender, int KeyAscii, bool showMessage)
        {
            // Not in the Record Number field, and not the custom fields shortcut key
            if (IsShowingFieldHistory && !(ActiveControl == Text1[0]) && KeyAscii != (int)Keys.F12)
            {
                if (showMessage && MBMessageBox.mbMsgBox(RecordHistory.InViewHistoryModeReminderMessageText, 4) == MBMessageBox.mbYes)
                {
                    Mnu_ViewFieldHistory.PerformClick();
                }
                return true;
            }

            if (IsShowingSecurity && !(ActiveControl == Text1[0]) && KeyAscii != (int)Keys.F7)
            {
                if (showMessage && MBMessageBox.mbMsgBox("Reminder: Entry cannot be done while viewing security.\n\nDo you want to exit this mode and return to normal entry mode?", 4) == MBMessageBox.mbYes)
                {
                    Mnu_ViewSecurity.PerformClick();
                }
                return true;
            }

            return false;
        }
        #endregion

        #region CodePort Required

        /// <summary>
        /// Loads custom fields if none are loaded, then points them at the current record number.
        /// When the table has no custom fields, nothing is updated.
        /// </summary>
        private void RefreshCustomFields()
        {
            if (_udfMan.UDFData.Count == 0)
            {
                _udfMan.Populate(ThsFle, Text1[0].Text.Str_Num_Val());
            }
            if (_udfMan.UDFData.Count > 0) _udfMan.UpdateParentRecord(Text1[0].Text.Str_Num_Val());
        }

        /// <summary>
        /// Returns -1 when either the form's Changes counter or the custom fields report edits, and
        /// 0 otherwise; callers test for non-zero.
        /// </summary>
        private int IsRecordChanged()
        {
            if (Changes != 0 || _udfMan.Changes) return -1;
            return 0;
        }

        /// <summary>
        /// While the notes panel is visible, Return and Escape close it and are consumed here, so
        /// they never reach the form's other key handling.
        /// </summary>
        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            focusOnImportantNotes = ActiveControl == ImportantNotes;

            if (ImportantNotes.Visible)
            {
                if (keyData == Keys.Return || keyData == Keys.Escape)
                {
                    ImportantNotes.Visible = false;
                    return true;
                }
            }
            return base.ProcessCmdKey(ref msg, keyData);
        }

        /// <summary>
        /// When the bolted custom-fields window is visible and this form is not active, a left
        /// click on one of this form's child controls arrives as a parent notification. A click
        /// over a toolbar button is replayed with mouse_event, and a click over a menu item opens
        /// its drop-down or performs its click. Both paths return early and skip base handling.
        /// </summary>
        protected override void WndProc(ref Message m)
        {
            if (_udfMan.IsBoltedEntryScreen && customFields != null && customFields.Visible)
            {
                if (m.Msg == WM_PARENTNOTIFY)
                {
                    if (m.WParam.ToInt32() == WM_LBUTTONDOWN)
                    {
                        //Activation from mouse
                        if (Form.ActiveForm != this)// Form deactivated
                        {
                            Point mousePos = Cursor.Position;

                            // translate screen coordinates into Form coordinates
                            Point p = PointToClient(mousePos);
                            // Only the direct child under the cursor is tested, so a click over
                            // any other control falls through to normal handling.
                            Control c = GetChildAtPoint(p);

                            if (c is MBToolBar)
                            {
                                MBToolBar mbc = c as MBToolBar;
                                p = mbc.PointToClient(mousePos);
                                foreach (var item in mbc.toolStrip_CommandButtons.Items)
                                {
                                    if (item is ToolStripButton)
                                    {
                                        ToolStripButton btn = item as ToolStripButton;
                                        // Command-button bounds are measured within
                                        // toolStrip_CommandButtons, so the strip's Left offset is
                                        // added to compare them with a point in toolbar
                                        // coordinates.
                                        Rectangle r = new Rectangle(btn.Bounds.X + mbc.toolStrip_CommandButtons.Left, btn.Bounds.Y, btn.Bounds.Width, btn.Bounds.Height);
                                        if (btn != null && r.Contains(p))
                                        {
                                            mouse_event((uint)(MouseEvents.LEFTDOWN | MouseEvents.LEFTUP), (uint)p.X, (uint)p.Y, 0, 0);
                                            return;
                                        }
                                    }
                                }
                                foreach (var item in mbc.toolStrip_DataControl.Items)
                                {
                                    if (item is ToolStripButton)
                                    {
                                        ToolStripButton btn = item as ToolStripButton;
                                        // Data-control button bounds are compared without an
                                        // offset.
                                        Rectangle r = btn.Bounds;
                                        if (r.Contains(p))
                                        {
                                            mouse_event((uint)(MouseEvents.LEFTDOWN | MouseEvents.LEFTUP), (uint)p.X, (uint)p.Y, 0, 0);
                                            return;
                                        }
                                    }
                                }
                            }
                            else if (c is MenuStrip)
                            {
                                MenuStrip mcs = c as MenuStrip;
                                p = mcs.PointToClient(mousePos);
                                foreach (var i in mcs.Items)
                                {
                                    if (i is ToolStripMenuItem)
                                    {
                                        ToolStripMenuItem mi = i as ToolStripMenuItem;
                                        Rectangle r = mi.Bounds;
                                        if (r.Contains(p))
                                        {
                                            // An item with children opens its drop-down; a leaf
                                            // item runs its click handler directly.
                                            if (mi.HasDropDownItems)
                                            {
                                                mi.ShowDropDown();
                                            }
                                            else
                                            {
                                                mi.PerformClick();
                                            }
                                            return;
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }

            // Every message that reaches here goes through base handling before skipBtnCmd is
            // cleared; the early returns above leave skipBtnCmd as it was.
            base.WndProc(ref m);

            skipBtnCmd = false;
        }
        #endregion

        #region User Defined Methods - Moved from UI Class

        /// <summary>
        /// Walks a menu's items, recursing into submenus and skipping separators. For each
        /// drop-down that holds a leaf item with a Tag, it subscribes DropDownItem_KeyDown.
        /// </summary>
        private void AddMenuItemHandlers(ToolStripMenuItem menuItem)
        {
            // The handler goes on the parent drop-down once, however many leaf items with a Tag
            // it holds, and submenus are walked recursively.
            for (int i = 0; i < menuItem.DropDownItems.Count; i++)
            {
                if (!(menuItem.DropDownItems[i] is ToolStripSeparator))
                {
                    if (menuItem.DropDownItems[i] is ToolStripMenuItem)
                    {
                        if (((ToolStripDropDownItem)menuItem.DropDownItems[i]).DropDownItems.Count > 0)
                        {
                            AddMenuItemHandlers((ToolStripMenuItem)menuItem.DropDownItems[i]);
                        }
                        else
                        {
                            if (menuItem.DropDownItems[i].Tag != null)
                            {
                                // only add them if the menu item is linked to a grid's security setting
                                menuItem.DropDown.KeyDown -= new KeyEventHandler(DropDownItem_KeyDown);
                                // Removing the handler before adding it keeps a single
                                // subscription when this method is called again for the same menu.
                                menuItem.DropDown.KeyDown += new KeyEventHandler(DropDownItem_KeyDown);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Follows the same walk as AddMenuItemHandlers. Removing a handler that was never added is
        /// a no-op for .NET events, so calling this more than once does no harm.
        /// </summary>
        private void RemoveMenuItemHandlers(ToolStripMenuItem menuItem)
        {
            for (int i = 0; i < menuItem.DropDownItems.Count; i++)
            {
                if (!(menuItem.DropDownItems[i] is ToolStripSeparator))
                {
                    if (menuItem.DropDownItems[i] is ToolStripMenuItem)
                    {
                        if (((ToolStripDropDownItem)menuItem.DropDownItems[i]).DropDownItems.Count > 0)
                        {
                            RemoveMenuItemHandlers((ToolStripMenuItem)menuItem.DropDownItems[i]);
                        }
                        else
                        {
                            if (menuItem.DropDownItems[i].Tag != null)
                            {
                                // only remove those handlers that were added
                                menuItem.DropDown.KeyDown -= new KeyEventHandler(DropDownItem_KeyDown);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Reacts only to F7. The sender is the drop-down the handler was attached to, and the
        /// security option is set for that menu. Its indicator is refreshed only while security
        /// mode is showing.
        /// </summary>
        private void DropDownItem_KeyDown(object sender, KeyEventArgs e)
        {
            if (!(e.KeyCode == Keys.F7))
            {
                return;
            }
            ToolStripDropDownMenu dd = (ToolStripDropDownMenu)sender;
            FormManager.SetOptionSecurity(dd);

            if (IsShowingSecurity)
            {
                FormManager.UpdateSecurityIndicatorForMenuItem(this, dd);
            }
        }

        /// <summary>
        /// Follows the field-history handler: it leaves history mode, settles unsaved edits, then
        /// sets the security flags and indicators. When the mode is turned off, it clears them and
        /// either starts a new record or reloads the current one.
        /// </summary>
        private void Mnu_ViewSecurity_Click(System.Object eventSender, System.EventArgs eventArgs)
        {
            if (Mnu_ViewSecurity.Checked)
            {
                if (IsShowingFieldHistory)
                {
                    Mnu_ViewFieldHistory.PerformClick();
                }

                // reloading the display will lose editing information
                if (IsRecordChanged() != 0)
                {
                    // Taken before any save or discard, so the reload uses the record that was on
                    // screen.
                    decimal recordNum = MBString.Str_Num_Val(Text1[0].Text);
                    // This character starts each option line of the prompt below.
                    char dblColon = System.Convert.ToChar(8226);
                    string msg = "This record contains unsaved changes. " + "Do you want to save these changes before viewing security?\n\n   " 
                        + dblColon + " Click Yes to save your changes.\n   " 
                        + dblColon + " Click No to discard your changes.\n   " 
                        + dblColon + " Click Cancel to return to the record without viewing security.";
                    DialogResult result = (DialogResult)MBMessageBox.mbMsgBox(msg, MBMessageBoxButtons.YesNoCancel);
                    if (result == DialogResult.Yes)
                    {
                        Mnu_Save.PerformClick();
                        // A record that still reads as changed means the save failed, so security
                        // mode is not entered.
                        if (IsRecordChanged() != 0)
                        {
                            // save failed, so abort what we are doing
                            Mnu_ViewSecurity.Checked = false;
                            return;
                        }
                        else
                        {
                            // record has been saved, so we can proceed with viewing security
                            using (Connection cnn = DatabaseConnection.singleton.Database.CreateConnection())
                                Dsp_Rcd(cnn, recordNum);
                        }
                    }
                    else if (result == DialogResult.No)
                    {
                        // since we don't reload permissions for new even when not in security mode (since they avoid the dsp_rcd call)
                        // we must do a new() if we are discarding edits, so that we don't lose any changes made otherwise
                        using (Connection cnn = DatabaseConnection.singleton.Database.CreateConnection())
                            if (DataAccess.MiddleMan.RecordExists(cnn, ThsFle, recordNum.ToString(), "recnum"))
                            {
                                // if it exists, it is expected if we are based on a copy, etc
                                Dsp_Rcd(cnn, recordNum);
                            }
                            else
                            {
                                // it was a new record in the first place
                                Changes = 0;
                                // Changes is set to zero before the New click, so IsRecordChanged
                                // reports no form edits at that point.
                                Mnu_New.PerformClick();
                            }
                    }
                    else
                    {
                        Mnu_ViewSecurity.Checked = false;
                        return; // cancel was pressed, so don't need to do anything
                    }
                }

                // toggle into security viewing mode
                IsShowingSecurity = true;
                // MainMenu1 is passed as well, so menu items get security indicators along with
                // the form controls.
                FormManager.SetSecurityIndicators(this, MainMenu1);
                _udfMan.IsShowingSecurity = true;
                // bolted custom fields screen need to be set as well
                if (_udfMan.IsBoltedEntryScreen && customFields != null && customFields.Visible)
                {
                    customFields.IsShowingSecurity = true;
                    customFields.SetSecurityIndicators();
                }
            }
            else
            {
                // The bolted window's indicators are cleared along with the form's and the menu's.
                IsShowingSecurity = false;
                FormManager.ClearSecurityIndicators(this, MainMenu1);
                _udfMan.IsShowingSecurity = false;
                // bolted custom fields screen need to be set as well
                if (_udfMan.IsBoltedEntryScreen && customFields != null && customFields.Visible)
                {
                    customFields.IsShowingSecurity = false;
                    customFields.ClearSecurityIndicators();
                }

                // get current data
                // this unfortunately means they lose any unsaved changes
                if (Text1[0].Enabled)
                {
                    // While the record-number box is enabled, the form is reset with New;
                    // otherwise the displayed record is reloaded from the database.
                    Mnu_New.PerformClick();
                }
                else
                {
                    using (Connection cnn = DatabaseConnection.singleton.Database.CreateConnection())
                        Dsp_Rcd(cnn, MBString.Str_Num_Val(Text1[0].Text));
                }
            }
        }
        #endregion
        #endregion

        #region Code Port Mechanism

        /// <summary>
        /// Creates a new instance when none exists or the last one was disposed. The initializing
        /// flag tells the constructor that it is building the default slot. The setter replaces the
        /// slot without any checks.
        /// </summary>
        public static Frm6_7_1 DefInstance
        {
            get
            {
                if (m_vb6FormDefInstance == null || m_vb6FormDefInstance.IsDisposed)
                {
                    m_InitializingDefInstance = true;
                    m_vb6FormDefInstance = new Frm6_7_1();
                    m_InitializingDefInstance = false;
                    m_vb6FormDefInstance.mHasDefInstance = true;
                }
                return m_vb6FormDefInstance;
            }
            set { m_vb6FormDefInstance = value; }
        }

        /// <summary>
        /// Claims the empty default slot in two cases: when DefInstance is building it, or when
        /// this form's type declares the assembly entry point. EntryPoint is null in an assembly
        /// without one; the resulting exception is logged and the slot stays empty.
        /// </summary>
        public Frm6_7_1()
        {
            if (m_vb6FormDefInstance is null)
            {
                if (m_InitializingDefInstance)
                {
                    m_vb6FormDefInstance = this;
                }
                else
                {
                    try
                    {
                        //For the start-up form, the first instance created is the default instance.
                        if (System.Reflection.Assembly.GetExecutingAssembly().EntryPoint.DeclaringType == this.GetType())
                        {
                            m_vb6FormDefInstance = this;
                        }
                    }
                    catch (Exception ex)
                    {
                        Log.Exception(ex);
                    }
                }
            }

            //This call is required by the Windows Form Designer.
            isInitializingComponent = true;
            // isInitializingComponent is true only while InitializeComponent runs. The Initialize*
            // calls come after it, once the designer's controls exist, and fill the control
            // arrays.
            InitializeComponent();
            isInitializingComponent = false;
            InitializeCmb_Lst();
            InitializeMnu_Pop();
            InitializeBtn_Find();
            InitializeBtn_View();
            InitializeSubComb();
            InitializeBtn_Gtx();
            InitializeCheck1();
            InitializeBtn_Wnd();
            InitializeBtn_Sht();
            InitializeText1();
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        protected override void Dispose(bool Disposing)
        {
            // The designer's components are disposed only when Disposing is true; base disposal
            // always runs.
            if (Disposing)
            {
                if (components is object)
                {
                    components.Dispose();
                }
            }
            base.Dispose(Disposing);
        }

        #endregion
    }
}
