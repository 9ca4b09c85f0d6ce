/*
 * Shows one job's record with its phase breakdown: the job header, a phase selector filled from
 * jobphs, a grid of cscpln lines for the selected phase, and a totals panel worked out from the
 * grid columns. Toolbar data buttons go through Btn_Dta_Click to Dsp_Rcd, and command buttons are
 * routed by name to the menu click handlers. Changes is the shared unsaved-edits flag, checked
 * through FormManager.Frm_Ext_Msg before New_Rcd or any navigation discards the record. Display
 * and LoadedFrm are gates: the phase combo reloads the grid only after Load has finished and while
 * Dsp_Rcd is not refilling the combo.
 */
using NorveTor.SQL;
using ZalriRix.BusinessLogic;
using ZalriRix.BusinessLogic.HelperClasses;
using ZalriRix.DataAccess;
using ZalriRix.DrillDown;
using ZalriRix.FaxServer;
using ZalriRix.FileUtilities;
using ZalriRix.Foundation;
using ZalriRix.MasterBuilder.CodePort.Controls;
using ZalriRix.MasterBuilder.CodePort.StatusBarEnums;
using ZalriRix.MasterBuilder.CodePort;
using ZalriRix.MasterBuilder.Data;
using ZalriRix.MasterBuilder.Forms.ProjectManagement.BondingSummary;
using ZalriRix.MasterBuilder.Forms.ProjectManagement.ReportArchiver;
using ZalriRix.MasterBuilder.Properties;
using ZalriRix.MasterBuilder.UIManagement;
using ZalriRix.ReportManager;
using ZalriRix.SageCapabilitiesManager;
using Sage.StandardInterface.Logging;
using ZalriRix.Messaging;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using ZalriRix.BusinessObjects;
using ZalriRix.NumberUtilities;
using ZalriRix.DateUtilities;
using ZalriRix.StringUtilities;
using ZalriRix.PathUtilities;

namespace ZalriRix.MasterBuilder.Forms.ProjectManagement
{
    internal partial class Frm6_8_1 : VbxForm
    {
        private bool TextPop;
        /// <summary>
        /// Set to -1 by Dsp_Rcd while it clears and reseeds the phase combo, so the
        /// SelectedIndexChanged that this raises cannot reach the grid reload in CmpCombo_Click; it
        /// is set back to 0 before the phase items are added.
        /// </summary>
        private int Display;
        /// <summary>
        /// Set to -1 while the pointer is over a command or lookup button and to 0 when it leaves.
        /// </summary>
        private int LstFcs;
        /// <summary>
        /// A nonzero value means there are unsaved edits. It is passed by ref to the FormManager,
        /// GridManager and DBFunctions helpers, which can set it, and is read before New_Rcd or
        /// navigation may throw the record away.
        /// </summary>
        private int Changes;
        /// <summary>
        /// Passed by ref to DBFunctions.Dbs_Dsp_Rcd on each display, together with LstRcd.
        /// </summary>
        private decimal PrvRcd;
        /// <summary>
        /// Reset to 0 whenever New_Rcd clears the form.
        /// </summary>
        private int LstClc;
        /// <summary>
        /// Set to -1 only at the end of Load's combo setup, so selecting "0 - None" during Load
        /// does not query the grid before a job is shown.
        /// </summary>
        private int LoadedFrm;
        /// <summary>
        /// Copied from GlobalConstants.PmSave when the form loads.
        /// </summary>
        private int FrmSave;
        private bool mblnHasFormDeleteRights;
        private bool focusOnImportantNotes;
        /// <summary>
        /// Record number of the last job that raised the inactive-job warning, so showing the same
        /// job again does not repeat the message box. New_Rcd sets it back to 0 so a cleared form
        /// warns again.
        /// </summary>
        private decimal lastInactiveJobWarned;

        /// <summary>
        /// Cleared by New_Rcd so that a fresh record does not start in that mode.
        /// </summary>
        private bool isUpdatingFromCreateChangeOrder;
        private bool isDisplayingRecord; //to avoid race-conditions

