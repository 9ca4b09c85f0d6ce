/*
 * Drives a data-entry form for records in the "jobcst" table (titled "Job Cost" in history views),
 * built around the Text1 array of text boxes, where handlers find the sending box with
 * Array.IndexOf and branch on its index. Entering a field moves to its tab and can pre-fill blanks
 * on a new record; leaving field 0 with a positive number loads that record through Dsp_Rcd, and
 * other fields trigger lookups that fill combos or globals. Two view modes, field history and
 * security, are switched from menu items, each turning the other off and resolving unsaved changes
 * first. While either mode is on, the key handlers swallow entry everywhere except field 0. Shared
 * state includes Changes, LstFcs, the two mode flags and headerHistories.
 */
using ZalriRix.BusinessLogic;
using ZalriRix.DataAccess;
using ZalriRix.MasterBuilder;
using ZalriRix.MasterBuilder.CodePort;
using ZalriRix.MasterBuilder.CodePort.Controls;
using ZalriRix.MasterBuilder.Data;
using ZalriRix.MasterBuilder.UIManagement;
using ZalriRix.Messaging;
using ZalriRix.StringUtilities;
using NorveTor.SQL;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;

namespace ZalriRix.MasterBuilder.Forms.ProjectManagement
{
    internal partial class Frm6_3
        : VbxForm
    {
        private string LstRcd = string.Empty;
        /// <summary>
        /// Used as a table name, both as the prefix for the ".phsnum"/".jobnum" columns passed on
        /// key-down and for the recnum existence check when the security view discards changes.
        /// </summary>
        private string ThsFle = string.Empty;
        private string CpyTxt = string.Empty;
        private string QryFil = string.Empty;
        /// <summary>
        /// Filled on leaving field 8 with the first tab-separated value returned from "actpay",
        /// then used on entering field 39 of a new record to pre-fill "code - name".
        /// </summary>
        private string VndCstCde = string.Empty;
        /// <summary>
        /// Base caption that the Shown handler fits to the window width to build the visible title.
        /// </summary>
        private string formBasicCaption = string.Empty;
        /// <summary>
        /// Field changes for the current record, loaded when field history is switched on and
        /// searched by DataField when F12 is pressed in a field.
        /// </summary>
        List<FieldChange> headerHistories = new List<FieldChange>();

        /// <summary>
        /// Control arrays filled by the Initialize* calls in the constructor; handlers identify the
        /// sender by its index, and Text1 slots used here run up to 99.
        /// </summary>
        public VbxComboBox[] BllStatus = new VbxComboBox[2];
        public VbxPictureBox[] Btn_Find = new VbxPictureBox[1];
        public VbxCheckBox[] Check1 = new VbxCheckBox[3];
        public Button[] Btn_Sht = new Button[1];
        public Button[] Btn_View = new Button[1];
        public Button[] Btn_Wnd = new Button[1];
        public Label[] Label1 = new Label[3];
        public Label[] Shape1 = new Label[3];
        public Label[] Shape2 = new Label[3];
        public VbxTextBox[] Text1 = new VbxTextBox[100];

        /// <summary>
        /// Lazily creates one shared instance, and creates a new one if the old was disposed; the
        /// m_InitializingDefInstance flag lets the constructor register the new object itself.
        /// </summary>
        public static Frm6_3 DefInstance
        {
            get
            {
                if (m_vb6FormDefInstance == null || m_vb6FormDefInstance.IsDisposed)
                {
                    m_InitializingDefInstance = true;
                    m_vb6FormDefInstance = new Frm6_3();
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
        /// Registers this object as the default instance only when none exists and either
        /// DefInstance is building it or the assembly's entry point is declared on this form type.
        /// </summary>
        public Frm6_3()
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
                        // EntryPoint is null when the assembly has no entry point, so this can
                        // throw; the exception is logged and registration is skipped.
                        if (System.Reflection.Assembly.GetExecutingAssembly().EntryPoint.DeclaringType == this.GetType())
                        {
                            m_vb6FormDefInstance = this;
                        }
                    }
                    catch (Exception ex)
                    {
                        Sage.Diagnostics.Log.Exception(ex, "", "");
                    }
                }
            }
            // isInitializingComponent is true only while the designer code runs.
            isInitializingComponent = true;
            InitializeComponent();
            isInitializingComponent = false;
            // The Initialize* calls come after InitializeComponent, so the designer-created
            // controls already exist when they run.
            InitializeText1();
            InitializeBtn_Find();
            InitializeBtn_View();
            InitializeBtn_Sht();
            InitializeBtn_Wnd();
            InitializeBllStatus();
            InitializeCheck1();
        }

