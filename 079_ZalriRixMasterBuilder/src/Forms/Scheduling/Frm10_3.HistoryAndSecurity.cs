/*
 * Runs the field-history and security viewing modes of a scheduling form, and manages its
 * custom-field window, important-note panel and default instance. The two view menus exclude each
 * other: turning one on first clicks the other off. It then offers to save, discard or cancel
 * unsaved edits before redisplaying the record through Dsp_Rcd. While either mode is on,
 * BlockKeyEntry refuses typing outside Text1[0]. The record number in Text1[0] and the phase
 * number in schcomb are the keys for the history lookups and custom fields. The _udfMan flags and
 * the bolted customFields window are kept in step with each mode change.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Sage.Diagnostics;
using NorveTor.SQL;
using Sage.Shared.DatabaseManagement.ORM.CompanySpecific.JobCostManagement;
using ZalriRix.DataAccess;
using ZalriRix.DataAccess.BillionDollarTable.ProjectManagement.MultipleForms;
using ZalriRix.DataAccess.CopyRecord;
using ZalriRix.DataAccess.ProjectManagement;
using ZalriRix.DataAccess.ProjectManagement.MultipleForms;
using ZalriRix.Messaging;
using ZalriRix.MasterBuilder.Forms.Common;
using ZalriRix.MasterBuilder.Forms.Project_Management;
using ZalriRix.MasterBuilder.UIManagement;
using ZalriRix.StringUtilities;
using NorveTor.EnumLibrary.JobCostManagement;


namespace ZalriRix.MasterBuilder.Forms.Scheduling
{
	internal partial class Frm10_3 : MasterBuilder.CodePort.Controls.VbxForm
	{
        #region Global Declarations

        private string ThsPhs = string.Empty;
        private string ThsFle = string.Empty;
        private string LstRcd = string.Empty;
        private string ThsJob = string.Empty;
        private string QryFil = string.Empty;
        private string CpyTxt = string.Empty;
        private string SchPhs = string.Empty;
        private string SchJob = string.Empty;
        private string GrdNme = string.Empty;
        private string rowZeroExceptionDates = string.Empty;
        private string EntDta = string.Empty;
        /// <summary>
        /// Scaled to the display by dpiFactor and truncated by the int cast, so a factor of 1.5
        /// gives 21 and a factor of 1.25 gives 17 (17.5 truncated).
        /// </summary>
        private int taskBarHeight = (int)(14 * GlobalConstants.dpiFactor);
        private string formBasicCaption = string.Empty;
        private DropManager _dropMan = new DropManager();
        private ContextMenuStrip popup = new ContextMenuStrip();
        /// <summary>
        /// Refilled by SetFieldHistoryIndicators each time field history is turned on; holds the
        /// changes of the header record only.
        /// </summary>
        private List<FieldChange> headerHistories = new List<FieldChange>();
        /// <summary>
        /// Holds the phase-row changes found by SetFieldHistoryIndicators, matched to grid rows by
        /// the schlin.tsknum key.
        /// </summary>
        private List<FieldChange> gridHistories = new List<FieldChange>();
        private bool _skipJobSecurity = true;
        private string otherJobPhasePreds = string.Empty;
        private int scrollToToday = -1;
        private UDFManager _udfMan = new UDFManager();
        /// <summary>
        /// Replaced, never reused, whenever ShowCustomFieldsScreen must redisplay the bolted
        /// custom-field window.
        /// </summary>
        private UserDefinedFields customFields = new UserDefinedFields();
        private List<Control> otherGridControls = new List<Control>();
        /// <summary>
        /// These arrays have fixed lengths and start with null slots; the Initialize* calls in the
        /// constructor run after InitializeComponent.
        /// </summary>
        public Button[] Btn_Dtl = new Button[1];
        public Button[] Btn_Gtx = new Button[2];
        public Button[] Btn_Gtx2 = new Button[2];
        public Button[] Btn_Sht = new Button[1];
        public Button[] Btn_View = new Button[8];
        public Button[] Btn_Wnd = new Button[1];
        public MBGrid[] Grid2 = new MBGrid[4];
        public ToolStripItem[] Mnu_Pop = new ToolStripItem[1];
        public RadioButton[] Option1 = new RadioButton[4];
        public MasterBuilder.CodePort.Controls.VbxTextBox[] Text1 = new MasterBuilder.CodePort.Controls.VbxTextBox[8];
        public MasterBuilder.CodePort.Controls.VbxTextBox[] Text2 = new MasterBuilder.CodePort.Controls.VbxTextBox[2];
        #endregion Global Declarations

        #region Event/Class Handling

        /// <summary>
        /// Opens the custom-field screen for the current record, loading the field definitions only
        /// when none are cached. If there are still no definitions, a supervisor is sent to define
        /// a new field and anyone else gets the blocked-security message. Otherwise the form's
        /// current modes are copied onto _udfMan before showing, so the custom-field screen opens
        /// in the same history or security state.
        /// </summary>
        private void ShowCustomFieldsScreen(bool skipCustomFieldsEntryFocus, bool forceRedisplay)
        {
            _udfMan.SkipSettingFocusToFirstControl = skipCustomFieldsEntryFocus;

            // Populate runs only when the cache is empty, so an already-loaded set of fields is
            // not reloaded on every call.
            if (_udfMan.UDFData.Count == 0)
            {
                _udfMan.Populate("schedl", Text1[0].Text.Str_Num_Val());
            }
            // Checked again after Populate: zero here means the record type has no custom fields
            // defined at all.
            if (_udfMan.UDFData.Count == 0)
            {
                if (BusinessLogic.Security.IsCurrentUserSupervisor)
                {
                    UserDefinedFieldProperties.DefInstance.IsNewUDF = true;
                    UserDefinedFieldProperties.DefInstance.SetUDFManager(_udfMan, String.Empty);
                    FormManager.Frm_Shw_Frm(UserDefinedFieldProperties.DefInstance);
                    // Cleared after the definition form returns, so defining a field does not by
                    // itself mark the record as changed for IsRecordChanged.
                    _udfMan.Changes = false;
                }
                else
                {
                    MBMessageBox.mbMsgBox(_udfMan.GetBlockedSecurityMessage());
                }
            }
            else
            {
                // Copied before showing, so the custom-field screen starts in the same viewing
                // mode as this form.
                _udfMan.IsShowingFieldHistory = IsShowingFieldHistory;
                _udfMan.IsShowingSecurity = IsShowingSecurity;
                _udfMan.IsParentModal = Modal;
                if (_udfMan.IsBoltedEntryScreen)
                {
                    // An already visible window only refreshes its entries; forceRedisplay or a
                    // hidden or missing window closes any old one and creates and shows a new one
                    // owned by this form.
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
                    Focus();   // set focus back to the parent form
                }
                else
                {
                    // A non-bolted screen uses the shared default instance rather than the
                    // customFields field.
                    UserDefinedFields.DefInstance.SetUDFManager(_udfMan);
                    FormManager.Frm_Shw_Frm(UserDefinedFields.DefInstance);
                }
            }
        }
        
        /// <summary>
        /// ProcessCmdKey records whether the note had focus; if it is then hidden, focus moves to
        /// the next tab stop instead of staying on the hidden panel.
        /// </summary>
        private void ImportantNotes_VisibleChanged(object sender, EventArgs e)
        {
            if (!ImportantNotes.Visible && focusOnImportantNotes)
            {
                FormManager.Frm_Nxt_Tab(this);
            }
        }

        /// <summary>
        /// Hides the note panel when Text1[1] is empty or when no important text can be taken from
        /// it. existingNotes defaults to an empty string and is passed on to
        /// MBString.GetImportantNotes.
        /// </summary>
        private void DisplayImportantNote(string existingNotes = "")
        {
            if (string.IsNullOrEmpty(Text1[1].Text))
            {
                ImportantNotes.Visible = false;
                return;
            }

            var important = MBString.GetImportantNotes(Text1[1].Text, existingNotes);
            if (!string.IsNullOrEmpty(important))
            {
                ImportantNotes.SetText(important);
            }
            else
            {
                ImportantNotes.Visible = false;
            }
        }

        /// <summary>
        /// Builds one combined audit list: every header entry for the record number, then every
        /// phase-row entry matching both the record and phase numbers.
        /// </summary>
        private void Mnu_ViewRecordHistory_Click(Object sender, EventArgs e)
        {
            var recnum = Text1[0].Text.Str_Num_Val();
            var critieria = GetCriteria();
            var results = RecordHistory.GetCompleteHistoryForRecord("schedl", recnum);
            // Phase rows are looked up by the two-key dictionary from GetCriteria, so only the
            // phase shown in schcomb is included.
            results.AddRange(RecordHistory.GetCompleteHistoryForRecord("schlin", critieria));
            // Wrapping the list in a SortableBindingList lets the history display sort it; the
            // caption names the schedule number and the phase text.
            RecordHistory.DisplayRecordHistory(new SortableBindingList<AuditRecord>(results), "History for Schedule " + Text1[0].Text + ", Phase " + schcomb.Text, this);
        }

        /// <summary>
        /// Runs after the menu item's Checked state has toggled, so Checked here is the requested
        /// new state. Turning history on first turns security off, settles any unsaved edits and
        /// then marks changed fields. Turning it off clears the flags and redisplays the record.
        /// </summary>
        private void Mnu_ViewFieldHistory_Click(Object sender, EventArgs e)
        {
            // Security is switched off before the save prompt, so the two modes are never on
            // together.
            if (Mnu_ViewFieldHistory.Checked)
            {
                if (IsShowingSecurity)
                {
                    Mnu_ViewSecurity.PerformClick();
                }
                // Yes saves and redisplays, No redisplays the stored record and so drops the
                // edits, and Cancel unchecks the menu and leaves the record as it was.
                if (IsRecordChanged() != 0)
                {
                    var result = (DialogResult)MBMessageBox.mbMsgBox(RecordHistory.UnsavedChangesMessageText, MessageBoxButtons.YesNoCancel);
                    if (result == DialogResult.Yes)
                    {
                        // Read before the save, so the redisplay uses the number that was on
                        // screen when the user chose Yes.
                        var recnum = Text1[0].Text.Str_Num_Val();
                        Mnu_Save.PerformClick();
                        // Changes still pending after the save mean it did not complete, so
                        // history mode is abandoned instead of showing history beside unsaved
                        // data.
                        if (IsRecordChanged() != 0)
                        {
                            Mnu_ViewFieldHistory.Checked = false;
                            return;
                        }
                        Mnu_ViewFieldHistory.Checked = true; // Since performing the click above automatically turns this off...
                        using (var conn = DatabaseConnection.singleton.Database.CreateConnection())
                        {
                            Dsp_Rcd(conn, recnum);
                        }
                    }
                    else if (result == DialogResult.No)
                    {
                        using (var conn = DatabaseConnection.singleton.Database.CreateConnection())
                        {
                            Dsp_Rcd(conn, Text1[0].Text.Str_Num_Val());
                        }
                    }
                    else
                    {
                        // Let's toggle off the menu item's checked value
                        Mnu_ViewFieldHistory.Checked = false;
                        return;
                    }
                }
                // The flag is set before the indicators are drawn, and _udfMan and a visible
                // bolted window are updated so the custom fields show history too.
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
                // Redisplaying the record from the database is what clears the history marks from
                // the controls.
                IsShowingFieldHistory = false;
                _udfMan.IsShowingFieldHistory = false;
                if (_udfMan.IsBoltedEntryScreen && customFields != null && customFields.Visible)
                {
                    customFields.IsShowingFieldHistory = false;
                }
                using (var conn = DatabaseConnection.singleton.Database.CreateConnection())
                {
                    Dsp_Rcd(conn, Text1[0].Text.Str_Num_Val());
                }
            }
        }

        /// <summary>
        /// Loads header changes for the record and phase-row changes, then has FormManager flag the
        /// matching controls and grid rows. The header's creation time comes back through the out
        /// parameter. It is passed to _udfMan and, plus one minute, used as the cutoff for phase
        /// rows. For example, a header created at 10:00:00 gives a cutoff of 10:01:00.
        /// </summary>
        private void SetFieldHistoryIndicators()
        {
            var recnum = Text1[0].Text.Str_Num_Val();
            var creationTime = new DateTime();
            headerHistories = RecordHistory.GetFieldChangesForRecord("schedl", recnum, out creationTime);
            _udfMan.ParentRecordCreationTime = creationTime;
            var criteria = GetCriteria();
            var phaseRecordCreationCode = "tsknum";  // any phase record created within one minute after the parent job record is created doesn't qualify as being a user-created record
            gridHistories = RecordHistory.GetGridChangesForChildRecordsByKey("schlin", criteria, phaseRecordCreationCode, creationTime.AddMinutes(1));
            // Grid1 rows are matched to gridHistories through the schlin.tsknum column.
            FormManager.SetHistoryFlagForControls(this, headerHistories, Grid1, gridHistories,"schlin.tsknum");
        }

        private void Frm10_3_KeyPress(object sender, KeyPressEventArgs eventArgs)
        {
            // Keys.None is passed, so neither key exemption in BlockKeyEntry applies here: while a
            // mode is on, every keypress outside Text1[0] is swallowed.
            eventArgs.Handled = BlockKeyEntry(sender, (int)Keys.None, true);
        }

        /// <summary>
        /// Returns true when a keystroke must be refused because history or security mode is on and
        /// the active control is not Text1[0]. With showMessage set, it also offers to leave that
        /// mode by clicking its menu item. History is checked first, so if both flags were on, only
        /// the history prompt appears.
        /// </summary>
        private bool BlockKeyEntry(Object sender, int KeyAscii, bool showMessage)
        {
            if (IsShowingFieldHistory && ActiveControl != Text1[0] && KeyAscii != 123) // let the user access the menu
            {
                if (showMessage && (DialogResult)MBMessageBox.mbMsgBox(RecordHistory.InViewHistoryModeReminderMessageText, MessageBoxButtons.YesNo) == DialogResult.Yes)
                {
                    Mnu_ViewFieldHistory.PerformClick();
                }
                return true;
            }
            // The same test as for history mode, but with its own exempt key value and its own
            // reminder text.
            if (IsShowingSecurity && ActiveControl != Text1[0] && KeyAscii != 118)
            {
                if (showMessage && (DialogResult)MBMessageBox.mbMsgBox("Reminder: Entry cannot be done while viewing security.\n\nDo you want to exit this mode and return to normal entry mode?", MessageBoxButtons.YesNo) == DialogResult.Yes)
                {
                    Mnu_ViewSecurity.PerformClick();
                }
                return true;
            }
            // False means no viewing mode blocks entry, so the caller handles the key normally.
            return false;
        }

        /// <summary>
        /// Builds the key used for phase-row history: recnum from Text1[0] and phsnum from schcomb,
        /// both converted with Str_Num_Val and stored as strings.
        /// </summary>
        private Dictionary<string, string> GetCriteria()
        {
            var recnum = Text1[0].Text.Str_Num_Val();
            var phsnum = schcomb.Text.Str_Num_Val();
            var critieria = new Dictionary<string, string>();
            critieria.Add("recnum", recnum.ToString());
            critieria.Add("phsnum", phsnum.ToString());
            return critieria;
        }

        /// <summary>
        /// Loads custom-field definitions with ThsFle as the file name if none are cached, and
        /// pushes the current record number to _udfMan only when at least one definition exists.
        /// </summary>
        private void RefreshCustomFields()
        {
            if (_udfMan.UDFData.Count == 0)
            {
                _udfMan.Populate(ThsFle, Text1[0].Text.Str_Num_Val());
            }
            if (_udfMan.UDFData.Count > 0)
            {
                _udfMan.UpdateParentRecord(Text1[0].Text.Str_Num_Val());
            }
        }

        /// <summary>
        /// Reports pending edits as -1 and none as 0, counting both the form's own Changes counter
        /// and the custom-field manager's flag; callers only compare the result with 0.
        /// </summary>
        private int IsRecordChanged()
        {
            if (Changes != 0)
            {
                return -1;
            }
            if (_udfMan.Changes)
            {
                return -1;
            }
            return 0;
        }
        #endregion Event/Class Handling

        #region Window Handling

        /// <summary>
        /// Runs before normal key dispatch. Return or Escape while the note panel is visible only
        /// hides the panel, and returning true keeps the key from reaching the rest of the form.
        /// </summary>
        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            // Recorded on every key, so ImportantNotes_VisibleChanged knows whether the note had
            // focus when it was hidden.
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
        /// While a bolted custom-field window is visible, a left click on this form's toolbar or
        /// menu strip is replayed here when this form is not the active one, so the click still
        /// acts. Each handled click returns before base.WndProc. All other messages go to the base
        /// handler.
        /// </summary>
        protected override void WndProc(ref Message m)
        {
            if (_udfMan.IsBoltedEntryScreen && customFields != null && customFields.Visible)
            {
                if (m.Msg == WM_PARENTNOTIFY)
                {
                    // WM_PARENTNOTIFY carries the child event in WParam; only a left-button-down
                    // is handled, and only when another form is active.
                    if (m.WParam.ToInt32() == WM_LBUTTONDOWN && Form.ActiveForm != this)
                    {
                        var cursorPosition = Cursor.Position;
                        var mousePos = this.PointToClient(cursorPosition);
                        // The cursor is mapped to client coordinates to find which direct child
                        // lies under it; only an MBToolBar or a MenuStrip is handled.
                        var control = this.GetChildAtPoint(mousePos);
                        if (control is MasterBuilder.CodePort.Controls.MBToolBar)
                        {
                            var toolbar = control as MasterBuilder.CodePort.Controls.MBToolBar;
                            mousePos = toolbar.PointToClient(cursorPosition);
                            foreach (object button in toolbar.toolStrip_CommandButtons.Items)
                            {
                                if (button is ToolStripButton)
                                {
                                    var btn = button as ToolStripButton;
                                    // Command-button bounds are relative to their strip, so the
                                    // strip's Left is added to compare with toolbar coordinates.
                                    // For example, a button at X=5 in a strip at Left=40 is tested
                                    // from X=45.
                                    var bounds = new Rectangle(
                                        (btn.Bounds.X + toolbar.toolStrip_CommandButtons.Left),
                                        btn.Bounds.Y,
                                        btn.Bounds.Width,
                                        btn.Bounds.Height);
                                    if (btn != null)
                                    {
                                        if (bounds.Contains(mousePos))
                                        {
                                            // A left-down plus left-up pair is sent with
                                            // mouse_event to replay the click, and the method
                                            // returns so the base handler does not also process
                                            // the notification.
                                            mouse_event(MouseEventFlags.LEFTDOWN | MouseEventFlags.LEFTUP, (uint)mousePos.X, (uint)mousePos.Y, 0, 0);
                                            return;
                                        }
                                    }
                                }
                            }
                            // Data-control buttons are hit-tested with their own bounds, with no
                            // strip offset added.
                            foreach (object button in toolbar.toolStrip_DataControl.Items)
                            {
                                if (button is ToolStripButton)
                                {
                                    var btn = button as ToolStripButton;
                                    var bounds = btn.Bounds;
                                    if (bounds.Contains(mousePos))
                                    {
                                        mouse_event(MouseEventFlags.LEFTDOWN | MouseEventFlags.LEFTUP, (uint)mousePos.X, (uint)mousePos.Y, 0, 0);
                                        return;
                                    }
                                }
                            }
                        }
                        // A top-level menu item under the cursor opens its drop-down if it has
                        // one; otherwise it is clicked directly.
                        if (control is MenuStrip)
                        {
                            var menu = control as MenuStrip;
                            mousePos = menu.PointToClient(cursorPosition);
                            foreach (object item in menu.Items)
                            {
                                if (item is ToolStripMenuItem)
                                {
                                    var menuItem = item as ToolStripMenuItem;
                                    var bounds = menuItem.Bounds;
                                    if (bounds.Contains(mousePos))
                                    {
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
            // Reached for every message not handled above; skipBtnCmd is cleared after each of
            // these.
            base.WndProc(ref m);
            skipBtnCmd = false;
        }

        /// <summary>
        /// This walks the menu tree recursively. Only drop-downs that directly contain tagged leaf
        /// items get the F7 handler, and the handler is added once, however many tagged items
        /// they hold. RemoveMenuItemHandlers walks the same tree to remove it.
        /// </summary>
        private void AddMenuItemHandlers(ToolStripMenuItem menuItem)
        {
            // Separators are skipped, items with sub-items are walked recursively, and only leaf
            // items with a Tag cause the parent drop-down to be subscribed.
            for (int i = 0; i < menuItem.DropDownItems.Count; i++)
            {
                if (!(menuItem.DropDownItems[i] is ToolStripSeparator))
                {
                    if (menuItem.DropDownItems[i] is ToolStripMenuItem)
                    {
                        var childMenuItem = (ToolStripMenuItem)menuItem.DropDownItems[i];
                        if (childMenuItem.DropDownItems.Count > 0)
                        {
                            AddMenuItemHandlers(childMenuItem);
                        }
                        else
                        {
                            if (childMenuItem.Tag != null)
                            {
                                // Only subscribe option menu items
                                menuItem.DropDown.KeyDown -= new KeyEventHandler(DropDownItem_KeyDown);
                                // Removing before adding keeps at most one subscription per
                                // drop-down, even when several tagged leaves share it or the walk
                                // is repeated.
                                menuItem.DropDown.KeyDown += new KeyEventHandler(DropDownItem_KeyDown);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Mirrors AddMenuItemHandlers over the same tree; removing a handler that is not
        /// subscribed has no effect, so repeated removals for several tagged leaves do no harm.
        /// </summary>
        private void RemoveMenuItemHandlers(ToolStripMenuItem menuItem)
        {
            for (int i = 0; i < menuItem.DropDownItems.Count; i++)
            {
                if (!(menuItem.DropDownItems[i] is ToolStripSeparator))
                {
                    if (menuItem.DropDownItems[i] is ToolStripMenuItem)
                    {
                        var childMenuItem = (ToolStripMenuItem)menuItem.DropDownItems[i];
                        if (childMenuItem.DropDownItems.Count > 0)
                        {
                            RemoveMenuItemHandlers(childMenuItem);
                        }
                        else
                        {
                            if (childMenuItem.Tag != null)
                            {
                                // Only unsubscribe option menu items
                                menuItem.DropDown.KeyDown -= new KeyEventHandler(DropDownItem_KeyDown);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Only F7 is handled. The drop-down that raised the event is passed to FormManager to
        /// change option security, and its indicators are redrawn only while security is being
        /// shown.
        /// </summary>
        private void DropDownItem_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode != Keys.F7) return;

            // The sender is the drop-down that AddMenuItemHandlers subscribed, not a menu item, so
            // the cast to ToolStripDropDownMenu matches what was registered.
            var currentMenu = (ToolStripDropDownMenu)sender;
            FormManager.SetOptionSecurity(currentMenu);
            if (IsShowingSecurity)
            {
                FormManager.UpdateSecurityIndicatorForMenuItem(this, currentMenu);
            }
        }

        /// <summary>
        /// Runs after Checked has toggled. Turning security on first turns off field history,
        /// settles unsaved edits and then draws security indicators on this form, the main menu and
        /// any visible bolted custom-field window. Turning it off clears those indicators and
        /// either starts a new record or redisplays the current one.
        /// </summary>
        private void Mnu_ViewSecurity_Click(System.Object eventSender, System.EventArgs eventArgs)
        {
            if (Mnu_ViewSecurity.Checked)
            {
                if (IsShowingFieldHistory)
                {
                    Mnu_ViewFieldHistory.PerformClick();
                }
                // Yes saves and redisplays, and leaves the mode off if the save did not complete.
                // No checks whether the record is stored, then redisplays it or starts a new one.
                // Cancel unchecks the menu.
                if (IsRecordChanged() != 0)
                {
                    // Captured before any save or redisplay so the same number is used for the
                    // existence check and for Dsp_Rcd.
                    var recnum = Text1[0].Text.Str_Num_Val();
                    var bullet = Convert.ToChar(8226);
                    var prompt = "This record contains unsaved changes. Do you want to save these changes before viewing security?\n\n" +
                                    "   " + bullet + " Click Yes to save your changes.\n" +
                                    "   " + bullet + " Click No to discard your changes.\n" +
                                    "   " + bullet + " Click Cancel to return to the record without viewing security.";
                    var result = (DialogResult)MBMessageBox.mbMsgBox(prompt, MessageBoxButtons.YesNoCancel);
                    if (result == DialogResult.Yes)
                    {
                        Mnu_Save.PerformClick();
                        if (IsRecordChanged() != 0)
                        {
                            Mnu_ViewSecurity.Checked = false;
                            return;
                        }
                        else
                        {
                            using (var conn = DatabaseConnection.singleton.Database.CreateConnection())
                            {
                                Dsp_Rcd(conn, recnum);
                            }
                        }
                    }
                    else if (result == DialogResult.No)
                    {
                        using (var conn = DatabaseConnection.singleton.Database.CreateConnection())
                        {
                            // An unsaved new record has nothing to redisplay, so the stored row is
                            // checked for first.
                            if(MiddleMan.RecordExists(conn, ThsFle, recnum.ToString(), "recnum"))
                            {
                                Dsp_Rcd(conn, recnum);
                            }
                            else
                            {
                                // Changes is cleared before New is clicked, so the discarded edits
                                // are no longer counted as pending.
                                Changes = 0;
                                Mnu_New.PerformClick();
                            }
                        }
                    }
                    else
                    {
                        // Let's toggle off the menu item's checked value
                        Mnu_ViewSecurity.Checked = false;
                        return;
                    }
                }
                // The flag is set before the indicators are drawn, and _udfMan and the bolted
                // window are then switched into security mode as well.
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
                // Indicators are cleared on this form, the main menu and a visible bolted window
                // before the record is shown again.
                IsShowingSecurity = false;

                FormManager.ClearSecurityIndicators(this, MainMenu1);
                _udfMan.IsShowingSecurity = false;

                if (_udfMan.IsBoltedEntryScreen && customFields != null && customFields.Visible)
                {
                    customFields.IsShowingSecurity = false;
                    customFields.ClearSecurityIndicators();
                }
                // Which path runs depends only on whether Text1[0] is enabled: if it is, New is
                // clicked; if not, the record in Text1[0] is redisplayed from the database.
                if (Text1[0].Enabled)
                {
                    Mnu_New.PerformClick();
                }
                else
                {
                    using (var conn = DatabaseConnection.singleton.Database.CreateConnection())
                    {
                        Dsp_Rcd(conn, Text1[0].Text.Str_Num_Val());
                    }
                }
            }
        }
        #endregion Window Handling

    #region Windows Form Designer generated code	

    /// <summary>
    /// The shared default form. The getter creates a new one when none exists or the old one was
    /// disposed; the setter replaces it with any value, including null.
    /// </summary>
    public static Frm10_3 DefInstance
    {
        get
        {
            if (m_vb6FormDefInstance == null || m_vb6FormDefInstance.IsDisposed)
            {
                // The flag is raised around construction so the constructor registers the new
                // object as the default instance.
                m_InitializingDefInstance = true;
                m_vb6FormDefInstance = new Frm10_3();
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

    /// <summary>
    /// While there is no default instance, the form registers itself as the default when built by
    /// DefInstance, or when it is the type that declares the assembly's entry point. Otherwise the
    /// instance stays separate. The designer setup runs with isInitializingComponent raised, and
    /// the control-array initializers run after it.
    /// </summary>
    public Frm10_3() : base()
    {
        if (m_vb6FormDefInstance is null)
        {
            if (m_InitializingDefInstance)
                m_vb6FormDefInstance = this;
            else
            {
                // Any exception from the entry-point check, such as a missing entry point, is
                // logged and the form is still built without becoming the default.
                try
                {
                    // For the start-up form, the first instance created is the default instance.
                    if (System.Reflection.Assembly.GetExecutingAssembly().EntryPoint.DeclaringType == GetType())
                        m_vb6FormDefInstance = this;
                }
                catch (Exception ex)
                {
                    Log.Exception(ex);
                }
            }
        }

        //This call is required by the designer.
        isInitializingComponent = true;
        // isInitializingComponent is true only for the duration of InitializeComponent.
        InitializeComponent();
        isInitializingComponent = false;
        InitializeMnu_Pop();
		InitializeBtn_View();
		InitializeText2();
		InitializeBtn_Sht();
		InitializeBtn_Gtx2();
		InitializeBtn_Gtx();
		InitializeBtn_Wnd();
		InitializeGrid2();
		InitializeOption1();
		InitializeText1();
		InitializeBtn_Dtl();
	}

	/// <summary>
	/// When called with Disposing true, the designer's component container is disposed before the
	/// base form is disposed; with false, only the base dispose runs.
	/// </summary>
	[DebuggerNonUserCode()]
	protected override void Dispose(bool Disposing)
	{
		if (Disposing) {
			if (components != null) {
				components.Dispose();
			}
		}
		base.Dispose(Disposing);
	}
	
	#endregion
}
}