        private static Frm6_8_1 m_vb6FormDefInstance;
        private static bool m_InitializingDefInstance;
        private IContainer components;
        public ToolTip ToolTip1;
        public ToolStripMenuItem Mnu_New;
        public ToolStripMenuItem Mnu_Save;
        public ToolStripMenuItem Mnu_Recall;
        public ToolStripSeparator Mnu_FileSep;
        public ToolStripMenuItem Mnu_Print;
        public ToolStripMenuItem Mnu_File;
        public ToolStripMenuItem Mnu_Delete;
        public ToolStripSeparator Mnu_EditSep;
        public ToolStripMenuItem Mnu_Notes;
        public ToolStripSeparator Mnu_EditSep2;
        public ToolStripMenuItem Mnu_Undo;
        public ToolStripMenuItem Mnu_Edit;
        public ToolStripMenuItem Mnu_ClcCost;
        public ToolStripMenuItem Mnu_Pct;
        public ToolStripMenuItem Mnu_Calculate;
        public ToolStripMenuItem Mnu_Update;
        public ToolStripMenuItem Mnu_Options;
        public ToolStripMenuItem Mnu_Context;
        public ToolStripMenuItem Mnu_Help;
        private ToolStripMenuItem _Mnu_Pop_0;
        public ToolStripMenuItem Mnu_PopUp;
        public MenuStrip MainMenu1;
        public VbxTextBox Text2;
        private Button _Btn_Gtx_1;
        public MBGrid Grid1;
        private VbxPictureBox _Btn_Find_0;
        public VbxComboBox CmpCombo;
        private VbxTextBox _Text1_33;
        private VbxTextBox _Text1_0;
        private VbxTextBox _Text1_1;
        private Button _Btn_Wnd_0;
        private VbxTextBox _Text1_30;
        private VbxTextBox _Text1_28;
        private Label _Label1_9;
        private Label _Label1_7;
        private Label _Label1_0;
        private Label _Label1_1;
        private Label _Label1_2;
        private Label _Label1_3;
        private Label _Label1_4;
        private Label _Label1_6;
        public VbxPanel Frame_Total;
        public StatusStrip StatusBar1;
        private ToolStripStatusLabel StatuBar1;
        private VbxTextBox lbl_CostDte;
        private VbxTextBox lbl_Budget;
        private VbxTextBox lbl_OvrUnd;
        private VbxTextBox lbl_CstCmp;
        private VbxTextBox lbl_ActCmp;
        private VbxTextBox lbl_PrcntCmp;
        private ToolStripSeparator toolStripSeparator1;
        public ToolStripMenuItem Mnu_Exit;
        public MBToolBar mbToolBar1;
        private ToolStripMenuItem Mnu_View;
        private ToolStripMenuItem Mnu_ViewRecordHistory;
        private ToolStripMenuItem Mnu_ViewFieldHistory;
        private ToolStripStatusLabel toolStripStatusLabel_GridSum;
        private ToolStripSeparator toolStripSeparator2;
        private ToolStripMenuItem Mnu_ViewSecurity;
        private ToolStripMenuItem Mnu_SavePrint;
        private VbxTextBox lbl_AccruedLabor;
        private Label _Label1_11;
        private VbxTextBox lbl_PurchaseOrders;
        private Label _Label1_10;
        private VbxTextBox lbl_CommittedContracts;
        private Label _Label1_8;
        private ToolStripMenuItem Mnu_CreateChangeOrder;
        private Button btn_CreateChangeOrder;
        private VbxCheckBox _Check1_1;
        private VbxCheckBox _Check1_2;
        private VbxCheckBox _Check1_3;
        private Label label2;
        private Panel pnlOptionButtons;
        public AlertNotes ImportantNotes;
        public Button cmd_Update;
        private ToolStripSeparator toolStripSeparator3;

        /// <summary>
        /// Copies grid rows 1 through intLstRow into parallel arrays before the grid is reloaded.
        /// Both arrays must be longer than intLstRow, and slot 0 is never written. Row data is
        /// stored as column 1's numeric value, with columns 11 and 12 joined by a tab.
        /// </summary>
        private void Build_Search_Replace_Arrays(int intLstRow, decimal[] curCstCde, string[] strNotesUserDef)
        {
            for (int a = 1; a <= intLstRow; a++)
            {
                curCstCde[a] = Grid1.get_TextMatrix(a, 1).Str_Num_Val();
                // The tab joins the two note columns into one string, which Update_UserDef_Notes
                // later splits apart on that same tab.
                strNotesUserDef[a] = Grid1.get_TextMatrix(a, 11) + "\t" + Grid1.get_TextMatrix(a, 12);
            }
        }

