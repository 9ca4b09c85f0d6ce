/*
 * Edits units-to-complete data for one job and phase: a header row in untcmp shown in the Text1
 * boxes, plus a line grid read from uncpln for the phase picked in a combo filled from jobphs.
 * Toolbar, menu and job-box input all lead to Dsp_Rcd, which loads the job, its phases, the header
 * and the grid, after which Dsp_Ttl derives rate, remaining-unit and cost columns and the footer
 * totals. The Changes flag, passed by ref to FormManager and GridManager helpers, is nonzero while
 * edits are pending, and editing handlers then disable the phase combo. Save writes header and
 * grid in one transaction.
 */
using System;
using ZalriRix.MasterBuilder.AppInit;
using ZalriRix.MasterBuilder.CodePort.Controls;
using ZalriRix.MasterBuilder.CodePort.Extensions;
using ZalriRix.MasterBuilder.Data;
using ZalriRix.MasterBuilder.DataBase;
using ZalriRix.DateUtilities;
using ZalriRix.MasterBuilder.Forms.Common;
using ZalriRix.Messaging;
using ZalriRix.NumberUtilities;
using ZalriRix.StringUtilities;
using ZalriRix.MasterBuilder.UIManagement;
using ZalriRix.MasterBuilder.UserMessages;
using ZalriRix.MasterBuilder.Properties;
using ZalriRix.DataAccess;
using ZalriRix.BusinessLogic;
using Sage.Diagnostics;
using NorveTor.SQL;
using NorveTor.SQL.Exceptions;
using System.Collections.Generic;
using ZalriRix.OneBridge;
using ZalriRix.HelpViewer;
using System.Windows.Forms;
using System.Linq;
using System.Drawing;

namespace ZalriRix.MasterBuilder.Forms.ProjectManagement
{
    internal partial class Frm6_8_3 : VbxForm
    {
        /////////////////////////////////////////////////////////////////////
        // Responses from FRM_EXT_MSG
        /////////////////////////////////////////////////////////////////////
        const int RESPONSE_SAVE = 6;
        /// <summary>
        /// Frm_Ext_Msg returns one of these three codes. Callers abort on cancel; on save they run
        /// Mnu_Save_Click and still abort if Changes stays nonzero; on do-not-save they carry on.
        /// </summary>
        const int RESPONSE_DONOT_SAVE = 7;
        const int RESPONSE_CANCEL = 2;
        /////////////////////////////////////////////////////////////////////

        // Message box button sets and responses
        const int MSG_YES_NO = 4;
        /// <summary>
        /// Button set passed to mbMsgBox in Mnu_Update_Click; the plain yes/no set above is used by
        /// BlockKeyEntry. Both prompts are compared against MSG_RESPONSE_YES.
        /// </summary>
        const int MSG_YES_NO_QUESTION = 36;
        const int MSG_RESPONSE_YES = 6;

        /// <summary>
        /// Filled by ref in Grd_Mse_Dwn when the grid context menu is built, then read by
        /// Grd_Pop_Fcs after a popup command to decide where focus goes back.
        /// </summary>
        private bool TextPop;
        /// <summary>
        /// Dsp_Rcd sets this to -1 while it clears and resets the phase combo, because setting
        /// SelectedIndex fires SelectedIndexChanged and CmpCombo_Click. CmpCombo_Click only reloads
        /// the grid while this is 0, so no half-built query runs during that reset.
        /// </summary>
        private int Display;
        /// <summary>
        /// Set to -1 while the mouse is over a toolbar command or lookup button, or on mouse-down
        /// in Btn_Find. Text1_Leave then skips its leave processing once and resets this to 0. As a
        /// result, clicking a button does not also trigger the job-number display from the box
        /// being left.
        /// </summary>
        private int LstFcs;
        /// <summary>
        /// Pending-edit flag shared by ref with the FormManager and GridManager helpers. Nonzero
        /// means unsaved edits; Mnu_Save_Click and Mnu_SavePrint_Click test for -1 specifically,
        /// and Mnu_Update_Click sets -1 after rebuilding the grid.
        /// </summary>
        private int Changes;

        /// <summary>
        /// Passed by ref to Dbs_Dsp_Rcd on every display, so its value carries from one record load
        /// to the next.
        /// </summary>
        decimal PrvRcd = 0;
        /// <summary>
        /// Becomes -1 only near the end of Frm6_8_3_Load. Until then CmpCombo_Click ignores
        /// selection events, so adding the default "0 - None" entry during load does not query the
        /// database.
        /// </summary>
        int LoadedFrm = 0;
        /// <summary>
        /// Save-permission setting copied from GlobalConstants.PmSave at load and checked by
        /// Sec_Msg before every save.
        /// </summary>
        int FrmSave = 0;
        private bool mblnHasFormDeleteRights;
        /// <summary>
        /// Captured on every command key in ProcessCmdKey. ImportantNotes_VisibleChanged uses it to
        /// move focus to the next tab stop when the note is hidden while it had focus.
        /// </summary>
        bool focusOnImportantNotes;
        /// <summary>
        /// Job number of the last inactive-job warning. Showing the same job again does not repeat
        /// the warning; New_Rcd resets this to 0 so the warning comes back after a clear.
        /// </summary>
        decimal lastInactiveJobWarned = 0;
        /// <summary>
        /// Passed by ref to DataControlHotKeyProcessor on each form KeyDown, so the hot-key
        /// handling keeps its state between keystrokes.
        /// </summary>
        private bool isDisplayingRecord;

        /// <summary>
        /// Instance returned by DefInstance. The constructor also stores itself here when this type
        /// is the assembly's startup type.
        /// </summary>
        private static Frm6_8_3 m_vb6FormDefInstance;
        /// <summary>
        /// True only while the DefInstance getter runs the constructor, which tells the constructor
        /// to register itself as the shared instance.
        /// </summary>
        private static bool m_InitializingDefInstance;

        /// <summary>
        /// Design-time form width in pixels scaled by dpiFactor. CompressTheForm compares the
        /// current Width with it; with dpiFactor 1 this is 660.
        /// </summary>
        private int formDesignWidth = (int)(660d * GlobalConstants.dpiFactor);
        /// <summary>
        /// Design-time width of each of the six footer boxes, scaled like the form width (100 when
        /// dpiFactor is 1).
        /// </summary>
        private int textBoxDesignWidth = (int)(100d * GlobalConstants.dpiFactor);

        // Track number of records in table.
        string ThsFle        = String.Empty;
        /// <summary>
        /// Record key passed by ref to the previous/next queries, to Dbs_Dsp_Rcd, Dbs_Sav_Frm and
        /// Frm_Lst_Rcd. It is the position that navigation and Recall work from.
        /// </summary>
        string LstRcd        = String.Empty;
        string QryFil        = String.Empty;

        /// <summary>
        /// When not empty, Mnu_Save_Click saves grid lines under this phase number instead of the
        /// one in the combo. Save and New_Rcd both reset it to empty.
        /// </summary>
        string ChangePhs     = String.Empty;

        //Used to display context menus.
        ContextMenuStrip popup = new ContextMenuStrip();

        /// <summary>
        /// Caption from the designer, captured at load before any resize. Resize and Shown build
        /// the shortened dynamic title from it, so the full caption is never lost.
        /// </summary>
        private string formBasicCaption = string.Empty;
        /// <summary>
        /// Change records loaded by SetFieldHistoryIndicators. F12 in a text box searches
        /// headerHistories; F12 in the grid filters gridHistories by cost code and column.
        /// </summary>
        List<FieldChange> headerHistories = new List<FieldChange>(), gridHistories = new List<FieldChange>();
        /////////////////////////////////////////////////////////////////////
        // Global variable declarations for Control Arrays
        /////////////////////////////////////////////////////////////////////

        // Control array for Btn_Find (lookup for list)
        public VbxPictureBox[] Btn_Find = new VbxPictureBox[1];
        // Control array for Btn_Gtx (lookup for grid)
        public System.Windows.Forms.Button[] Btn_Gtx = new System.Windows.Forms.Button[2];

        // Control array for Btn_Wnd (lookup for form)
        public System.Windows.Forms.Button[] Btn_Wnd = new System.Windows.Forms.Button[1];

        // Control array for Label1 ()
        public System.Windows.Forms.Label[] Label1 = new System.Windows.Forms.Label[17];

        // Control array for Mnu_Pop (Context menus)
        public System.Windows.Forms.ToolStripItem[] Mnu_Pop = new System.Windows.Forms.ToolStripItem[1];

        // Control array for Text1 (This is used for all text boxes)
        public VbxTextBox[] Text1 = new VbxTextBox[34];

        /////////////////////////////////////////////////////////////////////
        // End of Control Array declarations
        /////////////////////////////////////////////////////////////////////
        #region Class Constructors

        //Suite 3 CR00260876
        public Frm6_8_3()
            : base()
        {
            // Remember this instance for singleton management
            if (m_vb6FormDefInstance == null)
            {
                // If this is the first creation, establish the instance.
                if (m_InitializingDefInstance)
                {
                    // Constructor was initiated from standard property code
                    m_vb6FormDefInstance = this;
                }
                else
                {
                    // Constructor was created via "new" keyword, but there is no singleton
                    // See if this type was the startup object
                    try
                    {
                        // Read the appropriate property to determine of this type matches the startup type
                        // The property throws an exception of the assembly has not startup object,
                        // e.g. DLL or library, so the exceptino must be trapped
                        if (System.Reflection.Assembly.GetExecutingAssembly().EntryPoint.DeclaringType == GetType())
                        {
                            // Save the new instance as the singleton definition
                            m_vb6FormDefInstance = this;
                        }
                    }
                    catch(Exception ex)
                    {
                        // Reading EntryPoint fails when the assembly has no startup object. The
                        // exception is logged and this instance is simply not kept as the shared
                        // one.
                        Log.Exception(ex);
                    }
                }
            }
            // Must run before the Initialize* calls below, which copy the designer fields into the
            // control arrays. Array slots follow the designer name suffixes, so only those slots
            // are filled; Text1, for example, gets 0, 28, 30 and 33 of its 34.
            InitializeComponent();

            //This call is required by the Windows Form Designer.
            InitializeLabel1();

            //This call is required by the Windows Form Designer.
            InitializeMnu_Pop();

            //This call is required by the Windows Form Designer.
            InitializeBtn_Find();

            //This call is required by the Windows Form Designer.
            InitializeBtn_Gtx();

            //This call is required by the Windows Form Designer.
            InitializeBtn_Wnd();

            //This call is required by the Windows Form Designer.
            InitializeText1();
        }
        #endregion

