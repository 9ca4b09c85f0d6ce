/*
 * Shows one header record with its lonlin line grid, moves between records, and checks the grid's
 * arithmetic before later steps. The toolbar's data buttons go to Btn_Dta_Click, which settles
 * unsaved edits, picks a record number through DBFunctions and hands it to Dsp_Rcd. Dsp_Rcd loads
 * the header, drop and user-defined-field managers and the grid, then turns menus, toolbar buttons
 * and editable grid columns on or off from the numeric status in Text1[8]. Command buttons route
 * through Btn_Cmd_Click to the menu handlers. The handlers share the Changes flag (-1 edited, 0
 * clean), the PrvRcd/LstRcd position and LstClc.
 */
using Microsoft.VisualBasic;
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Windows.Forms;

using PelraRo.HostingFramework.Proxy;
using NorveTor.SQL;
using ZalriRix.DataAccess;
using ZalriRix.DateUtilities;
using ZalriRix.MasterBuilder.CodePort.Controls;
using ZalriRix.MasterBuilder.Data;
using ZalriRix.MasterBuilder.Forms.Common;
using ZalriRix.MasterBuilder.UIManagement;
using ZalriRix.Messaging;
using ZalriRix.NumberUtilities;
using ZalriRix.StringUtilities;

namespace ZalriRix.MasterBuilder.Forms.AR
{
    internal partial class Frm3_8 : MasterBuilder.CodePort.Controls.VbxForm
    {

        /// <summary>
        /// Set to -1 by the MouseEnter handlers of the command, Sht and Wnd buttons and back to 0
        /// by their MouseLeave handlers.
        /// </summary>
        private int LstFcs;        // 0(FALSE) = Not in command buttons
                                   // -1(TRUE) = In command buttons
        private int Changes;      // detect changes
        /// <summary>
        /// Passed by reference to DBFunctions.Dbs_Dsp_Rcd together with LstRcd, so the display call
        /// can move both.
        /// </summary>
        private decimal PrvRcd;    // last record before making any changes
        /// <summary>
        /// Reset to 0 each time Dsp_Rcd finds an existing record. Vfy_Grd_Ttl takes a value of this
        /// kind as a parameter that chooses its extra checks.
        /// </summary>
        private int LstClc;        // 0 = No Calculations
                                   // 1 = Cost Calculations Final
                                   // 2 = Billing Calculations Final

        private int FrmSave;
        private int FrmVoid;
        private bool TextPop;

        private bool focusOnImportantNotes;
        /// <summary>
        /// Cleared to false by Dsp_Rcd after an existing record and its grid are shown.
        /// </summary>
        private bool sortedEditableGridWithLineNum;
        private decimal lastNewRecordNumber;
        private bool OnLoadRan;
        private bool isInitializingComponent;
        private bool isDisplayingRecord;

        /// <summary>
        /// Flag values for the dwFlags argument of the user32 mouse_event import below. The two WM_
        /// constants are window message identifiers.
        /// </summary>
        private const int MOUSEEVENTF_LEFTDOWN = 0x2;
        private const int MOUSEEVENTF_LEFTUP = 0x4;
        private const int MOUSEEVENTF_RIGHTDOWN = 0x8;
        private const int MOUSEEVENTF_RIGHTUP = 0x10;
        private const int WM_PARENTNOTIFY = 0x210;
        private const int WM_LBUTTONDOWN = 0x201;

        /// <summary>
        /// While true, Btn_Cmd_Click only moves focus and skips its dispatch. It is set after a
        /// dispatch when the user-defined field manager is in bolted-entry mode.
        /// </summary>
        private bool skipBtnCmd;

        /// <summary>
        /// Win32 import that injects synthetic mouse button input, with flags such as the
        /// MOUSEEVENTF_ values above.
        /// </summary>
        [DllImport("user32.dll", EntryPoint = "mouse_event", CharSet = CharSet.Auto, CallingConvention = CallingConvention.StdCall)]
        public static extern void mouse_event(uint dwFlags, uint dx, uint dy, uint cButtons, uint dwExtraInfo);

        private static Frm3_8 m_vb6FormDefInstance;
        private static bool m_InitializingDefInstance;
        private System.ComponentModel.IContainer components;