        /// <summary>
        /// Restores the saved note columns by matching on column 1's value instead of on row
        /// position, so notes follow their line even when reloaded rows come back in a different
        /// order or number.
        /// </summary>
        private void Update_UserDef_Notes(decimal[] curCstCde, string[] strNotesUserDef)
        {
            decimal curCstCd;
            curCstCd = new decimal();
            int intIndex = 0;
            string strNotes = string.Empty;
            int intUpper = curCstCde.GetUpperBound(0);
            // Row 0 is skipped, which matches the arrays filled from index 1.
            for (int a = 1; a <= Grid1.Rows - 1; a++)
            {
                curCstCd = Grid1.get_TextMatrix(a, 1).Str_Num_Val();
                // Searches curCstCde from index 1 to its upper bound. The code treats only a
                // positive result as a hit.
                intIndex = MBNumber.Sch_Num_Cur(1, curCstCde, curCstCd, intUpper);
                // A row whose value was not saved keeps whatever the reload put in columns 11 and
                // 12.
                if (intIndex > 0)
                {
                    strNotes = strNotesUserDef[intIndex];
                    // Column 11 gets the text before the first tab, and the rest left in strNotes
                    // goes to column 12. For example "A\tB" is restored as "A" and "B".
                    Grid1.set_TextMatrix(a, 11, MBString.Str_Nxt_Str(1, ref strNotes, "\t"));
                    Grid1.set_TextMatrix(a, 12, strNotes);
                }
            }
        }

        /// <summary>
        /// Clears the form for a new record. The same unsaved-changes prompt guards this as the
        /// data buttons use.
        /// </summary>
        private void New_Rcd()
        {
            // Result 2 abandons the clear. Result 6 saves first and goes on only if the save reset
            // Changes to 0. Any other result falls through, and the edits are discarded.
            switch (FormManager.Frm_Ext_Msg(Changes))
            {
                case 2:
                    return;
                case 6:
                    Mnu_Save_Click(Mnu_Save, new EventArgs());
                    if (Changes != 0)
                    {
                        return;
                    }
                    break;
            }
            // Redraw is off while the form and grid are cleared, so they are repainted once at the
            // end.
            Grid1.Redraw = false;
            FormManager.Frm_Clr_Frm(this, ref Changes);
            GridManager.Grd_Clr_New(Btn_Gtx[1], Grid1);
            Grid1.Redraw = true;
            Grid1.CtlEnabled = false;
            headerHistories = new List<FieldChange>();
            Mnu_ViewFieldHistory.Checked = false;
            Mnu_ViewRecordHistory.Enabled = false;
            Mnu_ViewFieldHistory.Enabled = false;
            IsShowingFieldHistory = false;
            ImportantNotes.Visible = false;
            // Clears the remembered phase and the grid snapshot that Dsp_Rcd takes at the end.
            ChangePhs = "";
            GrdCmp = "";
            CmpCombo.Items.Clear();
            CmpCombo.Items.Add("0 - None");
            CmpCombo.SelectedIndex = 0;
            CmpCombo.Enabled = false;
            Mnu_Delete.Enabled = false;
            Mnu_CreateChangeOrder.Enabled = false;
            btn_CreateChangeOrder.Enabled = false;
            mbToolBar1.SetCommandButtonEnablement("btnDelete", false);
            // Resetting lastInactiveJobWarned lets the inactive warning appear again for the job
            // that was last shown.
            LstClc = 0;
            this.lastInactiveJobWarned = 0;
            this.isUpdatingFromCreateChangeOrder = false;
            mbToolBar1.SetDataLookupButtonEnablement(true);
            // Recomputes the totals panel from the now-cleared grid.
            Dsp_Ttl();
        }

