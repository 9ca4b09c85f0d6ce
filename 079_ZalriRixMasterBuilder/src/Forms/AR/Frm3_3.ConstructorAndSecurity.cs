/*
 * Implements part of a Windows Forms data-entry form: its lazily created shared default instance,
 * the construction order that fills its control arrays, and a "view security" mode. While that
 * mode is on, keystrokes are blocked and F7 on a menu drop-down sets option security for that
 * drop-down. Entering the mode first resolves unsaved changes, and leaving it resets the record
 * through the New menu item. The file also finds menu items by tag, sets the posting period on the
 * toolbar, and shows an Important Notes panel for the customer code, which Return or Escape
 * closes.
 */
using System;
using System.Windows.Forms;
using Sage.Diagnostics;
using ZalriRix.BusinessLogic;
using ZalriRix.MasterBuilder.CodePort.Controls;
using ZalriRix.MasterBuilder.UIManagement;
using ZalriRix.Messaging;
using ZalriRix.StringUtilities;

namespace ZalriRix.MasterBuilder.Forms.AR {

    internal partial class Frm3_3 : ZalriRix.MasterBuilder.CodePort.Controls.VbxForm {

        /// <summary>
        /// Each design measure is scaled by the DPI factor and truncated by the int cast; for
        /// example, 840 at a factor of 1.5 gives 1260, and 100 at 1.25 gives 125.
        /// </summary>
        private int formDesignWidth = (int)(840 * GlobalConstants.dpiFactor);
        private int textBoxDesignWidth = (int)(200 * GlobalConstants.dpiFactor);
        private int labelBoxDesignWidth = (int)(100 * GlobalConstants.dpiFactor);

        private int spaceBeforeColumnTwo = (int)(116 * GlobalConstants.dpiFactor);
        private int spaceBeforeColumnThree = (int)(80 * GlobalConstants.dpiFactor);

        private int spaceBeforeFooterColumnTwo = (int)(172 * GlobalConstants.dpiFactor);
        private int spaceBeforeFooterColumnThree = (int)(168 * GlobalConstants.dpiFactor);
        string ThsFle = string.Empty;
        string LstDta = string.Empty;
        string LstSrv = string.Empty;
        ContextMenuStrip popup = new ContextMenuStrip();
        public string manualReceiptDate = string.Empty;
        public string manualReceiptVANReference = string.Empty;
        public string manualReceiptCardHolderName = string.Empty;
        public string manualReceiptPaymentType = string.Empty;
        public string manualReceiptLast4 = string.Empty;
        private string tempManualReceiptDate = string.Empty;
        private string tempManualReceiptVANReference = string.Empty;
        private string tempManualReceiptCardHolderName = string.Empty;
        private string tempManualReceiptPaymentType = string.Empty;
        private string tempManualReceiptLast4 = string.Empty;

        private string _merchantID = string.Empty;
        private string _merchantKey = string.Empty;
        string formBasicCaption = string.Empty;

        /// <summary>
        /// The sizes of these arrays are fixed here, and the Initialize calls in the constructor
        /// fill them; an index at or past a size, such as Text1[34], throws.
        /// </summary>
        public Button[] Btn_Gtx = new Button[3];
        public Button[] Btn_Sht = new Button[1];
        public Button[] Btn_View = new Button[2];
        public Button[] Btn_Wnd = new Button[1];
        public Label[] Label1 = new Label[9];
        public ToolStripItem[] Mnu_Pop = new ToolStripItem[1];
        public RadioButton[] Opt_Dsply = new RadioButton[3];
        public VbxTextBox[] Text1 = new VbxTextBox[34];

        #region Default Instance

        /// <summary>
        /// The getter builds a new form when none exists or the old one was disposed. It raises
        /// m_InitializingDefInstance so the constructor stores itself as the default instance. The
        /// setter can replace or clear that instance directly.
        /// </summary>
        public static Frm3_3 DefInstance {
            get {
                if (m_vb6FormDefInstance == null || m_vb6FormDefInstance.IsDisposed) {
                    m_InitializingDefInstance = true;
                    m_vb6FormDefInstance = new Frm3_3();
                    m_InitializingDefInstance = false;
                    m_vb6FormDefInstance.mHasDefInstance = true;
                }
                return m_vb6FormDefInstance;
            }
            set {
                m_vb6FormDefInstance = value;
            }
        }
        #endregion 

