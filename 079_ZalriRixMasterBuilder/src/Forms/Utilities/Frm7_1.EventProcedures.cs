/*
 * Drives the company information form: it keeps one shared default instance, handles menu commands
 * and key presses, and manages two display modes, field history and security, during which normal
 * entry is blocked. The two menu toggles switch each other off, and neither mode can be entered
 * while Changes is nonzero. Key handlers on the form, the combo boxes and the menu drop-downs all
 * consult IsShowingFieldHistory and IsShowingSecurity, letting F12 (history) or F7 (security)
 * through while swallowing other keys. Helpers also pick the company background color, copy the
 * report logo into the company data folder and show or dismiss the important-notes popup.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Windows.Forms;
using System.Drawing;
using ZalriRix.MasterBuilder.CodePort.Controls;
using Sage.Diagnostics;
using Sage.Serialization;
using ZalriRix.MasterBuilder.Forms.MBSecurity;
using ZalriRix.MasterBuilder.AppInit;
using ZalriRix.DataAccess;
using ZalriRix.BusinessLogic;
using ZalriRix.BusinessObjects;
using ZalriRix.Foundation;
using ZalriRix.IntegrationUtilities;
using ZalriRix.Messaging;
using ZalriRix.MasterBuilder.Forms.Main;
using ZalriRix.MasterBuilder.UIManagement;
using ZalriRix.MasterBuilder.UIManagement.Drawing;
using ZalriRix.MasterBuilder.UserMessages;
using ZalriRix.PayrollTax;
using ZalriRix.PathUtilities;
using ZalriRix.ReportManager;
using ZalriRix.StringUtilities;
using ZalriRix.SageID;

namespace ZalriRix.MasterBuilder.Forms.Utilities
{    /// <summary>
    /// Visual Basic Version 6.0 Form Class that has been modified for load-time instantiation and for use in the Visual C# .NET
    /// environment.
    /// The original form is "Frm7_1.frm".  This form was originally titled
    /// "Company Information".
    /// It is located in the "Utilities Module" Sub-System.
    /// </summary>
    internal partial class Frm7_1 : VbxForm
    {
        #region Windows Form Designer generated code

        /// <summary>
        /// Registers this instance as the default instance only when none exists yet: either the
        /// DefInstance getter is constructing it, or this type declares the assembly entry point.
        /// </summary>
        public Frm7_1()
            : base()
        {
            if (m_vb6FormDefInstance == null)
            {
                // m_InitializingDefInstance is true only inside the DefInstance getter, so the
                // object being built there claims the slot directly.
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
                    catch (Exception e)
                    {
                        // A failure while reading the entry point is logged and swallowed, so
                        // construction continues without registering a default instance.
                        Log.Exception(e);
                    }
                }
            }
            //This call is required by the Windows Form Designer.
            InitializeComponent();
            // These initializers run after InitializeComponent, once the designer has created the
            // form's controls.
            InitializeQry_Btn();
            InitializeCheck1();
            InitializeText1();
            InitializeBtn_Wnd();
            InitializeBtn_Sht();
        }


        //Form overrides dispose to clean up the component list.
        [System.Diagnostics.DebuggerNonUserCode()]
        protected override void Dispose(bool Disposing)
        {
            // Disposing is true for an explicit Dispose call; only then are the container's
            // components released before the base class cleans up.
            if (Disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(Disposing);
        }

        #endregion
        /// <summary>
        /// Lazily creates the shared form and creates a fresh one when the stored instance has been
        /// disposed, so callers never receive a closed form.
        /// </summary>
        public static Frm7_1 DefInstance
        {
            get
            {
                if (m_vb6FormDefInstance == null || m_vb6FormDefInstance.IsDisposed)
                {
                    // The flag is raised only for the duration of the constructor call, so the
                    // constructor stores itself as the default instance without checking the entry
                    // point.
                    m_InitializingDefInstance = true;
                    m_vb6FormDefInstance = new Frm7_1();
                    m_InitializingDefInstance = false;
                    // Marks the instance as created through this getter rather than by a direct
                    // new.
                    m_vb6FormDefInstance.mHasDefInstance = true;
                }
                return m_vb6FormDefInstance;
            }
            set
            {
                // Setting null makes the next get build a new instance.
                m_vb6FormDefInstance = value;
            }
        }

        #region Class/Local/Instance Variables
        // string to hold current file name for default schemes loader print routines
        string ThsFle = string.Empty;
        // used in executable to load the default scheme files into the company folders
        public string DftCmp = string.Empty;
        private string _MerchantIDLoaded = string.Empty;
        private string _MerchantKeyLoaded = string.Empty;
        private string formBasicCaption = string.Empty;
        /// <summary>
        /// Starts at the global default background color.
        /// </summary>
        private Color CompanyColor = GlobalConstants.DefaultCompanyBackgroundColor;
        /// <summary>
        /// Field changes for the company record, loaded when field-history mode is turned on and
        /// read by the F12 handlers; reset to an empty list when the mode is turned off.
        /// </summary>
        private List<FieldChange> headerHistories = new List<FieldChange>();

        // these are the window, short, qry & check arrays
        public System.Windows.Forms.Button[] Btn_Wnd = new System.Windows.Forms.Button[1];
        /// <summary>
        /// Fixed-size arrays; the code in this file addresses Text1 slots 0, 37, 64 and 67.
        /// </summary>
        public VbxCheckBox[] Check1 = new VbxCheckBox[15];

        public VbxTextBox[] Text1 = new VbxTextBox[80];
        #endregion

        #region Event Procedures
        /// <summary>
        /// Stores the menu's check state in the database. It requires exclusive access and aborts
        /// with a message otherwise.
        /// </summary>
        void Mnu_UseAlternateDateFormat_Click(System.Object sender, System.EventArgs e)
        {
            if (!DatabaseConnection.singleton.ExclusiveAccess)
            {
                MBMessageBox.mbMsgBox("Unable to continue. Company administrator rights and exclusive access are required to perform this task.");
                return;
            }

            using (NorveTor.SQL.Connection conn = ZalriRix.DataAccess.DatabaseConnection.singleton.Database.CreateConnection())
            {
                try
                {
                    using (NorveTor.SQL.Transaction trans = conn.BeginTransaction())
                    {
                        // Convert.ToInt32 on CheckState gives 0 for Unchecked, 1 for Checked and 2
                        // for Indeterminate, and that digit string is written to the usdate field.
                        MiddleMan.IsUpdatedField(trans, "dbprps", "usdate", Convert.ToInt32(Mnu_UseAlternateDateFormat.CheckState).ToString(), "", "", false);
                        trans.Commit();
                    }
                }
                catch (NorveTor.SQL.Exceptions.SQLException ex)
                {
                    Log.Exception(ex);
                    // After a SQL error the method returns early, so the Canada refresh below is
                    // skipped.
                    MessageStrings.ShowSQLErrorMessage(ex.Message);
                    return;
                }
                // For the Canadian contractor edition, after the commit, the company date format
                // is reapplied and the fiscal year end is re-read on the same connection so it
                // follows the new setting.
                if (GateKeeper.GetProductEdition() == ProductEdition.cpContractorCanada)
                {

                    Date.SetCompanyCanadaDateFormat();
                    LedgerProps.FiscalYearEnd = MiddleMan.GetField(conn, "lgrset", "fscyrd");
                }
            }
        }


        private void Frm7_1_Shown(System.Object sender, System.EventArgs e)
        {
            // Recomputes the title from the stored basic caption so it fits the current width and
            // caption-bar buttons.
            this.Text = FormManager.GetDynamicWindowTitle(formBasicCaption, this.Width, this.Font, this.ControlBox, this.MinimizeBox, this.MaximizeBox);
        }

        void cmbPolicyOriginCode_Enter(System.Object sender, System.EventArgs e)
        {
            // Entering the combo sets Changes nonzero, which the history and security toggles
            // treat as unsaved changes.
            Changes = - 1;
        }


        private void cmbPolicyOriginCode_Click(System.Object eventSender, System.EventArgs eventArgs)
        {
            FormManager.Frm_Cmb_Gfc(cmbPolicyOriginCode);
        }

        private void cmbPolicyOriginCode_KeyPress(System.Object eventSender, System.Windows.Forms.KeyPressEventArgs eventArgs)
        {
            // The key is passed as an int by reference; FormManager may rewrite it, and a result
            // of 0 means the keystroke is suppressed.
            int KeyAscii = eventArgs.KeyChar;
            FormManager.Frm_Cmb_Prs(ref KeyAscii);
            if (KeyAscii == 0)
            {
                eventArgs.Handled = true;
            }
            // Writes the possibly changed character back so the combo receives FormManager's
            // translation.
            eventArgs.KeyChar = Convert.ToChar(KeyAscii);
        }

        private void cmbPolicyOriginCode_SelectedIndexChanged(System.Object eventSender, System.EventArgs eventArgs)
        {
            // Routes selection changes through the click handler so mouse and keyboard selection
            // are handled the same way.
            cmbPolicyOriginCode_Click(eventSender, eventArgs);
        }

        private void Frm7_1_KeyDown(System.Object sender, System.Windows.Forms.KeyEventArgs eventArgs)
        {
            if (eventArgs.KeyCode == System.Windows.Forms.Keys.Space)
            {
                // Only Space reaches BlockKeyEntry here, with showMessage false, so a blocked
                // Space is swallowed silently; KeyPress shows the prompt for the same keystroke.
                eventArgs.Handled = BlockKeyEntry(sender, (ushort)eventArgs.KeyCode, false);
            }
        }

        private void Combo1_KeyDown(System.Object eventSender, System.Windows.Forms.KeyEventArgs eventArgs)
        {
            int KeyCode = (int)eventArgs.KeyCode;

            // In history mode every key is swallowed; F12 additionally opens the history for this
            // combo's DataField when that field has recorded changes.
            if (IsShowingFieldHistory)
            {
                if ((((VbxComboBox)eventSender).HasChangeHistory) && (eventArgs.KeyCode == System.Windows.Forms.Keys.F12))
                {
                    VbxComboBox comboBox = (VbxComboBox)eventSender;
                    RecordHistory.ShowFieldHistory(headerHistories, comboBox.DataField, "Company Information", string.Empty, this);
                }
                eventArgs.Handled = true;
            }
            else if (IsShowingSecurity && eventArgs.KeyCode != Keys.F7)
            {
                eventArgs.Handled = true;
            }
            else
            {
                // The key code is passed by reference, but the returned value is not copied back
                // to the event args.
                FormManager.Frm_Cmb_Dwn(this.Combo1, ref KeyCode);
                // Reached in security mode only for F7, so the indicator is refreshed after the
                // security change that key makes.
                if (IsShowingSecurity)
                {
                    FormManager.UpdateSecurityIndicator(this.Combo1);
                }
            }
        }

        /// <summary>
        /// Same three-way key handling as Combo1_KeyDown, applied to the policy origin combo.
        /// </summary>
        private void cmbPolicyOriginCode_KeyDown(System.Object eventSender, System.Windows.Forms.KeyEventArgs eventArgs)
        {
            int KeyCode = (int)eventArgs.KeyCode;

            if (IsShowingFieldHistory)
            {
                if ((((VbxComboBox)eventSender).HasChangeHistory) && (eventArgs.KeyCode == Keys.F12))
                {
                    VbxComboBox comboBox = (VbxComboBox)eventSender;
                    RecordHistory.ShowFieldHistory(headerHistories, comboBox.DataField, "Company Information", string.Empty, this);
                }
                eventArgs.Handled = true;
            }
            else if (IsShowingSecurity && eventArgs.KeyCode != Keys.F7)
            {
                eventArgs.Handled = true;
            }
            else
            {
                FormManager.Frm_Cmb_Dwn(this.cmbPolicyOriginCode, ref KeyCode);
                if (IsShowingSecurity)
                {
                    FormManager.UpdateSecurityIndicator(this.cmbPolicyOriginCode);
                }
            }
        }

        private void Mnu_ViewRecordHistory_Click(object sender, EventArgs e)
        {
            // The empty dictionary supplies no key values, so the lookup covers the single company
            // record as a whole.
            List<AuditRecord> history = RecordHistory.GetCompleteHistoryForRecord("cmpany", new Dictionary<string, string>());
            RecordHistory.DisplayRecordHistory(new SortableBindingList<AuditRecord>(history), "History for Company Information", this);

        }

        private void Mnu_ViewFieldHistory_Click(object sender, EventArgs e)
        {
            // Checked already holds the new state when this handler runs. Turning history on first
            // leaves security mode by clicking that menu, so security is switched off even if the
            // unsaved-changes check then refuses history mode.
            if (Mnu_ViewFieldHistory.Checked)
            {
                if (IsShowingSecurity)
                {
                    this.Mnu_ViewSecurity.PerformClick();
                }
                if (this.Changes != 0)
                {
                    MBMessageBox.mbMsgBox("You have unsaved changes. You need to save or cancel these changes before viewing field history.");
                    // Unchecks the menu so the checkmark matches the mode, which stays off.
                    Mnu_ViewFieldHistory.Checked = false;
                    return;
                }

                IsShowingFieldHistory = true;
            }
            else
            {
                IsShowingFieldHistory = false;
            }
            SetFieldHistoryIndicators();
        }

        private void SetFieldHistoryIndicators()
        {
            if (IsShowingFieldHistory)
            {
                DateTime timestamp = new DateTime();
                // Loads the changes for record key 0; the returned timestamp is not used.
                this.headerHistories = RecordHistory.GetFieldChangesForRecord("cmpany", 0, out timestamp);
                FormManager.SetHistoryFlagForControls(this, this.headerHistories);
            }
            else
            {
                this.headerHistories = new List<FieldChange>();
                FormManager.ClearHistoryIndicatorsForControls(this);
            }
        }

        private void Frm7_1_KeyPress(System.Object sender, System.Windows.Forms.KeyPressEventArgs eventArgs)
        {
            // Keys.None (0) never equals F12 or F7, so every character typed in either mode is
            // blocked unless Text1[0] is active, and the user is offered a way out.
            eventArgs.Handled = BlockKeyEntry(sender, (int)Keys.None, true);
        }

        /// <summary>
        /// Returns true when the key must be swallowed. History mode is checked before security
        /// mode; Text1[0] stays editable in both, and the mode's own key (F12 or F7) is exempt.
        /// </summary>
        private bool BlockKeyEntry(Object sender, int KeyAscii, bool showMessage)
        {
            if (IsShowingFieldHistory && this.ActiveControl != this.Text1[0] && KeyAscii != (int)Keys.F12)
            {
                if (showMessage && MBMessageBox.mbMsgBox(RecordHistory.InViewHistoryModeReminderMessageText, MBMessageBoxButtons.vbYesNo) == DialogResult.Yes)
                {
                    // A Yes answer leaves the mode by clicking its menu item, so the toggle
                    // handler's cleanup runs; the key is still swallowed.
                    this.Mnu_ViewFieldHistory.PerformClick();
                }
                return true;
            }
            if (IsShowingSecurity && this.ActiveControl != this.Text1[0] && KeyAscii != (int)Keys.F7)
            {
                if (showMessage && MBMessageBox.mbMsgBox("Reminder: Entry cannot be done while viewing security.\n\nDo you want to exit this mode and return to normal entry mode?", MBMessageBoxButtons.vbYesNo) == DialogResult.Yes)
                {
                    this.Mnu_ViewSecurity.PerformClick();
                }

                return true;
            }
            return false;
        }

        /// <summary>
        /// Opens a color picker seeded from the name in Text1[64]. On OK it applies and stores the
        /// choice after any archive-color warning is accepted.
        /// </summary>
        private void PickCompanyBackcolor()
        {
            FormManager.Frm_Set_Fcs(Text1[64]);

            using (ColorPickerDialog colorPicker = new ColorPickerDialog())
            {
                Color colorSelection = GlobalConstants.DefaultCompanyBackgroundColor;
                if (Text1[64].Text.Length > 0)
                {
                    // Spaces are removed so a pretty-printed name such as "Light Blue" becomes
                    // "LightBlue", the form Color.FromName expects.
                    colorSelection = Color.FromName(Text1[64].Text.Replace(" ", ""));
                }
                colorPicker.SelectedColor = colorSelection;

                colorPicker.ShowDialog(this);

                if (colorPicker.DialogResult == DialogResult.OK)
                {
                    //Don't allow the user to save a normal company the archive color nor an archive company the normal color.
                    if (GlobalConstants.IsArchiveCompany)
                    {
                        // colorSelection still holds the color from before the dialog. For an
                        // archive company the warning appears only when the stored color was the
                        // archive color and the user picks something else.
                        if (colorSelection == GlobalConstants.DefaultArchiveBackgroundColor && colorPicker.SelectedColor != GlobalConstants.DefaultArchiveBackgroundColor)
                        {
                            // The warnings default to the second button (No); answering No leaves
                            // the field and the desktop color unchanged.
                            if (MBMessageBox.mbMsgBox("Warning: " + DrawingHelpers.GetKnownColorPrettyPrint(GlobalConstants.DefaultArchiveBackgroundColor) + " is the normal color to indicate a company archive.\n\nDo you want to continue with the selected color?", MBMessageBoxButtons.vbDefaultButton2 | MBMessageBoxButtons.vbYesNo) == DialogResult.No)
                            {
                                return;
                            }
                        }
                    }
                    else
                    {
                        // For a normal company the warning appears whenever the archive color is
                        // picked.
                        if (colorPicker.SelectedColor == GlobalConstants.DefaultArchiveBackgroundColor && MBMessageBox.mbMsgBox("Warning: The selected color, " + DrawingHelpers.GetKnownColorPrettyPrint(GlobalConstants.DefaultArchiveBackgroundColor) + ", is the normal color to indicate a company archive.\n\nDo you want to continue with the selected color?", MBMessageBoxButtons.vbDefaultButton2 | MBMessageBoxButtons.vbYesNo) == DialogResult.No)
                        {
                            return;
                        }
                    }
                    // The desktop color changes at once, before the form is saved; Changes is set
                    // so the save logic sees the edit.
                    MBMainMenu.DefInstance.SetCompanyDesktopColor(colorPicker.SelectedColor);
                    Text1[64].Text = DrawingHelpers.GetKnownColorPrettyPrint(colorPicker.SelectedColor);
                    Changes = -1;
                }
            }
        }

        /// <summary>
        ///  copies the logo file from where it is for indexed image reports to find it)
        /// </summary>
        /// <returns>Returns a boolean value of true if the copy is sucessful, otherwise false</returns>
        private bool SaveCopyOfLogoFile()
        {
            // The source is trimmed but the destination name comes from the untrimmed text. For
            // example, C:\Logos\logo.png maps to logo.png inside CompanyDataFolderUNC.
            string sourceLogoFile = Text1[67].Text.Trim();
            string destinationLogoFile = Path.Combine(PathHelper.CompanyDataFolderUNC, Path.GetFileName(Text1[67].Text));

            //Filename could be blank if no reports logo was specified.
            if (sourceLogoFile.Length == 0)
            {
                return true;
            }

            //File must exist to save link to report logo.
            if (!File.Exists(sourceLogoFile))
            {
                MBMessageBox.mbMsgBox("Unable to save. File referenced in Report Forms Logo cannot be found.");
                return false;
            }

            //Do not allow user to enter Report Form logo path to one already in utility data folder
            if (sourceLogoFile.ToUpper() == destinationLogoFile.ToUpper())
            {
                return true;
            }

            try
            {
                // When the destination already exists and the source lies in the company's own
                // files folder or directly in the data folder, the copy is skipped. The second
                // test matches only if CompanyDataFolderUNC ends with a backslash.
                if (File.Exists(destinationLogoFile))
                {
                    if (sourceLogoFile.ToUpper().Contains(@"\SAGE100CON\COMPANY\" + DatabaseConnection.singleton.Database.Name.ToUpper() + @"\FILES\")
                        || Path.GetDirectoryName(sourceLogoFile).ToUpper() + "\\" == PathHelper.CompanyDataFolderUNC.ToUpper())
                    {
                        return true;
                    }
                }
                // Overwrites any existing file of the same name in the data folder.
                File.Copy(sourceLogoFile, destinationLogoFile, true);
            }
            catch (Exception fileAccessError)
            {
                Log.Exception(fileAccessError);
                MBMessageBox.mbMsgBox(fileAccessError.Message);
                return false;
            }
            return true;
        }

        private void ImportantNotes_VisibleChanged(object sender, EventArgs e)
        {
            // focusOnImportantNotes is captured in ProcessCmdKey before the popup is hidden, so
            // focus moves on only when the popup itself held it.
            if (ImportantNotes.Visible == false && focusOnImportantNotes == true)
            {
                FormManager.Frm_Nxt_Tab(this);
            }
        }
        /// <summary>
        /// Hides the popup when Text1[37] is empty or when no notes result from combining it with
        /// existingNotes; otherwise hands the text to the popup.
        /// </summary>
        private void DisplayImportantNote(string existingNotes = "")
        {
            if (String.IsNullOrEmpty(Text1[37].Text))
            {
                ImportantNotes.Visible = false;
                return;
            }
            string importantNotes = MBString.GetImportantNotes(Text1[37].Text, existingNotes);
            if (!string.IsNullOrEmpty(importantNotes))
            {
                ImportantNotes.SetText(importantNotes);
            }
            else
            {
                ImportantNotes.Visible = false;
            }
        }
        // Check only server settings.
        private bool TwilioServerSetupExists()
        {
            return EmailHandler.HasGlobalTwilioSettings();
        }

        protected override bool ProcessCmdKey(ref System.Windows.Forms.Message msg, System.Windows.Forms.Keys keyData)
        {
            // Recorded before any hiding below, because hiding raises VisibleChanged, which reads
            // this flag.
            focusOnImportantNotes = this.ActiveControl == ImportantNotes;
            if (ImportantNotes.Visible == true)
            {
                // While the notes are visible, Return and Escape only close them and are consumed,
                // so the form never receives those keys.
                if (keyData == Keys.Return || keyData == Keys.Escape)
                {
                    ImportantNotes.Visible = false;
                    return true;
                }
            }

            return base.ProcessCmdKey(ref msg, keyData);
        }
        /// <summary>
        /// Walks the menu tree recursively. Sub-menus are descended into, and a parent drop-down
        /// gets the F7 handler when it holds at least one tagged leaf item; untagged leaves add
        /// nothing.
        /// </summary>
        private void AddMenuItemHandlers(ToolStripMenuItem menuItem)
        {
            for (int i = 0; i < menuItem.DropDownItems.Count; i++)
            {
                //Skip Over The Seperators
                if (!(menuItem.DropDownItems[i] is System.Windows.Forms.ToolStripSeparator))
                {
                    //It's a menuItem, Check For Null Tag. Null Tag = Sub Menu
                    if (menuItem.DropDownItems[i] is ToolStripMenuItem)
                    {
                        if (((ToolStripMenuItem)menuItem.DropDownItems[i]).DropDownItems.Count > 0)
                        {
                            AddMenuItemHandlers((ToolStripMenuItem)menuItem.DropDownItems[i]);
                        }
                        else
                        {
                            if (menuItem.DropDownItems[i].Tag != null)
                            {
                                // The handler is attached to the parent drop-down once, however
                                // many tagged leaf items it holds, so one key raises it once;
                                // RemoveMenuItemHandlers walks the same tree to detach it.
                                menuItem.DropDown.KeyDown -= new System.Windows.Forms.KeyEventHandler(DropDownItem_KeyDown);
                                menuItem.DropDown.KeyDown += new System.Windows.Forms.KeyEventHandler(DropDownItem_KeyDown);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Mirrors AddMenuItemHandlers over the same tree; removing a handler that was never
        /// attached has no effect.
        /// </summary>
        private void RemoveMenuItemHandlers(ToolStripMenuItem menuItem)
        {
            for (int i = 0; i < menuItem.DropDownItems.Count; i++)
            {
                //Skip Over The Seperators
                if (!(menuItem.DropDownItems[i] is System.Windows.Forms.ToolStripSeparator))
                {
                    //It's a menuItem, Check For Null Tag. Null Tag = Sub Menu
                    if (menuItem.DropDownItems[i] is ToolStripMenuItem)
                    {
                        if (((ToolStripMenuItem)menuItem.DropDownItems[i]).DropDownItems.Count > 0)
                        {
                            RemoveMenuItemHandlers((ToolStripMenuItem)menuItem.DropDownItems[i]);
                        }
                        else
                        {
                            if (menuItem.DropDownItems[i].Tag != null)
                            {
                                menuItem.DropDown.KeyDown -= new System.Windows.Forms.KeyEventHandler(DropDownItem_KeyDown);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Acts only on F7. The sender is the drop-down the handler was attached to, so security is
        /// set for the item selected in that drop-down.
        /// </summary>
        private void DropDownItem_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode != Keys.F7)
            {
                return;
            }
            ToolStripDropDownMenu dropDownMenu = (ToolStripDropDownMenu)sender;
            FormManager.SetOptionSecurity(dropDownMenu);
            // The indicator is redrawn only while security mode is shown; outside the mode the
            // security change is still made.
            if (IsShowingSecurity)
            {
                FormManager.UpdateSecurityIndicatorForMenuItem(this, dropDownMenu);
            }
        }

        private void Mnu_ViewSecurity_Click(System.Object eventSender, EventArgs eventArgs)
        {
            // Mirrors the field-history toggle: history is switched off first, then unsaved
            // changes block entry and the menu is unchecked again.
            if (Mnu_ViewSecurity.Checked)
            {
                if (IsShowingFieldHistory)
                {
                    this.Mnu_ViewFieldHistory.PerformClick();
                }
                if (this.Changes != 0)
                {
                    MBMessageBox.mbMsgBox("You have unsaved changes. You need to save or cancel these changes before viewing security.");
                    Mnu_ViewSecurity.Checked = false;
                }
                else
                {
                    IsShowingSecurity = true;
                    // Indicators cover both the form's controls and MainMenu1's items.
                    FormManager.SetSecurityIndicators(this, this.MainMenu1);
                }
            }
            else
            {
                IsShowingSecurity = false;
                FormManager.ClearSecurityIndicators(this, this.MainMenu1);
            }
        }
        #endregion
    }
}