        /// <summary>
        /// Sums grid columns 2, 3 and 6 through 10 and fills the totals panel. Column 2 is the
        /// contract value, 3 the cost to date, 6 the cost to complete and 7 the over/under amount,
        /// as the assignments below use them. Each percentage stays 0 when its divisor is not
        /// positive.
        /// </summary>
        public void Dsp_Ttl()
        {
            decimal prcntCmp;
            prcntCmp = new decimal();
            decimal estCmp;
            estCmp = new decimal();
            decimal ttlOvrUnd;
            ttlOvrUnd = new decimal();
            decimal ttlCstCmp;
            ttlCstCmp = new decimal();
            decimal ttlContractValue;
            ttlContractValue = new decimal();
            decimal ttlCostToDate;
            ttlCostToDate = new decimal();

            ttlContractValue = Grid1.Grd_Ttl(2);
            ttlCostToDate = Grid1.Grd_Ttl(3);
            ttlCstCmp = Grid1.Grd_Ttl(6);
            ttlOvrUnd = Grid1.Grd_Ttl(7);
            decimal ttlCommittedContracts = Grid1.Grd_Ttl(8);
            decimal ttlPurchaseOrders = Grid1.Grd_Ttl(9);
            decimal ttlAccruedLaborAmount = Grid1.Grd_Ttl(10);
            // Percent of contract spent. For example contract 200000 and cost 50000 give
            // 100*50000/200000 = 25.
            if (ttlContractValue > 0m)
            {
                prcntCmp = new decimal(100) * ttlCostToDate / ttlContractValue;
            }
            // Percent of estimated total cost spent so far. Cost 50000 with 150000 to complete
            // gives 25, and with 30000 to complete gives 62.5. Checking the sum avoids dividing by
            // zero, and a negative sum also leaves the value at 0.
            if (ttlCostToDate + ttlCstCmp > 0m)
            {
                estCmp = new decimal(100) * ttlCostToDate / (ttlCostToDate + ttlCstCmp);
            }
            lbl_Budget.Text = ttlContractValue.Str_Fmt_Cur();
            lbl_CostDte.Text = ttlCostToDate.Str_Fmt_Cur();
            // The two percentages use the same currency formatter as the amounts.
            lbl_PrcntCmp.Text = prcntCmp.Str_Fmt_Cur();
            lbl_ActCmp.Text = estCmp.Str_Fmt_Cur();
            lbl_CstCmp.Text = ttlCstCmp.Str_Fmt_Cur();
            lbl_OvrUnd.Text = ttlOvrUnd.Str_Fmt_Cur();
            lbl_CommittedContracts.Text = ttlCommittedContracts.Str_Fmt_Cur();
            lbl_PurchaseOrders.Text = ttlPurchaseOrders.Str_Fmt_Cur();
            lbl_AccruedLabor.Text = ttlAccruedLaborAmount.Str_Fmt_Cur();
        }

