/*
 * Shows and edits the billing setup record for one job: the job comes from "actrec" and its setup
 * is kept in "timmat" under the same record number. Data-toolbar buttons move between records, and
 * command-toolbar buttons go to the matching menu handlers. Every path that would leave the
 * current record first checks Changes (non-zero means unsaved) through Frm_Ext_Msg, which offers
 * to save. After loading a record, Dsp_Rcd turns the eighteen tax checkboxes on or off from the
 * job's exemption flag and its Canadian sales tax rate. Load work runs once, whether it starts
 * from the Load event or from BackgroundLoad.
 */
using NorveTor.SQL;
using NorveTor.SQL.Exceptions;
using ZalriRix.BusinessLogic;
using ZalriRix.DataAccess;
using ZalriRix.HelpViewer;
using ZalriRix.MasterBuilder.AppInit;
using ZalriRix.MasterBuilder.CodePort;
using ZalriRix.MasterBuilder.CodePort.Controls;
using ZalriRix.MasterBuilder.Data;
using ZalriRix.MasterBuilder.UIManagement;
using ZalriRix.MasterBuilder.UserMessages;
using ZalriRix.Messaging;
using ZalriRix.StringUtilities;
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Sage.Diagnostics;

namespace ZalriRix.MasterBuilder.Forms.AR
{
    /// <summary>
	/// Summary description for Frm3_10_1.
	/// </summary>
	internal partial class Frm3_10_1 
		: VbxForm
	{
        /// <summary>
        /// Set to -1 while the pointer is over a toolbar, window or shortcut button, or after the
        /// job reminder sends focus back; set to 0 when the pointer leaves.
        /// </summary>
        private int LstFcs = 0;
        /// <summary>
        /// Dirty flag passed by ref into FormManager and DBFunctions calls: -1 after any checkbox
        /// change, 0 after a record is displayed or changes are discarded.
        /// </summary>
        private int Changes = 0;
        /// <summary>
        /// Passed by ref to both Dbs_Dsp_Rcd calls, which hold the previously displayed record
        /// here.
        /// </summary>
        private decimal PrvRcd = 0;
        /// <summary>
        /// Cleared while a shortcut click runs, so the job-selection reminder in Check1_Enter stays
        /// hidden while focus moves during that call.
        /// </summary>
        private bool mblnShowMessage;
        /// <summary>
        /// Copied from GlobalConstants.PmSave during load.
        /// </summary>
        private int FrmSave;
        public bool mblnLoadedFromJobDesktop = false;
        /// <summary>
        /// Taken from the global delete-rights flag at load; Mnu_Delete_Click checks it before
        /// asking for confirmation.
        /// </summary>
        private bool mblnHasFormDeleteRights;
        /// <summary>
        /// True only when the job exists but has no "timmat" row yet, as found by Dsp_Rcd.
        /// </summary>
        private bool mblnIsNewRecord = false;
        private bool focusOnImportantNotes;
        /// <summary>
        /// Guards MyOnLoad so that a background load followed by the Load event does not attach
        /// toolbar handlers twice.
        /// </summary>
        private bool OnLoadRan = false;
        /// <summary>
        /// While true, Frm3_10_1_Resize skips the title update.
        /// </summary>
        private bool isInitializingComponent = false;
        private bool isDisplayingRecord = false;

        private static Frm3_10_1 m_vb6FormDefInstance;
        private static bool m_InitializingDefInstance;
        private System.ComponentModel.IContainer components;
        public System.Windows.Forms.ToolTip ToolTip1;
        public System.Windows.Forms.ToolStripMenuItem Mnu_New;
        public System.Windows.Forms.ToolStripMenuItem Mnu_Save;
        public System.Windows.Forms.ToolStripMenuItem Mnu_Recall;
        public System.Windows.Forms.ToolStripSeparator Mnu_FileSep;
        public System.Windows.Forms.ToolStripMenuItem Mnu_Print;
        public System.Windows.Forms.ToolStripSeparator Mnu_Sep2;
        public System.Windows.Forms.ToolStripMenuItem Mnu_SaveTmpl;
        public System.Windows.Forms.ToolStripMenuItem Mnu_Template;
        public System.Windows.Forms.ToolStripMenuItem Mnu_File;
        public System.Windows.Forms.ToolStripMenuItem Mnu_Delete;
        public System.Windows.Forms.ToolStripSeparator Mnu_EditSep;
        public System.Windows.Forms.ToolStripMenuItem Mnu_Notes;
        public System.Windows.Forms.ToolStripMenuItem Mnu_Edit;
        public System.Windows.Forms.ToolStripMenuItem Mnu_Context;
        public System.Windows.Forms.ToolStripMenuItem Mnu_Help;
        public System.Windows.Forms.MenuStrip MainMenu1;
        private VbxTextBox _Text1_40;
        private VbxTextBox _Text1_41;
        private VbxTextBox _Text1_0;
        private VbxCheckBox _Check1_0;
        private VbxTextBox _Text1_39;
        private VbxTextBox _Text1_38;
        private VbxTextBox _Text1_37;
        private VbxTextBox _Text1_36;
        private VbxTextBox _Text1_35;
        private VbxTextBox _Text1_34;
        private VbxTextBox _Text1_33;
        private VbxTextBox _Text1_32;
        private VbxTextBox _Text1_31;
        private VbxTextBox _Text1_30;
        private VbxTextBox _Text1_29;
        private VbxTextBox _Text1_27;
        private VbxTextBox _Text1_26;
        private VbxTextBox _Text1_25;
        private VbxTextBox _Text1_23;
        private VbxTextBox _Text1_1;
        private VbxTextBox _Text1_28;
        private System.Windows.Forms.Button _Btn_Sht_0;
        private System.Windows.Forms.Button _Btn_Wnd_0;
        private VbxTextBox _Text1_22;
        private VbxTextBox _Text1_21;
        private VbxTextBox _Text1_20;
        private VbxTextBox _Text1_19;
        private VbxTextBox _Text1_18;
        private VbxTextBox _Text1_17;
        private VbxTextBox _Text1_16;
        private VbxTextBox _Text1_15;
        private VbxTextBox _Text1_14;
        private VbxTextBox _Text1_13;
        private VbxTextBox _Text1_12;
        private VbxTextBox _Text1_11;
        private VbxTextBox _Text1_10;
        private VbxTextBox _Text1_9;
        private VbxTextBox _Text1_8;
        private VbxTextBox _Text1_7;
        private VbxTextBox _Text1_6;
        private VbxTextBox _Text1_5;
        private VbxTextBox _Text1_4;
        private VbxTextBox _Text1_3;
        private VbxTextBox _Text1_24;
        private VbxTextBox _Text1_2;
        private System.Windows.Forms.Label _Label1_7;
        private System.Windows.Forms.Label _Label1_6;
        private System.Windows.Forms.Label _Label1_5;
        private System.Windows.Forms.Label _Label1_4;
        private System.Windows.Forms.Label _Label1_3;
        private System.Windows.Forms.Label _Label1_2;
        private System.Windows.Forms.Label _Label1_1;
        private System.Windows.Forms.Label _Label1_0;
        public System.Windows.Forms.StatusStrip StatusBar1;
        private System.Windows.Forms.ToolStripStatusLabel StatuBar1;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        public System.Windows.Forms.ToolStripMenuItem Mnu_Exit;
        public MBToolBar mbToolBar1;
        private System.Windows.Forms.Label label2;
        public VbxCheckBox _Check1_1;
        public VbxCheckBox _Check1_2;
        public VbxCheckBox _Check1_3;
        public VbxCheckBox _Check1_4;
        public VbxCheckBox _Check1_5;
        public VbxCheckBox _Check1_6;
        public VbxCheckBox _Check1_7;
        public VbxCheckBox _Check1_8;
        public VbxCheckBox _Check1_9;
        private System.Windows.Forms.Label label3;
        public VbxCheckBox _Check1_10;
        public VbxCheckBox _Check1_11;
        public VbxCheckBox _Check1_12;
        public VbxCheckBox _Check1_13;
        public VbxCheckBox _Check1_14;
        public VbxCheckBox _Check1_15;
        public VbxCheckBox _Check1_16;
        public VbxCheckBox _Check1_17;
        public VbxCheckBox _Check1_18;
        private System.Windows.Forms.Panel Frame_OverheadAndProfit;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Panel Frame_MarkupsSubjectToPST;
        private System.Windows.Forms.Panel Frame_OverheadAndProfitSubjectToPST;
        private System.Windows.Forms.Label _Label1_8;
        private System.Windows.Forms.ToolStripMenuItem Mnu_View;
        private System.Windows.Forms.ToolStripMenuItem Mnu_ViewRecordHistory;
        private System.Windows.Forms.ToolStripMenuItem Mnu_ViewFieldHistory;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
        private System.Windows.Forms.ToolStripMenuItem Mnu_ViewSecurity;
        public AlertNotes ImportantNotes;

        /// <summary>
        /// Makes the job field the first tab stop and the toolbar's job data control. It then hooks
        /// only ToolStripButton items, skipping separators and other items. Each run adds one more
        /// handler per button, so a second run would fire every click twice; the OnLoadRan guard
        /// prevents this.
        /// </summary>
        private void ConfigureToolBar()
        {
            Text1[0].TabIndex = 0;
            mbToolBar1.ShowJobDataControl(Text1[0]);
            mbToolBar1.RemoveButtonSet_CutCopyPaste();
            mbToolBar1.RemoveCommandButton("btnFind", false);
            mbToolBar1.RemoveCommandButton("btnAttachments", false);
            foreach (ToolStripItem MenuItem in mbToolBar1.toolStrip_DataControl.Items)
            {
                if (MenuItem is ToolStripButton)
                {
                    MenuItem.Click += Btn_Dta_Click;
                }
            }
            foreach (ToolStripItem MenuItem in mbToolBar1.toolStrip_CommandButtons.Items)
            {
                if (MenuItem is ToolStripButton)
                {
                    MenuItem.Click += Btn_Cmd_Click;
                    MenuItem.MouseEnter += Btn_Cmd_MouseEnter;
                    MenuItem.MouseLeave += Btn_Cmd_MouseLeave;
                }
            }
        }

        /// <summary>
        /// Moves focus on before dispatching, presumably so that a pending field edit is completed
        /// before the save or new handler reads the form. Buttons with other names do nothing here.
        /// The cast cannot fail, because ConfigureToolBar wires only ToolStripButtons to this
        /// handler.
        /// </summary>
        private void Btn_Cmd_Click(System.Object eventSender, System.EventArgs eventArgs)
        {
            FormManager.Frm_Nxt_Tab(this);
            string buttonName = ((ToolStripButton)eventSender).Name;
            if (buttonName == "btnSave")
            {
                Mnu_Save_Click(this.Mnu_Save, eventArgs);
            }
            else if (buttonName == "btnNew")
            {
                Mnu_New_Click(this.Mnu_New, eventArgs);
            }
            else if (buttonName == "btnRecall")
            {
                Mnu_Recall_Click(this.Mnu_Recall, eventArgs);
            }
            else if (buttonName == "btnNotes")
            {
                Mnu_Notes_Click(this.Mnu_Notes, eventArgs);
            }
            else if (buttonName == "btnPrint")
            {
                Mnu_Print_Click(this.Mnu_Print, eventArgs);
            }
        }

        private void Btn_Cmd_MouseEnter(System.Object eventSender, System.EventArgs eventArgs)
        {
            LstFcs = -1;
        }

        private void Btn_Cmd_MouseLeave(System.Object eventSender, System.EventArgs eventArgs)
        {
            LstFcs = 0;
        }

        /// <summary>
        /// Steps to another job from the data toolbar. The connection opened here is disposed when
        /// the method ends, including on the early returns.
        /// </summary>
        private void Btn_Dta_Click(System.Object eventSender, System.EventArgs eventArgs)
        {
            using (var connection = DatabaseConnection.singleton.Database.CreateConnection())
            {
                decimal rcdNum = 0;

                // Frm_Ext_Msg returns 2, 6 or 7 (cancel, save, discard). Any other value continues
                // straight to navigation.
                switch (FormManager.Frm_Ext_Msg(Changes))
                {
                    //cancel
                    case 2:
                        {
                            return;
                        }

                        //yes
                    case 6:
                        {
                            Mnu_Save_Click(Mnu_Save, eventArgs);
                            // A save that leaves Changes non-zero has failed or was refused, so
                            // navigation stops and the current record stays intact.
                            if (Changes != 0)
                            {
                                return;
                            }

                            break;
                        }

                        //no
                    case 7:
                        {
                            Changes = 0;
                            Mnu_New_Click(Mnu_New, eventArgs);

                            break;
                        }
                }

                // The data toolbar stays disabled while the lookup runs, which blocks a second
                // navigation click from starting in the middle of this one.
                ControlEnabled(mbToolBar1.toolStrip_DataControl, false);
                switch (((ToolStripButton)eventSender).Name)
                {
                    case "btnFirst":
                        // First, previous, next and last walk "timmat" relative to LstRcd; for
                        // example, btnNext with LstRcd 12 asks for the record after 12. Lookup
                        // instead searches jobs in "actrec" through the job field.
                        rcdNum = DBFunctions.Dbs_Fst_Rcd(connection, "timmat");
                        break;
                    case "btnPrevious":
                        rcdNum = DBFunctions.Dbs_Prv_Rcd(connection, "timmat", LstRcd);
                        break;
                    case "btnLookup":
                        rcdNum = DBFunctions.Dbs_Wnd_Rcd(Text1[0], "actrec");
                        break;
                    case "btnNext":
                        rcdNum = DBFunctions.Dbs_Nxt_Rcd(connection, "timmat", LstRcd);
                        break;
                    case "btnLast":
                        rcdNum = DBFunctions.Dbs_Lst_Rcd(connection, "timmat");
                        break;
                    // The shortcut path leaves rcdNum at 0, so nothing below is redisplayed;
                    // Frm_Sht_Clk handles its own work.
                    case "btnShortcut":
                        mblnShowMessage = false;
                        FormManager.Frm_Sht_Clk(Text1[0], ref Changes);
                        mblnShowMessage = true;
                        break;
                }

                // A result of 0 means no record was found or no record was asked for, and the form
                // is left as it is.
                if (rcdNum > 0)
                {
                    // Field-history mode is turned off before a different record is loaded into
                    // the form.
                    Mnu_ViewFieldHistory.Checked = false;
                    IsShowingFieldHistory = false;

                    Dsp_Rcd(connection, rcdNum);
                }

                ControlEnabled(mbToolBar1.toolStrip_DataControl, true);

                // Focus is not moved while the important-notes panel is showing.
                if (!ImportantNotes.Visible)
                {
                    FormManager.Frm_Nxt_Tab(this);
                }
            }
        }

        /// <summary>
        /// The index of the clicked button in Btn_Sht picks the text box at the same index; button
        /// 0 pairs with Text1[0].
        /// </summary>
        private void Btn_Sht_Click(System.Object eventSender, System.EventArgs eventArgs)
        {
            mblnShowMessage = false;
            FormManager.Frm_Sht_Clk(Text1[Array.IndexOf(Btn_Sht, eventSender)], ref Changes);
            mblnShowMessage = true;
        }

        private void Btn_Wnd_Click(System.Object eventSender, System.EventArgs eventArgs)
        {
            // The controlling account from Text1[40] goes into a global that the window lookup
            // reads. Frm3_10_1_Closed clears it again.
            GlobalConstants.CtlAct = MBString.Str_Num_Val(Text1[40].Text).ToString();

            // Only the lookup at index 41 depends on the controlling account. It is refused when
            // the account's numeric value prints as exactly "0", and focus moves back to that
            // field.
            if ((Array.IndexOf(Btn_Wnd, eventSender) == 41) && (GlobalConstants.CtlAct == "0"))
            {
                MBMessageBox.mbMsgBox("No controlling account specified.");
                FormManager.Frm_Set_Fcs(Text1[40]);
            }
            else
            {
                FormManager.Frm_Wnd_Clk(Text1[Array.IndexOf(Btn_Wnd, eventSender)], ref Changes);
            }
        }

        private void Btn_Wnd_MouseEnter(System.Object eventSender, System.EventArgs eventArgs)
        {
            LstFcs = -1;
        }

        private void Btn_Wnd_MouseLeave(System.Object eventSender, System.EventArgs eventArgs)
        {
            LstFcs = 0;
        }

        private void Btn_Sht_MouseEnter(System.Object eventSender, System.EventArgs eventArgs)
        {
            LstFcs = -1;
        }

        private void Btn_Sht_MouseLeave(System.Object eventSender, System.EventArgs eventArgs)
        {
            LstFcs = 0;
        }

        /// <summary>
        /// Any checkbox change marks the form dirty. Dsp_Rcd sets checkboxes in code and fires this
        /// too, which is why it resets Changes at the end.
        /// </summary>
        private void Check1_Click(System.Object eventSender, System.EventArgs eventArgs)
        {
            Changes = -1;
        }

        /// <summary>
        /// Routes state changes made by keyboard or by code to the same dirty-marking path as a
        /// click.
        /// </summary>
        private void Check1_CheckStateChanged(System.Object eventSender, System.EventArgs eventArgs)
        {
            Check1_Click(eventSender, eventArgs);
        }

        private void Check1_Enter(System.Object eventSender, System.EventArgs eventArgs)
        {
            // With no job selected, the reminder is shown and focus is sent back to the job field.
            // Frm_Cmb_Gfc still runs for the checkbox afterwards.
            if (Text1[0].Text.Length == 0 && mblnShowMessage)
            {
                MBMessageBox.mbMsgBox("Reminder: A job needs to be selected before billing information can be entered.");
                LstFcs = -1;
                FormManager.Frm_Set_Fcs(Text1[0]);
            }

            FormManager.Frm_Cmb_Gfc(Check1[Array.IndexOf(Check1, eventSender)]);
        }

        private void Check1_KeyDown(System.Object eventSender, System.Windows.Forms.KeyEventArgs eventArgs)
        {
            int KeyAscii = (int)eventArgs.KeyCode;
            // The modifier bits of KeyData sit above the low 16 bits; dividing by 0x10000 moves
            // them down.
            int Index = (int)eventArgs.KeyData / 0x10000;

            // In field-history mode every key is swallowed so that nothing can be edited. F12 on a
            // box that has history opens its change list.
            if (IsShowingFieldHistory)
            {
                if (((VbxCheckBox)eventSender).HasChangeHistory && eventArgs.KeyCode == Keys.F12)
                {
                    VbxCheckBox field = (VbxCheckBox)eventSender;
                    RecordHistory.ShowFieldHistory(headerHistories, field.DataField, "T&M Billing Setup",
                        Text1[0].Text, this);
                }
                eventArgs.Handled = true;
                return;
            }

            FormManager.Frm_Chk_Dwn(Check1[Array.IndexOf(Check1, eventSender)], KeyAscii);

            // The security indicator is refreshed after Frm_Chk_Dwn has handled the key.
            if (IsShowingSecurity)
            {
                FormManager.UpdateSecurityIndicator(Check1[Array.IndexOf(Check1, eventSender)]);
            }
        }

        private void Check1_KeyPress(System.Object eventSender, System.Windows.Forms.KeyPressEventArgs eventArgs)
        {
            int KeyAscii = eventArgs.KeyChar;

            // Frm_Cmb_Prs may rewrite the key code; a result of 0 means the key is discarded.
            FormManager.Frm_Cmb_Prs(ref KeyAscii);

            if (KeyAscii == 0)
            {
                eventArgs.Handled = true;
            }

            // The character written back is the one Frm_Cmb_Prs returned, not the one that was
            // typed.
            eventArgs.KeyChar = Convert.ToChar(KeyAscii);
        }

        private void Dta_Ctrl_Dtl_Click(System.Object eventSender, System.EventArgs eventArgs)
        {
            FormManager.Frm_Sht_Clk(Text1[0], ref Changes);
        }

        private void Frm3_10_1_Activated(Object eventSender, EventArgs eventArgs)
        {
            // A SkipActivate of -1 is used up once and reset to 0. Apart from that reset,
            // activation does nothing here.
            if (GlobalConstants.SkipActivate == -1)
            {
                GlobalConstants.SkipActivate = 0;
                return;
            }
        }

        /// <summary>
        /// Lets a caller do the one-time load before the form is shown. The Load event that fires
        /// later then returns at once.
        /// </summary>
        public void BackgroundLoad()
        {
            MyOnLoad();
        }
        private void MyOnLoad()
        {
            if (OnLoadRan)
            {
                return;
            }
            OnLoadRan = true;

            // The caption is saved before any resize, because Frm3_10_1_Resize rebuilds Text from
            // this saved value each time.
            formBasicCaption = Text;

            //are we looking at smb or cont?
            if (GateKeeper.GetProductEdition() == ProductEdition.Small)
            {
                // The small edition hides both PST frames and narrows the form by their combined
                // width. Editions other than small and enterprise keep the designed layout.
                Frame_MarkupsSubjectToPST.Visible = false;
                Frame_OverheadAndProfitSubjectToPST.Visible = false;

                //move the entire form to the left to cover space used by taxable OH & P and Markups.
                Width -= Frame_MarkupsSubjectToPST.Width;
                Width -= Frame_OverheadAndProfitSubjectToPST.Width;
            }
            else if (GateKeeper.GetProductEdition() == ProductEdition.Enterprise)
            {
                //Make necessity changes to width and positioning & resizing the form:
                //1) "Payroll" in option "Combine the following with labour for timesheet purposes" - Frm3_10_1.cs ("Payroll" Label > Frame.Location.X 
                //   needs to be moved to the right)
                Label1[1].Text = "Labour";

                //2) The widths of "Markups" to "Overhead and Profit Amount" Frame and "Overhead and Profit Amount" to "Overhead Subject to PST" Frame need to be swapped.
                //   (Locations need to update as well since these Frames consist of sub controls with hard coded locations)
                Frame_MarkupsSubjectToPST.Left = Frame_OverheadAndProfit.Left;
                // Example: OverheadAndProfit at Left 100 and width 150, with MarkupsSubjectToPST
                // width 200, gives Markups at 100, OverheadAndProfit at 300 and the overhead PST
                // frame at 450.
                Frame_OverheadAndProfit.Left += Frame_MarkupsSubjectToPST.Width;
                Frame_OverheadAndProfitSubjectToPST.Left = Frame_OverheadAndProfit.Left + Frame_OverheadAndProfit.Width;
            }

            //setup the file name and toolbarmanager
            ThsFle = "timmat";
            // ThsFle has to be set before the toolbar setup and Frm_Frm_Lod, which receives it.
            ConfigureToolBar();

            //Perform standard initialization.
            FormManager.Frm_Frm_Lod(ref Changes, ThsFle, this);

            ImportantNotes.SetFonts();

            // Supervisors keep the View menu, but its history items stay disabled until Dsp_Rcd
            // shows a record. All other users lose the menu entirely.
            if (Security.IsUserSupervisor(GlobalConstants.CurUsr))
            {
                Mnu_ViewRecordHistory.Enabled = false;
                Mnu_ViewFieldHistory.Enabled = false;
            }
            else
            {
                // remove menu item and associated event handler since no permommission to view this
                this.MainMenu1.Items.RemoveByKey("Mnu_View");
            }

            FrmSave = GlobalConstants.PmSave;
            mblnHasFormDeleteRights = GlobalConstants.gblnHasDeleteRights;

            WindowState = FormManager.GetDefaultWindowState(this);
        }

        private void Frm3_10_1_Load(System.Object eventSender, System.EventArgs eventArgs)
        {
            MyOnLoad();
        }

        /// <summary>
        /// Loads in two stages. It first shows the job from "actrec"; a non-zero result means it
        /// was found. It then loads the "timmat" row with the same number. If there is no job, it
        /// only clears the history and notes. If the job exists but has no row, the form becomes a
        /// new record for that job. In every case the job's tax status then decides whether
        /// checkboxes 1 to 18 can be used.
        /// </summary>
        private void Dsp_Rcd(Connection connection, decimal RcdNum)
        {
            int ErrNum = 0;
            string ErrDsc = string.Empty;
            int TmpLen = 0;
            string RcdSvd = string.Empty;
            string shtnme = string.Empty;
            string jobnme = string.Empty;
            string pstexm = string.Empty;
            string state_ = string.Empty;
            string stmrsn = string.Empty;

            mblnIsNewRecord = false;
            if (DBFunctions.Dbs_Dsp_Rcd(connection, ref PrvRcd, ref LstRcd, ref Changes, -1, "actrec", RcdNum, this, ErrDsc, ref ErrNum) != 0)
            {
                Check1[0].Enabled = false;
                // When the job display leaves the job field empty, it is filled as "number -
                // name"; for example, record 1024 with name "Main St  " gives "1024 - Main St".
                if (Text1[0].Text.Length == 0)
                {
                    jobnme = MiddleMan.GetField(connection, "actrec", "jobnme", RcdNum.ToString(), "recnum");
                    Text1[0].Text = RcdNum.ToString() + " - " + jobnme.Trim();
                }
                // The job text is kept so that it can be restored into Text1[0] in the new-record
                // branch below.
                RcdSvd = Text1[0].Text;
                if (DBFunctions.Dbs_Dsp_Rcd(connection, ref PrvRcd, ref LstRcd, ref Changes, TmpLen, "timmat", RcdNum, this, ErrDsc, ref ErrNum) != 0)
                {
                    Check1[0].Enabled = false;
                    Text1[0].Enabled = false;
                    mbToolBar1.SetCommandButtonEnablement("btnLookup", false); // find
                    // Text1[41] holds a numeric key. The matching "lgrsub" row is looked up by
                    // that key together with the controlling account from Text1[40], and the field
                    // then shows "key - shtnme".
                    if (Text1[41].Text.Length > 0)
                    {
                        shtnme = MBString.Str_Num_Val(Text1[41].Text).ToString().Trim();

                        Dictionary<string, string> dict = new Dictionary<string, string>();
                        dict.Add("recnum", shtnme);
                        dict.Add("ctract", MBString.Str_Num_Val(Text1[40].Text).ToString());
                        jobnme = MiddleMan.GetField(connection, "lgrsub", "shtnme", dict);

                        Text1[41].Text = shtnme.Trim() + " - " + jobnme;
                    }
                    
                    if (IsShowingFieldHistory)
                    {
                        SetFieldHistoryIndicators();
                    }
                    // History menus become usable only once a saved record is showing. Supervisors
                    // start with them disabled.
                    Mnu_ViewRecordHistory.Enabled = true;
                    Mnu_ViewFieldHistory.Enabled = true;

                    DisplayImportantNote(string.Empty);
                }
                else  //brand new record, no corresponding timmat record
                {
                    //reset our changes
                    headerHistories = new List<FieldChange>();

                    ImportantNotes.Visible = false;

                    mblnIsNewRecord = true;
                    Check1[0].Enabled = false;
                    Text1[0].Enabled = false;
                    // The job field is locked so that the new setup stays tied to the job that was
                    // just chosen.
                    Text1[0].Text = RcdSvd;
                    mbToolBar1.SetCommandButtonEnablement("btnLookup", false); // find
                }

                // Both fields come back as one tab-separated string. Each Str_Nxt_Stx call takes
                // the next piece off the front; for example, "1\tON" gives exempt = true and state
                // "ON".
                pstexm = MiddleMan.GetField(connection, "actrec", "pstexm,state_", RcdNum.ToString(), "recnum");
                bool pstexm_bool = MBString.Str_Num_Val(MBString.Str_Nxt_Stx(ref pstexm, "\t")) == 1;
                state_ = MBString.Str_Nxt_Stx(ref pstexm, "\t");

                decimal salesTaxRate = 0, salesTaxPercentOnLabor = 0, salesTaxPercentOnEquipment = 0;
                bool provinceIsPST = false;
                // Rates are looked up only in the enterprise edition. Elsewhere salesTaxRate stays
                // 0, so the condition below always clears and disables the tax checkboxes.
                if (GateKeeper.GetProductEdition() == ProductEdition.Enterprise)
                {
                    CanadaSalesTax.GetCanadaSalesTaxRates(connection, state_, out salesTaxPercentOnLabor, out salesTaxRate,
                                out salesTaxPercentOnEquipment, out provinceIsPST);
                }

                if (pstexm_bool || salesTaxRate == 0)
                {
                    // The loop covers indices 1 to 18; index 0 is left alone because it was
                    // already disabled above.
                    for (int checkBox = 1; checkBox < 19; ++checkBox)
                    {
                        Check1[checkBox].Checked = false;
                        Check1[checkBox].Enabled = false;
                    }
                }
                else if (GateKeeper.GetProductEdition() == ProductEdition.Enterprise)
                {
                    // Checkboxes are only re-enabled here and keep the values that were loaded.
                    for (int checkBox = 1; checkBox < 19; ++checkBox)
                    {
                        Check1[checkBox].Enabled = true;
                    }
                }
            }
            else
            {
                //reset our changes
                headerHistories = new List<FieldChange>();

                ImportantNotes.Visible = false;
            }
            // Clearing this last undoes the dirty flag that the checkbox changes above set through
            // Check1_CheckStateChanged.
            Changes = 0;  //Re-initialize
        }
        private void Frm3_10_1_FormClosing(System.Object eventSender, FormClosingEventArgs eventArgs)
        {
            CloseReason UnloadMode = eventArgs.CloseReason;
            // Only user, Windows shutdown and Task Manager closes prompt about unsaved changes.
            // Other close reasons skip the prompt.
            if ((UnloadMode == CloseReason.WindowsShutDown) || (UnloadMode == CloseReason.TaskManagerClosing)
                || (UnloadMode == CloseReason.UserClosing))
            {
                //Call routine to check for unsaved changes.  IF function returns 2
                //then the user cancelled this action.  If it returns 6, then they
                //opted to save their changes.  If it returns 7 they chose NOT to
                //save their changes.

                switch (FormManager.Frm_Ext_Msg(Changes))
                {
                    //cancel
                    case 2:
                        {
                            //Cancel and return to the previous form and do nothing.
                            eventArgs.Cancel = true;
                            return;
                        }

                        //The user wants to save the record
                        //yes
                    case 6:
                        {
                            // The save result is judged by whether Changes went back to 0. A
                            // choice of 7 falls through, so the form closes without saving.
                            Mnu_Save_Click(Mnu_Save, eventArgs);
                            if (Changes != 0)
                            {
                                //If the save operation failed, cancel the unload.
                                eventArgs.Cancel = true;
                                return;
                            }

                            break;
                        }
                }
            }
        }

        private void Frm3_10_1_Resize(object eventSender, EventArgs eventArgs)
        {
            // Title updates are skipped while the designer layout is still being built.
            if (isInitializingComponent)
            {
                return;
            }

            Text = FormManager.GetDynamicWindowTitle(formBasicCaption, Width, Font,
                ControlBox, MinimizeBox, MaximizeBox);
        }
        private void Frm3_10_1_Closed(Object eventSender, EventArgs eventArgs)
        {
            FormManager.Frm_Unl_Glb(this);
            // These window-lookup globals are reset so that the next form does not inherit this
            // form's query, source or controlling account.
            GlobalConstants.WndSql = "";
            GlobalConstants.WndSrc = 0;
            GlobalConstants.CtlAct = "";
        }

        public void mnu_Context_Click(System.Object eventSender, System.EventArgs eventArgs)
        {
            // The help manager is disposed as soon as the topic for this form's HelpContextID has
            // been shown.
            using (var _HelpManager = new HelpManager(HelpSystem.RalviZo, GateKeeper.GetProductEdition()))
            {
                _HelpManager.ShowHelp(HelpContextID);
            }
        }
        public void Mnu_Delete_Click(System.Object eventSender, System.EventArgs eventArgs)
        {
            int ErrNum = 0;
            string ErrDsc = string.Empty;
            string RcdCpy = string.Empty;
            string TxtRcd = string.Empty;

            // Returns early when the user lacks delete rights and the refusal message has been
            // displayed.
            if (MessageStrings.Displayed_No_Delete_Right_Message(GlobalConstants.CurUsr, mblnHasFormDeleteRights))
            {
                return;
            }

            // The numeric value of the job field is the record key; the same number keys both the
            // job and its setup row.
            TxtRcd = MBString.Str_Num_Val(Text1[0].Text).ToString();
            RcdCpy = FormManager.Frm_Cpy_Txt(this);

            if (DBFunctions.Dbs_Cnf_Del())
            {
                using (var connection = DatabaseConnection.singleton.Database.CreateConnection())
                {
                    try
                    {
                        using (var transaction = connection.BeginTransaction())
                        {
                            Dictionary<string, string> pkeys = new Dictionary<string, string>();
                            pkeys.Add("recnum", TxtRcd);

                            // The transaction is committed only when the row was deleted.
                            // Otherwise it is disposed without a commit and the form keeps its
                            // contents.
                            bool wasDeleted = DBFunctions.Dbs_Del_Rcd(transaction, ThsFle, pkeys, ErrNum);

                            if (wasDeleted)
                            {
                                transaction.Commit();
                                FormManager.Frm_Clr_Frm(this, ref Changes);
                            }
                        }
                    }
                    catch (SQLException ex)
                    {
                        Log.Exception(ex, "", "");
                        MessageStrings.ShowSQLErrorMessage(ex.Message);
                    }
                }
            }
        }
        public void Mnu_Exit_Click(System.Object eventSender, System.EventArgs eventArgs)
        {
            // Uses the same unsaved-change prompt as navigation. A choice of 7, or any other
            // result, goes straight on to Close.
            switch (FormManager.Frm_Ext_Msg(Changes))
            {
                //cancel
                case 2:
                    return;
                //yes
                case 6:
                    Mnu_Save_Click(Mnu_Save, eventArgs);
                    if (Changes != 0)
                        return;
                    break;
            }
            Close();
        }

        public void mnu_Help_Click(System.Object eventSender, System.EventArgs eventArgs)
        {
        }


    }
}
