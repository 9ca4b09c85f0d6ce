/*
 * Displays and edits one job cost record, moves between records and opens the documents that a
 * cost line came from. Dsp_Rcd loads a record through DBFunctions.Dbs_Dsp_Rcd and then sets menus,
 * toolbar buttons and control colours from the loaded field values. ConfigureToolBar connects the
 * toolbar buttons: navigation buttons go to Btn_Dta_Click and command buttons go to Btn_Cmd_Click,
 * which forwards to the matching menu handler. The shared Changes flag is set to -1 by edits and
 * checked before navigation, so the user is offered a save before the form leaves a modified
 * record. The KeyDown handlers capture keys while field-history or security mode is on, and
 * Btn_View_Click uses the source code in Text1[14] to decide which table to open.
 */
#region Using Directives

using Microsoft.VisualBasic;
using ZalriRix.MasterBuilder.CodePort.Controls;
using ZalriRix.MasterBuilder.UIManagement;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using ZalriRix.StringUtilities;
using ZalriRix.BusinessLogic;
using ZalriRix.DataAccess;
using ZalriRix.Messaging;
using NorveTor.SQL;
using ZalriRix.MasterBuilder.Data;

#endregion

namespace ZalriRix.MasterBuilder.Forms.ProjectManagement
{
    /// <summary>
    /// Provides access to the Job Cost form.  Used when updating Job Costs.
    /// </summary>
    /// <remarks>
    /// CodePort refactoring
    /// </remarks>
    internal partial class Frm6_3 : VbxForm
    {
        #region Class Variable Declarations
        /// <summary>
        /// Set to -1 while the pointer is over a command, lookup or shortcut button, or when a
        /// lookup button gets focus, and set to 0 when the pointer leaves; none of the code here
        /// reads it.
        /// </summary>
        private int LstFcs;
        /// <summary>
        /// Dirty flag: edits set it to -1, discarding sets it to 0, and Dbs_Dsp_Rcd can change it
        /// by ref. Btn_Dta_Click passes it to Frm_Ext_Msg to decide whether to prompt, and treats a
        /// nonzero value after a save as a failed save.
        /// </summary>
        private int Changes;
        /// <summary>
        /// Passed by ref to Dbs_Dsp_Rcd on every display, so its value is whatever the last load
        /// left there.
        /// </summary>
        private decimal PrvRcd;
        /// <summary>
        /// Holds the Dbs_Fnd_Wrk result from shortcut button 9; its string form becomes
        /// GlobalConstants.DlgDrl before the service invoice table opens.
        /// </summary>
        private decimal SrvRec;
        private int FrmVoid;
        private int FrmSave;
        private int FrmPrd;
        private bool focusOnImportantNotes;
        /// <summary>
        /// While true, BllStatus_SelectedIndexChanged returns early, so filling the combo during
        /// setup does not mark the record as changed.
        /// </summary>
        private bool isInitializingComponent;
        private bool OnLoadRan;
        private bool isDisplayingRecord;
        #endregion