        /// <summary>
        /// Loads record RcdNum in two stages. The actrec read must succeed (-1) before the form
        /// looks at phases and the cstcmp record. A 0 from either read clears the history lists and
        /// disables deletion. Any other result zeroes Changes and falls back to New_Rcd.
        /// </summary>
        private void Dsp_Rcd(Connection connection, decimal RcdNum)
        {
            int hJob = 0;
            string mstskey = "";
            int index = 0;
            int RcrStt = 0;
            int Rows = 0;
            string SqlStr = "";
            string JobNum = "";
            string PhsNum = "";
            string CsCoNum = "";
            string JobNme = "";

            // Passes hJob as -1 for this first read, while the cstcmp read below passes hJob's
            // value of 0.
            RcrStt = DBFunctions.Dbs_Dsp_Rcd(connection, ref PrvRcd, ref LstRcd, ref Changes, -1, "actrec", RcdNum, this, mstskey, ref index);

            if (RcrStt == -1)
            {
                Grid1.CtlEnabled = true;
                // This guard is still in place while Clear and SelectedIndex = 0 below raise
                // SelectedIndexChanged, so CmpCombo_Click does not reload the grid at that point.
                Display = -1;
                CmpCombo.Enabled = true;
                CmpCombo.Items.Clear();
                CmpCombo.Items.Add("0 - None");
                CmpCombo.SelectedIndex = 0;
                bool hasSubCosts = false;
                // Retrieve Phases From JobPhs
                Display = 0;
                SqlStr = "Select jobphs.phsnum,jobphs.phsnme From jobphs where jobphs.recnum = " + RcdNum.ToString() + " ORDER BY  jobphs.phsnum";
                string[] data = new string[3];
                RowData results = connection.ReadData(SqlStr);
                List<string> records = results.GetFieldData();
                if (records.Count > 0)
                {
                    foreach (string record in records)
                    {
                        data = record.ConvertToStringArray();
                        // Only phases with a positive number are added, because "0 - None" is
                        // already the first item. Any such phase marks the job as having
                        // sub-costs, which enables the combo at the end.
                        if (data[1].Str_Num_Val() > 0m)
                        {
                            CmpCombo.Items.Add(data[1] + " - " + data[2]);
                            hasSubCosts = true;
                        }
                    }
                }
                Text1[28].Text = "";
                Text1[30].Text = "";
                // Fills the job field as "recnum - name" from actrec when a lookup left it blank.
                if (Text1[0].Text == "")
                {
                    JobNme = MiddleMan.GetField(connection, "actrec", "jobnme", RcdNum.ToString(), "recnum").Trim();
                    Text1[0].Text = RcdNum.ToString() + " - " + JobNme;
                }
                JobNum = Text1[0].Text;
                Mnu_ViewRecordHistory.Enabled = true;
                Mnu_ViewFieldHistory.Enabled = true;
                // Second stage: reads the cstcmp record for the same job. JobNum keeps the header
                // text so the not-found branch can put it back.
                RcrStt = DBFunctions.Dbs_Dsp_Rcd(connection, ref PrvRcd, ref LstRcd, ref Changes, hJob, "cstcmp", RcdNum, this, mstskey, ref index);
                if (RcrStt == -1)
                {
                    Text1[0].Enabled = false;
                    mbToolBar1.SetDataLookupButtonEnablement(false);


                    Grid1.Redraw = false;
                    // Grid1.Tag holds the grid's column list, with the line number put in front.
                    // Replacing ",," collapses the doubled comma when the Tag starts with a comma,
                    // so ",a,b" becomes "cscpln.linnum,a,b".
                    CsCoNum = ("cscpln.linnum," + Grid1.Tag.ToString()).Replace(",,", ",");
                    // The combo was just reset to "0 - None", so the first load reads the phase 0
                    // lines.
                    PhsNum = CmpCombo.Text.Str_Num_Val().ToString();
                    SqlStr = "Select " + CsCoNum + " from cscpln where recnum = " + RcdNum.ToString() + " and phsnum = " + PhsNum + " order by cscpln.linnum";
                    Rows = DBFunctions.ReadGrid(connection, SqlStr, CsCoNum, Grid1, Text2);
                    if (IsShowingFieldHistory)
                    {
                        SetFieldHistoryIndicators();
                    }
                    Grid1.Redraw = true;
                    Mnu_Delete.Enabled = true;
                    mbToolBar1.SetCommandButtonEnablement("btnDelete", true);
                    Mnu_CreateChangeOrder.Enabled = true;
                    btn_CreateChangeOrder.Enabled = true;
                    // Cleared after the controls are filled, so the record as just read is not
                    // treated as edited.
                    Changes = 0;
                    DisplayImportantNote("");
                }
                else if (RcrStt == 0)
                {
                    // A job without a cstcmp record keeps its number in the header and has its job
                    // lookup locked. Delete and create-change-order stay disabled because there is
                    // nothing stored to act on.
                    headerHistories = new List<FieldChange>();
                    gridHistories = new List<FieldChange>();
                    Text1[0].Enabled = false;
                    Text1[0].Text = JobNum;
                    mbToolBar1.SetDataLookupButtonEnablement(false);
                    ImportantNotes.Visible = false;
                    Text1[33].Text = "";
                    Mnu_Delete.Enabled = false;
                    Mnu_CreateChangeOrder.Enabled = false;
                    btn_CreateChangeOrder.Enabled = false;
                    mbToolBar1.SetCommandButtonEnablement("btnDelete", false);
                }
                else
                {
                    // Changes is zeroed first, so New_Rcd's prompt runs with no pending edits
                    // recorded.
                    Changes = 0;
                    New_Rcd();
                }
                // The combo is usable only when at least one positive phase number was found.
                CmpCombo.Enabled = hasSubCosts;
                Dsp_Ttl();
                GridManager.Grt_Mve_Pos(Btn_Gtx[1], Grid1, Text2, true);

                // Job Inactive Alert
                if (DBFunctions.IsInactiveJob(connection, RcdNum) && RcdNum != lastInactiveJobWarned)
                {
                    // The warning is shown once for each record number. Paging away and back to
                    // another job resets the comparison, so it can fire again.
                    MBMessageBox.mbMsgBox("Warning: Job " + Text1[0].Text + " is Inactive.");
                    lastInactiveJobWarned = RcdNum;
                }
            }
            else if (RcrStt == 0)
            {
                // On the outer 0 result, nothing is loaded into the grid, and the combo stays
                // locked.
                CmpCombo.Enabled = false;
                headerHistories = new List<FieldChange>();
                gridHistories = new List<FieldChange>();
            }
            else
            {
                Changes = 0;
                New_Rcd();
            }


            // Lets pending UI messages run before GrdCmp records the grid state that the form now
            // shows.
            Application.DoEvents();
            GrdCmp = GridManager.Grd_Get(Grid1, 1, 0, 1, 0);
        }