        [DebuggerNonUserCode]
        protected override void Dispose(bool Disposing)
        {
            if (Disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(Disposing);
        }

        /// <summary>
        /// On focus, switches to the tab holding the field, points the lookup globals at the right
        /// source, and pre-fills some blank fields when no record number is loaded.
        /// </summary>
        private void Text1_Enter(System.Object eventSender,
                                 System.EventArgs eventArgs)
        {
            string ColCde = string.Empty;
            // Indices in the first group sit on tab 0 (Notes) and those in the second on tab 1
            // (Accounting); every other index leaves the tab alone.
            switch (Array.IndexOf(Text1, eventSender))
            {
                case 6:
                case 8:
                case 11:
                case 15:
                case 23:
                case 26:
                case 36:
                case 38:
                    if (tabControl1.SelectedIndex != 0)
                    {
                        tabControl1.SelectedIndex = 0;
                    }
                    break;
                case 10:
                case 12:
                case 16:
                case 18:
                case 20:
                case 24:
                case 25:
                    if (tabControl1.SelectedIndex != 1)
                    {
                        tabControl1.SelectedIndex = 1;
                    }
                    break;
            }
            // Only field 9 sets a lookup source; any other field resets WndSrc to 0, so a source
            // set by field 9 does not linger.
            if (Array.IndexOf(Text1, eventSender) == 9)
            {
                // Set to search order entries
                GlobalConstants.WndTbl = "srvinv";
                GlobalConstants.WndSrc = 1;
                GlobalConstants.WndSql = "";
            }
            else
            {
                GlobalConstants.WndSrc = 0;
            }

            // Defaults apply only to a field with the normal window back color while field 0 is
            // blank, i.e. on a new record.
            if (Text1[Array.IndexOf(Text1, eventSender)].BackColor.Equals(SystemColors.Window) && Text1[0].Text.Trim() == "")
            {
                if (Array.IndexOf(Text1, eventSender) == 39 && Text1[39].Text == "" && Text1[0].Text == "" && VndCstCde != "")
                {
                    using (Connection connection = DatabaseConnection.singleton.Database.CreateConnection())
                    {
                        ColCde = MiddleMan.GetField(connection, "cstcde", "cdenme", VndCstCde, "recnum");
                        Text1[39].Text = VndCstCde + " - " + ColCde;
                        // -1 in Changes marks the record as edited, which triggers the save
                        // prompts in the mode toggles.
                        Changes = -1;
                    }
                }
                if (Array.IndexOf(Text1, eventSender) == 18 && Text1[18].Text == "")
                {
                    //Source document (searchable)
                    Text1[18].Text = Text1[17].Text;
                    if (Text1[18].Text.Trim() != "")
                    {
                        Changes = -1;
                    }
                }
                if (Array.IndexOf(Text1, eventSender) == 20 && Text1[20].Text == "")
                {
                    //Source order number (searchable)
                    Text1[20].Text = Text1[36].Text;
                    if (Text1[20].Text.Trim() != "")
                    {
                        Changes = -1;
                    }
                }
                // Copies whatever is in field 20 at that moment; if 20 is still empty, 23 stays
                // empty and Changes is not touched.
                if (Array.IndexOf(Text1, eventSender) == 23 && Text1[23].Text == "")
                {
                    //Source SO# (searchable)
                    Text1[23].Text = Text1[20].Text;
                    if (Text1[23].Text.Trim() != "")
                    {
                        Changes = -1;
                    }
                }
            }
            LstFcs = 0;
            FormManager.Frm_Txt_Gfc(ref Changes, Text1[Array.IndexOf(Text1, eventSender)]);
        }
        /// <summary>
        /// Routes key-downs to the shared handler, except while a view mode is on, where most keys
        /// are swallowed.
        /// </summary>
        private void Text1_KeyDown(System.Object eventSender,
                                   System.Windows.Forms.KeyEventArgs eventArgs)
        {
            int KeyCode = (int)eventArgs.KeyCode;
            // Dividing KeyData by 0x10000 drops the key code and keeps the modifier bits: Shift
            // gives 1, Control 2, Alt 4, so Ctrl+Shift+F12 gives 3.
            int Shift = (int)eventArgs.KeyData / 0x10000;

            // In field-history mode every key is consumed; F12 on a field flagged with history
            // opens that field's changes from headerHistories.
            if (IsShowingFieldHistory)
            {
                if (((VbxTextBox)eventSender).HasChangeHistory && eventArgs.KeyCode == Keys.F12)
                {
                    var txt =(VbxTextBox)eventSender;
                    RecordHistory.ShowFieldHistory(headerHistories, txt.DataField, "Job Cost", Text1[0].Text, this);
                }

                eventArgs.Handled = true;
                return;
            }
            // In security mode only F7 reaches the shared handler, after which the field's
            // security indicator is redrawn.
            if (IsShowingSecurity && eventArgs.KeyCode != Keys.F7)
            {
                eventArgs.Handled = true;
                return;
            }
            LstFcs = 0;
            FormManager.Frm_Key_Dwn(Text1[Array.IndexOf(Text1, eventSender)], KeyCode, Shift, ref Changes, ThsFle + ".phsnum", ThsFle + ".jobnum", "job", FormManager.FindJobAndPhase(this, Text1[Array.IndexOf(Text1, eventSender)]));
            if (IsShowingSecurity)
            {
                FormManager.UpdateSecurityIndicator(Text1[Array.IndexOf(Text1, eventSender)]);
            }
        }
        /// <summary>
        /// The shared handler may rewrite or zero KeyAscii; zero marks the key as handled so it is
        /// not typed.
        /// </summary>
        private void Text1_KeyPress(System.Object eventSender,
                                    System.Windows.Forms.KeyPressEventArgs eventArgs)
        {
            int KeyAscii = Convert.ToInt32(eventArgs.KeyChar);
            FormManager.Frm_Txt_Lng(ref Changes, ref KeyAscii, Text1[Array.IndexOf(Text1, eventSender)]);
            if (KeyAscii == 0)
            {
                eventArgs.Handled = true;
            }
            eventArgs.KeyChar = Convert.ToChar(KeyAscii);
        }
        /// <summary>
        /// Leaving field 0 with a positive number loads that record; leaving other fields runs
        /// focus-out handling and, for a new record, lookups that fill defaults or check the
        /// entered order number.
        /// </summary>
        private void Text1_Leave(System.Object eventSender,
                                 System.EventArgs eventArgs)
        {
            string RdsAct = string.Empty;
            string RdsCst = string.Empty;
            string PrvVnd = string.Empty;
            string PurCrd = string.Empty;
            string PrcCle = string.Empty;
            int PycMth = 0;
            decimal TmpAmt;
            TmpAmt = default(decimal);
            if (Array.IndexOf(Text1, eventSender) == 0 && MBString.Str_Num_Val(Text1[0].Text) > decimal.Zero)
            {
                TmpAmt = MBString.Str_Num_Val(Text1[0].Text);
                using (Connection connection = DatabaseConnection.singleton.Database.CreateConnection())
                {
                    Dsp_Rcd(connection, TmpAmt);
                }
            }
            else
            {
                if (Form.ActiveForm != null)
                {
                    // Compares form captions to check that the focus left to a control on this
                    // same form rather than to another window.
                    if (Text1[Array.IndexOf(Text1, eventSender)].FindForm().Text == Form.ActiveForm.Text)
                    {
                        if (Array.IndexOf(Text1, eventSender) == 13)
                        {
                            // Leaving field 13 copies field 7's numeric value into the global
                            // JobAct.
                            GlobalConstants.JobAct = MBString.Str_Num_Val(Text1[7].Text).ToString();
                        }
                    }
                }
                // The shared focus-out routine runs only when LstFcs is 0 and this form is active;
                // LstFcs is cleared afterward either way.
                if (LstFcs == 0 && Form.ActiveForm != null && Form.ActiveForm.Text == this.Text)
                {
                    PycMth = FormManager.Frm_Txt_Lfc(Text1[Array.IndexOf(Text1, eventSender)]);
                }
                LstFcs = 0;
            }
            // This block runs after the branch above even when field 0 was left, but each lookup
            // requires field 0 to be blank.
            if (Form.ActiveForm != null)
            {
                if (Text1[Array.IndexOf(Text1, eventSender)].FindForm().Text == Form.ActiveForm.Text)
                {
                    using (Connection connection = DatabaseConnection.singleton.Database.CreateConnection())
                    {
                        if (Array.IndexOf(Text1, eventSender) == 8 && Text1[8].Text != "" && Text1[0].Text == "")
                        {
                            RdsCst = MBString.Str_Num_Val(Text1[8].Text).ToString();
                            RdsAct =
                            MiddleMan.GetField(connection, "actpay", "cdedft,typdft", RdsCst,
                                               "recnum");
                            // The lookup returns two tab-separated values; each Str_Nxt_Str call
                            // takes the next one from RdsAct through the ref, first the vendor
                            // code, then the combo default.
                            VndCstCde = MBString.Str_Nxt_Str(1, ref RdsAct, "\t");
                            PrvVnd = MBString.Str_Nxt_Str(1, ref RdsAct, "\t");
                            ListBoxManager.Lst_Dft_Cmb(1, Combo4, PrvVnd);
                        }
                        if (Array.IndexOf(Text1, eventSender) == 11 && Text1[11].Text != "" && Text1[0].Text == "")
                        {
                            PurCrd = MBString.Str_Num_Val(Text1[11].Text).ToString();
                            RdsAct =
                            MiddleMan.GetField(connection, "eqpmnt", "unttyp", PurCrd,
                                               "recnum");
                            ListBoxManager.Lst_Dft_Cmb(1, Combo3, RdsAct);
                        }
                        if (Array.IndexOf(Text1, eventSender) == 9 && Text1[9].Text != "" && Text1[0].Text == "")
                        {
                            // Dbs_Fnd_Wrk returns a record number, and zero means the order was
                            // not found, so the user is told and focus goes back to field 9.
                            SrvRec = DBFunctions.Dbs_Fnd_Wrk(connection, Text1[9].Text);
                            if (SrvRec == decimal.Zero)
                            {
                                MBMessageBox.mbMsgBox("Order# does not exist!");
                                FormManager.Frm_Set_Fcs(Text1[Array.IndexOf(Text1, eventSender)]);
                            }
                        }
                        // Leaving the date field (2) on an unsaved record sets the posting period
                        // from that date.
                        if (Array.IndexOf(Text1, eventSender) == 2 && MBString.Str_Num_Val(Text1[0].Text) == decimal.Zero)
                        {
                            SetPeriodFromDate(connection);
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Sets the title from the base caption and current layout, then displays a record passed
        /// in through the DlgDrl global.
        /// </summary>
        private void Frm6_3_Shown(object sender, EventArgs e)
        {
            Text = FormManager.GetDynamicWindowTitle(formBasicCaption,
                                                     Width,
                                                     Font,
                                                     ControlBox,
                                                     MinimizeBox,
                                                     MaximizeBox);

            if (MBString.Str_Num_Val(GlobalConstants.DlgDrl) > decimal.Zero)
            {
                using (var connection = DatabaseConnection.singleton.Database.CreateConnection())
                {
                    Dsp_Rcd(connection, MBString.Str_Num_Val(GlobalConstants.DlgDrl));
                }

                // Cleared after use so a later Shown does not reload the same record.
                GlobalConstants.DlgDrl = "";
            }
        }
        /// <summary>
        /// Moves focus to the first useful control on the chosen tab; tabs other than 0 and 1 are
        /// left alone.
        /// </summary>
        private void tabControl1_SelectedIndexChanged(Object sender, EventArgs e)
        {
            switch(tabControl1.SelectedIndex)
            {
                case 0: // Notes
                    FormManager.Frm_Set_Fcs(Text1[38]);
                    break;
                case 1: // Accounting
                    FormManager.Frm_Set_Fcs(BllStatus[1]);
                    break;
            }
        }
        /// <summary>
        /// A space is first tested against the view-mode block without a message; if not blocked,
        /// the key goes to the toolbar hotkey handler, which can update isDisplayingRecord.
        /// </summary>
        private void Frm6_3_KeyDown(Object sender, KeyEventArgs eventArgs)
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
        /// <summary>
        /// When the notes panel is hidden while it had focus, focus moves on to the next tab stop
        /// instead of staying on a hidden control.
        /// </summary>
        private void ImportantNotes_VisibleChanged(object sender, EventArgs e)
        {
            if (!ImportantNotes.Visible && focusOnImportantNotes)
            {
                FormManager.Frm_Nxt_Tab(this);
            }
        }
        /// <summary>
        /// Field 99 holds the text that notes are built from; nothing there, or no notes extracted,
        /// hides the panel.
        /// </summary>
        private void DisplayImportantNote(string existingNotes = "")
        {
            if (string.IsNullOrEmpty(Text1[99].Text))
            {
                ImportantNotes.Visible = false;
                return;
            }

            var importantNotes = MBString.GetImportantNotes(Text1[99].Text, existingNotes);
            // This path sets the text but does not change Visible itself.
            if (!string.IsNullOrEmpty(importantNotes))
            {
                //RichText has to be being used due to the need to color/bold some of the text
                ImportantNotes.SetText(importantNotes);
                return;
            }

            ImportantNotes.Visible = false;
        }
        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            //if important notes are visible and enter or esc is pressed the focus should be 
            //returned to the code field.
            focusOnImportantNotes = (ActiveControl == ImportantNotes);
            if (ImportantNotes.Visible)
            {
                if (keyData == Keys.Return || keyData == Keys.Escape)
                {
                    ImportantNotes.Visible = false;
                    // Returning true consumes Enter/Esc so they do not reach the form or the
                    // focused control.
                    return true;
                }
            }
            return base.ProcessCmdKey(ref msg, keyData);
        }

        /// <summary>
        /// Gathers the full audit trail for the current record from "jobcst" and from each child
        /// table under the same record number, and shows them in one sortable list.
        /// </summary>
        private void Mnu_ViewRecordHistory_Click(object sender, EventArgs e)
        {
            var recordNumber = MBString.Str_Num_Val(Text1[0].Text);
            var histories = RecordHistory.GetCompleteHistoryForRecord("jobcst", recordNumber);

            var childTables = DataDefs.GetChildTables("jobcst");
            foreach (var childTable in childTables)
            {
                histories.AddRange(RecordHistory.GetCompleteHistoryForRecord(childTable, recordNumber));
            }
            RecordHistory.DisplayRecordHistory(new SortableBindingList<AuditRecord>(histories), "History for Job Cost " + Text1[0].Text, this);
        }

        /// <summary>
        /// Treats Checked as the requested state; switching on turns security view off first and
        /// resolves unsaved changes, and switching off reloads the record to clear the history
        /// markers.
        /// </summary>
        private void Mnu_ViewFieldHistory_Click(object sender, EventArgs e)
        {
            if (Mnu_ViewFieldHistory.Checked)
            {
                if (IsShowingSecurity)
                {
                    Mnu_ViewSecurity.PerformClick();
                }
                // Yes saves and redisplays the saved record, No reloads it to discard edits, and
                // Cancel unchecks the item and leaves the mode off.
                if (Changes != 0)
                {
                    DialogResult saveResult = (DialogResult)MBMessageBox.mbMsgBox(RecordHistory.UnsavedChangesMessageText, 3);
                    if (saveResult == DialogResult.Yes)
                    {
                        // Captured before saving so the same record can be redisplayed after the
                        // save.
                        var currentRecord = MBString.Str_Num_Val(Text1[0].Text);
                        Mnu_Save.PerformClick();
                        // A nonzero Changes after the save means the save did not go through, so
                        // the mode is not entered.
                        if (Changes != 0)
                        {
                            Mnu_ViewFieldHistory.Checked = false;
                            return;
                        }
                        Mnu_ViewFieldHistory.Checked = true;

                        using (var connection = DatabaseConnection.singleton.Database.CreateConnection())
                        {
                            Dsp_Rcd(connection, currentRecord);
                        }
                    }
                    else if (saveResult == DialogResult.No)
                    {
                        using (var connection = DatabaseConnection.singleton.Database.CreateConnection())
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
            }
            else
            {
                IsShowingFieldHistory = false;

                using (var connection = DatabaseConnection.singleton.Database.CreateConnection())
                {
                    Dsp_Rcd(connection, MBString.Str_Num_Val(Text1[0].Text));
                }
            }
        }

        /// <summary>
        /// Loads every field change for the current record, keeps them in headerHistories for F12,
        /// and flags each control that has history.
        /// </summary>
        private void SetFieldHistoryIndicators()
        {
            var recordNumber = MBString.Str_Num_Val(Text1[0].Text);

            DateTime lastChanged;
            headerHistories = RecordHistory.GetFieldChangesForRecord("jobcst", recordNumber, out lastChanged);

            FormManager.SetHistoryFlagForControls(this, headerHistories);
        }

        /// <summary>
        /// Every typed character goes through the mode check with a reminder; Keys.None never
        /// equals F12 or F7, so in either mode all typing outside field 0 is blocked.
        /// </summary>
        private void Frm6_3_KeyPress(Object sender, KeyPressEventArgs eventArgs)
        {
            eventArgs.Handled = BlockKeyEntry(sender, (int)Keys.None, true);
        }

        /// <summary>
        /// Returns true when the key must be swallowed. Field 0 stays usable so another record can
        /// still be chosen, and field history is checked before security.
        /// </summary>
        private bool BlockKeyEntry(Object sender, int KeyAscii, bool showMessage)
        {
            if (IsShowingFieldHistory && ActiveControl != Text1[0] && KeyAscii != (int)Keys.F12) // Cancel any keystrokes in fields if we're displaying field history
            {
                // A Yes answer leaves the mode by clicking its menu item, which runs that item's
                // normal toggle handler.
                if (showMessage && MBMessageBox.mbMsgBox(RecordHistory.InViewHistoryModeReminderMessageText, 4) == MBMessageBox.mbYes)
                {
                    Mnu_ViewFieldHistory.PerformClick();
                }
                return true;
            }
            else if (IsShowingSecurity && ActiveControl != Text1[0] && KeyAscii != (int)Keys.F7) // Cancel any keystrokes in fields if we're displaying security
            {
                if (showMessage && MBMessageBox.mbMsgBox("Reminder: Entry cannot be done while viewing security.\n\nDo you want to exit this mode and return to normal entry mode?", 4) == MBMessageBox.mbYes)
                {
                    Mnu_ViewSecurity.PerformClick();
                }
                return true;
            }
            return false;
        }

        /// <summary>
        /// Walks the menu tree depth first, skipping separators and non-menu items; submenus are
        /// recursed into, and a drop-down gets the F7 handler when it holds at least one tagged
        /// leaf.
        /// </summary>
        private void AddMenuItemHandlers(ToolStripMenuItem menuItem)
        {
            for (int i = 0; i < menuItem.DropDownItems.Count; i++)
            {
                if (!(menuItem.DropDownItems[i] is ToolStripSeparator) && menuItem.DropDownItems[i] is ToolStripMenuItem)
                {
                    if (((ToolStripMenuItem)menuItem.DropDownItems[i]).DropDownItems.Count > 0)
                    {
                        AddMenuItemHandlers((ToolStripMenuItem)menuItem.DropDownItems[i]);
                    }
                    else if (menuItem.DropDownItems[i].Tag != null)
                    {
                        // One subscription is made on the parent drop-down, however many tagged leaf
                        // items it holds.
                        menuItem.DropDown.KeyDown -= new KeyEventHandler(DropDownItem_KeyDown);
                        menuItem.DropDown.KeyDown += new KeyEventHandler(DropDownItem_KeyDown);
                    }
                }
            }
        }

        /// <summary>
        /// Mirrors AddMenuItemHandlers; removing a handler that is not subscribed does nothing, so
        /// repeated calls are harmless.
        /// </summary>
        private void RemoveMenuItemHandlers(ToolStripMenuItem menuItem)
        {
            for (int i = 0; i < menuItem.DropDownItems.Count; i++)
            {
                if (!(menuItem.DropDownItems[i] is ToolStripSeparator) && menuItem.DropDownItems[i] is ToolStripMenuItem)
                {
                    if (((ToolStripMenuItem)menuItem.DropDownItems[i]).DropDownItems.Count > 0)
                    {
                        RemoveMenuItemHandlers((ToolStripMenuItem)menuItem.DropDownItems[i]);
                    }
                    else if (menuItem.DropDownItems[i].Tag != null)
                    {
                        menuItem.DropDown.KeyDown -= new KeyEventHandler(DropDownItem_KeyDown);
                    }
                }
            }
        }

        /// <summary>
        /// Only F7 acts: it edits security for the drop-down that raised the event and, in security
        /// view, redraws that menu's indicator.
        /// </summary>
        private void DropDownItem_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode != Keys.F7)
            {
                return;
            }
            var currentItem = (ToolStripDropDownMenu)sender;
            FormManager.SetOptionSecurity(currentItem);

            if (IsShowingSecurity)
            {
                FormManager.UpdateSecurityIndicatorForMenuItem(this, currentItem);
            }
        }

        /// <summary>
        /// Treats Checked as the requested state; switching on first turns field history off and
        /// resolves unsaved changes, and switching off clears indicators and starts a new record or
        /// reloads the current one.
        /// </summary>
        private void Mnu_ViewSecurity_Click(Object eventSender, EventArgs eventArgs)
        {
            if (Mnu_ViewSecurity.Checked)
            {
                if (IsShowingFieldHistory)
                {
                    Mnu_ViewFieldHistory.PerformClick();
                }

                if (Changes != 0)
                {
                    var tempRecord = MBString.Str_Num_Val(Text1[0].Text);
                    var bullet = Convert.ToChar(8226);
                    var saveResult = (DialogResult)MBMessageBox.mbMsgBox("This record contains unsaved changes. Do you want to save these changes before viewing security?\n\n" +
                        "   " + bullet + " Click Yes to save your changes.\n" +
                        "   " + bullet + " Click No to discard your changes.\n" +
                        "   " + bullet + " Click Cancel to return to the record without viewing security.", 3);

                    if (saveResult == DialogResult.Yes)
                    {
                        Mnu_Save.PerformClick();
                        if (Changes != 0)
                        {
                            Mnu_ViewSecurity.Checked = false;
                            return;
                        }
                        else
                        {
                            using (var connection = DatabaseConnection.singleton.Database.CreateConnection())
                            {
                                Dsp_Rcd(connection, tempRecord);
                            }
                        }
                    }
                    else if (saveResult == DialogResult.No)
                    {
                        // No discards edits: an existing record is reloaded, while a record not
                        // yet in the table gets Changes reset to 0 before starting a new entry so
                        // no save prompt appears.
                        using (var connection = DatabaseConnection.singleton.Database.CreateConnection())
                        {
                            if (MiddleMan.RecordExists(connection, ThsFle, tempRecord.ToString(), "recnum"))
                            {
                                Dsp_Rcd(connection, tempRecord);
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
            }
            else
            {
                IsShowingSecurity = false;
                FormManager.ClearSecurityIndicators(this, MainMenu1);
                // An enabled field 0 is taken to mean no record was loaded, so a fresh entry is
                // started; otherwise the current record is reloaded.
                if (Text1[0].Enabled)
                {
                    Mnu_New.PerformClick();
                }
                else
                {
                    using (var connection = DatabaseConnection.singleton.Database.CreateConnection())
                    {
                        Dsp_Rcd(connection, MBString.Str_Num_Val(Text1[0].Text));
                    }
                }
            }
        }

        /// <summary>
        /// Sets the toolbar's posting period from the date in field 2; fields 5, 29 and 27 are
        /// refreshed only when that date was accepted.
        /// </summary>
        private void SetPeriodFromDate(Connection connection)
        {
            var valid = FormManager.SetPostingPeriodFromDate(connection, mbToolBar1, Text1[2].Text);

            //if the user has entered a valid date set period and year to date values
            if (valid)
            {
                FormManager.UpdatePeriodInfoFields(connection, mbToolBar1, Text1[5], Text1[29], Text1[27]);
            }
        }

        /// <summary>
        /// Only when periods are set from dates, the toolbar returns to the company default period
        /// in the current fiscal year, and the same period fields are refreshed.
        /// </summary>
        private void SetPeriodToCompanyDefault(Connection connection)
        {
            //if they are using one of the two new modes change this back to the company default
            if (GlobalConstants.UsePeriodSetFromDate)
            {
                mbToolBar1.SetPostingPeriodOnButton(LedgerProps.DefaultPeriod,
                                                    PeriodHelper.GetCurrentFiscalYear(connection));
                FormManager.UpdatePeriodInfoFields(connection, mbToolBar1, Text1[5], Text1[29], Text1[27]);
            }
        }
    }
}