        public System.Windows.Forms.ToolTip ToolTip1;
        /// <summary>
        /// Dsp_Rcd enables and disables most of these menu items for each displayed record, by the
        /// status in Text1[8].
        /// </summary>
        public System.Windows.Forms.ToolStripMenuItem Mnu_New;
        public System.Windows.Forms.ToolStripMenuItem Mnu_Save;
        public System.Windows.Forms.ToolStripMenuItem Mnu_Recall;
        public System.Windows.Forms.ToolStripSeparator Mnu_FileSep2;
        public System.Windows.Forms.ToolStripMenuItem Mnu_Find;
        public System.Windows.Forms.ToolStripMenuItem Mnu_Count;
        public System.Windows.Forms.ToolStripSeparator Mnu_FileSep3;
        public System.Windows.Forms.ToolStripMenuItem Mnu_Print;
        public System.Windows.Forms.ToolStripSeparator Mnu_FileSep;
        public System.Windows.Forms.ToolStripMenuItem Mnu_SaveTmpl;
        public System.Windows.Forms.ToolStripMenuItem Mnu_Template;
        public System.Windows.Forms.ToolStripMenuItem Mnu_File;
        public System.Windows.Forms.ToolStripMenuItem Mnu_Void;
        public System.Windows.Forms.ToolStripSeparator Mnu_EditSep2;
        public System.Windows.Forms.ToolStripMenuItem Mnu_Notes;
        public System.Windows.Forms.ToolStripSeparator Mnu_EditSep;
        public System.Windows.Forms.ToolStripMenuItem Mnu_Undo;
        public System.Windows.Forms.ToolStripMenuItem Mnu_Edit;
        public System.Windows.Forms.ToolStripMenuItem Mnu_Calculate;
        public System.Windows.Forms.ToolStripSeparator Mnu_OptSep3;
        public System.Windows.Forms.ToolStripMenuItem Mnu_Submit;
        public System.Windows.Forms.ToolStripMenuItem Mnu_UpdNxtReq;
        public System.Windows.Forms.ToolStripSeparator Mnu_OptSep2;
        public System.Windows.Forms.ToolStripMenuItem Mnu_Budget;
        public System.Windows.Forms.ToolStripMenuItem Mnu_Proposal;
        public System.Windows.Forms.ToolStripMenuItem Mnu_Import;
        public System.Windows.Forms.ToolStripSeparator Mnu_OptSep4;
        public System.Windows.Forms.ToolStripMenuItem Mnu_EditSched;
        public System.Windows.Forms.ToolStripMenuItem Mnu_Options;
        public System.Windows.Forms.ToolStripMenuItem Mnu_ChgExiLines;
        public System.Windows.Forms.ToolStripMenuItem Mnu_ChgAppend;
        public System.Windows.Forms.ToolStripMenuItem Mnu_UpdChngOrd;
        public System.Windows.Forms.ToolStripMenuItem Mnu_UpdCst;
        public System.Windows.Forms.ToolStripMenuItem Mnu_CostAmts;
        public System.Windows.Forms.ToolStripMenuItem Mnu_BillAmts;
        public System.Windows.Forms.ToolStripMenuItem Mnu_UpdTtl;
        public System.Windows.Forms.ToolStripSeparator Mnu_OptSep5;
        public System.Windows.Forms.ToolStripMenuItem Mnu_Round;
        public System.Windows.Forms.ToolStripMenuItem Mnu_Update;
        public System.Windows.Forms.ToolStripMenuItem Mnu_Context;
        public System.Windows.Forms.ToolStripMenuItem Mnu_Help;
        private System.Windows.Forms.ToolStripMenuItem _Mnu_Pop_0;
        public System.Windows.Forms.ToolStripMenuItem Mnu_PopUp;
        public System.Windows.Forms.MenuStrip MainMenu1;
        private VbxCheckBox _Check1_1;
        private System.Windows.Forms.Button _Btn_Gtx_1;
        /// <summary>
        /// Passed together with Grid1 to ReadGrid, Grd_Wnd and Grt_Mve_Pos.
        /// </summary>
        public VbxTextBox Text2;
        /// <summary>
        /// Line grid filled from lonlin rows in Dsp_Rcd. Its Tag holds the column list selected
        /// after lonlin.linnum, and Vfy_Grd_Ttl totals its columns 6 to 8.
        /// </summary>
        public MBGrid Grid1;
        private VbxCheckBox _Check1_3;
        private VbxPictureBox _Btn_Find_0;
        private VbxTextBox _Text1_8;
        private VbxTextBox _Text1_10;
        private VbxTextBox _Text1_9;
        private VbxTextBox _Text1_1;
        private VbxTextBox _Text1_30;
        private System.Windows.Forms.Button _Btn_View_2;
        private System.Windows.Forms.Button _Btn_View_1;
        private VbxTextBox _Text1_6;
        private VbxTextBox _Text1_19;
        private VbxTextBox _Text1_20;
        private VbxTextBox _Text1_21;
        private VbxTextBox _Text1_22;
        private VbxTextBox _Text1_24;
        private VbxTextBox _Text1_25;
        private VbxTextBox _Text1_26;
        public VbxPanel Frame_Total;
        private VbxTextBox _Text1_33;
        private VbxTextBox _Text1_5;
        private VbxTextBox _Text1_4;
        private VbxTextBox _Text1_0;
        private VbxTextBox _Text1_18;
        private VbxTextBox _Text1_17;
        private VbxTextBox _Text1_11;
        private VbxTextBox _Text1_7;
        private System.Windows.Forms.Button _Btn_Sht_0;
        private System.Windows.Forms.Button _Btn_Wnd_0;
        private VbxTextBox _Text1_3;
        public System.Windows.Forms.StatusStrip StatusBar1;
        private System.Windows.Forms.ToolStripStatusLabel StatuBar1;
        private System.Windows.Forms.ToolStripMenuItem Mnu_Attachments;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        public System.Windows.Forms.ToolStripMenuItem Mnu_Exit;
        /// <summary>
        /// ConfigureToolBar sets this toolbar up. Its command buttons are later enabled or disabled
        /// by name ("btnSave", "btnCut", ...) in Dsp_Rcd.
        /// </summary>
        public MasterBuilder.CodePort.Controls.MBToolBar mbToolBar1;
        private System.Windows.Forms.Panel pnlOptionButtons;
        private System.Windows.Forms.ToolStripMenuItem Mnu_View;
        private System.Windows.Forms.ToolStripMenuItem Mnu_ViewRecordHistory;
        private System.Windows.Forms.ToolStripMenuItem Mnu_ViewFieldHistory;
        private System.Windows.Forms.ToolStripMenuItem Mnu_UserDefinedFields;
        private System.Windows.Forms.ToolStripStatusLabel toolStripStatusLabel_GridSum;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
        private System.Windows.Forms.ToolStripMenuItem Mnu_ViewSecurity;
        private System.Windows.Forms.ToolStripMenuItem Mnu_SavePrint;
        /// <summary>
        /// Hidden when no header record is found. Btn_Dta_Click moves focus to the next tab stop
        /// only while it is hidden.
        /// </summary>
        public AlertNotes ImportantNotes;