        #region Control Declarations
        private static Frm6_3 m_vb6FormDefInstance;
        private static bool m_InitializingDefInstance;
        private System.ComponentModel.IContainer components;
        public ToolTip ToolTip1;
        public ToolStripMenuItem Mnu_New;
        public ToolStripMenuItem Mnu_Save;
        public ToolStripMenuItem Mnu_Recall;
        public ToolStripSeparator Mnu_FileSep;
        public ToolStripMenuItem Mnu_Find;
        public ToolStripMenuItem Mnu_Count;
        public ToolStripSeparator Mnu_FileSep2;
        public ToolStripMenuItem Mnu_Print;
        public ToolStripMenuItem Mnu_File;
        public ToolStripMenuItem Mnu_Void;
        public ToolStripMenuItem Mnu_Copy;
        public ToolStripMenuItem Mnu_Paste;
        public ToolStripSeparator Mnu_EditSep;
        public ToolStripMenuItem Mnu_Notes;
        public ToolStripSeparator Mnu_EditSep2;
        public ToolStripMenuItem Mnu_Period;
        public ToolStripMenuItem Mnu_Undo;
        public ToolStripMenuItem Mnu_Edit;
        public ToolStripMenuItem Mnu_Source;
        public ToolStripMenuItem Mnu_Options;
        public ToolStripMenuItem Mnu_Context;
        public ToolStripMenuItem Mnu_Help;
        public MenuStrip MainMenu1;
        private VbxTextBox _Text1_25;
        private VbxTextBox _Text1_24;
        private VbxTextBox _Text1_12;
        private VbxCheckBox _Check1_2;
        private VbxTextBox _Text1_10;
        public VbxCheckBox Check2;
        private VbxTextBox _Text1_16;
        private VbxTextBox _Text1_9;
        private VbxPictureBox _Btn_Find_0;
        private VbxCheckBox _Check1_1;
        public Button Cmb_Lst;
        public VbxComboBox Combo5;
        public VbxComboBox Combo4;
        public VbxComboBox Combo3;
        public VbxComboBox Combo2;
        private VbxTextBox _Text1_26;
        public VbxComboBox Combo1;
        private VbxTextBox _Text1_23;
        private VbxTextBox _Text1_22;
        private VbxTextBox _Text1_21;
        private Button _Btn_View_0;
        private VbxTextBox _Text1_14;
        private VbxComboBox _BllStatus_1;
        private VbxTextBox _Text1_11;
        private VbxTextBox _Text1_6;
        private VbxTextBox _Text1_7;
        private VbxTextBox _Text1_39;
        private VbxTextBox _Text1_38;
        private VbxTextBox _Text1_99;
        private VbxTextBox _Text1_36;
        private VbxTextBox _Text1_20;
        private VbxTextBox _Text1_19;
        private VbxTextBox _Text1_18;
        private VbxTextBox _Text1_17;
        private VbxTextBox _Text1_15;
        private VbxTextBox _Text1_13;
        private VbxTextBox _Text1_8;
        private VbxTextBox _Text1_2;
        private VbxTextBox _Text1_3;
        private VbxTextBox _Text1_1;
        private VbxTextBox _Text1_4;
        private VbxTextBox _Text1_27;
        private Button _Btn_Wnd_0;
        private Button _Btn_Sht_0;
        private VbxTextBox _Text1_0;
        public StatusStrip StatusBar1;
        private ToolStripStatusLabel StatuBar1;
        public MBToolBar mbToolBar1;
        private Panel panel1;
        private Panel pnlOptionButtons;
        private ToolStripSeparator toolStripSeparator1;
        public ToolStripMenuItem Mnu_Exit;
        private TabControl tabControl1;
        private TabPage tabPage1;
        private TabPage tabPage2;
        private Panel panel2;
        private Panel panel3;
        private VbxTextBox _Text1_29;
        private VbxTextBox _Text1_5;
        private ToolStripMenuItem Mnu_View;
        private ToolStripMenuItem Mnu_ViewRecordHistory;
        private ToolStripMenuItem Mnu_ViewFieldHistory;
        private ToolStripSeparator toolStripSeparator2;
        private ToolStripMenuItem Mnu_ViewSecurity;
        public AlertNotes ImportantNotes;
        #endregion

