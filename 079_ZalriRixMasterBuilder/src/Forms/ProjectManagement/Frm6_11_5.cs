/*
 * Runs the plan-record entry window. Header text boxes bind to the plnrcd table, Grid1 holds the
 * pnrcln line rows, and a distribution list for plnrcv is edited in a separate grid form and
 * cached as a string until saved. Dsp_Rcd loads a record, New_Rcd clears the form, and
 * Mnu_Save_Click validates and then writes the header, lines, distribution, attachments and custom
 * fields in one transaction. The dirty state lives in Changes plus _udfMan.Changes, and
 * IsRecordChanged combines them. Navigation, print, exit and mode switches consult it before
 * discarding anything. The View menu toggles field-history and security modes, which block entry,
 * and a docked custom-fields window is kept beside the form, with WndProc replaying clicks that
 * would otherwise be spent activating it.
 */
using ZalriRix.DateUtilities;
using ZalriRix.DataAccess;
using ZalriRix.HelpViewer;
using ZalriRix.LicensingHelper;
using ZalriRix.BusinessLogic;
using ZalriRix.MasterBuilder.AppInit;
using ZalriRix.MasterBuilder.Data;
using ZalriRix.MasterBuilder.Forms.Common;
using ZalriRix.MasterBuilder.Properties;
using ZalriRix.MasterBuilder.UIManagement;
using ZalriRix.MasterBuilder.UserMessages;
using ZalriRix.Messaging;
using ZalriRix.StringUtilities;
using Sage.Diagnostics;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Data.Common;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using NorveTor.SQL;
using NorveTor.SQL.Exceptions;
using ZalriRix.MasterBuilder.CodePort.Controls;

namespace ZalriRix.MasterBuilder.Forms.ProjectManagement
{
	internal class Frm6_11_5 : ZalriRix.MasterBuilder.CodePort.Controls.VbxForm
	{
        #region Public Declarations

        /// <summary>
        /// Design widths are scaled by GlobalConstants.dpiFactor so CompressTheForm can compare
        /// them with the live pixel width. With a factor of 1 the form is designed at 720 pixels,
        /// the paired text boxes at 200, and the second column starts 155 pixels to the right of
        /// the first column's boxes.
        /// </summary>
        int formDesignWidth = (int)(720 * GlobalConstants.dpiFactor);
        int textBoxDesignWidth = (int)(200 * GlobalConstants.dpiFactor);
        int spaceBeforeColumnTwo = (int)(155 * GlobalConstants.dpiFactor);

        /// <summary>
        /// Control arrays let one handler serve several controls; handlers recover the index with
        /// Array.IndexOf(array, sender). Only the slots assigned by the Initialize* methods hold
        /// controls. Text1 has 34 slots with 13 filled, and Check1[0], Btn_View[0] and Btn_Gtx[0]
        /// stay null, so code may only index filled slots.
        /// </summary>
        public VbxPictureBox[] Btn_Find = new VbxPictureBox[1];
        public Button[] Btn_Gtx = new Button[2];
        public Button[] Btn_Sht = new Button[1];
        public Button[] Btn_View = new Button[2];
        public Button[] Btn_Wnd = new Button[1];
        public VbxCheckBox[] Check1 = new VbxCheckBox[3];
        public ToolStripItem[] Mnu_Pop = new ToolStripItem[1];
        public VbxTextBox[] Text1 = new VbxTextBox[34];

        #endregion

        #region Private Definitions

        /// <summary>
        /// WndProc uses this to replay a left click. With no MOUSEEVENTF_MOVE flag, Windows ignores
        /// dx and dy, so the click lands wherever the cursor already is.
        /// </summary>
        [DllImport("user32.dll")]
        public static extern void mouse_event(uint dwFlags, uint dx, uint dy, uint cButtons, uint dwExtraInfo);

        /// <summary>
        /// Only LEFTDOWN and LEFTUP are combined in WndProc. The two window-message constants are
        /// compared against m.Msg and against the whole WParam value there.
        /// </summary>
        const int MOUSEEVENTF_LEFTDOWN = 0x02;
        const int MOUSEEVENTF_LEFTUP = 0x04;
        const int MOUSEEVENTF_RIGHTDOWN = 0x08;
        const int MOUSEEVENTF_RIGHTUP = 0x10;
        const int WM_PARENTNOTIFY = 528;
        const int WM_LBUTTONDOWN = 0x201;

        /// <summary>
        /// Tracks the attachments of the record on screen. Its owner is refreshed from the job,
        /// record number and plan number whenever these change: in Dsp_Rcd, Paste, Template and
        /// Attachments. It is saved inside the save transaction and its attachments are deleted
        /// inside the delete transaction.
        /// </summary>
        private ZalriRix.MasterBuilder.UIManagement.DropManager _dropMan = new ZalriRix.MasterBuilder.UIManagement.DropManager();
        /// <summary>
        /// Becomes "plnrcd" in MyOnLoad and stays empty until then. Anything that builds SQL,
        /// lookups or custom-field queries from it must run after load.
        /// </summary>
        private string ThsFle = string.Empty;
        /// <summary>
        /// Passed by ref into Dbs_Dsp_Rcd, Dbs_Sav_Frm and Frm_Lst_Rcd, and read by Dbs_Prv_Rcd and
        /// Dbs_Nxt_Rcd, so Previous, Next and Recall move relative to whatever those calls stored
        /// last.
        /// </summary>
        private string LstRcd = string.Empty;
         private string QryFil = string.Empty;
        /// <summary>
        /// Snapshot of the form's text taken by Frm_Cpy_Txt on Copy and again on Delete, and
        /// replayed into the form by Paste.
        /// </summary>
        private string CpyTxt = string.Empty;
        /// <summary>
        /// Distribution list returned as a string from the grid form through
        /// GlobalConstants.DlgRtn. RcvGrdChg becomes -1 once that form reports a change. Both are
        /// reset by Dsp_Rcd and New_Rcd, so unsaved distribution edits go away when another record
        /// is shown.
        /// </summary>
        private string RcvGrd = string.Empty;
        /// <summary>
        /// Shared by ref with the GridManager mouse-down handlers and read back by Grd_Pop_Fcs
        /// after a pop-up command to decide where focus returns.
        /// </summary>
        private bool TextPop;
        /// <summary>
        /// Becomes -1 while the pointer is on a toolbar, shortcut or lookup button, or pressed on
        /// the find marker. Text1_Leave then skips its leave processing once and puts it back to 0,
        /// so moving to a button does not run field validation or record loading.
        /// </summary>
        private int LstFcs;
        /// <summary>
        /// -1 marks unsaved edits and 0 marks none. It is passed by ref into most FormManager and
        /// GridManager calls, which can set it, and IsRecordChanged ORs it with _udfMan.Changes.
        /// </summary>
        private int Changes;
        private ContextMenuStrip popup = new ContextMenuStrip();
        private string formBasicCaption = string.Empty;
        private decimal PrvRcd;
        /// <summary>
        /// Lock Edit state as loaded: (int)CheckState gives 0 for unchecked and 1 for checked.
        /// New_Rcd sets it to 0, and Mnu_Save_Click refuses to save an existing record only when
        /// this snapshot is 1 and the box is still checked.
        /// </summary>
        private int LckEdt;
        private int RcvGrdChg;
        /// <summary>
        /// Permission value copied from GlobalConstants.PmSave at load and handed to
        /// MessageStrings.Sec_Msg at the start of every save.
        /// </summary>
        private int FrmSave;
        /// <summary>
        /// Change lists for header fields and grid cells, filled by SetFieldHistoryIndicators and
        /// read by the F12 handlers. Both are replaced with empty lists when Dsp_Rcd's zero branch
        /// runs, and New_Rcd replaces the header list.
        /// </summary>
        private List<FieldChange> headerHistories = new List<FieldChange>();
        private List<FieldChange> gridHistories = new List<FieldChange>();
        /// <summary>
        /// _udfMan holds the custom-field values of the record on screen. _copyUDMan is the
        /// detached copy that Copy builds and Paste reads, so edits made after copying do not
        /// change what is pasted.
        /// </summary>
        private UDFManager _udfMan = new UDFManager();
        private UDFManager _copyUDMan = new UDFManager();
        private bool mblnHasFormDeleteRights;
        bool focusOnImportantNotes = false;
        /// <summary>
        /// Docked custom-fields window. It starts as an unshown instance, so the Visible checks
        /// keep it out of use until ShowCustomFieldsScreen replaces it. Resize sets it to null when
        /// the form is maximized, so every use checks for null first.
        /// </summary>
        private UserDefinedFields customFields = new UserDefinedFields();
        /// <summary>
        /// Passed by ref to GridManager's sort and pop-up button calls. Dsp_Rcd and New_Rcd clear
        /// it, and turning on field history while it is set asks to reload the lines in their saved
        /// order.
        /// </summary>
        private bool sortedEditableGridWithLineNum = false;
        /// <summary>
        /// Cleared at the start of every save and set only when a record with no number yet is
        /// saved. Print and Save And Print then use it to print the record that was just created.
        /// </summary>
        private decimal lastNewRecordNumber;
        /// <summary>
        /// Guards MyOnLoad so that BackgroundLoad and the Load event together initialise the form
        /// only once.
        /// </summary>
        private bool OnLoadRan = false;
        /// <summary>
        /// Passed by ref to FormManager.DataControlHotKeyProcessor, which alone reads and writes it
        /// here.
        /// </summary>
        private bool isDisplayingRecord = false;
        #endregion

        #region Public Properties
        /// <summary>
        /// Backing store for DefInstance. m_InitializingDefInstance is true only while the getter
        /// constructs a new instance, so that the constructor can claim that instance as the
        /// default.
        /// </summary>
        private static Frm6_11_5 m_vb6FormDefInstance;
        private static bool m_InitializingDefInstance;
        /// <summary>
        /// Lazy shared instance. A new form is created when none exists or the previous one was
        /// disposed, so callers get a live window after the old one closes. The setter replaces it
        /// outright.
        /// </summary>
        public static Frm6_11_5 DefInstance
        {
            get
            {
                if (m_vb6FormDefInstance == null || m_vb6FormDefInstance.IsDisposed)
                {
                    m_InitializingDefInstance = true;
                    m_vb6FormDefInstance = new Frm6_11_5();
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
        #endregion
        #region Public subs

        /// <summary>
        /// Any instance created while no default exists becomes the default only when it is built
        /// through the DefInstance getter, or when this class declares the assembly's entry point.
        /// Other instances stay independent.
        /// </summary>
        public Frm6_11_5()
            : base()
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
                        // EntryPoint is null in an assembly without one. The resulting exception
                        // is caught and logged, and the instance is not made the default.
                        if (System.Reflection.Assembly.GetExecutingAssembly().EntryPoint.DeclaringType == this.GetType())
                        {
                            m_vb6FormDefInstance = this;
                        }
                    }
                    catch (Exception ex)
                    {
                        Log.Exception(ex, "", "");
                    }
                }
            }
            // InitializeComponent must run first because the Initialize* array fillers copy the
            // designer fields it creates into the control arrays.
            InitializeComponent();
            InitializeMnu_Pop();
            InitializeBtn_Find();
            InitializeBtn_View();
            InitializeBtn_Gtx();
            InitializeCheck1();
            InitializeBtn_Wnd();
            InitializeBtn_Sht();
            InitializeText1();
        }

        /// <summary>
        /// Shows record RcdNum. Dbs_Dsp_Rcd fills the bound controls, and its return value picks
        /// the branch: -1 loads attachments, custom fields, line rows and menu state; 0 clears
        /// histories and custom-field links; any other value resets the form to a new record. Every
        /// branch then drops the cached distribution list and repositions the grid lookup button.
        /// </summary>
        private void Dsp_Rcd(Connection connection, decimal RcdNum)
        {
            string ColFields = string.Empty;
            int GrdCnt = 0;
            string Qry = string.Empty;
            string Fields = string.Empty;
            int x = -1;
            // PrvRcd, LstRcd and Changes are updated by ref, so after this call they describe the
            // record just read.
            int y = DBFunctions.Dbs_Dsp_Rcd(connection, ref this.PrvRcd, ref this.LstRcd, ref this.Changes, -1, this.ThsFle, RcdNum, this, ColFields, ref x);

            if (y == -1)
            {
                _dropMan.ClearAll();
                // Owner keys come from the controls Dbs_Dsp_Rcd just filled: job in Text1[3],
                // record in Text1[0] and plan number in Text1[1].
                _dropMan.UpdateParentOwner(MBString.Str_Num_Val(Text1[3].Text), MBString.Str_Num_Val(Text1[0].Text), Text1[1].Text.Trim());
                _udfMan.ClearAll();
                _udfMan.Populate(ThsFle, RcdNum);
                _udfMan.ParentRecordExists = true;

                if (_udfMan.IsBoltedEntryScreen && _udfMan.UDFData.Count > 0)
                {
                    ShowCustomFieldsScreen(true, false);
                }
                // Line number comes first so the grid query orders by it. Replace collapses the
                // double comma produced when the Tag itself starts with a comma: ",pnrcln.a"
                // yields "pnrcln.linnum,,pnrcln.a" before the fix.
                Fields = "pnrcln.linnum," + Grid1.Tag.ToString();
                Fields = Fields.Replace(",,", ",");
                Qry = "Select " + Fields + " from pnrcln where recnum = " + RcdNum.ToString() + " order by pnrcln.linnum";
                GrdCnt = DBFunctions.ReadGrid(connection, Qry, Fields, Grid1, Text2);
                // Snapshot of Lock Edit as loaded; Save compares it with the live check box.
                LckEdt = (int)Check1[2].CheckState;
                // An existing record can be deleted but not pasted over or templated; New_Rcd
                // reverses all three.
                mbToolBar1.SetCommandButtonEnablement("btnCut", true);
                Mnu_Delete.Enabled = true;
                mbToolBar1.SetCommandButtonEnablement("btnPaste", false);
                Mnu_Paste.Enabled = false;
                Mnu_Template.Enabled = false;
                
                // Indicators are rebuilt after every load in field-history mode, because
                // headerHistories and gridHistories belong to the previously shown record.
                if (IsShowingFieldHistory)
                {
                    SetFieldHistoryIndicators();

                    if (_udfMan.IsBoltedEntryScreen && customFields != null && customFields.Visible)
                    {
                        customFields.SetFieldHistoryIndicators();
                    }
                }
                Mnu_ViewRecordHistory.Enabled = true;
                Mnu_ViewFieldHistory.Enabled = true;
                sortedEditableGridWithLineNum = false;
                DisplayImportantNote();
            }
            else if (y == 0)
            {
                // With no record shown, old history lists and notes are dropped, and the custom
                // fields are told no parent row exists, so they are saved as new along with the
                // header.
                headerHistories = new List<FieldChange>();
                gridHistories = new List<FieldChange>();
                ImportantNotes.Visible = false;
                RefreshCustomFields();
                _udfMan.ParentRecordExists = false;

                if (_udfMan.IsBoltedEntryScreen && customFields!=null && customFields.Visible)
                {
                    _udfMan.UpdateParentRecord(MBString.Str_Num_Val(Text1[0].Text));
                    ShowCustomFieldsScreen(true, false);
                }
            }
            else
            {
                // Changes is zeroed first, so the prompt inside New_Rcd reflects only pending
                // custom-field changes.
                Changes = 0;
                New_Rcd();
            }
            // Lets queued paint and input messages run before the distribution cache is cleared.
            // Queued clicks can run here too, which is why Btn_Dta_Click disables the navigation
            // strip around its call.
            Application.DoEvents();
            this.RcvGrd = "";
            this.RcvGrdChg = 0;
            GridManager.Grt_Mve_Pos(Btn_Gtx[1], Grid1, Text2, true);
        }

        /// <summary>
        /// Puts the record-number box into the toolbar's data control and adds Save And Print after
        /// Save and a custom-fields button before Attachments. It then wires every toolbar button
        /// to this form's handlers. It runs once from MyOnLoad; a second call would attach each
        /// handler twice.
        /// </summary>
        private void ConfigureToolBar()
        {
            this.Text1[0].TabIndex = 0;
            mbToolBar1.ShowDataControl(this.Text1[0]);
            mbToolBar1.AddCommandButton(MBToolBar.CommandButton.SaveAndPrint, "btnSave", MBToolBar.InsertRelation.InsertAfter, false);
            mbToolBar1.AddCommandButton(MBToolBar.CommandButton.UserDefinedFields, "btnAttachments", MBToolBar.InsertRelation.InsertBefore, false);

            // Only ToolStripButton items are wired. Data-control buttons navigate, and command
            // buttons dispatch by Name in Btn_Cmd_Click.
            foreach (ToolStripItem itm in mbToolBar1.toolStrip_DataControl.Items)
            {
                if (itm is ToolStripButton)
                {
                    itm.Click += this.Btn_Dta_Click;
                }
            }

            foreach (ToolStripItem itm in mbToolBar1.toolStrip_CommandButtons.Items)
            {
                if (itm is ToolStripButton)
                {
                    itm.Click += this.Btn_Cmd_Click;
                    itm.MouseEnter += this.Btn_Cmd_MouseEnter;
                    itm.MouseLeave += this.Btn_Cmd_MouseLeave;
                }
            }
        }

        #endregion
        #region Subs
        /// <summary>
        /// Dispatches a toolbar command by button Name to the matching menu handler, so toolbar and
        /// menu share one code path. Frm_Nxt_Tab runs first, even when the command is skipped.
        /// Names not listed do nothing.
        /// </summary>
        private void Btn_Cmd_Click(System.Object eventSender, System.EventArgs eventArgs)
        {
            FormManager.Frm_Nxt_Tab(this);

            // skipBtnCmd lets only one command through per window message while the docked
            // custom-fields window is in use. WndProc clears it after each message finishes.
            if (!skipBtnCmd)
            {
                ToolStripButton btn = (ToolStripButton)eventSender;
                switch (btn.Name)
                {
                    case "btnSave":
                        {
                            Mnu_Save_Click(this.Mnu_Save, eventArgs);
                            break;
                        }
                    case "btnSaveAndPrint":
                        {
                            Mnu_SavePrint_Click(this.Mnu_SavePrint, eventArgs);
                            break;
                        }
                    case "btnNew":
                        {
                            New_Rcd();
                            break;
                        }
                    case "btnRecall":
                        {
                            Mnu_Recall_Click(this.Mnu_Recall, eventArgs);
                            break;
                        }
                    case "btnFind":
                        {
                            Mnu_Find_Click(this.Mnu_Find, eventArgs);
                            break;
                        }
                    case "btnAttachments":
                        {
                            Mnu_Attachments_Click(this.Mnu_Attachments, eventArgs);
                            break;
                        }
                    case "btnCut":
                        {
                            Mnu_Delete_Click(this.Mnu_Delete, eventArgs);
                            break;
                        }
                    case "btnCopy":
                        {
                            Mnu_Copy_Click(this.Mnu_Copy, eventArgs);
                            break;
                        }
                    case "btnPaste":
                        {
                            Mnu_Paste_Click(this.Mnu_Paste, eventArgs);
                            break;
                        }
                    case "btnUserDefinedFields":
                        {
                            Mnu_UserDefinedFields_Click(this.Mnu_UserDefinedFields, eventArgs);
                            break;
                        }
                    case "btnNotes":
                        {
                            Mnu_Notes_Click(this.Mnu_Notes, eventArgs);
                            break;
                        }
                    case "btnPrint":
                        {
                            Mnu_Print_Click(this.Mnu_Print, eventArgs);
                            break;
                        }
                }

                // Set after a dispatch only in docked mode, so a click that WndProc replays into
                // the toolbar during the same message cannot run the command a second time.
                if (_udfMan.IsBoltedEntryScreen)
                {
                    skipBtnCmd = true;
                }
            }
        }

        /// <summary>
        /// Pointer over a command button: Text1_Leave will skip its leave work once. MouseLeave
        /// sets LstFcs back to 0 so normal leaving resumes.
        /// </summary>
        private void Btn_Cmd_MouseEnter(System.Object eventSender, System.EventArgs eventArgs)
        {
            this.LstFcs = -1;
        }

        private void Btn_Cmd_MouseLeave(System.Object eventSender, System.EventArgs eventArgs)
        {
            this.LstFcs = 0;
        }

        /// <summary>
        /// Navigates First, Previous, Lookup, Next or Last. Unsaved work is resolved first: Cancel
        /// stops, Yes saves and stops if the save left changes, and No discards and resets to a new
        /// record. The chosen record is shown only when the lookup returns a positive number.
        /// </summary>
        private void Btn_Dta_Click(System.Object eventSender, System.EventArgs eventArgs)
        {
            using (Connection connection = DatabaseConnection.singleton.Database.CreateConnection())
            {
                decimal dbsRecord = 0;

                switch ((DialogResult)FormManager.Frm_Ext_Msg(IsRecordChanged()))
                {
                    case DialogResult.Cancel:
                        {
                            return;
                        }
                    case DialogResult.Yes:
                        {
                            Mnu_Save_Click(Mnu_Save, eventArgs);
                            if (IsRecordChanged() != 0)
                            {
                                return;
                            }
                            break;
                        }
                    // Both flags are cleared before Mnu_New_Click, so New_Rcd's own prompt finds
                    // nothing to ask about.
                    case DialogResult.No:
                        {
                            this.Changes = 0;
                            this._udfMan.Changes = false;
                            Mnu_New_Click(Mnu_New, eventArgs);
                            break;
                        }
                }

                // Dsp_Rcd pumps messages with DoEvents; disabling the strip keeps a queued
                // navigation click from starting a second lookup mid-display.
                ControlEnabled(mbToolBar1.toolStrip_DataControl, false);

                switch (((ToolStripButton)eventSender).Name)
                {
                    case "btnFirst":
                        {
                            dbsRecord = DBFunctions.Dbs_Fst_Rcd(connection, this.ThsFle);
                            break;
                        }
                    case "btnPrevious":
                        {
                            dbsRecord = DBFunctions.Dbs_Prv_Rcd(connection, this.ThsFle, this.LstRcd);
                            break;
                        }
                    case "btnLookup":
                        {
                            dbsRecord = DBFunctions.Dbs_Wnd_Rcd(this.Text1[0], this.ThsFle);
                            break;
                        }
                    case "btnNext":
                        {
                            dbsRecord = DBFunctions.Dbs_Nxt_Rcd(connection, this.ThsFle, this.LstRcd);
                            break;
                        }
                    case "btnLast":
                        {
                            dbsRecord = DBFunctions.Dbs_Lst_Rcd(connection, this.ThsFle);
                            break;
                        }
                }

                // A result of 0 means no record was found, and the form keeps what it showed.
                // Field-history mode is turned off first, so Dsp_Rcd does not load indicators for
                // the new record.
                if (dbsRecord > 0)
                {
                    this.IsShowingFieldHistory = false;
                    Dsp_Rcd(connection, dbsRecord);
                }

                ControlEnabled(mbToolBar1.toolStrip_DataControl, true);

                // While the important-notes panel is up, focus stays with it.
                // ImportantNotes_VisibleChanged advances focus when the panel closes.
                if (!ImportantNotes.Visible)
                {
                    FormManager.Frm_Nxt_Tab(this);
                }
            }
        }