        /// <summary>
        /// Loads record RcdNum through Dbs_Dsp_Rcd and branches on its result: -1 means the record
        /// was found and its managers and grid are filled; 0 means there is no record and the
        /// history and custom-field state is cleared; any other value starts a new record. The
        /// status-driven enablement and grid snapshots then run in every case.
        /// </summary>
        private void Dsp_Rcd(Connection connection, decimal RcdNum)
        {
            int lnecnt = 0;
            string tsql = string.Empty;
            string vsql = string.Empty;
            int ret = -1;
            // vsql is still empty here. PrvRcd, LstRcd, Changes and ret are passed by reference,
            // so the call may change the form's position and change flag before the branches below
            // read them.
            int displayResult = DBFunctions.Dbs_Dsp_Rcd(connection, ref PrvRcd, ref LstRcd, ref Changes, -1, ThsFle, RcdNum, this, vsql, ref ret);

            if (displayResult == -1)
            {
                //Parent record exists or is found in database
                this._dropMan.ClearAll();
                // The drop manager is re-owned by the numeric values of Text1[1] and Text1[0] and
                // the trimmed text of Text1[4], so it only refers to the record just shown.
                this._dropMan.UpdateParentOwner(MBString.Str_Num_Val(Text1[1].Text), MBString.Str_Num_Val(Text1[0].Text), Text1[4].Text.Trim());

                //set user defined fields
                this._udfMan.ClearAll();
                // The user-defined fields are cleared and reloaded for this file and record. The
                // custom-field screen opens on its own only in bolted-entry mode when at least one
                // field came back.
                this._udfMan.Populate(this.ThsFle, RcdNum);
                this._udfMan.ParentRecordExists = true;
                if (_udfMan.IsBoltedEntryScreen && _udfMan.UDFData.Count > 0) 
                {
                    this.ShowCustomFieldsScreen(true, false);
                }

                //Clear Last Calculate State
                LstClc = 0;

                //Build SQL for Initial Grid Display
                vsql = ("lonlin.linnum," + this.Grid1.Tag.ToString()).Replace(",,", ",");
                // Worked example: a Tag of ",lonlin.cstcde" gives "lonlin.linnum,,lonlin.cstcde",
                // which the Replace collapses to "lonlin.linnum,lonlin.cstcde". With RcdNum 42 the
                // query reads every lonlin line for recnum 42 in linnum order.
                tsql = "Select " + vsql + " from lonlin where recnum = " + RcdNum.ToString() + " order by lonlin.linnum";

                //Read and Display Grid
                lnecnt = DBFunctions.ReadGrid(connection, tsql, vsql, Grid1, Text2);

                //get history info for parent
                if (IsShowingFieldHistory)
                {
                    // The indicators are refreshed only while field-history display is on. The
                    // custom-field screen is refreshed too when it is bolted, exists and is
                    // visible.
                    this.SetFieldHistoryIndicators();
                    if (_udfMan.IsBoltedEntryScreen && customFields != null && customFields.Visible)
                    {
                        customFields.SetFieldHistoryIndicators();
                    }
                }
                // The record and field history menus are enabled only in this branch, where a
                // stored record exists.
                this.Mnu_ViewRecordHistory.Enabled = true;
                this.Mnu_ViewFieldHistory.Enabled = true;
                sortedEditableGridWithLineNum = false;
                DisplayImportantNote("");
            }
            else if (displayResult == 0)
            {
                //parent doesn't exists
                this.headerHistories = new List<FieldChange>();
                // The header and grid history lists are replaced with empty ones, so no indicators
                // from the previous record stay when the record does not exist.
                this.gridHistories = new List<FieldChange>();
                this.ImportantNotes.Visible = false;
                this.RefreshCustomFields();
                _udfMan.ParentRecordExists = false;
                if (_udfMan.IsBoltedEntryScreen)
                {
                    if (this.customFields != null && this.customFields.Visible)
                    {
                        // In bolted mode, when the custom-field screen is open, its parent is
                        // pointed at the number typed in Text1[0] before the screen is shown
                        // again.
                        _udfMan.UpdateParentRecord(MBString.Str_Num_Val(Text1[0].Text));
                        this.ShowCustomFieldsScreen(true, false);
                    }
                }
            }
            else
            {
                // Any result other than -1 or 0 clears the change flag and then resets the screen
                // through New_Rcd.
                Changes = 0;
                this.New_Rcd();
            }

            // Budget and Proposal are offered only while Text1[0] is empty. Any value there
            // disables both.
            if (Text1[0].Text != "")
            {
                Mnu_Budget.Enabled = false;
                Mnu_Proposal.Enabled = false;
            }
            else
            {
                Mnu_Budget.Enabled = true;
                Mnu_Proposal.Enabled = true;
            }

            // The template menu is disabled after every display, whatever the status.
            Mnu_Template.Enabled = false;

            // Four separate blocks follow, each comparing the numeric value of Text1[8] with 1, 2,
            // 4 or 5. Any other value leaves the enablement and grid edit columns as they were
            // before this call.
            if (MBString.Str_Num_Val(Text1[8].Text) == 1M)
            {
                //Status: 1 Open
                this.Btn_View[2].Enabled = false;
                this.Mnu_UpdNxtReq.Enabled = false;
                this.Btn_View[1].Enabled = true;
                mbToolBar1.SetCommandButtonEnablement("btnSave", true);
                mbToolBar1.SetCommandButtonEnablement("btnSaveAndPrint", true);
                mbToolBar1.SetCommandButtonEnablement("btnCut", true);
                mbToolBar1.SetCommandButtonEnablement("btnCalculate", true);
                Mnu_Save.Enabled = true;
                Mnu_SavePrint.Enabled = true;
                Mnu_Calculate.Enabled = true;
                Mnu_UpdChngOrd.Enabled = true;
                Mnu_UpdCst.Enabled = true;
                Mnu_UpdTtl.Enabled = true;
                Mnu_Round.Enabled = true;
                Mnu_Submit.Enabled = true;
                Mnu_Void.Enabled = true;
                // When Text1[0] is 0 or negative, the editable grid columns are left unchanged for
                // an open record.
                if (MBString.Str_Num_Val(Text1[0].Text) > 0M)
                {
                    //phsnum is same as recnum, it'll be 0 if project budget (recnum+totals the contract amount)
                    if (Mnu_EditSched.Checked)
                    {
                        // The two column lists differ only in lonlin.schamt, which becomes
                        // editable when Mnu_EditSched is checked.
                        GridManager.Grd_Set_Edt(Grid1, "lonlin.cstcde,lonlin.cdenme,lonlin.vndnum,lonlin.schamt,lonlin.chgord,lonlin.curbll,lonlin.pctcmp,lonlin.usrdf1,lonlin.ntetxt");
                    }
                    else
                    {
                        GridManager.Grd_Set_Edt(Grid1, "lonlin.cstcde,lonlin.cdenme,lonlin.vndnum,lonlin.chgord,lonlin.curbll,lonlin.pctcmp,lonlin.usrdf1,lonlin.ntetxt");
                    }
                }
            }

            // Unlike the open case, submitting is disabled and the next-request update is enabled,
            // and the grid edit columns are set whatever the value of Text1[0].
            if (MBString.Str_Num_Val(Text1[8].Text) == 2M)
            {
                //Status: 2 Submitted
                this.Btn_View[1].Enabled = false;
                Mnu_Submit.Enabled = false;
                this.Btn_View[2].Enabled = true;
                mbToolBar1.SetCommandButtonEnablement("btnSave", true);
                mbToolBar1.SetCommandButtonEnablement("btnSaveAndPrint", true);
                mbToolBar1.SetCommandButtonEnablement("btnCut", true);
                mbToolBar1.SetCommandButtonEnablement("btnCalculate", true);
                Mnu_Save.Enabled = true;
                Mnu_SavePrint.Enabled = true;
                Mnu_Calculate.Enabled = true;
                Mnu_UpdChngOrd.Enabled = true;
                Mnu_UpdCst.Enabled = true;
                Mnu_UpdTtl.Enabled = true;
                Mnu_Round.Enabled = true;
                Mnu_UpdNxtReq.Enabled = true;
                Mnu_Void.Enabled = true;
                if (Mnu_EditSched.Checked)
                {
                    GridManager.Grd_Set_Edt(Grid1, "lonlin.cstcde,lonlin.cdenme,lonlin.vndnum,lonlin.schamt,lonlin.chgord,lonlin.curbll,lonlin.pctcmp,lonlin.usrdf1,lonlin.ntetxt");
                }
                else
                {
                    GridManager.Grd_Set_Edt(Grid1, "lonlin.cstcde,lonlin.cdenme,lonlin.vndnum,lonlin.chgord,lonlin.curbll,lonlin.pctcmp,lonlin.usrdf1,lonlin.ntetxt");
                }
            }

            // Status 4 makes the grid read-only and blocks save, calculate and the update menus,
            // but the cut/void button and Mnu_Void stay enabled.
            if (MBString.Str_Num_Val(Text1[8].Text) == 4M)
            {
                Btn_View[1].Enabled = false;
                Btn_View[2].Enabled = false;
                mbToolBar1.SetCommandButtonEnablement("btnSave", false);
                mbToolBar1.SetCommandButtonEnablement("btnSaveAndPrint", false);
                mbToolBar1.SetCommandButtonEnablement("btnCalculate", false);
                Mnu_Save.Enabled = false;
                Mnu_SavePrint.Enabled = false;
                Mnu_Calculate.Enabled = false;
                Mnu_UpdChngOrd.Enabled = false;
                Mnu_UpdCst.Enabled = false;
                Mnu_UpdTtl.Enabled = false;
                Mnu_Round.Enabled = false;
                Mnu_Submit.Enabled = false;
                Mnu_UpdNxtReq.Enabled = false;
                mbToolBar1.SetCommandButtonEnablement("btnCut", true);
                Mnu_Void.Enabled = true;
                GridManager.Grd_Set_Edt(Grid1, "none");
            }

            // Status 5 disables every action in this list, void included, and makes the grid
            // read-only.
            if (MBString.Str_Num_Val(Text1[8].Text) == 5M)
            {
                Btn_View[1].Enabled = false;
                Btn_View[2].Enabled = false;
                mbToolBar1.SetCommandButtonEnablement("btnSave", false);
                mbToolBar1.SetCommandButtonEnablement("btnSaveAndPrint", false);
                mbToolBar1.SetCommandButtonEnablement("btnCut", false);
                mbToolBar1.SetCommandButtonEnablement("btnCalculate", false);
                Mnu_Save.Enabled = false;
                Mnu_SavePrint.Enabled = false;
                Mnu_Calculate.Enabled = false;
                Mnu_UpdChngOrd.Enabled = false;
                Mnu_UpdCst.Enabled = false;
                Mnu_UpdTtl.Enabled = false;
                Mnu_Round.Enabled = false;
                Mnu_Submit.Enabled = false;
                Mnu_UpdNxtReq.Enabled = false;
                Mnu_Void.Enabled = false;
                GridManager.Grd_Set_Edt(Grid1, "none");
            }

            // Pending window messages are handled before the grid contents are read back into
            // GrdCmp and GrdCmp2 (cell ranges 1,0,1,0 and 1,0,3,8).
            Application.DoEvents();
            //on load not taken charge of by GridManager
            this.GrdCmp = GridManager.Grd_Get(this.Grid1, 1, 0, 1, 0);
            GrdCmp2 = GridManager.Grd_Get(Grid1, 1, 0, 3, 8);

            // Cleared after all of the loading above, so any change flag raised while the controls
            // were being filled is dropped.
            Changes = 0;
            //On load not covered in GridManager
            GridManager.Grt_Mve_Pos(Btn_Gtx[1], Grid1, Text2, true);
        }

