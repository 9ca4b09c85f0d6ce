/*
 * Handles the field-history, record-history, security-view, important-notes and custom-field
 * behaviour of an entry screen whose record number is read from Text1[0] and whose phase is read
 * from cmbPhase. Field history and security view exclude each other: turning one on clicks the
 * other's menu item to switch it off, and while either is on, keyboard entry is blocked. The
 * custom-fields manager _udfMan is populated lazily from ThsFle and the record number, and copies
 * the form's mode flags. When it uses a bolted entry screen, the customFields window is kept in
 * the same mode, and WndProc replays toolbar and menu clicks that land on this form while another
 * form is active. History lookups use "untprp" for the header and "unprln" rows, keyed by recnum
 * and phsnum, for the grid.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

using Sage.Diagnostics;
using ZalriRix.BusinessLogic;
using ZalriRix.DataAccess;
using ZalriRix.MasterBuilder.CodePort.Controls;
using ZalriRix.MasterBuilder.Forms;
using ZalriRix.MasterBuilder.Forms.Common;
using ZalriRix.MasterBuilder.UIManagement;
using ZalriRix.Messaging;
using ZalriRix.StringUtilities;

namespace ZalriRix.MasterBuilder.Forms.ProjectManagement
{
    internal partial class Frm6_10 : VbxForm
    {
        /// <summary>
        /// Standard .NET custom format with group separators and two fixed decimals, so 1234.5
        /// formats as "1,234.50" and 0 as "0.00".
        /// </summary>
        string formatDec2 = "###,###,###,###,##0.00";
        /// <summary>
        /// Same pattern with four fixed decimals, so 1234.5 formats as "1,234.5000".
        /// </summary>
        string formatDec4 = "###,###,###,###,##0.0000";
        /// <summary>
        /// Passed with the record number to _udfMan.Populate to load this record's custom fields.
        /// </summary>
        string ThsFle = String.Empty;
        string LstRcd = String.Empty;
        string QryFil = String.Empty;
        string EntDta = String.Empty;
        string formBasicCaption = String.Empty;
        private DropManager _dropMan = new DropManager();
        private ContextMenuStrip popup = new ContextMenuStrip();
        /// <summary>
        /// Header field changes for the current record, replaced on each SetFieldHistoryIndicators
        /// call while field history is on.
        /// </summary>
        List<FieldChange> headerHistories = new List<FieldChange>();
        /// <summary>
        /// Grid cell changes for the record's lines; reset to an empty list when field history is
        /// switched off so stale cell flags are not kept.
        /// </summary>
        List<FieldChange> gridHistories = new List<FieldChange>();
        private UDFManager _udfMan = new UDFManager();
        /// <summary>
        /// Companion custom-fields window for bolted entry screens; closed and replaced by a new
        /// instance whenever a redisplay is needed.
        /// </summary>
        Forms.Common.UserDefinedFields customFields = new Forms.Common.UserDefinedFields();
        /// <summary>
        /// Passed as the button style to mbMsgBox and compared with its return value below to
        /// detect a yes answer.
        /// </summary>
        private const int MsgBoxYesNo = 4;
        private const int MsgBoxResultYes = 6;

        /// <summary>
        /// Control arrays filled by the Initialize* calls in the constructor; Text1[0] holds the
        /// record number and Text1[33] the notes text read by DisplayImportantNote.
        /// </summary>
        public Button[] Btn_Gtx = new Button[2];
        public Button[] Btn_View = new Button[2];
        public VbxCheckBox[] Check1 = new VbxCheckBox[3];
        public Label[] Label1 = new Label[10];
        public ToolStripItem[] Mnu_Pop = new ToolStripItem[1];
        public VbxTextBox[] Text1 = new VbxTextBox[34];

        #region Default Instance

        /// <summary>
        /// Lazily creates the shared instance when none exists or the previous one was disposed, so
        /// a closed form is never handed out.
        /// </summary>
        public static Frm6_10 DefInstance
        {
            get
            {
                if (m_vb6FormDefInstance == null || m_vb6FormDefInstance.IsDisposed)
                {
                    // The flag tells the constructor that it is being called from here, so the new
                    // form registers itself as the default instance.
                    m_InitializingDefInstance = true;
                    m_vb6FormDefInstance = new Frm6_10();
                    m_InitializingDefInstance = false;
                    m_vb6FormDefInstance.mHasDefInstance = true;
                }
                return m_vb6FormDefInstance;
            }
            // Assigning null makes the next read build a fresh form.
            set { m_vb6FormDefInstance = value; }
        }

        #endregion

        /// <summary>
        /// Registers this form as the default instance only when none exists and either the getter
        /// above is constructing it or its type declares the assembly entry point. EntryPoint is
        /// null for an assembly without one, so that check can throw; the exception is logged and
        /// the form is simply not made default.
        /// </summary>
        public Frm6_10()
        {
            if (m_vb6FormDefInstance == null)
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
                    catch (System.Exception objException)
                    {
                        Log.Exception(objException, "", "");
                    }
                }
            }
            InitializeComponent();
            InitializeLabel1();
            InitializeMnu_Pop();
            InitializeBtn_View();
            InitializeBtn_Gtx();
            InitializeCheck1();
            InitializeText1();

        }

        [System.Diagnostics.DebuggerNonUserCode]
        protected override void Dispose(bool Disposing)
        {
            if (Disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(Disposing);
        }

        #region Custom Fields
        /// <summary>
        /// Opens the custom fields with focus allowed and a forced redisplay, so a visible bolted
        /// window is rebuilt rather than only refreshed.
        /// </summary>
        private void Mnu_UserDefinedFields_Click(object sender, EventArgs e)
        {
            ShowCustomFieldsScreen(false, true);
        }

        /// <summary>
        /// Loads custom-field data only if none is cached. If there is still none, supervisors get
        /// the properties screen to define a first field and other users get a blocked-security
        /// message. Otherwise the manager takes this form's mode flags before showing either the
        /// bolted companion window or the shared dialog.
        /// </summary>
        private void ShowCustomFieldsScreen(bool skipCustomFieldsEntryFocus, bool forceRedisplay)
        {
            _udfMan.SkipSettingFocusToFirstControl = skipCustomFieldsEntryFocus;
            if(_udfMan.UDFData.Count == 0)
            {
                _udfMan.Populate(ThsFle, MBString.Str_Num_Val(Text1[0].Text));
            }

            if (_udfMan.UDFData.Count == 0)
            {
                if (Security.IsCurrentUserSupervisor)
                {
                    Common.UserDefinedFieldProperties.DefInstance.IsNewUDF = true;
                    Common.UserDefinedFieldProperties.DefInstance.SetUDFManager(_udfMan, String.Empty);
                    FormManager.Frm_Shw_Frm(Common.UserDefinedFieldProperties.DefInstance, 1);
                    // Cleared so that defining fields is not reported as an unsaved record change
                    // by IsRecordChanged, which reads this flag.
                    _udfMan.Changes = false;
                    return;
                }
                MBMessageBox.mbMsgBox(_udfMan.GetBlockedSecurityMessage());
                return;
            }

            // Copying the flags lets the custom-fields screen open in the same history or security
            // mode as this form.
            _udfMan.IsShowingFieldHistory = this.IsShowingFieldHistory;
            _udfMan.IsShowingSecurity = this.IsShowingSecurity;
            _udfMan.IsParentModal = this.Modal;
            if (_udfMan.IsBoltedEntryScreen)
            {
                // A visible window only needs its entries refreshed unless the caller forces a
                // redisplay; otherwise the old window is closed and a new one is shown, owned by
                // this form.
                if (customFields != null && (customFields.Visible && !forceRedisplay))
                {
                    customFields.PopulateEntries();
                }
                else
                {
                    if (customFields != null)
                        customFields.Close();
                    customFields = null;
                    customFields = new UserDefinedFields();

                    customFields.SetUDFManager(_udfMan);
                    customFields.Show(this);
                }

                // Focus returns to this form so entry continues here after the companion window
                // appears.
                this.Focus();
            }
            else
            {
                // Non-bolted screens use the shared default instance, shown through FormManager.
                UserDefinedFields.DefInstance.SetUDFManager(_udfMan);
                FormManager.Frm_Shw_Frm(UserDefinedFields.DefInstance, 1);

            }
        }
        #endregion


        /// <summary>
        /// When the notes popup hides while it had focus (recorded in ProcessCmdKey), focus moves
        /// on to the next tab stop instead of staying on a hidden control.
        /// </summary>
        private void ImportantNotes_VisibleChanged(object sender, EventArgs e)
        {
            if (ImportantNotes.Visible == false && this.focusOnImportantNotes)
            {
                FormManager.Frm_Nxt_Tab(this);
            }
        }
        /// <summary>
        /// Hides the notes popup when Text1[33] is empty or when GetImportantNotes yields nothing
        /// for it and existingNotes; otherwise it passes the resulting text to the popup.
        /// </summary>
        private void DisplayImportantNote(string existingNotes = "")
        {
            if (string.IsNullOrEmpty(this.Text1[33].Text))
            {
                this.ImportantNotes.Visible = false;
                return;
            }
            var notes = MBString.GetImportantNotes(this.Text1[33].Text, existingNotes);
            if (!string.IsNullOrEmpty(notes))
            {
                this.ImportantNotes.SetText(notes);
            }
            else
            {
                this.ImportantNotes.Visible = false;
            }
        }


        /// <summary>
        /// Collects audits for the header by record number and for every child table by record and
        /// phase, then shows them together in one sortable list titled with both values.
        /// </summary>
        private void Mnu_ViewRecordHistory_Click(object sender, EventArgs e)
        {
            decimal recnum = MBString.Str_Num_Val(Text1[0].Text);
            Dictionary<string, string> criteria = GetCriteria();

            List<AuditRecord> audits = RecordHistory.GetCompleteHistoryForRecord("untprp", recnum);

            foreach (string childFilename in DataDefs.GetChildTables("untprp"))
            {
                audits.AddRange(RecordHistory.GetCompleteHistoryForRecord(childFilename, criteria));
            }

            RecordHistory.DisplayRecordHistory(new SortableBindingList<AuditRecord>(audits),
                "History for Unitary Proposal " + Text1[0].Text + " ,Phase " + cmbPhase.Text, this);
        }

        #region View Field History

        /// <summary>
        /// Follows the menu item's Checked state. Turning history on first clicks the security item
        /// off, so its handler clears the security indicators before the history flags are set
        /// here, in the manager and in any visible bolted window.
        /// </summary>
        private void Mnu_ViewFieldHistory_Click(object sender, EventArgs e)
        {
            if (Mnu_ViewFieldHistory.Checked)
            {
                if (IsShowingSecurity)
                    Mnu_ViewSecurity.PerformClick();
                this.IsShowingFieldHistory = true;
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
                this.IsShowingFieldHistory = false;
                SetFieldHistoryIndicators();

                _udfMan.IsShowingFieldHistory = false;
                if (_udfMan.IsBoltedEntryScreen && customFields != null && customFields.Visible)
                {
                    customFields.IsShowingFieldHistory = false;
                    customFields.ClearFieldHistoryIndicators();
                }
            }
        }

        private void SetFieldHistoryIndicators()
        {
            // Set Redraw = False so as not to redraw the grid each time a column is formatted
            Grid1.Redraw = false;

            // Find all the existing changes for the parent table and flag the specific columns
            if (this.IsShowingFieldHistory == true)
            {
                DateTime createTime = new DateTime();
                this.headerHistories = RecordHistory.GetFieldChangesForRecord("untprp", MBString.Str_Num_Val(Text1[0].Text), out createTime);
                _udfMan.ParentRecordCreationTime = createTime;

                // Find all the existing grid changes and set the flag for that specific cell
                Dictionary<string, string> criteria = GetCriteria();
                const string orderField = "biditm";
                // The lookup gets a time one minute after header creation; a header created at
                // 10:00 passes 10:01.
                this.gridHistories = RecordHistory.GetGridChangesForChildRecordsByKey("unprln", criteria, orderField, createTime.AddMinutes(1));

                // "unprln.biditm" names the key column used to match grid rows with their changes.
                FormManager.SetHistoryFlagForControls(this, this.headerHistories, this.Grid1, this.gridHistories, "unprln.biditm");
            }
            else
            {
                this.gridHistories = new List<FieldChange>();
                FormManager.ClearHistoryIndicatorsForControls(this);
            }

            // Redraw the grid
            Grid1.Redraw = true;
        }

        /// <summary>
        /// Keys.None is passed as 0, which matches neither exemption code in BlockKeyEntry. Every
        /// key press is therefore swallowed while a mode is on and focus is not on Text1[0].
        /// </summary>
        private void Frm6_10_KeyPress(object sender, KeyPressEventArgs eventArgs)
        {
            eventArgs.Handled = this.BlockKeyEntry(sender, (int)Keys.None, true);
        }
        /// <summary>
        /// Returns true when the key must be discarded. Text1[0] stays editable in both modes, and
        /// each mode also lets through the one key code it compares. If showMessage is set and the
        /// user answers yes, the mode's menu item is clicked to leave it, but the current key is
        /// still blocked.
        /// </summary>
        private bool BlockKeyEntry(object sender, int KeyAscii, bool showMessage)
        {
            // Prevent key entry if viewing field history. But do not block the ^zero combination while
            // unique=true validation is performed. This allows the user to enter a new unique document number.
            if (this.IsShowingFieldHistory && (!(this.ActiveControl == Text1[0])) && KeyAscii != 123)
            {
                if (showMessage && MBMessageBox.mbMsgBox(RecordHistory.InViewHistoryModeReminderMessageText,
                        MsgBoxYesNo) == MsgBoxResultYes)
                {
                    this.Mnu_ViewFieldHistory.PerformClick();
                }
                return true;
            }
            // Prevent key entry if viewing field security. But do not block the ^zero combination while
            // unique=true validation is performed. This allows the user to enter a new unique document number.
            if (this.IsShowingSecurity && (!(this.ActiveControl == Text1[0])) && KeyAscii != 118)
            {
                if (showMessage && MBMessageBox.mbMsgBox("Reminder: Entry cannot be done while viewing security.\n\nDo you want to exit this mode and return to normal entry mode?",
                        MsgBoxYesNo) == MsgBoxResultYes)
                {
                    this.Mnu_ViewSecurity.PerformClick();
                }
                return true;
            }
            return false;
        }
        /// <summary>
        /// Builds the record-and-phase key shared by the record-history and grid-history lookups.
        /// Both values are parsed with Str_Num_Val and stored as decimal strings under "recnum" and
        /// "phsnum".
        /// </summary>
        private Dictionary<string, string> GetCriteria()
        {
            decimal recnum = MBString.Str_Num_Val(Text1[0].Text);
            decimal phsnum = MBString.Str_Num_Val(cmbPhase.Text);

            Dictionary<string, string> criteria = new Dictionary<string, string>();
            criteria.Add("recnum", recnum.ToString());
            criteria.Add("phsnum", phsnum.ToString());
            return criteria;
        }
        #endregion

        /// <summary>
        /// Loads custom fields lazily, then, only if any exist, points them at the current record
        /// number.
        /// </summary>
        private void RefreshCustomFields()
        {
            if (_udfMan.UDFData.Count == 0)
            {
                _udfMan.Populate(ThsFle, MBString.Str_Num_Val(Text1[0].Text));
            }
            if (_udfMan.UDFData.Count > 0)
            {
                _udfMan.UpdateParentRecord(MBString.Str_Num_Val(Text1[0].Text));
            }
        }

        /// <summary>
        /// Returns -1 when either the form's own Changes counter is nonzero or the custom fields
        /// report edits, and 0 otherwise.
        /// </summary>
        private int IsRecordChanged()
        {
            if (this.Changes != 0 || _udfMan.Changes)
            {
                return -1;
            }
            else
            {
                return 0;
            }
        }

	    /// <summary>
	    /// Records on every command key whether the notes popup had focus, which
	    /// ImportantNotes_VisibleChanged reads. Enter or Escape hide the visible popup and return
	    /// true so the base form does not also act on the key.
	    /// </summary>
	    protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            this.focusOnImportantNotes = ActiveControl == this.ImportantNotes;
            /* Prevent focus from moving from the Notes */
            if (ImportantNotes.Visible)
            {
            /* If the Enter or Escape key is pressed, close the Notes window. */
                if (keyData == Keys.Return || keyData == Keys.Escape)
                {
                    ImportantNotes.Visible = false;
                    return true;
                }
            }
            return base.ProcessCmdKey(ref msg, keyData);
        }

        /// <summary>
        /// While the bolted custom-fields window is visible and another form is active, a left
        /// click on this form arrives as a parent notification. The child under the cursor is
        /// found, and for toolbar buttons the click is replayed, while for top-level menu items the
        /// dropdown is opened or the item clicked. Handled clicks return without calling the base
        /// handler.
        /// </summary>
        protected override void WndProc(ref Message m)
        {
            if (_udfMan.IsBoltedEntryScreen && customFields != null && customFields.Visible)
            {
                if (m.Msg == WM_PARENTNOTIFY && ((m.WParam.ToInt32() == WM_LBUTTONDOWN) && (Form.ActiveForm != this)))
                {
                    Point cursorPos = Cursor.Position;
                    // GetChildAtPoint needs form client coordinates, and the toolbar and menu
                    // tests below convert again into their own client space.
                    Point ptInClient = PointToClient(cursorPos); // CursorPos is a screen coordinate. We need a client coordinate.
                    Control o = GetChildAtPoint(ptInClient);
                    if (o is MBToolBar)
                    {
                        MBToolBar toolbar = o as MBToolBar;
                        ptInClient = toolbar.PointToClient(cursorPos); // Considering the MBToolBar as the client
                        foreach (var v in toolbar.toolStrip_CommandButtons.Items)
                        {
                            if (v is ToolStripButton)
                            {
                                ToolStripButton b = v as ToolStripButton;
                                // Command button bounds are relative to their strip, so the
                                // strip's Left offset is added to compare them in toolbar
                                // coordinates; data-control buttons below are compared without an
                                // offset.
                                Rectangle boundsInClientToolBar = new Rectangle(b.Bounds.X + toolbar.toolStrip_CommandButtons.Left, b.Bounds.Y, b.Bounds.Width, b.Bounds.Height);
                                if (b != null && boundsInClientToolBar.Contains(ptInClient))
                                {
                                    // Replay the click when the cursor is on one of the command buttons.
                                    mouse_event(0x0002 | 0x0004, unchecked((uint)ptInClient.X), unchecked((uint)ptInClient.Y), unchecked(0), unchecked(0));
                                    return;
                                }
                            }
                        }
                        foreach (var v in toolbar.toolStrip_DataControl.Items)
                        {
                            if (v is ToolStripButton)
                            {
                                ToolStripButton b = v as ToolStripButton;
                                if (b.Bounds.Contains(ptInClient))
                                {
                                    // Replay the click when the cursor is on one of the data control buttons.
                                    mouse_event(0x0002 | 0x0004, unchecked((uint)ptInClient.X), unchecked((uint)ptInClient.Y), unchecked(0), unchecked(0));
                                    return;
                                }
                            }
                        }
                    }
                    else if (o is MenuStrip)
                    {
                        MenuStrip menu = o as MenuStrip;
                        ptInClient = menu.PointToClient(cursorPos); // Considering the MenuStrip as the client
                        foreach (var v in menu.Items)
                        {
                            if (v is ToolStripMenuItem)
                            {
                                ToolStripMenuItem b = v as ToolStripMenuItem;
                                if (b != null && b.Bounds.Contains(ptInClient))
                                {
                                    // Open or click the menu item under the cursor.
                                    if (b.HasDropDownItems) b.ShowDropDown();
                                    else b.PerformClick();
                                    return;
                                }
                            }
                        }
                    }
                }
            }
            base.WndProc(ref m);
            // Reset after every message that reaches the base handler; messages consumed by a
            // replayed click return earlier and leave it unchanged.
            skipBtnCmd = false;
        }

        #region Security

        /// <summary>
        /// Walks the submenus recursively. A dropdown holding leaf items with a Tag has the handler
        /// attached once, however many tagged leaves it holds.
        /// </summary>
        private void AddMenuItemHandlers(ToolStripMenuItem menuItem)
        {
            for (var i = 0; i < menuItem.DropDownItems.Count; i++)
            {
                if (menuItem.DropDownItems[i] is ToolStripSeparator)
                    continue;
                if (!(menuItem.DropDownItems[i] is ToolStripMenuItem))
                    continue;
                if (((ToolStripDropDownItem)menuItem.DropDownItems[i]).DropDownItems.Count > 0)
                    AddMenuItemHandlers((ToolStripMenuItem)menuItem.DropDownItems[i]);
                else if (menuItem.DropDownItems[i].Tag != null)
                {
                    // Removing before adding keeps one subscription even when a dropdown has
                    // several tagged leaves or this method runs again.
                    menuItem.DropDown.KeyDown -= new KeyEventHandler(DropDownItem_KeyDown);
                    menuItem.DropDown.KeyDown += new KeyEventHandler(DropDownItem_KeyDown);
                }
            }
        }

        /// <summary>
        /// Mirrors AddMenuItemHandlers; removing a handler that is not attached has no effect, so
        /// repeated calls are harmless.
        /// </summary>
        private void RemoveMenuItemHandlers(ToolStripMenuItem menuItem)
        {
            for (var i = 0; i < menuItem.DropDownItems.Count; i++)
            {
                if (menuItem.DropDownItems[i] is ToolStripSeparator)
                    continue;
                if (!(menuItem.DropDownItems[i] is ToolStripMenuItem))
                    continue;
                if (((ToolStripDropDownItem)menuItem.DropDownItems[i]).DropDownItems.Count > 0)
                    RemoveMenuItemHandlers((ToolStripMenuItem)menuItem.DropDownItems[i]);
                else if (menuItem.DropDownItems[i].Tag != null)
                    menuItem.DropDown.KeyDown -= new KeyEventHandler(DropDownItem_KeyDown);
            }
        }

        /// <summary>
        /// Only F7 acts. The sender is the dropdown the handler was attached to, and its security
        /// indicator is refreshed only while security view is on.
        /// </summary>
        private void DropDownItem_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode != Keys.F7)
                return;

            ToolStripDropDownMenu dropdown = (ToolStripDropDownMenu)sender;

            FormManager.SetOptionSecurity(dropdown);

            if (IsShowingSecurity)
                FormManager.UpdateSecurityIndicatorForMenuItem(this, dropdown);
        }

        /// <summary>
        /// Mirrors the field-history toggle: history is clicked off first, then security flags and
        /// indicators are set or cleared on this form, the manager and any visible bolted window.
        /// </summary>
        private void Mnu_ViewSecurity_Click(object sender, EventArgs eventArgs)
        {
            if (Mnu_ViewSecurity.Checked)
            {
                if (IsShowingFieldHistory)
                    Mnu_ViewFieldHistory.PerformClick();
                IsShowingSecurity = true;
                FormManager.SetSecurityIndicators(this, MainMenu1);
                _udfMan.IsShowingSecurity = true;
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
            }
        }

        #endregion
    }
}