        #region New

        public Frm3_3()
        {
            // A form claims the default slot only while it is empty, so forms created later with
            // new do not displace the shared instance.
            if (m_vb6FormDefInstance == null)
            {
                //This tries to set the class default instance by reference. If m_InitializingDefInstance is true then set the default instance to me
                if (m_InitializingDefInstance)
                {
                    m_vb6FormDefInstance = this;
                }
                else
                {
                    // We need to check the caller to see if our form is creating its own default instance or another form is using an implicitly created one. 
                    try
                    {
                        // If the executing assembly has no entry point, EntryPoint is null and
                        // reading DeclaringType throws; the catch logs this and leaves the default
                        // instance unset.
                        var entryAssembly = System.Reflection.Assembly.GetExecutingAssembly().EntryPoint;
                        if (entryAssembly.DeclaringType == GetType())
                        {
                            m_vb6FormDefInstance = this;
                        }
                    }
                    catch (Exception e)
                    {
                        Log.Exception(e, string.Empty, "");
                    }	
                }
            }
            //This call is required by the Windows Form Designer.
            isInitializingComponent = true;
            InitializeComponent();
            isInitializingComponent = false;
            // This reads the tab index only after InitializeComponent has set up SSTab1, so the
            // value is the tab the designer selected.
            SSTab1PreviousTab = SSTab1.SelectedIndex;

            // Assign the items in the form's control arrays.
            InitializeLabel1();
            InitializeMnu_Pop();
            InitializeText1();
            InitializeBtn_View();
            InitializeBtn_Gtx();
            InitializeBtn_Wnd();
            InitializeBtn_Sht();
            InitializeOpt_Dsply();
        }
        #endregion 

        #region "Upgrade Support "