        /// <summary>
        /// Find marker click. Btn_Find has one slot, so the marker at index 0 acts on Text1[0].
        /// Nothing happens when that box is disabled. For a date-type field holding fewer than 10
        /// characters, the text is normalised first. An invalid date shows a message and keeps
        /// focus there. The search itself is triggered as an F9 keystroke.
        /// </summary>
        private void Btn_Find_Click(System.Object eventSender, System.EventArgs eventArgs)
        {
            if (Text1[Array.IndexOf(Btn_Find, eventSender)].Enabled)
            {
                // For example, "1/2/24" (6 characters) is passed through FormatDate, while a
                // 10-character value is taken as already formatted. An empty box is left alone.
                if (Text1[Array.IndexOf(Btn_Find, eventSender)].Text.Trim().Length < 10)
                {
                    if (MiddleMan.Dbs_Get_Prp_New(Text1[Array.IndexOf(Btn_Find, eventSender)].DataField).FldTyp.ToUpper() == "D")
                    {
                        if (Text1[Array.IndexOf(Btn_Find, eventSender)].Text.Length > 0)
                        {
                            string formatted = MBDate.FormatDate(Text1[Array.IndexOf(Btn_Find, eventSender)].Text);

                            if (formatted == string.Empty)
                            {
                                MBMessageBox.mbMsgBox("The date you entered is not a valid date.");
                                FormManager.Frm_Set_Fcs(Text1[Array.IndexOf(Btn_Find, eventSender)]);
                                return;
                            }
                            else
                            {
                                Text1[Array.IndexOf(Btn_Find, eventSender)].Text = formatted;
                            }
                        }
                    }
                }
                FormManager.Frm_Set_Fcs(Text1[Array.IndexOf(Btn_Find, eventSender)]);
                // Sends F9 to the box just focused, so the search runs through the same
                // Text1_KeyDown and Frm_Key_Dwn path as a typed F9.
                SendKeys.Send("{F9}");
            }
        }

        private void Btn_Find_MouseDown(System.Object eventSender, System.Windows.Forms.MouseEventArgs eventArgs)
        {
            this.LstFcs = -1;
        }

        /// <summary>
        /// Clears the shared WndSql before opening the grid lookup for the current cell; Changes is
        /// passed by ref so a picked value marks the record dirty.
        /// </summary>
        private void Btn_Gtx_Click(System.Object eventSender, System.EventArgs eventArgs)
        {
            GlobalConstants.WndSql = "";
            GridManager.Grd_Wnd(Grid1, Text2, ref Changes);
        }

        /// <summary>
        /// Button index 0 maps to Text1[0]. The phase and job field names plus "job" are passed so
        /// the shortcut can tie phases to their job, as Frm_Key_Dwn and Frm_Wnd_Clk also receive.
        /// </summary>
        private void Btn_Sht_Click(System.Object eventSender, System.EventArgs eventArgs)
        {
            FormManager.Frm_Sht_Clk(Text1[Array.IndexOf(Btn_Sht, eventSender)], ref Changes, ThsFle + ".phsnum", ThsFle + ".jobnum", "job");
        }

        private void Btn_Sht_MouseEnter(System.Object eventSender, System.EventArgs eventArgs)
        {
            this.LstFcs = -1;
        }

        private void Btn_Sht_MouseLeave(System.Object eventSender, System.EventArgs eventArgs)
        {
            this.LstFcs = 0;
        }

        /// <summary>
        /// Opens the distribution list for the record in a shared grid form. Input goes through
        /// GlobalConstants: column list, query, title, edit and save flags, current cached list and
        /// change flag. When the form reports a change, its returned string replaces RcvGrd and the
        /// record is marked dirty; Save writes it later. A button with a Tag is first checked by
        /// FormActionRestrictedSecurity, and a true result stops here.
        /// </summary>
        private void Btn_View_Click(System.Object eventSender, System.EventArgs eventArgs)
        {

            if (((Control)eventSender).Tag != null)
            {
                if (FormManager.FormActionRestrictedSecurity(((Control)eventSender).Tag.ToString()))
                {
                    return;
                }
            }

            // This column list must match the one Mnu_Save_Click passes to SaveGridFromString, or
            // saved distribution rows will not line up with their columns.
            GlobalConstants.DlgTag = "plnrcv.vendor,plnrcv.contct,plnrcv.numcpy,plnrcv.dtegiv,plnrcv.depamt,plnrcv.dtertn,plnrcv.usrdf1,plnrcv.ntetxt,plnrcv._idnum";
            GlobalConstants.DlgTxt = "Select " + GlobalConstants.DlgTag + " From plnrcv Where plnrcv.recnum = " + MBString.Str_Num_Val(Text1[0].Text).ToString() + " Order By plnrcv.linnum";
            GlobalConstants.DlgTtl = "Plan Distribution";
            GlobalConstants.DlgEdt = -1;
            GlobalConstants.DlgSav = 1;
            // The cached list is handed back, so edits made earlier but not yet saved reappear
            // instead of the database copy.
            GlobalConstants.DlgRtn = RcvGrd;
            GlobalConstants.ParentRecordNumberForGridForm = MBString.Str_Num_Val(Text1[0].Text);
            GlobalConstants.SavGrdStr = RcvGrdChg;

            FormManager.Frm_Shw_Frm(null, 1, "GridForm");

            // A nonzero SavGrdStr is the grid form's signal that it changed the list. It is zeroed
            // so the shared flag does not leak into the next caller.
            if (GlobalConstants.SavGrdStr != 0)
            {
                GlobalConstants.SavGrdStr = 0;
                Changes = -1;
                RcvGrdChg = -1;
                RcvGrd = GlobalConstants.DlgRtn;
            }
            Btn_View[Array.IndexOf(Btn_View, eventSender)].Enabled = false;
            Btn_View[Array.IndexOf(Btn_View, eventSender)].Enabled = true;
        }

        private void Btn_Wnd_Click(System.Object eventSender, System.EventArgs eventArgs)
        {
            FormManager.Frm_Wnd_Clk(Text1[Array.IndexOf(Btn_Wnd, eventSender)], ref Changes, ThsFle + ".phsnum", ThsFle + ".jobnum", "job");
        }

        private void Btn_Wnd_MouseEnter(System.Object eventSender, System.EventArgs eventArgs)
        {
            this.LstFcs = -1;
        }

        private void Btn_Wnd_MouseLeave(System.Object eventSender, System.EventArgs eventArgs)
        {
            this.LstFcs = 0;
        }

        /// <summary>
        /// Any check-box change marks the record dirty. CheckStateChanged also fires for changes
        /// made in code, such as Paste clearing Lock Edit, so those count as edits as well.
        /// </summary>
        private void Check1_Click(System.Object eventSender, System.EventArgs eventArgs)
        {
            Changes = -1;
        }

        private void Check1_CheckStateChanged(System.Object eventSender, System.EventArgs eventArgs)
        {
            Check1_Click(eventSender, eventArgs);
        }

        /// <summary>
        /// Focus on a check box goes through FormManager.Frm_Cmb_Gfc, the shared handler for
        /// entering such controls.
        /// </summary>
        private void Check1_Enter(System.Object eventSender, System.EventArgs eventArgs)
        {

            FormManager.Frm_Cmb_Gfc(Check1[Array.IndexOf(Check1, eventSender)]);
        }

        /// <summary>
        /// In field-history mode every key is swallowed; F12 on a box with recorded changes opens
        /// its history first. Otherwise Frm_Chk_Dwn handles the key, and in security mode the box's
        /// security indicator is refreshed after it.
        /// </summary>
        private void Check1_KeyDown(System.Object eventSender, System.Windows.Forms.KeyEventArgs eventArgs)
        {

            int KeyCode = (int)eventArgs.KeyCode;

            if (this.IsShowingFieldHistory)
            {
                VbxCheckBox chk = (VbxCheckBox)eventSender;

                if (chk.HasChangeHistory && eventArgs.KeyCode == Keys.F12)
                {
                    RecordHistory.ShowFieldHistory(headerHistories , chk.DataField, "Plan Record", Text1[0].Text, this);
                }

                eventArgs.Handled = true;
                return;
            }

            FormManager.Frm_Chk_Dwn(Check1[Array.IndexOf(Check1, eventSender)], KeyCode);

            if (IsShowingSecurity)
            {
                FormManager.UpdateSecurityIndicator(Check1[Array.IndexOf(Check1, eventSender)]);
            }
        }

        /// <summary>
        /// Frm_Cmb_Prs may rewrite or cancel the character. A result of 0 marks the key handled,
        /// and the possibly rewritten code is written back into KeyChar.
        /// </summary>
        private void Check1_KeyPress(System.Object eventSender, System.Windows.Forms.KeyPressEventArgs eventArgs)
        {

            int KeyAscii = eventArgs.KeyChar;

            FormManager.Frm_Cmb_Prs(ref KeyAscii);
            if (KeyAscii == 0)
            {
                eventArgs.Handled = true;
            }

            eventArgs.KeyChar = Convert.ToChar(KeyAscii);
        }

        /// <summary>
        /// GlobalConstants.SkipActivate at -1 is a one-shot skip: it is reset to 0 and this
        /// activation is ignored. Otherwise a custom-fields window flagged for redisplay is
        /// reopened, but only while the form is not maximized.
        /// </summary>
        private void Frm6_11_5_Activated(System.Object eventSender, System.EventArgs eventArgs)
        {

            if (GlobalConstants.SkipActivate == -1)
            {
                GlobalConstants.SkipActivate = 0;
                return;
            }

            if (this.WindowState != FormWindowState.Maximized && _udfMan.UDFData.Count > 0 && _udfMan.RedisplayCustomFieldEntry)
            {
                _udfMan.RedisplayCustomFieldEntry = false;
                ShowCustomFieldsScreen(false, true);
            }
        }

        /// <summary>
        /// Public entry to the load logic, so the form can be prepared before it is shown;
        /// OnLoadRan keeps the later Load event from repeating it.
        /// </summary>
        public void BackgroundLoad()
        {
            MyOnLoad();
        }
        /// <summary>
        /// One-time set-up. The table name is set before anything that needs it, the toolbar and
        /// shared form loader run, custom fields are populated and their docking mode read, and
        /// menu handlers and delete state are configured. Changes is cleared at the end, so values
        /// filled during load do not count as edits. Redraw is off meanwhile to avoid repainting
        /// the grid step by step.
        /// </summary>
        private void MyOnLoad()
        {
            if(OnLoadRan)
            {
                return;
            }
            OnLoadRan = true;
            this.Grid1.Redraw = false;
            this.ThsFle = "plnrcd";
            formBasicCaption = this.Text;
            ConfigureToolBar();
            FormManager.Frm_Frm_Lod(ref Changes, ThsFle, this);
            this._udfMan.Populate(ThsFle, MBString.Str_Num_Val(Text1[0].Text));
            FormManager.SetUDFDefaults(this._udfMan);
            this._udfMan.IsBoltedEntryScreen = FormManager.IsDockingCustomFieldEntryScreen(this._udfMan.UDFTable);
            ImportantNotes.SetFonts();

            this.FrmSave = GlobalConstants.PmSave;
            this.mblnHasFormDeleteRights = GlobalConstants.gblnHasDeleteRights;

            // Supervisors keep the View menu, with history disabled until Dsp_Rcd shows a record.
            // Other users lose the whole View menu, including Security.
            if (Security.IsUserSupervisor(GlobalConstants.CurUsr))
            {
                Mnu_ViewRecordHistory.Enabled = false;
                Mnu_ViewFieldHistory.Enabled = false;
            }
            else
            {
                MainMenu1.Items.RemoveByKey("Mnu_View");
            }

            // Runs after the View menu may have been removed, so its items get no F7 handlers for
            // non-supervisors.
            foreach (ToolStripMenuItem topItem in MainMenu1.Items)
            {
                AddMenuItemHandlers(topItem);
            }

            mbToolBar1.SetCommandButtonEnablement("btnCut", false);
            Mnu_Delete.Enabled = false;

            this.Grid1.Redraw = true;
            this.Changes = 0;
            StatusBar1.Items[1].Text = string.Empty;

            this.WindowState = FormManager.GetDefaultWindowState(this);
        }

        private void Frm6_11_5_Load(System.Object eventSender, System.EventArgs eventArgs)
        {
            MyOnLoad();
        }

        /// <summary>
        /// Only user, Windows-shutdown and Task Manager closes ask about unsaved work; other close
        /// reasons close without asking. Cancel keeps the form open. Yes saves and keeps the form
        /// open if changes remain. Any other answer closes and drops the edits.
        /// </summary>
        private void Frm6_11_5_FormClosing(System.Object eventSender, System.Windows.Forms.FormClosingEventArgs eventArgs)
        {

            CloseReason UnloadMode = eventArgs.CloseReason;

            switch (UnloadMode)
            {
                case CloseReason.WindowsShutDown:
                case CloseReason.UserClosing:
                case CloseReason.TaskManagerClosing:
                    {
                        switch ((DialogResult)FormManager.Frm_Ext_Msg(IsRecordChanged()))
                        {
                            case DialogResult.Cancel:
                                {
                                    eventArgs.Cancel = true;
                                    return;
                                }
                            case DialogResult.Yes:
                                {
                                    Mnu_Save_Click(Mnu_Save, eventArgs);
                                    if (IsRecordChanged() != 0)
                                    {
                                        eventArgs.Cancel = true;
                                        return;
                                    }
                                    break;
                                }
                        }
                        break;
                    }
            }

        }

        /// <summary>
        /// Repositions the grid editor with redraw off, logging rather than raising any error. It
        /// then narrows the header boxes, follows maximize state for the docked custom-fields
        /// window, and recomputes the title for the new width.
        /// </summary>
        private void Frm6_11_5_Resize(System.Object eventSender, System.EventArgs eventArgs)
        {
            this.Grid1.Redraw = false;

            try
            {
                GridManager.Grd_Scrl(Grid1, Btn_Gtx[1], Text2);
            }
            catch (Exception ex)
            {
                Log.Exception(ex, "", "");
            }

            this.Grid1.Redraw = true;

            CompressTheForm();

            _udfMan.IsParentMaximized = (WindowState == FormWindowState.Maximized);
            
            if (_udfMan.IsBoltedEntryScreen)
            {
                // Maximizing closes the docked window and records that it is no longer docked.
                // Otherwise the window follows the right edge and is never taller than the form.
                if (WindowState == FormWindowState.Maximized)
                {
                    if (customFields != null)
                    {
                        customFields.Close();
                        customFields = null;
                        _udfMan.SaveDocking(false);
                    }
                }
                else
                {
                    if (customFields != null)
                    {
                        customFields.Left = this.Left + this.Width;
                        customFields.Top = this.Top;
                        if (customFields.Height > this.Height)
                        {
                            customFields.Height = this.Height;
                        }
                    }
                }
            }
            Text = FormManager.GetDynamicWindowTitle(this.formBasicCaption, Width, Font, this.ControlBox, this.MinimizeBox, this.MaximizeBox);

        }

        /// <summary>
        /// Shrinks the paired text boxes by half of the width the form has lost against its design
        /// width, then places the second column after the first and lines up the check boxes. At a
        /// dpiFactor of 1 and a width of 620, the gap is 100, so each box becomes 200 - 50 = 150.
        /// At 820, the gap is -100 and the boxes become 250. The designer gives these boxes minimum
        /// and maximum widths of 150 and 250.
        /// </summary>
        private void CompressTheForm()
        {
            int gap = formDesignWidth - Width;
            int percentageToCut = 2;
            int percentageOfGap = gap / percentageToCut;

            Text1[1].Width = textBoxDesignWidth - percentageOfGap;
            Text1[3].Width = textBoxDesignWidth - percentageOfGap;
            Text1[8].Width = textBoxDesignWidth - percentageOfGap;
            Text1[19].Width = textBoxDesignWidth - percentageOfGap;
            Text1[12].Width = textBoxDesignWidth - percentageOfGap;

            Text1[2].Width = textBoxDesignWidth - percentageOfGap;
            Text1[7].Width = textBoxDesignWidth - percentageOfGap;
            Text1[17].Width = textBoxDesignWidth - percentageOfGap;
            Text1[18].Width = textBoxDesignWidth - percentageOfGap;

            // Column two starts a fixed, scaled distance after the right edge of Text1[1], so the
            // first column's new width moves it. For example, 95 + 150 + 155 = 400.
            int left = Text1[1].Left + Text1[1].Width + this.spaceBeforeColumnTwo;
            Text1[2].Left = left;
            Text1[7].Left = left;
            Text1[17].Left = left;
            Text1[18].Left = left;

            Check1[1].Left = left + 1;
            // The Hot List box aligns with column two. Lock Edit ends 6 scaled pixels past the
            // right edge of Text1[18].
            Check1[2].Left = Text1[18].Right - Check1[2].Width + (int)(6 * GlobalConstants.dpiFactor);
        }

        /// <summary>
        /// Unhooks the F7 menu handlers, disposes the pop-up menu and attachment manager, clears
        /// the shared lookup globals, and releases the form from FormManager before closing the
        /// docked custom-fields window if one exists.
        /// </summary>
        private void Frm6_11_5_Closed(System.Object eventSender, System.EventArgs eventArgs)
        {

            foreach (ToolStripMenuItem topItem in MainMenu1.Items)
            {
                RemoveMenuItemHandlers(topItem);
            }

            popup.Dispose();
            _dropMan.Dispose();

            GlobalConstants.WndSql = string.Empty;
            GlobalConstants.WndSrc = 0;

            FormManager.Frm_Unl_Glb(this);

            if (customFields != null)
            {
                customFields.Close();
                customFields.Dispose();
            }
        }

        /// <summary>
        /// Skips moves made before the form has loaded. After that, a visible docked window is kept
        /// flush with the form's right edge.
        /// </summary>
        private void Frm6_11_5_LocationChanged(System.Object eventSender, System.EventArgs eventArgs)
        {
            if (!this.HasLoaded)
            {
                return;
            }

            if (_udfMan.IsBoltedEntryScreen && customFields != null && customFields.Visible)
            {
                customFields.Left = this.Left + this.Width;
                customFields.Top = this.Top;
            }
        }

        /// <summary>
        /// Sorts on the double-clicked column header; sortedEditableGridWithLineNum is updated by
        /// ref for the field-history check.
        /// </summary>
        private void Grid1_ColumnHeaderDblClick(System.Object eventSender, System.EventArgs eventArgs)
        {
            GridManager.Grd_Srt(Grid1, false, ref sortedEditableGridWithLineNum);
            Grid1.ClearMultiSelect();
            Grid1.RepaintCurrentRowAndColumnHeaderCells();
        }

        private void Grid1_DblClick(System.Object eventSender, System.EventArgs eventArgs)
        {
            GridManager.Grd_Dbc(Grid1, Text2);
        }

        private void Grid1_ColResize(System.Object eventSender, System.EventArgs eventArgs)
        {
            GridManager.Grd_Col_Sze(Btn_Gtx[1], Grid1, Text2);
        }

        /// <summary>
        /// Hands button, position and the pop-up references to GridManager, which may show the
        /// context menu and records in TextPop where focus should go afterwards.
        /// </summary>
        private void Grid1_MouseDownEvent(System.Object eventSender, System.Windows.Forms.MouseEventArgs eventArgs)
        {

            var mseState = eventArgs.Button;

            var mseX = eventArgs.X;
            var mseY = eventArgs.Y;

            GridManager.Grd_Mse_Dwn(mseState, ref Mnu_PopUp, Btn_Gtx[1], Grid1, Text2, this, string.Empty, ref this.TextPop, new Point(mseX, mseY), ref this.popup);
        }

        /// <summary>
        /// Status bar item 1 shows the sum of the selected cells whenever the selection or current
        /// cell changes.
        /// </summary>
        private void Grid1_MultiCellSelectionChanged(object Sender, EventArgs e)
        {
            this.StatusBar1.Items[1].Text = Grid1.GetTextForSumOfSelectedCells(true);
        }
        private void Grid1_Scroll(System.Object eventSender, System.Windows.Forms.ScrollEventArgs eventArgs)
        {

            GridManager.Grd_Scrl(Grid1, Btn_Gtx[1], Text2);
        }

        private void Grid1_Enter(System.Object eventSender, System.EventArgs eventArgs)
        {
            GlobalConstants.WndSql = string.Empty;
            GridManager.Grd_Gfc(Grid1);
        }

        /// <summary>
        /// F12 on a cell with change history opens that cell's history and consumes the key. Other
        /// keys go to Grd_Dwn, which may mark the record dirty, and in security mode the grid's
        /// security indicator is refreshed after them.
        /// </summary>
        private void Grid1_KeyDownEvent(System.Object eventSender, System.Windows.Forms.KeyEventArgs eventArgs)
        {
            int rowIdColumn;
            string columnDataField;

            int Cancel = 0;

            if (eventArgs.KeyCode == Keys.F12 && Grid1.CurrentCellHasChangeHistory)
            {
                // The row's record id is read from the last column. With 26 columns that is column
                // 25, and history entries are matched on that id plus the column's data field.
                rowIdColumn = Grid1.Cols - 1;
                columnDataField = GridManager.GetFieldOfColumnNumber(Grid1, Grid1.Col);

                List<FieldChange> relevantHistories = gridHistories.FindAll(x => x.RecordID == Grid1[Grid1.Row, rowIdColumn] && x.DataField == columnDataField);

                if (relevantHistories.Count > 0)
                {
                    RecordHistory.ShowFieldHistory(relevantHistories, relevantHistories[0].DataField, "Row", Grid1.Row.ToString(), this);
                }
                eventArgs.Handled = true;
                return;
            }
            GridManager.Grd_Dwn(ref Cancel, 0, ref Changes, Grid1, Text2, eventArgs.KeyCode, eventArgs.Modifiers, Btn_Gtx[1]);

            if (IsShowingSecurity)
            {
                FormManager.UpdateSecurityIndicator(Grid1);
            }
        }

