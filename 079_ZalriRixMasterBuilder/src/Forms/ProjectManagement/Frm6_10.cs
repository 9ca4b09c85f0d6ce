/*
 * Shows one job's header from actrec and untprp, with a grid of that job's unprln lines for the
 * phase picked in cmbPhase, plus two cost totals. Toolbar buttons are wired in ConfigureToolBar
 * and routed by button name: Btn_Dta_Click moves between records and calls Dsp_Rcd, and
 * Btn_Cmd_Click forwards to the menu handlers. Dsp_Rcd fills the phase list, the grid and the
 * totals, and sets which menus are enabled. Changing the phase reloads only the grid and totals
 * through cmbPhase_Click. The Changes counter is shared by these paths: record moves and New_Rcd
 * first ask whether to save, and clear the form only if the user does not cancel.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using ZalriRix.DataAccess;
using ZalriRix.MasterBuilder.CodePort.Controls;
using ZalriRix.MasterBuilder.Data;
using ZalriRix.MasterBuilder.Forms.Common;
using ZalriRix.MasterBuilder.UIManagement;
using ZalriRix.Messaging;
using ZalriRix.Reporting;
using ZalriRix.SharedBetweenClientAndServer.Modules.Resources.StaticMethods;
using ZalriRix.StringUtilities;
using NorveTor.SQL;
using NorveTor.ORM.Clauses;
using ZalriRix.MasterBuilder.Forms.Common.RecordNavigator;

namespace ZalriRix.MasterBuilder.Forms.ProjectManagement
{
    internal partial class Frm6_10 : CodePort.Controls.VbxForm
    {
        bool TextPop;
        /// <summary>
        /// Gates cmbPhase_Click, which reloads the grid only while this is 0; Dsp_Rcd holds it at
        /// -1 while it resets the phase list.
        /// </summary>
        int Display;
        /// <summary>
        /// Nonzero while the form holds unsaved edits; Check1_Click sets it to -1, and Dsp_Rcd sets
        /// it back to 0 after a record has been loaded.
        /// </summary>
        int LstFcs;
        int Changes;
        decimal PrvRcd;
        /// <summary>
        /// cmbPhase_Click does nothing unless this is -1.
        /// </summary>
        int LoadedFrm;
        /// <summary>
        /// Set to -1 by Dsp_Rcd when the job exists in actrec but has no untprp record;
        /// cmbPhase_Click then keeps both import menus enabled.
        /// </summary>
        int NoProp;
        /// <summary>
        /// Copy of Check1[1]'s check state taken when a record is shown; New_Rcd resets it to 0.
        /// </summary>
        int LckEdt;
        int FrmSave;
        bool mblnHasFormDeleteRights;
        bool focusOnImportantNotes;
        Dictionary<decimal, string> importPhases;
        Dictionary<decimal, string> jobPhases;
        Dictionary<decimal, string> importBidItems;
        Dictionary<decimal, string> jobBidItems;
        /// <summary>
        /// Job number last warned about as inactive, so the warning appears once per job until
        /// New_Rcd resets this to 0.
        /// </summary>
        decimal lastInactiveJobWarned;
        bool isDisplayingRecord;
        #region Windows 9x code
        [System.Runtime.InteropServices.DllImport("user32.dll", EntryPoint = "mouse_event", CharSet = System.Runtime.InteropServices.CharSet.Auto, CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall)]
        public static extern void mouse_event(uint dwFlags, uint dx, uint dy, uint cButtons, uint dwExtraInfo);
        private const int MOUSEEVENTF_LEFTDOWN = 0x2;
        private const int MOUSEEVENTF_LEFTUP = 0x4;
        private const int MOUSEEVENTF_RIGHTDOWN = 0x8;
        private const int MOUSEEVENTF_RIGHTUP = 0x10;
        private const int WM_PARENTNOTIFY = 528;
        private const int WM_LBUTTONDOWN = 513;
        #endregion
        /// <summary>
        /// Once set by Btn_Cmd_Click, this stops that method from running any further command.
        /// </summary>
        bool skipBtnCmd;
        private static Frm6_10 m_vb6FormDefInstance;
        private static bool m_InitializingDefInstance;
        private System.ComponentModel.IContainer components;
        public System.Windows.Forms.ToolTip ToolTip1;
        public System.Windows.Forms.ToolStripMenuItem Mnu_New;
        public System.Windows.Forms.ToolStripMenuItem Mnu_Save;
        public System.Windows.Forms.ToolStripMenuItem Mnu_Recall;
        public System.Windows.Forms.ToolStripSeparator Mnu_FileSep;
        public System.Windows.Forms.ToolStripMenuItem Mnu_Count;
        public System.Windows.Forms.ToolStripSeparator Mnu_FileSep2;
        public System.Windows.Forms.ToolStripMenuItem Mnu_Print;
        public System.Windows.Forms.ToolStripMenuItem Mnu_File;
        public System.Windows.Forms.ToolStripMenuItem Mnu_Delete;
        public System.Windows.Forms.ToolStripSeparator Mnu_EditSep;
        public System.Windows.Forms.ToolStripMenuItem Mnu_Notes;
        public System.Windows.Forms.ToolStripSeparator Mnu_EditSep2;
        public System.Windows.Forms.ToolStripMenuItem Mnu_Undo;
        public System.Windows.Forms.ToolStripMenuItem Mnu_Edit;
        public System.Windows.Forms.ToolStripMenuItem Mnu_BidItemRecap;
        public System.Windows.Forms.ToolStripMenuItem Mnu_PhaseRecap;
        public System.Windows.Forms.ToolStripMenuItem Mnu_Recap;
        public System.Windows.Forms.ToolStripSeparator Mnu_OptSep3;
        public System.Windows.Forms.ToolStripMenuItem Mnu_ImpProposal;
        public System.Windows.Forms.ToolStripMenuItem Mnu_ImpGridFile;
        public System.Windows.Forms.ToolStripMenuItem Mnu_Import;
        public System.Windows.Forms.ToolStripMenuItem Mnu_ExportProposal;
        public System.Windows.Forms.ToolStripMenuItem Mnu_ExportGrid;
        public System.Windows.Forms.ToolStripMenuItem Mnu_Export;
        public System.Windows.Forms.ToolStripSeparator Mnu_OptSep;
        public System.Windows.Forms.ToolStripMenuItem Mnu_SetProposal;
        public System.Windows.Forms.ToolStripMenuItem Mnu_Options;
        public System.Windows.Forms.ToolStripMenuItem Mnu_Context;
        public System.Windows.Forms.ToolStripMenuItem Mnu_Help;
        private System.Windows.Forms.ToolStripMenuItem _Mnu_Pop_0;
        public System.Windows.Forms.ToolStripMenuItem Mnu_PopUp;
        public System.Windows.Forms.MenuStrip MainMenu1;
        private System.Windows.Forms.Button _Btn_Gtx_1;
        public VbxTextBox Text2;
        public MBGrid Grid1;
        private VbxCheckBox _Check1_2;
        private VbxTextBox _Text1_33;
        private VbxCheckBox _Check1_1;
        private VbxTextBox _Text1_2;
        private VbxTextBox _Text1_1;
        private VbxTextBox _Text1_30;
        private VbxTextBox _Text1_28;
        private System.Windows.Forms.Button _Btn_View_1;
        private System.Windows.Forms.Label _Label1_0;
        public VbxPanel Frame_Total;
        public VbxComboBox cmbPhase;
        private VbxTextBox _Text1_0;
        public System.Windows.Forms.StatusStrip StatusBar1;
        private System.Windows.Forms.ToolStripStatusLabel StatuBar1;
        private System.Windows.Forms.ToolStripMenuItem Mnu_Attachments;
        public MBToolBar mbToolBar1;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        public System.Windows.Forms.ToolStripMenuItem Mnu_Exit;
        private System.Windows.Forms.ToolStripMenuItem Mnu_View;
        private System.Windows.Forms.ToolStripMenuItem Mnu_ViewRecordHistory;
        private System.Windows.Forms.ToolStripMenuItem Mnu_ViewFieldHistory;
        private System.Windows.Forms.ToolStripMenuItem Mnu_UserDefinedFields;
        private System.Windows.Forms.ToolStripStatusLabel toolStripStatusLabel_GridSum;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
        private System.Windows.Forms.ToolStripMenuItem Mnu_ViewSecurity;
        private System.Windows.Forms.ToolStripMenuItem Mnu_SavePrint;
        public AlertNotes ImportantNotes;

        /// <summary>
        /// Starts a blank record. If the user picks Save, the save runs and clearing goes ahead
        /// only if no changes remain afterwards.
        /// </summary>
        private void New_Rcd()
        {
            // 2 means Cancel and 6 means Save; any other answer falls through and discards the
            // edits.
            switch (FormManager.Frm_Ext_Msg(IsRecordChanged()))
            {
                case 2:
                    //User selected to Cancel
                    return;
                case 6:
                    // If the user selected to Save the record
                    Mnu_Save_Click(Mnu_Save, new EventArgs());
                    if (IsRecordChanged() != 0)
                    {
                        // Save cancelled
                        return;
                    }
                    break;
            }
            // Redraw is turned off while the grid is cleared and turned back on once the grid is
            // reset.
            Grid1.Redraw = false;
            FormManager.Frm_Clr_Frm(this, ref Changes);
            _dropMan.ClearAll();
            ImportantNotes.Visible = false;
            GridManager.Grd_Clr_New(Btn_Gtx[1], Grid1);
            Grid1.Redraw = true;
            LckEdt = 0;
            cmbPhase.Enabled = false;
            cmbPhase.Items.Clear();
            // The phase list always keeps the "0 - None" entry at index 0, so there is a phase 0
            // even for a job with no phases.
            cmbPhase.Items.Add("0 - None");
            cmbPhase.SelectedIndex = 0;
            Grid1.CtlEnabled = false;
            Btn_View[1].TabStop = true;
            Mnu_Import.Enabled = true;
            Mnu_Export.Enabled = false;
            Mnu_Delete.Enabled = false;
            mbToolBar1.SetCommandButtonEnablement("btnDelete", false);
            mbToolBar1.SetDataLookupButtonEnablement(true);
            // Field histories, custom-field data and custom-field defaults are reset, so nothing
            // from the previous record carries over.
            headerHistories = new List<FieldChange>();
            Mnu_ViewFieldHistory.Checked = false;
            Mnu_ViewRecordHistory.Enabled = false;
            Mnu_ViewFieldHistory.Enabled = false;
            IsShowingFieldHistory = false;
            _udfMan.ClearData();
            RefreshCustomFields();
            FormManager.SetUDFDefaults(_udfMan);
            if (_udfMan.IsBoltedEntryScreen)
            {
                ShowCustomFieldsScreen(true, true);
            }
            Text1[1].Text = "";
            Text1[2].Text = "";
            cmbPhase.Enabled = true;
            EntDta = "";
            // Clearing this means the inactive-job warning appears again even if the next job
            // shown is the last one warned about.
            lastInactiveJobWarned = 0;
        }
        /// <summary>
        /// Opens a transaction on the connection, runs the transaction overload of Dsp_Ttl, and
        /// commits.
        /// </summary>
        private void Dsp_Ttl(Connection connection)
        {
            using (Transaction transaction = connection.BeginTransaction())
            {
                Dsp_Ttl(transaction);
                transaction.Commit();
            }
        }

        /// <summary>
        /// Recomputes each grid line's total and writes two totals: Text1[1] for the phase shown,
        /// and Text1[2] for the whole job across all phases.
        /// </summary>
        private void Dsp_Ttl(NorveTor.SQL.Transaction transaction)
        {
            decimal TotCst = 0;
            string RstNme = string.Empty;
            string WhlTxt = string.Empty;
            decimal PrvTtl = default(decimal);
            decimal AllTtl = default(decimal);
            decimal UntCst = default(decimal);
            decimal NumUnt = default(decimal);
            string[] rstFld;
            RowData rstWhl;
            List<string> lstWhl;
            int i;

            // Walks the grid from row 1 to the row returned by Fnd_Lst, reading column 5 as the
            // number of units, column 6 as the unit cost and column 7 as the line total.
            for (i = 1; i <= GridManager.Fnd_Lst(Grid1); i++)
            {
                NumUnt = MBString.Str_Num_Val(Grid1.get_TextMatrix(i, 5));
                UntCst = MBString.Str_Num_Val(Grid1.get_TextMatrix(i, 6));
                AllTtl = MBString.Str_Num_Val(Grid1.get_TextMatrix(i, 7));

                // A line total is replaced only when both inputs are nonzero; for example, 3 units
                // at 2.50 writes 7.50 into column 7. If either input is 0, the typed total in
                // column 7 is kept and added as it is.
                if (UntCst != 0 && NumUnt != 0)
                {
                    AllTtl = UntCst * NumUnt;
                    Grid1.set_TextMatrix(i, 7, AllTtl.ToString(formatDec2));
                }

                PrvTtl = PrvTtl + AllTtl;
            }

            //Computes total cost of such phase
            if (Text1[0].Text == "")
            {
                Text1[1].Text = "";
                Text1[2].Text = "";
                return;
            }

            Text1[1].Text = PrvTtl.ToString(formatDec2);

            // Adds up ttlcst from the job's unprln lines in every other phase; the phase shown is
            // taken from the grid rather than from the database.
            WhlTxt = "Select ttlcst from unprln where recnum = " + MBString.Str_Num_Val(Text1[0].Text).ToString() + " and phsnum <> " + MBString.Str_Num_Val(cmbPhase.Text).ToString();
            rstFld = new string[2];
            rstWhl = MiddleMan.ReadData(transaction, WhlTxt);
            lstWhl = rstWhl.GetFieldData();
            foreach (var row in lstWhl)
            {
                rstFld = MBString.ConvertToStringArray(row);
                // As with the phase query in Dsp_Rcd, the first selected column is read at index 1
                // of the converted row.
                TotCst = TotCst + MBString.Str_Num_Val(rstFld[1]);
            }

            // Job total = other phases + this phase. For example, if other phases hold 250 and 50
            // and the grid sums to 100.00, Text1[2] shows 400.00.
            Text1[2].Text = (TotCst + MBString.Str_Num_Val(Text1[1].Text)).ToString(formatDec2);

        }

        /// <summary>
        /// Shows job RcdNum in two stages. First it reads actrec: -1 means found, 0 means not
        /// found, and any other result clears the form. If the job is found, it reads untprp for
        /// the same number, and that result decides whether lines, custom fields, delete and export
        /// are offered.
        /// </summary>
        private void Dsp_Rcd(Connection connection, decimal RcdNum)
        {
            int NftFnd = 0, Output = 0, FrmLod = 0, LckFlg = 0;
            string SavNxt = "";
            string Phase = string.Empty;
            string JobName = string.Empty;
            string WschTxt = string.Empty;
            
            NoProp = 0;
            Output = DBFunctions.Dbs_Dsp_Rcd(connection, ref PrvRcd, ref LstRcd, ref Changes, -1, "actrec", RcdNum, this, SavNxt, ref NftFnd);

            if (Output == -1)
            {
                _dropMan.ClearAll();
                // Owner is set to the job number taken from the job text box.
                _dropMan.UpdateParentOwner(MBString.Str_Num_Val(Text1[0].Text), MBString.Str_Num_Val(Text1[0].Text), Text1[0].Text);
                Grid1.CtlEnabled = true;
                FormManager.Frm_Set_Fcs(Grid1);
                Btn_View[1].TabStop = false;
                // Display stays -1 while the list is reset, so the SelectedIndex change below does
                // not make cmbPhase_Click reload the grid. It returns to 0 before the phases are
                // added.
                Display = -1;
                cmbPhase.Enabled = true;
                string tempString = null;
                cmbPhase.Items.Clear();
                cmbPhase.Items.Add("0 - None");
                cmbPhase.SelectedIndex = 0;
                bool foundGoodPhase = false;
                string[] PhaseFields = new string[3];
                Display = 0;
                string WhlTxt = "Select jobphs.phsnum,jobphs.phsnme From jobphs where jobphs.recnum = " + RcdNum + " ORDER BY  jobphs.phsnum";
                RowData rstDta = MiddleMan_Extensions.ReadData(connection,WhlTxt);
                List<string> lstDta = rstDta.GetFieldData();
                if (lstDta.Count > 0)
                {
                    foreach(var row in lstDta)
                    {
                        PhaseFields = MBString.ConvertToStringArray(row);
                        // Phases numbered 0 or less are skipped, so they cannot duplicate the
                        // fixed "0 - None" entry. The combo is enabled only if at least one real
                        // phase was added.
                        if (MBString.Str_Num_Val(PhaseFields[1]) > 0)
                        {
                            cmbPhase.Items.Add(PhaseFields[1] + " - " + PhaseFields[2]);
                            foundGoodPhase = true;
                        }
                    }
                }

                cmbPhase.Enabled = foundGoodPhase;

                Text1[28].Text = "";
                Text1[30].Text = "";
                // If the actrec read did not fill the job box, it is built as "number - name", for
                // example "120 - Main St".
                if (Text1[0].Text == "")
                {
                    JobName = MiddleMan.GetField(connection,"actrec", "jobnme", RcdNum.ToString(), "recnum");
                    Text1[0].Text = RcdNum.ToString() + " - " + JobName.Trim();
                }

                Mnu_ViewRecordHistory.Enabled = true;
                Mnu_ViewFieldHistory.Enabled = true;
                // The job text is saved here because the untprp read below can change it, and the
                // no-proposal branch puts it back.
                tempString = Text1[0].Text;
                // FrmLod is still 0 here, whereas the actrec read above passed -1.
                Output = DBFunctions.Dbs_Dsp_Rcd(connection, ref PrvRcd, ref LstRcd, ref Changes, FrmLod, "untprp", RcdNum, this, SavNxt, ref NftFnd);
                if (Output == -1)
                {
                    _udfMan.ClearAll();
                    _udfMan.Populate(ThsFle, RcdNum);
                    _udfMan.ParentRecordExists = true;
                    if (_udfMan.IsBoltedEntryScreen && _udfMan.UDFData.Count > 0)
                    {
                        ShowCustomFieldsScreen(true, false);
                    }
                    Text1[0].Enabled = false;
                    mbToolBar1.SetDataLookupButtonEnablement(false);
                    // Check1[1]'s state is copied into LckEdt.
                    LckEdt = (int)Check1[1].CheckState;
                    GlobalConstants.JobAct = MBString.Str_Num_Val(Text1[0].Text).ToString();
                    Grid1.Redraw = false;
                    // Grid columns come from Grid1.Tag, with linnum put first. Replace collapses
                    // the double comma that a Tag starting with a comma would produce; for
                    // example, ",biditm,itmcde" becomes "unprln.linnum,biditm,itmcde".
                    WschTxt = ("unprln.linnum," + Convert.ToString(Grid1.Tag)).Replace(",,", ",");
                    // The combo was just reset to "0 - None", so this first load shows the lines
                    // stored under phase 0.
                    Phase = MBString.Str_Num_Val(cmbPhase.Text).ToString();
                    WhlTxt = "Select " + WschTxt + " from unprln where recnum = " + RcdNum + " and phsnum = " + Phase + " order by unprln.linnum";
                    NftFnd = DBFunctions.ReadGrid(connection, WhlTxt, WschTxt, Grid1, Text2);
                    Dsp_Ttl(connection);
                    if (IsShowingFieldHistory)
                    {
                        SetFieldHistoryIndicators();
                        if (_udfMan.IsBoltedEntryScreen)
                        {
                            if (customFields != null && customFields.Visible)
                            {
                                customFields.SetFieldHistoryIndicators();
                            }
                        }
                    }
                    Grid1.Redraw = true;

                    // Import is offered only while the shown phase has no lines.
                    if (GridManager.Fnd_Lst(Grid1) != 0)
                    {
                        Mnu_Import.Enabled = false;
                    }
                    else
                    {
                        Mnu_Import.Enabled = true;
                    }
                    Mnu_ImpProposal.Enabled = false;
                    Mnu_Export.Enabled = true;
                    Mnu_Delete.Enabled = true;
                    mbToolBar1.SetCommandButtonEnablement("btnDelete", true);
                    DisplayImportantNote();
                }
                else if (Output == 0)
                {
                    headerHistories = new List<FieldChange>();
                    gridHistories = new List<FieldChange>();
                    NoProp = -1;
                    Text1[0].Enabled = false;
                    Text1[0].Text = tempString;

                    mbToolBar1.SetDataLookupButtonEnablement(false);
                    LckEdt = (int)Check1[1].CheckState;
                    Text1[33].Text = "";
                    RefreshCustomFields();
                    _udfMan.ParentRecordExists = false;
                    if (_udfMan.IsBoltedEntryScreen)
                    {
                        if (customFields != null && customFields.Visible)
                        {
                            _udfMan.UpdateParentRecord(MBString.Str_Num_Val(Text1[0].Text));
                            ShowCustomFieldsScreen(true, false);
                        }
                    }
                    Mnu_Import.Enabled = true;
                    Mnu_ImpProposal.Enabled = true;
                    Mnu_Export.Enabled = false;
                    Mnu_Delete.Enabled = false;
                    mbToolBar1.SetCommandButtonEnablement("btnDelete", false);
                    ImportantNotes.Visible = false;
                }
                else
                {
                    // Changes is zeroed first so that New_Rcd, which begins with the save prompt,
                    // clears the form without asking.
                    Changes = 0;
                    New_Rcd();
                }
                // Any state changes made while loading must not leave the record marked as
                // changed.
                Changes = 0;
                _udfMan.Changes = false;

                // The inactive warning is shown at most once in a row for the same job; for
                // example, recalling job 120 twice warns only the first time.
                if (DBFunctions.IsInactiveJob(connection, RcdNum))
                {
                    if (RcdNum != lastInactiveJobWarned)
                    {
                        MBMessageBox.mbMsgBox("Warning: Job " + Text1[0].Text + " is Inactive.");
                        lastInactiveJobWarned = RcdNum;
                    }
                }

            }
            else if (Output == 0)
            {
                cmbPhase.Enabled = false;
                headerHistories = new List<FieldChange>();
                gridHistories = new List<FieldChange>();
                RefreshCustomFields();
                _udfMan.ParentRecordExists = false;
                if (_udfMan.IsBoltedEntryScreen)
                {
                    if (customFields != null && customFields.Visible)
                    {
                        _udfMan.UpdateParentRecord(MBString.Str_Num_Val(Text1[0].Text));
                        ShowCustomFieldsScreen(true, false);
                    }
                }
            }
            else
            {
                Changes = 0;
                New_Rcd();
            }
            // EntDta takes the grid's current cell text after every outcome.
            EntDta = Grid1.CtlText;
            // Pending window messages are processed before the grid cell's focus and the lookup
            // button's position are adjusted.
            Application.DoEvents();
            GridManager.Grd_Gfc(Grid1);
            GridManager.Grt_Mve_Pos(Btn_Gtx[1], Grid1, Text2);
        }

        private void cmbPhase_Click(System.Object eventSender, System.EventArgs eventArgs)
        {
            int NftFnd = 0;
            string WhlTxt = string.Empty;
            string WschTxt = string.Empty;
            string Jobnum = string.Empty;
            string Phase = string.Empty;

            // Acts only when a phase is selected, LoadedFrm is -1 and Display is 0. Dsp_Rcd sets
            // Display to -1 to stop the reload while it rebuilds the list.
            if (cmbPhase.Text != "" && LoadedFrm == -1 && Display == 0)
            {

                // This fixed column list is used here, whereas Dsp_Rcd builds its list from
                // Grid1.Tag; keep the two in step with the grid's columns.
                WschTxt = "unprln.biditm,unprln.itmcde,unprln.dscrpt,unprln.untdsc,unprln.numunt,unprln.cstunt,unprln.ttlcst,unprln.usrdf1,unprln.ntetxt,unprln.untorg,unprln.cstorg,unprln.ttlorg,unprln._idnum";
                Phase = MBString.Str_Num_Val(cmbPhase.Text).ToString();
                Jobnum = MBString.Str_Num_Val(Text1[0].Text).ToString();

                // With no job number, which gives 0, the grid is left untouched.
                if (MBString.Str_Num_Val(Jobnum) > 0)
                {
                    using (Connection connection = DatabaseConnection.singleton.Database.CreateConnection())
                    {
                        GlobalConstants.JobAct = Jobnum;
                        Grid1.Redraw = false;
                        WhlTxt = "Select " + WschTxt + " from unprln where recnum = " + Jobnum + " and phsnum = " + Phase + " order by unprln.linnum";
                        NftFnd = DBFunctions.ReadGrid(connection, WhlTxt, WschTxt, Grid1, Text2);
                        Dsp_Ttl(connection);
                        Grid1.Redraw = true;

                        EntDta = Grid1.CtlText;
                        Application.DoEvents();

                        // The menu rules differ from Dsp_Rcd's. With no untprp record both imports
                        // stay on. Otherwise Import is off when the phase has lines, and when it
                        // is empty Import is on and ImpProposal is off.
                        if (NoProp == -1)
                        {
                            Mnu_Import.Enabled = true;
                            Mnu_ImpProposal.Enabled = true;
                        }

                        else if (GridManager.Fnd_Lst(Grid1) != 0)
                        {
                            Mnu_Import.Enabled = false;
                        }

                        else
                        {
                            Mnu_Import.Enabled = true;
                            Mnu_ImpProposal.Enabled = false;
                        }
                    }
                }
            }

        }

        /// <summary>
        /// Routes selection changes to cmbPhase_Click, including changes made from code, which is
        /// why Display gating matters.
        /// </summary>
        private void cmbPhase_SelectedIndexChanged(object eventSender, System.EventArgs eventArgs)
        {
            cmbPhase_Click(eventSender, eventArgs);
        }

        private void cmbPhase_Enter(System.Object eventSender, System.EventArgs eventArgs)
        {
            FormManager.Frm_Cmb_Gfc(cmbPhase);
        }

        /// <summary>
        /// While field history is shown, every key is swallowed and only F12 opens the history, for
        /// a combo that has history. While security is shown, every key except F7 is swallowed.
        /// Otherwise the key is passed to the shared combo key handler.
        /// </summary>
        private void cmbPhase_KeyDown(System.Object eventSender, System.Windows.Forms.KeyEventArgs eventArgs)
        {
            if (IsShowingFieldHistory)
            {
                if (((VbxComboBox)eventSender).HasChangeHistory)
                {
                    // Combo has change history, show F12 history
                    if (eventArgs.KeyCode == Keys.F12)
                    {
                        VbxComboBox combo = ((VbxComboBox)(eventSender));
                        RecordHistory.ShowFieldHistory(headerHistories, combo.DataField, "Unitary Proposal", Text1[0].Text, this);
                    }
                }
                eventArgs.Handled = true;
                return;
            }
            else if (IsShowingSecurity && eventArgs.KeyCode != Keys.F7)
            {
                eventArgs.Handled = true;
                return;
            }

            int KeyCode = (int)eventArgs.KeyCode;
            FormManager.Frm_Cmb_Dwn((VbxComboBox)eventSender, ref KeyCode);
            // In security mode only F7 reaches this point, and the combo's security indicator is
            // then refreshed.
            if (IsShowingSecurity)
            {
                FormManager.UpdateSecurityIndicator((VbxComboBox)eventSender);
            }
        }

        private void cmbPhase_KeyPress(System.Object eventSender, System.Windows.Forms.KeyPressEventArgs eventArgs)
        {
            // The shared handler gets the character code by reference and returns 0 to reject the
            // key, which marks the event handled. Any changed code is written back as the typed
            // character.
            int KeyAscii = eventArgs.KeyChar;
            FormManager.Frm_Cmb_Prs(ref KeyAscii);
            if (KeyAscii == 0)
            {
                eventArgs.Handled = true;
            }
            eventArgs.KeyChar = Convert.ToChar(KeyAscii);
        }

        /// <summary>
        /// Every ToolStripButton on both strips gets a Click handler, and each handler branches on
        /// the button's Name. Calling this more than once would attach the handlers again, and
        /// every click would then run twice.
        /// </summary>
        private void ConfigureToolBar()
        {
            Text1[0].TabIndex = 0;

            mbToolBar1.ShowJobDataControl(Text1[0]);
            mbToolBar1.AddCommandButton(MBToolBar.CommandButton.SaveAndPrint, "btnSave", MBToolBar.InsertRelation.InsertAfter, false);
            mbToolBar1.AddCommandButton(MBToolBar.CommandButton.Delete, "btnAttachments", MBToolBar.InsertRelation.InsertBefore, true);
            mbToolBar1.AddCommandButton(MBToolBar.CommandButton.UserDefinedFields, "btnAttachments", MBToolBar.InsertRelation.InsertBefore);
            mbToolBar1.RemoveButtonSet_CutCopyPaste();
            // Buttons not added here keep whatever setup MBToolBar gives them.
            mbToolBar1.RemoveCommandButton("btnFind", false);

            foreach (ToolStripItem tsi in mbToolBar1.toolStrip_DataControl.Items)
            {
                if (tsi is ToolStripButton)
                {
                    tsi.Click += Btn_Dta_Click;
                }

            }

            foreach (ToolStripItem tsi in mbToolBar1.toolStrip_CommandButtons.Items)
            {
                if (tsi is ToolStripButton)
                {
                    tsi.Click += Btn_Cmd_Click;
                }
                
            }


        }

        private void Btn_Cmd_Click(object eventSender, EventArgs eventArgs)
        {
            // Frm_Nxt_Tab runs first, on every click, even when skipBtnCmd stops the command.
            FormManager.Frm_Nxt_Tab(this);

            if (!skipBtnCmd)
            {
                // Names with no case here, such as buttons this form did not add, do nothing.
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
                    case "btnAttachments":
                        Mnu_Attachments_Click(Mnu_Attachments, eventArgs);
                        break;
                    case "btnDelete":
                        Mnu_Delete_Click(Mnu_Delete, eventArgs);
                        break;
                    case "btnUserDefinedFields":
                        Mnu_UserDefinedFields_Click(Mnu_UserDefinedFields, eventArgs);
                        break;
                    case "btnNotes":
                        Mnu_Notes_Click(Mnu_Notes, eventArgs);
                        break;
                    case "btnPrint":
                        Mnu_Print_Click(Mnu_Print, eventArgs);
                        break;
                }

                // On a bolted custom-field screen one command sets skipBtnCmd, after which this
                // method runs no commands until something clears the flag.
                if (_udfMan.IsBoltedEntryScreen)
                {
                    skipBtnCmd = true;
                }
            }
        }

        /// <summary>
        /// Navigates by button name. After handling pending changes it gets a record number from
        /// the first, previous, next, last or lookup action and shows it with Dsp_Rcd. The
        /// toolbar's data buttons are disabled while this runs.
        /// </summary>
        private void Btn_Dta_Click(object eventSender, EventArgs eventArgs)
        {
            using (Connection connection = DatabaseConnection.singleton.Database.CreateConnection())
            {
                decimal RcdNum = 0;

                // Cancel, or a save that leaves changes, returns before the data buttons are
                // disabled, so they are never left off. Answer 7 discards the edits and starts a
                // new record before moving.
                switch (FormManager.Frm_Ext_Msg(IsRecordChanged()))
                {
                    case 2:
                        return;
                    case 6:
                        // If the user selected to Save the record
                        Mnu_Save_Click(Mnu_Save, eventArgs);
                        if (IsRecordChanged() != 0)
                        {
                            // Save cancelled
                            return;
                        }
                        break;
                    case 7:
                        // User selected No To Save Data
                        Changes = 0;
                        _udfMan.Changes = false;
                        Mnu_New_Click(Mnu_New, eventArgs);
                        break;
                    default:
                        break;
                }

                // Disabled here and enabled again after the connection is disposed.
                ControlEnabled(mbToolBar1.toolStrip_DataControl, false);  //Disable Locator Buttons when locator is brought back from search

                switch (((ToolStripButton)eventSender).Name)
                {
                    case "btnFirst":
                        // Move Pointer To First on Low File
                        RcdNum = MasterBuilder.Data.DBFunctions.Dbs_Fst_Rcd(connection, "untprp");
                        break;
                    case "btnPrevious":
                        // Move Pointer To Previous on Low File
                        RcdNum = MasterBuilder.Data.DBFunctions.Dbs_Prv_Rcd(connection, "untprp", LstRcd);
                        break;
                    case "btnLookup":
                        // Show Window Locator
                        RcdNum = MasterBuilder.Data.DBFunctions.Dbs_Wnd_Rcd(Text1[0], "actrec");
                        break;
                    case "btnNext":
                        // Move Pointer To Next on Low File
                        RcdNum = MasterBuilder.Data.DBFunctions.Dbs_Nxt_Rcd(connection, "untprp", LstRcd);
                        break;
                    case "btnLast":
                        // Move Pointer To Last on Low File
                        RcdNum = MasterBuilder.Data.DBFunctions.Dbs_Lst_Rcd(connection, "untprp");
                        break;
                    case "btnShortcut":
                        // Show enters shortcut
                        FormManager.Frm_Sht_Clk(Text1[0], ref Changes);
                        break;
                    default:
                        break;
                }

                // Field-history mode is turned off for any real target. The record is reloaded
                // only if it differs from the job now shown; for example, Next returning 120 while
                // "120 - Main St" is shown does nothing more.
                if (RcdNum > 0)
                {
                    Mnu_ViewFieldHistory.Checked = false;
                    IsShowingFieldHistory = false;
                    if (RcdNum != MBString.Str_Num_Val(Text1[0].Text))
                    {
                        Dsp_Rcd(connection, RcdNum);
                    }
                }
            }
            ControlEnabled(mbToolBar1.toolStrip_DataControl, true);  //Enable Locator Buttons again.
            // If notes are not shown ok, put cursor back into the grid (should usually be in the field that the user was in)
            if (!ImportantNotes.Visible)
            {
                FormManager.Frm_Set_Fcs(Grid1);
            }
        }

        /// <summary>
        /// Opens the grid lookup for the current cell. Both globals are reset first, so a job
        /// filter left by an earlier column-1 lookup does not carry over to other columns.
        /// </summary>
        private void Btn_Gtx_Click(System.Object eventSender, System.EventArgs eventArgs)
        {
            GlobalConstants.WndSql = "";
            GlobalConstants.WndSrc = 0;

            // Column 1 lookups are limited to the current job's records, as "recnum = <job>", and
            // need a job first; without one the user is told and focus goes back to the job box.
            if (Grid1.Col == 1)
            {
                GlobalConstants.JobAct = MBString.Str_Num_Val(Text1[0].Text).ToString();
                if (GlobalConstants.JobAct == "0")
                {
                    MBMessageBox.mbMsgBox("You need to first select a job");
                    MasterBuilder.UIManagement.FormManager.Frm_Set_Fcs(Text1[0]);
                    return;
                }
                GlobalConstants.WndSql = "recnum = " + GlobalConstants.JobAct;
                GlobalConstants.WndSrc = 1;
            }
            GridManager.Grd_Wnd(Grid1, Text2, ref Changes);
        }

        private void Btn_View_Click(System.Object eventSender, System.EventArgs eventArgs)
        {
            Mnu_SetProposal_Click(Mnu_SetProposal, eventArgs);
        }
        /// <summary>
        /// Any check-box change marks the record as changed and locks the phase combo, so the phase
        /// cannot be switched while the change is unsaved.
        /// </summary>
        private void Check1_Click(System.Object eventSender, System.EventArgs eventArgs)
        {
            Changes = -1;
            if (Changes != 0)
            {
                cmbPhase.Enabled = false;
            }
        }
        private void Check1_CheckStateChanged(System.Object eventSender, System.EventArgs eventArgs)
        {
            Check1_Click(eventSender, eventArgs);
        }

        private void Check1_Enter(System.Object eventSender, System.EventArgs eventArgs)
        {
            // Finds which Check1 element raised the event and passes that element to the shared
            // focus handler.
            int Index = System.Array.IndexOf(Check1, eventSender);
            FormManager.Frm_Cmb_Gfc(Check1[Index]);
        }

    }

}