        /// <summary>
        /// Form overrides dispose to clean up the component list.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode]
        protected override void Dispose(bool Disposing)
        {
            // Owned components are released only on an explicit Dispose; finalizer-driven calls go
            // straight to the base class.
            if (Disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(Disposing);
        }

        /// <summary>
        /// The handler goes on the containing drop-down, not the item. It is added once, however
        /// many tagged leaf items that drop-down holds, and RemoveMenuItemHandlers mirrors the same
        /// walk to take it off.
        /// </summary>
        void AddMenuItemHandlers(ToolStripMenuItem menuItem) {
            // Separators are skipped, and items that have children are searched recursively. A
            // childless item with a Tag causes the handler to be attached to its parent drop-down.
            // The handler is removed before it is added, so a drop-down holding three tagged
            // leaves runs -= and += three times but still ends with one subscription.
            for (int i = 0; i < menuItem.DropDownItems.Count; i++) {
                if (!(menuItem.DropDownItems[i] is ToolStripSeparator)) {
                    if (menuItem.DropDownItems[i] is ToolStripMenuItem) {
                        // found a sub-menu
                        if (((ToolStripMenuItem)menuItem.DropDownItems[i]).DropDownItems.Count > 0) {
                            // iterate for the menu's sub-menus recursively 
                            AddMenuItemHandlers((ToolStripMenuItem)menuItem.DropDownItems[i]);
                        }
                        else if (menuItem.DropDownItems[i].Tag != null) {
                            // wires the menu's items KeyDown event handler to our custom handler method
                            menuItem.DropDown.KeyDown -= DropDownItem_KeyDown;
                            menuItem.DropDown.KeyDown += DropDownItem_KeyDown;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Walks the menu in the same order as AddMenuItemHandlers, so each drop-down that was
        /// given the handler loses it.
        /// </summary>
        void RemoveMenuItemHandlers(ToolStripMenuItem menuItem) {
            for (int i = 0; i < menuItem.DropDownItems.Count; i++) {
                if (!(menuItem.DropDownItems[i] is ToolStripSeparator)) {
                    if (menuItem.DropDownItems[i] is ToolStripMenuItem) {
                        if (((ToolStripMenuItem)menuItem.DropDownItems[i]).DropDownItems.Count > 0) {
                            RemoveMenuItemHandlers((ToolStripMenuItem)menuItem.DropDownItems[i]);
                        }
                        else if (menuItem.DropDownItems[i].Tag != null) {
                            menuItem.DropDown.KeyDown -= DropDownItem_KeyDown;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Any key other than F7 is ignored. The sender is cast to a drop-down menu because the
        /// handler is attached to menuItem.DropDown, not to the item.
        /// </summary>
        void DropDownItem_KeyDown(object sender, KeyEventArgs e) {
            if (e.KeyCode != Keys.F7) return;

            ToolStripDropDownMenu toolStripMenuItem = (ToolStripDropDownMenu) sender;

            FormManager.SetOptionSecurity(toolStripMenuItem);

            // Security is set on every F7, but the on-screen indicator is refreshed only while
            // security is being viewed.
            if (IsShowingSecurity) FormManager.UpdateSecurityIndicatorForMenuItem(this, toolStripMenuItem);
        }

        private ToolStripMenuItem GetMenuItem(string menuItemTag) {
            ToolStripMenuItem retVal = null;

            // Only top-level items are searched, and the first that returns a match ends the loop.
            // The foreach cast throws if Items holds anything other than a ToolStripMenuItem.
            foreach (ToolStripMenuItem menuItem in MainMenu1.Items) {
                retVal = GetMenuItem(menuItem, menuItemTag);
                if (retVal != null) break;
            }
            return retVal;
        }

        private ToolStripMenuItem GetMenuItem(ToolStripMenuItem menuItem, string menuItemTag) {

            ToolStripMenuItem retVal = null;

            // The scan does not stop at a hit, so within one menu the last matching leaf wins. For
            // example, if two leaves are tagged "X", the second is returned. A null result from a
            // sub-menu never overwrites an earlier match. Items that have children are never
            // matched themselves.
            for (int i = 0; i < menuItem.DropDownItems.Count; i++) {
                if (!(menuItem.DropDownItems[i] is ToolStripSeparator)) {
                    if (menuItem.DropDownItems[i] is ToolStripMenuItem) {
                        if (((ToolStripMenuItem)menuItem.DropDownItems[i]).DropDownItems.Count > 0) {
                            ToolStripMenuItem subMenuItem = GetMenuItem((ToolStripMenuItem)menuItem.DropDownItems[i], menuItemTag);
                            if (subMenuItem != null) retVal = subMenuItem;
                        }
                        else if (menuItem.DropDownItems[i].Tag != null && menuItem.DropDownItems[i].Tag.ToString() == menuItemTag) {
                            retVal = (ToolStripMenuItem)menuItem.DropDownItems[i];
                        }
                    }
                }
            }

            return retVal;
        }

        #endregion

        private void Mnu_ViewSecurity_Click(Object sender, System.EventArgs eventArgs)
        {
            // Before security view is entered, unsaved changes must be saved, discarded or the
            // request cancelled.
            if (Mnu_ViewSecurity.Checked) {
                if (Changes != 0) {
                    // The value 8226 is the Unicode bullet character (U+2022), which marks each
                    // choice in the prompt.
                    Char vbTab = System.Convert.ToChar(8226);

                    string tmp = "This record contains unsaved changes. Do you want to save these changes before viewing security?\n\n" +
                                 "   " + vbTab + " Click Yes to save your changes.\n" +
                                 "   " + vbTab + " Click No to discard your changes.\n" +
                                 "   " + vbTab + " Click Cancel to return to the record without viewing security.";

                    // mbMsgBox returns an int, which is cast back to a DialogResult so it can be
                    // compared below.
                    DialogResult response = (DialogResult) MBMessageBox.mbMsgBox(tmp, (int) MessageBoxButtons.YesNoCancel);

                    if (response == DialogResult.Yes) {
                        Mnu_Save.PerformClick();

                        // If Changes is still nonzero after Save runs, the save did not clear it,
                        // so the menu is unchecked and security view is not entered.
                        if (Changes != 0) {
                            Mnu_ViewSecurity.Checked = false;
                            return;
                        }
                    }
                    else if (response == DialogResult.No) {
                        // Changes is zeroed before New runs, so the discarded edits no longer
                        // count as pending.
                        Changes = 0;
                        Mnu_New.PerformClick();
                    }
                    else {
                        // Cancel leaves the record as it is and reverts the check mark.
                        Mnu_ViewSecurity.Checked = false;
                        return;
                    }
                }
                IsShowingSecurity = true;
                FormManager.SetSecurityIndicators(this, MainMenu1);
            }
            else {
                // Leaving security view clears the indicators and then starts a fresh record
                // through New.
                IsShowingSecurity = false;
                FormManager.ClearSecurityIndicators(this, MainMenu1);
                Mnu_New.PerformClick();
            }
        }

        void Frm3_3_KeyPress(Object sender, System.Windows.Forms.KeyPressEventArgs eventArgs)
        {
            // Passing Keys.None gives KeyAscii a value of 0, so the 118 exemption never applies to
            // this caller, and a message is always offered.
            eventArgs.Handled = BlockKeyEntry(sender, (int)Keys.None, true);
        }

        private bool BlockKeyEntry(System.Object sender, int KeyAscii, bool showMessage)
        {
            bool BlockKeyEntryRet = false;
            // A key is blocked only when all three conditions hold. For example, with security
            // showing, focus on Text1[5] and KeyAscii 0, the key is blocked, while the same key
            // with focus on Text1[0] passes.
            if (IsShowingSecurity && ActiveControl != Text1[0] && KeyAscii != 118) //118 is "v"
            {
                if (showMessage)
                {
                    if (MBMessageBox.mbMsgBox("Reminder: Entry cannot be done while viewing security.\n\nDo you want to exit this mode and return to normal entry mode?", (int) System.Windows.Forms.MessageBoxButtons.YesNo) == ((int) System.Windows.Forms.DialogResult.Yes)) 
                    {
                        // Choosing Yes runs Mnu_ViewSecurity_Click to leave the mode, but the
                        // current key is still reported as blocked.
                        Mnu_ViewSecurity.PerformClick();
                    }
                }
                BlockKeyEntryRet = true;
            }
            return BlockKeyEntryRet;
        }

        private void SetPeriodFromDate(NorveTor.SQL.Connection connection) {
            // The posting period is derived from the raw text of the transaction-date box.
            FormManager.SetPostingPeriodFromDate(connection, mbToolBar1, Text1[(int) FRM.fldTransactionDate].Text);
        }

        private void SetPeriodToCompanyDefault(NorveTor.SQL.Connection connection) {
            // The toolbar is reset to the ledger's default period and the current fiscal year only
            // when UsePeriodSetFromDate is on; otherwise nothing changes.
            if (GlobalConstants.UsePeriodSetFromDate) {
                mbToolBar1.SetPostingPeriodOnButton(LedgerProps.DefaultPeriod, PeriodHelper.GetCurrentFiscalYear(connection));
            }
        }

        private void ImportantNotes_VisibleChanged(object sender, EventArgs e) {
            // focusOnImportantNotes is captured in ProcessCmdKey before the panel hides. Focus
            // moves to the next tab stop only when the notes panel itself had focus.
            if (!ImportantNotes.Visible && focusOnImportantNotes) {
                FormManager.Frm_Nxt_Tab(this);
            }
        }

        /// <summary>
        /// Attempts to retrieve an Important Notes event for the given caller.
        /// </summary>
        private void DisplayImportantNote(string existingNotes = "") {
            // With no customer code there is nothing to look up, so the panel is hidden without a
            // lookup.
            if (string.IsNullOrEmpty(Text1[(int) FRM.Cus_Code].Text)) {
                ImportantNotes.Visible = false;
                return;
            }

            string importantNotes = MBString.GetImportantNotes(Text1[(int) FRM.Cus_Code].Text, existingNotes);

            if (!string.IsNullOrEmpty(importantNotes)) {
                // When notes are found, this path updates the panel's text but does not change its
                // visibility.
                ImportantNotes.SetText(importantNotes);
            }
            else {
                ImportantNotes.Visible = false;
            }
        }

        protected override bool ProcessCmdKey(ref Message msg, Keys keyData) {
            // This is recorded on every command key, before any hiding below, so
            // ImportantNotes_VisibleChanged can tell whether focus was on the panel.
            focusOnImportantNotes = ActiveControl == ImportantNotes;

            if (ImportantNotes.Visible) {
                // While the notes are shown, Return or Escape only closes them. Returning true
                // stops the key from reaching the form or the focused control.
                if (keyData == Keys.Return || keyData == Keys.Escape) {
                    ImportantNotes.Visible = false;
                    return true;
                }
            }
            return base.ProcessCmdKey(ref msg, keyData);
        }
    }
}