        /// <summary>
        /// Dbs_Dsp_Rcd returns -1, 0 or some other value. On -1 the loaded record configures the
        /// form, on 0 Combo4 is re-enabled and the history and notes are cleared, and on any other
        /// value the form is reset through Mnu_New_Click.
        /// </summary>
        private void Dsp_Rcd(Connection connection, decimal RcdNum)
        {
            string Src_Rte;
            int Src_Idx;

            Src_Rte = "";

            // The period button is refreshed to the default period of the current fiscal year
            // before the record loads, but only when periods are set from the date.
            if (GlobalConstants.UsePeriodSetFromDate)
            {
                mbToolBar1.SetPostingPeriodOnButton(LedgerProps.DefaultPeriod, PeriodHelper.GetCurrentFiscalYear(connection));
            }

	        // Src_Idx starts at -1 and Src_Rte starts empty; both go to Dbs_Dsp_Rcd, and Src_Idx
	        // is passed by ref, so the call can change it.
	        Src_Idx = -1;

            // PrvRcd, LstRcd and Changes are updated by ref. LstRcd is the position that the
            // Previous and Next buttons in Btn_Dta_Click step from.
            var displayResult = DBFunctions.Dbs_Dsp_Rcd(connection, ref PrvRcd, ref LstRcd, ref Changes, -1, ThsFle, RcdNum, this, Src_Rte, ref Src_Idx);

	        if (displayResult == -1)
	        {
		        // For a displayed record, paste and period change are turned off in both the menu
		        // and the toolbar so the two stay in step.
		        Mnu_Paste.Enabled = false;
				Mnu_Period.Enabled = false;
				mbToolBar1.SetCommandButtonEnablement("btnPaste", false);
				mbToolBar1.SetCommandButtonEnablement("btnPeriod", false);
				// Check1[1] decides whether Text1[18] looks editable and whether Check1[2] is
				// enabled. The security colour takes priority over both. Unlike Check1_Click, this
				// branch leaves ReadOnly and Changes untouched.
				if (Check1[1].CheckState == CheckState.Checked)
				{
					Text1[18].BackColor = !Text1[18].HasSecurity ? SystemColors.Window : GlobalConstants.BackColorForControlsWithSecurity;
					Check1[2].Enabled = true;
				}
				else
				{
					Text1[18].BackColor = !Text1[18].HasSecurity ? BackColor : GlobalConstants.BackColorForControlsWithSecurity;
					Check1[2].Enabled = false;
				}
				// Void is offered only when Text1[14] reads 31 and Text1[21] reads 1. For example,
				// 31 with 0 disables both the Void menu and the btnCut toolbar button.
				if (Text1[14].Text.Str_Num_Val() == 31 && Text1[21].Text.Str_Num_Val() == 1)
				{
					Mnu_Void.Enabled = true; mbToolBar1.SetCommandButtonEnablement("btnCut", true);
				}
				else
				{
					Mnu_Void.Enabled = false; mbToolBar1.SetCommandButtonEnablement("btnCut", false);
				}

				// Text1[19] is the key that Btn_View_Click looks up in the source tables, so a
				// value of 0 turns off both ways of viewing the source.
				if (Text1[19].Text.Str_Num_Val() == 0)
				{
					Mnu_Source.Enabled = false;
					Btn_View[0].Enabled = false;
				}
				else
				{
					Mnu_Source.Enabled = true;
					Btn_View[0].Enabled = true;
				}

		        // Text1[29] and Text1[5] are read as a period and a year, and Text1[27] then shows
		        // the calendar month and year that PeriodHelper works out for them.
		        var period = (int)Text1[29].Text.Str_Num_Val();
		        var year = (int)Text1[5].Text.Str_Num_Val();

				Text1[27].Text = PeriodHelper.GetCalendarMonthAndYearForPeriod(connection, period, year, true);

                // Indicators are refreshed only in field-history mode. Btn_Dta_Click turns that
                // mode off before calling here, so navigating skips this step.
                if (IsShowingFieldHistory)
                {
                    SetFieldHistoryIndicators();
                }
                // When the ledger requires a cost type on expense accounts and Combo4 already
                // holds a positive number, Combo4 is locked. The 0 branch below unlocks it again.
                if (LedgerProps.RequireCostTypeOnExpenseAccount == 1 && Combo4.Text.Str_Num_Val() > 0)
                {
                    Combo4.Enabled = false;
                }

				Mnu_ViewRecordHistory.Enabled = true;
				Mnu_ViewFieldHistory.Enabled = true;
                DisplayImportantNote("");                         
            }
	        else if (displayResult == 0)
	        {
                Combo4.Enabled = true;
                // Starting a new empty list stops F12 field-history lookups from showing changes
                // from the previously shown record.
                this.headerHistories = new List<FieldChange>();
                this.ImportantNotes.Visible = false;
            }
	        else
	        {
		        // Changes is cleared before Mnu_New_Click, in the same order as the No branch of
		        // Btn_Dta_Click.
		        Changes = 0;
				Mnu_New_Click("Dsp_Rcd", new EventArgs());
			}
			// Cleared after every display, whichever of the three results came back.
			VndCstCde = "";
		}
        #region Events

        #region --- Cmb_Lst_Click ---

        /// <summary>
        /// Button event handler for Cmb_Lst
        /// Type: Button  Index: 0  Caption: ...  
        /// </summary>
        /// <param name="eventSender"></param>
        /// <param name="eventArgs"></param>
        private void Cmb_Lst_Click(System.Object eventSender, System.EventArgs eventArgs)
        {
             // Opens the editable list for cost types. Combo1 is passed by ref so it can be
             // refilled.
             ListBoxManager.Lst_Edt_Lst(ref  this.Combo1, "csttyp", "Cost Types");
        }

        #endregion

        #region --- BllStatus_SelectedIndexChanged ---

