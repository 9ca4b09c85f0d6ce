/*
 * Maintains one record of the rcctrn table, named by ThsFle: the header text fields, a grid of
 * transaction lines from rctnln, and two child forms, RecCst and RecEqp, which hold job cost rows
 * from rccjob and equipment cost rows from rcceqp. Toolbar buttons are wired in ConfigureToolBar.
 * Btn_Cmd_Click sends them to menu handlers, and Btn_Dta_Click uses them to move between records,
 * skipping records the user's job security blocks. Dsp_Rcd fills the form and both child grids,
 * and New_Rcd clears them. The Changes counter is passed by ref to the FormManager and GridManager
 * helpers, and Frm_Ext_Msg checks it before any action that would discard edits. The posting
 * period shown on the toolbar is recalculated from the date field or reset to the company default.
 */
#region Using directives

using System;
using System.ComponentModel;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using System.Reflection;
using ZalriRix.CoreIntegration.H100CoreIntegration;
using Sage.Client.Elnetia.WindowsUx.CommonDialog;
using NorveTor.SQL;
using NorveTor.ExportImport.Class;
using NorveTor.ExportImport.Data;
using ZalriRix.BusinessLogic;
using ZalriRix.BusinessObjects;
using ZalriRix.DataAccess;
using ZalriRix.MasterBuilder.AppInit;
using ZalriRix.MasterBuilder.CodePort.Controls;
using ZalriRix.MasterBuilder.Common;
using ZalriRix.MasterBuilder.Data;
using ZalriRix.MasterBuilder.Forms.Common;
using ZalriRix.MasterBuilder.UIManagement;
using ZalriRix.Messaging;
using ZalriRix.PathUtilities;
using ZalriRix.StringUtilities;
using ZalriRix.CoreIntegration.H100CoreIntegration.FaxData;


#endregion