        /// <summary>
        /// Adds and removes toolbar buttons, then hooks every ToolStripButton in both strips. The
        /// hooking comes after the changes so that added buttons are wired too. Load calls this
        /// before FormManager.Frm_Frm_Lod.
        /// </summary>
        private void ConfigureToolBar()
        {
            Text1[0].TabIndex = 0;
            mbToolBar1.ShowJobDataControl(Text1[0]);
            mbToolBar1.AddCommandButton(MBToolBar.CommandButton.SaveAndPrint, "btnSave", MBToolBar.InsertRelation.InsertAfter, false);
            mbToolBar1.AddCommandButton(MBToolBar.CommandButton.Calculate, "btnPrint", MBToolBar.InsertRelation.InsertBefore, true);
            mbToolBar1.AddCommandButton(MBToolBar.CommandButton.Delete, "btnNotes", MBToolBar.InsertRelation.InsertBefore, true);
            mbToolBar1.RemoveButtonSet_CutCopyPaste();
            mbToolBar1.RemoveCommandButton("btnAttachments", false);
            mbToolBar1.RemoveCommandButton("btnFind", false);

            //Wire up new events
            foreach (ToolStripItem item in mbToolBar1.toolStrip_DataControl.Items)
            {
                // Items that are not ToolStripButton, such as separators or the job control, get
                // no handler.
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
        }

        /// <summary>
        /// Moves focus on with FormManager.Frm_Nxt_Tab before dispatching, and then routes by
        /// button name to the menu handlers. A name with no case does nothing.
        /// </summary>
        private void Btn_Cmd_Click(object eventSender, EventArgs eventArgs)
        {
            FormManager.Frm_Nxt_Tab(this);
            // "btnNew" calls New_Rcd directly, which does its own unsaved-changes prompt.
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
                case "btnCalculate":
                    Mnu_ClcCost_Click(Mnu_ClcCost, eventArgs);
                    break;
                case "btnPrint":
                    Mnu_Print_Click(Mnu_Print, eventArgs);
                    break;
            }
        }

        private void Btn_Cmd_MouseEnter(object eventSender, EventArgs eventArgs)
        {
            LstFcs = -1;
        }
        private void Btn_Cmd_MouseLeave(object eventSender, EventArgs eventArgs)
        {
            LstFcs = 0;
        }

        /// <summary>
        /// Handles First, Previous, Lookup, Next, Last and Shortcut. Each one except Shortcut
        /// resolves a record number. Dsp_Rcd is called only for a positive number that differs from
        /// the job already shown. The connection is disposed when the using block ends.
        /// </summary>
        void Btn_Dta_Click(object eventSender, EventArgs eventArgs)
        {
            using (var connection = DatabaseConnection.singleton.Database.CreateConnection())
            {
                decimal RcdNum;
                RcdNum = new decimal();
                // Same prompt as in New_Rcd, except that result 7 also zeroes Changes and clears
                // the form through Mnu_New_Click before moving.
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
                    case 7:
                        Changes = 0;
                        Mnu_New_Click(Mnu_New, eventArgs);
                        break;
                }
                // The data strip is disabled while the lookup runs, to block repeated clicks. The
                // early returns above happen before this, so they never leave the strip disabled.
                ControlEnabled(mbToolBar1.toolStrip_DataControl, false);
                switch (((ToolStripButton)eventSender).Name)
                {
                    case "btnFirst":
                        RcdNum = DBFunctions.Dbs_Fst_Rcd(connection, "cstcmp");
                        break;
                    case "btnPrevious":
                        RcdNum = DBFunctions.Dbs_Prv_Rcd(connection, "cstcmp", LstRcd);
                        break;
                    case "btnLookup":
                        RcdNum = DBFunctions.Dbs_Wnd_Rcd(Text1[0], "actrec");
                        break;
                    case "btnNext":
                        RcdNum = DBFunctions.Dbs_Nxt_Rcd(connection, "cstcmp", LstRcd);
                        break;
                    case "btnLast":
                        RcdNum = DBFunctions.Dbs_Lst_Rcd(connection, "cstcmp");
                        break;
                    case "btnShortcut":
                        FormManager.Frm_Sht_Clk(Text1[0], ref Changes);
                        break;
                }
                // RcdNum stays 0 for btnShortcut or an unknown name, so those never redisplay.
                if (RcdNum > 0m)
                {
                    Mnu_ViewFieldHistory.Checked = false;
                    IsShowingFieldHistory = false;
                    // Compares with the numeric part of the header. For example "123 - Smith Job"
                    // gives 123, so choosing the job already shown does not reload it.
                    if (RcdNum != Text1[0].Text.Str_Num_Val())
                    {
                        Dsp_Rcd(connection, RcdNum);
                    }
                }
            }
            // Re-enabled after the using block, so the connection is already disposed by this
            // point.
            ControlEnabled(mbToolBar1.toolStrip_DataControl, true);
            // Focus moves on only when ImportantNotes is not showing.
            if (!ImportantNotes.Visible)
            {
                FormManager.Frm_Nxt_Tab(this);
            }
        }