        /// <summary>
        /// Lazily creates the shared form when there is none or the previous one was disposed. It
        /// sets the initializing flag around the constructor so the new form registers itself, and
        /// marks it as the shared instance. The setter replaces the reference without disposing the
        /// old form.
        /// </summary>
        public static Frm6_8_3 DefInstance
        {
            get
            {
                if (m_vb6FormDefInstance == null || m_vb6FormDefInstance.IsDisposed)
                {
                    m_InitializingDefInstance = true;
                    m_vb6FormDefInstance = new Frm6_8_3();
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
        /// Clears the form for fresh entry after asking about unsaved changes through Frm_Ext_Msg.
        /// The combo goes back to its single "0 - None" entry, history state and delete are
        /// switched off, job lookup is re-enabled, and the totals are recomputed on the now empty
        /// grid.
        /// </summary>
        void New_Rcd()
        {
            //Changes value are now register in the Frm_Ext_Msg subroutine.
            switch (ZalriRix.MasterBuilder.UIManagement.FormManager.Frm_Ext_Msg(Changes))
            {
                case RESPONSE_CANCEL:
                    return;
                case RESPONSE_SAVE:
                    // The save can stop early because of the security check, a missing job, grid
                    // validation or an SQL error, leaving Changes nonzero. The clear is then
                    // abandoned so the edits stay on screen.
                    Mnu_Save_Click(Mnu_Save, new System.EventArgs());
                    if (Changes != 0)
                    {
                        return;
                    }
                    break;
                case RESPONSE_DONOT_SAVE:
                    break;
            }

            // Redraw stays off while the form and grid are cleared so the grid does not repaint
            // per cell. Grd_Clr_New also gets the grid lookup button so it can reset it together
            // with the grid.
            Grid1.Redraw = false;
            ZalriRix.MasterBuilder.UIManagement.FormManager.Frm_Clr_Frm(this, ref Changes);
            ZalriRix.MasterBuilder.UIManagement.GridManager.Grd_Clr_New(Btn_Gtx[1], Grid1);
            Grid1.Redraw = true;
            // The grid stays disabled until Dsp_Rcd displays a job and enables it again.
            Grid1.CtlEnabled = false;
            ImportantNotes.Visible = false;
            headerHistories = new List<FieldChange>();
            Mnu_ViewFieldHistory.Checked = false;
            Mnu_ViewRecordHistory.Enabled = false;
            Mnu_ViewFieldHistory.Enabled = false;
            IsShowingFieldHistory = false;
            ChangePhs = "";
            // Phases are only loaded for a displayed job, so the combo is reduced to its default
            // entry and disabled.
            CmpCombo.Items.Clear();
            CmpCombo.Items.Add("0 - None");
            CmpCombo.SelectedIndex = 0;
            CmpCombo.Enabled = false;

            //Disable delete button
            Mnu_Delete.Enabled = false;
            // Resetting to 0 lets the inactive-job warning appear again when the same job is
            // displayed after this clear.
            lastInactiveJobWarned = 0;
            // The toolbar delete button follows Mnu_Delete. Lookup is re-enabled because Dsp_Rcd
            // disables it once a job is shown, and Text1_KeyDown refuses F5 in the job box while
            // it is disabled.
            mbToolBar1.SetCommandButtonEnablement("btnDelete", false);
            mbToolBar1.SetDataLookupButtonEnablement(true);

            //Display Totals
            Dsp_Ttl();
        }

        /// <summary>
        /// Puts the job-number box into the toolbar's data control and adjusts the command buttons:
        /// SaveAndPrint after Save, Delete before Notes, with cut/copy/paste, attachments and find
        /// removed. It then hooks every ToolStripButton in both strips to this form's handlers.
        /// Buttons added to the strips later would get no handler.
        /// </summary>
        private void ConfigureToolBar()
        {
            // Tab index 0 makes the job-number box the first stop in the tab order.
            Text1[0].TabIndex = 0;
            mbToolBar1.ShowJobDataControl(Text1[0]);
            mbToolBar1.AddCommandButton(MBToolBar.CommandButton.SaveAndPrint, "btnSave", MBToolBar.InsertRelation.InsertAfter, false);
            mbToolBar1.AddCommandButton(MBToolBar.CommandButton.Delete, "btnNotes", MBToolBar.InsertRelation.InsertBefore, true);
            mbToolBar1.RemoveButtonSet_CutCopyPaste();
            mbToolBar1.RemoveCommandButton("btnAttachments", false); // grid on form
            mbToolBar1.RemoveCommandButton("btnFind", false);
            // Only ToolStripButton items get the click handler; other item types in the
            // data-control strip are skipped.
            foreach (object objCurrentControl_loopVariable in mbToolBar1.toolStrip_DataControl.Items)
            {
                object objCurrentControl = objCurrentControl_loopVariable;

                if (objCurrentControl is ToolStripButton)
                {
                    ((ToolStripButton)objCurrentControl).Click += new System.EventHandler(this.Btn_Dta_Click);
                }
            }

            // Command buttons also get hover handlers that set LstFcs, so leaving a text box
            // toward the toolbar skips that box's leave logic.
            foreach (object objCurrentControl_loopVariable in mbToolBar1.toolStrip_CommandButtons.Items)
            {
                object objCurrentControl = objCurrentControl_loopVariable;

                if (objCurrentControl is ToolStripButton)
                {
                    ((ToolStripButton)objCurrentControl).Click += new System.EventHandler(this.Btn_Cmd_Click);
                    ((ToolStripButton)objCurrentControl).MouseEnter += new System.EventHandler(this.Btn_Cmd_MouseEnter);
                    ((ToolStripButton)objCurrentControl).MouseLeave += new System.EventHandler(this.Btn_Cmd_MouseLeave);
                }
            }
        }

        /// <summary>
        /// Lets the toolbar reuse the menu handlers by matching the button Name, so a toolbar click
        /// and the matching menu item run the same code. Names not listed do nothing beyond the
        /// focus move.
        /// </summary>
        private void Btn_Cmd_Click(object eventSender, System.EventArgs eventArgs)
        {

            // Focus moves to the next tab stop before the command is dispatched.
            FormManager.Frm_Nxt_Tab(this);
            switch (((ToolStripButton)eventSender).Name)
            {
                case "btnSave":
                    Mnu_Save_Click(Mnu_Save, eventArgs);
                    break;
                case "btnSaveAndPrint":
                    Mnu_SavePrint_Click(Mnu_SavePrint, eventArgs);
                    break;
                case "btnNew":
                    New_Rcd();
                    break;
                case "btnRecall":
                    Mnu_Recall_Click(Mnu_Recall, eventArgs);
                    break;
                case "btnDelete":
                    Mnu_Delete_Click(Mnu_Delete, eventArgs);
                    break;
                case "btnNotes":
                    Mnu_Notes_Click(Mnu_Notes, eventArgs);
                    break;
                case "btnPrint":
                    Mnu_Print_Click(Mnu_Print, eventArgs);
                    break;
            }
        }

        private void Btn_Cmd_MouseEnter(object eventSender, System.EventArgs eventArgs)
        {
            // While the pointer is over a command button, a pending text-box leave is treated as
            // going to the button (see Text1_Leave).
            LstFcs = -1;
        }

        private void Btn_Cmd_MouseLeave(object eventSender, System.EventArgs eventArgs)
        {
            LstFcs = 0;
        }

        /// <summary>
        /// Record navigation from the data-control strip. It settles unsaved changes, gets a record
        /// number from the first/previous/next/last queries or the job lookup window, and displays
        /// it. The strip is disabled during the lookup and re-enabled afterwards, and focus ends on
        /// the grid. A result of 0 displays nothing, and neither does the shortcut branch, which
        /// leaves the number at 0.
        /// </summary>
        private void Btn_Dta_Click(object eventSender, System.EventArgs eventArgs)
        {
            using (Connection connection = DatabaseConnection.singleton.Database.CreateConnection())
            {
                decimal SlcNum = 0;

                switch (FormManager.Frm_Ext_Msg(Changes))
                {
                    case RESPONSE_CANCEL:
                        return;
                    case RESPONSE_SAVE:
                        Mnu_Save_Click(Mnu_Save, eventArgs);
                        if (Changes != 0)
                        {
                            return;
                        }
                        break;
                    case RESPONSE_DONOT_SAVE:
                        // Changes is zeroed before the New call so New_Rcd, which passes Changes
                        // to Frm_Ext_Msg again, is given a clean flag.
                        Changes = 0;
                        Mnu_New_Click(Mnu_New, eventArgs);
                        break;
                }
                // Disabled so further navigation clicks cannot start while this one is still
                // running.
                ControlEnabled(mbToolBar1.toolStrip_DataControl, false);
                switch (((ToolStripButton)eventSender).Name)
                {
                    case "btnFirst":
                        SlcNum = DBFunctions.Dbs_Fst_Rcd(connection, "untcmp");
                        break;
                    case "btnPrevious":
                        SlcNum = DBFunctions.Dbs_Prv_Rcd(connection, "untcmp", LstRcd);
                        break;
                    case "btnLookup":
                        // The lookup runs against the job table actrec, not untcmp, because a
                        // units-to-complete record is keyed by job number.
                        SlcNum = DBFunctions.Dbs_Wnd_Rcd(Text1[0], "actrec");
                        break;
                    case "btnNext":
                        SlcNum = DBFunctions.Dbs_Nxt_Rcd(connection, "untcmp", LstRcd);
                        break;
                    case "btnLast":
                        SlcNum = DBFunctions.Dbs_Lst_Rcd(connection, "untcmp");
                        break;
                    case "btnShortcut":
                        FormManager.Frm_Sht_Clk(Text1[0], ref Changes);
                        break;
                }
                // Load displayed record now; fixes issue where records locked on this form after leaving without saving
                if (SlcNum > 0)
                {
                    // Field-history mode is switched off because its indicators belong to the
                    // record being left.
                    Mnu_ViewFieldHistory.Checked = false;
                    IsShowingFieldHistory = false;

                    // A number equal to the job already in the box is not redisplayed, so picking
                    // the current job again keeps the screen as it is.
                    if ((SlcNum != MBString.Str_Num_Val(Text1[0].Text)))
                    {
                        Dsp_Rcd(connection, SlcNum);
                    }
                }

            }

            // Re-enabled only after the connection's using block has been disposed. The early
            // returns above happen before the strip was disabled.
            ControlEnabled(mbToolBar1.toolStrip_DataControl, true);
            FormManager.Frm_Set_Fcs(Grid1);

        }

        private void Btn_Find_MouseDown(object eventSender, System.Windows.Forms.MouseEventArgs eventArgs)
        {
            LstFcs = -1;
        }

        /// <summary>
        /// Opens the lookup window for the current grid cell. WndSql is cleared first so no query
        /// left over from another lookup is applied.
        /// </summary>
        private void Btn_Gtx_Click(object eventSender, System.EventArgs eventArgs)
        {

            GlobalConstants.WndSql = "";
            GridManager.Grd_Wnd(Grid1, Text2, ref Changes);
            if ((Changes != 0))
            {
                // Picking another phase reloads the grid from the database, so the combo stays
                // disabled while edits are pending. A successful save or a new display enables it
                // again.
                CmpCombo.Enabled = false;
            }
        }

        private void Btn_Sht_MouseEnter(object eventSender, System.EventArgs eventArgs)
        {
            LstFcs = -1;
        }

        private void Btn_Sht_MouseLeave(object eventSender, System.EventArgs eventArgs)
        {
            LstFcs = 0;
        }

        private void Btn_Wnd_Click(object eventSender, System.EventArgs eventArgs)
        {

            // The clicked button's index in Btn_Wnd picks the Text1 box with the same index; only
            // slot 0 exists, so this is the job box.
            FormManager.Frm_Wnd_Clk(Text1[Array.IndexOf(Btn_Wnd, eventSender)], ref Changes);
            if ((Changes != 0))
            {
                CmpCombo.Enabled = false;
            }
        }

        private void Btn_Wnd_MouseEnter(object eventSender, System.EventArgs eventArgs)
        {
            LstFcs = -1;
        }

        private void Btn_Wnd_MouseLeave(object eventSender, System.EventArgs eventArgs)
        {
            LstFcs = 0;
        }

        /// <summary>
        /// Reloads the grid lines for the selected phase of the displayed job. It only runs when
        /// the combo has text, load has finished (LoadedFrm -1) and Dsp_Rcd is not resetting the
        /// combo (Display 0). A job number of 0 in the box skips the query, which is the situation
        /// after New.
        /// </summary>
        private void CmpCombo_Click(object eventSender, System.EventArgs eventArgs)
        {

            var intGrdRws = 0;
            string strQry = string.Empty;
            string strFlds = string.Empty;
            string curPhs = string.Empty;
            string curRec = string.Empty;

            if (CmpCombo.Text != "" & LoadedFrm == -1 & Display == 0)
            {
                // The field list is the line number followed by the grid's Tag; the Replace
                // collapses the doubled comma produced when the Tag itself starts with a comma.
                strFlds = ("uncpln.linnum," + Grid1.Tag.ToString()).Replace(",,", ",");
                // Combo entries are written as "number - name" by Dsp_Rcd, and Str_Num_Val is
                // relied on to return the phase number from that text.
                curPhs = MBString.Str_Num_Val(CmpCombo.Text).ToString();
                curRec = MBString.Str_Num_Val(Text1[0].Text).ToString();
                if ((MBString.Str_Num_Val(curRec) > 0))
                {
                    using (Connection connection = DatabaseConnection.singleton.Database.CreateConnection())
                    {
                        Grid1.Redraw = false;
                        // Lines come back ordered by uncpln.linnum, so grid rows keep their saved
                        // line order.
                        strQry = $"Select {strFlds} from uncpln where recnum = {curRec} and phsnum = {curPhs} order by uncpln.linnum";
                        intGrdRws = DBFunctions.ReadGrid(connection, strQry, strFlds, Grid1, Text2);

                        //Display Totals
                        Dsp_Ttl();

                        Grid1.Redraw = true;
                    }
                }
            }
        }

        /// <summary>
        /// In field-history mode every key is swallowed. In security mode every key except F7 is
        /// swallowed, and after F7 has been processed the combo's security indicator is refreshed.
        /// </summary>
        private void CmpCombo_KeyDown(object sender, System.Windows.Forms.KeyEventArgs eventArgs)
        {
            if (IsShowingFieldHistory)
            {
                eventArgs.Handled = true;
                return;
            }

            if (IsShowingSecurity && eventArgs.KeyCode != Keys.F7)
            {
                eventArgs.Handled = true;
                return;
            }

            var KeyCode = (int)eventArgs.KeyCode;

            // Frm_Cmb_Dwn takes the key code by ref, so it can change the value it is given.
            FormManager.Frm_Cmb_Dwn(CmpCombo, ref KeyCode);

            if (IsShowingSecurity)
            {
                FormManager.UpdateSecurityIndicator(CmpCombo);
            }
        }

        /// <summary>
        /// A change of selection goes through the same reload logic as a click.
        /// </summary>
        private void CmpCombo_SelectedIndexChanged(object eventSender, System.EventArgs eventArgs)
        {

            CmpCombo_Click(eventSender, eventArgs);
        }

        private void Frm6_8_3_Activated(Object eventSender, EventArgs eventArgs)
        {
            // SkipActivate is a one-shot flag: the first activation after it was set to -1
            // consumes it and resets it to 0.
            if ((GlobalConstants.SkipActivate == -1))
            {

                GlobalConstants.SkipActivate = 0;
                return;
            }

        }
        /// <summary>
        /// Load order matters. ThsFle is set before Frm_Frm_Lod receives it, the caption is saved
        /// before any resize changes the title, and the default combo entry is added before
        /// LoadedFrm becomes -1 so its selection does not query. F7 handlers are attached to the
        /// menus, Resize is called once to lay out the footer, and the saved window state is
        /// applied last.
        /// </summary>
        private void Frm6_8_3_Load(System.Object eventSender, System.EventArgs eventArgs)
        {
            Grid1.Redraw = false;

            // Link this form to their master table.
            ThsFle = "untcmp";

            formBasicCaption = this.Text;

            ConfigureToolBar();

            //Loads the form to its last position.
            FormManager.Frm_Frm_Lod(ref Changes, ThsFle, this);

            ImportantNotes.SetFonts();

            //Suite-3 CR00893207
            FrmSave = GlobalConstants.PmSave;
            // Delete rights are read once at load and checked by Mnu_Delete_Click before any
            // deletion.
            mblnHasFormDeleteRights = GlobalConstants.gblnHasDeleteRights;

            //Sets a default entry for the Phase combo
            CmpCombo.Items.Add("0 - None");
            CmpCombo.SelectedIndex = 0;

            LoadedFrm = -1;

            Text1[28].Text = "";
            Text1[30].Text = "";

            //Disable delete button
            Mnu_Delete.Enabled = false;
            mbToolBar1.SetCommandButtonEnablement("btnDelete", false);

            // Supervisors keep the View menu, with its history items disabled until a record is
            // displayed. For other users the whole View menu is removed by its key name, while the
            // fields still point to the detached items.
            if (GlobalConstants.CurUsr.IsUserSupervisor())
            {
                Mnu_ViewRecordHistory.Enabled = false;
                Mnu_ViewFieldHistory.Enabled = false;
            }
            else
            {
                this.MainMenu1.Items.RemoveByKey("Mnu_View");
            }

            // Add event handlers for key events to the dropdown menus
            foreach (ToolStripMenuItem menu in MainMenu1.Items)
            {
                // The cast assumes every top-level item of MainMenu1 is a ToolStripMenuItem, which
                // holds for the items the designer adds.
                AddMenuItemHandlers(menu);
            }

            //Display Totals
            Changes = 0;
            Dsp_Ttl();
            Grid1.Redraw = true;
            Grid1.CtlEnabled = false;

            // Items[1] is the grid-sum label; its design-time text is cleared until cells are
            // selected.
            StatusBar1.Items[1].Text = string.Empty;

            Frm6_8_3_Resize(eventSender, eventArgs);

            //Open form using window state settings of previous close.
            WindowState = FormManager.GetDefaultWindowState(this);
        }

        /// <summary>
        /// Recomputes derived columns 6–11 of every used grid row from columns 2–5, then totals
        /// columns 2, 4, 10 and 11 into the footer. Example row: 1000 budget, 100 units, 600
        /// actual, 50 units gives budget rate 10.00, actual rate 12.00, over/under 2.00, 50 units
        /// to complete, 600 to complete, and 600 + 600 − 1000 = 200 in column 11.
        /// </summary>
        public void Dsp_Ttl()
        {

            decimal SubTtl = 0;
            decimal TtlCmp = 0;
            decimal TtlAmt = 0;
            decimal Und = 0;


            decimal BudHrs = 0;
            decimal OrgTtl = 0;
            decimal OrgPrd = 0;
            decimal AltTtl = 0;
            var altPrd = 0M;
            decimal AltRat = 0;
            decimal OvrUnd = 0;

            BudHrs = 0;
            OrgTtl = 0;
            OrgPrd = 0;
            AltTtl = 0;

            // The bound Fnd_Lst(Grid1) is evaluated on every pass. Row 0 is the fixed header and
            // is skipped.
            for (var intCou = 1; intCou <= GridManager.Fnd_Lst(Grid1); intCou++)
            {
                OrgTtl = MBString.Str_Num_Val(Grid1.get_TextMatrix(intCou, 2));
                OrgPrd = MBString.Str_Num_Val(Grid1.get_TextMatrix(intCou, 3));
                AltTtl = MBString.Str_Num_Val(Grid1.get_TextMatrix(intCou, 4));
                altPrd = MBString.Str_Num_Val(Grid1.get_TextMatrix(intCou, 5));

                //Calculate Original Cost Ratios.
                if (OrgPrd != 0)
                {
                    // A zero unit count would divide by zero, so the rate is then 0 and the cell
                    // is left blank further down.
                    BudHrs = OrgTtl / OrgPrd;
                }
                else
                {
                    BudHrs = 0;
                }

                // Rates are rounded to two places before being compared and subtracted, so the
                // over/under value matches the rates shown.
                BudHrs = MBNumber.Rnd_Num(BudHrs, 2);

                //Calculate Altenate Cost Ratios.
                if (altPrd != 0)
                {
                    AltRat = AltTtl / altPrd;
                }
                else
                {
                    AltRat = 0;
                }

                AltRat = MBNumber.Rnd_Num(AltRat, 2);

                //Calculate Over/Under
                if (AltRat != 0)
                {
                    // Without an actual rate the over/under stays 0 even when a budget rate
                    // exists.
                    OvrUnd = AltRat - BudHrs;
                }
                else
                {
                    OvrUnd = 0;
                }

                //Calculate Unit to Complete
                if (OrgPrd - altPrd > 0)
                {
                    // When actual units meet or exceed planned units, units to complete is clamped
                    // to 0 instead of going negative.
                    Und = OrgPrd - altPrd;
                }
                else
                {
                    Und = 0;
                }

                //Calculate Cost to Complete
                if (Und > 0)
                {
                    TtlCmp = Und * AltRat;
                }
                else
                {
                    TtlCmp = 0;
                }

                // Calculate Cost to Date
                if (altPrd != 0 & AltRat != 0)
                {
                    // Needs both actual units and an actual rate. The result is actual amount plus
                    // cost to complete minus the budget amount.
                    TtlAmt = AltTtl + TtlCmp - OrgTtl;
                }
                else
                {
                    TtlAmt = 0;
                }

                //Display Budget Hours or Cost.
                if (Math.Abs(BudHrs) > 0)
                {
                    // Zero values are written as empty cells rather than formatted zeros; the same
                    // holds for every derived column below.
                    Grid1.set_TextMatrix(intCou, 6, MBString.Str_Fmt_Cur(BudHrs));
                }
                else
                {
                    Grid1.set_TextMatrix(intCou, 6, "");
                }

                //Display Cost to Date Hours or Cost.
                if (Math.Abs(AltRat) > 0)
                {
                    Grid1.set_TextMatrix(intCou, 7, MBString.Str_Fmt_Cur(AltRat));
                }
                else
                {
                    Grid1.set_TextMatrix(intCou, 7, "");
                }

                // Display Over/Under
                if (Math.Abs(OvrUnd) > 0)
                {
                    Grid1.set_TextMatrix(intCou, 8, MBString.Str_Fmt_Cur(OvrUnd));
                }
                else
                {
                    Grid1.set_TextMatrix(intCou, 8, "");
                }

                // Display units to complete.
                if (Und > 0)
                {
                    // Four decimals with grouping; 50 shows as "50.0000", and a value below 1,
                    // such as 0.5, shows as ".5000" because # drops the leading zero.
                    Grid1.set_TextMatrix(intCou, 9, Und.ToString("###,###,###.0000"));
                }
                else
                {
                    Grid1.set_TextMatrix(intCou, 9, "");
                }

                // Display Cost to Complete
                if (Math.Abs(TtlCmp) > 0)
                {
                    Grid1.set_TextMatrix(intCou, 10, MBString.Str_Fmt_Cur(TtlCmp));
                }
                else
                {
                    Grid1.set_TextMatrix(intCou, 10, "");
                }

                // Display Cost to Date
                if (Math.Abs(TtlAmt) > 0)
                {
                    Grid1.set_TextMatrix(intCou, 11, MBString.Str_Fmt_Cur(TtlAmt));
                }
                else
                {
                    Grid1.set_TextMatrix(intCou, 11, "");
                }
            }

            //Calculate Sub Totals
            SubTtl = GridManager.Grd_Ttl(Grid1, 2);
            // The loop's working variables are reused for the footer: TtlAmt now holds the column
            // 4 total and TtlCmp the column 10 total.
            TtlAmt = GridManager.Grd_Ttl(Grid1, 4);
            TtlCmp = GridManager.Grd_Ttl(Grid1, 10);
            // Und now holds the column 11 total, which is the value shown in the Over/Under box.
            Und = GridManager.Grd_Ttl(Grid1, 11);

            //Display Sub Totals
            lbl_Budget.Text = MBString.Str_Fmt_Cur(SubTtl);
            lbl_CostDte.Text = MBString.Str_Fmt_Cur(TtlAmt);
            lbl_CstCmp.Text = MBString.Str_Fmt_Cur(TtlCmp);
            lbl_OvrUnd.Text = MBString.Str_Fmt_Cur(Und);
        }

        /// <summary>
        /// Displays a job in two stages: it loads the job from actrec, fills the phase combo, then
        /// loads the untcmp header and the grid for the first combo entry. In each Dbs_Dsp_Rcd
        /// result, -1 takes the loaded path, 0 the branch the code calls an empty record, and
        /// anything else zeroes Changes and clears the form through New_Rcd.
        /// </summary>
        void Dsp_Rcd(Connection connection, decimal RcdNum)
        {
            int Dts = 0;
            int rcdStatus = 0;
            string Sbr = string.Empty;
            int RcdCnt = 0;
            int GrdRws = 0;
            string BSQuery = string.Empty;
            string strFlds = string.Empty;
            string curhnm = string.Empty;
            string curPhs = string.Empty;
            string curhpc = string.Empty;
            string strSQL = string.Empty;

            // First call, against the job table actrec with a count argument of -1; the second
            // call below uses untcmp and RcdCnt instead.
            rcdStatus = DBFunctions.Dbs_Dsp_Rcd(connection, ref PrvRcd, ref LstRcd, ref Changes, -1, "actrec", RcdNum, this, Sbr, ref Dts);
            if ((rcdStatus == -1))
            {
                Grid1.CtlEnabled = true;
                // Display is -1 while the combo is cleared and reset, so the SelectedIndexChanged
                // fired by SelectedIndex = 0 does not reload the grid; it returns to 0 before the
                // phases are added.
                Display = -1;
                CmpCombo.Enabled = true;
                CmpCombo.Items.Clear();
                CmpCombo.Items.Add("0 - None");
                CmpCombo.SelectedIndex = 0;

                bool validData = false;

                Display = 0;
                // All phases of the job, ordered by phase number.
                strSQL = $"Select jobphs.phsnum,jobphs.phsnme From jobphs where jobphs.recnum = {RcdNum.ToString()} ORDER BY  jobphs.phsnum";
                var recordSet = new string[3];
                RowData rows = connection.ReadData(strSQL);
                var results = rows.GetFieldData();
                if (results.Count > 0)
                {
                    foreach (string entry in results)
                    {
                        recordSet = MBString.ConvertToStringArray(entry);
                        // Only phases with a positive number are added, since the default "0 -
                        // None" entry is already there. validData records whether any real phase
                        // exists.
                        if (MBString.Str_Num_Val(recordSet[1]) > 0)
                        { 
                            CmpCombo.Items.Add(recordSet[1] + " - " + recordSet[2]);
                            validData = true;
                        }
                    }
                }

                // Edited date and user are cleared first, so values from the previous job do not
                // remain when this job has no header row.
                Text1[28].Text = "";
                Text1[30].Text = "";

                // When the job box is empty (for example after a drill-down or navigation), it is
                // filled as "number - job name", and curhpc keeps that text so the empty-record
                // branch can put it back.
                if ((string.IsNullOrEmpty(Text1[0].Text)))
                {
                    curhnm = MiddleMan.GetField(connection, "actrec", "jobnme", RcdNum.ToString(), "recnum");
                    Text1[0].Text = RcdNum + " - " + curhnm.Trim();
                }
                curhpc = Text1[0].Text;

                //Enables the history menu
                Mnu_ViewRecordHistory.Enabled = true;
                Mnu_ViewFieldHistory.Enabled = true;

                //Loads the record.
                rcdStatus = DBFunctions.Dbs_Dsp_Rcd(connection, ref PrvRcd, ref LstRcd, ref Changes, RcdCnt, "untcmp", RcdNum, this, Sbr, ref Dts);
                if ((rcdStatus == -1))
                {
                    // Once a record is displayed the job box and job lookup are locked; New_Rcd
                    // re-enables the lookup.
                    Text1[0].Enabled = false;
                    mbToolBar1.SetDataLookupButtonEnablement(false);
                    Grid1.Redraw = false;
                    strFlds = ("uncpln.linnum," + Grid1.Tag.ToString()).Replace(",,", ",");
                    // The combo was reset to index 0 just above and phases were only appended
                    // after it, so this is phase 0 from the "0 - None" entry.
                    curPhs = MBString.Str_Num_Val(CmpCombo.Text).ToString();

                    BSQuery = $"Select {strFlds} from uncpln where recnum = {RcdNum.ToString()} and phsnum = {curPhs} order by uncpln.linnum";
                    GrdRws = DBFunctions.ReadGrid(connection, BSQuery, strFlds, Grid1, Text2);
                    // When field-history mode is on, its indicators are rebuilt for the lines just
                    // loaded.
                    if(IsShowingFieldHistory)
                    {
                        SetFieldHistoryIndicators();
                    }
                    Grid1.Redraw = true;

                    //Enables the delete button
                    Mnu_Delete.Enabled = true;
                    mbToolBar1.SetCommandButtonEnablement("btnDelete", true);
                    
                    //Display the note
                    DisplayImportantNote();

                    // Reset the changes flag so that merely displaying a record does not ask to save it.
                    Changes = 0;
                }
                else if ((rcdStatus == 0))
                {
                    // Empty record!
                    headerHistories = new List<FieldChange>();
                    // No header row exists for this job: histories are cleared, the job text kept
                    // in curhpc is restored, the note is hidden and delete is disabled. Job lookup
                    // is disabled as well, so the user keeps working on this job.
                    gridHistories = new List<FieldChange>();
                    Text1[0].Enabled = false;
                    Text1[0].Text = curhpc;
                    ImportantNotes.Visible = false;
                    mbToolBar1.SetDataLookupButtonEnablement(false);
                    Text1[33].Text = "";
                    Mnu_Delete.Enabled = false;
                    mbToolBar1.SetCommandButtonEnablement("btnDelete", false);
                    Changes = 0;

                }
                else
                {
                    // Changes is zeroed first so New_Rcd does not ask to save before clearing.
                    Changes = 0;
                    New_Rcd();
                }
                // The phase combo can only be used when the job has at least one phase with a
                // positive number.
                CmpCombo.Enabled = validData;

                Dsp_Ttl();
                GridManager.Grd_Gfc(Grid1);
                // Moves the grid lookup button and the cell editor to the current cell after the
                // reload.
                GridManager.Grt_Mve_Pos(Btn_Gtx[1], Grid1, Text2, true);

                // Warns at most once per job number until New_Rcd resets the remembered number.
                if (DBFunctions.IsInactiveJob(connection, RcdNum) && RcdNum != lastInactiveJobWarned)
                    {
                        MBMessageBox.mbMsgBox("Warning: Job " + Text1[0].Text + " is Inactive.");
                        lastInactiveJobWarned = RcdNum;
                    }
            }
            else
            {
                // Status 0 from the job lookup only disables the combo and drops the histories;
                // the rest of the screen is left as it was.
                if ((rcdStatus == 0))
                {
                    CmpCombo.Enabled = false;
                    headerHistories = new List<FieldChange>();
                    gridHistories = new List<FieldChange>();
                }
                else
                {
                    Changes = 0;
                    New_Rcd();
                }
            }
        }

        /// <summary>
        /// The save prompt appears only when the user, Windows shutdown or Task Manager closes the
        /// form; other close reasons proceed without it. Cancel, or a save that leaves Changes
        /// nonzero, cancels the close.
        /// </summary>
        private void Frm6_8_3_FormClosing(object eventSender, FormClosingEventArgs eventArgs)
        {
            CloseReason reason = eventArgs.CloseReason;

            if (reason == CloseReason.WindowsShutDown || reason == CloseReason.UserClosing || reason == CloseReason.TaskManagerClosing)
            {
                switch (FormManager.Frm_Ext_Msg(Changes))
                {
                    case RESPONSE_CANCEL:
                        eventArgs.Cancel = true;
                        break;
                    case RESPONSE_SAVE:
                        Mnu_Save_Click(Mnu_Save, eventArgs);
                        if (Changes != 0)
                        {
                            eventArgs.Cancel = true;
                        }
                        break;
                }
            }
        }

        private void Frm6_8_3_Resize(object eventSender, EventArgs eventArgs)
        {
            // The job box hosted in the toolbar is resized first, then the grid editor is
            // repositioned with repainting suspended.
            mbToolBar1.ResizeJobDataControl();
            Grid1.Redraw = false;
            try
            {
                // A failure while repositioning is logged and does not stop the rest of the
                // resize.
                GridManager.Grd_Scrl(Grid1, Btn_Gtx[1], Text2);
            }
            catch (Exception ex)
            {
                Log.Exception(ex);
            }
            Grid1.Redraw = true;
            CompressTheForm();
            // The title is rebuilt from the saved basic caption so it can shorten or grow with the
            // form width.
            this.Text = FormManager.GetDynamicWindowTitle(formBasicCaption, this.Width, this.Font, this.ControlBox, this.MinimizeBox, this.MaximizeBox);
        }

        /// <summary>
        /// Shrinks or grows the total boxes and their labels to fit the current form width
        /// </summary>
        private void CompressTheForm()
        {
            // The width gap is split evenly over the six footer boxes, with integer division
            // truncating toward zero. At dpiFactor 1, a 720-pixel form gives −60/6 = −10, so each
            // box becomes 110 wide. The designer's 75–125 minimum and maximum sizes clamp the
            // widths actually applied.
            int widthDifference = formDesignWidth - this.Width;
            int boxCount = 6;
            int shrinkPerBox = widthDifference / boxCount;

            Text1[28].Width = textBoxDesignWidth - shrinkPerBox;
            Text1[30].Width = textBoxDesignWidth - shrinkPerBox;
            lbl_Budget.Width = textBoxDesignWidth - shrinkPerBox;
            lbl_CostDte.Width = textBoxDesignWidth - shrinkPerBox;
            lbl_CstCmp.Width = textBoxDesignWidth - shrinkPerBox;
            lbl_OvrUnd.Width = textBoxDesignWidth - shrinkPerBox;

            // Captions follow their boxes. The four total captions are 3 scaled pixels wider
            // because their text is right-aligned over the boxes.
            Label1[10].Width = Text1[28].Width;
            Label1[8].Width = Text1[30].Width;
            Label1[11].Width = lbl_Budget.Width + (int)(3d * GlobalConstants.dpiFactor);
            Label1[12].Width = lbl_CostDte.Width + (int)(3d * GlobalConstants.dpiFactor);
            Label1[15].Width = lbl_CstCmp.Width + (int)(3d * GlobalConstants.dpiFactor);
            Label1[16].Width = lbl_OvrUnd.Width + (int)(3d * GlobalConstants.dpiFactor);

            // Each box is placed 4 scaled pixels right of the one before; the first box keeps its
            // designer position.
            Text1[30].Left = Text1[28].Right + (int)(4d * GlobalConstants.dpiFactor);
            lbl_Budget.Left = Text1[30].Right + (int)(4d * GlobalConstants.dpiFactor);
            lbl_CostDte.Left = lbl_Budget.Right + (int)(4d * GlobalConstants.dpiFactor);
            lbl_CstCmp.Left = lbl_CostDte.Right + (int)(4d * GlobalConstants.dpiFactor);
            lbl_OvrUnd.Left = lbl_CstCmp.Right + (int)(4d * GlobalConstants.dpiFactor);

            // This caption sits 2 unscaled pixels left of its box, and the other captions line up
            // with their boxes.
            Label1[8].Left = Text1[30].Left - 2;
            Label1[11].Left = lbl_Budget.Left;
            Label1[12].Left = lbl_CostDte.Left;
            Label1[15].Left = lbl_CstCmp.Left;
            Label1[16].Left = lbl_OvrUnd.Left;
        }

        private void Frm6_8_3_Closed(object eventSender, EventArgs eventArgs)
        {
            // Removes the F7 drop-down handlers attached at load, walking the menus the same way
            // AddMenuItemHandlers did.
            foreach (ToolStripMenuItem menu in MainMenu1.Items)
            {
                RemoveMenuItemHandlers(menu);
            }
            popup.Dispose();
            FormManager.Frm_Unl_Glb(this);
        }

        #region Grid events
        private void Grid1_ColumnHeaderDblClick(object eventSender, EventArgs eventArgs)
        {
            bool sorted = false;
            // After sorting, the multi-cell selection is dropped and the current row and header
            // cells are repainted.
            GridManager.Grd_Srt(Grid1, false, ref sorted);
            Grid1.ClearMultiSelect();
            Grid1.RepaintCurrentRowAndColumnHeaderCells();
        }

        private void Grid1_DblClick(object eventSender, EventArgs eventArgs)
        {
            GridManager.Grd_Dbc(Grid1, Text2);
        }

        private void Grid1_ColResize(object eventSender, EventArgs eventArgs)
        {
            GridManager.Grd_Col_Sze(Btn_Gtx[1], Grid1, Text2);
        }

        private void Grid1_MouseDownEvent(object eventSender, MouseEventArgs eventArgs)
        {
            // Builds and shows the grid context menu. TextPop and popup are passed by ref so the
            // helper can fill them in.
            GridManager.Grd_Mse_Dwn(eventArgs.Button, ref Mnu_PopUp, Btn_Gtx[1], Grid1, Text2, this, string.Empty, ref TextPop, new Point(eventArgs.X, eventArgs.Y), ref popup);
        }

        private void Grid1_MultiCellSelectionChanged(object Sender, EventArgs e)
        {
            // Shows the sum of the selected cells in the grid-sum status label.
            StatusBar1.Items[1].Text = Grid1.GetTextForSumOfSelectedCells(true);
        }

        private void Grid1_Scroll(object eventSender, ScrollEventArgs eventArgs)
        {
            GridManager.Grd_Scrl(Grid1, Btn_Gtx[1], Text2);
        }

        private void Grid1_Enter(object eventSender, EventArgs eventArgs)
        {
            GridManager.Grd_Gfc(Grid1);
        }

        /// <summary>
        /// F12 on a cell that has change history opens the history dialog for that cell; all other
        /// keys go to the GridManager key handler. Any edit disables the phase combo.
        /// </summary>
        private void Grid1_KeyDownEvent(object eventSender, KeyEventArgs eventArgs)
        {
            int keyState = 0;

            // F12 shows the history of the current cell while viewing field history
            if (eventArgs.KeyCode == Keys.F12 && Grid1.CurrentCellHasChangeHistory)
            {
                // Grid changes are keyed by cost code. The cell reads "code - name", and
                // Split('-')[0].Trim() keeps only the code, so "0120 - Concrete" gives "0120".
                int rowKeyColumn = GridManager.GetColumnNumberOfField(Grid1, "uncpln.cstcde");
                string columnDataField = GridManager.GetFieldOfColumnNumber(Grid1, Grid1.Col);
                List<FieldChange> cellChanges = gridHistories.FindAll(change =>
                    change.RecordKey == Grid1.get_TextMatrix(Grid1.Row, rowKeyColumn).Split('-')[0].Trim() &&
                    change.DataField == columnDataField);

                if (cellChanges.Count > 0)
                {
                    RecordHistory.ShowFieldHistory(cellChanges, cellChanges[0].DataField, "Cost Code", Grid1.get_TextMatrix(Grid1.Row, rowKeyColumn), ", Phase " + CmpCombo.Text, this);
                }
                // F12 is consumed even when no matching change is found.
                eventArgs.Handled = true;
                return;
            }

            // Normal key handling for the grid, which may set Changes through its ref parameter.
            GridManager.Grd_Dwn(ref keyState, 0, ref Changes, Grid1, Text2, eventArgs.KeyCode, eventArgs.Modifiers, Btn_Gtx[1]);
            if (IsShowingSecurity)
            {
                FormManager.UpdateSecurityIndicator(Grid1);
            }
            if (Changes != 0)
            {
                CmpCombo.Enabled = false;
            }
        }

        private void Grid1_KeyPressEvent(object eventSender, KeyPressEventArgs eventArgs)
        {
            // The helper gets the character code by ref. Edits it reports through Changes lock the
            // phase combo.
            int keyAscii = eventArgs.KeyChar;
            GridManager.Grd_Prs(ref keyAscii, Grid1, Text2, ref Changes, Btn_Gtx[1]);
            if (Changes != 0)
            {
                CmpCombo.Enabled = false;
            }
        }

        private void Grid1_LeaveCell(object eventSender, EventArgs eventArgs)
        {
            GridManager.Grd_Lvc(Grid1);
        }

        private void Grid1_Leave(object eventSender, EventArgs eventArgs)
        {
            GridManager.Grd_Lfc(Grid1, Text2, Btn_Gtx[1]);
        }

        private void Grid1_RowColChange(object eventSender, EventArgs eventArgs)
        {
            // Moves the editor to the new cell and refreshes the grid-sum label.
            GridManager.Grd_Chg(Btn_Gtx[1], Text2, Grid1, true);
            StatusBar1.Items[1].Text = Grid1.GetTextForSumOfSelectedCells(true);
            if (Changes != 0)
            {
                CmpCombo.Enabled = false;
            }
            // Totals are only recomputed while Redraw is on, so moves that happen during bulk
            // loads, which turn Redraw off, do not recompute on every step.
            if (Grid1.Redraw)
            {
                Dsp_Ttl();
            }
        }
        #endregion

        #region Menu events
        public void mnu_Context_Click(object eventSender, EventArgs eventArgs)
        {
            // Shows the help topic for this form's HelpContextID.
            using (HelpManager helpManager = new HelpManager(default(HelpSystem), GateKeeper.GetProductEdition()))
            {
                helpManager.ShowHelp(HelpContextID);
            }
        }

        /// <summary>
        /// Deletes the displayed job's units-to-complete header and lines after a rights check and
        /// a confirmation. Both deletions share one transaction, which is committed only when the
        /// header delete reports success; otherwise it is left uncommitted. SQL errors are logged
        /// and shown, and the screen stays as it was.
        /// </summary>
        public void Mnu_Delete_Click(object eventSender, EventArgs eventArgs)
        {
            int deleteOption = 0;
            string strSQL = string.Empty;
            string recordNumber = string.Empty;

            if (MessageStrings.Displayed_No_Delete_Right_Message(GlobalConstants.CurUsr, mblnHasFormDeleteRights))
            {
                return;
            }

            // Frm_Cpy_Txt runs on the form before the job number is read from Text1[0].
            FormManager.Frm_Cpy_Txt(this);
            recordNumber = MBString.Str_Num_Val(Text1[0].Text).ToString();

            if (DBFunctions.Dbs_Cnf_Del())
            {
                using (Connection connection = DatabaseConnection.singleton.Database.CreateConnection())
                {
                    try
                    {
                        using (Transaction transaction = connection.BeginTransaction())
                        {
                            // The line query filters on the job number only, so lines of every
                            // phase of the job are deleted, not just the displayed phase.
                            strSQL = "Select recnum from uncpln Where recnum = " + recordNumber;
                            MiddleMan.DeleteRecords(transaction, strSQL);
                            if (DBFunctions.Dbs_Del_Rcd(transaction, ThsFle, recordNumber, "recnum", deleteOption))
                            {
                                transaction.Commit();
                                Changes = 0;
                                // Changes is zeroed first so the New routine clears the form
                                // without asking to save.
                                Mnu_New_Click(Mnu_New, eventArgs);
                            }
                        }
                    }
                    catch (SQLException ex)
                    {
                        Log.Exception(ex);
                        MessageStrings.ShowSQLErrorMessage(ex.Message);
                    }
                }
            }
        }

        public void Mnu_Exit_Click(object eventSender, EventArgs eventArgs)
        {
            switch (FormManager.Frm_Ext_Msg(Changes))
            {
                case RESPONSE_CANCEL:
                    return;
                case RESPONSE_SAVE:
                    Mnu_Save_Click(Mnu_Save, eventArgs);
                    if (Changes != 0)
                    {
                        return;
                    }
                    break;
            }
            // Close raises FormClosing, which checks Changes again.
            Close();
        }

        public void mnu_Help_Click(object eventSender, EventArgs eventArgs)
        {
        }

        public void Mnu_New_Click(object eventSender, EventArgs eventArgs)
        {
            // Routes through the toolbar's New button so the menu item, the shortcut and the
            // button all run New_Rcd the same way.
            FormManager.Frm_Set_Fcs((ToolStripButton)mbToolBar1.toolStrip_CommandButtons.Items["btnNew"]);
            Btn_Cmd_Click(mbToolBar1.toolStrip_CommandButtons.Items["btnNew"], eventArgs);
        }

        public void Mnu_Notes_Click(object eventSender, EventArgs eventArgs)
        {
            // The previous notes are kept so DisplayImportantNote can compare the edited text with
            // them.
            string existingNotes = Text1[33].Text;
            FormManager.Frm_Edt_Nte(Text1[33], ref Changes);
            if (Changes != 0)
            {
                CmpCombo.Enabled = false;
            }

            // The note popup is refreshed unless the global option to hide it is set, in which
            // case it is just hidden.
            if (!GlobalConstants.HideImportantNotesPopUpOnSave)
            {
                DisplayImportantNote(existingNotes);
            }
            else
            {
                ImportantNotes.Visible = false;
            }
        }

        /// <summary>
        /// Runs a grid context-menu command picked by the sender's index in Mnu_Pop. Index 0 opens
        /// the cell lookup; indices 4, 6, 9 and 10 also recompute the totals after Grd_Btn; any
        /// other index only calls Grd_Btn. Focus is handed back afterwards according to TextPop.
        /// </summary>
        public void Mnu_Pop_Click(object eventSender, EventArgs eventArgs)
        {
            Grid1.Refresh();
            int menuIndex = Array.IndexOf(Mnu_Pop, eventSender);

            switch (menuIndex)
            {
                case 0:
                    GridManager.Grd_Wnd(Grid1, Text2, ref Changes);
                    break;
                case 4:
                case 6:
                case 9:
                case 10:
                    GridManager.Grd_Btn(Grid1, menuIndex, ref Changes, Text2, Btn_Gtx[1]);
                    Dsp_Ttl();
                    break;
                default:
                    GridManager.Grd_Btn(Grid1, menuIndex, ref Changes, Text2, Btn_Gtx[1]);
                    break;
            }

            if (Changes != 0)
            {
                CmpCombo.Enabled = false;
            }
            GridManager.Grd_Pop_Fcs(TextPop, Text2, Grid1);
        }

        public void Mnu_Print_Click(object eventSender, EventArgs eventArgs)
        {
            switch (FormManager.Frm_Ext_Msg(Changes))
            {
                case RESPONSE_CANCEL:
                    return;
                case RESPONSE_SAVE:
                    Mnu_Save_Click(Mnu_Save, eventArgs);
                    if (Changes != 0)
                    {
                        return;
                    }
                    break;
            }

            // Report selection uses the job box text as it is, with report menu numbers 6, 8 and 3
            // matching the form caption.
            GlobalConstants.PrtRecNum = "uncpln.recnum," + Text1[0].Text;
            GlobalConstants.RptMn1 = 6;
            GlobalConstants.RptMn2 = 8;
            GlobalConstants.RptMn3 = 3;
            // The report form is the shared ReportPrinting instance, shown with this form's Modal
            // value.
            FormManager.Frm_Shw_Frm(ReportPrinting.DefInstance, Convert.ToInt32(Modal));
        }

        /// <summary>
        /// Redisplays the record that Frm_Lst_Rcd returns from LstRcd, after settling unsaved
        /// changes, and then moves focus to the next tab stop.
        /// </summary>
        public void Mnu_Recall_Click(object eventSender, EventArgs eventArgs)
        {
            switch (FormManager.Frm_Ext_Msg(Changes))
            {
                case RESPONSE_CANCEL:
                    return;
                case RESPONSE_SAVE:
                    Mnu_Save_Click(Mnu_Save, eventArgs);
                    if (Changes != 0)
                    {
                        return;
                    }
                    break;
            }

            using (Connection connection = DatabaseConnection.singleton.Database.CreateConnection())
            {
                Dsp_Rcd(connection, FormManager.Frm_Lst_Rcd(ref LstRcd, this));
            }
            FormManager.Frm_Nxt_Tab(this);
        }

        /// <summary>
        /// Saves only when Changes is -1 and the security check allows it. A job number is
        /// required; totals are recomputed and the grid validated before anything is written. On
        /// SQL failure it returns with Changes unchanged, which callers read as a failed save.
        /// </summary>
        public void Mnu_Save_Click(object eventSender, EventArgs eventArgs)
        {
            string phaseNumber = string.Empty;
            string recordNumber = string.Empty;

            if (MessageStrings.Sec_Msg(GlobalConstants.CurUsr, FrmSave))
            {
                return;
            }

            if (Changes == -1)
            {
                recordNumber = MBString.Str_Num_Val(Text1[0].Text).ToString();
                // Str_Num_Val gives "0" here when the job box has no usable number.
                if (recordNumber == "0")
                {
                    MBMessageBox.mbMsgBox("Unable to save record. Missing Job#.");
                    return;
                }

                // Derived columns are refreshed first so the saved grid holds current values.
                Dsp_Ttl();
                if (DBFunctions.Dbs_Grd_Vld(Grid1, 0, false) != 0)
                {
                    return;
                }

                // The edited date and current user are stamped into their boxes before
                // Dbs_Sav_Frm, so they are saved with the header.
                Text1[28].Text = MBDate.CurDte();
                Text1[30].Text = GlobalConstants.CurUsr;

                using (Connection connection = DatabaseConnection.singleton.Database.CreateConnection())
                {
                    try
                    {
                        using (Transaction transaction = connection.BeginTransaction())
                        {
                            string idRef = string.Empty;
                            // The header is written first because it returns idRef, which the grid
                            // lines need as a key.
                            DBFunctions.Dbs_Sav_Frm(transaction, ref LstRcd, "untcmp", this, string.Empty, out idRef);

                            phaseNumber = MBString.Str_Num_Val(CmpCombo.Text).ToString();
                            if (ChangePhs != "")
                            {
                                phaseNumber = ChangePhs;
                            }

                            // Every line is saved under the header id, the job number and the
                            // phase number, so lines of other phases are kept apart.
                            var gridKeys = new Dictionary<string, string>();
                            gridKeys.Add("_idref", idRef);
                            gridKeys.Add("recnum", recordNumber);
                            gridKeys.Add("phsnum", phaseNumber);
                            DBFunctions.SaveGrid(transaction, "uncpln", Grid1, gridKeys);
                            transaction.Commit();
                        }
                    }
                    catch (SQLException ex)
                    {
                        Log.Exception(ex);
                        MessageStrings.ShowSQLErrorMessage(ex.Message);
                        return;
                    }
                }

                // Only a successful commit reaches this point: the flag is cleared and the phase
                // combo unlocked again.
                Changes = 0;
                CmpCombo.Enabled = true;
                ChangePhs = "";
            }
        }

        private void Mnu_SavePrint_Click(object sender, EventArgs e)
        {
            // With pending changes the save runs first; if Changes is still -1 it failed, so
            // nothing is printed. After a successful save the report opens directly, skipping
            // Mnu_Print_Click's prompt.
            if (Changes == -1)
            {
                Mnu_Save.PerformClick();
                if (Changes == -1)
                {
                    return;
                }

                GlobalConstants.PrtRecNum = "uncpln.recnum," + Text1[0].Text;
                GlobalConstants.RptMn1 = 6;
                GlobalConstants.RptMn2 = 8;
                GlobalConstants.RptMn3 = 3;
                FormManager.Frm_Shw_Frm(ReportPrinting.DefInstance, Convert.ToInt32(Modal));
                return;
            }

            // With nothing pending, printing goes through the normal print command.
            Mnu_Print.PerformClick();
        }

        public void Mnu_Undo_Click(object eventSender, EventArgs eventArgs)
        {
            // In the grid's cell editor, undo goes to the grid helper with key code 90, the code
            // of Z, to match the Ctrl+Z sent to other controls.
            if (this.ActiveControl.Name.ToUpper() == "TEXT2")
            {
                GridManager.Grd_Ctl(Grid1, Text2, 90, 2);
                return;
            }
            SendKeys.Send("^Z");
        }

        /// <summary>
        /// Rebuilds the grid from budgets, approved change orders, posted costs and units complete
        /// for the displayed job and phase.
        /// </summary>
        public void Mnu_Update_Click(object eventSender, EventArgs eventArgs)
        {
            string gridText = string.Empty;
            // Both numbers come from the job box and combo texts; phase 0 is used when "0 - None"
            // is selected.
            decimal jobNumber = MBString.Str_Num_Val(Text1[0].Text);
            decimal phaseNumber = MBString.Str_Num_Val(CmpCombo.Text);

            if (jobNumber == 0)
            {
                MBMessageBox.mbMsgBox("The Job number is not valid.");
                return;
            }

            using (Connection connection = DatabaseConnection.singleton.Database.CreateConnection())
            {
                // The rebuild replaces the grid with stored units complete, so unsaved edits would
                // be lost; it is refused while changes are pending.
                if (Changes != 0)
                {
                    MBMessageBox.mbMsgBox("Reminder: Changes need to be saved before updating from costs!");
                    return;
                }

                if (MBMessageBox.mbMsgBox("Reminder: Budget (+ changes) and cost information will be updated.\n\nDo you want to continue?", MSG_YES_NO_QUESTION, "") != MSG_RESPONSE_YES)
                {
                    return;
                }

                // Wait cursor for the series of queries below; it is reset after the rebuild.
                Cursor.Current = Cursors.WaitCursor;

                // Remember notes and user defined values so they can be put back after the grid is rebuilt
                int lastRow = GridManager.Fnd_Lst(Grid1);
                // Arrays are sized lastRow + 1 so that slots 1..lastRow line up with grid rows;
                // slot 0 stays empty.
                decimal[] savedCostCodes = new decimal[lastRow + 1];
                string[] savedNotes = new string[lastRow + 1];
                for (int index = 0; index < savedNotes.Length; index++)
                {
                    savedNotes[index] = string.Empty;
                }

                // Notes (column 12) and user-defined values (column 13) are only saved when at
                // least one row has either.
                bool hasNotes = Has_Notes_Or_UserDef(lastRow);
                if (hasNotes)
                {
                    Build_Search_Replace_Arrays(lastRow, savedCostCodes, savedNotes);
                }

                // Every cost code, ordered by number; the count sizes the totals table and the
                // list is walked against each query below.
                string costCodeQuery = "Select recnum from cstcde Order BY cstcde.recnum";
                int costCodeCount = MiddleMan.Dbs_Qry_Cnt(connection, costCodeQuery);
                if (costCodeCount > 0)
                {
                    List<string> costCodes = connection.ReadData(costCodeQuery).GetFieldData();
                    if (costCodes.Count > 0)
                    {
                        // Per cost code: 1 budget amount, 2 budget units, 3 cost to date, 4 units complete
                        decimal[,] totals = new decimal[costCodeCount + 1, 5];

                        // Budget lines add ttlbdg to total column 1 and estunt to column 2.
                        AccumulateCostCodeTotals(connection, costCodes,
                            "Select bdglin.cstcde,bdglin.ttlbdg,bdglin.estunt  from bdglin Where RecNum = " + jobNumber.ToString() + " And PhsNum = " + phaseNumber.ToString() + " Order By bdglin.cstcde",
                            totals, 1, 2);

                        // Change-order lines of change orders with status 1 for this job and phase
                        // add bdgprc to column 1 and chgunt to column 2.
                        AccumulateCostCodeTotals(connection, costCodes,
                            "Select sbcgln.cstcde,sbcgln.bdgprc,sbcgln.chgunt From sbcgln Inner Join prmchg On sbcgln.recnum = prmchg.recnum Where prmchg.jobnum = " + jobNumber.ToString() + " And prmchg.phsnum = " + phaseNumber.ToString() + " And prmchg.status = 1 Order By sbcgln.cstcde",
                            totals, 1, 2);

                        // Job costs with status 1 add cstamt to column 3.
                        AccumulateCostCodeTotals(connection, costCodes,
                            "Select jobcst.cstcde,jobcst.cstamt From JobCst Where JobNum = " + jobNumber.ToString() + " And PhsNum = " + phaseNumber.ToString() + " And Status = 1 Order By jobcst.cstcde",
                            totals, 3);

                        // Stored units complete for this phase add untcmp to column 4.
                        AccumulateCostCodeTotals(connection, costCodes,
                            "Select uncpln.cstcde,uncpln.untcmp From uncpln Where Recnum = " + jobNumber.ToString() + " And PhsNum = " + phaseNumber.ToString() + " Order By uncpln.cstcde",
                            totals, 4);

                        // Builds one tab-separated text row per cost code, with rows separated by
                        // \r, for Grd_Put. Cost codes whose budget units total 0 or less are left
                        // out of the grid.
                        for (int costIndex = 0; costIndex < costCodes.Count; costIndex++)
                        {
                            string[] costCode = MBString.ConvertToStringArray(costCodes[costIndex]);
                            int totalRow = costIndex + 1;

                            if (totals[totalRow, 2] <= 0)
                            {
                                continue;
                            }

                            // Each ratio is 0 when its divisor is not positive, so a code with no
                            // cost or no units complete gets a blank cell.
                            decimal budgetCostRatio = totals[totalRow, 3] > 0 ? totals[totalRow, 1] / totals[totalRow, 3] : 0;
                            decimal unitsRatio = totals[totalRow, 4] > 0 ? totals[totalRow, 2] / totals[totalRow, 4] : 0;

                            // The cost code's name is read with one query per code that gets a
                            // row.
                            string costCodeName = MiddleMan.GetField(connection, "cstcde", "cdenme", costCode[1], "recnum");
                            gridText = gridText + costCode[1].Trim() + " - " + costCodeName + "\t";

                            // Total columns 2 and 4 are unit counts written with four decimals;
                            // columns 1 and 3 are currency. Zero totals leave an empty cell, but
                            // the tab is always added to keep columns aligned.
                            for (int column = 1; column <= 4; column++)
                            {
                                if (Math.Abs(totals[totalRow, column]) > 0)
                                {
                                    if (column == 2 || column == 4)
                                    {
                                        gridText += totals[totalRow, column].ToString("###,###,###.0000");
                                    }
                                    else
                                    {
                                        gridText += MBString.Str_Fmt_Cur(totals[totalRow, column]);
                                    }
                                }
                                gridText += "\t";
                            }

                            if (Math.Abs(budgetCostRatio) > 0)
                            {
                                gridText += MBString.Str_Fmt_Cur(budgetCostRatio);
                            }
                            gridText += "\t";

                            if (Math.Abs(unitsRatio) > 0)
                            {
                                gridText += MBString.Str_Fmt_Cur(unitsRatio);
                            }
                            gridText += "\t";

                            if (Math.Abs(unitsRatio - budgetCostRatio) > 0)
                            {
                                gridText += MBString.Str_Fmt_Cur(unitsRatio - budgetCostRatio);
                            }
                            gridText += "\r";
                        }
                    }
                }

                // The whole text is written into the grid in one call, then saved notes are put
                // back onto rows whose cost code matches.
                GridManager.Grd_Put(Grid1, 1, 0, 1, 0, gridText);
                if (hasNotes)
                {
                    Update_UserDef_Notes(savedCostCodes, savedNotes);
                }

                // The rebuilt grid is not saved yet, so it is marked dirty and the phase combo
                // locked. Dsp_Ttl then rewrites the derived columns from the new totals.
                Changes = -1;
                CmpCombo.Enabled = false;
                Dsp_Ttl();
                Cursor.Current = Cursors.Default;
            }
        }

        /// <summary>
        /// Adds the values of each row of the query to the totals of the matching cost code. Both the cost codes
        /// and the query rows are ordered by cost code; field n+2 of a row is added to column columns[n].
        /// </summary>
        private void AccumulateCostCodeTotals(Connection connection, List<string> costCodes, string query, decimal[,] totals, params int[] columns)
        {
            // Merges two lists, both ordered by cost code. For each listed code it consumes every
            // remaining row whose code is not above it, so each row is added to the first listed
            // code that is not below its own. Rows after the last listed code are never added.
            // Example: codes 100, 200 with rows 100:5 and 200:2 give 5 and 2.
            List<string> rows = connection.ReadData(query).GetFieldData();
            int rowIndex = 0;

            // The loop stops as soon as the rows run out; codes left over keep their totals.
            for (int costIndex = 0; costIndex < costCodes.Count && rowIndex < rows.Count; costIndex++)
            {
                string[] costCode = MBString.ConvertToStringArray(costCodes[costIndex]);
                string[] row = MBString.ConvertToStringArray(rows[rowIndex]);
                int totalRow = costIndex + 1;
                decimal currentCostCode = MBString.Str_Num_Val(costCode[1]);
                decimal rowCostCode = MBString.Str_Num_Val(row[1]);

                while (rowCostCode <= currentCostCode)
                {
                    for (int field = 0; field < columns.Length; field++)
                    {
                        // Row field 1 is the cost code, so value fields start at 2; field 2 goes
                        // to columns[0] and field 3 to columns[1].
                        totals[totalRow, columns[field]] = totals[totalRow, columns[field]] + MBString.Str_Num_Val(row[field + 2]);
                    }

                    rowIndex++;
                    // Stops reading when the last row is consumed, which also ends the outer loop.
                    if (rowIndex == rows.Count)
                    {
                        break;
                    }
                    row = MBString.ConvertToStringArray(rows[rowIndex]);
                    rowCostCode = MBString.Str_Num_Val(row[1]);
                }
            }
        }
        #endregion

        #region Text box events
        private void Text1_Enter(object eventSender, EventArgs eventArgs)
        {
            // The sender's position in Text1 picks the box passed to the helper, which may set
            // Changes.
            FormManager.Frm_Txt_Gfc(ref Changes, Text1[Array.IndexOf(Text1, eventSender)]);
            if (Changes != 0)
            {
                CmpCombo.Enabled = false;
            }
            // Entering a box marks focus as coming from the form, not from a button.
            LstFcs = 0;
        }

        private void Text1_KeyDown(object eventSender, KeyEventArgs eventArgs)
        {
            // KeyData / 65536 moves the modifier bits down: Shift gives 1, Control 2 and Alt 4, so
            // Ctrl+S gives 2.
            int keyCode = (int)eventArgs.KeyCode;
            int shift = (int)eventArgs.KeyData / 65536;

            // In field-history mode only F12 does anything, and only on a box with change history;
            // every key is consumed.
            if (IsShowingFieldHistory)
            {
                if (((VbxTextBox)eventSender).HasChangeHistory && eventArgs.KeyCode == Keys.F12)
                {
                    VbxTextBox textBox = (VbxTextBox)eventSender;
                    RecordHistory.ShowFieldHistory(headerHistories, textBox.DataField, "Units to Complete", Text1[0].Text, this);
                }
                eventArgs.Handled = true;
                return;
            }

            if (IsShowingSecurity && eventArgs.KeyCode != Keys.F7)
            {
                eventArgs.Handled = true;
                return;
            }

            int index = Array.IndexOf(Text1, eventSender);
            // After a job is displayed, job lookup is disabled, so F5 in the job box only shows a
            // message.
            if (index == 0 && eventArgs.KeyCode == Keys.F5 && !mbToolBar1.GetDataLookupButtonEnablement())
            {
                MBMessageBox.mbMsgBox("Unable to use Lookup Window when a job is already displayed.");
                return;
            }

            LstFcs = 0;
            FormManager.Frm_Key_Dwn(Text1[index], keyCode, shift, ref Changes);
            if (IsShowingSecurity)
            {
                FormManager.UpdateSecurityIndicator(Text1[index]);
            }
            if (Changes != 0)
            {
                CmpCombo.Enabled = false;
            }
        }

        private void Text1_KeyPress(object eventSender, KeyPressEventArgs eventArgs)
        {
            int keyAscii = eventArgs.KeyChar;
            FormManager.Frm_Txt_Lng(ref Changes, ref keyAscii, Text1[Array.IndexOf(Text1, eventSender)]);
            if (Changes != 0)
            {
                CmpCombo.Enabled = false;
            }
            // The helper sets the code to 0 to reject a character. Otherwise the possibly changed
            // code is written back into KeyChar.
            if (keyAscii == 0)
            {
                eventArgs.Handled = true;
            }
            eventArgs.KeyChar = Convert.ToChar(keyAscii);
        }

        /// <summary>
        /// Handles leaving a text box: it runs the helper's leave logic, and for the job box it
        /// displays the typed job. When LstFcs is -1 focus went to a button, so everything is
        /// skipped once and the flag reset.
        /// </summary>
        private void Text1_Leave(object eventSender, EventArgs eventArgs)
        {
            if (LstFcs == -1)
            {
                LstFcs = 0;
                return;
            }

            if (LstFcs == 0)
            {
                int index = Array.IndexOf(Text1, eventSender);
                FormManager.Frm_Txt_Lfc(Text1[index]);

                // The leave logic only runs while this form is the active form, compared by
                // caption.
                if (Form.ActiveForm != null && Text1[index].FindForm().Text == Form.ActiveForm.Text)
                {
                    if (index == 0 && Text1[0].Text != "")
                    {
                        decimal recordNumber = MBString.Str_Num_Val(Text1[0].Text);
                        using (Connection connection = DatabaseConnection.singleton.Database.CreateConnection())
                        {
                            // Typing a job number and leaving the box displays that job.
                            Dsp_Rcd(connection, recordNumber);
                        }
                    }
                }
            }
        }

        private void Text2_TextChanged(object eventSender, EventArgs eventArgs)
        {
            // Keeps the grid cell in step with the cell editor while it is typed into.
            GridManager.Grd_Tbc(Grid1, Text2);
        }

        private void Text2_Enter(object eventSender, EventArgs eventArgs)
        {
            GridManager.Grd_Fcs(Grid1, Text2);
        }

        private void Text2_KeyDown(object eventSender, KeyEventArgs eventArgs)
        {
            int keyCode = (int)eventArgs.KeyCode;
            GridManager.Grt_Dwn(Grid1, Text2, keyCode, ref Changes);
            if (Changes != 0)
            {
                CmpCombo.Enabled = false;
            }
        }

        private void Text2_KeyPress(object eventSender, KeyPressEventArgs eventArgs)
        {
            // A database connection is opened for each keystroke because the grid key helper takes
            // one.
            using (Connection connection = DatabaseConnection.singleton.Database.CreateConnection())
            {
                int keyAscii = eventArgs.KeyChar;
                GridManager.Grd_Prt(connection, Grid1, Text2, ref Changes, ref keyAscii);
                if (Changes != 0)
                {
                    CmpCombo.Enabled = false;
                }
                if (keyAscii == 0)
                {
                    eventArgs.Handled = true;
                }
                eventArgs.KeyChar = Convert.ToChar(keyAscii);
            }
        }

        private void Text2_Leave(object eventSender, EventArgs eventArgs)
        {
            // The leave-cell logic runs only while this form is still the active one, compared by
            // caption; the editor is hidden in every case.
            if (Form.ActiveForm != null && this.Text == Form.ActiveForm.Text)
            {
                Grid1_LeaveCell(Grid1, eventArgs);
            }
            GridManager.Grt_Lfc(Text2, Grid1, Btn_Gtx[1]);
            Text2.Visible = false;
        }
        #endregion

        #region Notes and user defined values
        /// <summary>
        /// Puts the remembered notes and user defined values back on the rows with the same cost code
        /// </summary>
        private void Update_UserDef_Notes(decimal[] curCstCde, string[] strNotesUserDef)
        {
            // For each grid row, the saved arrays are searched for the row's cost code. When
            // Sch_Num_Cur returns a positive index, the saved "notes\tuserdef" text is split at
            // the first tab: the returned piece goes to column 12 and what is left in notes to
            // column 13.
            int upperBound = curCstCde.GetUpperBound(0);

            for (int row = 1; row <= Grid1.Rows - 1; row++)
            {
                decimal costCode = MBString.Str_Num_Val(Grid1.get_TextMatrix(row, 1));
                int found = MBNumber.Sch_Num_Cur(1, curCstCde, costCode, upperBound);
                if (found > 0)
                {
                    string notes = strNotesUserDef[found];
                    Grid1.set_TextMatrix(row, 12, MBString.Str_Nxt_Str(1, ref notes, "\t"));
                    Grid1.set_TextMatrix(row, 13, notes);
                }
            }
        }

        /// <summary>
        /// Remembers the cost code, notes and user defined value of each grid row
        /// </summary>
        private void Build_Search_Replace_Arrays(int intLstRow, decimal[] curCstCde, string[] strNotesUserDef)
        {
            // Saved as "notes\tuserdef" per row, the form Update_UserDef_Notes splits.
            for (int row = 1; row <= intLstRow; row++)
            {
                curCstCde[row] = MBString.Str_Num_Val(Grid1.get_TextMatrix(row, 1));
                strNotesUserDef[row] = Grid1.get_TextMatrix(row, 12) + "\t" + Grid1.get_TextMatrix(row, 13);
            }
        }

        /// <summary>
        /// Checks whether any grid row has notes or a user defined value
        /// </summary>
        private bool Has_Notes_Or_UserDef(int intLstRow)
        {
            // Stops at the first row with text in column 12 or 13.
            bool hasNotes = false;
            for (int row = 1; row <= intLstRow; row++)
            {
                if (Grid1.get_TextMatrix(row, 12).Length > 0 || Grid1.get_TextMatrix(row, 13).Length > 0)
                {
                    hasNotes = true;
                    break;
                }
            }
            return hasNotes;
        }
        #endregion

        /// <summary>
        /// Once the form is loaded this shown event fires
        /// </summary>
        /// <param name="sender">The form</param>
        /// <param name="e">The DrillDown arguments if any</param>
        private void Frm6_8_3_Shown(object sender, EventArgs e)
        {
            // Make sure the title and controls are formatted for the actual size of the form
            CompressTheForm();
            // Rebuilds the title for the shown size, then displays the drill-down job when
            // GlobalConstants.DlgDrl holds a positive number.
            this.Text = FormManager.GetDynamicWindowTitle(formBasicCaption, this.Width, this.Font, this.ControlBox, this.MinimizeBox, this.MaximizeBox);

            if (MBString.Str_Num_Val(GlobalConstants.DlgDrl) > 0)
            {
                using (Connection connection = DatabaseConnection.singleton.Database.CreateConnection())
                {
                    Dsp_Rcd(connection, MBString.Str_Num_Val(GlobalConstants.DlgDrl));
                }
                // The drill-down number is cleared so it is used only once.
                GlobalConstants.DlgDrl = "";
            }

            //Hard refresh the form in regard compressing for those drilled from another form.
            CompressTheForm();
        }

        /// <summary>
        /// Process the user key events, looking for functions like tab, return, f7, etc. When these keys are found
        /// they will be short circuited and handled by the form to meet MB/CS standards. When control of these functions
        /// is found to be neccessary we kill the default behavior.
        /// </summary>
        /// <param name="sender">The Frm6_8_3</param>
        /// <param name="eventArgs">User KeyDown arguments</param>
        private void Frm6_8_3_KeyDown(object sender, KeyEventArgs eventArgs)
        {

            // Space is checked with code 32 and no message; when not blocked, the key goes to the
            // shared hot-key processor for the toolbar.
            if (eventArgs.KeyCode == Keys.Space)
            {
                eventArgs.Handled = BlockKeyEntry(sender, 32, false);
            }

            if (!eventArgs.Handled)
            {
                //Hooks up the keyboard shortcuts.
                ZalriRix.MasterBuilder.UIManagement.FormManager.DataControlHotKeyProcessor(this, this.mbToolBar1, eventArgs, ref isDisplayingRecord);

            }
        }

        /// <summary>
        /// Trigger on the change of state or visibility of the AlertNote control
        /// </summary>
        /// <param name="sender">The AlertNote control</param>
        /// <param name="e">Any event arguments</param>
        private void ImportantNotes_VisibleChanged(object sender, EventArgs e)
        {
            // Focus moves on only when the note had focus at the moment it was hidden, so it is
            // not left on a hidden control.
            if (!ImportantNotes.Visible && focusOnImportantNotes)
            {
                ZalriRix.MasterBuilder.UIManagement.FormManager.Frm_Nxt_Tab(this);
            }
        }

        /// <summary>
        /// Display the important notes to the user in the floating window
        /// </summary>
        private void DisplayImportantNote(string existingNotes = "")
        {
            // An empty notes box hides the popup. Otherwise GetImportantNotes compares the current
            // notes with existingNotes, and a non-empty result is shown while an empty one hides
            // the popup.
            if (string.IsNullOrEmpty(Text1[33].Text))
            {
                ImportantNotes.Visible = false;
                return;
            }
            else
            {
                string importantNote = MBString.GetImportantNotes(Text1[33].Text, existingNotes);

                if (!string.IsNullOrEmpty(importantNote))
                {
                    ImportantNotes.SetText(importantNote);
                }
                else
                {
                    ImportantNotes.Visible = false;
                }
            }
        }

     
        protected override bool ProcessCmdKey(ref System.Windows.Forms.Message msg, Keys keyData)
        {
            // Recorded before the note is hidden below, so VisibleChanged still knows whether it
            // had focus.
            focusOnImportantNotes = this.ActiveControl == ImportantNotes;

            if(ImportantNotes.Visible)
            {
                // While the note is visible, Enter and Escape only hide it; returning true keeps
                // the key away from the rest of the form.
                if(keyData == Keys.Return || keyData == Keys.Escape)
                {
                    ImportantNotes.Visible = false;
                    return true;
                }
            }

            return base.ProcessCmdKey(ref msg, keyData);
        }
        private void Mnu_ViewRecordHistory_Click(object sender, EventArgs e)
        {
            // Collects the full audit history of the untcmp header plus every child table filtered
            // by job and phase, and shows it in one sortable list.
            decimal recordNumber = MBString.Str_Num_Val(Text1[0].Text);
            var criteria = GetCriteria();
            var header = RecordHistory.GetCompleteHistoryForRecord("untcmp", recordNumber);
            var childTables = DataDefs.GetChildTables("untcmp");
            foreach(var childTable in childTables)
            {
                header.AddRange(RecordHistory.GetCompleteHistoryForRecord(childTable, criteria));
            }

            RecordHistory.DisplayRecordHistory(new SortableBindingList<AuditRecord>(header), "History for Units to Complete " + Text1[0].Text + ", Phase " + CmpCombo.Text, this);
        }
        
        private void Mnu_ViewFieldHistory_Click(object sender, EventArgs e)
        {

           // CheckOnClick has already toggled Checked. Turning field history on while security is
           // shown first turns security off, so only one mode is active.
           if(Mnu_ViewFieldHistory.Checked && IsShowingSecurity)
            {
                Mnu_ViewSecurity.PerformClick();
            }
            IsShowingFieldHistory = Mnu_ViewFieldHistory.Checked;
            SetFieldHistoryIndicators();
        }

        private void SetFieldHistoryIndicators()
        {
            // Turning the mode on loads header changes for the job and grid changes for uncpln
            // keyed by cost code, and flags the changed controls and cells. The time returned for
            // the header, plus one minute, is passed to the grid query. Turning it off clears the
            // grid list and the indicators.
            Grid1.Redraw = false;

            if (IsShowingFieldHistory)
            {
                var criteria = GetCriteria();
                DateTime headerChanged;
                headerHistories = RecordHistory.GetFieldChangesForRecord("untcmp", MBString.Str_Num_Val(Text1[0].Text), out headerChanged);
                string key = "cstcde";
                this.gridHistories = RecordHistory.GetGridChangesForChildRecordsByKey("uncpln", criteria, key, headerChanged.AddMinutes(1));

                FormManager.SetHistoryFlagForControls(this, headerHistories, Grid1, gridHistories, "uncpln.cstcde");
            }
            else
            {
                gridHistories = new List<FieldChange>();
                FormManager.ClearHistoryIndicatorsForControls(this);
            }
            Grid1.Redraw = true;
        }

        private void Frm6_8_3_KeyPress(object sender, KeyPressEventArgs eventArgs)
        {
            // Typed characters are checked with code 0 and a message, so typing in a viewing mode
            // offers to leave that mode.
            eventArgs.Handled = BlockKeyEntry(sender, (int)Keys.None, true);

        }

        /// <summary>
        /// Returns true when the key must be blocked because field history or security is being
        /// viewed and focus is not in the job box. With showMessage set, the user may leave the
        /// mode; PerformClick toggles the checkable menu item and runs its handler.
        /// </summary>
        private bool BlockKeyEntry(object sender, int KeyAscii, bool showMessage)
        {
            if (IsShowingFieldHistory && this.ActiveControl != Text1[0] && KeyAscii != 123) // 123 == "{" - all key case
            {
                if (showMessage && MBMessageBox.mbMsgBox(RecordHistory.InViewHistoryModeReminderMessageText, MSG_YES_NO) == MSG_RESPONSE_YES)
                {
                    Mnu_ViewFieldHistory.PerformClick();
                }
                return true;
            }
            if (IsShowingSecurity && this.ActiveControl != Text1[0] && KeyAscii != 118) // must have control focus on text1[00] or type the F7 key to see the opposite security setting
            {
                if (showMessage && MBMessageBox.mbMsgBox("Reminder: Entry cannot be done while viewing security.\n\nDo you want to exit this mode and return to normal entry mode?",
                    MSG_YES_NO) == MSG_RESPONSE_YES)
                {
                    Mnu_ViewSecurity.PerformClick();
                }

                return true;
            }

            return false;
        }

        private Dictionary<string, string> GetCriteria()
        {
            // Builds the recnum and phsnum criteria used by the history queries from the numbers
            // in the job box and the phase combo.
            decimal headerRecordNumber = MBString.Str_Num_Val(this.Text1[0].Text);
            decimal phaseNumber = MBString.Str_Num_Val(this.CmpCombo.Text);
            var criteria = new Dictionary<string, string>();
            criteria.Add("recnum", headerRecordNumber.ToString());
            criteria.Add("phsnum", phaseNumber.ToString());
            return criteria;
        }

        #region ContextMenus
        /// <summary>
        /// Adds event handler for all of the menu items, so that we can handle the F7 processing
        /// </summary>
        /// <param name="menuItem">The parent menu</param>
        private void AddMenuItemHandlers(ToolStripMenuItem menuItem)
        {
            // Walks the menu tree recursively: separators are skipped, items with submenus are
            // descended into, and only leaf items with a Tag attach the F7 handler to their parent
            // drop-down.
            for (int i = 0; i < menuItem.DropDownItems.Count; ++i)
            {
                if (!(menuItem.DropDownItems[i] is ToolStripSeparator) && menuItem.DropDownItems[i] is ToolStripMenuItem)
                {
                    if (((ToolStripMenuItem)menuItem.DropDownItems[i]).DropDownItems.Count > 0)
                    {
                        AddMenuItemHandlers((ToolStripMenuItem)menuItem.DropDownItems[i]);
                    }
                    else
                    {
                        // The handler is attached to the parent drop-down once, however many tagged
                        // leaf items it holds. RemoveMenuItemHandlers walks the same way to remove it.
                        if (menuItem.DropDownItems[i].Tag != null)
                        {
                            menuItem.DropDown.KeyDown -= new KeyEventHandler(DropDownItem_KeyDown);
                            menuItem.DropDown.KeyDown += new KeyEventHandler(DropDownItem_KeyDown);
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Removes the event handler from all of the menu items that was added for the F7 processing
        /// </summary>
        /// <param name="menuItem">The parent menu</param>
        private void RemoveMenuItemHandlers(ToolStripMenuItem menuItem)
        {
            // Mirrors AddMenuItemHandlers so each drop-down that got the handler loses it again.
            for (int i = 0; i < menuItem.DropDownItems.Count; ++i)
            {
                if (!(menuItem.DropDownItems[i] is ToolStripSeparator) && menuItem.DropDownItems[i] is ToolStripMenuItem)
                {
                    if (((ToolStripMenuItem)menuItem.DropDownItems[i]).DropDownItems.Count > 0)
                    {
                        RemoveMenuItemHandlers((ToolStripMenuItem)menuItem.DropDownItems[i]);
                    }
                    else
                    {
                        if (menuItem.DropDownItems[i].Tag != null)
                            menuItem.DropDown.KeyDown -= new KeyEventHandler(DropDownItem_KeyDown);
                    }
                }
            }
        }

        /// <summary>
        /// Manages the process of F7 key being clicked in the drop down menu options.
        /// </summary>
        /// <param name="sender">The drop down menu</param>
        /// <param name="e">The key event arguments</param>
        private void DropDownItem_KeyDown(object sender, KeyEventArgs e)
        {
            // Only F7 is handled: it changes the security setting of the drop-down's option and
            // refreshes its indicator while security is shown.
            if (e.KeyCode != Keys.F7) return;
            ToolStripDropDownMenu menu = (ToolStripDropDownMenu)sender;
            FormManager.SetOptionSecurity(menu);
            if (IsShowingSecurity)
            {
                FormManager.UpdateSecurityIndicatorForMenuItem(this, menu);
            }
        }

        /// <summary>
        /// Manages entry and exit for when we are viewing security
        /// </summary>
        /// <param name="sender">The Mnu_ViewSecurity toolstrip item</param>
        /// <param name="eventArgs">event arguments</param>
        private void Mnu_ViewSecurity_Click(object sender, EventArgs eventArgs)
        {
            // Manage entry and exit from view security
            if (Mnu_ViewSecurity.Checked)
            {
                // Security and field-history views are exclusive, so an active history view is
                // turned off through its menu item first.
                if(IsShowingFieldHistory)
                {
                    Mnu_ViewFieldHistory.PerformClick();
                }
                IsShowingSecurity = true;
                FormManager.SetSecurityIndicators(this, MainMenu1);
            }
            else
            {
                IsShowingSecurity = false; // set the state really fast to light the lamp.
                // Leaving security view clears the indicators on controls and menus alike.
                FormManager.ClearSecurityIndicators(this, MainMenu1);
            }
        }
        #endregion
    }
}