namespace ZalriRix.MasterBuilder.Forms.GL
{
    partial class Frm1_4
        : VbxForm
    {

        #region Private Fields

        private int LstFcs;     // 0 for no field focused, -1 for Printer/Share button, 1 for Exit
        private int Changes;  //1 if not saved (number of transaction line subject to change); 0 if saved
        /// <summary>
        /// Copied from GlobalConstants.PmSave when the form loads.
        /// </summary>
        private int FrmSave;
        /// <summary>
        /// Copied from GlobalConstants.PmPrd when the form loads.
        /// </summary>
        private int FrmPrd;
        /// <summary>
        /// Passed by ref to Dbs_Dsp_Rcd along with LstRcd, which updates them as records are
        /// displayed.
        /// </summary>
        private decimal PrvRcd;
        private bool TextPop;

        /// <summary>
        /// Copied from GlobalConstants.gblnHasDeleteRights when the form loads.
        /// </summary>
        private bool mblnHasFormDeleteRights;

        #endregion

        #region Class Declarations
        private bool focusOnImportantNotes;

        /// <summary>
        /// Set only for the MasterBuilderPlus edition, from the adjusted postal code box in
        /// Frm1_4_Load; otherwise it keeps its default of false.
        /// </summary>
        private bool isZipCodeRequired;
        /// <summary>
        /// Reset to false whenever a new record is started or a record is displayed.
        /// </summary>
        private bool sortedEditableGridWithLineNum;
        /// <summary>
        /// When true and UsePeriodSetFromDate is on, Dsp_Rcd uses the company default period
        /// instead of deriving one from the record's date.
        /// </summary>
        private bool postMultipleToCurrentPeriod;
        private bool isInitializingComponent;
        private bool isDisplayingRecord;
        #endregion


        private static Frm1_4 m_vb6FormDefInstance;
        private static bool m_InitializingDefInstance;
        private IContainer components;
        public ToolTip ToolTip1;
        public ToolStripMenuItem Mnu_New;
        public ToolStripMenuItem Mnu_Save;
        public ToolStripMenuItem Mnu_Recall;
        public ToolStripSeparator Mnu_FileSep2;
        public ToolStripMenuItem Mnu_Find;
        public ToolStripMenuItem Mnu_Count;
        public ToolStripSeparator Mnu_FileSep;
        public ToolStripMenuItem Mnu_Print;
        public ToolStripMenuItem Mnu_File;
        public ToolStripMenuItem Mnu_Delete;
        public ToolStripMenuItem Mnu_Copy;
        public ToolStripMenuItem Mnu_Paste;
        public ToolStripSeparator Mnu_EditSep2;
        public ToolStripMenuItem Mnu_Notes;
        public ToolStripSeparator Mnu_EditSep;
        public ToolStripMenuItem Mnu_Period;
        public ToolStripMenuItem Mnu_Undo;
        public ToolStripMenuItem Mnu_Edit;
        public ToolStripMenuItem Mnu_ThisTrans;
        public ToolStripMenuItem Mnu_OtherTrans;
        public ToolStripMenuItem Mnu_Post;
        public ToolStripMenuItem Mnu_JobCost;
        public ToolStripMenuItem Mnu_Equipment;
        public ToolStripMenuItem Mnu_Costs;
        public ToolStripMenuItem Mnu_Context;
        public ToolStripMenuItem Mnu_Help;
        private ToolStripMenuItem _Mnu_Pop_0;
        public ToolStripMenuItem Mnu_PopUp;
        public MenuStrip MainMenu1;
        public VbxTextBox Text2;
        private Button _Btn_Gtx_1;
        public MBGrid Grid1;
        private VbxPictureBox _Btn_Find_0;
        private VbxTextBox _Text1_10;
        private VbxTextBox _Text1_9;
        private VbxTextBox _Text1_11;
        private VbxTextBox _Text1_14;
        private VbxTextBox _Text1_8;
        private VbxTextBox _Text1_28;
        private VbxTextBox _Text1_30;
        private VbxTextBox _Label2_1;
        private VbxTextBox _Label2_0;
        public VbxPanel Frame_Total;
        private VbxTextBox _Text1_33;
        private VbxTextBox _Text1_6;
        private VbxTextBox _Text1_5;
        private VbxTextBox _Text1_4;
        private VbxTextBox _Text1_0;
        private VbxTextBox _Text1_18;
        private VbxTextBox _Text1_17;
        private VbxTextBox _Text1_7;
        private Button _Btn_Sht_0;
        private Button _Btn_Wnd_0;
        private VbxTextBox _Text1_3;
        private VbxTextBox _Text1_2;
        private VbxTextBox _Text1_1;
        public StatusStrip StatusBar1;
        private ToolStripStatusLabel StatuBar1;
        private ToolStripMenuItem Mnu_Attachments;
        private ToolStripSeparator toolStripSeparator1;
        public ToolStripMenuItem Mnu_Exit;
        private Label label3;
        private Label label4;
        public MBToolBar mbToolBar1;
        private ToolStripMenuItem Mnu_View;
        private ToolStripMenuItem Mnu_ViewRecordHistory;
        private ToolStripMenuItem Mnu_ViewFieldHistory;
        public VbxComboBox Combo2;

        private ToolStripStatusLabel toolStripStatusLabel_GridSum;
        private ToolStripSeparator toolStripSeparator2;
        private ToolStripMenuItem Mnu_ViewSecurity;
        public AlertNotes ImportantNotes;

        /// <summary>
        /// Clears the form and both child forms for a new record, after asking what to do with
        /// unsaved edits.
        /// </summary>
        private void New_Rcd()
        {
            int RsaVal = 0;

            // The prompt result is compared against DialogResult values: Cancel leaves everything
            // as it is, Yes saves first, and any other answer falls through and discards the
            // edits.
            RsaVal = FormManager.Frm_Ext_Msg(Changes);

            if (RsaVal == (int)DialogResult.Cancel)
            {
                return;
            }
            else if (RsaVal == (int)DialogResult.Yes)
            {
                Mnu_Save_Click(Mnu_Save, new EventArgs());
                // A save that did not complete leaves Changes nonzero, so the clear is abandoned
                // and the user's data is kept.
                if (Changes != 0)
                {
                    return;
                }
            }

            // Redraw is turned off while the form and grid are cleared, and turned back on once
            // both are done.
            Grid1.Redraw = false;

            // Changes is passed by ref, so the clear helper can reset the unsaved-change count.
            FormManager.Frm_Clr_Frm(this, ref Changes);
            _dropMan.ClearAll();
            GridManager.Grd_Clr_New(Btn_Gtx[1], Grid1);

            Grid1.Redraw = true;

            // Each child form is cleared and hidden, and hasRetrievedDefaults is reset so it
            // fetches its defaults again the next time it is used.
            if (RecCst != null)
            {
                RecCst.Tag = "";
                FormManager.Frm_Clr_Frm(RecCst, ref Changes);
                RecCst.Visible = false;
                RecCst.hasRetrievedDefaults = false;
            }

            if (RecEqp != null)
            {
                RecEqp.Tag = "";
                FormManager.Frm_Clr_Frm(RecEqp, ref Changes);
                RecEqp.Visible = false;
                RecEqp.hasRetrievedDefaults = false;
            }

            using (Connection connection = DatabaseConnection.singleton.Database.CreateConnection())
            {
                // If the date field still holds text after the clear, the posting period is
                // derived from it; otherwise the company default period is used.
                if (Text1[2].Text.Length > 0)
                {
                    SetPeriodFromDate(connection);
                }
                else
                {
                    SetPeriodToCompanyDefault(connection);
                }
            }
            ImportantNotes.Visible = false;
            Mnu_Delete.Enabled = false;
            Mnu_ThisTrans.Enabled = false;
            Mnu_Paste.Enabled = true;
            mbToolBar1.SetCommandButtonEnablement("btnCut", false);
            mbToolBar1.SetCommandButtonEnablement("btnPaste", true);

            // A fresh list is created so the new record does not show field history from the
            // previous one.
            headerHistories = new List<FieldChange>();

            Mnu_ViewFieldHistory.Checked = false;
            Mnu_ViewRecordHistory.Enabled = false;
            Mnu_ViewFieldHistory.Enabled = false;
            
            sortedEditableGridWithLineNum = false;
            IsShowingFieldHistory = false;

            // EntDta is emptied along with the rest of the per-record state.
            EntDta = "";
        }


        /// <summary>
        /// Fills the two total labels with the sums of grid columns 4 and 5; it runs after the
        /// lines are loaded and again before printing.
        /// </summary>
        private void Dsp_Ttl()
        {

            Label2[0].Text = MBString.Str_Fmt_Num(GridManager.Grd_Ttl(Grid1, 4), 0);

            Label2[1].Text = MBString.Str_Fmt_Num(GridManager.Grd_Ttl(Grid1, 5), 0);

        }

        /// <summary>
        /// Loads record RcdNum into the header, the line grid and both child cost grids, then sets
        /// menu state and the posting period.
        /// </summary>
        private void Dsp_Rcd(Connection connection, decimal RcdNum)
        {
            int IntKey = 0;
            string OrdBy = string.Empty;

            int RetCode = 0;
            string fieldList = String.Empty;
            string cmdSelect = String.Empty;

            #region Handle job sub-ledger security

            // The job security check runs before anything is read, so a blocked record leaves the
            // form's current contents in place.
            if (GlobalConstants.UserSubjectToJobLevelSecurity)
            {
                bool recordIsBlocked = RecordIsBlockedForJobSecurityAccess(connection, RcdNum);
                if (recordIsBlocked)
                {
                    MBMessageBox.mbMsgBox("Unable to display record. This transaction has a job reference that you don't have security access to.");
                    return;
                }
            }
            #endregion

            RetCode = DBFunctions.Dbs_Dsp_Rcd(connection, ref PrvRcd, ref LstRcd, ref Changes, -1, ThsFle, RcdNum, this, OrdBy, ref IntKey);
            // A return of -1 means the header was loaded; 0 keeps the form but resets the history
            // lists and period; any other value starts a new record.
            if (RetCode == -1)
            {

                _dropMan.ClearAll();
                // The drop manager is pointed at the record number just shown in Text1[0], so
                // attachments belong to this record.
                _dropMan.UpdateParentOwner(MBString.Str_Num_Val(Text1[0].Text), MBString.Str_Num_Val(Text1[0].Text), Text1[1].Text);

                #region Load Transaction Lines

                // Grid1.Tag holds the column list, and the same list is used to build the SELECT
                // and to map the results into grid columns, so they stay in the same order.
                fieldList = Convert.ToString(Grid1.Tag);
                // Lines are read in linnum order, so the grid shows them in their saved sequence.
                cmdSelect = "Select " + fieldList + " from rctnln where recnum = " + RcdNum.ToString() + " order by rctnln.linnum";
                RetCode = DBFunctions.ReadGrid(connection, cmdSelect, fieldList, Grid1, Text2);
                Dsp_Ttl();

                #endregion
                #region Load Job Costs

                // The order of this list sets the grid column order, and the total below reads
                // column 8, so that index must be kept in step if fields are added or moved.
                fieldList = "rccjob.recnum,rccjob.wrkord,rccjob.jobnum,rccjob.dscrpt,rccjob.phsnum,rccjob.cstcde,rccjob.csttyp,rccjob.cstamt,rccjob.ntetxt,rccjob._idnum";

                cmdSelect = "Select " + fieldList + " from rccjob where rccjob.recnum = " + RcdNum.ToString();
                
                
                var hasConvertedEntivty = true;
                RetCode = DBFunctions.ReadGrid(connection, cmdSelect, fieldList, RecCst.Grid1, RecCst.Text2, hasConvertedEntivty, false);

                // The job cost total label is filled from the summed cost column of the child
                // grid.
                RecCst.lbl_CostTotal.Text = MBString.Str_Fmt_Num(GridManager.Grd_Ttl(RecCst.Grid1, 8), 0);

                #endregion

                #region Load Equip Costs

                // As with job costs, column 6 used for the total below depends on this field
                // order.
                fieldList = "rcceqp.recnum,rcceqp.eqpnum,rcceqp.dscrpt,rcceqp.cstcde,rcceqp.csttyp,rcceqp.cstamt,rcceqp.ntetxt,rcceqp._idnum";

                cmdSelect = "Select " + fieldList + " from rcceqp where rcceqp.recnum = " + RcdNum.ToString();
                RetCode = DBFunctions.ReadGrid(connection, cmdSelect, fieldList, RecEqp.Grid1, RecEqp.Text2);

                RecEqp.lbl_TotalCost.Text = MBString.Str_Fmt_Num(GridManager.Grd_Ttl(RecEqp.Grid1, 6), 0);

                #endregion
                // Menu state for an existing record, the reverse of New_Rcd: delete and cut are
                // enabled, and paste is disabled.
                Mnu_Delete.Enabled = true;
                Mnu_ThisTrans.Enabled = true;
                Mnu_Paste.Enabled = false;
                mbToolBar1.SetCommandButtonEnablement("btnCut", true);
                mbToolBar1.SetCommandButtonEnablement("btnPaste", false);

                // If field history is being shown, its indicators are refreshed for the newly
                // loaded record.
                if (IsShowingFieldHistory)
                {
                    SetFieldHistoryIndicators();
                }

                Mnu_ViewRecordHistory.Enabled = true;
                Mnu_ViewFieldHistory.Enabled = true;
                sortedEditableGridWithLineNum = false;

                DisplayImportantNote("");

                // Period selection: with multi-posting to the current period it is the company
                // default; otherwise it comes from the date in Text1[2], or the default if no
                // period can be derived.
                if (GlobalConstants.UsePeriodSetFromDate == true)
                {
                    if (postMultipleToCurrentPeriod == true)
                    {
                        SetPeriodToCompanyDefault(connection);
                    }
                    else
                    {
                        int newPeriod = -1;
                        int newYear = -1;
                        bool userOverride = true;
                        // userOverride is passed as true; when a period can be derived, its period
                        // and year are returned through the out parameters and shown on the
                        // toolbar button.
                        if (FormManager.CanSetPostingPeriodFromDate(connection, mbToolBar1, Text1[2].Text, out newPeriod, out newYear, userOverride))
                        {
                            mbToolBar1.SetPostingPeriodOnButton(newPeriod, newYear);
                        }
                        else
                        {
                            SetPeriodToCompanyDefault(connection);
                        }
                    }
                }
                
            }
            else if (RetCode == 0)
            {

                // In this case the field values are left untouched; only the history lists, the
                // period and the notes panel are reset.
                headerHistories = new List<FieldChange>();
                gridHistories = new List<FieldChange>();
                SetPeriodToCompanyDefault(connection);
                ImportantNotes.Visible = false;

            }
            else
            {
                // Changes is zeroed before calling New_Rcd, whose first step passes Changes to
                // Frm_Ext_Msg.
                Changes = 0;
                New_Rcd();
            }

            // Every outcome ends by raising the grid's EnterCell handler and then positioning
            // Text2 on the current grid cell.
            Grid1_EnterCell(Grid1, new EventArgs());

            // DoEvents lets pending window messages run before the edit box is moved onto the
            // grid.
            Application.DoEvents();
            GridManager.Grt_Mve_Pos(Btn_Gtx[1], Grid1, Text2, true);
        }

        /// <summary>
        /// Returns true if any line of record rcdNum posts to a job account whose subledger record
        /// the user cannot access, and stops at the first such line.
        /// </summary>
        private bool BlockJobSecurityLineAccess(decimal rcdNum)
        {
            var blockRecord = false;

            //Check for job level security access
            var cmdSelect = "Select " + "lgract,lgrsub" + " from rctnln where recnum = " + rcdNum.ToString() + " order by rctnln.linnum";

            // Each row read is converted into this array; positions 1 and 2 hold lgract and lgrsub
            // in the order of the SELECT.
            string[] arr = new string[3];

            RowData row = DatabaseConnection.singleton.Database.ReadData(cmdSelect);

            List<string> fields = null;

            fields = row.GetFieldData();

            using (Connection connection = DatabaseConnection.singleton.Database.CreateConnection())
            {
                foreach (string items in fields)
                {
                    arr = MBString.ConvertToStringArray(items);

                    decimal lgract = MBString.Str_Num_Val(arr[1]);
                    decimal lgrsub = MBString.Str_Num_Val(arr[2]);

                    //For every line that is a job account, record number
                    if ((lgract > 0) && (lgrsub > 0))
                    {
                        // Is it a job account ?
                        int acctJobSub = (int)MBString.Str_Num_Val(MiddleMan.GetField(connection, "lgract", "jobsub", lgract.ToString(), "recnum"));

                        // For example, a line with lgract 1100 and lgrsub 25, whose account has
                        // jobsub 1, blocks the whole record unless the user has access to job
                        // record 25.
                        if (acctJobSub == 1 && !JobSecurity.HasAccessToJobRecord(lgrsub))
                        {
                            blockRecord = true;
                            break;
                        }
                    }


                }
            }

            return blockRecord;
        }

        /// <summary>
        /// Runs once at load; calling it again would attach every Click handler a second time,
        /// because handlers are added with +=.
        /// </summary>
        private void ConfigureToolBar()
        {


            Text1[0].TabIndex = 0;
            // Text1[0], the record number box, is placed first in the tab order and hosted inside
            // the toolbar's data control.
            mbToolBar1.ShowDataControl(Text1[0]);

            // The attachments button is added before the Period button and wired below with the
            // other command buttons.
            mbToolBar1.AddCommandButton(MBToolBar.CommandButton.Period, "btnAttachments", MBToolBar.InsertRelation.InsertBefore, true);

            // Every button in the data strip is a navigation control handled by Btn_Dta_Click.
            foreach (ToolStripItem tsi in mbToolBar1.toolStrip_DataControl.Items)
            {
                if ((tsi is ToolStripButton) == true)
                {
                    tsi.Click += new System.EventHandler(this.Btn_Dta_Click);
                }
            }

            foreach (ToolStripItem tsi in mbToolBar1.toolStrip_CommandButtons.Items)
            {
                if ((tsi is ToolStripButton) == true)
                {
                    // Command buttons share one click handler that switches on the button's Name,
                    // and the mouse events record pointer focus in LstFcs.
                    tsi.Click += new System.EventHandler(this.Btn_Cmd_Click);
                    tsi.MouseEnter += new System.EventHandler(this.Btn_Cmd_MouseEnter);
                    tsi.MouseLeave += new System.EventHandler(this.Btn_Cmd_MouseLeave);
                }
            }

            using (Connection connection = DatabaseConnection.singleton.Database.CreateConnection())
            {
                // The toolbar starts on the ledger's default period in the current fiscal year;
                // Frm1_4_Load later recalculates it from the date.
                mbToolBar1.SetPostingPeriodOnButton(LedgerProps.DefaultPeriod, PeriodHelper.GetCurrentFiscalYear(connection));
            }
        }

        /// <summary>
        /// Routes toolbar command buttons to the matching menu handlers by button Name; a name not
        /// listed does nothing.
        /// </summary>
        private void Btn_Cmd_Click(System.Object eventSender, System.EventArgs eventArgs)
        {

            // Frm_Nxt_Tab runs for every button before the dispatch.
            FormManager.Frm_Nxt_Tab(this);


            switch (((System.Windows.Forms.ToolStripButton)eventSender).Name)
            {
                case "btnSave":
                    Mnu_Save_Click(Mnu_Save, eventArgs);
                    break;
                case "btnNew":
                    New_Rcd();
                    break;
                case "btnRecall":
                    Mnu_Recall_Click(Mnu_Recall, eventArgs);
                    break;
                case "btnFind":
                    Mnu_Find_Click(Mnu_Find, eventArgs);
                    break;
                case "btnAttachments":
                    Mnu_Attachments_Click(Mnu_Attachments, eventArgs);
                    break;
                case "btnCut":
                    Mnu_Delete_Click(Mnu_Delete, eventArgs);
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
                    // Totals are recalculated first so the printout shows current sums.
                    Dsp_Ttl();
                    Mnu_Print_Click(Mnu_Print, eventArgs);
                    break;
            }
        }
        /// <summary>
        /// Sets LstFcs to -1 while the pointer is over a command button, following the field's
        /// encoding.
        /// </summary>
        private void Btn_Cmd_MouseEnter(System.Object eventSender, System.EventArgs eventArgs)
        {
            LstFcs = -1;
        }


        /// <summary>
        /// Sets LstFcs back to 0 when the pointer leaves a command button.
        /// </summary>
        private void Btn_Cmd_MouseLeave(System.Object eventSender, System.EventArgs eventArgs)
        {
            LstFcs = 0;
        }
        /// <summary>
        /// Handles the first, previous, lookup, next and last buttons, resolving unsaved edits
        /// first, then finding the target record number and displaying it.
        /// </summary>
        private void Btn_Dta_Click(System.Object eventSender, System.EventArgs eventArgs)
        {
            using (Connection connection = DatabaseConnection.singleton.Database.CreateConnection())
            {
                decimal RcdNum = 0, Rcd = 0;
                decimal RecCnt = 0;

                switch (FormManager.Frm_Ext_Msg(Changes))
                {
                    case (int)System.Windows.Forms.DialogResult.Cancel:
                        return;
                    // Yes saves and stops if the save did not clear Changes; No zeroes Changes and
                    // starts a new record before moving.
                    case ((int)DialogResult.Yes):
                        Mnu_Save_Click(Mnu_Save, eventArgs);
                        if (Changes != 0)
                        {
                            return;
                        }
                        break;
                    case ((int)DialogResult.No):
                        Changes = 0;
                        Mnu_New_Click(Mnu_New, eventArgs);
                        break;
                }

                // The navigation strip is disabled during the lookup so further clicks cannot
                // start a second move, and it is re-enabled at the end.
                ControlEnabled(mbToolBar1.toolStrip_DataControl, false);
                // The starting record number is kept so the skip loops can stop if they come back
                // to it.
                Rcd = MBString.Str_Num_Val(Text1[0].Text);

                switch (((System.Windows.Forms.ToolStripButton)eventSender).Name)
                {
                    case "btnFirst":
                        RcdNum = DBFunctions.Dbs_Fst_Rcd(connection, ThsFle);
                        // Blocked records are skipped one step at a time; the loop ends on the
                        // first record the user may see, on returning to the start record, or
                        // after as many steps as the table has records. With 5 records all
                        // blocked, it stops after 5 steps.
                        while (RecordIsBlockedForJobSecurityAccess(connection, RcdNum))
                        {
                            RecCnt++;
                            RcdNum = DBFunctions.Dbs_Nxt_Rcd(connection, ThsFle, RcdNum.ToString());
                            if ((RcdNum == Rcd) || (RecCnt == DBFunctions.Dbs_Rcd_Cnt(connection, ThsFle)))
                            {
                                break;
                            }
                        }
                        break;
                    case "btnPrevious":
                        RcdNum = DBFunctions.Dbs_Prv_Rcd(connection, ThsFle, LstRcd);
                        while (RecordIsBlockedForJobSecurityAccess(connection, RcdNum))
                        {
                            RecCnt++;
                            RcdNum = DBFunctions.Dbs_Prv_Rcd(connection, ThsFle, RcdNum.ToString());
                            if ((RcdNum == Rcd) || (RecCnt == DBFunctions.Dbs_Rcd_Cnt(connection, ThsFle)))
                            {
                                break;
                            }
                        }
                        break;
                    case "btnLookup":
                        // Lookup is not filtered here; Dsp_Rcd runs its own job security check.
                        RcdNum = DBFunctions.Dbs_Wnd_Rcd(Text1[0], ThsFle);
                        break;
                    case "btnNext":
                        RcdNum = DBFunctions.Dbs_Nxt_Rcd(connection, ThsFle, LstRcd);
                        while (RecordIsBlockedForJobSecurityAccess(connection, RcdNum))
                        {
                            RecCnt++;
                            RcdNum = DBFunctions.Dbs_Nxt_Rcd(connection, ThsFle, RcdNum.ToString());
                            if ((RcdNum == Rcd) || (RecCnt == DBFunctions.Dbs_Rcd_Cnt(connection, ThsFle)))
                            {
                                break;
                            }
                        }
                        break;
                    case "btnLast":
                        RcdNum = DBFunctions.Dbs_Lst_Rcd(connection, ThsFle);
                        while (RecordIsBlockedForJobSecurityAccess(connection, RcdNum))
                        {
                            RecCnt++;
                            // From the last record the search moves backwards, so the result is
                            // the last visible record.
                            RcdNum = DBFunctions.Dbs_Prv_Rcd(connection, ThsFle, RcdNum.ToString());
                            if ((RcdNum == Rcd) || (RecCnt == DBFunctions.Dbs_Rcd_Cnt(connection, ThsFle)))
                            {
                                break;
                            }
                        }
                        break;
                }

                // A record number of 0 or less displays nothing and the form keeps its contents.
                if (RcdNum > 0)
                {
                    // Field history view is switched off before a different record is shown.
                    Mnu_ViewFieldHistory.Checked = false;
                    IsShowingFieldHistory = false;
                    Dsp_Rcd(connection, RcdNum);
                }
                ControlEnabled(mbToolBar1.toolStrip_DataControl, true);
                // Focus goes to Text1[1] unless the important notes panel is showing.
                if (ImportantNotes.Visible == false)
                {
                    FormManager.Frm_Set_Fcs(Text1[1]);
                }
            }

        }

        /// <summary>
        /// Opens the grid's edit window, which may change the Changes count.
        /// </summary>
        private void Btn_Gtx_Click(System.Object eventSender, System.EventArgs eventArgs)
        {
            GridManager.Grd_Wnd(Grid1, Text2, ref Changes);
        }

        private void Btn_Sht_Click(System.Object eventSender, System.EventArgs eventArgs)
        {

            // The clicked button's position in Btn_Sht picks the Text1 box with the same index.
            FormManager.Frm_Sht_Clk(Text1[Array.IndexOf(Btn_Sht, eventSender)], ref Changes);
        }

        private void Btn_Sht_MouseEnter(System.Object eventSender, System.EventArgs eventArgs)
        {
            // Same LstFcs encoding as the command buttons: -1 while the pointer is over the
            // button.
            LstFcs = -1;
        }
        private void Btn_Sht_MouseLeave(System.Object eventSender, System.EventArgs eventArgs)
        {
            // Resets LstFcs to 0 when the pointer leaves the button.
            LstFcs = 0;
        }
        private void Btn_Wnd_Click(System.Object eventSender, System.EventArgs eventArgs)
        {
            // The clicked button's position in Btn_Wnd picks the Text1 box with the same index.
            FormManager.Frm_Wnd_Clk(Text1[Array.IndexOf(Btn_Wnd, eventSender)], ref Changes);
        }

        private void Btn_Wnd_MouseEnter(System.Object eventSender, System.EventArgs eventArgs)
        {
            // Sets LstFcs to -1 while the pointer is over the button.
            LstFcs = -1;
        }
        private void Btn_Wnd_MouseLeave(System.Object eventSender, System.EventArgs eventArgs)
        {
            // Resets LstFcs to 0 when the pointer leaves the button.
            LstFcs = 0;
        }

        /// <summary>
        /// A SkipActivate value of -1 is consumed by one activation and reset to 0.
        /// </summary>
        private void Frm1_4_Activated(System.Object eventSender, System.EventArgs eventArgs)
        {
            if (GlobalConstants.SkipActivate == -1)
            {
                GlobalConstants.SkipActivate = 0;
                return;
            }

        }

        /// <summary>
        /// Sets up the form once: the table name, edition-specific choices, the toolbar, the child
        /// cost forms, permissions, menus and the starting posting period.
        /// </summary>
        private void Frm1_4_Load(System.Object eventSender, System.EventArgs eventArgs)
        {
            Grid1.Redraw = false;
            // ThsFle must be set before Frm_Frm_Lod, which receives it.
            ThsFle = "rcctrn";
            if (GateKeeper.GetProductEdition() == ProductEdition.MasterBuilderPro)
            {
                // The two editions differ only in the wording of choice 1; any other edition gets
                // an empty list.
                Combo2.Items.Add("0 - Adjustment");
                Combo2.Items.Add("1 - Check");
                Combo2.Items.Add("2 - Deposit");
            }
            else if (GateKeeper.GetProductEdition() == ProductEdition.MasterBuilderPlus)
            {
                Combo2.Items.Add("0 - Adjustment");
                Combo2.Items.Add("1 - Cheque");
                Combo2.Items.Add("2 - Deposit");
            }
            // The designer caption is saved before any record changes the title.
            formBasicCaption = this.Text;


            //Configure Toolbar
            this.ConfigureToolBar();       
            FormManager.Frm_Frm_Lod(ref Changes, ThsFle, this);

            // Job Costs
            RecCst.mlngParentHandle = this.Handle.ToInt32();
            RecCst.mstrParentName = this.Name;

            // Each child form records this form's handle and name before BackgroundLoad runs.
            RecCst.BackgroundLoad();

            RecCst.Text = "Recurring Transaction Job Costs";
            //Equipment Costs
            RecEqp.mlngParentHandle = this.Handle.ToInt32();
            RecEqp.mstrParentName = this.Name;

            RecEqp.BackgroundLoad();

            RecEqp.Text = "Recurring Transaction Equipment Costs";
            ImportantNotes.SetFonts();
            // Save, delete and period permissions are copied at load and are not re-read while the
            // form is open.
            FrmSave = GlobalConstants.PmSave;
            mblnHasFormDeleteRights = GlobalConstants.gblnHasDeleteRights;
            FrmPrd = GlobalConstants.PmPrd;
            Mnu_Delete.Enabled = false;
            Mnu_ThisTrans.Enabled = false;

            mbToolBar1.SetCommandButtonEnablement("btnCut", false);

            // Supervisors keep the View menu but it stays disabled until Dsp_Rcd shows a record;
            // other users have the menu removed.
            if (Security.IsUserSupervisor(GlobalConstants.CurUsr))
            {
                Mnu_ViewRecordHistory.Enabled = false;
                Mnu_ViewFieldHistory.Enabled = false;
            }
            else
            {
                MainMenu1.Items.RemoveByKey("Mnu_View");
            }

            Grid1.Redraw = true;

            foreach (ToolStripMenuItem item in MainMenu1.Items)
            {
                // Handlers are added only after the View menu may have been removed, so removed
                // items are not wired.
                AddMenuItemHandlers(item);
            }

            if (GateKeeper.GetProductEdition() == ProductEdition.MasterBuilderPlus)
            {
                 
                //Shorten the width    
                zipCodeTextBoxDesignWidth = zipCodeTextBoxDesignWidth - FormManager.PostalCodeTextBoxSizeReductionForCanada;
                // For this edition the postal code box is shortened by the Canadian reduction and
                // paired with Text1[10].
                FormManager.AdjustStateAndZipCodeTextboxForCanada(Text1[10], Text1[9]);
                isZipCodeRequired = FormManager.IsZipCodeRequired(Text1[9]);
                // The minimum width of 66 is scaled by dpiFactor, giving 99 pixels at a factor of
                // 1.5, while the height is kept.
                Text1[9].MinimumSize = new Size((int)(66d * GlobalConstants.dpiFactor), Text1[9].MinimumSize.Height);
            }

            using (Connection connection = DatabaseConnection.singleton.Database.CreateConnection())
            {
                // The initial period is recalculated from the date field, replacing the default
                // set in ConfigureToolBar.
                SetPeriodFromDate(connection);
            }
            // Changes is zeroed last so the loading steps above are not counted as unsaved edits.
            Changes = 0;
            StatusBar1.Items[1].Text = string.Empty;
            this.WindowState = FormManager.GetDefaultWindowState(this);
            
        }
    }
}
