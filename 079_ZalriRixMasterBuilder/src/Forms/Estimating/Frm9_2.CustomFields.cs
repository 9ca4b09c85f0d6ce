/*
 * Drives the estimating part-record form: its default-instance lifetime, the custom (user-defined)
 * fields screen, important notes, record and field history views, key blocking while history is
 * shown, click forwarding to the toolbar and menu, and F7 handling on tagged menu items. The
 * record number typed in Text1[0] is the key shared by nearly every method: it selects custom
 * fields, history rows and the record to redisplay. _udfMan carries the custom-field data and the
 * history-mode flag alongside the form's own IsShowingFieldHistory, so the two are set together.
 * The bolted customFields window, when visible, changes how history indicators are refreshed and
 * how WndProc treats clicks on this form.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using ZalriRix.BusinessLogic;
using ZalriRix.CommonOperations;
using ZalriRix.DataAccess;
using ZalriRix.MasterBuilder.CodePort;
using ZalriRix.MasterBuilder.CodePort.Controls;
using ZalriRix.MasterBuilder.CodePort.DataBound;
using ZalriRix.MasterBuilder.Forms;
using ZalriRix.MasterBuilder.Forms.Common;
using ZalriRix.MasterBuilder.DropDowns;
using ZalriRix.MasterBuilder.UIManagement;
using ZalriRix.MasterBuilder.Utilities;
using ZalriRix.PrintingUtilities;
using ZalriRix.SharedBetweenClientAndServer;
using ZalriRix.Messaging;
using ZalriRix.NumberUtilities;
using ZalriRix.StringUtilities;
using ZalriRix.ExceptionLogging;
using ZalriRix.ORM;
using NorveTor.SQL;
using System.Collections.Concurrent;

namespace ZalriRix.MasterBuilder.Forms.Estimating
{
    partial class Frm9_2 : VbxForm
    {
        #region Declarations
        /// <summary>
        /// These odd-named string fields are kept as they stand; of them, only ThsFle is read in
        /// this part, as the table argument to _udfMan.Populate.
        /// </summary>
        private string LstRcd = string.Empty;

        private string ThsFle = string.Empty;

        private string CpyTxt = string.Empty;

        private string QryFil = string.Empty;

        private string IdxRcd = string.Empty;

        /// <summary>
        /// Thirty-two doubles, none of which is read or written by the methods in this part.
        /// </summary>
        private double[] mdblGotFocusValue = new double[32];

        string formBasicCaption = string.Empty;

        /// <summary>
        /// Drop-down helper created once per form instance.
        /// </summary>
        private DropManager _dropMan = new DropManager();

        /// <summary>
        /// ReservationHost instance that prevents duplicate reservations on individual users' PCs.
        /// </summary>
        private NorveTor.Database.ReservationHost<string> partRecordReservation = new NorveTor.Database.ReservationHost<String>(DatabaseConnection.singleton.Database, "tkfprt.recnum");

        /// <summary>
        /// Member storing the last successful reservation on the form, regardless of whether the reservation is shown on the UI or actually saved.
        /// </summary>
        private String lastReservation = string.Empty;

        /// <summary>
        /// Filled by SetFieldHistoryIndicators with the tkfprt field changes for the current
        /// record; it is replaced on each call, not appended to.
        /// </summary>
        private List<FieldChange> headerHistories = new List<FieldChange>();

        /// <summary>
        /// Holds the current record's custom-field data; UDFData.Count == 0 is read throughout as
        /// "not yet loaded", and Changes counts toward IsRecordChanged.
        /// </summary>
        private UDFManager _udfMan = new UDFManager();

        /// <summary>
        /// A second manager, separate from _udfMan and not used by the methods in this part.
        /// </summary>
        private UDFManager _copyUDMan = new UDFManager();

        /// <summary>
        /// The bolted custom-fields window; ShowCustomFieldsScreen may close it and replace it with
        /// a new instance.
        /// </summary>
        private UserDefinedFields customFields = new UserDefinedFields();

        /// <summary>
        /// Control arrays indexed by number; Text1 has 41 slots, with Text1[0] used as the record
        /// number and Text1[39] as the source of important notes.
        /// </summary>
        public VbxPictureBox[] Btn_Find = new VbxPictureBox[1];

        public Button[] Btn_Sht = new Button[1];

        public Button[] Btn_View = new Button[5];

        public Button[] Btn_Wnd = new Button[1];

        public VbxCheckBox[] Check1 = new VbxCheckBox[4];

        public VbxComboBox[] CostTyp = new VbxComboBox[2];

        public VbxTextBox[] Text1 = new VbxTextBox[41];
        #endregion

        #region Constructor
        /// <summary>
        /// Registers this instance as the default instance when none exists: either the DefInstance
        /// getter is building it, or this form type declares the assembly's entry point.
        /// </summary>
        public Frm9_2()
        {
            if (m_vb6FormDefInstance == null)
            {
                if (m_InitializingDefInstance)
                {
                    m_vb6FormDefInstance = this;
                }
                else
                {
                    // Failures are swallowed, including the case of an assembly with no entry
                    // point, where EntryPoint is null; the form is then built without being
                    // registered.
                    try
                    {
                        if (Assembly.GetExecutingAssembly().EntryPoint.DeclaringType == this.GetType())
                        {
                            m_vb6FormDefInstance = this;
                        }
                    }
                    catch
                    {
                    }
                }
            }
            // Designer controls are created first, then the Initialize* calls run in this fixed
            // order.
            InitializeComponent();
            InitializeCostTyp();
            InitializeBtn_Find();
            InitializeBtn_View();
            InitializeBtn_Sht();
            InitializeCheck1();
            InitializeBtn_Wnd();
            InitializeText1();
        }

        /// <summary>
        /// Lazily creates the shared form, and creates it again after it has been disposed.
        /// </summary>
        public static Frm9_2 DefInstance
        {
            get
            {
                if (m_vb6FormDefInstance == null || m_vb6FormDefInstance.IsDisposed)
                {
                    // The flag is raised only while constructing, so the constructor takes its
                    // first branch and registers itself; it is cleared afterwards so that later
                    // direct constructions do not.
                    m_InitializingDefInstance = true;
                    m_vb6FormDefInstance = new Frm9_2();
                    m_InitializingDefInstance = false;
                    m_vb6FormDefInstance.mHasDefInstance = true;
                }
                return m_vb6FormDefInstance;
            }
            set
            {
                m_vb6FormDefInstance = value;
            }
        }

        [DebuggerNonUserCode]
        protected override void Dispose(bool Disposing)
        {
            // Disposes designer components before the base form releases its own resources.
            if (Disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(Disposing);
        }
        #endregion

        #region User-Defined Functions

        /// <summary>
        /// Loads custom fields for the record in Text1[0] if they are not loaded. If none are
        /// defined, supervisors get the definition screen and other users get a blocked message.
        /// Otherwise the fields are shown, either in the bolted window or in the shared default
        /// UserDefinedFields form.
        /// </summary>
        private void ShowCustomFieldsScreen(bool skipCustomFieldsEntryFocus, bool forceRedisplay)
        {
            this._udfMan.SkipSettingFocusToFirstControl = skipCustomFieldsEntryFocus;

            if (_udfMan.UDFData.Count == 0)
            {
                _udfMan.Populate(ThsFle, MBString.Str_Num_Val(Text1[0].Text));
            }

            // Still empty after Populate means no custom fields are defined for this record.
            if (_udfMan.UDFData.Count == 0)
            {
                if (!Security.IsCurrentUserSupervisor)
                {
                    MBMessageBox.mbMsgBox(_udfMan.GetBlockedSecurityMessage());
                    return;
                }
                ZalriRix.MasterBuilder.Forms.Common.UserDefinedFieldProperties.DefInstance.IsNewUDF = true;
                ZalriRix.MasterBuilder.Forms.Common.UserDefinedFieldProperties.DefInstance.SetUDFManager(_udfMan, string.Empty);
                FormManager.Frm_Shw_Frm(ZalriRix.MasterBuilder.Forms.Common.UserDefinedFieldProperties.DefInstance, 1);
                
                // Opening the definition screen should not leave the record looking edited, so the
                // pending-change flag is cleared.
                _udfMan.Changes = false;
                return;
            }
            else
            {
                // History mode and modality are copied to the manager before any entry window
                // reads them.
                _udfMan.IsShowingFieldHistory = this.IsShowingFieldHistory;
                _udfMan.IsParentModal = this.Modal;
                if (_udfMan.IsBoltedEntryScreen)
                {
                    // A visible window is only refilled; forceRedisplay, or a window that is
                    // hidden or absent, leads to closing it and building a fresh one owned by this
                    // form.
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
                        customFields = null;
                        customFields = new UserDefinedFields();
                        customFields.SetUDFManager(_udfMan);
                        customFields.Show(this);
                    }
                    // Focus returns to this form after the bolted window opens or refreshes.
                    this.Focus();
                }
                else//non-bolted entry screen
                {
                    UserDefinedFields.DefInstance.SetUDFManager(_udfMan);
                    FormManager.Frm_Shw_Frm(UserDefinedFields.DefInstance, 1);
                }
            }
        }

        /// <summary>
        /// Once the notes panel hides while it held focus (the flag is set in ProcessCmdKey), focus
        /// moves on to the next tab stop.
        /// </summary>
        private void ImportantNotes_VisibleChanged(object sender, EventArgs e)
        {
            if (!this.ImportantNotes.Visible && focusOnImportantNotes)
                FormManager.Frm_Nxt_Tab(this);
        }

        /// <summary>
        /// An empty Text1[39], or an empty result from GetImportantNotes, hides the panel;
        /// otherwise the combined note text is set on it.
        /// </summary>
        private void DisplayImportantNote(string existingNotes = "")
        {
            if (string.IsNullOrEmpty(Text1[39].Text))
            {
                ImportantNotes.Visible = false;
                return;
            }

            string note = MBString.GetImportantNotes(Text1[39].Text, existingNotes);
            if (!string.IsNullOrEmpty(note))
                ImportantNotes.SetText(note);
            else
                ImportantNotes.Visible = false;
        }

        /// <summary>
        /// Builds one history list from the tkfprt rows for the record number plus the rows for the
        /// same number in every child table of tkfprt.
        /// </summary>
        private void Mnu_ViewRecordHistory_Click(object sender, EventArgs e)
        {
            decimal record = MBString.Str_Num_Val(Text1[0].Text);
            List<AuditRecord> headerAuditRecords = RecordHistory.GetCompleteHistoryForRecord("tkfprt", record);

            //added to include history records of Detail records...  
            string[] tablesChild = DataDefs.GetChildTables("tkfprt").ToArray();
            foreach (string childTblNme in tablesChild)
                headerAuditRecords.AddRange(RecordHistory.GetCompleteHistoryForRecord(childTblNme, record));
            RecordHistory.DisplayRecordHistory(new SortableBindingList<AuditRecord>(headerAuditRecords), "History for Part " + Text1[0].Text, this);
        }

        /// <summary>
        /// Reads Checked as the mode the user asked for. Turning it on with unsaved edits offers to
        /// save, discard or cancel; turning it off clears both history flags and redisplays the
        /// record. One connection serves every Dsp_Rcd call here and is disposed at the end.
        /// </summary>
        private void Mnu_ViewFieldHistory_Click(object sender, EventArgs e)
        {
            using (Connection con = DatabaseConnection.singleton.Database.CreateConnection())
            {
                if (Mnu_ViewFieldHistory.Checked)
                {
                    if (IsRecordChanged() != 0)
                    {
                        DialogResult response = (DialogResult)MBMessageBox.mbMsgBox(RecordHistory.UnsavedChangesMessageText, 3);

                        if (response == DialogResult.Yes)
                        {
                            // The record number is captured before saving so the same record is
                            // redisplayed afterwards.
                            decimal i = MBString.Str_Num_Val(Text1[0].Text);
                            Mnu_Save.PerformClick();
                            // Changes still pending after the save click mean the save did not
                            // complete, so history mode is abandoned and the menu is unchecked.
                            if (IsRecordChanged() != 0)
                            {
                                Mnu_ViewFieldHistory.Checked = false;
                                return;
                            }
                            // Checked is set again before the redisplay, so the menu shows history
                            // mode as on.
                            Mnu_ViewFieldHistory.Checked = true;
                            Dsp_Rcd(con, i);
                        }
                        else if (response == DialogResult.No)
                            Dsp_Rcd(con, MBString.Str_Num_Val(Text1[0].Text));
                        else
                        {
                            Mnu_ViewFieldHistory.Checked = false;
                            return;
                        }
                    }

                    this.IsShowingFieldHistory = true;
                    SetFieldHistoryIndicators();

                    // The bolted custom-fields window gets its own indicators only while it is
                    // visible; a closed window is left alone.
                    if (_udfMan.IsBoltedEntryScreen && customFields != null && customFields.Visible)
                    {
                        _udfMan.IsShowingFieldHistory = true;
                        customFields.SetFieldHistoryIndicators();
                    }
                }
                else
                {
                    this.IsShowingFieldHistory = false;
                    _udfMan.IsShowingFieldHistory = false;
                    Dsp_Rcd(con, MBString.Str_Num_Val(Text1[0].Text));                
                }
            }
        }

        /// <summary>
        /// Loads the header field changes and the record's creation time; the time is passed to
        /// _udfMan, then the changed controls on this form are flagged.
        /// </summary>
        private void SetFieldHistoryIndicators()
        {
            decimal record = MBString.Str_Num_Val(Text1[0].Text);

            DateTime recordCreationTime;
            headerHistories = RecordHistory.GetFieldChangesForRecord("tkfprt", record, out recordCreationTime);
            _udfMan.ParentRecordCreationTime = recordCreationTime;

            FormManager.SetHistoryFlagForControls(this, headerHistories);
        }

        /// <summary>
        /// Passes Keys.None as the key code, so the 123 exception in BlockKeyEntry never applies to
        /// key presses routed here.
        /// </summary>
        private void Frm9_2_KeyPress(Object sender, KeyPressEventArgs eventArgs)
        {
            //handle allowed and not allowed entry keys
            eventArgs.Handled = BlockKeyEntry(sender, (int)Keys.None, true);
        }

        /// <summary>
        /// In history mode every key is blocked unless the record-number box Text1[0] is active or
        /// the code is 123. When showMessage is true and the user answers yes, history mode is
        /// switched off, but this key is still blocked.
        /// </summary>
        private bool BlockKeyEntry(Object sender, int KeyAscii, bool showMessage)
        {
            if (IsShowingFieldHistory && this.ActiveControl != this.Text1[0] && KeyAscii != 123)
            {
                if (showMessage && MBMessageBox.mbMsgBox(RecordHistory.InViewHistoryModeReminderMessageText, 4) == MBMessageBox.mbYes)
                    Mnu_ViewFieldHistory.PerformClick();

                return true;
            }
            return false;
        }

        /// <summary>
        /// Loads custom fields when they are not loaded, then pushes the current record number to
        /// the manager only when fields exist.
        /// </summary>
        private void RefreshCustomFields()
        {
            if (_udfMan.UDFData.Count == 0)
                _udfMan.Populate(ThsFle, MBString.Str_Num_Val(Text1[0].Text));

            if (_udfMan.UDFData.Count > 0)
                _udfMan.UpdateParentRecord(MBString.Str_Num_Val(Text1[0].Text));
        }

        /// <summary>
        /// Returns -1 when either the form or the custom fields have pending changes and 0
        /// otherwise, so callers compare against 0.
        /// </summary>
        private int IsRecordChanged()
        {
            if (Changes != 0 || _udfMan.Changes == true)
                return -1;
            else
                return 0;
        }
        #endregion

        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            // Focus is recorded before the panel may be hidden below, because hiding it raises
            // VisibleChanged, which reads this flag.
            this.focusOnImportantNotes = object.ReferenceEquals(this.ActiveControl, this.ImportantNotes);

            if (this.ImportantNotes.Visible)
            {
                // While the notes panel is visible, Return or Escape only closes it; the key is
                // consumed and not processed further.
                if (keyData == Keys.Return || keyData == Keys.Escape)
                {
                    this.ImportantNotes.Visible = false;
                    return true;
                }
            }

            return base.ProcessCmdKey(ref msg, keyData);
        }

        protected override void WndProc(ref Message m)
        {
            // Only while the bolted custom-fields window is visible: a left click on this form
            // while it is not the active form arrives as WM_PARENTNOTIFY, so the click is
            // hit-tested here and passed on to the toolbar or menu.
            if (_udfMan.IsBoltedEntryScreen && customFields != null && customFields.Visible)
            {
                // Special processing for the WM_PARENTNOTIFY message.
                // When the message is for a mouse click, and the parent is not
                // the active form, offset the mouse event.
                if (m.Msg == WM_PARENTNOTIFY)
                {
                    if ((m.WParam.ToInt32() == WM_LBUTTONDOWN) && (object.ReferenceEquals(Form.ActiveForm, this) == false))
                    {
                        // Get the current mouse position.
                        Point mousePositionInScreen = Cursor.Position;
                        Point mousePositionInForm = PointToClient(mousePositionInScreen);

                        // Determine which control the mouse was clicked within,
                        // then adjust appropriately.
                        Control clickedControl = GetChildAtPoint(mousePositionInForm);
                        if (clickedControl is MBToolBar)
                        {
                            MBToolBar myToolBar = clickedControl as MBToolBar;
                            Point mousePositionInToolBar = myToolBar.PointToClient(mousePositionInScreen);

                            foreach (object oButton in myToolBar.toolStrip_CommandButtons.Items)
                            {
                                if (oButton is ToolStripButton)
                                {
                                    ToolStripButton button = oButton as ToolStripButton;
                                    // Command button bounds are shifted by the command strip's
                                    // Left before the hit test; data-control buttons below are
                                    // tested on their raw bounds.
                                    Rectangle rectButton = new Rectangle(button.Bounds.X + myToolBar.toolStrip_CommandButtons.Left, button.Bounds.Y, button.Bounds.Width, button.Bounds.Height);
                                    if ((button != null) && (rectButton.Contains(mousePositionInToolBar)))
                                    {
                                        // On a hit the synthesized mouse event is sent and the
                                        // method returns without calling base.WndProc, so
                                        // skipBtnCmd is not reset for this message.
                                        mouse_event(0x0006, (uint)mousePositionInToolBar.X, (uint)mousePositionInToolBar.Y, 0, 0);
                                        return;
                                    }
                                }
                            }

                            //check the data control in case it was clicked
                            foreach (object oButton in myToolBar.toolStrip_DataControl.Items)
                            {
                                if (oButton is ToolStripButton)
                                {
                                    ToolStripButton button = oButton as ToolStripButton;
                                    Rectangle rectButton = button.Bounds;
                                    if (rectButton.Contains(mousePositionInToolBar))
                                    {
                                        mouse_event(0x0006, (uint)mousePositionInToolBar.X, (uint)mousePositionInToolBar.Y, 0, 0);
                                        return;
                                    }
                                }
                            }
                        }
                        else if (clickedControl is MenuStrip)
                        {
                            MenuStrip myMenuStrip = clickedControl as MenuStrip;
                            Point mousePositionInToolBar = myMenuStrip.PointToClient(mousePositionInScreen);
                            foreach (object oMenuItem in myMenuStrip.Items)
                            {
                                if (oMenuItem is ToolStripMenuItem)
                                {
                                    ToolStripMenuItem menuItem = oMenuItem as ToolStripMenuItem;
                                    if (menuItem.Bounds.Contains(mousePositionInToolBar))
                                    {
                                        // Menu items are triggered directly: items with sub-items
                                        // open their drop-down, leaf items are clicked.
                                        if (menuItem.HasDropDownItems)
                                        {
                                            menuItem.ShowDropDown();
                                        }
                                        else
                                        {
                                            menuItem.PerformClick();
                                        }
                                        return;
                                    }
                                }
                            }
                        }
                    }
                }
            }

            base.WndProc(ref m);
            // skipBtnCmd is cleared after every message that reaches the base handler.
            skipBtnCmd = false;
        }

        #region Menu Methods

        /// <summary>
        /// Walks the menu tree recursively, skipping separators and non-menu items. Any drop-down
        /// that holds at least one tagged leaf item gets the F7 handler; untagged leaves add
        /// nothing.
        /// </summary>
        private void AddMenuItemHandlers(ToolStripMenuItem menuItem)
        {
            for (int ItemIndex = 0; ItemIndex < menuItem.DropDownItems.Count; ++ItemIndex)
            {
                if ((!(menuItem.DropDownItems[ItemIndex] is ToolStripSeparator)) && (menuItem.DropDownItems[ItemIndex] is ToolStripMenuItem))
                {
                    if (((ToolStripDropDownItem)menuItem.DropDownItems[ItemIndex]).DropDownItems.Count > 0)
                    {
                        AddMenuItemHandlers((ToolStripMenuItem)menuItem.DropDownItems[ItemIndex]);
                    }
                    else
                    {
                        if (menuItem.DropDownItems[ItemIndex].Tag != null)
                        {
                            // This subscribes once per drop-down, however many tagged leaf items it holds,
                            // so one F7 press runs the handler once.
                            menuItem.DropDown.KeyDown -= new KeyEventHandler(DropDownItem_KeyDown);
                            menuItem.DropDown.KeyDown += new KeyEventHandler(DropDownItem_KeyDown);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Mirrors AddMenuItemHandlers over the same tree. Removing a handler that was never
        /// attached has no effect, so running this before or without adding is harmless.
        /// </summary>
        private void RemoveMenuItemHandlers(ToolStripMenuItem menuItem)
        {
            for (int ItemIndex = 0; ItemIndex < menuItem.DropDownItems.Count; ++ItemIndex)
            {
                if ((!(menuItem.DropDownItems[ItemIndex] is ToolStripSeparator)) && (menuItem.DropDownItems[ItemIndex] is ToolStripMenuItem))
                {
                    if (((ToolStripDropDownItem)menuItem.DropDownItems[ItemIndex]).DropDownItems.Count > 0)
                    {
                        RemoveMenuItemHandlers((ToolStripMenuItem)menuItem.DropDownItems[ItemIndex]);
                    }
                    else
                    {
                        if (menuItem.DropDownItems[ItemIndex].Tag != null)
                        {
                            menuItem.DropDown.KeyDown -= new KeyEventHandler(DropDownItem_KeyDown);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Every key except F7 is ignored; on F7 the whole drop-down is passed to the
        /// option-security routine, not the single item under the cursor.
        /// </summary>
        private void DropDownItem_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.F7 == false) return;
            ToolStripDropDownMenu dropDownMenu = (ToolStripDropDownMenu)sender;

            FormManager.SetOptionSecurity(dropDownMenu);
        }

        #endregion
    }
}
