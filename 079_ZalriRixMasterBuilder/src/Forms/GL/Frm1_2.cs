/*
 * Runs the deposit entry window for a cash ledger account. The user fills in header text boxes and
 * a status combo, then enters distribution lines in Grid1; column 5 of the grid is summed into the
 * Net Deposit box by Dsp_Ttl whenever cells change. Two child windows, DepCst and DepEqp, hold job
 * cost and equipment cost lines, and Save1_2 writes them together with the ledger record inside
 * one database transaction. The shared Changes field marks unsaved edits (-1 dirty, 0 clean), and
 * every new-record, exit and close path checks it. LstFcs lets toolbar and lookup buttons suppress
 * the text boxes' leave validation. A security-view mode blocks ordinary keyboard entry and leaves
 * F7 for setting security.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using ZalriRix.BusinessLogic;
using ZalriRix.DataAccess;
using ZalriRix.DateUtilities;
using ZalriRix.HelpViewer;
using ZalriRix.MasterBuilder.CodePort.Controls;
using ZalriRix.MasterBuilder.Forms.Common;
using ZalriRix.MasterBuilder.Posting;
using ZalriRix.MasterBuilder.Properties;
using ZalriRix.MasterBuilder.UIManagement;
using ZalriRix.MasterBuilder.UserMessages;
using ZalriRix.MasterBuilder.UserMessages.Keywords;
using ZalriRix.Messaging;
using ZalriRix.NumberUtilities;
using ZalriRix.ReportManager;
using NorveTor.SQL;
using NorveTor.SQL.Exceptions;
using ZalriRix.StringUtilities;
using ZalriRix.MasterBuilder.Utilities;
using ZalriRix.MasterBuilder.Forms.Common.Util;
using MsgBoxButtons = ZalriRix.Messaging.ScrollableMessage.MsgBoxButtons;

namespace ZalriRix.MasterBuilder.Forms.GL
{
    internal partial class Frm1_2 : VbxForm
    {
        // Specify DPI Factor used to calculate textbox size without overlapping
        private int formDesignWidth = (int)(890.0 * GlobalConstants.dpiFactor);
        /// <summary>
        /// CompressTheForm uses these scaled design sizes. At a dpiFactor of 1 the form is designed
        /// 890 wide with 200-wide text boxes, 135 pixels before column two and 100 before column
        /// three.
        /// </summary>
        private int textBoxDesignWidth = (int)(200.0 * GlobalConstants.dpiFactor);
        private int spaceBeforeColumnTwo = (int)(135.0 * GlobalConstants.dpiFactor);
        private int spaceBeforeColumnThree = (int)(100.0 * GlobalConstants.dpiFactor);
        /// <summary>
        /// Table name passed to Frm_Frm_Lod; Frm1_2_Load sets it to "lgrtrn".
        /// </summary>
        private string ThsFle = String.Empty;

        /// <summary>
        /// Child cost windows created with the form. Save1_2 posts their grids, New_Rcd clears and
        /// hides them, and Frm1_2_Closed closes them and sets both references to null.
        /// </summary>
        private JobCosts DepCst = new JobCosts();
        private EquipmentCosts DepEqp = new EquipmentCosts();
        /// <summary>
        /// Set to -1 while the mouse is over a command, lookup or sheet button. Text1_Leave then
        /// skips its validation once and sets the field back to 0, so clicking a button does not
        /// first run the account or date checks of the box being left.
        /// </summary>
        private int LstFcs = 0;
        /// <summary>
        /// Unsaved-change flag shared with the FormManager and GridManager calls by ref. Handlers
        /// set it to -1 on edits; after a successful save, New_Rcd and the loading paths put it
        /// back to 0.
        /// </summary>
        private int Changes = 0;
        /// <summary>
        /// Once-per-record prompt flags for job and equipment costs. Save1_2 sets them to -1 after
        /// asking, and New_Rcd and a successful save clear them to 0 so the next record asks again.
        /// </summary>
        private int CstMsg = 0;
        private int EqpMsg = 0;
        /// <summary>
        /// Copies of the shared GlobalConstants.PmSave and PmPrd taken in Frm1_2_Load. They are
        /// written back into the globals before calls that read them, so this form's values are the
        /// ones in place.
        /// </summary>
        private int FrmSave = 0;
        private int FrmPrd = 0;
        private string TmpPthDta = String.Empty;
        /// <summary>
        /// Passed by ref to the grid and Text2 mouse-down helpers. Mnu_Pop_Click then hands it to
        /// Grd_Pop_Fcs to decide where focus returns after a popup command.
        /// </summary>
        private bool TextPop = false;
        /// <summary>
        /// Account number last validated in Text1_Leave. A new deposit number is suggested only
        /// when the entered account differs from this value.
        /// </summary>
        private decimal curLastAct = 0;
        /// <summary>
        /// Cell text captured when a grid cell is entered. Grid1_LeaveCell compares it with the
        /// current text to decide whether the total must be recomputed.
        /// </summary>
        private string EntDta = String.Empty;
        /// <summary>
        /// Context menu that Grid1_MouseDownEvent passes by ref to Grd_Mse_Dwn. It is disposed in
        /// Frm1_2_Closed.
        /// </summary>
        ContextMenuStrip popup = new ContextMenuStrip();
        /// <summary>
        /// Holds attachments dropped on the form or added through the attachments window. They are
        /// saved with the record inside Save1_2's transaction and cleared by New_Rcd.
        /// </summary>
        private DropManager _dropMan = new DropManager();

        /// <summary>
        /// Caption stored before any resizing, so GetDynamicWindowTitle always starts from the full
        /// title and not from a shortened one.
        /// </summary>
        string formBasicCaption = String.Empty;

        // a little hack to have this initialized in the main
        public decimal _AddTranCashAccount = 0m;

        /// <summary>
        /// Snapshot taken in ProcessCmdKey of whether the notes popup had focus.
        /// ImportantNotes_VisibleChanged reads it to move focus on when the popup hides.
        /// </summary>
        bool focusOnImportantNotes = false;

        /// <summary>
        /// Control arrays indexed like the designer suffixes. Btn_Gtx has two slots, but only slot
        /// 1 is filled, and handlers find the clicked control with Array.IndexOf.
        /// </summary>
        public Button[] Btn_Gtx = new Button[2];
        public Button[] Btn_Sht = new Button[1];
        public Button[] Btn_Wnd = new Button[1];
        public ToolStripItem[] Mnu_Pop = new ToolStripItem[1];
        /// <summary>
        /// Slots 1, 2, 7, 9, 10, 13, 16, 17, 18, 25, 32 and 33 are filled by InitializeText1; the
        /// other slots stay null. The index, not the control name, is what handlers switch on; for
        /// example, 10 is the account and 32 is the Net Deposit total.
        /// </summary>
        public VbxTextBox[] Text1 = new VbxTextBox[34];

        #region "Upgrade Support "

        /// <summary>
        /// Lazily created shared instance returned by DefInstance. It is replaced whenever the held
        /// form has been disposed.
        /// </summary>
        static Frm1_2 m_vb6FormDefInstance;
        bool isInitializingComponent = false;
        static bool m_InitializingDefInstance;

        /// <summary>
        /// A new form takes the default slot only if the slot is empty and either DefInstance is
        /// building it or this form type declares the assembly's entry point.
        /// </summary>
        public Frm1_2()
        {
            if (m_vb6FormDefInstance == null)
            {
                if (m_InitializingDefInstance)
                    m_vb6FormDefInstance = this;
                else
                {
                    // If EntryPoint is null, reading DeclaringType throws; the empty catch
                    // swallows that and leaves no default instance.
                    try
                    {
                        //For the start-up form, the first instance created is the default instance.
                        if (System.Reflection.Assembly.GetExecutingAssembly().EntryPoint.DeclaringType == this.GetType())
                            m_vb6FormDefInstance = this;
                    }
                    catch
                    {
                    }
                }
            }

            // Frm1_2_Resize checks this flag, because resizing during InitializeComponent would
            // reach controls and arrays that are not yet set up.
            isInitializingComponent = true;
            InitializeComponent();
            isInitializingComponent = false;
            // These run after InitializeComponent because they copy control references that it
            // creates into the public arrays.
            InitializeBtn_Wnd();
            this.InitializeText1();
            this.InitializeBtn_Gtx();
            this.InitializeMnu_Pop();
            this.InitializeBtn_Sht();
        }
        /// <summary>
        /// Default instance for Form
        /// </summary>
        public static Frm1_2 DefInstance
        {
            // Creates a fresh form when none exists or the old one is disposed. The flag around
            // the constructor makes that constructor claim the default slot.
            get
            {
                if (m_vb6FormDefInstance == null || m_vb6FormDefInstance.IsDisposed)
                {
                    m_InitializingDefInstance = true;
                    m_vb6FormDefInstance = new Frm1_2();
                    m_InitializingDefInstance = false;
                    // Marks the instance as the one made through DefInstance.
                    m_vb6FormDefInstance.mHasDefInstance = true;
                }
                return m_vb6FormDefInstance;
            }
            set
            {
                m_vb6FormDefInstance = value;
            }
        }

        #endregion

        /// <summary>
        /// Shared Click handler for every toolbar button wired in ConfigureToolBar. Frm_Nxt_Tab
        /// runs first whichever button was pressed.
        /// </summary>
        private void Btn_Cmd_Click(System.Object eventSender, System.EventArgs eventArgs)
        {
            FormManager.Frm_Nxt_Tab(this);

            // Dispatches on the button name. A sender that is not a ToolStripButton throws on the
            // cast, and names not listed do nothing beyond the tab step.
            switch (((ToolStripButton)eventSender).Name)
            {
                case "btnSave":
                    Mnu_Save_Click(Mnu_Save, eventArgs);
                    break;
                case "btnNew":
                    New_Rcd();
                    break;
                case "btnAttachments":
                    Mnu_Attachments_Click(Mnu_Attachments, eventArgs);
                    break;
                case "btnPeriod":
                    Mnu_Period_Click(Mnu_Period, eventArgs);
                    break;
                case "btnNotes":
                    Mnu_Notes_Click(Mnu_Notes, eventArgs);
                    break;
                // The total is refreshed before printing so the Net Deposit box matches the grid.
                case "btnPrint":
                    Dsp_Ttl();
                    Mnu_Print_Click(Mnu_Print, eventArgs);
                    break;
            }
        }

        /// <summary>
        /// See LstFcs: hovering a toolbar button sets -1 so the focused text box skips its leave
        /// checks when the click takes focus.
        /// </summary>
        private void Btn_Cmd_MouseEnter(System.Object eventSender, System.EventArgs eventArgs)
        {
            LstFcs = -1;
        }

        private void Btn_Cmd_MouseLeave(System.Object eventSender, System.EventArgs eventArgs)
        {
            LstFcs = 0;
        }

        private void Btn_Gtx_Click(System.Object eventSender, System.EventArgs eventArgs)
        {
            // Opens the lookup for the current grid cell through Text2; Changes is passed by ref
            // so a chosen value marks the record dirty.
            GridManager.Grd_Wnd(Grid1, Text2, ref Changes);
        }

        private void Btn_Sht_Click(System.Object eventSender, System.EventArgs eventArgs)
        {
            // The clicked button's index in Btn_Sht selects the Text1 entry with the same index.
            FormManager.Frm_Sht_Clk(Text1[Array.IndexOf(this.Btn_Sht, eventSender)], ref this.Changes);
        }

        private void Btn_Sht_MouseEnter(System.Object eventSender, System.EventArgs eventArgs)
        {
            LstFcs = -1;
        }

        private void Btn_Sht_MouseLeave(System.Object eventSender, System.EventArgs eventArgs)
        {
            LstFcs = 0;
        }

        private void Btn_Wnd_Click(System.Object eventSender, System.EventArgs eventArgs)
        {
            FormManager.Frm_Wnd_Clk(Text1[Array.IndexOf(this.Btn_Wnd, eventSender)], ref Changes);
        }

        private void Btn_Wnd_MouseEnter(System.Object eventSender, System.EventArgs eventArgs)
        {
            LstFcs = -1;
        }

        private void Btn_Wnd_MouseLeave(System.Object eventSender, System.EventArgs eventArgs)
        {
            LstFcs = 0;
        }

        private void combo1_Click(Object eventSender, EventArgs eventArgs)
        {
            // Any click in the status combo marks the record as changed, even if the same item is
            // reselected.
            Changes = -1;
        }

        private void combo1_SelectedIndexChanged(Object eventSender, EventArgs eventArgs)
        {
            // A keyboard or code change of the selection marks the record dirty in the same way as
            // a click.
            combo1_Click(eventSender, eventArgs);
        }

        private void Combo1_Enter(System.Object eventSender, System.EventArgs eventArgs)
        {
            FormManager.Frm_Cmb_Gfc(Combo1);

        }

        private void Combo1_KeyDown(System.Object eventSender, KeyEventArgs eventArgs)
        {
            // Despite its name, this holds the key code, which Frm_Cmb_Dwn may change by ref.
            int KeyAscii = (int)eventArgs.KeyCode;

            // Block keyboard input and force F7 use when security indicators are being shown
            if (IsShowingSecurity && eventArgs.KeyCode != Keys.F7)
            {
                // While security indicators are shown, every key except F7 is swallowed, so F7
                // remains the only way to set the combo's security.
                eventArgs.Handled = true;
            }
            else
            {

                // After F7 is handled, the indicator is refreshed so the combo shows its new
                // security state.
                FormManager.Frm_Cmb_Dwn(Combo1, ref KeyAscii);
                if (IsShowingSecurity)
                {
                    FormManager.UpdateSecurityIndicator(Combo1);
                }
            }
        }

        private void Combo1_KeyPress(System.Object eventSender, KeyPressEventArgs eventArgs)
        {
            int KeyAscii = eventArgs.KeyChar;

            // Frm_Cmb_Prs may turn the character into 0 to reject it; a 0 marks the event handled
            // and is written back as the '\0' character.
            FormManager.Frm_Cmb_Prs(ref KeyAscii);
            if (KeyAscii == 0)
            {
                eventArgs.Handled = true;
            }

            eventArgs.KeyChar = Convert.ToChar(KeyAscii);
        }

        // Purpose: Configures the toolbar command buttons
        // Called By: Form_Load

        void ConfigureToolBar()
        {
            // Removes the cut, copy, paste, recall and find buttons and inserts a Period button
            // before Attachments, so only commands handled by Btn_Cmd_Click remain.
            mbToolBar1.RemoveButtonSet_CutCopyPaste();
            mbToolBar1.RemoveCommandButton("btnRecall");
            mbToolBar1.RemoveCommandButton("btnFind");

            mbToolBar1.AddCommandButton(MBToolBar.CommandButton.Period, "btnAttachments",
                MBToolBar.InsertRelation.InsertBefore, true);

            // Only ToolStripButton items get the handlers. Separators and other item types in the
            // strip are skipped.
            foreach (var x in mbToolBar1.toolStrip_CommandButtons.Items)
            {
                if (x is ToolStripButton)
                {
                    var btn = (ToolStripButton)x;
                    btn.Click += Btn_Cmd_Click;
                    btn.MouseEnter += Btn_Cmd_MouseEnter;
                    btn.MouseLeave += Btn_Cmd_MouseLeave;
                }
            }

            using (Connection conn = DatabaseConnection.singleton.Database.CreateConnection())
            {
                // Starts the toolbar's posting period at the ledger default period in the current
                // fiscal year; Frm1_2_Load later replaces this from the check date.
                mbToolBar1.SetPostingPeriodOnButton(LedgerProps.DefaultPeriod, PeriodHelper.GetCurrentFiscalYear(conn));
            }

        }

        private void Frm1_2_Activated(System.Object eventSender, System.EventArgs eventArgs)
        {
            // A -1 in the shared SkipActivate flag is consumed once by resetting it to 0. No other
            // activation work follows either way.
            if (GlobalConstants.SkipActivate == -1)
            {
                GlobalConstants.SkipActivate = 0;
                return;
            }
        }

        private void Frm1_2_Load(System.Object eventSender, System.EventArgs eventArgs)
        {
            // Redraw stays off while the grid is configured and is turned on again after the
            // column width and view are set, so the grid repaints once.
            Grid1.Redraw = false;
            Combo1.Items.Add("1 - Open");
            Combo1.Items.Add("2 - Cleared");
            ThsFle = "lgrtrn";
            formBasicCaption = this.Text;

            ConfigureToolBar();
            // The toolbar must already be configured here, and ThsFle already set to the table
            // this form loads.
            FormManager.Frm_Frm_Lod(ref Changes, ThsFle, this);

            ImportantNotes.SetFonts();

            // Snapshots of the shared permission and period values, taken after loading and
            // restored by the Job Cost, Equipment and Period menus.
            FrmSave = GlobalConstants.PmSave;
            FrmPrd = GlobalConstants.PmPrd;

            // The source box is preset to 2, the same source number that Save1_2 writes as srcnum
            // and uses as the alert source.
            Text1[9].Text = "2";
            // Both cost windows learn this form's handle and name before BackgroundLoad, then get
            // their captions.
            DepCst.mlngParentHandle = this.Handle.ToInt32();
            DepCst.mstrParentName = Name;
            DepCst.BackgroundLoad();
            DepCst.Text = "Deposit Job Costs";
            DepEqp.mlngParentHandle = this.Handle.ToInt32();
            DepEqp.mstrParentName = Name;
            DepEqp.BackgroundLoad();
            DepEqp.Text = "Deposit Equipment Costs";

            // Column 4 is hidden by giving it width 0. Grd_View_Upd then receives "4" and its
            // result is kept in UserTag1.
            Grid1.set_ColWidth(4, 0);

            Grid1.UserTag1 = GridManager.Grd_View_Upd(Grid1, "4", "-1");

            Grid1.Redraw = true;

            // Only allow supervisors to view security
            if (!Security.IsUserSupervisor(GlobalConstants.CurUsr))
            {
                // Removes the whole View menu for non-supervisors, so Mnu_ViewSecurity cannot be
                // reached.
                MainMenu1.Items.RemoveByKey(Mnu_View.Name);
            }

            // The foreach casts each top item to ToolStripMenuItem. This works because MainMenu1
            // holds only menu items, and it still holds only menu items after View is removed.
            foreach (ToolStripMenuItem menuItem in MainMenu1.Items)
            {
                AddMenuItemHandlers(menuItem);
            }


            // Changes is cleared after all setup, so defaults filled in during load do not count
            // as user edits.
            Changes = 0;

            // Items[1] is the grid-sum label. It starts empty until cells are selected.
            StatusBar1.Items[1].Text = "";

            using (var conn = DatabaseConnection.singleton.Database.CreateConnection())
            {
                // Sets the toolbar period from the check date box, which may have been filled
                // during load.
                SetPeriodFromDate(conn);
            }

            this.WindowState = FormManager.GetDefaultWindowState(this);
        }

        /// <summary>
        /// Saves the deposit. It validates the header and grid, offers the cost windows once,
        /// builds a tab-separated field list, and writes the ledger record, grid lines, job and
        /// equipment costs, next deposit number, attachments and alerts in one transaction. After a
        /// successful save, or when there is nothing to save, it clears the form through
        /// Mnu_New_Click.
        /// </summary>
        public void Save1_2()
        {
            decimal nRcdnum = 0;
            int nHldChng = 0;
            int i = 0, j = 0, nTotStr = 0;
            decimal nCstAmt = 0.0M, nEqpAmt = 0.0M, nLgrhnd = 0.0M, nNetAmt = 0.0M;
            decimal nGrdTot = 0.0M, nCshBal = 0.0M, nTotDte = 0.0M, nLgrNdt = 0.0M;
            String nTrnNte = String.Empty, nAuditValue = String.Empty;
            String sTxnDte = String.Empty, sSavSqlStr = String.Empty;
            string[] nDrrDef = new string[19];
            decimal[] nTotGrd = new decimal[10];
            int nRowTag = 0;
            int month = 0;
            int year = 0;
            using (Connection conn = DatabaseConnection.singleton.Database.CreateConnection())
            {
                // The total is recomputed before anything is checked, so the zero-amount test
                // reads the current grid sum.
                Dsp_Ttl();
                mbToolBar1.GetPeriodAndYearFromButton(out month, out year);

                // With no unsaved changes nothing is written, and control falls through to the
                // new-record step.
                if (Changes != 0)
                {
                    Cursor.Current = Cursors.WaitCursor;
                    Dsp_Ttl();

                    // A verification result of 0 means a required field failed; the goto skips
                    // saving and the form reset, and only restores the cursor.
                    if (FormManager.Frm_Vfy_Txt(this) == 0)
                    {
                        goto ErrSav;
                    }

                    // New records may be saved only as 1 (Open) or 2 (Cleared), the two items
                    // added in Frm1_2_Load.
                    if (MBString.Str_Num_Val(Combo1.Text) > 2)
                    {
                        MBMessageBox.mbMsgBox("The Status is not valid. New records need to be saved with either an Open or Cleared status.");
                        goto ErrSav;
                    }

                    // A Net Deposit of 0 asks for confirmation. Answering No returns at once,
                    // skipping ErrSav and the new-record reset.
                    if (MBString.Str_Num_Val(Text1[32].Text) == 0 && MBMessageBox.mbMsgBox("Reminder: This entry has no amount.\n\nDo you want to save?", 260) == MBMessageBox.mbNo)
                    {
                        return;
                    }

                    // check if posting month is closed in ledger
                    if (month == 0)
                    {
                        // Period 0 from the toolbar triggers the archive warning. A true result
                        // stops the save.
                        if (LedgerProcessor.Lgr_Archive_Warning())
                        {
                            return;
                        }
                    }

                    // Both cost windows get the description so their lines carry the same text.
                    DepCst.Tag = Text1[7].Text;
                    DepEqp.Tag = Text1[7].Text;

                    // Slots 2, 3 and 7 carry the deposit number, check date and source into
                    // Lgr_Job_Cst and Lgr_Eqp_Cst; the other slots stay null.
                    nDrrDef[2] = Text1[1].Text;
                    nDrrDef[3] = Text1[2].Text;
                    nDrrDef[7] = Text1[9].Text;
                    // Lgr_Mak_Grd fills the amounts and note text by ref from Grid1. Any nonzero
                    // return aborts the save.
                    if (LedgerProcessor.Lgr_Mak_Grd(0, 2, 0, ref nNetAmt, ref nEqpAmt, ref nCstAmt, ref nLgrhnd, ref nLgrNdt, ref nTrnNte, Grid1, ref nAuditValue, nRowTag, ref nTotGrd) != 0)
                    {
                        goto ErrSav;
                    }
                    if (nHldChng == 0)
                    {
                        // Either verifier returning nonzero stops the save. Both take the prompt
                        // flags by ref and may change them.
                        if (LedgerProcessor.Lgr_Vfy_Cst(conn, (nNetAmt), (nCstAmt), nLgrNdt, DepCst, nTotStr, ref CstMsg, nTotGrd) != 0 ||
                            LedgerProcessor.Lgr_Vfy_Eqc(conn, (nEqpAmt), nLgrhnd, DepEqp, ref EqpMsg) != 0)
                        {
                            goto ErrSav;
                        }

                        // ~CstMsg is nonzero unless CstMsg is -1, so this asks only once per
                        // record. Answering Yes opens the job cost window and abandons this save,
                        // so the user saves again afterwards.
                        if (nNetAmt == 0 && nCstAmt > 0 && ~CstMsg != 0)
                        {
                            CstMsg = -1;
                            if (MBMessageBox.mbMsgBox("Do you want to post job costs?", 36) == MBMessageBox.mbYes)
                            {
                                FormManager.Frm_Shw_Frm(DepCst);
                                goto ErrSav;
                            }
                        }

                        // Same once-per-record rule for equipment, tested as EqpMsg == 0. The
                        // question is not asked while the equipment window is already visible.
                        if (nEqpAmt == 0 && (nLgrhnd > 0) && (EqpMsg == 0))
                        {
                            EqpMsg = -1;
                            if (!DepEqp.Visible)
                            {
                                if (MBMessageBox.mbMsgBox("Do you want to post equipment costs?", 36) == MBMessageBox.mbYes)
                                {
                                    FormManager.Frm_Shw_Frm(DepEqp);
                                    goto ErrSav;
                                }
                            }
                        }
                    }

                    // Builds "name\tvalue\t" pairs. For deposit 105, for example, the string
                    // starts "trnnum\t105\ttrndte\t…", and Dbs_Lgr_Rcd reads it as alternating
                    // field names and values.
                    sSavSqlStr = "trnnum\t" + Text1[1].Text + "\t";
                    sSavSqlStr = sSavSqlStr + "trndte\t" + Text1[2].Text + "\t";
                    sSavSqlStr = sSavSqlStr + "dscrpt\t" + Text1[7].Text + "\t";
                    sSavSqlStr = sSavSqlStr + "status\t" + MBString.Str_Num_Val(Combo1.Text).ToString() + "\t";
                    // The source is written as the literal 2, not read from Text1[9].
                    sSavSqlStr += "srcnum\t" + "2" + "\t";
                    sSavSqlStr = sSavSqlStr + "actprd\t" + month.ToString() + "\t";
                    sSavSqlStr = sSavSqlStr + "postyr\t" + year.ToString() + "\t";
                    // The entry date is always the current date and the user is always CurUsr,
                    // whatever the hidden Entered and User boxes hold.
                    sSavSqlStr = sSavSqlStr + "entdte\t" + MBDate.CurDte() + "\t";
                    sSavSqlStr = sSavSqlStr + "ntetxt\t" + Text1[33].Text + "\t";
                    sSavSqlStr = sSavSqlStr + "usrdf1\t" + Text1[17].Text + "\t";
                    sSavSqlStr = sSavSqlStr + "usrdf2\t" + Text1[18].Text + "\t";
                    sSavSqlStr = sSavSqlStr + "usrnme\t" + GlobalConstants.CurUsr + "\t";
                    if (nHldChng == -1)
                    {
                        sSavSqlStr += "arcrec" + "\t" + nAuditValue + "\t";
                    }
                    // A separate connection is opened for the transaction; the outer conn is used
                    // only for the verification calls.
                    using (Connection tranConn = DatabaseConnection.singleton.Database.CreateConnection())
                    {
                        try
                        {
                            using (Transaction transaction = tranConn.BeginTransaction())
                            {
                                string recordNumbers;
                                // The header insert returns the new record number and a
                                // recordNumbers string. The grid lines are then written against
                                // that number.
                                nRcdnum = ZalriRix.BusinessLogic.GL.Dbs_Lgr_Rcd(transaction, sSavSqlStr, ref nTotDte, out recordNumbers);
                                ZalriRix.BusinessLogic.GL.Dbs_Lgr_Grd(transaction, recordNumbers, nTrnNte, nRcdnum, month, year, LedgerProps.LgrDed);

                                // The cost windows' grids are read through FormManager and posted
                                // in the same transaction with the period and year from the
                                // toolbar.
                                MBGrid gridTemp0 = FormManager.GetMBGridFromForm(DepCst);
                                LedgerProcessor.Lgr_Job_Cst(transaction, 1, nTotDte, nGrdTot, nDrrDef, gridTemp0, month, year);
                                MBGrid gridTemp2 = FormManager.GetMBGridFromForm(DepEqp);
                                LedgerProcessor.Lgr_Eqp_Cst(transaction, 1, nTotDte, nGrdTot, nDrrDef, gridTemp2, month, year);

                                // update 'Number from last deposit field' in lgract
                                if (!MBString.Str_Not_Ins(0, Text1[1].Text.Trim(), "1234567890") && MBString.Str_Num_Val(Text1[1].Text) < long.MaxValue)
                                    MiddleMan.IsUpdatedField(transaction, "lgract", "nxtdep", Text1[1].Text, MBString.Str_Num_Val(Text1[10].Text).ToString(), "recnum", false);

                                // Attachment saving, the date mismatch check and program alerts
                                // all run on the same transaction before Commit.
                                if (TmpPthDta.Length == 0 || nHldChng == -1)
                                {
                                    _dropMan.UpdateAttachments(nRcdnum, nRcdnum);
                                    _dropMan.Save(transaction);

                                    bool mismatch = DateFunctions.AlertPostDateMismatch(transaction, month, year, Text1[2].Text);
                                    Dictionary<int, string> jobCostOverBudget = new Dictionary<int, string>();
                                    Dictionary<int, string> jobCostNoBudget = new Dictionary<int, string>();
                                    // Budget checks run only if someone subscribes to job cost
                                    // alerts; otherwise both dictionaries stay empty.
                                    if (ProgramAlertManager.JobCostVerificationSubscribersExist(transaction))
                                    {
                                        DepCst.JobCostBudgetVerification(transaction, nTotDte, ref jobCostOverBudget, ref jobCostNoBudget);
                                    }

                                    // An alert is sent only if at least one condition holds. The
                                    // record number, table and source 2 let the alert point back
                                    // to this deposit.
                                    if (mismatch || jobCostOverBudget.Count > 0 || jobCostNoBudget.Count > 0)
                                    {
                                        ProgramAlertManager.ProgramAlert alertValues = ProgramAlertManager.InitializeAlert();
                                        alertValues.RecordNumber = nRcdnum;
                                        alertValues.DrillTable = "lgrtrn";
                                        alertValues.TransactionSource = 2;
                                        alertValues.TransactionEnteredBy = GlobalConstants.CurUsr;
                                        alertValues.PostDateMismatch = mismatch;
                                        alertValues.JobCostOverBudget = jobCostOverBudget.Count > 0;
                                        alertValues.JobCostNoBudget = jobCostNoBudget.Count > 0;
                                        alertValues.JobCostNoBudgetList = jobCostNoBudget;
                                        alertValues.JobCostOverBudgetList = jobCostOverBudget;
                                        alertValues.PostingYear = year;
                                        alertValues.Period = month;
                                        alertValues.TransactionDate = Text1[2].Text;

                                        ProgramAlertManager.SendProgamAlerts(transaction, alertValues);
                                    }
                                }
                                // Commit happens before messages are shown, so the message box
                                // cannot hold the transaction open.
                                transaction.Commit();

                                // Messages collected during the transaction are shown together in
                                // one scrollable box after the commit.
                                if (transaction.HasMessages())
                                {
                                    using (ScrollableMessage msgBox = new ScrollableMessage(AppInit.GateKeeper.FullProdName, DatabaseConnection.singleton.Database, GlobalConstants.dpiFactor))
                                    {
                                        msgBox.Show(transaction.CreateConcatenatedMessage(), ScrollableMessage.MsgBoxIcon.Information, ScrollableMessage.MsgBoxButtons.OK);
                                    }
                                }
                            }

                        }
                        catch (SQLException e)
                        {
                            // A SQLException shows the message and jumps past the reset, so the
                            // entered data and Changes stay as they were for another attempt.
                            MessageStrings.ShowSQLErrorMessage(e.Message);
                            goto ErrSav;
                        }
                    }

                    // Resets state only after a successful commit, so the next record starts as
                    // Open, clean and with both cost prompts armed again.
                    Combo1.SelectedIndex = 0; // reset combobox to open status 
                    Changes = 0;
                    CstMsg = 0;
                    EqpMsg = 0;
                }

                // Reached both after a save and when Changes was already 0; clearing goes through
                // the toolbar New path.
                Mnu_New_Click(Mnu_New, new EventArgs());

            // Every abort path lands here, and only the cursor is restored.
            ErrSav:
                Cursor.Current = Cursors.Default;
            }
        }

        public void Dsp_Ttl()
        {
            // Sums grid column 5 and formats it; 1234.5 shows as "1,234.50" and 0 shows as "0.00".
            Text1[32].Text = (GridManager.Grd_Ttl((Grid1), 5)).ToString("###,###,##0.00");
        }

        private void Frm1_2_FormClosing(System.Object eventSender, FormClosingEventArgs eventArgs)
        {
            // Only user, task manager and shutdown closes ask about unsaved changes; other close
            // reasons close without asking.
            switch (eventArgs.CloseReason)
            {
                case CloseReason.TaskManagerClosing:
                case CloseReason.UserClosing:
                case CloseReason.WindowsShutDown:

                    // Codes follow the dialog-result numbering: 2 (Cancel) keeps the form open and
                    // 6 (Yes) saves. Any other answer lets the close proceed.
                    switch (FormManager.Frm_Ext_Msg(Changes))
                    {
                        case 2:
                            eventArgs.Cancel = true;
                            break;
                        case 6:
                            // If the save fails or is abandoned, Changes stays nonzero and the
                            // close is cancelled so no edits are lost.
                            Mnu_Save_Click(Mnu_Save, eventArgs);
                            if (Changes != 0)
                            {
                                eventArgs.Cancel = true;
                            }

                            break;
                    }

                    break;

            }
        }

        private void Frm1_2_Resize(Object eventSender, EventArgs eventArgs)
        {
            // Resize fires during InitializeComponent, before the control arrays used below are
            // filled.
            if (isInitializingComponent)
            {
                // Resize event is called while InitializeComponent() is executing.
                // Exit out of routine to prevent code from executing before form is fully initialized.
                return;
            }
            Grid1.Redraw = false;
            // Repositions the grid edit box and lookup button for the new size, with redraw off
            // during the move.
            GridManager.Grd_Scrl(Grid1, Btn_Gtx[1], Text2);
            Grid1.Redraw = true;
            CompressTheForm();

            // The title is rebuilt from the stored caption because GetDynamicWindowTitle takes the
            // form width into account.
            this.Text = FormManager.GetDynamicWindowTitle(formBasicCaption, this.Width, this.Font, this.ControlBox, this.MinimizeBox, this.MaximizeBox);
        }


        #region Compress the Form

        private void CompressTheForm()
        {
            // Half the width difference comes off each box. At dpiFactor 1 a form 790 wide gives
            // calcWidth 100 and boxes 150 wide; one 990 wide gives -100 and boxes 250 wide. The
            // boxes' 150–250 size limits clamp values beyond that range, and integer division
            // drops odd pixels: 101 / 2 is 50.
            int calcWidth = formDesignWidth - this.Width;

            //col 1
            Text1[10].Width = textBoxDesignWidth - (calcWidth / 2);  // Account#

            Text1[1].Width = textBoxDesignWidth - (calcWidth / 2);  // Deposit#
            Text1[2].Width = textBoxDesignWidth - (calcWidth / 2);  // Check Date
            Text1[7].Width = textBoxDesignWidth - (calcWidth / 2);  // Description

            //col 2
            Text1[17].Width = textBoxDesignWidth - (calcWidth / 2);  // User Defined #1
            Text1[18].Width = textBoxDesignWidth - (calcWidth / 2);  // User Defined #2

            // Column two follows the deposit number box. With Left 115 and Width 150 the
            // user-defined boxes move to 400.
            int column2Left = (Text1[1].Left + Text1[1].Width + (spaceBeforeColumnTwo));

            Text1[17].Left = column2Left;  // User Defined #1
            Text1[18].Left = column2Left;  // User Defined #2

            //col 3
            int column3Left = (Text1[17].Left + Text1[17].Width + (spaceBeforeColumnThree));

            // Column three is placed after the user-defined box. Continuing the example, 400 + 150
            // + 100 puts the status combo at 650.
            Combo1.Left = column3Left;  // Status
        }

        #endregion

        private void Frm1_2_Closed(System.Object eventSender, System.EventArgs eventArgs)
        {
            // Menu key handlers are detached with the same walk that attached them.
            foreach (ToolStripMenuItem menuItem in MainMenu1.Items)
            {
                RemoveMenuItemHandlers(menuItem);
            }

            popup.Dispose();
            _dropMan.Dispose();

            // FormManager cleanup runs before the cost windows close.
            FormManager.Frm_Unl_Glb(this);
            DepCst.Close();
            DepEqp.Close();

            // Nulling the references is why New_Rcd checks both for null before clearing them.
            DepCst = null;
            DepEqp = null;
        }

        private void Grid1_ColResize(System.Object eventSender, System.EventArgs eventArgs)
        {
            // Keeps the edit box and lookup button aligned with the resized column.
            GridManager.Grd_Col_Sze(Btn_Gtx[1], Grid1, Text2);
        }

        private void Grid1_ColumnHeaderDblClick(Object eventSender, EventArgs eventArgs)
        {
            bool useAlphaSort = false;

            // Sorting moves rows, so the multi-cell selection is cleared and the current row and
            // header cells repainted.
            GridManager.Grd_Srt(Grid1, false, ref useAlphaSort);

            Grid1.ClearMultiSelect();
            Grid1.RepaintCurrentRowAndColumnHeaderCells();
        }

        private void Grid1_DblClick(System.Object eventSender, System.EventArgs eventArgs)
        {
            GridManager.Grd_Dbc(Grid1, Text2);
        }

        private void Grid1_EnterCell(Object eventSender, EventArgs eventArgs)
        {
            // Remembers the cell's text on entry so LeaveCell can tell whether it changed.
            EntDta = Grid1.CtlText;
        }

        private void Grid1_Enter(System.Object eventSender, System.EventArgs eventArgs)
        {
            GridManager.Grd_Gfc(Grid1);
        }

        private void Grid1_KeyDownEvent(object eventSender, KeyEventArgs eventArgs)
        {
            int KeyCode = 0;

            // Grd_Dwn_Spc may update EntDta by ref before the general key handling in Grd_Dwn
            // runs.
            GridManager.Grd_Dwn_Spc(ref EntDta, Grid1, eventArgs.KeyCode, eventArgs.Modifiers);
            GridManager.Grd_Dwn(ref KeyCode, 0, ref Changes, Grid1, Text2, eventArgs.KeyCode, eventArgs.Modifiers, Btn_Gtx[1]);

            // Delete and Ctrl+X can empty cells without a cell change, so the total is recomputed
            // here.
            if (eventArgs.KeyCode == Keys.Delete || (eventArgs.Modifiers == Keys.Control && eventArgs.KeyCode == Keys.X))
            {
                Dsp_Ttl();
            }
            if (IsShowingSecurity)
            {
                FormManager.UpdateSecurityIndicator(Grid1);
            }
        }


        private void Grid1_KeyPressEvent(Object eventSender, KeyPressEventArgs eventArgs)
        {
            int KeyAscii = eventArgs.KeyChar;

            // The grid key press goes to Grd_Prs, which may start editing through Text2 and mark
            // Changes.
            GridManager.Grd_Prs(ref KeyAscii, Grid1, Text2, ref Changes, Btn_Gtx[1]);

        }

        private void Grid1_LeaveCell(object eventSender, EventArgs eventArgs)
        {
            GridManager.Grd_Lvc(Grid1);

            // The total is recomputed only when the cell text differs from what it was on entry.
            // Afterwards EntDta holds the new text.
            if (EntDta != Convert.ToString(Grid1.CtlText))
            {
                Dsp_Ttl();

            }
            EntDta = Grid1.CtlText;

        }

        private void Grid1_Leave(object eventSender, EventArgs eventArgs)
        {
            // Leaving the grid always recomputes the total, whether or not a cell changed.
            GridManager.Grd_Lfc(Grid1, Text2, Btn_Gtx[1]);
            Dsp_Ttl();
        }

        private void Grid1_MouseDownEvent(object eventSender, MouseEventArgs eventArgs)
        {
            // The mouse position and button go to Grd_Mse_Dwn, which may update TextPop and the
            // popup menu by ref.
            GridManager.Grd_Mse_Dwn(eventArgs.Button, ref Mnu_PopUp, Btn_Gtx[1], Grid1, Text2, this, "", ref TextPop, new Point(eventArgs.X, eventArgs.Y), ref popup);
        }

        private void Grid1_MultiCellSelectionChanged(object Sender, EventArgs e)
        {
            // Updates the grid-sum label each time the multi-cell selection changes.
            StatusBar1.Items[1].Text = Grid1.GetTextForSumOfSelectedCells(true);
        }

        private void Grid1_RowColChange(object eventSender, EventArgs eventArgs)
        {
            // Grd_Chg moves the edit box and lookup button with the current cell.
            GridManager.Grd_Chg(Btn_Gtx[1], Text2, Grid1, true);

            if (Grid1.Redraw)
            {
                StatusBar1.Items[1].Text = Grid1.GetTextForSumOfSelectedCells(true);

                // On entering the empty first cell of the first line, the description is offered
                // as the default text, but only when redraw is on and the description is not
                // empty.
                if (Grid1.Col == 1 && Grid1.Row == 1 && Grid1.get_TextMatrix(Grid1.Row, 1).Length == 0)
                {
                    if (Text1[7].Text.Length > 0)
                    {
                        GridManager.Grd_Dft(2, Text2, Grid1, Text1[7].Text);
                    }
                }
            }
        }

        private void Grid1_Scroll(Object eventSender, ScrollEventArgs eventArgs)
        {
            GridManager.Grd_Scrl(Grid1, Btn_Gtx[1], Text2);
        }

        public void Mnu_Context_Click(System.Object eventSender, System.EventArgs eventArgs)
        {
            using (HelpManager helpMgr = new HelpManager(HelpSystem.RalviZo, AppInit.GateKeeper.GetProductEdition()))
            {
                // Opens help at this form's HelpContextID.
                helpMgr.ShowHelp(HelpContextID);
            }
        }

        public void Mnu_Equipment_Click(System.Object eventSender, EventArgs eventArgs)
        {
            int i = 0;
            String nAuditValue = String.Empty;
            String nTrnNte = String.Empty;
            decimal LgrLdd = 0.0M;
            decimal LgrLdn = 0.0M;
            decimal LgrCst = 0.0M;
            decimal LgrHnd = 0.0M;
            decimal LgrNdt = 0.0M;
            decimal[] nTotGrd = new decimal[10];
            // Restores this form's permission value into the shared global before Frm_Vfy_Txt and
            // the grid calls read it.
            GlobalConstants.PmSave = FrmSave;
            if (FormManager.Frm_Vfy_Txt(this) == 0)
            {
                return;
            }

            // ~r is nonzero unless r is -1. So the window opens for any Lgr_Mak_Grd result except
            // -1; for example, a return of 0 gives ~0 = -1 and the window opens.
            if (~LedgerProcessor.Lgr_Mak_Grd(0, 2, 0, ref LgrNdt, ref LgrLdn, ref LgrCst, ref LgrHnd, ref LgrLdd, ref nTrnNte, Grid1, ref nAuditValue, i, ref nTotGrd) != 0)
            {
                DepEqp.Tag = Text1[7].Text;
                // Only a total whose magnitude exceeds 0.004 is written into the label; a leftover
                // like 0.001 leaves it unchanged.
                if (Math.Abs(LgrLdn) > .004m)    // Improve float rounding error issue
                {
                    DepEqp.lbl_LgrTotal.Text = LgrLdn.ToString("###,###,##0.00");
                }
                FormManager.Frm_Shw_Frm(DepEqp);
            }
        }

        public void Mnu_Exit_Click(System.Object eventSender, System.EventArgs eventArgs)
        {
            switch (FormManager.Frm_Ext_Msg(Changes))
            {
                case 2:
                    return;
                case 6:
                    Mnu_Save_Click(Mnu_Save, eventArgs);
                    if (Changes != 0)
                    {
                        return;
                    }

                    break;
            }

            Close();
        }

        private void Mnu_TransferFunds_Click(object sender, EventArgs e)
        {
            // A Tag that FormActionRestrictedSecurity reports as restricted stops the transfer
            // before the dialog opens.
            if (((ToolStripMenuItem)sender).Tag != null && FormManager.FormActionRestrictedSecurity(((ToolStripMenuItem)sender).Tag.ToString()))
            { return; }

            using (var xferFunds = new TransferFunds())
            {
                xferFunds.ShowDialog();
                // The confirmation is shown only when the dialog ends with OK.
                if (xferFunds.DialogResult == DialogResult.OK)
                {
                    MBMessageBox.mbMsgBox("Transfer posted");
                }
            }
        }


        public void Mnu_JobCost_Click(System.Object eventSender, EventArgs eventArgs)
        {
            int i = 0;
            String nAuditValue = String.Empty;
            String nTrnNte = String.Empty;
            decimal LgrLdd = 0.0M;
            decimal LgrLdn = 0.0M;
            decimal LgrCst = 0.0M;
            decimal LgrHnd = 0.0M;
            decimal LgrNdt = 0.0M;
            decimal[] nTotGrd = new decimal[10];
            GlobalConstants.PmSave = FrmSave;
            if (FormManager.Frm_Vfy_Txt(this) == 0)
            {
                return;
            }

            if (~LedgerProcessor.Lgr_Mak_Grd(0, 2, 0, ref LgrNdt, ref LgrHnd, ref LgrLdn, ref LgrCst, ref LgrLdd, ref nTrnNte, Grid1, ref nAuditValue, i, ref nTotGrd) != 0)
            {
                DepCst.Tag = Text1[7].Text;
                if (Math.Abs(LgrNdt) > .004m)    // Improve float rounding error issue
                {
                    DepCst.lbl_LgrTotal.Text = LgrNdt.ToString("###,###,##0.00");
                }
                FormManager.Frm_Shw_Frm(DepCst);
            }
        }

        public void Mnu_New_Click(System.Object eventSender, System.EventArgs eventArgs)
        {
            // Focuses the toolbar New button, then runs the same click path as the button, so the
            // tab step and New_Rcd both run.
            FormManager.Frm_Set_Fcs((ToolStripButton)mbToolBar1.toolStrip_CommandButtons.Items["btnNew"]);
            Btn_Cmd_Click(mbToolBar1.toolStrip_CommandButtons.Items["btnNew"], eventArgs);
        }

        private void New_Rcd()
        {
            // 2 (Cancel) keeps the current record. 6 (Yes) saves first and stops if the save left
            // changes; any other answer discards them.
            int format = FormManager.Frm_Ext_Msg(Changes);
            switch (format)
            {
                case 2:
                    return;
                case 6:
                    Mnu_Save_Click(Mnu_Save, new EventArgs());
                    if (Changes != 0)
                        return;
                    break;
            }
            Grid1.Redraw = false;
            // Clears the header and grid with redraw off. Frm_Clr_Frm takes Changes by ref.
            FormManager.Frm_Clr_Frm(this, ref Changes);
            ImportantNotes.Visible = false;
            _dropMan.ClearAll();
            GridManager.Grd_Clr_New(Btn_Gtx[1], Grid1);

            Grid1.Redraw = true;
            // Each cost window is cleared, hidden and made to fetch defaults again, so lines from
            // the previous deposit cannot post with the next one.
            if (DepCst != null)
            {
                DepCst.Tag = "";
                FormManager.Frm_Clr_Frm(DepCst, ref Changes);
                DepCst.Visible = false;

                DepCst.hasRetrievedDefaults = false;
            }
            if (DepEqp != null)
            {
                DepEqp.Tag = "";
                FormManager.Frm_Clr_Frm(DepEqp, ref Changes);
                DepEqp.Visible = false;

                DepEqp.hasRetrievedDefaults = false;
            }

            using (Connection conn = DatabaseConnection.singleton.Database.CreateConnection())
            {

                // A check date left after clearing sets the period from it; with an empty date the
                // company default is used, when that is enabled.
                if (Text1[2].Text.Length > 0)
                {
                    SetPeriodFromDate(conn);
                }
                else
                {
                    SetPeriodToCompanyDefault(conn);
                }
            }
            // Source goes back to 2 and all per-record flags are reset. Focus starts on the
            // account box.
            Text1[9].Text = "2";
            TmpPthDta = "";
            CstMsg = 0;
            EqpMsg = 0;
            Changes = 0;
            EntDta = "";
            FormManager.Frm_Set_Fcs(Text1[10]);

        }

        public void Mnu_Notes_Click(System.Object eventSender, System.EventArgs eventArgs)
        {
            // The old notes are kept so DisplayImportantNote can show only text that is new after
            // the edit.
            string prevNotes = Text1[33].Text;
            FormManager.Frm_Edt_Nte(Text1[33], ref Changes);
            if (!GlobalConstants.HideImportantNotesPopUpOnSave)
            {
                DisplayImportantNote(prevNotes);
            }
            else
            {
                ImportantNotes.Visible = false;
            }
        }

        public void Mnu_Period_Click(System.Object eventSender, System.EventArgs eventArgs)
        {

            var mdl = "";

            // Restores this form's period value into the shared global before the period dialog
            // reads it.
            GlobalConstants.PmPrd = FrmPrd;
            FormManager.Frm_Act_Prd(this);
        }

        public void Mnu_Pop_Click(System.Object eventSender, System.EventArgs eventArgs)
        {
            Grid1.Refresh();
            // Mnu_Pop has one slot, so _Mnu_Pop_0 gives 0 and opens the lookup. Indexes 4, 6, 9
            // and 10 also recompute the total. Any other index, including -1 for a sender outside
            // Mnu_Pop, goes to Grd_Btn without it.
            switch (Array.IndexOf(this.Mnu_Pop, eventSender))
            {
                case 0:
                    GridManager.Grd_Wnd(Grid1, Text2, ref Changes);
                    break;
                case 4:
                case 6:
                case 9:
                case 10:
                    GridManager.Grd_Btn(Grid1, Array.IndexOf(this.Mnu_Pop, eventSender), ref Changes, Text2, Btn_Gtx[1]);
                    EntDta = Grid1.CtlText;
                    Dsp_Ttl();
                    break;
                default:
                    GridManager.Grd_Btn(Grid1, Array.IndexOf(this.Mnu_Pop, eventSender), ref Changes, Text2, Btn_Gtx[1]);
                    EntDta = Grid1.CtlText;
                    break;
            }
            GridManager.Grd_Pop_Fcs(TextPop, Text2, Grid1);
        }

        public void Mnu_Print_Click(System.Object eventSender, System.EventArgs eventArgs)
        {
            // The report menu selectors are shared globals, set just before the report window is
            // shown.
            GlobalConstants.RptMn1 = 1;
            GlobalConstants.RptMn2 = 2;
            GlobalConstants.RptMn3 = 0;
            // Convert.ToInt32(Modal) passes 1 when this form is modal and 0 otherwise.
            FormManager.Frm_Shw_Frm(Forms.Common.ReportPrinting.DefInstance, Convert.ToInt32(this.Modal));
        }

        public void Mnu_Save_Click(System.Object eventSender, System.EventArgs eventArgs)
        {
            // A true result means the user may not save; nothing else runs.
            if (MessageStrings.Sec_Msg(GlobalConstants.CurUsr, FrmSave))
            {
                return;
            }
            Control temp_ctl = Text1[2];
            // The period check gets the check date box by ref so it can act on that control; -1
            // cancels the save.
            if (MessageStrings.Pst_Msg(mbToolBar1.GetPeriodNumberFromButton(), mbToolBar1.GetPostingYearNumberFromButton(), ref temp_ctl) == -1)
            {
                return;
            }

            Save1_2();
        }

        public void Mnu_Undo_Click(System.Object eventSender, System.EventArgs eventArgs)
        {
            // Inside the grid edit box, undo goes to the grid helper; elsewhere Ctrl+Z is sent to
            // the focused control.
            if (this.ActiveControl.Name.ToUpper() == "TEXT2")
            {
                // 90 is the key code for Z and 2 is the Control value of the shift mask computed
                // in Text1_KeyDown.
                GridManager.Grd_Ctl(Grid1, Text2, 90, 2);
            }
            else
            {
                SendKeys.Send("^Z");
            }
        }

        private void Text1_Enter(System.Object eventSender, System.EventArgs eventArgs)
        {
            decimal nRcdnum = 0;
            string lNum = String.Empty;
            decimal nHld = 0;
            // The entered box is found by its index in Text1, and Frm_Txt_Gfc may update Changes.
            FormManager.Frm_Txt_Gfc(ref (Changes), Text1[Array.IndexOf(this.Text1, eventSender)]);
            // The suggestion below is made only while the box has the plain window back color.
            if (Text1[Array.IndexOf(this.Text1, eventSender)].BackColor.Equals(SystemColors.Window))
            {
                // Entering an empty deposit number box with an account chosen suggests the next
                // deposit number.
                if (Array.IndexOf(this.Text1, eventSender) == 1 && Text1[1].Text.Length == 0)
                {
                    nRcdnum = MBString.Str_Num_Val(Text1[10].Text);
                    lNum = nRcdnum.ToString();
                    if (lNum != "0")
                    {
                        using (Connection conn = DatabaseConnection.singleton.Database.CreateConnection())
                        {
                            // The stored number from the last deposit plus one; an nxtdep of 104
                            // for the account suggests 105, which is then selected.
                            nHld = MBString.Str_Num_Val(MiddleMan.GetField(conn, "lgract", "nxtdep", lNum, "Recnum")) + 1;
                            Text1[1].Text = nHld.ToString();
                            Text1[1].SelectionLength = Text1[1].Text.Length;
                        }
                    }
                }
            }
            LstFcs = 0;
        }

        private void Text1_KeyDown(System.Object eventSender, KeyEventArgs eventArgs)
        {
            int KeyCode = (int)eventArgs.KeyCode;
            // Dividing KeyData by 65536 keeps only the modifier bits: Shift gives 1, Control 2,
            // Alt 4, and Control+Shift 3.
            int Shift = (int)eventArgs.KeyData / 65536;

            //Block keyboard input and force F7 use when security indictors are being shown, but allow keyboard
            // shortcuts to use lookup window
            if (IsShowingSecurity && eventArgs.KeyCode != Keys.F7)
            {
                // Security view swallows every key except F7 and returns before LstFcs or the key
                // helper are touched.
                eventArgs.Handled = true;
                return;
            }

            LstFcs = 0;
            // The key handler is called with the box found by its Text1 index, so one handler
            // serves every box.
            FormManager.Frm_Key_Dwn(Text1[Array.IndexOf(this.Text1, eventSender)], KeyCode, Shift, ref (Changes));

            if (IsShowingSecurity)
            {
                FormManager.UpdateSecurityIndicator(Text1[Array.IndexOf(this.Text1, eventSender)]);
            }
        }

        private void Text1_KeyPress(System.Object eventSender, KeyPressEventArgs eventArgs)
        {
            int KeyAscii = eventArgs.KeyChar;
            LstFcs = 0;
            // A returned 0 rejects the character, and it is written back as '\0'.
            FormManager.Frm_Txt_Lng(ref (Changes), ref (KeyAscii), Text1[Array.IndexOf(this.Text1, eventSender)]);

            if (KeyAscii == 0)
            {
                eventArgs.Handled = true;
            }

            eventArgs.KeyChar = Convert.ToChar(KeyAscii);
        }

        private void Text1_Leave(System.Object eventSender, System.EventArgs eventArgs)
        {
            String lNme = String.Empty;
            decimal nActType = 0;
            String nActTyp = String.Empty;
            String lNum = String.Empty;
            int nBanTyp = 0;
            decimal nRcdnum = 0;
            int stringTmp = 0;

            // A -1 from a hovered button skips this leave once. Any other nonzero value skips
            // validation without being reset.
            if (LstFcs == -1)
            {
                LstFcs = 0;
            }
            else if (LstFcs == 0)
            {
                // The general leave helper runs first; the switch then adds field-specific checks
                // by Text1 index.
                stringTmp = FormManager.Frm_Txt_Lfc(Text1[Array.IndexOf(this.Text1, eventSender)]);
                using (Connection conn = DatabaseConnection.singleton.Database.CreateConnection())
                {
                    switch (Array.IndexOf(this.Text1, eventSender))
                    {
                        // Leaving the check date recomputes the toolbar posting period from it.
                        case 2:
                            SetPeriodFromDate(conn);
                            break;
                        case 10:
                            // An empty account box skips all lookups.
                            if (Text1[10].Text.Length > 0)
                            {
                                nRcdnum = MBString.Str_Num_Val(Text1[10].Text);
                                lNum = nRcdnum.ToString();
                                // The lookup asks for acttyp and endbal. The first Str_Nxt_Str
                                // call gives the account type, and the second gives the next
                                // field, which goes into Text1[25].
                                nActTyp = MiddleMan.GetField(conn, "lgract", "acttyp,endbal", lNum, "recnum");
                                nActType = MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref nActTyp, "\t"));
                                lNme = MBString.Str_Nxt_Str(1, ref nActTyp, "\t");

                                // Only type 1 accounts are accepted. Returning here keeps the old
                                // curLastAct and skips hiding Text2.
                                if (nActType != 1)
                                {
                                    MBMessageBox.mbMsgBox("The Account you entered is not valid. The account needs to be in the cash range.", 64);
                                    if (DefInstance.Visible && DefInstance.Enabled)
                                    {
                                        FormManager.Frm_Set_Fcs(Text1[10]);
                                    }
                                    return;
                                }

                                // Fills the balance box from the second looked-up field.
                                Text1[25].Text = lNme;
                                // The deposit number is replaced only when the account changed, so
                                // leaving the same account again keeps a number the user typed.
                                if (nRcdnum != curLastAct)
                                {
                                    lNum = nRcdnum.ToString();
                                    if (lNum != "0")
                                    {
                                        var nHld = MBString.Str_Num_Val(MiddleMan.GetField(conn, "lgract", "nxtdep", lNum, "recnum")) + 1;
                                        Text1[1].Text = nHld.ToString();
                                        Text1[1].SelectionLength = Text1[1].Text.Length;
                                    }
                                }

                                curLastAct = nRcdnum;
                            }
                            break;
                    }
                }
            }

            // Hides the grid edit box on any leave that gets this far.
            Text2.Visible = false;
        }

        private void Text2_TextChanged(System.Object eventSender, System.EventArgs eventArgs)
        {
            // When the selection spans more than one column, the selected cell's colors are reset
            // first. The selection then shrinks to the current column and the cell gets the
            // selection colors.
            if (Grid1.ColSel != Grid1.Col)
            {
                Grid1.CellBackColor = Grid1.CtlBackColor;
                Grid1.CellForeColor = Grid1.CtlForeColor;
                Grid1.ColSel = Grid1.Col;
                Grid1.CellBackColor = Grid1.BackColorSel;
                Grid1.CellForeColor = Grid1.ForeColorSel;
            }

            // Each keystroke in the edit box is copied straight into the grid cell.
            Grid1.CtlText = Text2.Text;
        }

        private void Text2_Enter(System.Object eventSender, System.EventArgs eventArgs)
        {
            GridManager.Grd_Fcs(Grid1, Text2);
        }

        private void Text2_KeyDown(System.Object eventSender, KeyEventArgs eventArgs)
        {
            int KeyCode = (int)eventArgs.KeyCode;
            // Key codes in the edit box go to Grt_Dwn, which may mark Changes.
            GridManager.Grt_Dwn(Grid1, Text2, KeyCode, ref Changes);
        }

        private void Text2_KeyPress(System.Object eventSender, KeyPressEventArgs eventArgs)
        {
            using (Connection conn = DatabaseConnection.singleton.Database.CreateConnection())
            {
                int KeyAscii = eventArgs.KeyChar;
                int iTempKeyAscii = 0;
                // Grd_Prt may replace or zero the character by ref; 0 marks the key handled.
                GridManager.Grd_Prt(conn, Grid1, Text2, ref (Changes), ref (KeyAscii));
                if (iTempKeyAscii == 13)
                {
                    Dsp_Ttl();
                }

                if (KeyAscii == 0)
                {
                    eventArgs.Handled = true;
                }

                eventArgs.KeyChar = Convert.ToChar(KeyAscii);
            }
        }

        private void Text2_Leave(System.Object eventSender, System.EventArgs eventArgs)
        {
            int stringTmp = 0;
            // The cell-leave logic runs only when this form is the active form, matched by
            // caption, so a leave caused by switching windows does not recompute here.
            if (Form.ActiveForm != null && Text == Form.ActiveForm.Text)
            {
                Grid1_LeaveCell(Grid1, eventArgs);
            }
            // Grt_Lfc always runs to finish editing in the grid edit box.
            stringTmp = GridManager.Grt_Lfc(Text2, Grid1, Btn_Gtx[1]);
        }

        private void Text2_MouseDown(System.Object eventSender, MouseEventArgs eventArgs)
        {
            // MouseButtons values are shifted by 20 bits: Left 1048576 gives 1, Right 2097152
            // gives 2 and Middle gives 4.
            int Button = (int)eventArgs.Button / 1048576;
            GridManager.Grt_Mse_Dwn(Button, Mnu_PopUp, Text2, Grid1, this, "", ref TextPop);
        }

        private void Frm1_2_DragEnter(System.Object sender, DragEventArgs e)
        {
            // The drag effect is set by the drop manager.
            _dropMan.SetEffect(ref e);
        }

        private void Frm1_2_DragDrop(System.Object sender, DragEventArgs e)
        {
            // Stored files light up the attachment button and mark the record dirty, so closing
            // asks about saving them.
            if (_dropMan.StoreFiles(e))
            {
                FormManager.Frm_Load_Attachment_Button(true, this);
                Changes = -1;
            }
        }

        private void Mnu_Attachments_Click(System.Object sender, EventArgs e)
        {
            bool attachmentNotUploaded = false;
            // The attachments window is tied to the current deposit number and shown with the same
            // drop manager; the 1 argument matches the modal use elsewhere.
            _dropMan.UpdateParentOwner(0, 0, Text1[1].Text.Trim());
            Common.Attachments.DefInstance.SetDropManager(_dropMan);
            FormManager.Frm_Shw_Frm(Common.Attachments.DefInstance, 1);

            // Edits made in the window mark the record as changed.
            if (_dropMan.Changes == true)
                Changes = -1;

            // The attachment button is flagged only while items remain that are not deleted.
            if (_dropMan.HasUndeletedItems())
                attachmentNotUploaded = true;

            FormManager.Frm_Load_Attachment_Button(attachmentNotUploaded, this);
        }


        private void Frm1_2_Shown(object sender, EventArgs e)
        {
            // this cannot be done in Load because Text1[1].Width is at design size  
            CompressTheForm();
            this.Text = FormManager.GetDynamicWindowTitle(formBasicCaption, this.Width, this.Font, this.ControlBox, this.MinimizeBox, this.MaximizeBox);

            // Loads attachments for the current deposit number into the drop manager.
            _dropMan.Populate("lgrtrn", 0, "lgrtrn", 0, Text1[1].Text.Trim(), "");

            // A positive preset account is written into the account box as "number - name".
            // Changes is then cleared so the preset alone does not count as an edit.
            if (_AddTranCashAccount > 0)
            {
                using (Connection conn = DatabaseConnection.singleton.Database.CreateConnection())
                {
                    var lngnme = MiddleMan.GetField(conn, "lgract", "lngnme", _AddTranCashAccount.ToString(), "recnum");
                    Text1[10].Text = _AddTranCashAccount.ToString() + " - " + lngnme;
                    Changes = 0;
                }
            }
        }


        private void AddMenuItemHandlers(ToolStripMenuItem menuItem)
        {
            // Walks one menu level, skipping separators and non-menu items and recursing into
            // items that have their own drop-downs.
            for (int i = 0; i < menuItem.DropDownItems.Count; ++i)
            {
                if (!(menuItem.DropDownItems[i] is ToolStripSeparator)
                    && menuItem.DropDownItems[i] is ToolStripMenuItem)
                {
                    if (((ToolStripDropDownItem)menuItem.DropDownItems[i]).DropDownItems.Count > 0)
                    {
                        // Recursive call
                        AddMenuItemHandlers((ToolStripMenuItem)menuItem.DropDownItems[i]);
                    }
                    else
                    {
                        // The KeyDown handler is attached to the parent drop-down once, however many
                        // tagged leaf items it holds. RemoveMenuItemHandlers walks the same items to
                        // detach it.
                        if (menuItem.DropDownItems[i].Tag != null)
                        {
                            // Removing before adding keeps a single subscription even if this
                            // method runs twice for the same menu.
                            menuItem.DropDown.KeyDown -= DropDownItem_KeyDown;
                            menuItem.DropDown.KeyDown += DropDownItem_KeyDown;
                        }
                    }
                }
            }
        }

        private void RemoveMenuItemHandlers(ToolStripMenuItem menuItem)
        {
            // Mirrors AddMenuItemHandlers; each tagged leaf detaches the handler from its parent
            // drop-down.
            for (int i = 0; i < menuItem.DropDownItems.Count; ++i)
            {
                if (!(menuItem.DropDownItems[i] is ToolStripSeparator)
                    && menuItem.DropDownItems[i] is ToolStripMenuItem)
                {
                    if (((ToolStripDropDownItem)menuItem.DropDownItems[i]).DropDownItems.Count > 0)
                    {
                        // Recursive call
                        RemoveMenuItemHandlers((ToolStripMenuItem)menuItem.DropDownItems[i]);
                    }
                    else
                    {
                        if (menuItem.DropDownItems[i].Tag != null)
                        {
                            menuItem.DropDown.KeyDown -= DropDownItem_KeyDown;
                        }
                    }
                }
            }
        }

        private void DropDownItem_KeyDown(object sender, KeyEventArgs e)
        {
            // F7 in a drop-down sets option security for that menu. The indicator is refreshed
            // only in security view.
            if (e.KeyCode == Keys.F7)
            {
                ToolStripDropDownMenu senderMenu = (ToolStripDropDownMenu)sender;
                FormManager.SetOptionSecurity(senderMenu);
                if (IsShowingSecurity)
                {
                    FormManager.UpdateSecurityIndicatorForMenuItem(this, senderMenu);
                }
            }
        }

        private void Mnu_ViewSecurity_Click(object sender, EventArgs eventArgs)
        {
            // CheckOnClick has already toggled Checked, so true means the user is entering
            // security view.
            if (Mnu_ViewSecurity.Checked)
            {
                if (Changes != 0)
                {
                    // Character 8226 is the bullet • used to list the three choices.
                    char bullet = Convert.ToChar(8226);
                    String promptStr = "This record contains unsaved changes. Do you want to save these changes before viewing security?"
                                 + "\n\n   " + bullet + " Click Yes to save your changes."
                                 + "\n   " + bullet + " Click No to discard your changes."
                                 + "\n   " + bullet + " Click Cancel to return to the record without viewing security.";
                    DialogResult userInput = (DialogResult)MBMessageBox.mbMsgBox(promptStr, (int)MsgBoxButtons.YesNoCancel);

                    if (userInput == DialogResult.Yes)
                    {
                        // Saves through the Save menu item; a save that leaves Changes nonzero
                        // cancels entering security view.
                        Mnu_Save.PerformClick();
                        if (Changes != 0)
                        {
                            Mnu_ViewSecurity.Checked = false;
                            return;
                        }
                    }
                    else if (userInput == DialogResult.No)
                    {
                        // No discards the edits by clearing Changes and starting a new record.
                        Changes = 0;
                        New_Rcd();
                    }
                    else
                    {
                        Mnu_ViewSecurity.Checked = false;
                        return;
                    }
                }

                // Security indicators are drawn on the form and menus only after any unsaved data
                // has been dealt with.
                IsShowingSecurity = true;

                FormManager.SetSecurityIndicators(this, MainMenu1);
            }
            else
            {
                // Leaving security view clears the indicators and starts a new record.
                IsShowingSecurity = false;
                FormManager.ClearSecurityIndicators(this, MainMenu1);
                Mnu_New_Click(Mnu_New, eventArgs);
            }
        }

        private void Frm1_2_KeyPress(object sender, KeyPressEventArgs eventArgs)
        {
            // The form key press passes Keys.None, which is 0, so the 118 exception in
            // BlockKeyEntry never applies to this caller.
            eventArgs.Handled = BlockKeyEntry(sender, (int)Keys.None);
        }

        private bool BlockKeyEntry(object sender, int KeyAscii, bool showMessage = true)
        {
            // Block keyboard input if set
            if (IsShowingSecurity && (ActiveControl != Text1[0]) && KeyAscii != 118)
            {
                // The reminder can switch security view off. Clicking Mnu_ViewSecurity toggles
                // Checked back to false and runs its exit branch.
                if (showMessage)
                {
                    DialogResult answer = (DialogResult)MBMessageBox.mbMsgBox("Reminder: Entry cannot be done while viewing security.\n\nDo you want to exit this mode and return to normal entry mode?", (int)MsgBoxButtons.YesNo);
                    if (answer == DialogResult.Yes)
                    {
                        Mnu_ViewSecurity.PerformClick();
                    }
                }
                // Returns true whichever answer was given, so the key that triggered the reminder
                // is still swallowed.
                return true;
            }
            return false;
        }

        private void SetPeriodFromDate(Connection connection)
        {
            // Posting period and year come from the check date box through FormManager.
            FormManager.SetPostingPeriodFromDate(connection, mbToolBar1, Text1[2].Text);
        }

        private void SetPeriodToCompanyDefault(Connection connection)
        {
            //Set Posting Month (and Posting Year) to company default value if the Posting Date is empty.
            if (GlobalConstants.UsePeriodSetFromDate)
            {
                // With the flag off, an empty date leaves the toolbar period as it was.
                mbToolBar1.SetPostingPeriodOnButton(LedgerProps.DefaultPeriod, PeriodHelper.GetCurrentFiscalYear(connection));
            }
        }

        private void ImportantNotes_VisibleChanged(object sender, EventArgs e)
        {
            // Focus moves on only when the popup hides while it held focus, as recorded by
            // ProcessCmdKey.
            if (!ImportantNotes.Visible && focusOnImportantNotes)
            {
                FormManager.Frm_Nxt_Tab(this);
            }
        }

        private void DisplayImportantNote(string existingNotes = "")
        {
            // If the notes are empty, regardless of previous notes, make sure the notes popup isn't visible.
            if (string.IsNullOrEmpty(Text1[33].Text))
            {
                ImportantNotes.Visible = false;
                return;
            }

            // GetImportantNotes receives both the current and the earlier notes. A non-empty
            // result is passed to ImportantNotes.SetText; an empty one leaves the popup hidden.
            string importantNotes = MBString.GetImportantNotes(Text1[33].Text, existingNotes);

            // We only want to display any notes that we have if they differ from the previous notes.
            if (!string.IsNullOrEmpty(importantNotes))
            {
                // place notes in popup
                ImportantNotes.SetText(importantNotes);
                return;
            }
            ImportantNotes.Visible = false;
        }

        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            // Records focus before the key is handled. Hiding the popup below then fires
            // VisibleChanged, which reads this value.
            focusOnImportantNotes = this.ActiveControl == this.ImportantNotes;
            if (ImportantNotes.Visible)
            {
                // Return or Escape closes a visible notes popup, and returning true keeps the key
                // from reaching other controls.
                if (keyData == Keys.Return || keyData == Keys.Escape)
                {
                    ImportantNotes.Visible = false;
                    return true;
                }
            }

            return base.ProcessCmdKey(ref msg, keyData);
        }
    }
}