        private void Grid1_KeyPressEvent(System.Object eventSender, System.Windows.Forms.KeyPressEventArgs eventArgs)
        {
            int keyAscii = eventArgs.KeyChar;
            GridManager.Grd_Prs(ref keyAscii, Grid1, Text2, ref Changes, Btn_Gtx[1]);
        }

        private void Grid1_LeaveCell(System.Object eventSender, System.EventArgs eventArgs)
        {
            GridManager.Grd_Lvc(Grid1);
        }

        private void Grid1_Leave(System.Object eventSender, System.EventArgs eventArgs)
        {
            GridManager.Grd_Lfc(Grid1, Text2, Btn_Gtx[1]);
        }

        private void Grid1_RowColChange(System.Object eventSender, System.EventArgs eventArgs)
        {

            GridManager.Grd_Chg(Btn_Gtx[1], Text2, Grid1, Text1[0].Enabled);
            this.StatusBar1.Items[1].Text = Grid1.GetTextForSumOfSelectedCells(true);
        }

        /// <summary>
        /// Opens help at this form's HelpContextID; the help manager is disposed as soon as the
        /// viewer call returns.
        /// </summary>
        public void mnu_Context_Click(System.Object eventSender, System.EventArgs eventArgs)
        {

            using (ZalriRix.HelpViewer.HelpManager help = new ZalriRix.HelpViewer.HelpManager(HelpSystem.RalviZo, AppInit.GateKeeper.GetProductEdition()))
            {
                help.ShowHelp(this.HelpContextID);
            }
        }

        /// <summary>
        /// Copies the form's text into CpyTxt and builds new UDFObject instances for every custom
        /// field in a fresh manager, so Paste later reads values fixed at copy time.
        /// </summary>
        public void Mnu_Copy_Click(System.Object eventSender, System.EventArgs eventArgs)
        {
            CpyTxt = FormManager.Frm_Cpy_Txt(this);

            this._copyUDMan = new UDFManager();

            foreach (UDFObject column in this._udfMan.UDFData)
            {
                UDFObject newColumnObject = new UDFObject
                    (
                    column.TableDotField,
                    column.DisplayOrder,
                    column.Value,
                    column.IsCheckbox
                    );
                this._copyUDMan.UDFData.Add(newColumnObject);
            }
        }

        /// <summary>
        /// Counts the records in the form's table through a short-lived connection and reports the
        /// number.
        /// </summary>
        public void Mnu_Count_Click(System.Object eventSender, System.EventArgs eventArgs)
        {
            using (Connection connection = DatabaseConnection.singleton.Database.CreateConnection())
            {
                int RcdCnt = 0;


                RcdCnt = DBFunctions.Dbs_Rcd_Cnt(connection, this.ThsFle);
                MBMessageBox.mbMsgBox(RcdCnt.ToString() + " records found.");
            }
        }

        /// <summary>
        /// Deletes the record on screen after the rights check and confirmation. Child rows in
        /// pnrcln and plnrcv, the attachments, and then the header are removed in one transaction.
        /// Commit and the reset to a new record happen only when the header delete reports success.
        /// SQL errors are logged and shown, and other exceptions propagate.
        /// </summary>
        public void Mnu_Delete_Click(System.Object eventSender, System.EventArgs eventArgs)
        {
            int Cnt = 0;
            string SqlQry = string.Empty;
            string Txt1 = string.Empty;

            if (MessageStrings.Displayed_No_Delete_Right_Message(GlobalConstants.CurUsr, mblnHasFormDeleteRights))
            {
                return;
            }

            // Taken before deletion, so Paste can still restore the deleted record's values.
            CpyTxt = FormManager.Frm_Cpy_Txt(this);

            Txt1 = MBString.Str_Num_Val(Text1[0].Text).ToString();

            if (DBFunctions.Dbs_Cnf_Del())
            {
                using (Connection connection = DatabaseConnection.singleton.Database.CreateConnection())
                {

                    try
                    {
                        using (Transaction transaction = connection.BeginTransaction())
                        {
                            SqlQry = "Select recnum from pnrcln Where recnum = " + Txt1;
                            MiddleMan.DeleteRecords(transaction, SqlQry);

                            SqlQry = "Select recnum from plnrcv where recnum = " + Txt1;
                            MiddleMan.DeleteRecords(transaction, SqlQry);

                            this._dropMan.DeleteAttachments(transaction);

                            // When this returns false, Commit is never called and the form keeps
                            // showing the record.
                            if (DBFunctions.Dbs_Del_Rcd(transaction, this.ThsFle, Txt1, "recnum", Cnt))
                            {
                                transaction.Commit();
                                Mnu_New_Click(Mnu_New, eventArgs);
                            }
                        }
                        return;
                    }
                    catch (SQLException ex)
                    {
                        Log.Exception(ex, "", "");
                        MessageStrings.ShowSQLErrorMessage(ex.Message);
                        return;
                    }
                }
            }
        }

        /// <summary>
        /// Resolves unsaved work the same way navigation does, then closes; after a successful save
        /// nothing remains dirty, so FormClosing has nothing to ask about.
        /// </summary>
        public void Mnu_Exit_Click(System.Object eventSender, System.EventArgs eventArgs)
        {
            switch ((DialogResult)FormManager.Frm_Ext_Msg(IsRecordChanged()))
            {
                case DialogResult.Cancel:
                    {
                        return;
                    }
                case DialogResult.Yes:
                    {
                        Mnu_Save_Click(Mnu_Save, eventArgs);
                        if (IsRecordChanged() != 0)
                        {
                            return;
                        }
                        break;
                    }
            }
            Close();
        }

        /// <summary>
        /// Opens the shared query form modally for this table. FndQry is -1 only while that form is
        /// open and is set back to 0 afterwards.
        /// </summary>
        public void Mnu_Find_Click(System.Object eventSender, System.EventArgs eventArgs)
        {

            GlobalConstants.FndQry = -1;
            GlobalConstants.DlgTxt = ThsFle;
            GlobalConstants.QGrdDrill = 1;

            FormManager.Frm_Shw_Frm(Queries.DefInstance, 1);
            GlobalConstants.FndQry = 0;
        }

        public void mnu_Help_Click(System.Object eventSender, System.EventArgs eventArgs)
        {
        }

        /// <summary>
        /// Focuses the New toolbar button and goes through Btn_Cmd_Click, so a menu New obeys the
        /// same skipBtnCmd rule as the toolbar.
        /// </summary>
        public void Mnu_New_Click(System.Object eventSender, System.EventArgs eventArgs)
        {
            FormManager.Frm_Set_Fcs((ToolStripButton)this.mbToolBar1.toolStrip_CommandButtons.Items["btnNew"]);
            Btn_Cmd_Click(this.mbToolBar1.toolStrip_CommandButtons.Items["btnNew"], eventArgs);
        }

        /// <summary>
        /// Clears the form for a new record after resolving unsaved work as elsewhere. It clears
        /// controls, attachments and grid lines, leaves history and security-related state, resets
        /// custom fields to their defaults, and flips menus to new-record mode. It also resets the
        /// job and lookup globals and the distribution cache.
        /// </summary>
        private void New_Rcd()
        {
            switch ((DialogResult)FormManager.Frm_Ext_Msg(IsRecordChanged()))
            {
                case DialogResult.Cancel:
                    {
                        return;
                    }
                case DialogResult.Yes:
                    {
                        Mnu_Save_Click(Mnu_Save, new System.EventArgs());
                        if (IsRecordChanged() != 0)
                        {
                            return;
                        }
                        break;
                    }
            }

            Grid1.Redraw = false;

            // Grid redraw is off while the form and grid are cleared, so the grid repaints once.
            FormManager.Frm_Clr_Frm(this, ref Changes);
            _dropMan.ClearAll();
            GridManager.Grd_Clr_New(Btn_Gtx[1], Grid1);

            Grid1.Redraw = true;
            // A new record has no history: the header list is replaced, the field-history menu is
            // unchecked and disabled, and the mode flag is cleared.
            this.headerHistories = new List<FieldChange>();
            Mnu_ViewFieldHistory.Checked = false;
            Mnu_ViewRecordHistory.Enabled = false;
            Mnu_ViewFieldHistory.Enabled = false;
            this.sortedEditableGridWithLineNum = false;
            this.IsShowingFieldHistory = false;
            ImportantNotes.Visible = false;

            this._udfMan.ClearData();
            RefreshCustomFields();
            FormManager.SetUDFDefaults(this._udfMan);
            if (_udfMan.IsBoltedEntryScreen)
            {
                ShowCustomFieldsScreen(true, true);
            }
            mbToolBar1.SetCommandButtonEnablement("btnCut", false);
            Mnu_Delete.Enabled = false;
            mbToolBar1.SetCommandButtonEnablement("btnPaste", true);
            Mnu_Paste.Enabled = true;
            Mnu_Template.Enabled = true;
            LckEdt = 0;
            GlobalConstants.JobAct = string.Empty;
            GlobalConstants.WndSql = string.Empty;
            GlobalConstants.WndSrc = 0;
            RcvGrd = string.Empty;
            RcvGrdChg = 0;

            // When the job window is open, its Text1[1] becomes this record's job. Both change
            // flags are then cleared, so the prefilled job alone does not trigger a save prompt.
            if (FormManager.Frm_Is_Opn("Frm6_12"))
            {
                Text1[3].Text = Frm6_12.DefInstance.Text1[1].Text;
                this.Changes = 0;
                this._udfMan.Changes = false;
            }
        }

        /// <summary>
        /// Edits the notes text box through the shared note editor. The text from before the edit
        /// is passed along, so GetImportantNotes can compare old and new notes, unless the global
        /// setting hides the pop-up after editing.
        /// </summary>
        public void Mnu_Notes_Click(System.Object eventSender, System.EventArgs eventArgs)
        {
            string existingNotes = Text1[33].Text;
            FormManager.Frm_Edt_Nte(Text1[33], ref Changes);
            if(!GlobalConstants.HideImportantNotesPopUpOnSave)
            {
                DisplayImportantNote(existingNotes);
            }
            else
            {
                ImportantNotes.Visible = false;
            }
        }

        /// <summary>
        /// Pastes the copied form text, clears Lock Edit, reattaches attachments to the pasted job,
        /// record and plan number, and copies custom-field values by TableDotField. Fields without
        /// a match in the current set are skipped.
        /// </summary>
        public void Mnu_Paste_Click(System.Object eventSender, System.EventArgs eventArgs)
        {
            FormManager.Frm_Pst_Txt(ThsFle, ref Changes, this, CpyTxt);

            // A pasted record always starts unlocked. If the box was checked, CheckStateChanged
            // also marks the form dirty.
            Check1[2].CheckState = CheckState.Unchecked;
            
            _dropMan.UpdateParentOwner(MBString.Str_Num_Val(Text1[3].Text), MBString.Str_Num_Val(Text1[0].Text), Text1[1].Text.Trim());

            foreach (UDFObject udfColumn in this._copyUDMan.UDFData)
            {
                UDFObject udfToPopulate = this._udfMan.UDFData.Find(i => i.TableDotField == udfColumn.TableDotField);
                if (udfToPopulate != null)
                {
                    udfToPopulate.Value = udfColumn.Value;
                }
            }
            this._udfMan.UpdateParentRecord(MBString.Str_Num_Val(Text1[0].Text));

            if (_udfMan.IsBoltedEntryScreen && _udfMan.UDFData.Count > 0)
            {
                ShowCustomFieldsScreen(true, false);
            }
        }

        /// <summary>
        /// Mnu_Pop holds one item, so the first menu item is index 0 and opens the grid lookup.
        /// Index 1 sends F6, and any other value, including -1 from an unknown sender, goes to
        /// Grd_Btn. Afterwards Grd_Pop_Fcs restores focus based on TextPop.
        /// </summary>
        public void Mnu_Pop_Click(System.Object eventSender, System.EventArgs eventArgs)
        {

            Grid1.Refresh();

            int Index = Array.IndexOf(Mnu_Pop, eventSender);
            switch (Index)
            {
                case 0:
                    {
                        GridManager.Grd_Wnd(Grid1, Text2, ref Changes);
                        break;
                    }
                case 1:
                    {
                        SendKeys.Send("{F6}");
                        break;
                    }
                default:
                    {
                        GridManager.Grd_Btn(Grid1, Array.IndexOf(Mnu_Pop, eventSender), ref Changes, Text2, Btn_Gtx[1], ref sortedEditableGridWithLineNum);
                        break;
                    }
            }

            GridManager.Grd_Pop_Fcs(this.TextPop, Text2, Grid1);

        }

        /// <summary>
        /// Prints the record after resolving unsaved work. The record number is read before any
        /// save, because saving clears the form to a new record.
        /// </summary>
        public void Mnu_Print_Click(System.Object eventSender, System.EventArgs eventArgs)
        {
            string recText = Text1[0].Text;
            switch ((DialogResult)FormManager.Frm_Ext_Msg(IsRecordChanged()))
            {
                case DialogResult.Cancel:
                    {
                        return;
                    }
                case DialogResult.Yes:
                    {
                        Mnu_Save_Click(Mnu_Save, eventArgs);
                        if (IsRecordChanged() != 0)
                        {
                            return;
                        }
                        // A new record reads as 0, so the number assigned by the save is used. For
                        // example, a new plan saved as 57 prints "plnrcd.recnum,57".
                        if (MBString.Str_Num_Val(recText) == 0) { recText = lastNewRecordNumber.ToString(); }
                        break;
                    }
            }

            // The report is selected through shared globals: the record key and the three report
            // numbers 6, 11 and 5, which match the form caption "6-11-5".
            GlobalConstants.PrtRecNum = "plnrcd.recnum," + recText;
            GlobalConstants.RptMn1 = 6;
            GlobalConstants.RptMn2 = 11;
            GlobalConstants.RptMn3 = 5;

            FormManager.Frm_Shw_Frm(ZalriRix.MasterBuilder.Forms.Common.ReportPrinting.DefInstance, Convert.ToInt32(Modal));
        }

        /// <summary>
        /// Routes through Btn_View_Click with the same button, so the button's security tag and the
        /// distribution caching apply to the menu path too.
        /// </summary>
        public void Mnu_RcvPln_Click(System.Object eventSender, System.EventArgs eventArgs)
        {

            Btn_View_Click(Btn_View[1], eventArgs);
        }

        /// <summary>
        /// Resolves unsaved work, then shows the record FormManager.Frm_Lst_Rcd gives back from
        /// LstRcd and moves focus to the next field.
        /// </summary>
        public void Mnu_Recall_Click(System.Object eventSender, System.EventArgs eventArgs)
        {
            Connection connection = null;

            int CalcResult = FormManager.Frm_Ext_Msg(IsRecordChanged());
            switch ((DialogResult)CalcResult)
            {
                case DialogResult.Cancel:
                    {
                        return;
                    }
                case DialogResult.Yes:
                    {
                        Mnu_Save_Click(Mnu_Save, eventArgs);
                        if (IsRecordChanged() != 0)
                        {
                            return;
                        }
                        break;
                    }
            }

            using (connection = DatabaseConnection.singleton.Database.CreateConnection())
            {
                Dsp_Rcd(connection, FormManager.Frm_Lst_Rcd(ref LstRcd, this));
                FormManager.Frm_Nxt_Tab(this);
            }
        }
        
        /// <summary>
        /// Saves only when something changed. It first checks permission and Lock Edit, then
        /// validates header fields, the grid, and custom fields in whichever window holds them. One
        /// transaction writes the header, lines, distribution list, attachments and custom fields.
        /// Any failed check returns with the form untouched. After a commit the form is reset to a
        /// new record.
        /// </summary>
        public void Mnu_Save_Click(System.Object eventSender, System.EventArgs eventArgs)
        {
            string Fld = string.Empty;
            decimal Rcd = default(decimal);
            string NumNew = string.Empty;
            decimal CurRcd = default(decimal);
            // Cleared on every attempt, so a failed or unchanged save never leaves an older
            // new-record number for printing.
            lastNewRecordNumber = default(decimal);

            //**********************
            //***  Security Code ***
            //**********************

            if (MessageStrings.Sec_Msg(GlobalConstants.CurUsr, FrmSave))
            {
                return;
            }

            // A save with nothing changed does nothing at all and gives no message.
            if (IsRecordChanged() == -1)
            {
                CurRcd = MBString.Str_Num_Val(Text1[0].Text);
                GlobalConstants.JobAct = MBString.Str_Num_Val(Text1[3].Text).ToString();

                // Blocks only records that were locked when loaded. If a record loaded locked
                // (LckEdt 1) is still checked, the save is refused. If its box is cleared first,
                // the save goes through. A record loaded unlocked can be checked and saved, which
                // locks it.
                if (CurRcd > 0 && Check1[2].CheckState == CheckState.Checked && this.LckEdt == 1)
                {
                    int Response = 0;
                    MessageStrings.Std_Msg(32, ref Response, string.Empty);
                    return;
                }

                // Frm_Vfy_Txt returns 0 on failure and Dbs_Grd_Vld returns nonzero; both have
                // already reported the problem to the user.
                if (FormManager.Frm_Vfy_Txt(this, CurRcd) == 0)
                {
                    return;
                }

                if (DBFunctions.Dbs_Grd_Vld(Grid1, 0, false) != 0)
                {
                    return;
                }

                // Custom fields load lazily, so they are populated here if nothing else has done
                // it yet, before they are validated.
                if (this._udfMan.UDFData.Count == 0)
                {
                    this._udfMan.Populate(ThsFle, MBString.Str_Num_Val(Text1[0].Text));
                }

                // A visible docked window validates its own controls and gets focus back
                // afterwards. Otherwise the manager's values are checked, and on failure the
                // custom-field screen opens with the invalid flag set.
                if (this._udfMan.UDFData.Count > 0)
                {
                    if (customFields != null && customFields.Visible)
                    {
                        customFields.Focus();
                        if (FormManager.Frm_Vfy_Txt(customFields, CurRcd) == 0)
                        {
                            return;
                        }
                        this.Focus();
                    }
                    else
                    {
                        if (!FormManager.IsValidCustomFieldEntries(this._udfMan))
                        {
                            UserDefinedFields.DefInstance.HasInvalidEntry = true;
                            this.ShowCustomFieldsScreen(false, true);
                            return;
                        }
                    }
                }

                // Required custom fields are checked last. Focus goes to the missing one, in the
                // docked window if it is showing, otherwise in the custom-field screen opened for
                // that purpose.
                string missingTableDotField = string.Empty;
                if (!FormManager.HasUDFRequiredFields(this._udfMan, CurRcd, out missingTableDotField))
                {
                    if (_udfMan.IsBoltedEntryScreen && customFields != null && customFields.Visible)
                    {
                        customFields.MissingTableDotField = missingTableDotField;
                        customFields.Focus();
                        customFields.SetFocusToMissingRequiredField();
                    }
                    else
                    {
                        UserDefinedFields.DefInstance.MissingTableDotField = missingTableDotField;
                        this.ShowCustomFieldsScreen(false, true);
                    }
                    return;
                }

                // Everything below shares one transaction; only SQLException is caught, logged and
                // shown, and any other exception propagates.
                using (Connection connection = DatabaseConnection.singleton.Database.CreateConnection())
                {
                    try
                    {
                        using (Transaction transaction = connection.BeginTransaction())
                        {
                            string roottableIdRef = string.Empty;
                            // Returns the saved record number, which is assigned when the record
                            // is new, plus the header row's id. A 0 aborts, and leaving the using
                            // block without Commit writes nothing.
                            Rcd = DBFunctions.Dbs_Sav_Frm(transaction, ref LstRcd, ThsFle, this, NumNew, out roottableIdRef);

                            if (Rcd == 0)
                            {
                                return;
                            }

                            NumNew = Rcd.ToString();

                            // Child rows are tied to the header both by the header row id (_idref)
                            // and by record number (recnum).
                            Dictionary<string, string> relationships = new Dictionary<string, string>();
                            relationships.Add("_idref", roottableIdRef);
                            relationships.Add("recnum", Rcd.ToString());

                            DBFunctions.SaveGrid(transaction, "pnrcln", Grid1, relationships);

                            // Written when a cached list exists or when the grid form reported a
                            // change; the second test lets a list emptied to "" still replace the
                            // stored rows.
                            if (RcvGrd != string.Empty || RcvGrdChg == -1)
                            {
                                Fld = "plnrcv.vendor,plnrcv.contct,plnrcv.numcpy,plnrcv.dtegiv,plnrcv.depamt,plnrcv.dtertn,plnrcv.usrdf1,plnrcv.ntetxt,plnrcv._idnum";
                                DBFunctions.SaveGridFromString(transaction, "plnrcv", Fld, this.RcvGrd, relationships);
                            }

                            // Attachments and custom fields are re-pointed to the saved number
                            // before they are saved, which matters when the record was new.
                            this._dropMan.UpdateAttachments(MBString.Str_Num_Val(Text1[3].Text), Rcd);
                            this._dropMan.Save(transaction);
                            this._udfMan.UpdateParentRecord(Rcd);
                            this._udfMan.Save(transaction, roottableIdRef);

                            transaction.Commit();
                        }
                    }
                    catch (SQLException ex)
                    {
                        Log.Exception(ex, "", "");
                        MessageStrings.ShowSQLErrorMessage(ex.Message);
                        return;
                    }
                }

                // GlobalConstants.AssNew at -1 asks for the new-record message; it is shown after
                // the transaction has committed.
                if (GlobalConstants.AssNew == -1)
                {
                    DBFunctions.Dbs_Sav_Frm_AssNewMsg(Rcd);
                }
                // Flags are cleared before Mnu_New_Click, so New_Rcd clears the form without
                // prompting.
                this.Changes = 0;
                this._udfMan.Changes = false;
                Mnu_New_Click(Mnu_New, eventArgs);
                // Only a new record (CurRcd 0) moves focus to the plan number and records the
                // assigned number for printing.
                if (CurRcd == 0)
                {
                    FormManager.Frm_Set_Fcs(Text1[1]);
                    lastNewRecordNumber = Rcd;
                }
            }
        }