        private void Btn_Find_MouseDown(object eventSender, MouseEventArgs eventArgs)
        {
            LstFcs = -1;
        }

        /// <summary>
        /// Clears GlobalConstants.WndSql before the grid lookup runs.
        /// </summary>
        private void Btn_Gtx_Click(object eventSender, EventArgs eventArgs)
        {
            GlobalConstants.WndSql = "";
            GridManager.Grd_Wnd(Grid1, Text2, ref Changes);
            // Once the grid has pending edits the phase combo is locked, because switching phase
            // reloads the grid through CmpCombo_Click.
            if (Changes != 0)
            {
                CmpCombo.Enabled = false;
            }
        }

        private void Btn_Sht_MouseEnter(object eventSender, EventArgs eventArgs)
        {
            LstFcs = -1;
        }

        private void Btn_Sht_MouseLeave(object eventSender, EventArgs eventArgs)
        {
            LstFcs = 0;
        }

        private void Btn_Wnd_Click(object eventSender, EventArgs eventArgs)
        {
            // Finds which Btn_Wnd button was clicked and acts on the Text1 field at the same
            // index.
            int Index = Array.IndexOf(Btn_Wnd, eventSender);
            FormManager.Frm_Wnd_Clk(Text1[Index], ref Changes);
            if (Changes != 0)
            {
                CmpCombo.Enabled = false;
            }
        }

        private void Btn_Wnd_MouseEnter(object eventSender, EventArgs eventArgs)
        {
            LstFcs = -1;
        }

        private void Btn_Wnd_MouseLeave(object eventSender, EventArgs eventArgs)
        {
            LstFcs = 0;
        }

        /// <summary>
        /// Reloads only the grid lines for the selected phase and recomputes the totals. It runs
        /// only after Load (LoadedFrm -1), outside Dsp_Rcd's reset (Display 0), and when the header
        /// holds a positive job number.
        /// </summary>
        private void CmpCombo_Click(object eventSender, EventArgs eventArgs)
        {
            int intRcd = 0;
            string SqlStr = string.Empty;
            string RcdNum = string.Empty;
            string PhsNum = string.Empty;
            string CsPlNum = string.Empty;
            if (CmpCombo.Text != "" && LoadedFrm == -1 && Display == 0)
            {
                // The column list is built the same way as in Dsp_Rcd, so both grid loads read
                // identical columns.
                CsPlNum = ("cscpln.linnum," + Grid1.Tag.ToString()).Replace(",,", ",");
                PhsNum = CmpCombo.Text.Str_Num_Val().ToString();
                RcdNum = Text1[0].Text.Str_Num_Val().ToString();
                if (RcdNum.Str_Num_Val() > 0m)
                {
                    using (var connection = DatabaseConnection.singleton.Database.CreateConnection())
                    {
                        Grid1.Redraw = false;
                        SqlStr = "Select " + CsPlNum + " from cscpln where recnum = " + RcdNum + " and phsnum = " + PhsNum + " order by cscpln.linnum";
                        intRcd = DBFunctions.ReadGrid(connection, SqlStr, CsPlNum, Grid1, Text2);
                        Dsp_Ttl();
                        Grid1.Redraw = true;
                    }
                }
            }
        }

        /// <summary>
        /// Forwards here so that keyboard and code-driven selection changes reload the grid the
        /// same way clicks do.
        /// </summary>
        private void CmpCombo_SelectedIndexChanged(object eventSender, EventArgs eventArgs)
        {
            CmpCombo_Click(eventSender, eventArgs);
        }