        /// <summary>
        /// ComboBox event handler for BllStatus
        /// Type: ComboBox  Index: 1  Caption: Bll Status
        /// </summary>
        /// <param name="eventSender"></param>
        /// <param name="eventArgs"></param>
        private void BllStatus_SelectedIndexChanged(System.Object eventSender,System.EventArgs eventArgs)
		{
			if (isInitializingComponent)
			{
				return;
			}
			// Any real selection change marks the record as modified.
			Changes = -1;
		}

        #endregion

        #region --- BllStatus_Enter ---

        private void BllStatus_Enter(System.Object eventSender, System.EventArgs eventArgs)
		{
			// BllStatus sits on the second tab, so the tab is switched first when the combo gets
			// focus from elsewhere.
			if (this.tabControl1.SelectedIndex != 1)
			{
				this.tabControl1.SelectedIndex = 1;
			}
			// Array.IndexOf finds the sender's position in the BllStatus control array, so the
			// same handler serves every element.
			FormManager.Frm_Cmb_Gfc(this.BllStatus[Array.IndexOf(this.BllStatus, eventSender)]);
		}

        #endregion

        #region --- BllStatus_KeyDown ---

        private void BllStatus_KeyDown(System.Object eventSender, System.Windows.Forms.KeyEventArgs eventArgs)
		{
			int KeyCode=(int) eventArgs.KeyCode;
			// Dividing KeyData by 65536 keeps only the modifier bits: Shift gives 1, Control gives
			// 2 and Alt gives 4. For example, Ctrl+Shift+A is 0x30041, which gives 3.
			int Shift=(int) eventArgs.KeyData / 65536;
			// In field-history mode every key is consumed. F12 on a combo that has recorded
			// changes opens that field's history for the record number in Text1[0].
			if (IsShowingFieldHistory)
			{
                if (((VbxComboBox)eventSender).HasChangeHistory 
					&& eventArgs.KeyCode == Keys.F12)
				{
                    VbxComboBox cbo = (VbxComboBox)eventSender;
					RecordHistory.ShowFieldHistory( headerHistories, cbo.DataField, "Job Cost", this.Text1[0].Text, this);
				}
				eventArgs.Handled = true;
				return;
			}
			// In security mode only F7 reaches Frm_Cmb_Dwn, and the security indicator is then
			// refreshed to match.
			if (IsShowingSecurity && eventArgs.KeyCode != Keys.F7)
			{
				eventArgs.Handled = true;
				return;
			}

			FormManager.Frm_Cmb_Dwn(this.BllStatus[Array.IndexOf(this.BllStatus, eventSender)],ref KeyCode);
            if (IsShowingSecurity)
            {
                FormManager.UpdateSecurityIndicator(this.BllStatus[Array.IndexOf(this.BllStatus, eventSender)]);
            }
        }

        #endregion

        #region --- BllStatus_KeyPress ---

        private void BllStatus_KeyPress(System.Object eventSender, System.Windows.Forms.KeyPressEventArgs eventArgs)
		{
			// Frm_Cmb_Prs can set KeyAscii to 0 to reject the key. The handler then marks the
			// event handled and writes the code back, which gives the character '\0'.
			int KeyAscii= eventArgs.KeyChar;
			FormManager.Frm_Cmb_Prs(ref KeyAscii);
			if (KeyAscii == 0)
			{
				eventArgs.Handled = true;
			}
			eventArgs.KeyChar = System.Convert.ToChar(KeyAscii);
		}
        #endregion

        #region --- ConfigureToolBar ---

        private void ConfigureToolBar()
        {
            // Text1[0] is first in tab order and is hosted in the toolbar's data control.
            Text1[0].TabIndex = 0;
            mbToolBar1.ShowDataControl(this.Text1[0]);
            // The period button is inserted before the notes button, and the attachments button is
            // removed.
            mbToolBar1.AddCommandButton(MBToolBar.CommandButton.Period, 
                                        "btnNotes", 
                                        MBToolBar.InsertRelation.InsertBefore,
                                        true);
            mbToolBar1.RemoveCommandButton("btnAttachments", false);

            // Handlers are attached only to ToolStripButton items, so separators and other items
            // are skipped. Because += adds rather than replaces, calling this method a second time
            // would attach each handler twice.
            foreach (ToolStripItem item in mbToolBar1.toolStrip_DataControl.Items)
            {
                if (item is ToolStripButton)
                {
                    item.Click += Btn_Dta_Click;
                }
            }

            foreach (ToolStripItem item in mbToolBar1.toolStrip_CommandButtons.Items)
            {
                if (item is ToolStripButton)
                {
                    item.Click += Btn_Cmd_Click;
                    item.MouseEnter += Btn_Cmd_MouseEnter;
                    item.MouseLeave += Btn_Cmd_MouseLeave;
                }
            }
            // A short-lived connection is opened only to read the current fiscal year for the
            // period button.
            using (NorveTor.SQL.Connection connection = ZalriRix.DataAccess.DatabaseConnection.singleton.Database.CreateConnection())
            {
                mbToolBar1.SetPostingPeriodOnButton(LedgerProps.DefaultPeriod, PeriodHelper.GetCurrentFiscalYear(connection));
            }
        }
        #endregion