        /// <summary>
        /// Saves when there are changes, then prints the saved record; with no changes it falls
        /// through to Print. The record number is read before saving because the save clears the
        /// form. A new record prints lastNewRecordNumber. If changes remain after the save, nothing
        /// is printed.
        /// </summary>
        private void Mnu_SavePrint_Click(object sender, EventArgs e)
        {
            if (this.IsRecordChanged() != 0)
            {
                decimal currentRecNumber = MBString.Str_Num_Val(Text1[0].Text);

                Mnu_Save.PerformClick();

                if (this.IsRecordChanged() != 0)
                {
                    return;
                }

                decimal recordToPrint = default(decimal);

                if (currentRecNumber > 0)
                {
                    recordToPrint = currentRecNumber;
                }
                else
                {
                    recordToPrint = this.lastNewRecordNumber;
                }

                GlobalConstants.PrtRecNum = "plnrcd.recnum," + recordToPrint.ToString();
                GlobalConstants.RptMn1 = 6;
                GlobalConstants.RptMn2 = 11;
                GlobalConstants.RptMn3 = 5;

                FormManager.Frm_Shw_Frm(ZalriRix.MasterBuilder.Forms.Common.ReportPrinting.DefInstance, Convert.ToInt32(Modal));
            }
            else
            {
                Mnu_Print.PerformClick();
            }
        }

        /// <summary>
        /// Templates for this form are stored under the key "M6M11M5", the same key Template
        /// loading and Frm_Tmp_Mnu use, together with the custom-field values.
        /// </summary>
        public void Mnu_SaveTmpl_Click(System.Object eventSender, System.EventArgs eventArgs)
        {

            FormManager.Frm_Sve_Tmp(this, "M6M11M5", _udfMan);
        }

        /// <summary>
        /// A non-empty DlgTxt after the template form closes names the template to load. The loaded
        /// values may bring notes and a job, so notes, custom fields and the attachment owner are
        /// refreshed. The menu is disabled when no templates remain.
        /// </summary>
        public void Mnu_Template_Click(System.Object eventSender, System.EventArgs eventArgs)
        {

            GlobalConstants.TmpltFrm = "M6M11M5";

            FormManager.Frm_Shw_Frm(ZalriRix.MasterBuilder.Forms.Common.Templates.DefInstance, 1);

            if (GlobalConstants.DlgTxt != "")
            {
                FormManager.Frm_Lod_Tmp(this, "M6M11M5", GlobalConstants.DlgTxt, ref Changes, this._udfMan);
                DisplayImportantNote();
                if (_udfMan.IsBoltedEntryScreen && _udfMan.UDFData.Count > 0)
                {
                    ShowCustomFieldsScreen(true, false);
                }

                _dropMan.UpdateParentOwner(MBString.Str_Num_Val(Text1[3].Text), MBString.Str_Num_Val(Text1[0].Text), Text1[1].Text.Trim());
            }
            
            if (GlobalConstants.NumTmpl == 0)
            {
                Mnu_Template.Enabled = false;
            }
        }

        /// <summary>
        /// Undo inside the grid cell editor is passed to Grd_Ctl. Any other control gets a Ctrl+Z
        /// keystroke.
        /// </summary>
        public void Mnu_Undo_Click(System.Object eventSender, System.EventArgs eventArgs)
        {

            if (this.ActiveControl.Name.ToUpper() == "TEXT2")
            {
                GridManager.Grd_Ctl(Grid1, Text2, 90, 2);
            }
            else
            {
                SendKeys.Send("^Z");
            }
        }
        /// <summary>
        /// Entering a header box ends any pending button-hover skip and lets Frm_Txt_Gfc record the
        /// box as focused.
        /// </summary>
        private void Text1_Enter(System.Object eventSender, System.EventArgs eventArgs)
        {

            this.LstFcs = 0;
            FormManager.Frm_Txt_Gfc(ref Changes, Text1[Array.IndexOf(Text1, eventSender)]);
        }

        /// <summary>
        /// Field-history mode swallows every key, and F12 on a box with recorded changes opens its
        /// history. Security mode swallows every key except F7. Whatever gets through goes to
        /// Frm_Key_Dwn with the job and phase field names, and in security mode F7 then refreshes
        /// the box's indicator.
        /// </summary>
        private void Text1_KeyDown(System.Object eventSender, System.Windows.Forms.KeyEventArgs eventArgs)
        {

            int KeyCode = (int)eventArgs.KeyCode;
            // Modifier bits sit above the key code, so dividing by 0x10000 gives Shift 1, Ctrl 2
            // and Alt 4, summed when combined.
            int Shift = (int)eventArgs.KeyData / 0x10000;

            if (this.IsShowingFieldHistory)
            {
                ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox txt = (VbxTextBox)eventSender;

                if (txt.HasChangeHistory && eventArgs.KeyCode == Keys.F12)
                {
                    RecordHistory.ShowFieldHistory(headerHistories, txt.DataField, "Plan Record", Text1[0].Text, this);
                }

                eventArgs.Handled = true;
                return;
            }
            else if (this.IsShowingSecurity)
            {
                if (eventArgs.KeyCode != Keys.F7)
                {
                    eventArgs.Handled = true;
                    return;
                }
            }

            this.LstFcs = 0;
            FormManager.Frm_Key_Dwn(Text1[Array.IndexOf(Text1, eventSender)], KeyCode, Shift, ref Changes, ThsFle + ".phsnum", ThsFle + ".jobnum", "job");

            if (IsShowingSecurity)
            {
                FormManager.UpdateSecurityIndicator(Text1[Array.IndexOf(Text1, eventSender)]);
            }
        }

        private void Text1_KeyPress(System.Object eventSender, System.Windows.Forms.KeyPressEventArgs eventArgs)
        {

            int KeyAscii = eventArgs.KeyChar;

            // Frm_Txt_Lng may change or cancel the character and may mark the record dirty. A
            // result of 0 marks the key handled.
            FormManager.Frm_Txt_Lng(ref Changes, ref KeyAscii, Text1[Array.IndexOf(Text1, eventSender)]);
            if (KeyAscii == 0)
            {
                eventArgs.Handled = true;
            }
            eventArgs.KeyChar = Convert.ToChar(KeyAscii);
        }