        private void CmpCombo_Enter(object eventSender, EventArgs eventArgs)
        {
            FormManager.Frm_Cmb_Gfc(CmpCombo);
            // When Changes is -1, the current phase number is stored in ChangePhs as text, for
            // example "3" from "3 - Framing".
            if (Changes == -1)
            {
                ChangePhs = CmpCombo.Text.Str_Num_Val().ToString();
            }
        }

        private void CmpCombo_KeyDown(object eventSender, KeyEventArgs eventArgs)
        {
            // Overriden key handling for field history
            if (IsShowingFieldHistory)
            {
                // In field-history mode every key is swallowed, so the phase cannot be changed
                // from the keyboard.
                eventArgs.Handled = true;
                return;
            }

            // Overriden key handling for security
            if (IsShowingSecurity && eventArgs.KeyCode != Keys.F7)
            {
                eventArgs.Handled = true;
                return;
            }


            // Outside those modes, keys go to the shared combo key handler.
            int KeyCode = (int)eventArgs.KeyCode;
            FormManager.Frm_Cmb_Dwn(CmpCombo, ref KeyCode);
            // Update Sage security indicator
            if (IsShowingSecurity)
            {
                FormManager.UpdateSecurityIndicator(CmpCombo);
            }


        }

        private void CmpCombo_KeyPress(object eventSender, KeyPressEventArgs eventArgs)
        {
            int KeyAscii = eventArgs.KeyChar;
            FormManager.Frm_Cmb_Prs(ref KeyAscii);
            // A KeyAscii of 0 from FormManager.Frm_Cmb_Prs marks the key as handled.
            if (KeyAscii == 0)
            {
                eventArgs.Handled = true;
            }
            // Writes back any character that FormManager.Frm_Cmb_Prs replaced.
            eventArgs.KeyChar = Convert.ToChar(KeyAscii);
        }

        private void Frm6_8_1_Activated(object eventSender, EventArgs eventArgs)
        {
            // A SkipActivate value of -1 is used up by one activation and reset to 0.
            if (GlobalConstants.SkipActivate == -1)
            {
                GlobalConstants.SkipActivate = 0;
                return;
            }
        }
        /// <summary>
        /// Sets up the form with grid redraw off. ThsFle and the toolbar are set before
        /// FormManager.Frm_Frm_Lod runs, and LoadedFrm is set only after the combo is seeded.
        /// </summary>
        private void Frm6_8_1_Load(object eventSender, EventArgs eventArgs)
        {
            Grid1.Redraw = false;
            // Names the table this form's record helpers use.
            ThsFle = "cstcmp";
            formBasicCaption = Text;
            ConfigureToolBar();
            FormManager.Frm_Frm_Lod(ref Changes, ThsFle, this);
            ImportantNotes.SetFonts();
            FrmSave = GlobalConstants.PmSave;
            mblnHasFormDeleteRights = GlobalConstants.gblnHasDeleteRights;
            CmpCombo.Items.Add("0 - None");
            CmpCombo.SelectedIndex = 0;
            // Set after SelectedIndex = 0 above, so that selection does not trigger a grid query.
            LoadedFrm = -1;
            Text1[28].Text = "";
            Text1[30].Text = "";
            Mnu_Delete.Enabled = false;
            mbToolBar1.SetCommandButtonEnablement("btnDelete", false);

            // Menu handlers are attached to every top-level menu through AddMenuItemHandlers.
            foreach (ToolStripMenuItem menuItem in MainMenu1.Items)
            {
                AddMenuItemHandlers(menuItem);
            }

            Changes = 0;
            Dsp_Ttl();
            Grid1.Redraw = true;


            //Filter menu options for users
            if (Security.IsUserSupervisor(GlobalConstants.CurUsr))
            {
                // Supervisors keep the View menu, but the history items stay disabled until
                // Dsp_Rcd enables them for a shown job.
                Mnu_ViewRecordHistory.Enabled = false;
                Mnu_ViewFieldHistory.Enabled = false;
            }
            else
            {
                // Other users lose the View menu entirely.
                MainMenu1.Items.RemoveByKey("Mnu_View");
            }


            Grid1.CtlEnabled = false;
            StatusBar1.Items[1].Text = string.Empty;
            // Calls the resize handler once so the layout is set before the saved window state is
            // applied.
            Frm6_8_1_Resize(eventSender, eventArgs);

            // Restore maxed window state to it's previous setting
            WindowState = FormManager.GetDefaultWindowState(this);
        }
    }
}