        #region --- Btn_Cmd_Click ---

        private void Btn_Cmd_Click(System.Object eventSender, System.EventArgs eventArgs)
        {
            // Focus moves to the next field before the command runs, which is the same step
            // Btn_Dta_Click takes after navigating.
            FormManager.Frm_Nxt_Tab(this);
            // Each toolbar button name maps to its menu handler, and btnCut maps to void. Names
            // not listed here do nothing.
            switch (((ToolStripButton)eventSender).Name)
            {
                case "btnSave":
                    Mnu_Save_Click(Mnu_Save, eventArgs);
                    break;
                case "btnNew":
                    Mnu_New_Click(Mnu_New, eventArgs);
                    break;
                case "btnRecall":
                    Mnu_Recall_Click(Mnu_Recall, eventArgs);
                    break;
                case "btnFind":
                    Mnu_Find_Click(Mnu_Find, eventArgs);
                    break;
                case "btnCut":
                    Mnu_Void_Click(Mnu_Void, eventArgs);
                    break;
                case "btnCopy":
                    Mnu_Copy_Click(Mnu_Copy, eventArgs);
                    break;
                case "btnPaste":
                    Mnu_Paste_Click(Mnu_Paste, eventArgs);
                    break;
                case "btnPeriod":
                    Mnu_Period_Click(Mnu_Period, eventArgs);
                    break;
                case "btnNotes":
                    Mnu_Notes_Click(Mnu_Notes, eventArgs);
                    break;
                case "btnPrint":
                    Mnu_Print_Click(Mnu_Print, eventArgs);
                    break;
                default:
                    break;
            }
        }
        #endregion

        #region --- Btn_Dta_Click ---

        private void Btn_Dta_Click(System.Object eventSender, System.EventArgs eventArgs)
        {
            using (Connection connection = DatabaseConnection.singleton.Database.CreateConnection())
            {
                decimal New_Num;

                // Cancel stops navigation. Yes saves and stops if Changes is still nonzero
                // afterwards. No discards the edits and starts a new record. Any other result
                // continues without action.
                switch (FormManager.Frm_Ext_Msg(Changes))
                {
                    case (int)MsgBoxResult.Cancel:
                        return;
                    case (int)MsgBoxResult.Yes:
                        Mnu_Save_Click(Mnu_Save, eventArgs);
                        if (Changes != 0)
                        {
                            return;
                        }
                        break;
                    case (int)MsgBoxResult.No:
                        Changes = 0;
                        Mnu_New_Click(Mnu_New, eventArgs);
                        break;
                    default:
                        break;
                }

                // The navigation strip is disabled during the lookup and turned back on
                // afterwards, including when no record is found.
                ControlEnabled(this.mbToolBar1.toolStrip_DataControl, false);
                switch (((ToolStripButton)eventSender).Name)
                {
                    case "btnFirst":
                        // First and Last need no position. Previous and Next step from LstRcd.
                        // Lookup uses what is typed in Text1[0]. An unknown button name gives 0.
                        New_Num = DBFunctions.Dbs_Fst_Rcd(connection, ThsFle);
                        break;
                    case "btnPrevious":
                        New_Num = DBFunctions.Dbs_Prv_Rcd(connection, ThsFle, LstRcd);
                        break;
                    case "btnLookup":
                        New_Num = DBFunctions.Dbs_Wnd_Rcd(Text1[0], ThsFle);
                        break;
                    case "btnNext":
                        New_Num = DBFunctions.Dbs_Nxt_Rcd(connection, ThsFle, LstRcd);
                        break;
                    case "btnLast":
                        New_Num = DBFunctions.Dbs_Lst_Rcd(connection, ThsFle);
                        break;
                    default:
                        New_Num = 0;
                        break;
                }

                // Only a positive record number is shown. Field-history mode is turned off first
                // so the new record does not show indicators from the old one.
                if (New_Num > 0)
                {
					Mnu_ViewFieldHistory.Checked = false;
					IsShowingFieldHistory = false;
					Dsp_Rcd(connection, New_Num);
                }
                ControlEnabled(this.mbToolBar1.toolStrip_DataControl, true);
                // When the important notes are visible, focus is left with them.
                if (!ImportantNotes.Visible)
                {                                    
                    // Make sure the next field gets focus so changes don't occur when moving from buttons
                    FormManager.Frm_Nxt_Tab(this);
                }
            }
        }