        /// <summary>
        /// Runs leave processing for a header box unless focus went to a toolbar or lookup button,
        /// in which case the skip is used once and cleared. Record-specific work runs only when
        /// this form is the active form, judged by comparing window captions.
        /// </summary>
        private void Text1_Leave(System.Object eventSender, System.EventArgs eventArgs)
        {
            decimal CurRcdNum = default(decimal);
            int Cancel = 0;

            if (this.LstFcs == -1)
            {
                this.LstFcs = 0;
                return;
            }
            else if (this.LstFcs == 0)
            {
                if (Form.ActiveForm != null)
                {
                    if (Text1[Array.IndexOf(Text1, eventSender)].FindForm().Text == Form.ActiveForm.Text)
                    {
                        // Leaving the phase box stores the current job number in
                        // GlobalConstants.JobAct before Frm_Txt_Lfc runs, so the phase check sees
                        // the job on screen.
                        if (Array.IndexOf(Text1, eventSender) == 8)
                        {
                            GlobalConstants.JobAct = MBString.Str_Num_Val(Text1[3].Text).ToString();
                        }
                    }
                }
                Cancel = FormManager.Frm_Txt_Lfc(Text1[Array.IndexOf(Text1, eventSender)]);
                if (Form.ActiveForm != null)
                {
                    if (Text1[Array.IndexOf(Text1, eventSender)].FindForm().Text == Form.ActiveForm.Text)
                    {
                        switch (Array.IndexOf(Text1, eventSender))
                        {
                            case 0:
                                {
                                    // Leaving the record-number box with text in it loads that
                                    // record. For example, typing 42 and tabbing away shows record
                                    // 42, or whatever Dsp_Rcd's branches produce when none exists.
                                    if (Text1[0].Text != "")
                                    {
                                        CurRcdNum = MBString.Str_Num_Val(Text1[0].Text);
                                        using (Connection connection = DatabaseConnection.singleton.Database.CreateConnection())
                                        {
                                            Dsp_Rcd(connection, CurRcdNum);
                                        }
                                    }
                                    break;
                                }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Text2 is the floating cell editor laid over Grid1. Its handlers pass through to
        /// GridManager, which keeps the editor and the current cell in step.
        /// </summary>
        private void Text2_TextChanged(System.Object eventSender, System.EventArgs eventArgs)
        {

            GridManager.Grd_Tbc(Grid1, Text2);
        }

        private void Text2_Enter(System.Object eventSender, System.EventArgs eventArgs)
        {

            GridManager.Grd_Fcs(Grid1, Text2);
        }

        private void Text2_KeyDown(System.Object eventSender, System.Windows.Forms.KeyEventArgs eventArgs)
        {

            int KeyCode = (int)eventArgs.KeyCode;
            int Shift = (int)eventArgs.KeyData / 0x10000;

            GridManager.Grt_Dwn(Grid1, Text2, KeyCode, ref Changes);
        }

        private void Text2_KeyPress(System.Object eventSender, System.Windows.Forms.KeyPressEventArgs eventArgs)
        {

            // A connection is opened for each keypress because Grd_Prt may look values up; a
            // result of 0 marks the key handled.
            using (Connection connection = DatabaseConnection.singleton.Database.CreateConnection())
            {

                int KeyAscii = eventArgs.KeyChar;
                GridManager.Grd_Prt(connection, Grid1, Text2, ref Changes, ref KeyAscii);
                if (KeyAscii == 0)
                {
                    eventArgs.Handled = true;
                }

                eventArgs.KeyChar = Convert.ToChar(KeyAscii);
            }
        }

        private void Text2_MouseDown(System.Object eventSender, System.Windows.Forms.MouseEventArgs eventArgs)
        {

            // Mouse button values sit in high bits, so dividing by 0x100000 gives 1 for left, 2
            // for right and 4 for middle.
            int Button = (int)eventArgs.Button / 0x100000;

            GridManager.Grt_Mse_Dwn(Button, this.Mnu_PopUp, Text2, Grid1, this, "", ref TextPop);
        }

        private void Text2_Leave(System.Object eventSender, System.EventArgs eventArgs)
        {
            // The grid's leave-cell processing runs only while this form is active. The editor is
            // then hidden after GridManager takes its value.
            if (Form.ActiveForm != null && this.Text == Form.ActiveForm.Text)
            {
                Grid1_LeaveCell(Grid1, eventArgs);
            }

            GridManager.Grt_Lfc(Text2, Grid1, Btn_Gtx[1]);
            Text2.Visible = false;
        }


        /// <summary>
        /// First display: sizes the boxes and title for the actual width, opens the docked custom
        /// fields when there are any, and builds the template menu. A drill-down record number left
        /// in DlgDrl is shown and then cleared, so it is used once. Finally attachments are loaded
        /// for the record now on screen.
        /// </summary>
        private void Frm6_11_5_Shown(object sender, EventArgs e)
        {
            CompressTheForm();
            Text = FormManager.GetDynamicWindowTitle(this.formBasicCaption, Width, Font, this.ControlBox, this.MinimizeBox, this.MaximizeBox);

            _udfMan.IsParentMaximized = (WindowState == FormWindowState.Maximized);
            if (_udfMan.IsBoltedEntryScreen && _udfMan.UDFData.Count > 0)
            {
                this.ShowCustomFieldsScreen(true, true);
            }
            FormManager.Frm_Tmp_Mnu(this, "M6M11M5");

            if (MBString.Str_Num_Val(GlobalConstants.DlgDrl) > 0)
            {
                using (Connection connection = DatabaseConnection.singleton.Database.CreateConnection())
                {
                    Dsp_Rcd(connection, MBString.Str_Num_Val(GlobalConstants.DlgDrl));
                }
                GlobalConstants.DlgDrl = "";
            }

            _dropMan.Populate("actrec", MBString.Str_Num_Val(Text1[3].Text), ThsFle, MBString.Str_Num_Val(Text1[0].Text), Text1[1].Text.Trim(), "");
        }


        /// <summary>
        /// Dropped files that the attachment manager accepts light up the attachment button and
        /// mark the record dirty, so they are saved with it.
        /// </summary>
        private void Frm6_11_5_DragDrop(object sender, DragEventArgs e)
        {
            if (_dropMan.StoreFiles(e))
            {
                FormManager.Frm_Load_Attachment_Button(true, this);
                this.Changes = -1;
            }
        }

        private void Frm6_11_5_DragEnter(object sender, DragEventArgs e)
        {
            _dropMan.SetEffect(ref e);
        }


        /// <summary>
        /// Opens the shared attachment form on this form's drop manager, after updating its owner
        /// keys. The record is marked dirty only if the manager reports changes. The button state
        /// is then set from whether any attachment remains undeleted.
        /// </summary>
        private void Mnu_Attachments_Click(object sender, EventArgs e)
        {
            bool attachmentsExist = false;
            _dropMan.UpdateParentOwner(MBString.Str_Num_Val(Text1[3].Text), MBString.Str_Num_Val(Text1[0].Text), Text1[1].Text.Trim());
            ZalriRix.MasterBuilder.Forms.Common.Attachments.DefInstance.SetDropManager(_dropMan);
            FormManager.Frm_Shw_Frm(Attachments.DefInstance, 1);
            if (_dropMan.Changes)
            {
                Changes = -1;
            }

            if (_dropMan.HasUndeletedItems())
            {
                attachmentsExist = true;
            }

            FormManager.Frm_Load_Attachment_Button(attachmentsExist, this);
        }

        /// <summary>
        /// Only Space is tested against the entry block; any key the block did not claim goes on to
        /// the data-control hot-key processor.
        /// </summary>
        private void Frm6_11_5_KeyDown(object sender, KeyEventArgs eventArgs)
        {
            if (eventArgs.KeyCode == Keys.Space)
            {
                eventArgs.Handled = this.BlockKeyEntry(sender, (ushort)eventArgs.KeyCode);
            }

            if (!eventArgs.Handled)
            {
                FormManager.DataControlHotKeyProcessor(this, this.mbToolBar1, eventArgs, ref isDisplayingRecord);
            }
        }

        private void Mnu_UserDefinedFields_Click(object sender, EventArgs e)
        {
            ShowCustomFieldsScreen(false, true);
        }

        /// <summary>
        /// skipCustomFieldsEntryFocus leaves focus out of the custom-field controls, and
        /// forceRedisplay rebuilds a docked window instead of refreshing it. The current mode flags
        /// are copied to the manager first. Docked mode keeps one owned, non-modal window and
        /// returns focus to this form. Otherwise the shared custom-field form opens modally.
        /// </summary>
        private void ShowCustomFieldsScreen(bool skipCustomFieldsEntryFocus, bool forceRedisplay)
        {
            _udfMan.SkipSettingFocusToFirstControl = skipCustomFieldsEntryFocus;

            if (this._udfMan.UDFData.Count == 0)
            {
                this._udfMan.Populate(ThsFle, MBString.Str_Num_Val(Text1[0].Text));
            }

            // With no fields defined, a supervisor is taken straight to defining a new one and
            // _udfMan.Changes is reset afterwards. Other users get the manager's blocked message
            // instead.
            if (this._udfMan.UDFData.Count == 0)
            {
                if (Security.IsCurrentUserSupervisor)
                {
                    UserDefinedFieldProperties.DefInstance.IsNewUDF = true;
                    UserDefinedFieldProperties.DefInstance.SetUDFManager(this._udfMan, string.Empty);
                    FormManager.Frm_Shw_Frm(UserDefinedFieldProperties.DefInstance, 1);
                    _udfMan.Changes = false;
                }
                else
                {
                    MBMessageBox.mbMsgBox(_udfMan.GetBlockedSecurityMessage());
                }
                return;
            }

            this._udfMan.IsShowingFieldHistory = this.IsShowingFieldHistory;
            this._udfMan.IsShowingSecurity = this.IsShowingSecurity;
            this._udfMan.IsParentModal = this.Modal;

            if (_udfMan.IsBoltedEntryScreen)
            {
                if (customFields != null && customFields.Visible && !forceRedisplay)
                {
                    customFields.PopulateEntries();
                }
                else
                {
                    // The old window is closed before a new one is built, so at most one docked
                    // window exists. Show(this) makes it owned by this form.
                    if (customFields != null)
                    {
                        customFields.Close();
                    }
                    this.customFields = null;
                    customFields = new UserDefinedFields();
                    customFields.SetUDFManager(this._udfMan);
                    customFields.Show(this);
                }
                this.Focus();
                return;
            }
            else
            {
                UserDefinedFields.DefInstance.SetUDFManager(this._udfMan);
                FormManager.Frm_Shw_Frm(UserDefinedFields.DefInstance, 1);
            }
        }

        /// <summary>
        /// Hiding the notes panel moves focus on only if focus was on the panel, as ProcessCmdKey
        /// recorded before the key that closed it.
        /// </summary>
        private void ImportantNotes_VisibleChanged(object sender, EventArgs e)
        {
            if (!ImportantNotes.Visible && focusOnImportantNotes)
            {
                FormManager.Frm_Nxt_Tab(this);
            }
        }

        /// <summary>
        /// Empty notes hide the panel. Otherwise GetImportantNotes extracts the text to show, with
        /// the previous notes passed when called after editing, and an empty result hides the panel
        /// too.
        /// </summary>
        private void DisplayImportantNote(string existingNotes = "")
        {
            if (string.IsNullOrEmpty(Text1[33].Text))
            {
                ImportantNotes.Visible = false;
                return;
            }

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

        /// <summary>
        /// Builds one combined history list for the record from plnrcd plus every child table
        /// DataDefs lists for it, all keyed on the same record number, and shows it as a sortable
        /// table.
        /// </summary>
        private void Mnu_ViewRecordHistory_Click(object sender, EventArgs e)
        {
            decimal ratecodeId = MBString.Str_Num_Val(Text1[0].Text);
            List<AuditRecord> recordHistory = RecordHistory.GetCompleteHistoryForRecord("plnrcd", ratecodeId);

            foreach(string childTable in DataDefs.GetChildTables("plnrcd"))
            {
                recordHistory.AddRange(RecordHistory.GetCompleteHistoryForRecord(childTable, ratecodeId));
            }
            SortableBindingList<AuditRecord> historyTable = new SortableBindingList<AuditRecord>(recordHistory);

            RecordHistory.DisplayRecordHistory(historyTable, "History for Plan Record " + Text1[0].Text, this);
        }

        /// <summary>
        /// CheckOnClick has already flipped the menu check when this runs. Turning on field history
        /// first leaves security mode, then deals with unsaved edits or a re-sorted grid, then
        /// loads indicators here and in the docked window. Turning it off clears the flags and
        /// reloads the record from the database.
        /// </summary>
        private void Mnu_ViewFieldHistory_Click(object sender, EventArgs e)
        {
            if (Mnu_ViewFieldHistory.Checked)
            {
                if (IsShowingSecurity)
                {
                    Mnu_ViewSecurity.PerformClick();
                }

                // Yes saves and reloads the saved record, No reloads and discards the edits,
                // Cancel leaves the mode off. The record number is read before saving because the
                // save clears the form.
                if (IsRecordChanged() != 0)
                {
                    DialogResult result = (DialogResult)MBMessageBox.mbMsgBox(RecordHistory.UnsavedChangesMessageText, MBMessageBoxButtons.YesNoCancel);

                    if (result == DialogResult.Yes)
                    {
                        decimal ratecodeId = MBString.Str_Num_Val(Text1[0].Text);

                        Mnu_Save.PerformClick();

                        if (IsRecordChanged() != 0)
                        {
                            Mnu_ViewFieldHistory.Checked = false;
                            return;
                        }

                        // The save runs New_Rcd, which unchecks this menu item, so the check is
                        // restored before the reload.
                        Mnu_ViewFieldHistory.Checked = true;

                        using (Connection connection = DatabaseConnection.singleton.Database.CreateConnection())
                        {
                            Dsp_Rcd(connection, ratecodeId);
                        }
                    }
                    else if (result == DialogResult.No)
                    {
                        using (Connection connection = DatabaseConnection.singleton.Database.CreateConnection())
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
                else if(sortedEditableGridWithLineNum)
                {
                    // A re-sorted grid would not match stored line positions. Yes reloads the
                    // lines in their saved order, and No leaves the mode off.
                    DialogResult sortedGridresult = (DialogResult)MBMessageBox.mbMsgBox(RecordHistory.GridSortedMessageText, MBMessageBoxButtons.YesNo);
                    
                    if(sortedGridresult == DialogResult.Yes)
                    {
                        decimal ratecodeId = MBString.Str_Num_Val(Text1[0].Text);

                        using (Connection connection = DatabaseConnection.singleton.Database.CreateConnection())
                        {
                                Dsp_Rcd(connection, ratecodeId);
                        }
                    }
                    else if(sortedGridresult == DialogResult.No)
                    {
                        Mnu_ViewFieldHistory.Checked = false;
                        return;
                    }
                }

                this.IsShowingFieldHistory = true;
                SetFieldHistoryIndicators();
                this._udfMan.IsShowingFieldHistory = true;

                if (_udfMan.IsBoltedEntryScreen && customFields != null && customFields.Visible)
                {
                    customFields.IsShowingFieldHistory = true;
                    customFields.SetFieldHistoryIndicators();
                }
            }
            else
            {
                this.IsShowingFieldHistory = false;
                this._udfMan.IsShowingFieldHistory = false;

                if (_udfMan.IsBoltedEntryScreen && customFields != null && customFields.Visible)
                {
                    customFields.IsShowingFieldHistory = false;
                }

                using (Connection connection = DatabaseConnection.singleton.Database.CreateConnection())
                {
                    Dsp_Rcd(connection, MBString.Str_Num_Val(Text1[0].Text));
                }
            }
        }
        /// <summary>
        /// In field-history mode, it loads the header's field changes and the record's creation
        /// time, then the line changes from pnrcln, and flags every control and cell that has a
        /// change. Otherwise it empties the grid list and clears the flags. Redraw is off meanwhile
        /// so the grid repaints once.
        /// </summary>
        private void SetFieldHistoryIndicators()
        {
            Grid1.Redraw = false;

            if (this.IsShowingFieldHistory)
            {
                decimal ratecodeId = MBString.Str_Num_Val(Text1[0].Text);
                DateTime creationDateAndTime;
                headerHistories = RecordHistory.GetFieldChangesForRecord("plnrcd", ratecodeId, out creationDateAndTime);
                this._udfMan.ParentRecordCreationTime = creationDateAndTime;
                // The child query is given the creation time shifted one minute later; for a
                // record created at 10:00:00 the value passed is 10:01:00.
                gridHistories = RecordHistory.GetFieldChangesForChildRecords("pnrcln", ratecodeId, creationDateAndTime.AddMinutes(1));
                FormManager.SetHistoryFlagForControls(this, headerHistories, Grid1, gridHistories, null);
            }
            else
            {
                gridHistories = new List<FieldChange>();
                FormManager.ClearHistoryIndicatorsForControls(this);
            }

            Grid1.Redraw = true;
        }

        /// <summary>
        /// Every typed character passes through the block with Keys.None, so only the record-number
        /// box escapes it, and this path is the one that offers to leave the mode.
        /// </summary>
        private void Frm6_11_5_KeyPress(object sender, KeyPressEventArgs eventArgs)
        {
            eventArgs.Handled = this.BlockKeyEntry(sender, (int)Keys.None, true);
        }

        /// <summary>
        /// Reports whether entry is blocked: true in field-history or security mode unless the
        /// record-number box is active or KeyAscii equals that mode's exempt code. With
        /// showMessage, the user may leave the mode, which is done by clicking its menu item.
        /// </summary>
        private bool BlockKeyEntry(object sender, int KeyAscii, bool showMessage = false)
        {
            if (this.IsShowingFieldHistory && !ReferenceEquals(this.ActiveControl, Text1[0]) && KeyAscii != 123)
            {
                if (showMessage && (DialogResult)MBMessageBox.mbMsgBox(RecordHistory.InViewHistoryModeReminderMessageText, MBMessageBoxButtons.YesNo) == DialogResult.Yes)
                {
                    this.Mnu_ViewFieldHistory.PerformClick();
                }

                return true;
            }

            else if (this.IsShowingSecurity && !ReferenceEquals(this.ActiveControl, Text1[0]) && KeyAscii != 118)
            {
                if (showMessage && (DialogResult)MBMessageBox.mbMsgBox("Reminder: Entry cannot be done while viewing security.\n\nDo you want to exit this mode and return to normal entry mode?", MBMessageBoxButtons.YesNo) == DialogResult.Yes)
                {
                    Mnu_ViewSecurity.PerformClick();
                }

                return true;
            }

            return false;
        }

        /// <summary>
        /// Populates custom fields if none are loaded, then points any that exist at the record
        /// number on screen.
        /// </summary>
        private void RefreshCustomFields()
        {
            if (this._udfMan.UDFData.Count == 0)
            {
                this._udfMan.Populate(ThsFle, MBString.Str_Num_Val(Text1[0].Text));
            }
            if (this._udfMan.UDFData.Count > 0)
            {
                this._udfMan.UpdateParentRecord(MBString.Str_Num_Val(Text1[0].Text));
            }
        }
        /// <summary>
        /// Uses the form's -1 and 0 convention: -1 when the form or custom fields hold unsaved
        /// edits. Callers compare with 0, and Frm_Ext_Msg takes the value as is.
        /// </summary>
        private int IsRecordChanged()
        {
            if (this.Changes != 0 || this._udfMan.Changes == true)
                return -1;
            else
                return 0;
        }

        /// <summary>
        /// Whether focus was on the notes panel is recorded before every command key, for
        /// ImportantNotes_VisibleChanged. While the panel shows, Enter and Escape only close it and
        /// go no further.
        /// </summary>
        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            focusOnImportantNotes = ReferenceEquals(ActiveControl, ImportantNotes);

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
        /// While the docked custom-fields window is visible and this form is not active, a left
        /// click on a child control would only activate the form. For toolbar buttons the click is
        /// replayed at the cursor. For menu items the drop-down is opened or the item is clicked
        /// directly. Handled clicks return without base processing and without clearing skipBtnCmd.
        /// </summary>
        protected override void WndProc(ref Message m)
        {
            if (_udfMan.IsBoltedEntryScreen && customFields != null && customFields.Visible && m.Msg == WM_PARENTNOTIFY)  // Check for WM_PARENTNOTIFY
            {
                if (m.WParam.ToInt32() == WM_LBUTTONDOWN && !ReferenceEquals(Form.ActiveForm, this))
                {
                    Point mouseScreen = Cursor.Position;
                    Point mouseForm = this.PointToClient(mouseScreen);
                    // Only direct children are found, so a click on a control nested inside a
                    // panel is left to normal processing.
                    Control clickedControl = this.GetChildAtPoint(mouseForm);

                    ZalriRix.MasterBuilder.CodePort.Controls.MBToolBar toolStrip;
                    ToolStripItem item;
                    Rectangle adjView;

                    if (clickedControl is ZalriRix.MasterBuilder.CodePort.Controls.MBToolBar)
                    {
                        #region Click on MBToolBar
                        toolStrip = clickedControl as ZalriRix.MasterBuilder.CodePort.Controls.MBToolBar;
                        mouseForm = toolStrip.PointToClient(mouseScreen);

                        foreach (object itemInMbToolBar in toolStrip.toolStrip_CommandButtons.Items)
                        {
                            if (itemInMbToolBar is ToolStripButton)
                            {
                                item = itemInMbToolBar as ToolStripButton;
                                // Button bounds are relative to their own strip, so the strip's
                                // Left is added to compare in toolbar coordinates. Data-control
                                // button bounds are compared as they are.
                                adjView = new Rectangle(item.Bounds.X + toolStrip.toolStrip_CommandButtons.Left, item.Bounds.Y, item.Bounds.Width, item.Bounds.Height);
                                if (item != null && adjView.Contains(mouseForm))
                                {
                                    mouse_event(MOUSEEVENTF_LEFTDOWN | MOUSEEVENTF_LEFTUP, (uint)mouseForm.X, (uint)mouseForm.Y, 0, 0);
                                    return;
                                }
                            }
                        }

                        foreach (object itemInMbToolBar in toolStrip.toolStrip_DataControl.Items)
                        {
                            if (itemInMbToolBar is ToolStripButton)
                            {
                                ToolStripButton itm = itemInMbToolBar as ToolStripButton;
                                if (itm.Bounds.Contains(mouseForm))
                                {
                                    mouse_event(MOUSEEVENTF_LEFTDOWN | MOUSEEVENTF_LEFTUP, (uint)mouseForm.X, (uint)mouseForm.Y, 0, 0);
                                    return;
                                }
                            }
                        }
                        #endregion
                    }
                    else if (clickedControl is MenuStrip)
                    {
                        #region Click on the MenuStrip
                        MenuStrip menu = clickedControl as MenuStrip;
                        mouseForm = menu.PointToClient(mouseScreen);
                        foreach (object itemInMenu in menu.Items)
                        {
                            if (itemInMenu is ToolStripMenuItem)
                            {
                                var menuItem = itemInMenu as ToolStripMenuItem;
                                if (menuItem.Bounds.Contains(mouseForm))
                                {
                                    if (menuItem.HasDropDownItems)
                                    {
                                        menuItem.ShowDropDown();
                                        return;
                                    }
                                    else
                                    {
                                        menuItem.PerformClick();
                                        return;
                                    }
                                }
                            }
                        }
                        #endregion
                    }
                }
            }

            // skipBtnCmd is cleared only after base processing, so a command dispatched during
            // this message blocks any repeat until the message ends.
            base.WndProc(ref m);
            this.skipBtnCmd = false;
        }

        /// <summary>
        /// Set by Btn_Cmd_Click in docked mode and cleared at the end of WndProc; see both for the
        /// one-command-per-message rule.
        /// </summary>
        private bool skipBtnCmd = false;

        /// <summary>
        /// Walks the menu tree depth first. Entries with children recurse, and tagged leaves hook
        /// their parent drop-down's KeyDown for F7 security handling. Top-level items are never
        /// tested for a Tag themselves.
        /// </summary>
        private void AddMenuItemHandlers(ToolStripMenuItem menuItem)
        {
            for (int index=0; index < menuItem.DropDownItems.Count; index++)
            {
                if (!(menuItem.DropDownItems[index] is ToolStripSeparator) && menuItem.DropDownItems[index] is ToolStripMenuItem)
                {
                    if (((ToolStripMenuItem)menuItem.DropDownItems[index]).DropDownItems.Count > 0)
                    {
                        AddMenuItemHandlers((ToolStripMenuItem)menuItem.DropDownItems[index]);
                    }
                    else
                    {
                        if (menuItem.DropDownItems[index].Tag != null)
                        {
                            // The handler is attached to the parent drop-down once, however many tagged leaf
                            // items it holds.
                            menuItem.DropDown.KeyDown -= DropDownItem_KeyDown;
                            menuItem.DropDown.KeyDown += DropDownItem_KeyDown;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Mirrors AddMenuItemHandlers over the same tree, so every drop-down hooked at load is
        /// unhooked on close. Removing a handler that was never added is harmless.
        /// </summary>
        private void RemoveMenuItemHandlers(ToolStripMenuItem menuItem)
        {
            for (int index = 0; index < menuItem.DropDownItems.Count; index++)
            {
                if (!(menuItem.DropDownItems[index] is ToolStripSeparator) && menuItem.DropDownItems[index] is ToolStripMenuItem)
                {
                    if (((ToolStripMenuItem)menuItem.DropDownItems[index]).DropDownItems.Count > 0)
                    {
                        RemoveMenuItemHandlers((ToolStripMenuItem)menuItem.DropDownItems[index]);
                    }
                    else
                    {
                        if (menuItem.DropDownItems[index].Tag != null)
                        {
                            menuItem.DropDown.KeyDown -= DropDownItem_KeyDown;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// F7 in a drop-down opens its option security through SetOptionSecurity, and in security
        /// mode the menu's indicators are refreshed afterwards. Other keys are ignored.
        /// </summary>
        private void DropDownItem_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode != Keys.F7)
            {
                return;
            }

            ToolStripDropDownMenu dropDown = (ToolStripDropDownMenu)sender;
            FormManager.SetOptionSecurity(dropDown);

            if (this.IsShowingSecurity)
            {
                FormManager.UpdateSecurityIndicatorForMenuItem(this, dropDown);
            }
        }

        /// <summary>
        /// Turning security view on first leaves field-history mode, then resolves unsaved edits,
        /// and finally marks indicators here and in the docked window. Turning it off clears them,
        /// then starts a new record when the record-number box is enabled, or reloads the record
        /// otherwise.
        /// </summary>
        private void Mnu_ViewSecurity_Click(object sender, EventArgs eventArgs)
        {
            if (Mnu_ViewSecurity.Checked)
            {
                if (this.IsShowingFieldHistory)
                {
                    Mnu_ViewFieldHistory.PerformClick();
                }

                if (IsRecordChanged() != 0)
                {
                    decimal ratecodeId = MBString.Str_Num_Val(Text1[0].Text);
                    string message;

                    message = "This record contains unsaved changes. Do you want to save these changes before viewing security?" + "\n\n"
                            + "   " + Convert.ToChar("•") + " Click Yes to save your changes." + "\n" 
                            + "   " + Convert.ToChar("•") + " Click No to discard your changes." + "\n" 
                            + "   " + Convert.ToChar("•") + " Click Cancel to return to the record without viewing security.";
                        
                    DialogResult result = (DialogResult)MBMessageBox.mbMsgBox(message, MBMessageBoxButtons.YesNoCancel);

                    if (result == DialogResult.Yes)
                    {
                        this.Mnu_Save.PerformClick();

                        if (IsRecordChanged() != 0)
                        {
                            this.Mnu_ViewSecurity.Checked = false;
                            return;
                        }

                        using (Connection connection = DatabaseConnection.singleton.Database.CreateConnection())
                        {
                            Dsp_Rcd(connection, ratecodeId);
                        }
                    }
                    else if (result == DialogResult.No)
                    {
                        using (Connection connection = DatabaseConnection.singleton.Database.CreateConnection())
                        {
                            // No discards edits by reloading. A record that was never saved has
                            // nothing to reload, so the form is reset to a new one after its flag
                            // is cleared.
                            if (MiddleMan.RecordExists(connection, ThsFle, ratecodeId.ToString(), "recnum"))
                            {
                                Dsp_Rcd(connection, ratecodeId);
                            }
                            else
                            {
                                this.Changes = 0;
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

                this.IsShowingSecurity = true;
                FormManager.SetSecurityIndicators(this, this.MainMenu1);
                this._udfMan.IsShowingSecurity = true;

                if (_udfMan.IsBoltedEntryScreen && customFields != null && customFields.Visible)
                {
                    customFields.IsShowingSecurity = true;
                    customFields.SetSecurityIndicators();
                }
            }
            else
            {
                this.IsShowingSecurity = false;
                FormManager.ClearSecurityIndicators(this, this.MainMenu1);
                this._udfMan.IsShowingSecurity = false;

                if (_udfMan.IsBoltedEntryScreen && customFields != null && customFields.Visible)
                {
                    customFields.IsShowingSecurity = false;
                    customFields.ClearSecurityIndicators();
                }

                if (this.Text1[0].Enabled)
                {
                    Mnu_New.PerformClick();
                }
                else
                {
                    using (Connection connection = DatabaseConnection.singleton.Database.CreateConnection())
                    {
                        Dsp_Rcd(connection, MBString.Str_Num_Val(Text1[0].Text));
                    }
                }
            }
        }


        #endregion

        #region Designer

        private System.ComponentModel.IContainer components;
        public System.Windows.Forms.ToolTip ToolTip1;
        public System.Windows.Forms.ToolStripMenuItem Mnu_New;
        public System.Windows.Forms.ToolStripMenuItem Mnu_Save;
        public System.Windows.Forms.ToolStripMenuItem Mnu_Recall;
        public System.Windows.Forms.ToolStripSeparator Mnu_FileSep2;
        public System.Windows.Forms.ToolStripMenuItem Mnu_Find;
        public System.Windows.Forms.ToolStripMenuItem Mnu_Count;
        public System.Windows.Forms.ToolStripSeparator Mnu_sep;
        public System.Windows.Forms.ToolStripMenuItem Mnu_Print;
        public System.Windows.Forms.ToolStripSeparator Mnu_FileSep3;
        public System.Windows.Forms.ToolStripMenuItem Mnu_SaveTmpl;
        public System.Windows.Forms.ToolStripMenuItem Mnu_Template;
        public System.Windows.Forms.ToolStripMenuItem Mnu_File;
        public System.Windows.Forms.ToolStripMenuItem Mnu_Delete;
        public System.Windows.Forms.ToolStripMenuItem Mnu_Copy;
        public System.Windows.Forms.ToolStripMenuItem Mnu_Paste;
        public System.Windows.Forms.ToolStripSeparator Mnu_EditSep;
        public System.Windows.Forms.ToolStripMenuItem Mnu_Notes;
        public System.Windows.Forms.ToolStripSeparator Mnu_EditSep2;
        public System.Windows.Forms.ToolStripMenuItem Mnu_Undo;
        public System.Windows.Forms.ToolStripMenuItem Mnu_Edit;
        public System.Windows.Forms.ToolStripMenuItem Mnu_RcvPln;
        public System.Windows.Forms.ToolStripMenuItem Mnu_Options;
        public System.Windows.Forms.ToolStripMenuItem Mnu_Context;
        public System.Windows.Forms.ToolStripMenuItem Mnu_Help;
        private System.Windows.Forms.ToolStripMenuItem _Mnu_Pop_0;
        public System.Windows.Forms.ToolStripMenuItem Mnu_PopUp;
        public System.Windows.Forms.MenuStrip MainMenu1;
        public ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox Text2;
        private System.Windows.Forms.Button _Btn_Gtx_1;
        public ZalriRix.MasterBuilder.UIManagement.MBGrid Grid1;
        private System.Windows.Forms.Button _Btn_View_1;
        private ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox _Text1_16;
        private ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox _Text1_15;
        public ZalriRix.MasterBuilder.CodePort.Controls.VbxPanel Frame2;
        private ZalriRix.MasterBuilder.CodePort.Controls.VbxPictureBox _Btn_Find_0;
        private ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox _Text1_12;
        private ZalriRix.MasterBuilder.CodePort.Controls.VbxCheckBox _Check1_2;
        private ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox _Text1_2;
        private ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox _Text1_1;
        private ZalriRix.MasterBuilder.CodePort.Controls.VbxCheckBox _Check1_1;
        private ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox _Text1_19;
        private ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox _Text1_33;
        private ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox _Text1_0;
        private ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox _Text1_18;
        private ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox _Text1_17;
        private ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox _Text1_7;
        private ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox _Text1_8;
        private System.Windows.Forms.Button _Btn_Sht_0;
        private System.Windows.Forms.Button _Btn_Wnd_0;
        private ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox _Text1_3;
        public System.Windows.Forms.StatusStrip StatusBar1;
        private System.Windows.Forms.ToolStripStatusLabel StatuBar1;
        private System.Windows.Forms.ToolStripMenuItem Mnu_Attachments;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        public System.Windows.Forms.ToolStripMenuItem Mnu_Exit;
        public ZalriRix.MasterBuilder.CodePort.Controls.MBToolBar mbToolBar1;
        private System.Windows.Forms.Panel pnlOptionButtons;
        private System.Windows.Forms.ToolStripMenuItem Mnu_View;
        private System.Windows.Forms.ToolStripMenuItem Mnu_ViewRecordHistory;
        private System.Windows.Forms.ToolStripMenuItem Mnu_ViewFieldHistory;
        private System.Windows.Forms.ToolStripMenuItem Mnu_UserDefinedFields;
        private System.Windows.Forms.ToolStripStatusLabel toolStripStatusLabel_GridSum;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
        private System.Windows.Forms.ToolStripMenuItem Mnu_ViewSecurity;
        private System.Windows.Forms.ToolStripMenuItem Mnu_SavePrint;
        public ZalriRix.MasterBuilder.CodePort.Controls.AlertNotes ImportantNotes;

        /// <summary>
        /// Disposes the designer's component container, which owns the tooltip, before the base
        /// class releases the rest of the form.
        /// </summary>
        [DebuggerNonUserCode()]
        protected override void Dispose(bool Disposing)
        {
            if (Disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(Disposing);
        }

        /// <summary>
        /// Builds the designer layout. Grid1's Tag holds "pnrcln". Each Text1 box carries the
        /// plnrcd column it binds to in DataField: 0 recnum, 1 plnnum, 3 jobnum, 8 phsnum, 33
        /// ntetxt, with the others below. Text1[0] starts disabled and Text1[33] hidden.
        /// </summary>
        [DebuggerStepThrough()]
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Frm6_11_5));
            System.Drawing.StringFormat stringFormat1 = new System.Drawing.StringFormat();
            System.Drawing.StringFormat stringFormat2 = new System.Drawing.StringFormat();
            this.ToolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this._Btn_Gtx_1 = new System.Windows.Forms.Button();
            this._Btn_View_1 = new System.Windows.Forms.Button();
            this._Btn_Find_0 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxPictureBox();
            this._Btn_Sht_0 = new System.Windows.Forms.Button();
            this._Btn_Wnd_0 = new System.Windows.Forms.Button();
            this.MainMenu1 = new System.Windows.Forms.MenuStrip();
            this.Mnu_File = new System.Windows.Forms.ToolStripMenuItem();
            this.Mnu_New = new System.Windows.Forms.ToolStripMenuItem();
            this.Mnu_Save = new System.Windows.Forms.ToolStripMenuItem();
            this.Mnu_Recall = new System.Windows.Forms.ToolStripMenuItem();
            this.Mnu_FileSep2 = new System.Windows.Forms.ToolStripSeparator();
            this.Mnu_Find = new System.Windows.Forms.ToolStripMenuItem();
            this.Mnu_Count = new System.Windows.Forms.ToolStripMenuItem();
            this.Mnu_sep = new System.Windows.Forms.ToolStripSeparator();
            this.Mnu_Print = new System.Windows.Forms.ToolStripMenuItem();
            this.Mnu_FileSep3 = new System.Windows.Forms.ToolStripSeparator();
            this.Mnu_SaveTmpl = new System.Windows.Forms.ToolStripMenuItem();
            this.Mnu_Template = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.Mnu_Exit = new System.Windows.Forms.ToolStripMenuItem();
            this.Mnu_Edit = new System.Windows.Forms.ToolStripMenuItem();
            this.Mnu_Delete = new System.Windows.Forms.ToolStripMenuItem();
            this.Mnu_Copy = new System.Windows.Forms.ToolStripMenuItem();
            this.Mnu_Paste = new System.Windows.Forms.ToolStripMenuItem();
            this.Mnu_EditSep = new System.Windows.Forms.ToolStripSeparator();
            this.Mnu_UserDefinedFields = new System.Windows.Forms.ToolStripMenuItem();
            this.Mnu_Notes = new System.Windows.Forms.ToolStripMenuItem();
            this.Mnu_Attachments = new System.Windows.Forms.ToolStripMenuItem();
            this.Mnu_EditSep2 = new System.Windows.Forms.ToolStripSeparator();
            this.Mnu_Undo = new System.Windows.Forms.ToolStripMenuItem();
            this.Mnu_View = new System.Windows.Forms.ToolStripMenuItem();
            this.Mnu_ViewRecordHistory = new System.Windows.Forms.ToolStripMenuItem();
            this.Mnu_ViewFieldHistory = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.Mnu_ViewSecurity = new System.Windows.Forms.ToolStripMenuItem();
            this.Mnu_Options = new System.Windows.Forms.ToolStripMenuItem();
            this.Mnu_RcvPln = new System.Windows.Forms.ToolStripMenuItem();
            this.Mnu_Help = new System.Windows.Forms.ToolStripMenuItem();
            this.Mnu_Context = new System.Windows.Forms.ToolStripMenuItem();
            this.Mnu_PopUp = new System.Windows.Forms.ToolStripMenuItem();
            this._Mnu_Pop_0 = new System.Windows.Forms.ToolStripMenuItem();
            this.Text2 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
            this.Grid1 = new ZalriRix.MasterBuilder.UIManagement.MBGrid();
            this.Frame2 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxPanel();
            this._Text1_16 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
            this._Text1_15 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
            this._Text1_12 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
            this._Check1_2 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxCheckBox();
            this._Text1_2 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
            this._Text1_1 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
            this._Check1_1 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxCheckBox();
            this._Text1_19 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
            this._Text1_33 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
            this._Text1_0 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
            this._Text1_18 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
            this._Text1_17 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
            this._Text1_7 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
            this._Text1_8 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
            this._Text1_3 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
            this.StatusBar1 = new System.Windows.Forms.StatusStrip();
            this.StatuBar1 = new System.Windows.Forms.ToolStripStatusLabel();
            this.toolStripStatusLabel_GridSum = new System.Windows.Forms.ToolStripStatusLabel();
            this.mbToolBar1 = new ZalriRix.MasterBuilder.CodePort.Controls.MBToolBar();
            this.pnlOptionButtons = new System.Windows.Forms.Panel();
            this.Mnu_SavePrint = new System.Windows.Forms.ToolStripMenuItem();
            this.ImportantNotes = new ZalriRix.MasterBuilder.CodePort.Controls.AlertNotes();
            ((System.ComponentModel.ISupportInitialize)(this._Btn_Find_0)).BeginInit();
            this.MainMenu1.SuspendLayout();
            this.Frame2.SuspendLayout();
            this.StatusBar1.SuspendLayout();
            this.pnlOptionButtons.SuspendLayout();
            this.SuspendLayout();
            // 
            // _Btn_Gtx_1
            // 
            this._Btn_Gtx_1.BackColor = System.Drawing.SystemColors.Control;
            this._Btn_Gtx_1.Cursor = System.Windows.Forms.Cursors.Default;
            this._Btn_Gtx_1.FlatAppearance.BorderColor = System.Drawing.SystemColors.ControlDark;
            this._Btn_Gtx_1.FlatAppearance.MouseDownBackColor = System.Drawing.SystemColors.MenuBar;
            this._Btn_Gtx_1.FlatAppearance.MouseOverBackColor = System.Drawing.SystemColors.MenuBar;
            this._Btn_Gtx_1.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this._Btn_Gtx_1.ForeColor = System.Drawing.SystemColors.ControlText;
            this._Btn_Gtx_1.Image = ((System.Drawing.Image)(resources.GetObject("_Btn_Gtx_1.Image")));
            this._Btn_Gtx_1.Location = new System.Drawing.Point(291, 227);
            this._Btn_Gtx_1.Name = "_Btn_Gtx_1";
            this._Btn_Gtx_1.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._Btn_Gtx_1.Size = new System.Drawing.Size(17, 20);
            this._Btn_Gtx_1.TabIndex = 41;
            this._Btn_Gtx_1.TabStop = false;
            this.ToolTip1.SetToolTip(this._Btn_Gtx_1, "Display lookup window");
            this._Btn_Gtx_1.UseVisualStyleBackColor = false;
            this._Btn_Gtx_1.Click += new System.EventHandler(this.Btn_Gtx_Click);
            // 
            // _Btn_View_1
            // 
            this._Btn_View_1.BackColor = System.Drawing.SystemColors.Control;
            this._Btn_View_1.Cursor = System.Windows.Forms.Cursors.Default;
            this._Btn_View_1.ForeColor = System.Drawing.SystemColors.ControlText;
            this._Btn_View_1.Location = new System.Drawing.Point(5, 3);
            this._Btn_View_1.Name = "_Btn_View_1";
            this._Btn_View_1.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._Btn_View_1.Size = new System.Drawing.Size(120, 25);
            this._Btn_View_1.TabIndex = 38;
            this._Btn_View_1.TabStop = false;
            this._Btn_View_1.Tag = "mscfld.61150a";
            this._Btn_View_1.Text = "Plan Distribution";
            this.ToolTip1.SetToolTip(this._Btn_View_1, "Edit plan distribution list ");
            this._Btn_View_1.UseVisualStyleBackColor = true;
            this._Btn_View_1.Click += new System.EventHandler(this.Btn_View_Click);
            // 
            // _Btn_Find_0
            // 
            this._Btn_Find_0.BackColor = System.Drawing.Color.FromArgb(255, 255, 128);
            this._Btn_Find_0.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this._Btn_Find_0.CurrentX = 0;
            this._Btn_Find_0.CurrentY = 0;
            this._Btn_Find_0.Cursor = System.Windows.Forms.Cursors.Default;
            this._Btn_Find_0.DataField = "";
            this._Btn_Find_0.DragIcon = null;
            this._Btn_Find_0.DrawMode = 0;
            this._Btn_Find_0.DrawStyle = 0;
            this._Btn_Find_0.DrawWidth = 1;
            this._Btn_Find_0.FillColor = System.Drawing.Color.Empty;
            this._Btn_Find_0.FillStyle = 0;
            this._Btn_Find_0.Location = new System.Drawing.Point(40, 60);
            this._Btn_Find_0.MouseIcon = null;
            this._Btn_Find_0.Name = "_Btn_Find_0";
            this._Btn_Find_0.Redraw = true;
            this._Btn_Find_0.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._Btn_Find_0.Size = new System.Drawing.Size(4, 20);
            this._Btn_Find_0.TabIndex = 34;
            this._Btn_Find_0.TabStop = false;
            stringFormat1.Alignment = System.Drawing.StringAlignment.Near;
            stringFormat1.FormatFlags = System.Drawing.StringFormatFlags.FitBlackBox | System.Drawing.StringFormatFlags.LineLimit | System.Drawing.StringFormatFlags.NoClip;
            stringFormat1.HotkeyPrefix = System.Drawing.Text.HotkeyPrefix.None;
            stringFormat1.LineAlignment = System.Drawing.StringAlignment.Near;
            stringFormat1.Trimming = System.Drawing.StringTrimming.None;
            this._Btn_Find_0.TextWidthStringFormat = stringFormat1;
            this.ToolTip1.SetToolTip(this._Btn_Find_0, "Searchable field (use PgUp and PgDn)");
            this._Btn_Find_0.Visible = false;
            this._Btn_Find_0.Click += new System.EventHandler(this.Btn_Find_Click);
            this._Btn_Find_0.MouseDown += new System.Windows.Forms.MouseEventHandler(this.Btn_Find_MouseDown);
            // 
            // _Btn_Sht_0
            // 
            this._Btn_Sht_0.BackColor = System.Drawing.SystemColors.Control;
            this._Btn_Sht_0.Cursor = System.Windows.Forms.Cursors.Default;
            this._Btn_Sht_0.FlatAppearance.BorderColor = System.Drawing.SystemColors.Control;
            this._Btn_Sht_0.FlatAppearance.BorderSize = 0;
            this._Btn_Sht_0.FlatAppearance.MouseDownBackColor = System.Drawing.SystemColors.MenuBar;
            this._Btn_Sht_0.FlatAppearance.MouseOverBackColor = System.Drawing.SystemColors.MenuBar;
            this._Btn_Sht_0.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this._Btn_Sht_0.ForeColor = System.Drawing.SystemColors.ControlText;
            this._Btn_Sht_0.Image = ZalriRix.MasterBuilder.Properties.Resources.Shortcut;
            this._Btn_Sht_0.Location = new System.Drawing.Point(50, 60);
            this._Btn_Sht_0.Name = "_Btn_Sht_0";
            this._Btn_Sht_0.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._Btn_Sht_0.Size = new System.Drawing.Size(20, 23);
            this._Btn_Sht_0.TabIndex = 25;
            this._Btn_Sht_0.TabStop = false;
            this.ToolTip1.SetToolTip(this._Btn_Sht_0, "View/Add records");
            this._Btn_Sht_0.UseVisualStyleBackColor = false;
            this._Btn_Sht_0.Visible = false;
            this._Btn_Sht_0.Click += new System.EventHandler(this.Btn_Sht_Click);
            this._Btn_Sht_0.MouseEnter += new System.EventHandler(this.Btn_Sht_MouseEnter);
            this._Btn_Sht_0.MouseLeave += new System.EventHandler(this.Btn_Sht_MouseLeave);
            // 
            // _Btn_Wnd_0
            // 
            this._Btn_Wnd_0.BackColor = System.Drawing.SystemColors.Control;
            this._Btn_Wnd_0.Cursor = System.Windows.Forms.Cursors.Default;
            this._Btn_Wnd_0.FlatAppearance.BorderColor = System.Drawing.SystemColors.Control;
            this._Btn_Wnd_0.FlatAppearance.BorderSize = 0;
            this._Btn_Wnd_0.FlatAppearance.MouseDownBackColor = System.Drawing.SystemColors.MenuBar;
            this._Btn_Wnd_0.FlatAppearance.MouseOverBackColor = System.Drawing.SystemColors.MenuBar;
            this._Btn_Wnd_0.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this._Btn_Wnd_0.ForeColor = System.Drawing.SystemColors.ControlText;
            this._Btn_Wnd_0.Image = ((System.Drawing.Image)(resources.GetObject("_Btn_Wnd_0.Image")));
            this._Btn_Wnd_0.Location = new System.Drawing.Point(12, 60);
            this._Btn_Wnd_0.Name = "_Btn_Wnd_0";
            this._Btn_Wnd_0.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._Btn_Wnd_0.Size = new System.Drawing.Size(20, 23);
            this._Btn_Wnd_0.TabIndex = 24;
            this._Btn_Wnd_0.TabStop = false;
            this.ToolTip1.SetToolTip(this._Btn_Wnd_0, "Display lookup window");
            this._Btn_Wnd_0.UseVisualStyleBackColor = false;
            this._Btn_Wnd_0.Visible = false;
            this._Btn_Wnd_0.Click += new System.EventHandler(this.Btn_Wnd_Click);
            this._Btn_Wnd_0.MouseEnter += new System.EventHandler(this.Btn_Wnd_MouseEnter);
            this._Btn_Wnd_0.MouseLeave += new System.EventHandler(this.Btn_Wnd_MouseLeave);
            // 
            // MainMenu1
            // 
            this.MainMenu1.BackColor = System.Drawing.SystemColors.MenuBar;
            this.MainMenu1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.Mnu_File,
            this.Mnu_Edit,
            this.Mnu_View,
            this.Mnu_Options,
            this.Mnu_Help,
            this.Mnu_PopUp});
            this.MainMenu1.Location = new System.Drawing.Point(0, 0);
            this.MainMenu1.Name = "MainMenu1";
            this.MainMenu1.Size = new System.Drawing.Size(704, 24);
            this.MainMenu1.TabIndex = 43;
            // 
            // Mnu_File
            // 
            this.Mnu_File.BackColor = System.Drawing.SystemColors.Control;
            this.Mnu_File.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.Mnu_New,
            this.Mnu_Save,
            this.Mnu_SavePrint,
            this.Mnu_Recall,
            this.Mnu_FileSep2,
            this.Mnu_Find,
            this.Mnu_Count,
            this.Mnu_sep,
            this.Mnu_Print,
            this.Mnu_FileSep3,
            this.Mnu_SaveTmpl,
            this.Mnu_Template,
            this.toolStripSeparator1,
            this.Mnu_Exit});
            this.Mnu_File.ForeColor = System.Drawing.SystemColors.ControlText;
            this.Mnu_File.Name = "Mnu_File";
            this.Mnu_File.Size = new System.Drawing.Size(37, 20);
            this.Mnu_File.Text = "&File";
            // 
            // Mnu_New
            // 
            this.Mnu_New.Name = "Mnu_New";
            this.Mnu_New.ShortcutKeys = System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.N;
            this.Mnu_New.Size = new System.Drawing.Size(229, 22);
            this.Mnu_New.Text = "&New";
            this.Mnu_New.Click += new System.EventHandler(this.Mnu_New_Click);
            // 
            // Mnu_Save
            // 
            this.Mnu_Save.Name = "Mnu_Save";
            this.Mnu_Save.ShortcutKeys = System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.S;
            this.Mnu_Save.Size = new System.Drawing.Size(229, 22);
            this.Mnu_Save.Text = "&Save";
            this.Mnu_Save.Click += new System.EventHandler(this.Mnu_Save_Click);
            // 
            // Mnu_Recall
            // 
            this.Mnu_Recall.Name = "Mnu_Recall";
            this.Mnu_Recall.ShortcutKeys = System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.R;
            this.Mnu_Recall.Size = new System.Drawing.Size(229, 22);
            this.Mnu_Recall.Text = "&Recall";
            this.Mnu_Recall.Click += new System.EventHandler(this.Mnu_Recall_Click);
            // 
            // Mnu_FileSep2
            // 
            this.Mnu_FileSep2.Name = "Mnu_FileSep2";
            this.Mnu_FileSep2.Size = new System.Drawing.Size(226, 6);
            // 
            // Mnu_Find
            // 
            this.Mnu_Find.Name = "Mnu_Find";
            this.Mnu_Find.ShortcutKeys = System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.F;
            this.Mnu_Find.Size = new System.Drawing.Size(229, 22);
            this.Mnu_Find.Text = "&Find";
            this.Mnu_Find.Click += new System.EventHandler(this.Mnu_Find_Click);
            // 
            // Mnu_Count
            // 
            this.Mnu_Count.Name = "Mnu_Count";
            this.Mnu_Count.Size = new System.Drawing.Size(229, 22);
            this.Mnu_Count.Text = "&Count";
            this.Mnu_Count.Click += new System.EventHandler(this.Mnu_Count_Click);
            // 
            // Mnu_sep
            // 
            this.Mnu_sep.Name = "Mnu_sep";
            this.Mnu_sep.Size = new System.Drawing.Size(226, 6);
            // 
            // Mnu_Print
            // 
            this.Mnu_Print.Name = "Mnu_Print";
            this.Mnu_Print.ShortcutKeys = System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.P;
            this.Mnu_Print.Size = new System.Drawing.Size(229, 22);
            this.Mnu_Print.Text = "&Print";
            this.Mnu_Print.Click += new System.EventHandler(this.Mnu_Print_Click);
            // 
            // Mnu_FileSep3
            // 
            this.Mnu_FileSep3.Name = "Mnu_FileSep3";
            this.Mnu_FileSep3.Size = new System.Drawing.Size(226, 6);
            // 
            // Mnu_SaveTmpl
            // 
            this.Mnu_SaveTmpl.Name = "Mnu_SaveTmpl";
            this.Mnu_SaveTmpl.Size = new System.Drawing.Size(229, 22);
            this.Mnu_SaveTmpl.Text = "Save As &Template";
            this.Mnu_SaveTmpl.Click += new System.EventHandler(this.Mnu_SaveTmpl_Click);
            // 
            // Mnu_Template
            // 
            this.Mnu_Template.Name = "Mnu_Template";
            this.Mnu_Template.ShortcutKeys = System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.T;
            this.Mnu_Template.Size = new System.Drawing.Size(229, 22);
            this.Mnu_Template.Text = "&Load/Delete Template";
            this.Mnu_Template.Click += new System.EventHandler(this.Mnu_Template_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(226, 6);
            // 
            // Mnu_Exit
            // 
            this.Mnu_Exit.Name = "Mnu_Exit";
            this.Mnu_Exit.Size = new System.Drawing.Size(229, 22);
            this.Mnu_Exit.Text = "E&xit";
            this.Mnu_Exit.Click += new System.EventHandler(this.Mnu_Exit_Click);
            // 
            // Mnu_Edit
            // 
            this.Mnu_Edit.BackColor = System.Drawing.SystemColors.Control;
            this.Mnu_Edit.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.Mnu_Delete,
            this.Mnu_Copy,
            this.Mnu_Paste,
            this.Mnu_EditSep,
            this.Mnu_UserDefinedFields,
            this.Mnu_Notes,
            this.Mnu_Attachments,
            this.Mnu_EditSep2,
            this.Mnu_Undo});
            this.Mnu_Edit.ForeColor = System.Drawing.SystemColors.ControlText;
            this.Mnu_Edit.Name = "Mnu_Edit";
            this.Mnu_Edit.Size = new System.Drawing.Size(39, 20);
            this.Mnu_Edit.Text = "&Edit";
            // 
            // Mnu_Delete
            // 
            this.Mnu_Delete.Name = "Mnu_Delete";
            this.Mnu_Delete.Size = new System.Drawing.Size(182, 22);
            this.Mnu_Delete.Text = "&Delete Plan Record";
            this.Mnu_Delete.Click += new System.EventHandler(this.Mnu_Delete_Click);
            // 
            // Mnu_Copy
            // 
            this.Mnu_Copy.Name = "Mnu_Copy";
            this.Mnu_Copy.Size = new System.Drawing.Size(182, 22);
            this.Mnu_Copy.Text = "&Copy Plan Record";
            this.Mnu_Copy.Click += new System.EventHandler(this.Mnu_Copy_Click);
            // 
            // Mnu_Paste
            // 
            this.Mnu_Paste.Name = "Mnu_Paste";
            this.Mnu_Paste.Size = new System.Drawing.Size(182, 22);
            this.Mnu_Paste.Text = "&Paste Plan Record";
            this.Mnu_Paste.Click += new System.EventHandler(this.Mnu_Paste_Click);
            // 
            // Mnu_EditSep
            // 
            this.Mnu_EditSep.Name = "Mnu_EditSep";
            this.Mnu_EditSep.Size = new System.Drawing.Size(179, 6);
            // 
            // Mnu_UserDefinedFields
            // 
            this.Mnu_UserDefinedFields.Name = "Mnu_UserDefinedFields";
            this.Mnu_UserDefinedFields.Size = new System.Drawing.Size(182, 22);
            this.Mnu_UserDefinedFields.Text = "Custom &Fields";
            this.Mnu_UserDefinedFields.Click += new System.EventHandler(this.Mnu_UserDefinedFields_Click);
            // 
            // Mnu_Notes
            // 
            this.Mnu_Notes.Name = "Mnu_Notes";
            this.Mnu_Notes.Size = new System.Drawing.Size(182, 22);
            this.Mnu_Notes.Text = "Plan Record &Notes";
            this.Mnu_Notes.Click += new System.EventHandler(this.Mnu_Notes_Click);
            // 
            // Mnu_Attachments
            // 
            this.Mnu_Attachments.Name = "Mnu_Attachments";
            this.Mnu_Attachments.Size = new System.Drawing.Size(182, 22);
            this.Mnu_Attachments.Text = "&Attachments";
            this.Mnu_Attachments.Click += new System.EventHandler(this.Mnu_Attachments_Click);
            // 
            // Mnu_EditSep2
            // 
            this.Mnu_EditSep2.Name = "Mnu_EditSep2";
            this.Mnu_EditSep2.Size = new System.Drawing.Size(179, 6);
            // 
            // Mnu_Undo
            // 
            this.Mnu_Undo.Name = "Mnu_Undo";
            this.Mnu_Undo.ShortcutKeys = System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.Z;
            this.Mnu_Undo.Size = new System.Drawing.Size(182, 22);
            this.Mnu_Undo.Text = "&Undo Typing";
            this.Mnu_Undo.Click += new System.EventHandler(this.Mnu_Undo_Click);
            // 
            // Mnu_View
            // 
            this.Mnu_View.BackColor = System.Drawing.SystemColors.Control;
            this.Mnu_View.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.Mnu_ViewRecordHistory,
            this.Mnu_ViewFieldHistory,
            this.toolStripSeparator2,
            this.Mnu_ViewSecurity});
            this.Mnu_View.ForeColor = System.Drawing.SystemColors.ControlText;
            this.Mnu_View.Name = "Mnu_View";
            this.Mnu_View.Size = new System.Drawing.Size(44, 20);
            this.Mnu_View.Text = "&View";
            // 
            // Mnu_ViewRecordHistory
            // 
            this.Mnu_ViewRecordHistory.Name = "Mnu_ViewRecordHistory";
            this.Mnu_ViewRecordHistory.Size = new System.Drawing.Size(152, 22);
            this.Mnu_ViewRecordHistory.Text = "&Record History";
            this.Mnu_ViewRecordHistory.Click += new System.EventHandler(this.Mnu_ViewRecordHistory_Click);
            // 
            // Mnu_ViewFieldHistory
            // 
            this.Mnu_ViewFieldHistory.CheckOnClick = true;
            this.Mnu_ViewFieldHistory.Name = "Mnu_ViewFieldHistory";
            this.Mnu_ViewFieldHistory.Size = new System.Drawing.Size(152, 22);
            this.Mnu_ViewFieldHistory.Text = "&Field History";
            this.Mnu_ViewFieldHistory.Click += new System.EventHandler(this.Mnu_ViewFieldHistory_Click);
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            this.toolStripSeparator2.Size = new System.Drawing.Size(149, 6);
            // 
            // Mnu_ViewSecurity
            // 
            this.Mnu_ViewSecurity.CheckOnClick = true;
            this.Mnu_ViewSecurity.Name = "Mnu_ViewSecurity";
            this.Mnu_ViewSecurity.Size = new System.Drawing.Size(152, 22);
            this.Mnu_ViewSecurity.Text = "&Security";
            this.Mnu_ViewSecurity.Click += new System.EventHandler(this.Mnu_ViewSecurity_Click);
            // 
            // Mnu_Options
            // 
            this.Mnu_Options.BackColor = System.Drawing.SystemColors.Control;
            this.Mnu_Options.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.Mnu_RcvPln});
            this.Mnu_Options.ForeColor = System.Drawing.SystemColors.ControlText;
            this.Mnu_Options.Name = "Mnu_Options";
            this.Mnu_Options.Size = new System.Drawing.Size(61, 20);
            this.Mnu_Options.Text = "&Options";
            // 
            // Mnu_RcvPln
            // 
            this.Mnu_RcvPln.Name = "Mnu_RcvPln";
            this.Mnu_RcvPln.ShortcutKeys = System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.F1;
            this.Mnu_RcvPln.Size = new System.Drawing.Size(208, 22);
            this.Mnu_RcvPln.Tag = "mscfld.61150a";
            this.Mnu_RcvPln.Text = "&Plan Distribution";
            this.Mnu_RcvPln.Click += new System.EventHandler(this.Mnu_RcvPln_Click);
            // 
            // Mnu_Help
            // 
            this.Mnu_Help.BackColor = System.Drawing.SystemColors.Control;
            this.Mnu_Help.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.Mnu_Context});
            this.Mnu_Help.ForeColor = System.Drawing.SystemColors.ControlText;
            this.Mnu_Help.Name = "Mnu_Help";
            this.Mnu_Help.Size = new System.Drawing.Size(44, 20);
            this.Mnu_Help.Text = "&Help";
            this.Mnu_Help.Click += new System.EventHandler(this.mnu_Help_Click);
            // 
            // Mnu_Context
            // 
            this.Mnu_Context.Name = "Mnu_Context";
            this.Mnu_Context.ShortcutKeys = System.Windows.Forms.Keys.F1;
            this.Mnu_Context.Size = new System.Drawing.Size(195, 22);
            this.Mnu_Context.Text = "&About this Window";
            this.Mnu_Context.Click += new System.EventHandler(this.mnu_Context_Click);
            // 
            // Mnu_PopUp
            // 
            this.Mnu_PopUp.BackColor = System.Drawing.SystemColors.Control;
            this.Mnu_PopUp.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this._Mnu_Pop_0});
            this.Mnu_PopUp.ForeColor = System.Drawing.SystemColors.ControlText;
            this.Mnu_PopUp.Name = "Mnu_PopUp";
            this.Mnu_PopUp.Size = new System.Drawing.Size(85, 20);
            this.Mnu_PopUp.Text = "Mnu_PopUp";
            this.Mnu_PopUp.Visible = false;
            // 
            // _Mnu_Pop_0
            // 
            this._Mnu_Pop_0.Name = "_Mnu_Pop_0";
            this._Mnu_Pop_0.Size = new System.Drawing.Size(202, 22);
            this._Mnu_Pop_0.Text = "Display Lookup Window";
            this._Mnu_Pop_0.Click += new System.EventHandler(this.Mnu_Pop_Click);
            // 
            // Text2
            // 
            this.Text2.AcceptsReturn = true;
            this.Text2.BackColor = System.Drawing.SystemColors.Window;
            this.Text2.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.Text2.Cursor = System.Windows.Forms.Cursors.IBeam;
            this.Text2.DataChanged = true;
            this.Text2.DataField = "";
            this.Text2.ForeColor = System.Drawing.SystemColors.WindowText;
            this.Text2.HasChangeHistory = false;
            this.Text2.HasSecurity = false;
            this.Text2.HideCaret = false;
            this.Text2.IsGridTextBox = true;
            this.Text2.KillF7Default = false;
            this.Text2.Location = new System.Drawing.Point(50, 228);
            this.Text2.MaxLength = 0;
            this.Text2.Name = "Text2";
            this.Text2.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.Text2.SelectTextOnEnter = true;
            this.Text2.Size = new System.Drawing.Size(216, 16);
            this.Text2.SuppressMessages = false;
            this.Text2.SuppressSelectOnFocus = false;
            this.Text2.TabIndex = 42;
            this.Text2.Text = "Text2";
            this.Text2.UnderlineColor = System.Drawing.Color.Red;
            this.Text2.Visible = false;
            this.Text2.TextChanged += new System.EventHandler(this.Text2_TextChanged);
            this.Text2.Enter += new System.EventHandler(this.Text2_Enter);
            this.Text2.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Text2_KeyDown);
            this.Text2.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Text2_KeyPress);
            this.Text2.Leave += new System.EventHandler(this.Text2_Leave);
            this.Text2.MouseDown += new System.Windows.Forms.MouseEventHandler(this.Text2_MouseDown);
            // 
            // Grid1
            // 
            this.Grid1.AllowBigSelection = false;
            this.Grid1.AllowColumnAccessToHiddenRows = false;
            this.Grid1.AllowUserToResizeColumns = true;
            this.Grid1.AllowUserToResizeRows = false;
            this.Grid1.AlternateGridColors = true;
            this.Grid1.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.Grid1.BackColor = System.Drawing.SystemColors.Window;
            this.Grid1.BackColorBkg = System.Drawing.Color.Gray;
            this.Grid1.BackColorFixed = System.Drawing.SystemColors.Control;
            this.Grid1.BackColorSel = System.Drawing.Color.FromArgb(51, 153, 255);
            this.Grid1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.Grid1.Calendar = false;
            this.Grid1.CellAlignment = 1;
            this.Grid1.CellBackColor = System.Drawing.Color.White;
            this.Grid1.CellFontBold = false;
            this.Grid1.CellFontItalic = false;
            this.Grid1.CellFontName = "Segoe UI";
            this.Grid1.CellFontSize = 9F;
            this.Grid1.CellFontStrikeThrough = false;
            this.Grid1.CellFontUnderline = false;
            this.Grid1.CellFontWidth = 9F;
            this.Grid1.CellForeColor = System.Drawing.Color.Black;
            this.Grid1.CellHeaderPicture = null;
            this.Grid1.CellPicture = null;
            this.Grid1.CellPictureAlignment = 0;
            this.Grid1.Clip = "";
            this.Grid1.Col = 1;
            this.Grid1.Cols = 26;
            this.Grid1.ColSel = 1;
            this.Grid1.ColumnHeaderBackColor = System.Drawing.Color.Empty;
            this.Grid1.ColumnHeaderForeColor = System.Drawing.SystemColors.ControlText;
            this.Grid1.ColumnHeadersVisible = true;
            this.Grid1.ColumnHeaderText = "";
            this.Grid1.CtlBackColor = System.Drawing.SystemColors.Control;
            this.Grid1.CtlEnabled = true;
            this.Grid1.CtlForeColor = System.Drawing.SystemColors.WindowText;
            this.Grid1.CtlText = "";
            this.Grid1.CurrentCellEnabled = true;
            this.Grid1.CurrentCellHasChangeHistory = false;
            this.Grid1.CurrentCellOverridden = false;
            this.Grid1.CursorDirection = 0;
            this.Grid1.FillRepeat = true;
            this.Grid1.FixedCols = 1;
            this.Grid1.FixedRows = 1;
            this.Grid1.FocusRect = false;
            this.Grid1.FontWidth = 9F;
            this.Grid1.ForeColorFixed = System.Drawing.SystemColors.ControlText;
            this.Grid1.ForeColorSel = System.Drawing.Color.White;
            this.Grid1.FormatString = "";
            this.Grid1.GridColor = System.Drawing.Color.Silver;
            this.Grid1.GridColorFixed = System.Drawing.Color.Black;
            this.Grid1.GridLinesVisible = true;
            this.Grid1.GridLineWidth = 1;
            this.Grid1.HorisontalGridLinesVisibleOnly = true;
            this.Grid1.IsGridWorkingControl = false;
            this.Grid1.IsShowingChangeHistory = false;
            this.Grid1.KeepLineGuidsWithRowContent = false;
            this.Grid1.KillHighlight = false;
            this.Grid1.LeftCol = 1;
            this.Grid1.Location = new System.Drawing.Point(0, 197);
            this.Grid1.Lookup = false;
            this.Grid1.MaxRows = 5000;
            this.Grid1.MouseIcon = null;
            this.Grid1.Name = "Grid1";
            this.Grid1.NoEditFlag = false;
            this.Grid1.Outlook = false;
            this.Grid1.Picklist = false;
            this.Grid1.PictureBackColor = System.Drawing.SystemColors.Control;
            this.Grid1.PictureType = 0;
            this.Grid1.Quicklist = false;
            this.Grid1.Redraw = false;
            this.Grid1.Row = 1;
            this.Grid1.RowHeadersVisible = true;
            this.Grid1.RowHeightMin = 0;
            this.Grid1.Rows = 21;
            this.Grid1.RowSel = 1;
            this.Grid1.ScrollBars = System.Windows.Forms.ScrollBars.Both;
            this.Grid1.ScrollTrack = false;
            this.Grid1.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.CellSelect;
            this.Grid1.Shortcut = false;
            this.Grid1.Size = new System.Drawing.Size(704, 169);
            this.Grid1.SortColumn = 0;
            this.Grid1.SortOrder = System.Windows.Forms.SortOrder.None;
            this.Grid1.SuppressEnterCell = false;
            this.Grid1.SuppressLeaveCell = false;
            this.Grid1.SupressDefault = false;
            this.Grid1.TabIndex = 12;
            this.Grid1.Tag = "pnrcln";
            this.Grid1.TextDefault = "";
            this.Grid1.TextDisplay = true;
            this.Grid1.TextOffset = 0;
            this.Grid1.TopRow = 1;
            this.Grid1.UserTag1 = "";
            this.Grid1.WordWrap = false;
            this.Grid1.ColResize += new ZalriRix.MasterBuilder.UIManagement.MBGrid.ColResizeHandler(this.Grid1_ColResize);
            this.Grid1.DblClick += new ZalriRix.MasterBuilder.UIManagement.MBGrid.DblClickHandler(this.Grid1_DblClick);
            this.Grid1.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Grid1_KeyDownEvent);
            this.Grid1.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Grid1_KeyPressEvent);
            this.Grid1.ColumnHeaderDblClick += new ZalriRix.MasterBuilder.UIManagement.MBGrid.ColumnHeaderDblClickHandler(this.Grid1_ColumnHeaderDblClick);
            this.Grid1.Leave += new System.EventHandler(this.Grid1_Leave);
            this.Grid1.Enter += new System.EventHandler(this.Grid1_Enter);
            this.Grid1.MouseDown += new System.Windows.Forms.MouseEventHandler(this.Grid1_MouseDownEvent);
            this.Grid1.LeaveCell += new ZalriRix.MasterBuilder.UIManagement.MBGrid.LeaveCellHandler(this.Grid1_LeaveCell);
            this.Grid1.RowColChange += new ZalriRix.MasterBuilder.UIManagement.MBGrid.RowColChangeHandler(this.Grid1_RowColChange);
            this.Grid1.Scroll += new System.Windows.Forms.ScrollEventHandler(this.Grid1_Scroll);
            this.Grid1.MultiCellSelectionChanged += new ZalriRix.MasterBuilder.UIManagement.MBGrid.MultiCellSelectionChangedHandler(this.Grid1_MultiCellSelectionChanged);
            // 
            // Frame2
            // 
            this.Frame2.BackColor = System.Drawing.SystemColors.Control;
            this.Frame2.Controls.Add(this._Text1_16);
            this.Frame2.Controls.Add(this._Text1_15);
            this.Frame2.CurrentX = 0;
            this.Frame2.CurrentY = 0;
            this.Frame2.Cursor = System.Windows.Forms.Cursors.Default;
            this.Frame2.DataField = "";
            this.Frame2.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.Frame2.DrawMode = 0;
            this.Frame2.DrawStyle = 0;
            this.Frame2.DrawWidth = 1;
            this.Frame2.FillColor = System.Drawing.SystemColors.ControlText;
            this.Frame2.FillStyle = 0;
            this.Frame2.ForeColor = System.Drawing.SystemColors.ControlText;
            this.Frame2.Location = new System.Drawing.Point(0, 372);
            this.Frame2.MouseIcon = null;
            this.Frame2.Name = "Frame2";
            this.Frame2.PaintBackground = true;
            this.Frame2.Redraw = true;
            this.Frame2.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.Frame2.Size = new System.Drawing.Size(704, 26);
            this.Frame2.TabIndex = 35;
            stringFormat2.Alignment = System.Drawing.StringAlignment.Near;
            stringFormat2.FormatFlags = System.Drawing.StringFormatFlags.FitBlackBox | System.Drawing.StringFormatFlags.LineLimit | System.Drawing.StringFormatFlags.NoClip;
            stringFormat2.HotkeyPrefix = System.Drawing.Text.HotkeyPrefix.None;
            stringFormat2.LineAlignment = System.Drawing.StringAlignment.Near;
            stringFormat2.Trimming = System.Drawing.StringTrimming.None;
            this.Frame2.TextWidthStringFormat = stringFormat2;
            // 
            // _Text1_16
            // 
            this._Text1_16.AcceptsReturn = true;
            this._Text1_16.BackColor = System.Drawing.SystemColors.Window;
            this._Text1_16.Cursor = System.Windows.Forms.Cursors.IBeam;
            this._Text1_16.DataChanged = true;
            this._Text1_16.DataField = "plnrcd.usrnme";
            this._Text1_16.Enabled = false;
            this._Text1_16.ForeColor = System.Drawing.SystemColors.WindowText;
            this._Text1_16.HasChangeHistory = false;
            this._Text1_16.HasSecurity = false;
            this._Text1_16.HideCaret = false;
            this._Text1_16.IsGridTextBox = false;
            this._Text1_16.KillF7Default = false;
            this._Text1_16.Location = new System.Drawing.Point(315, 0);
            this._Text1_16.MaxLength = 0;
            this._Text1_16.Name = "_Text1_16";
            this._Text1_16.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._Text1_16.SelectTextOnEnter = true;
            this._Text1_16.Size = new System.Drawing.Size(100, 23);
            this._Text1_16.SuppressMessages = false;
            this._Text1_16.SuppressSelectOnFocus = false;
            this._Text1_16.TabIndex = 37;
            this._Text1_16.TabStop = false;
            this._Text1_16.Tag = "";
            this._Text1_16.Text = "User";
            this._Text1_16.UnderlineColor = System.Drawing.Color.Red;
            this._Text1_16.Enter += new System.EventHandler(this.Text1_Enter);
            this._Text1_16.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Text1_KeyDown);
            this._Text1_16.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Text1_KeyPress);
            this._Text1_16.Leave += new System.EventHandler(this.Text1_Leave);
            // 
            // _Text1_15
            // 
            this._Text1_15.AcceptsReturn = true;
            this._Text1_15.BackColor = System.Drawing.SystemColors.Window;
            this._Text1_15.Cursor = System.Windows.Forms.Cursors.IBeam;
            this._Text1_15.DataChanged = true;
            this._Text1_15.DataField = "plnrcd.entdte";
            this._Text1_15.Enabled = false;
            this._Text1_15.ForeColor = System.Drawing.SystemColors.WindowText;
            this._Text1_15.HasChangeHistory = false;
            this._Text1_15.HasSecurity = false;
            this._Text1_15.HideCaret = false;
            this._Text1_15.IsGridTextBox = false;
            this._Text1_15.KillF7Default = false;
            this._Text1_15.Location = new System.Drawing.Point(115, 0);
            this._Text1_15.MaxLength = 0;
            this._Text1_15.Name = "_Text1_15";
            this._Text1_15.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._Text1_15.SelectTextOnEnter = true;
            this._Text1_15.Size = new System.Drawing.Size(100, 23);
            this._Text1_15.SuppressMessages = false;
            this._Text1_15.SuppressSelectOnFocus = false;
            this._Text1_15.TabIndex = 36;
            this._Text1_15.TabStop = false;
            this._Text1_15.Tag = "";
            this._Text1_15.Text = "Entered";
            this._Text1_15.UnderlineColor = System.Drawing.Color.Red;
            this._Text1_15.Enter += new System.EventHandler(this.Text1_Enter);
            this._Text1_15.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Text1_KeyDown);
            this._Text1_15.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Text1_KeyPress);
            this._Text1_15.Leave += new System.EventHandler(this.Text1_Leave);
            // 
            // _Text1_12
            // 
            this._Text1_12.AcceptsReturn = true;
            this._Text1_12.BackColor = System.Drawing.SystemColors.Window;
            this._Text1_12.Cursor = System.Windows.Forms.Cursors.IBeam;
            this._Text1_12.DataChanged = true;
            this._Text1_12.DataField = "plnrcd.vndnum";
            this._Text1_12.ForeColor = System.Drawing.SystemColors.WindowText;
            this._Text1_12.HasChangeHistory = false;
            this._Text1_12.HasSecurity = false;
            this._Text1_12.HideCaret = false;
            this._Text1_12.IsGridTextBox = false;
            this._Text1_12.KillF7Default = false;
            this._Text1_12.Location = new System.Drawing.Point(95, 168);
            this._Text1_12.MaximumSize = new System.Drawing.Size(250, 23);
            this._Text1_12.MaxLength = 0;
            this._Text1_12.MinimumSize = new System.Drawing.Size(150, 23);
            this._Text1_12.Name = "_Text1_12";
            this._Text1_12.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._Text1_12.SelectTextOnEnter = true;
            this._Text1_12.Size = new System.Drawing.Size(200, 23);
            this._Text1_12.SuppressMessages = false;
            this._Text1_12.SuppressSelectOnFocus = false;
            this._Text1_12.TabIndex = 5;
            this._Text1_12.Tag = " ";
            this._Text1_12.Text = "Architect";
            this._Text1_12.UnderlineColor = System.Drawing.Color.Red;
            this._Text1_12.Enter += new System.EventHandler(this.Text1_Enter);
            this._Text1_12.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Text1_KeyDown);
            this._Text1_12.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Text1_KeyPress);
            this._Text1_12.Leave += new System.EventHandler(this.Text1_Leave);
            // 
            // _Check1_2
            // 
            this._Check1_2.AutoSize = true;
            this._Check1_2.BackColor = System.Drawing.SystemColors.Control;
            this._Check1_2.Cursor = System.Windows.Forms.Cursors.Default;
            this._Check1_2.DataChanged = false;
            this._Check1_2.DataField = "plnrcd.lckedt";
            this._Check1_2.ForeColor = System.Drawing.SystemColors.WindowText;
            this._Check1_2.HasChangeHistory = false;
            this._Check1_2.HasSecurity = false;
            this._Check1_2.Location = new System.Drawing.Point(582, 172);
            this._Check1_2.Name = "_Check1_2";
            this._Check1_2.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._Check1_2.Size = new System.Drawing.Size(74, 19);
            this._Check1_2.TabIndex = 11;
            this._Check1_2.Tag = "";
            this._Check1_2.Text = "Lock Edit";
            this._Check1_2.UseVisualStyleBackColor = false;
            this._Check1_2.CheckStateChanged += new System.EventHandler(this.Check1_CheckStateChanged);
            this._Check1_2.Click += new System.EventHandler(this.Check1_Click);
            this._Check1_2.Enter += new System.EventHandler(this.Check1_Enter);
            this._Check1_2.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Check1_KeyDown);
            this._Check1_2.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Check1_KeyPress);
            // 
            // _Text1_2
            // 
            this._Text1_2.AcceptsReturn = true;
            this._Text1_2.BackColor = System.Drawing.SystemColors.Window;
            this._Text1_2.Cursor = System.Windows.Forms.Cursors.IBeam;
            this._Text1_2.DataChanged = true;
            this._Text1_2.DataField = "plnrcd.orgdte";
            this._Text1_2.ForeColor = System.Drawing.SystemColors.WindowText;
            this._Text1_2.HasChangeHistory = false;
            this._Text1_2.HasSecurity = false;
            this._Text1_2.HideCaret = false;
            this._Text1_2.IsGridTextBox = false;
            this._Text1_2.KillF7Default = false;
            this._Text1_2.Location = new System.Drawing.Point(450, 60);
            this._Text1_2.MaximumSize = new System.Drawing.Size(250, 23);
            this._Text1_2.MaxLength = 0;
            this._Text1_2.MinimumSize = new System.Drawing.Size(150, 23);
            this._Text1_2.Name = "_Text1_2";
            this._Text1_2.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._Text1_2.SelectTextOnEnter = true;
            this._Text1_2.Size = new System.Drawing.Size(200, 23);
            this._Text1_2.SuppressMessages = false;
            this._Text1_2.SuppressSelectOnFocus = false;
            this._Text1_2.TabIndex = 6;
            this._Text1_2.Tag = " ";
            this._Text1_2.Text = "original date";
            this._Text1_2.UnderlineColor = System.Drawing.Color.Red;
            this._Text1_2.Enter += new System.EventHandler(this.Text1_Enter);
            this._Text1_2.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Text1_KeyDown);
            this._Text1_2.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Text1_KeyPress);
            this._Text1_2.Leave += new System.EventHandler(this.Text1_Leave);
            // 
            // _Text1_1
            // 
            this._Text1_1.AcceptsReturn = true;
            this._Text1_1.BackColor = System.Drawing.SystemColors.Window;
            this._Text1_1.Cursor = System.Windows.Forms.Cursors.IBeam;
            this._Text1_1.DataChanged = true;
            this._Text1_1.DataField = "plnrcd.plnnum";
            this._Text1_1.ForeColor = System.Drawing.SystemColors.WindowText;
            this._Text1_1.HasChangeHistory = false;
            this._Text1_1.HasSecurity = false;
            this._Text1_1.HideCaret = false;
            this._Text1_1.IsGridTextBox = false;
            this._Text1_1.KillF7Default = false;
            this._Text1_1.Location = new System.Drawing.Point(95, 60);
            this._Text1_1.MaximumSize = new System.Drawing.Size(250, 23);
            this._Text1_1.MaxLength = 0;
            this._Text1_1.MinimumSize = new System.Drawing.Size(150, 23);
            this._Text1_1.Name = "_Text1_1";
            this._Text1_1.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._Text1_1.SelectTextOnEnter = true;
            this._Text1_1.Size = new System.Drawing.Size(200, 23);
            this._Text1_1.SuppressMessages = false;
            this._Text1_1.SuppressSelectOnFocus = false;
            this._Text1_1.TabIndex = 1;
            this._Text1_1.Tag = " ";
            this._Text1_1.Text = "Plan#";
            this._Text1_1.UnderlineColor = System.Drawing.Color.Red;
            this._Text1_1.Enter += new System.EventHandler(this.Text1_Enter);
            this._Text1_1.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Text1_KeyDown);
            this._Text1_1.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Text1_KeyPress);
            this._Text1_1.Leave += new System.EventHandler(this.Text1_Leave);
            // 
            // _Check1_1
            // 
            this._Check1_1.AutoSize = true;
            this._Check1_1.BackColor = System.Drawing.SystemColors.Control;
            this._Check1_1.Cursor = System.Windows.Forms.Cursors.Default;
            this._Check1_1.DataChanged = false;
            this._Check1_1.DataField = "plnrcd.hotlst";
            this._Check1_1.ForeColor = System.Drawing.SystemColors.WindowText;
            this._Check1_1.HasChangeHistory = false;
            this._Check1_1.HasSecurity = false;
            this._Check1_1.Location = new System.Drawing.Point(451, 172);
            this._Check1_1.Name = "_Check1_1";
            this._Check1_1.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._Check1_1.Size = new System.Drawing.Size(67, 19);
            this._Check1_1.TabIndex = 10;
            this._Check1_1.Tag = "";
            this._Check1_1.Text = "Hot List";
            this._Check1_1.UseVisualStyleBackColor = false;
            this._Check1_1.CheckStateChanged += new System.EventHandler(this.Check1_CheckStateChanged);
            this._Check1_1.Click += new System.EventHandler(this.Check1_Click);
            this._Check1_1.Enter += new System.EventHandler(this.Check1_Enter);
            this._Check1_1.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Check1_KeyDown);
            this._Check1_1.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Check1_KeyPress);
            // 
            // _Text1_19
            // 
            this._Text1_19.AcceptsReturn = true;
            this._Text1_19.BackColor = System.Drawing.SystemColors.Window;
            this._Text1_19.Cursor = System.Windows.Forms.Cursors.IBeam;
            this._Text1_19.DataChanged = true;
            this._Text1_19.DataField = "plnrcd.divnum";
            this._Text1_19.ForeColor = System.Drawing.SystemColors.WindowText;
            this._Text1_19.HasChangeHistory = false;
            this._Text1_19.HasSecurity = false;
            this._Text1_19.HideCaret = false;
            this._Text1_19.IsGridTextBox = false;
            this._Text1_19.KillF7Default = false;
            this._Text1_19.Location = new System.Drawing.Point(95, 141);
            this._Text1_19.MaximumSize = new System.Drawing.Size(250, 23);
            this._Text1_19.MaxLength = 0;
            this._Text1_19.MinimumSize = new System.Drawing.Size(150, 23);
            this._Text1_19.Name = "_Text1_19";
            this._Text1_19.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._Text1_19.SelectTextOnEnter = true;
            this._Text1_19.Size = new System.Drawing.Size(200, 23);
            this._Text1_19.SuppressMessages = false;
            this._Text1_19.SuppressSelectOnFocus = false;
            this._Text1_19.TabIndex = 4;
            this._Text1_19.Tag = " ";
            this._Text1_19.Text = "Division";
            this._Text1_19.UnderlineColor = System.Drawing.Color.Red;
            this._Text1_19.Enter += new System.EventHandler(this.Text1_Enter);
            this._Text1_19.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Text1_KeyDown);
            this._Text1_19.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Text1_KeyPress);
            this._Text1_19.Leave += new System.EventHandler(this.Text1_Leave);
            // 
            // _Text1_33
            // 
            this._Text1_33.AcceptsReturn = true;
            this._Text1_33.BackColor = System.Drawing.SystemColors.Window;
            this._Text1_33.Cursor = System.Windows.Forms.Cursors.IBeam;
            this._Text1_33.DataChanged = true;
            this._Text1_33.DataField = "plnrcd.ntetxt";
            this._Text1_33.ForeColor = System.Drawing.SystemColors.WindowText;
            this._Text1_33.HasChangeHistory = false;
            this._Text1_33.HasSecurity = false;
            this._Text1_33.HideCaret = false;
            this._Text1_33.IsGridTextBox = false;
            this._Text1_33.KillF7Default = false;
            this._Text1_33.Location = new System.Drawing.Point(12, 86);
            this._Text1_33.MaxLength = 0;
            this._Text1_33.Multiline = true;
            this._Text1_33.Name = "_Text1_33";
            this._Text1_33.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._Text1_33.SelectTextOnEnter = true;
            this._Text1_33.Size = new System.Drawing.Size(38, 17);
            this._Text1_33.SuppressMessages = false;
            this._Text1_33.SuppressSelectOnFocus = false;
            this._Text1_33.TabIndex = 32;
            this._Text1_33.TabStop = false;
            this._Text1_33.Tag = "ND";
            this._Text1_33.Text = "Notes (Not visible)";
            this._Text1_33.UnderlineColor = System.Drawing.Color.Red;
            this._Text1_33.Visible = false;
            this._Text1_33.Enter += new System.EventHandler(this.Text1_Enter);
            this._Text1_33.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Text1_KeyDown);
            this._Text1_33.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Text1_KeyPress);
            this._Text1_33.Leave += new System.EventHandler(this.Text1_Leave);
            // 
            // _Text1_0
            // 
            this._Text1_0.AcceptsReturn = true;
            this._Text1_0.BackColor = System.Drawing.SystemColors.Window;
            this._Text1_0.Cursor = System.Windows.Forms.Cursors.IBeam;
            this._Text1_0.DataChanged = true;
            this._Text1_0.DataField = "plnrcd.recnum";
            this._Text1_0.Enabled = false;
            this._Text1_0.ForeColor = System.Drawing.SystemColors.WindowText;
            this._Text1_0.HasChangeHistory = false;
            this._Text1_0.HasSecurity = false;
            this._Text1_0.HideCaret = false;
            this._Text1_0.IsGridTextBox = false;
            this._Text1_0.KillF7Default = false;
            this._Text1_0.Location = new System.Drawing.Point(12, 109);
            this._Text1_0.MaxLength = 0;
            this._Text1_0.Name = "_Text1_0";
            this._Text1_0.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._Text1_0.SelectTextOnEnter = true;
            this._Text1_0.Size = new System.Drawing.Size(40, 23);
            this._Text1_0.SuppressMessages = false;
            this._Text1_0.SuppressSelectOnFocus = false;
            this._Text1_0.TabIndex = 0;
            this._Text1_0.Tag = "ND";
            this._Text1_0.Text = "Record#";
            this._Text1_0.UnderlineColor = System.Drawing.Color.Red;
            this._Text1_0.Enter += new System.EventHandler(this.Text1_Enter);
            this._Text1_0.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Text1_KeyDown);
            this._Text1_0.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Text1_KeyPress);
            this._Text1_0.Leave += new System.EventHandler(this.Text1_Leave);
            // 
            // _Text1_18
            // 
            this._Text1_18.AcceptsReturn = true;
            this._Text1_18.BackColor = System.Drawing.SystemColors.Window;
            this._Text1_18.Cursor = System.Windows.Forms.Cursors.IBeam;
            this._Text1_18.DataChanged = true;
            this._Text1_18.DataField = "plnrcd.usrdf2";
            this._Text1_18.ForeColor = System.Drawing.SystemColors.WindowText;
            this._Text1_18.HasChangeHistory = false;
            this._Text1_18.HasSecurity = false;
            this._Text1_18.HideCaret = false;
            this._Text1_18.IsGridTextBox = false;
            this._Text1_18.KillF7Default = false;
            this._Text1_18.Location = new System.Drawing.Point(450, 141);
            this._Text1_18.MaximumSize = new System.Drawing.Size(250, 23);
            this._Text1_18.MaxLength = 0;
            this._Text1_18.MinimumSize = new System.Drawing.Size(150, 23);
            this._Text1_18.Name = "_Text1_18";
            this._Text1_18.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._Text1_18.SelectTextOnEnter = true;
            this._Text1_18.Size = new System.Drawing.Size(200, 23);
            this._Text1_18.SuppressMessages = false;
            this._Text1_18.SuppressSelectOnFocus = false;
            this._Text1_18.TabIndex = 9;
            this._Text1_18.Tag = " ";
            this._Text1_18.Text = "User Defined #2";
            this._Text1_18.UnderlineColor = System.Drawing.Color.Red;
            this._Text1_18.Enter += new System.EventHandler(this.Text1_Enter);
            this._Text1_18.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Text1_KeyDown);
            this._Text1_18.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Text1_KeyPress);
            this._Text1_18.Leave += new System.EventHandler(this.Text1_Leave);
            // 
            // _Text1_17
            // 
            this._Text1_17.AcceptsReturn = true;
            this._Text1_17.BackColor = System.Drawing.SystemColors.Window;
            this._Text1_17.Cursor = System.Windows.Forms.Cursors.IBeam;
            this._Text1_17.DataChanged = true;
            this._Text1_17.DataField = "plnrcd.usrdf1";
            this._Text1_17.ForeColor = System.Drawing.SystemColors.WindowText;
            this._Text1_17.HasChangeHistory = false;
            this._Text1_17.HasSecurity = false;
            this._Text1_17.HideCaret = false;
            this._Text1_17.IsGridTextBox = false;
            this._Text1_17.KillF7Default = false;
            this._Text1_17.Location = new System.Drawing.Point(450, 114);
            this._Text1_17.MaximumSize = new System.Drawing.Size(250, 23);
            this._Text1_17.MaxLength = 0;
            this._Text1_17.MinimumSize = new System.Drawing.Size(150, 23);
            this._Text1_17.Name = "_Text1_17";
            this._Text1_17.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._Text1_17.SelectTextOnEnter = true;
            this._Text1_17.Size = new System.Drawing.Size(200, 23);
            this._Text1_17.SuppressMessages = false;
            this._Text1_17.SuppressSelectOnFocus = false;
            this._Text1_17.TabIndex = 8;
            this._Text1_17.Tag = " ";
            this._Text1_17.Text = "User Defined #1";
            this._Text1_17.UnderlineColor = System.Drawing.Color.Red;
            this._Text1_17.Enter += new System.EventHandler(this.Text1_Enter);
            this._Text1_17.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Text1_KeyDown);
            this._Text1_17.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Text1_KeyPress);
            this._Text1_17.Leave += new System.EventHandler(this.Text1_Leave);
            // 
            // _Text1_7
            // 
            this._Text1_7.AcceptsReturn = true;
            this._Text1_7.BackColor = System.Drawing.SystemColors.Window;
            this._Text1_7.Cursor = System.Windows.Forms.Cursors.IBeam;
            this._Text1_7.DataChanged = true;
            this._Text1_7.DataField = "plnrcd.dscrpt";
            this._Text1_7.ForeColor = System.Drawing.SystemColors.WindowText;
            this._Text1_7.HasChangeHistory = false;
            this._Text1_7.HasSecurity = false;
            this._Text1_7.HideCaret = false;
            this._Text1_7.IsGridTextBox = false;
            this._Text1_7.KillF7Default = false;
            this._Text1_7.Location = new System.Drawing.Point(450, 87);
            this._Text1_7.MaximumSize = new System.Drawing.Size(250, 23);
            this._Text1_7.MaxLength = 0;
            this._Text1_7.MinimumSize = new System.Drawing.Size(150, 23);
            this._Text1_7.Name = "_Text1_7";
            this._Text1_7.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._Text1_7.SelectTextOnEnter = true;
            this._Text1_7.Size = new System.Drawing.Size(200, 23);
            this._Text1_7.SuppressMessages = false;
            this._Text1_7.SuppressSelectOnFocus = false;
            this._Text1_7.TabIndex = 7;
            this._Text1_7.Tag = " ";
            this._Text1_7.Text = "Description";
            this._Text1_7.UnderlineColor = System.Drawing.Color.Red;
            this._Text1_7.Enter += new System.EventHandler(this.Text1_Enter);
            this._Text1_7.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Text1_KeyDown);
            this._Text1_7.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Text1_KeyPress);
            this._Text1_7.Leave += new System.EventHandler(this.Text1_Leave);
            // 
            // _Text1_8
            // 
            this._Text1_8.AcceptsReturn = true;
            this._Text1_8.BackColor = System.Drawing.SystemColors.Window;
            this._Text1_8.Cursor = System.Windows.Forms.Cursors.IBeam;
            this._Text1_8.DataChanged = true;
            this._Text1_8.DataField = "plnrcd.phsnum";
            this._Text1_8.ForeColor = System.Drawing.SystemColors.WindowText;
            this._Text1_8.HasChangeHistory = false;
            this._Text1_8.HasSecurity = false;
            this._Text1_8.HideCaret = false;
            this._Text1_8.IsGridTextBox = false;
            this._Text1_8.KillF7Default = false;
            this._Text1_8.Location = new System.Drawing.Point(95, 114);
            this._Text1_8.MaximumSize = new System.Drawing.Size(250, 23);
            this._Text1_8.MaxLength = 0;
            this._Text1_8.MinimumSize = new System.Drawing.Size(150, 23);
            this._Text1_8.Name = "_Text1_8";
            this._Text1_8.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._Text1_8.SelectTextOnEnter = true;
            this._Text1_8.Size = new System.Drawing.Size(200, 23);
            this._Text1_8.SuppressMessages = false;
            this._Text1_8.SuppressSelectOnFocus = false;
            this._Text1_8.TabIndex = 3;
            this._Text1_8.Tag = " ";
            this._Text1_8.Text = "Phase";
            this._Text1_8.UnderlineColor = System.Drawing.Color.Red;
            this._Text1_8.Enter += new System.EventHandler(this.Text1_Enter);
            this._Text1_8.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Text1_KeyDown);
            this._Text1_8.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Text1_KeyPress);
            this._Text1_8.Leave += new System.EventHandler(this.Text1_Leave);
            // 
            // _Text1_3
            // 
            this._Text1_3.AcceptsReturn = true;
            this._Text1_3.BackColor = System.Drawing.SystemColors.Window;
            this._Text1_3.Cursor = System.Windows.Forms.Cursors.IBeam;
            this._Text1_3.DataChanged = true;
            this._Text1_3.DataField = "plnrcd.jobnum";
            this._Text1_3.ForeColor = System.Drawing.SystemColors.WindowText;
            this._Text1_3.HasChangeHistory = false;
            this._Text1_3.HasSecurity = false;
            this._Text1_3.HideCaret = false;
            this._Text1_3.IsGridTextBox = false;
            this._Text1_3.KillF7Default = false;
            this._Text1_3.Location = new System.Drawing.Point(95, 87);
            this._Text1_3.MaximumSize = new System.Drawing.Size(250, 23);
            this._Text1_3.MaxLength = 0;
            this._Text1_3.MinimumSize = new System.Drawing.Size(150, 23);
            this._Text1_3.Name = "_Text1_3";
            this._Text1_3.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._Text1_3.SelectTextOnEnter = true;
            this._Text1_3.Size = new System.Drawing.Size(200, 23);
            this._Text1_3.SuppressMessages = false;
            this._Text1_3.SuppressSelectOnFocus = false;
            this._Text1_3.TabIndex = 2;
            this._Text1_3.Tag = " ";
            this._Text1_3.Text = "Job";
            this._Text1_3.UnderlineColor = System.Drawing.Color.Red;
            this._Text1_3.Enter += new System.EventHandler(this.Text1_Enter);
            this._Text1_3.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Text1_KeyDown);
            this._Text1_3.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Text1_KeyPress);
            this._Text1_3.Leave += new System.EventHandler(this.Text1_Leave);
            // 
            // StatusBar1
            // 
            this.StatusBar1.BackColor = System.Drawing.SystemColors.MenuBar;
            this.StatusBar1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.StatuBar1,
            this.toolStripStatusLabel_GridSum});
            this.StatusBar1.Location = new System.Drawing.Point(0, 426);
            this.StatusBar1.Name = "StatusBar1";
            this.StatusBar1.Size = new System.Drawing.Size(704, 22);
            this.StatusBar1.SizingGrip = false;
            this.StatusBar1.TabIndex = 54;
            // 
            // StatuBar1
            // 
            this.StatuBar1.Name = "StatuBar1";
            this.StatuBar1.Size = new System.Drawing.Size(633, 17);
            this.StatuBar1.Spring = true;
            this.StatuBar1.Text = "toolStripStatusLabel1";
            this.StatuBar1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // toolStripStatusLabel_GridSum
            // 
            this.toolStripStatusLabel_GridSum.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.toolStripStatusLabel_GridSum.ForeColor = System.Drawing.SystemColors.GrayText;
            this.toolStripStatusLabel_GridSum.Name = "toolStripStatusLabel_GridSum";
            this.toolStripStatusLabel_GridSum.Size = new System.Drawing.Size(56, 17);
            this.toolStripStatusLabel_GridSum.Text = "Grid Sum";
            // 
            // mbToolBar1
            // 
            this.mbToolBar1.BackColor = System.Drawing.SystemColors.MenuBar;
            this.mbToolBar1.Dock = System.Windows.Forms.DockStyle.Top;
            this.mbToolBar1.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            this.mbToolBar1.Location = new System.Drawing.Point(0, 24);
            this.mbToolBar1.Name = "mbToolBar1";
            this.mbToolBar1.Size = new System.Drawing.Size(704, 27);
            this.mbToolBar1.TabIndex = 55;
            this.mbToolBar1.TabStop = false;
            // 
            // pnlOptionButtons
            // 
            this.pnlOptionButtons.BackColor = System.Drawing.SystemColors.MenuBar;
            this.pnlOptionButtons.Controls.Add(this._Btn_View_1);
            this.pnlOptionButtons.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.pnlOptionButtons.Location = new System.Drawing.Point(0, 398);
            this.pnlOptionButtons.Name = "pnlOptionButtons";
            this.pnlOptionButtons.Size = new System.Drawing.Size(704, 28);
            this.pnlOptionButtons.TabIndex = 56;
            // 
            // Mnu_SavePrint
            // 
            this.Mnu_SavePrint.Name = "Mnu_SavePrint";
            this.Mnu_SavePrint.ShortcutKeys = System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.A;
            this.Mnu_SavePrint.Size = new System.Drawing.Size(229, 22);
            this.Mnu_SavePrint.Text = "Save &And Print";
            this.Mnu_SavePrint.Click += new System.EventHandler(this.Mnu_SavePrint_Click);
            // 
            // ImportantNotes
            // 
            this.ImportantNotes.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
            this.ImportantNotes.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.ImportantNotes.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            this.ImportantNotes.IsImportantNote = true;
            this.ImportantNotes.Location = new System.Drawing.Point(448, 60);
            this.ImportantNotes.Name = "ImportantNotes";
            this.ImportantNotes.Size = new System.Drawing.Size(244, 120);
            this.ImportantNotes.TabIndex = 186;
            this.ImportantNotes.TabStop = false;
            this.ImportantNotes.Visible = false;
            this.ImportantNotes.VisibleChanged += new System.EventHandler(this.ImportantNotes_VisibleChanged);
            // 
            // Frm6_11_5
            // 
            this.AllowDrop = true;
            this.BackColor = System.Drawing.SystemColors.Control;
            this.ClientSize = new System.Drawing.Size(704, 448);
            this.Controls.Add(this.ImportantNotes);
            this.Controls.Add(this.Frame2);
            this.Controls.Add(this.pnlOptionButtons);
            this.Controls.Add(this.mbToolBar1);
            this.Controls.Add(this._Btn_Gtx_1);
            this.Controls.Add(this.Text2);
            this.Controls.Add(this.StatusBar1);
            this.Controls.Add(this._Text1_0);
            this.Controls.Add(this.Grid1);
            this.Controls.Add(this._Btn_Find_0);
            this.Controls.Add(this._Check1_2);
            this.Controls.Add(this._Check1_1);
            this.Controls.Add(this._Text1_33);
            this.Controls.Add(this._Btn_Sht_0);
            this.Controls.Add(this._Btn_Wnd_0);
            this.Controls.Add(this.MainMenu1);
            this.Controls.Add(this._Text1_12);
            this.Controls.Add(this._Text1_19);
            this.Controls.Add(this._Text1_8);
            this.Controls.Add(this._Text1_3);
            this.Controls.Add(this._Text1_1);
            this.Controls.Add(this._Text1_18);
            this.Controls.Add(this._Text1_17);
            this.Controls.Add(this._Text1_7);
            this.Controls.Add(this._Text1_2);
            this.Cursor = System.Windows.Forms.Cursors.Default;
            this.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            this.HelpContextID = 6132;
            this.Icon = ZalriRix.MasterBuilder.Properties.Resources.ProductIcon;
            this.Location = new System.Drawing.Point(9, 85);
            this.MinimumSize = new System.Drawing.Size(620, 404);
            this.Name = "Frm6_11_5";
            this.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.Tag = "Frm6_11_5";
            this.Text = "6-11-5 Plan Records";
            this.Activated += new System.EventHandler(this.Frm6_11_5_Activated);
            this.Closed += new System.EventHandler(this.Frm6_11_5_Closed);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.Frm6_11_5_FormClosing);
            this.Load += new System.EventHandler(this.Frm6_11_5_Load);
            this.Shown += new System.EventHandler(this.Frm6_11_5_Shown);
            this.LocationChanged += new System.EventHandler(this.Frm6_11_5_LocationChanged);
            this.DragDrop += new System.Windows.Forms.DragEventHandler(this.Frm6_11_5_DragDrop);
            this.DragEnter += new System.Windows.Forms.DragEventHandler(this.Frm6_11_5_DragEnter);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Frm6_11_5_KeyDown);
            this.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Frm6_11_5_KeyPress);
            this.Resize += new System.EventHandler(this.Frm6_11_5_Resize);
            ((System.ComponentModel.ISupportInitialize)(this._Btn_Find_0)).EndInit();
            this.MainMenu1.ResumeLayout(false);
            this.MainMenu1.PerformLayout();
            this.Frame2.ResumeLayout(false);
            this.Frame2.PerformLayout();
            this.StatusBar1.ResumeLayout(false);
            this.StatusBar1.PerformLayout();
            this.pnlOptionButtons.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        /// <summary>
        /// The array fillers run after InitializeComponent and map designer fields to their
        /// control-array slots. The slot numbers must match the indexes the handlers use: Text1[3]
        /// is the job box and Check1[2] is Lock Edit.
        /// </summary>
        private void InitializeMnu_Pop()
        {
            this.Mnu_Pop[0] = _Mnu_Pop_0;
        }

        private void InitializeBtn_Find()
        {
            this.Btn_Find[0] = _Btn_Find_0;
        }

        private void InitializeBtn_View()
        {
            this.Btn_View[1] = _Btn_View_1;
        }

        private void InitializeBtn_Gtx()
        {
            this.Btn_Gtx[1] = _Btn_Gtx_1;
        }

        /// <summary>
        /// Check1[0] is left empty; Lock Edit sits at index 2 and Hot List at 1.
        /// </summary>
        private void InitializeCheck1()
        {
            this.Check1[2] = _Check1_2;
            this.Check1[1] = _Check1_1;
        }

        private void InitializeBtn_Wnd()
        {
            this.Btn_Wnd[0] = _Btn_Wnd_0;
        }

        private void InitializeBtn_Sht()
        {
            this.Btn_Sht[0] = _Btn_Sht_0;
        }

        /// <summary>
        /// The box-to-slot mapping that every Text1[n] reference in this form relies on. Slots not
        /// listed stay null.
        /// </summary>
        private void InitializeText1()
        {
            this.Text1[16] = _Text1_16;
            this.Text1[15] = _Text1_15;
            this.Text1[12] = _Text1_12;
            this.Text1[2] = _Text1_2;
            this.Text1[1] = _Text1_1;
            this.Text1[19] = _Text1_19;
            this.Text1[33] = _Text1_33;
            this.Text1[0] = _Text1_0;
            this.Text1[18] = _Text1_18;
            this.Text1[17] = _Text1_17;
            this.Text1[7] = _Text1_7;
            this.Text1[8] = _Text1_8;
            this.Text1[3] = _Text1_3;
        }

        #endregion
    }
}