        /// <summary>
        /// Returns 0 when the grid is consistent, or -1 after showing one message. Every row must
        /// satisfy column1 + column2 = column3 in its lvals, and Text1[20] must match the grid
        /// total of column 6. The parameter LstClc hides the field of the same name: 1 and 2 add
        /// their own comparisons, and any other value adds none.
        /// </summary>
        private int Vfy_Grd_Ttl(decimal CalcTtl, int LstClc)
        {
            int result = 0;
            int flag = 0;
            int flagBilling = 0;
            decimal costTtl = default;
            decimal schTtl = default;
            decimal billTtl = default;
            decimal pctcmp = default;
            decimal billTtl_old = default;

            string sqlres = string.Empty;
            int rows = 0;
            string tfield = string.Empty;

            string[] fnames = null;
            Decimal[] lvals = null;
            // Each row from 1 to the last used row is read as grid columns 4 to 11 and split by
            // Grd_Lin into fnames. lvals[1..8] then hold the numeric values of fnames[1..8]. Rows
            // where Grd_Lin reports zero are skipped.
            for (int r = 1; r <= GridManager.Fnd_Lst(Grid1); r++)
            {
                lvals = new Decimal[16];
                fnames = new string[Grid1.Cols];
                tfield = GridManager.Grd_Get(Grid1, r, r, 4, 11);
                GridManager.Grd_Lin(ref rows, ref tfield, fnames);
                sqlres = "";
                if (rows != 0)
                {
                    for (int j = 1; j <= 8; j++)
                        lvals[j] = MBString.Str_Num_Val(fnames[j]);
                    // The first row whose parts do not add up sets flag and stops the loop, so
                    // rows after it are neither checked nor totalled.
                    if (lvals[1] + lvals[2] != lvals[3])
                    {
                        flag = -1;
                        break;
                    }
                    else if (lvals[3] != 0M)
                    {
                        billTtl = billTtl + lvals[5];
                        // Example: lvals[3] = 1000 and lvals[6] = 25 add 250.00 to costTtl. If
                        // lvals[7] = 251, pctcmp = 25.10, which is outside 24.99–25.01, so
                        // flagBilling is set. With lvals[7] = 250 it passes.
                        billTtl_old = lvals[3] * lvals[6] / 100M;
                        billTtl_old = MBNumber.Rnd_Num(billTtl_old, 2);
                        costTtl = costTtl + billTtl_old;
                        schTtl = schTtl + lvals[4] + lvals[5];
                        pctcmp = 100M * lvals[7] / lvals[3];
                        pctcmp = MBNumber.Rnd_Num(pctcmp, 2);
                        if (pctcmp < (lvals[6] - 0.01M) || pctcmp > (lvals[6] + 0.01M))
                        {
                            flagBilling = -1;
                        }
                    }
                }
            }

            // This total check runs even when the row loop already set flag.
            if (MBString.Str_Num_Val(Text1[20].Text) != GridManager.Grd_Ttl(Grid1, 6)) // Columns start at 1
            {
                flag = -1; // Cost Total is different from summation of cost UNIT totals
            }

            if (flag == 0) // Add more rows for different integrity covenience
            {
                // The extra checks run only if no row or total mismatch has been found.
                // flagBilling is read only by case 2.
                switch (LstClc)
                {
                    case 1 // Cost Calculations Final is Fine
                // Compare with NEW Grid Totals to Ensure Grid didn't Change since last calc
                   :
                        {
                            // CalcTtl is compared with the sum of each row's rounded lvals[3] ×
                            // lvals[6] / 100, and the header field Text1[22] with the sum of
                            // lvals[5].
                            if (costTtl != CalcTtl || billTtl != MBString.Str_Num_Val(Text1[22].Text))
                            {
                                flag = -1; // Reset Final Calc Booleans flag if anything changed in grid since cost calculations final was set 
                            }

                            break;
                        }

                    case 2 // Billing Calculations Final is Fine
                   :
                        {
                            // schTtl is the sum of lvals[4] + lvals[5] over the rows with a
                            // nonzero lvals[3].
                            if (schTtl != CalcTtl)
                            {
                                flag = -1; // Scheduled Total different than EXPECTED TOTAL (Project Data Screen value)
                            }

                            if (flagBilling == -1)
                            {
                                flag = -1; // Current Billing different than cost UNIT amount * pctcmp for lines
                            }

                            if (MBString.Str_Num_Val(Text1[21].Text) != GridManager.Grd_Ttl(Grid1, 7))
                            {
                                flag = -1; // Scheduled Total different from summation of scheduled amounts
                            }

                            if (MBString.Str_Num_Val(Text1[22].Text) != GridManager.Grd_Ttl(Grid1, 8))
                            {
                                flag = -1; // Current Billing different from summation of current billing amounts
                            }

                            break;
                        }
                }
            }

            // Every failure leads to the same single message, so the caller only sees -1 and not
            // which check failed.
            if (flag == -1)
            {
                MBMessageBox.mbMsgBox("You need to recalculate the grid before continuing!");
                result = -1;
            }

            return result;
        }