        #endregion

        #region --- Btn_Sht_Click ---

        private void Btn_Sht_Click(System.Object eventSender, System.EventArgs eventArgs)
        {
            int Index;

            // Each Btn_Sht button shares its index with a Text1 box, which supplies its value.
            // Index 9 opens a service invoice, and every other index goes to Frm_Sht_Clk.
            Index = Array.IndexOf(this.Btn_Sht, eventSender);

            switch (Index)
            {
                case 9:
                    using (Connection connection = DatabaseConnection.singleton.Database.CreateConnection())
                    {
                        // Dbs_Fnd_Wrk looks up the text in Text1[9], and the result goes to DlgDrl
                        // just before Frm_Shw_Tbl, the same handoff used in Btn_View_Click.
                        SrvRec = DBFunctions.Dbs_Fnd_Wrk(connection, this.Text1[Array.IndexOf(this.Btn_Sht, eventSender)].Text);

                        GlobalConstants.DlgDrl = SrvRec.ToString();
                        FormManager.Frm_Shw_Tbl("srvinv");
                    }
                    break;

                default:
                    // The phase and job column names are built from ThsFle, and Changes is passed
                    // by ref so the shortcut can mark the record as modified.
                    FormManager.Frm_Sht_Clk(this.Text1[Array.IndexOf(this.Btn_Sht, eventSender)], ref Changes, ThsFle + ".phsnum", ThsFle + ".jobnum", "job");
                    break;
            }
        }
        #endregion

        #region --- Btn_View_Click ---

        private void Btn_View_Click(System.Object eventSender, System.EventArgs eventArgs)
        {
            using (Connection connection = DatabaseConnection.singleton.Database.CreateConnection())
            {
                string Dlg_Dnt;
                int Src;
                int Index;

                Dlg_Dnt = "";
                Index = Array.IndexOf(this.Btn_View, eventSender);
                // Only button 0 does anything. The source code in Text1[14] picks a table, and
                // Text1[19] is matched against that table's lgrrec column to get the RecNum to
                // open.
                if (Index == 0)
                {
                    Src = (int) Text1[14].Text.Str_Num_Val();
                    switch (Src)
                    {
                        case 1:
                        case 2:
                        case 3:
                        case 4:
                        case 19:
                        case 20:
                        case 21:
                        case 26:
                        case 34:
                            Dlg_Dnt = MiddleMan.GetField(connection, "lgrtrn", "RecNum", Text1[19].Text, "lgrrec");
                            // Source 26 is checked against payable invoices first. If a payable
                            // invoice with that lgrrec has a positive RecNum, control jumps to
                            // case 11 and opens acpinv instead of ledger transactions.
                            if (Src == 26 && MiddleMan.GetField(connection, "acpinv", "RecNum", Text1[19].Text, "lgrrec").Str_Num_Val() > 0)
                            {
                                goto case 11;
                            }
                            // An empty result means no matching row was found, so the user gets a
                            // message and nothing opens.
                            if (Dlg_Dnt == "")
                            {
                                MBMessageBox.mbMsgBox("Unable to locate matching record in Ledger Transactions table.");
                                return;
                            }
                            GlobalConstants.DlgDrl = Dlg_Dnt;
                            FormManager.Frm_Shw_Tbl("lgrtrn");
                            break;
                        case 5:
                        case 6:
                        case 9:
                            Dlg_Dnt = MiddleMan.GetField(connection, "acrinv", "RecNum", Text1[19].Text, "lgrrec");
                            if (Dlg_Dnt == "")
                            {
                                MBMessageBox.mbMsgBox("Unable to locate matching record in Receivable Invoices table.");
                                return;
                            }
                            GlobalConstants.DlgDrl = Dlg_Dnt;
                            FormManager.Frm_Shw_Tbl("acrinv");
                            break;
                        case 7:
                            Dlg_Dnt = MiddleMan.GetField(connection, "aiafrm", "RecNum", Text1[19].Text, "lgrrec");
                            if (Dlg_Dnt == "")
                            {
                                MBMessageBox.mbMsgBox("Unable to locate matching record in Progress Billing table.");
                                return;
                            }
                            GlobalConstants.DlgDrl = Dlg_Dnt;
                            FormManager.Frm_Shw_Tbl("aiafrm");
                            break;
                        case 8:
                            Dlg_Dnt = MiddleMan.GetField(connection, "untbll", "RecNum", Text1[19].Text, "lgrrec");
                            if (Dlg_Dnt == "")
                            {
                                MBMessageBox.mbMsgBox("Unable to locate matching record in Unitary Billing table.");
                                return;
                            }
                            GlobalConstants.DlgDrl = Dlg_Dnt;
                            FormManager.Frm_Shw_Tbl("untbll");
                            break;
                        case 11:
                        case 12:
                        case 13:
                            Dlg_Dnt = MiddleMan.GetField(connection, "acpinv", "RecNum", this.Text1[19].Text, "lgrrec");
                            if (Dlg_Dnt == "")
                            {
                                MBMessageBox.mbMsgBox("Unable to locate matching record in Payable Invoices table.");
                                return;
                            }
                            GlobalConstants.DlgDrl = Dlg_Dnt;
                            FormManager.Frm_Shw_Tbl("acpinv");
                            break;
                        case 16:
                            // Payroll does no table lookup: the number in Text1[15] is used
                            // directly as the record to open.
                            Dlg_Dnt = Text1[15].Text.Str_Num_Val().ToString();
                            if (Dlg_Dnt == "")
                            {
                                MBMessageBox.mbMsgBox("Unable to locate matching record in Payroll Records table.");
                                return;
                            }
                            GlobalConstants.DlgDrl = Dlg_Dnt;
                            FormManager.Frm_Shw_Tbl("payrec");
                            break;
                        case 22:
                            Dlg_Dnt = MiddleMan.GetField(connection, "srvinv", "RecNum", this.Text1[19].Text, "lgrrec");
                            if (Dlg_Dnt == "")
                            {
                                MBMessageBox.mbMsgBox("Unable to locate matching record in Service Invoices table.");
                                return;
                            }
                            GlobalConstants.DlgDrl = Dlg_Dnt;
                            FormManager.Frm_Shw_Tbl("srvinv");
                            break;
                        case 23:
                            Dlg_Dnt = MiddleMan.GetField(connection, "invalc", "RecNum", Text1[19].Text, "lgrrec");
                            if (Dlg_Dnt == "")
                            {
                                MBMessageBox.mbMsgBox("Unable to locate matching record in Inventory Allocations table.");
                                return;
                            }
                            GlobalConstants.DlgDrl = Dlg_Dnt;
                            FormManager.Frm_Shw_Tbl("invalc");
                            break;
                        default:
                            // Source codes not listed above only produce a beep.
                            System.Media.SystemSounds.Beep.Play();
                            break;
                    }
                }
                // The button is turned off and on again after every click that reaches this point;
                // the early returns above skip it.
                this.Btn_View[Array.IndexOf(this.Btn_View, eventSender)].Enabled = false;
                this.Btn_View[Array.IndexOf(this.Btn_View, eventSender)].Enabled = true;
            }
        }
        #endregion

        #region --- Btn_Wnd_Click ---

        private void Btn_Wnd_Click(System.Object eventSender, System.EventArgs eventArgs)
        {
            // Like the shortcut buttons, each lookup button uses the Text1 box at its own index,
            // with job and phase columns built from ThsFle.
            FormManager.Frm_Wnd_Clk(this.Text1[Array.IndexOf(this.Btn_Wnd, eventSender)], ref Changes, ThsFle + ".phsnum", ThsFle + ".jobnum", "job");
        }

        private void Btn_Cmd_MouseEnter(Object eventSender, EventArgs eventArgs)
        {
            LstFcs = -1;
        }

        private void Btn_Cmd_MouseLeave(Object eventSender, EventArgs eventArgs)
        {
            LstFcs = 0;
        }

        private void Btn_Wnd_Enter(Object eventSender, EventArgs eventArgs)
        {
            LstFcs = -1;
        }

        private void Btn_Wnd_MouseEnter(Object eventSender, EventArgs eventArgs)
        {
            LstFcs = -1;
        }