        /// <summary>
        /// Makes Text1[0] the first tab stop and shows it in the toolbar's data control. It adds
        /// Save-and-Print, Calculate and User-Defined-Fields buttons next to the named anchors and
        /// removes Copy and Paste. The handlers are wired after these changes so the added buttons
        /// are covered too.
        /// </summary>
        private void ConfigureToolBar()
        {
            Text1[0].TabIndex = 0;

            mbToolBar1.ShowDataControl(Text1[0]);

            mbToolBar1.AddCommandButton(MasterBuilder.CodePort.Controls.MBToolBar.CommandButton.SaveAndPrint, "btnSave", MasterBuilder.CodePort.Controls.MBToolBar.InsertRelation.InsertAfter, false);
            mbToolBar1.AddCommandButton(MasterBuilder.CodePort.Controls.MBToolBar.CommandButton.Calculate, "btnPrint", MasterBuilder.CodePort.Controls.MBToolBar.InsertRelation.InsertBefore, true);
            mbToolBar1.AddCommandButton(MasterBuilder.CodePort.Controls.MBToolBar.CommandButton.UserDefinedFields, "btnAttachments", MasterBuilder.CodePort.Controls.MBToolBar.InsertRelation.InsertBefore, false);
            mbToolBar1.RemoveCommandButton("btnCopy", false);
            mbToolBar1.RemoveCommandButton("btnPaste", false);

            // wire up event handlers to the buttons manually so we can intercept the events before form OnLoad
            foreach (ToolStripItem item in mbToolBar1.toolStrip_DataControl.Items)
            {
                // Only ToolStripButton items get handlers. Separators and other item types in the
                // strips are skipped.
                if (item is ToolStripButton)
                {
                    item.Click += Btn_Dta_Click;
                }
            }
            foreach (ToolStripItem item in mbToolBar1.toolStrip_CommandButtons.Items)
            {
                if (item is ToolStripButton)
                {
                    item.Click += new System.EventHandler(Btn_Cmd_Click);
                    item.MouseEnter += new System.EventHandler(Btn_Cmd_MouseEnter);
                    item.MouseLeave += new System.EventHandler(Btn_Cmd_MouseLeave);
                }
            }
        }
        /// <summary>
        /// Focus moves to the next tab stop before any command runs. The button's Name selects the
        /// menu handler to call, with the menu item as sender. btnNew calls New_Rcd directly, and
        /// names not listed do nothing.
        /// </summary>
        private void Btn_Cmd_Click(System.Object eventSender, System.EventArgs eventArgs)
        {
            FormManager.Frm_Nxt_Tab(this);
            if (skipBtnCmd == false)
            {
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
                    case "btnFind":
                        Mnu_Find_Click(Mnu_Find, eventArgs);
                        break;
                    case "btnAttachments":
                        Mnu_Attachments_Click(Mnu_Attachments, eventArgs);
                        break;
                    case "btnCut":
                        Mnu_Void_Click(Mnu_Void, eventArgs);
                        break;
                    case "btnUserDefinedFields":
                        Mnu_UserDefinedFields_Click(Mnu_UserDefinedFields, eventArgs);
                        break;
                    case "btnNotes":
                        this.Mnu_Notes_Click(this.Mnu_Notes, eventArgs);
                        break;
                    case "btnCalculate":
                        Mnu_Calculate_Click(Mnu_Calculate, eventArgs);
                        break;
                    case "btnPrint":
                        Mnu_Print_Click(Mnu_Print, eventArgs);
                        break;
                }
                // In bolted-entry mode a single dispatch sets skipBtnCmd, so later clicks only
                // move focus while it stays true.
                if (_udfMan.IsBoltedEntryScreen)
                {
                    skipBtnCmd = true;
                }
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
        /// A connection is opened for each click and disposed at the end. Unsaved edits are settled
        /// first: Cancel aborts, Yes saves and aborts if the record is still changed, and No drops
        /// both change flags and starts a new record. The clicked button's Name then chooses how
        /// the target record number is found.
        /// </summary>
        private void Btn_Dta_Click(System.Object eventSender, System.EventArgs eventArgs)
        {
            using (var connection = DatabaseConnection.singleton.Database.CreateConnection())
            {
                decimal RcdNum = default;
                switch ((MsgBoxResult)FormManager.Frm_Ext_Msg(this.IsRecordChanged()))
                {
                    // Returning here happens before the data strip is disabled, so it stays
                    // usable.
                    case MsgBoxResult.Cancel:
                        {
                            return;
                        }
                    case MsgBoxResult.Yes:
                        {
                            Mnu_Save_Click(this.Mnu_Save, eventArgs);
                            if (this.IsRecordChanged() != 0)
                            {
                                return;
                            }

                            break;
                        }

                    case MsgBoxResult.No:
                        {
                            this.Changes = 0;
                            this._udfMan.Changes = false;
                            this.Mnu_New_Click(this.Mnu_New, eventArgs);
                            break;
                        }
                }

                // The data buttons are disabled during the lookup and display and enabled again
                // afterwards.
                ControlEnabled(mbToolBar1.toolStrip_DataControl, false);
                switch (((ToolStripButton)eventSender).Name)
                {
                    case ("btnFirst"):
                        {
                            RcdNum = DBFunctions.Dbs_Fst_Rcd(connection, this.ThsFle);
                            break;
                        }

                    case ("btnPrevious"):
                        {
                            RcdNum = DBFunctions.Dbs_Prv_Rcd(connection, this.ThsFle, this.LstRcd);
                            break;
                        }

                    case ("btnLookup"):
                        {
                            // Lookup works from the value in Text1[0] and does not use the open
                            // connection.
                            RcdNum = DBFunctions.Dbs_Wnd_Rcd(this.Text1[0], this.ThsFle);
                            break;
                        }

                    case ("btnNext"):
                        {
                            RcdNum = DBFunctions.Dbs_Nxt_Rcd(connection, this.ThsFle, this.LstRcd);
                            break;
                        }

                    case ("btnLast"):
                        {
                            RcdNum = DBFunctions.Dbs_Lst_Rcd(connection, this.ThsFle);
                            break;
                        }
                }

                // RcdNum stays 0 for an unlisted button name, and a result of 0 or less from a
                // lookup displays nothing. Field-history display is switched off before a record
                // is shown.
                if (RcdNum > 0M)
                {
                    Mnu_ViewFieldHistory.Checked = false;
                    this.IsShowingFieldHistory = false;
                    this.Dsp_Rcd(connection, RcdNum);
                }

                ControlEnabled(mbToolBar1.toolStrip_DataControl, true);
                if (!ImportantNotes.Visible)
                {
                    FormManager.Frm_Nxt_Tab(this);
                }
            }
        }
        /// <summary>
        /// GlobalConstants.WndSql is cleared before the button index is read. Only Btn_Gtx[1] does
        /// anything: it opens the grid lookup, which may set Changes through the reference.
        /// </summary>
        private void Btn_Gtx_Click(System.Object eventSender, System.EventArgs eventArgs)
        {
            GlobalConstants.WndSql = "";
            int Index;
            Index = Array.IndexOf(this.Btn_Gtx, eventSender);
            switch (Index)
            {
                case 1:
                    {
                        GridManager.Grd_Wnd(this.Grid1, this.Text2, ref this.Changes);
                        break;
                    }
            }
        }
        /// <summary>
        /// The clicked button's index in Btn_Sht picks the Text1 box with the same index. The
        /// column names are built from ThsFle, so "phsnum" becomes ThsFle + ".phsnum".
        /// </summary>
        private void Btn_Sht_Click(System.Object eventSender, System.EventArgs eventArgs)
        {
            VbxTextBox[] textBox = Text1;
            Button[] gotoButton = Btn_Sht;

            FormManager.Frm_Sht_Clk(textBox[Array.IndexOf(gotoButton, eventSender)], ref Changes, ThsFle + ".phsnum", ThsFle + ".jobnum", "job");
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
        /// A Tag on the sender is first checked against action security, and a restricted action
        /// returns at once. Index 1 submits the application and index 2 runs the next-request
        /// update.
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
            int Index;
            Index = Array.IndexOf(this.Btn_View, eventSender);
            switch (Index)
            {
                case 1:
                    {
                        {
                            // Submitting needs status 1 and some text in Text1[22]. Either failure
                            // shows a message and changes nothing.
                            if (MBString.Str_Num_Val(Text1[8].Text) != 1M) // Status
                            {
                                MBMessageBox.mbMsgBox("Unable to submit application. Status needs to be Open!");
                                return;
                            }
                            if (Text1[22].Text == "")
                            {
                                MBMessageBox.mbMsgBox("Unable to submit application. No Current amount found!");
                                return;
                            }

                            // A submit date is filled only when empty, and Changes is set only
                            // when the date or status text actually changes.
                            if (Text1[9].Text == "") // submitted date
                            {
                                Text1[9].Text = MBDate.CurDte();
                                Changes = -1;
                            }

                            if (Text1[8].Text != "2 Submitted") // status
                            {
                                Changes = -1;
                            }

                            Text1[8].Text = "2 Submitted"; // status
                            // The record is saved with status "2 Submitted" and then recalled, so
                            // the screen shows the stored record again.
                            this.Mnu_Save_Click(this.Mnu_Save, eventArgs);
                            this.Mnu_Recall_Click(this.Mnu_Recall, eventArgs);
                            break;
                        }
                    }

                case 2:
                    {
                        Mnu_UpdNxtReq_Click(this.Mnu_UpdNxtReq, eventArgs);
                        break;
                    }
            }
        }
        /// <summary>
        /// Same index pairing as Btn_Sht_Click: the button's position in Btn_Wnd selects the Text1
        /// box, which is passed to Frm_Wnd_Clk with the ThsFle-prefixed column names.
        /// </summary>
        private void Btn_Wnd_Click(System.Object eventSender, System.EventArgs eventArgs)
        {
            VbxTextBox[] textboxes = Text1;
            Button[] wndButtons = Btn_Wnd;

            FormManager.Frm_Wnd_Clk(textboxes[Array.IndexOf(wndButtons, eventSender)], ref this.Changes, ThsFle + ".phsnum", ThsFle + ".jobnum", "job");
        }
        private void Btn_Wnd_MouseEnter(System.Object eventSender, System.EventArgs eventArgs)
        {
            LstFcs = -1;
        }
        private void Btn_Wnd_MouseLeave(System.Object eventSender, System.EventArgs eventArgs)
        {
            LstFcs = 0;
        }
        /// <summary>
        /// Any click or state change on a Check1 box marks the record as changed, even if the state
        /// is later restored.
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
        /// Both arrays are Check1, so the sender's index picks the sender itself, which is passed
        /// to Frm_Cmb_Gfc when it receives focus.
        /// </summary>
        private void Check1_Enter(System.Object eventSender, System.EventArgs eventArgs)
        {
            VbxCheckBox[] checkbox = Check1;
            VbxCheckBox[] checkboxData = Check1;

            FormManager.Frm_Cmb_Gfc(checkbox[Array.IndexOf(checkboxData, eventSender)]);
        }
    }
}