        private void Btn_Wnd_MouseLeave(Object eventSender, EventArgs eventArgs)
        {
            LstFcs = 0;
        }

        private void Btn_Sht_MouseEnter(Object eventSender, EventArgs eventArgs)
        {
            LstFcs = -1;
        }

        private void Btn_Sht_MouseLeave(Object eventSender, EventArgs eventArgs)
        {
            LstFcs = 0;
        }
        #endregion

        #region --- Check1_Click ---

        private void Check1_Click(System.Object eventSender, System.EventArgs eventArgs)
        {
            // Any click marks the record as modified. Check1[1] also controls whether Text1[18]
            // can be edited and whether Check1[2] is enabled, using the same colour rule as
            // Dsp_Rcd plus the ReadOnly setting.
            Changes = -1;
            if (Check1[1].CheckState == CheckState.Checked)
            {
                Text1[18].BackColor = !Text1[18].HasSecurity ? SystemColors.Window : GlobalConstants.BackColorForControlsWithSecurity;
                Check1[2].Enabled = true;
                Text1[18].ReadOnly = false;
            }
            else
            {
                Text1[18].BackColor = !Text1[18].HasSecurity ? BackColor : GlobalConstants.BackColorForControlsWithSecurity;
                Check1[2].Enabled = false;
                Text1[18].ReadOnly = true;
            }
        }
        #endregion

        #region --- Check1_CheckStateChanged ---

        private void Check1_CheckStateChanged(System.Object eventSender, System.EventArgs eventArgs)
        {
            // Because it goes through Check1_Click, every check-state change also sets Changes to
            // -1.
            Check1_Click(eventSender, eventArgs);
        }
        #endregion

        #region --- Check1_Enter ---

        private void Check1_Enter(System.Object eventSender, System.EventArgs eventArgs)
        {
            // Array.IndexOf finds which Check1 element got focus so the shared focus handling is
            // applied to that box.
            FormManager.Frm_Cmb_Gfc(this.Check1[Array.IndexOf(this.Check1, eventSender)]);
        }

        #endregion

        #region --- Check1_KeyDown ---

        private void Check1_KeyDown(System.Object eventSender, System.Windows.Forms.KeyEventArgs eventArgs)
        {
            int KeyCode = (int)eventArgs.KeyCode;
            // Field-history handling matches BllStatus_KeyDown, but there is no F7-only filter
            // here, so in security mode every key reaches Frm_Chk_Dwn.
            if (IsShowingFieldHistory)
            {
                if (((VbxCheckBox)eventSender).HasChangeHistory 
					&& eventArgs.KeyCode == Keys.F12)
                {
                    VbxCheckBox chk = (VbxCheckBox)eventSender;
                    RecordHistory.ShowFieldHistory( headerHistories, chk.DataField, "Job Cost", this.Text1[0].Text, this);
                }
                eventArgs.Handled = true;
                return;
            }
            // KeyCode is passed by value, so unlike Frm_Cmb_Dwn this call cannot change the key.
            FormManager.Frm_Chk_Dwn(this.Check1[Array.IndexOf(this.Check1, eventSender)], KeyCode);
            if (IsShowingSecurity)
            {
                FormManager.UpdateSecurityIndicator(this.Check1[Array.IndexOf(this.Check1, eventSender)]);
            }
        }

        #endregion

        #region --- Check1_KeyPress ---

        private void Check1_KeyPress(System.Object eventSender, System.Windows.Forms.KeyPressEventArgs eventArgs)
        {
            int KeyAscii = eventArgs.KeyChar;
            // Check boxes use the same key-press filter as the combos: a code of 0 marks the key
            // as handled.
            FormManager.Frm_Cmb_Prs(ref KeyAscii);
            if (KeyAscii == 0)
            {
                eventArgs.Handled = true;
            }
            eventArgs.KeyChar = System.Convert.ToChar(KeyAscii);
        }
        #endregion


        #region --- Combo1_Enter ---

        private void Combo1_Enter(System.Object eventSender, System.EventArgs eventArgs)
        {
            // Combo1 is also on the second tab, which is selected before the shared focus handling
            // runs.
            if (tabControl1.SelectedIndex != 1)
            {
                tabControl1.SelectedIndex = 1;
            }
            FormManager.Frm_Cmb_Gfc(this.Combo1);
        }

        #endregion

        #endregion

    }
}
