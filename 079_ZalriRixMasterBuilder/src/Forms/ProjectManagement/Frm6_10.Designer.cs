using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Sage.Diagnostics;
using ZalriRix.DataAccess;
using ZalriRix.StringUtilities;
using ZalriRix.MasterBuilder.CodePort;
using ZalriRix.MasterBuilder.CodePort.Controls;
using ZalriRix.MasterBuilder.CodePort.Gui;
namespace ZalriRix.MasterBuilder.Forms.ProjectManagement
{
    partial class Frm6_10
    {
        private void Check1_KeyDown(System.Object eventSender, KeyEventArgs eventArgs)
        {
            int KeyCode = (int)(eventArgs.KeyCode);
            if (IsShowingFieldHistory)
            {
                if (((VbxCheckBox)eventSender).HasChangeHistory)
                {
                    if ((eventArgs.KeyCode & ~Keys.Modifiers) == Keys.F12)
                    {
                        VbxCheckBox changedControl = (VbxCheckBox)eventSender;
                        UIManagement.RecordHistory.ShowFieldHistory(headerHistories,
                                                            changedControl.DataField, 
                                                            "Unitary Proposal", 
                                                            Text1[0].Text, (this));
                    }
                }
                eventArgs.Handled = true;
                return;
            }

            UIManagement.FormManager.Frm_Chk_Dwn((VbxCheckBox)Check1[System.Array.IndexOf(Check1, eventSender)], KeyCode);
            if (IsShowingSecurity)
            {
                UIManagement.FormManager.UpdateSecurityIndicator((VbxCheckBox)Check1[System.Array.IndexOf(Check1, eventSender)]);
            }
        }
        private void Check1_KeyPress(System.Object eventSender, System.Windows.Forms.KeyPressEventArgs eventArgs)
        {
            int KeyAscii = (int)eventArgs.KeyChar;
            UIManagement.FormManager.Frm_Cmb_Prs(ref KeyAscii);
            if (KeyAscii == 0)
            {
                eventArgs.Handled = true;
            }
            eventArgs.KeyChar = System.Convert.ToChar(KeyAscii);
        }
        private void Frm6_10_Activated(System.Object eventSender, System.EventArgs eventArgs)
        {
            if (GlobalConstants.SkipActivate == -1)
            {
                GlobalConstants.SkipActivate = 0;
            }
            else if (WindowState != FormWindowState.Maximized)
            {
                if (_udfMan.UDFData.Count > 0 && _udfMan.RedisplayCustomFieldEntry == true)
                {
                    _udfMan.RedisplayCustomFieldEntry = false;
                    ShowCustomFieldsScreen(false, true);
                }
            }
        }
        private void Frm6_10_Load(System.Object eventSender, System.EventArgs eventArgs)
        {
            Grid1.Redraw = false;
            ThsFle = "untprp";
            formBasicCaption = this.Text;

            ConfigureToolBar();

            UIManagement.FormManager.Frm_Frm_Lod(ref Changes, ThsFle, this);

            _udfMan.Populate(ThsFle, MBString.Str_Num_Val(Text1[0].Text));
            UIManagement.FormManager.SetUDFDefaults(_udfMan);
            _udfMan.IsBoltedEntryScreen = UIManagement.FormManager.IsDockingCustomFieldEntryScreen(_udfMan.UDFTable);

            ImportantNotes.SetFonts();

            FrmSave = GlobalConstants.PmSave;
           
            mblnHasFormDeleteRights = GlobalConstants.gblnHasDeleteRights;

            cmbPhase.Items.Add("0 - None");
            cmbPhase.SelectedIndex = 0;

            LoadedFrm = -1;

            Text1[28].Text = "";
            Text1[30].Text = "";

            if (!ZalriRix.BusinessLogic.Security.IsUserSupervisor(GlobalConstants.CurUsr))
            {
                MainMenu1.Items.RemoveByKey("Mnu_View");
            }
            else
            {
                Mnu_ViewRecordHistory.Enabled = false;
                Mnu_ViewFieldHistory.Enabled = false;
            }

            Mnu_Export.Enabled = false;
            Mnu_Delete.Enabled = false;
            mbToolBar1.SetCommandButtonEnablement("btnDelete", false);

            foreach (ToolStripMenuItem item in MainMenu1.Items)
            {
                AddMenuItemHandlers(item);
            }
            Grid1.Redraw = true;

            Changes = 0;
            Grid1.CtlEnabled = false;
            StatusBar1.Items[1].Text = string.Empty;
            Frm6_10_Resize(eventSender, eventArgs);
            this.WindowState = UIManagement.FormManager.GetDefaultWindowState(this);
        }
        private void Frm6_10_FormClosing(System.Object eventSender, System.Windows.Forms.FormClosingEventArgs eventArgs)
        {
            CloseReason UnloadMode = eventArgs.CloseReason;
            if (UnloadMode == CloseReason.WindowsShutDown || UnloadMode == CloseReason.TaskManagerClosing || UnloadMode == CloseReason.UserClosing)
            {
                switch (UIManagement.FormManager.Frm_Ext_Msg(IsRecordChanged()))
                {
                    case 2:
                        eventArgs.Cancel = true;
                        break;
                    case 6:
                        Mnu_Save_Click(Mnu_Save, eventArgs);
                        if (IsRecordChanged() != 0)
                        {
                            eventArgs.Cancel = true;
                        }
                        break;
                }
            }
        }
        private void Frm6_10_Resize(System.Object eventSender, System.EventArgs eventArgs)
        {
            mbToolBar1.ResizeJobDataControl();
            Check1[1].Left = cmbPhase.Right + (int)(48 * GlobalConstants.dpiFactor);
            Check1[2].Left = Check1[1].Right + (int)(40 * GlobalConstants.dpiFactor);

            Grid1.Redraw = false;
            try
            {
                UIManagement.GridManager.Grd_Scrl(Grid1, Btn_Gtx[1], Text2);
            }
            catch (Exception e)
            {
                Sage.Diagnostics.Log.Exception(e, string.Empty, string.Empty);
            }
            Grid1.Redraw = true;

            _udfMan.IsParentMaximized = (WindowState == FormWindowState.Maximized);
            if (_udfMan.IsBoltedEntryScreen)
            {
                if (WindowState == FormWindowState.Maximized && customFields != null)
                {
                    customFields.Close();
                    customFields = null;
                    _udfMan.SaveDocking(false);
                }
                else if (customFields != null)
                {
                    customFields.Left = this.Left + this.Width;
                    customFields.Top = this.Top;
                    if (customFields.Height > this.Height)
                    {
                        customFields.Height = this.Height;
                    }
                }
            }

            Text = UIManagement.FormManager.GetDynamicWindowTitle(formBasicCaption, Width, Font, ControlBox, MinimizeBox, MaximizeBox);
        }
        private void Frm6_10_Closed(System.Object eventSender, System.EventArgs eventArgs)
        {
            foreach (ToolStripMenuItem item in MainMenu1.Items)
            {
                RemoveMenuItemHandlers(item);
            }
            popup.Dispose();
            _dropMan.Dispose();
            GlobalConstants.WndSql = "";
            GlobalConstants.WndSrc = 0;
            UIManagement.FormManager.Frm_Unl_Glb(this);

            if (customFields != null)
            {
                customFields.Close();
                customFields.Dispose();
            }
        }
        private void Frm6_10_LocationChanged(System.Object eventSender, System.EventArgs eventArgs)
        {
            if (!HasLoaded) { return; }

            if (_udfMan.IsBoltedEntryScreen && customFields != null && customFields.Visible)
            {
                customFields.Left = this.Left + this.Width;
                customFields.Top = this.Top;
            }
        }

        private void Grid1_ColumnHeaderDblClick(System.Object eventSender, System.EventArgs eventArgs)
        {
            bool Cancel = false;
            UIManagement.GridManager.Grd_Srt(Grid1, false, ref Cancel);
            Grid1.ClearMultiSelect();
            Grid1.RepaintCurrentRowAndColumnHeaderCells();
        }
        private void Grid1_DblClick(System.Object eventSender, System.EventArgs eventArgs)
        {
            if (Grid1.Col == 1)
            {
                if (Text1[0].Text == "")
                {
                    Messaging.MBMessageBox.mbMsgBox("You need to first enter a job!");
                    return;
                }
                GlobalConstants.WndSql = "recnum = " + MBString.Str_Num_Val(Text1[0].Text).ToString();
                GlobalConstants.WndSrc = 1;
            }
            UIManagement.GridManager.Grd_Dbc(Grid1, Text2);
        }
        private void Grid1_EnterCell(System.Object eventSender, System.EventArgs eventArgs)
        {
            EntDta = Grid1.CtlText;
        }
        private void Grid1_ColResize(System.Object eventSender, System.EventArgs eventArgs)
        {
            UIManagement.GridManager.Grd_Col_Sze(Btn_Gtx[1], Grid1, Text2);
        }
        private void Grid1_MouseDownEvent(System.Object eventSender, System.Windows.Forms.MouseEventArgs eventArgs)
        {
            UIManagement.GridManager.Grd_Mse_Dwn(eventArgs.Button, ref Mnu_PopUp, Btn_Gtx[1], Grid1, Text2, this, string.Empty, ref TextPop, new Point((int)(eventArgs.X), (int)(eventArgs.Y)),ref popup);
        }
        private void Grid1_MultiCellSelectionChanged(System.Object Sender, System.EventArgs e)
        {
            StatusBar1.Items[1].Text = Grid1.GetTextForSumOfSelectedCells(true);
        }
        private void Grid1_Scroll(System.Object eventSender, System.Windows.Forms.ScrollEventArgs eventArgs)
        {
            UIManagement.GridManager.Grd_Scrl(Grid1, Btn_Gtx[1], Text2);
        }
        private void Grid1_Enter(System.Object eventSender, System.EventArgs eventArgs)
        {
            UIManagement.GridManager.Grd_Gfc(Grid1);
        }
        private void Grid1_KeyDownEvent(System.Object eventSender, System.Windows.Forms.KeyEventArgs eventArgs)
        {
            if (eventArgs.KeyCode == Keys.F12 && Grid1.CurrentCellHasChangeHistory)
            {
                int rowKeyColumn = UIManagement.GridManager.GetColumnNumberOfField(Grid1, "unprln.biditm");
                string columnDataField = UIManagement.GridManager.GetFieldOfColumnNumber(Grid1, Grid1.Col);
                
                List<UIManagement.FieldChange> items = new List<UIManagement.FieldChange>(gridHistories.FindAll(x => x.RecordKey == Grid1.get_TextMatrix(Grid1.Row, rowKeyColumn).Split('-')[0].Trim() && x.DataField == columnDataField));
                if (items.Count > 0)
                {
                    UIManagement.RecordHistory.ShowFieldHistory(items, items[0].DataField, 
                                                        "Bid Item", 
                                                        Grid1.get_TextMatrix(Grid1.Row, rowKeyColumn), 
                                                        string.Empty, (this));
                }
                eventArgs.Handled = true;
                return;
            }

            if (Grid1.Col == 1)
            {
                if (eventArgs.KeyCode == Keys.MButton || eventArgs.KeyCode == Keys.XButton1 || eventArgs.KeyCode == Keys.XButton2 || eventArgs.KeyCode == Keys.F4 || eventArgs.KeyCode == Keys.F5 || eventArgs.KeyCode == Keys.F6 || eventArgs.KeyCode == Keys.F9)
                {
                    GlobalConstants.JobAct = MBString.Str_Num_Val(Text1[0].Text).ToString();
                    if (GlobalConstants.JobAct == "0")
                    {
                        Messaging.MBMessageBox.mbMsgBox("You need to first enter a job!");
                        return;
                    }
                    GlobalConstants.WndSql = "recnum = " + MBString.Str_Num_Val(Text1[0].Text).ToString();
                    GlobalConstants.WndSrc = 1;
                }
            }

            UIManagement.GridManager.Grd_Dwn_Spc(ref EntDta, Grid1, eventArgs.KeyCode, eventArgs.Modifiers);
            int BlnChgDwn = 0;
            if (eventArgs.KeyCode == Keys.F8 && Grid1.Col == Grid1.ColSel && Grid1.Row == Grid1.RowSel)
            {
                using (var connection = DataAccess.DatabaseConnection.singleton.Database.CreateConnection())
                {
                    Pick_List(connection);
                }
            }

            else
            {
                UIManagement.GridManager.Grd_Dwn(ref BlnChgDwn, 0, ref Changes, Grid1, Text2, eventArgs.KeyCode, eventArgs.Modifiers, Btn_Gtx[1]);
                if (IsShowingSecurity)
                {
                    UIManagement.FormManager.UpdateSecurityIndicator(Grid1);
                }
            }

            if (eventArgs.KeyCode == Keys.Delete || (eventArgs.Modifiers == Keys.Control && eventArgs.KeyCode == Keys.X))
            {
                using (var connection = DataAccess.DatabaseConnection.singleton.Database.CreateConnection())
                {
                    Dsp_Ttl(connection);
                }
            }
            if (IsRecordChanged() != 0)
            {
                cmbPhase.Enabled = false;
            }
        }
        private void Grid1_KeyPressEvent(System.Object eventSender, System.Windows.Forms.KeyPressEventArgs eventArgs)
        {
            int KeyAscii = (int)(eventArgs.KeyChar);
            UIManagement.GridManager.Grd_Prs(ref KeyAscii, Grid1, Text2, ref Changes, Btn_Gtx[1]);
            if (IsRecordChanged() != 0)
            {
                cmbPhase.Enabled = false;
            }
        }
        private void Grid1_LeaveCell(System.Object eventSender, System.EventArgs eventArgs)
        {
            using (var connection = DataAccess.DatabaseConnection.singleton.Database.CreateConnection())
            {
                UIManagement.GridManager.Grd_Lvc(Grid1);
                int Col = Grid1.Col;
                if (Col == 1)
                {
                    if (EntDta != Grid1.CtlText && MBString.Str_Num_Val(Grid1.CtlText) > 0)
                    {
                        PopulateDefaultBidItemData(connection, Grid1.Row);
                    }
                }
                else
                {
                    if (EntDta != Grid1.CtlText)
                        Dsp_Ttl(connection);
                }
                EntDta = Grid1.CtlText;
            }
        }

        private void PopulateDefaultBidItemData(RENBEREN.SQL.Connection connection, int row)
        {
            var itemNumber = MBString.Str_Num_Val(Grid1.get_TextMatrix(row, 1)).ToString();
            var sql = "Select biditm.itmnme,biditm.itmcde,biditm.itmnme,biditm.untdsc From biditm Where recnum = " + MBString.Str_Num_Val(Text1[0].Text).ToString() +
                      " and itmnum = " + itemNumber;
            var fld = new string[5];
            var rowData = connection.ReadData(sql);
            List<string> fieldData = rowData.GetFieldData();
            if (fieldData.Count > 0)
            {
                fld = MBString.ConvertToStringArray(fieldData[0]);

                Grid1.set_TextMatrix(row, 1, itemNumber + " - " + fld[1]);
                Grid1.set_TextMatrix(row, 2, fld[2]);
                Grid1.set_TextMatrix(row, 3, fld[3]);
                Grid1.set_TextMatrix(row, 4, fld[4]);
            }

            Dsp_Ttl(connection);
        }

        private void Grid1_Leave(System.Object eventSender, System.EventArgs eventArgs)
        {
            UIManagement.GridManager.Grd_Lfc(Grid1, Text2, Btn_Gtx[1]);
            return;
        }
        private void Grid1_RowColChange(System.Object eventSender, System.EventArgs eventArgs)
        {
            string sql = string.Empty;
            UIManagement.GridManager.Grd_Chg(Btn_Gtx[1], Text2, Grid1, Text1[0].Enabled);
            if (IsRecordChanged() != 0)
            {
                cmbPhase.Enabled = false;
            }
            if (Grid1.Redraw)
            {
                StatusBar1.Items[1].Text = Grid1.GetTextForSumOfSelectedCells(true);
                if (Grid1.Col == 1 && Text1[0].Text != "")
                {
                    GlobalConstants.JobAct = MBString.Str_Num_Val(Text1[0].Text).ToString();
                    GlobalConstants.WndSql = "recnum = " + MBString.Str_Num_Val(Text1[0].Text).ToString();
                    GlobalConstants.WndSrc = 1;
                }
                else
                {
                    GlobalConstants.JobAct = "";
                    GlobalConstants.WndSql = "";
                    GlobalConstants.WndSrc = 0;
                }
                if (Grid1.Col == 5 && Grid1.get_TextMatrix(Grid1.Row, 5) == "" && Grid1.get_TextMatrix(Grid1.Row, 1) != "")
                {
                    sql = "Select bidqty From biditm Where recnum = " + MBString.Str_Num_Val(Text1[0].Text).ToString() + " and itmnum = " +
                          MBString.Str_Num_Val(Grid1.get_TextMatrix(Grid1.Row, 1)).ToString();
                    var fld = new string[2];
                    var rowData = DataAccess.MiddleMan_Extensions.ReadData(DataAccess.DatabaseConnection.singleton.Database, sql);
                            List<string> fieldData = rowData.GetFieldData();
                    if(fieldData.Count > 0)
                    {
                        fld = MBString.ConvertToStringArray(fieldData[0]);
                        UIManagement.GridManager.Grd_Dft(2, Text2, Grid1, fld[1]);
                    }

                }
            }
        }

        #region SC153298 - 2021 Release 1 Menu Updates

        public void Mnu_BidItemRecap_Click(System.Object eventSender, System.EventArgs eventArgs)
        {
            if (((ToolStripMenuItem)eventSender).Tag != null && UIManagement.FormManager.FormActionRestrictedSecurity(((ToolStripMenuItem)eventSender).Tag.ToString()))
            {
                return;
            }

            using (var connection = DataAccess.DatabaseConnection.singleton.Database.CreateConnection())
            {
                decimal grdOrigCostAvg = 0;
                decimal grdTtlCostAvg = 0;
                System.Text.StringBuilder sb = new System.Text.StringBuilder();
                sb.Append(string.Empty);
                string tttlit = string.Empty;
                string grdOrigCost = string.Empty;
                string grdTtlCost = string.Empty;

                decimal tttQty = 0;
                decimal tttCost = 0;
                decimal tttOrgQty = 0;
                decimal tttOrgCost = 0;
                decimal itmQty = 0;
                decimal itmTotPrc = 0;
                decimal itmUntPrc = 0;
                decimal itmOrgQty = 0;
                decimal itmOrgTotPrc = 0;
                decimal itmOrgUntPrc = 0;
                string sql;
                string recNum = MBString.Str_Num_Val(Text1[0].Text).ToString();
                GlobalConstants.JobAct = recNum;

                List<string> itemNums = new List<string>();

                sql = "Select biditm From Unprln Where RecNum = " + recNum + " And BidItm > 0 order by unprln.biditm";
                var rowData = connection.ReadData(sql);
                List<string> fieldData = rowData.GetFieldData();
                if (fieldData.Count > 0)
                {
                    itemNums = CreateList(fieldData);
                    foreach (var itemNum in itemNums)
                    {
                        sql = "Select biditm,itmcde,untdsc,numunt,ttlcst,untorg,ttlorg From Unprln Where RecNum = " + recNum + " And biditm = " + itemNum;
                        var rdoProposals = new string[8];
                        var propRowData = connection.ReadData(sql);
                        List<string> propFieldData = propRowData.GetFieldData();
                        itmQty = 0;
                        itmTotPrc = 0;
                        itmUntPrc = 0;
                        itmOrgQty = 0;
                        itmOrgTotPrc = 0;
                        itmOrgUntPrc = 0;
                        foreach (var res in propFieldData)
                        {

                            rdoProposals = MBString.ConvertToStringArray(res);
                            itmQty += MBString.Str_Num_Val(rdoProposals[4]);
                            itmTotPrc += MBString.Str_Num_Val(rdoProposals[5]);
                            itmOrgTotPrc += MBString.Str_Num_Val(rdoProposals[7]);
                            itmOrgQty += MBString.Str_Num_Val(rdoProposals[6]);
                        }

                        tttQty += itmQty;
                        tttCost += itmTotPrc;
                        tttOrgQty += itmOrgQty;
                        tttOrgCost += itmOrgTotPrc;

                        if (itmQty > 0)
                        {
                            itmUntPrc = itmTotPrc / itmQty;
                        }

                        grdTtlCost = itmUntPrc.ToString("##,###,##0.0000");

                        if (itmOrgQty > 0)
                        {
                            itmOrgUntPrc = itmOrgTotPrc / itmOrgQty;
                        }

                        grdOrigCost = itmOrgUntPrc.ToString("##,###,##0.0000");
                        tttlit = Data.DBFunctions.Dbs_Red_Dsc(connection, "biditm", itemNum);
                        sb.Append(rdoProposals[1].Trim() + " - " + tttlit + "\t");
                        sb.Append(rdoProposals[2].Trim() + "\t");
                        sb.Append(rdoProposals[3].Trim() + "\t");
                        sb.Append(itmQty.ToString(formatDec4) + "\t");
                        sb.Append(grdTtlCost + "\t");
                        sb.Append(itmTotPrc.ToString(formatDec2) + "\t");
                        sb.Append(itmOrgQty.ToString(formatDec4) + "\t");
                        sb.Append(grdOrigCost + "\t");
                        sb.Append(itmOrgTotPrc.ToString(formatDec2) + "\r");
                    }
                }

                if (sb.ToString() != "")
                {
                    if (tttQty > 0)
                    {
                        grdTtlCostAvg = tttCost / tttQty;
                    }

                    if (tttOrgQty > 0)
                    {
                        grdOrigCostAvg = tttOrgCost / tttOrgQty;
                    }

                    sb.Append("\t");
                    sb.Append("\t");
                    sb.Append("\t");
                    sb.Append(tttQty.ToString(formatDec4) + "\t");
                    sb.Append(grdTtlCostAvg.ToString(formatDec4) + "\t");
                    sb.Append(tttCost.ToString(formatDec2) + "\t");
                    sb.Append(tttOrgQty.ToString(formatDec4) + "\t");
                    sb.Append(grdOrigCostAvg.ToString(formatDec4) + "\t");
                    sb.Append(tttOrgCost.ToString(formatDec2) + "\r");
                }

                GlobalConstants.DlgEdt = 0;
                GlobalConstants.DlgDta = sb.ToString();
                GlobalConstants.DlgTtl = "Bid Item Recap";
                GlobalConstants.DlgFmt = "Row   |<Bid Item             |>Item Code     |>Unit      |>Quantity    |>Unit Price   |>Total Price  |>Orig Quantity  |>Orig Unit Price |>Orig Total Price ";
                GlobalConstants.DlgTxt = "";
                GlobalConstants.AllowGridSortOnGroupedGrid = true;
                GlobalConstants.RowCountBeforeGroup = MBString.Str_Ins_Cnt(GlobalConstants.DlgDta, "\r") - 1;
                UIManagement.FormManager.Frm_Shw_Frm(null, 1, "GridForm");
            }
        }

        private List<string> CreateList(List<string> rows)
        {
            var totalRows = new List<string>();
            for (int i = 0; i < rows.Count; i++)
            {
                var record = MBString.ConvertToStringArray(rows[i]);
                var num = MBString.Str_Num_Val(record[1]).ToString();
                if (!totalRows.Contains(num))
                {
                    totalRows.Add(num);
                }
            }
            return totalRows;
        }

        #endregion SC153298 - 2021 Release 1 Menu Updates

        public void mnu_Context_Click(System.Object eventSender, System.EventArgs eventArgs)
        {
            using (var h = new HelpViewer.HelpManager(HelpViewer.HelpSystem.RalviZo, AppInit.GateKeeper.GetProductEdition()))
            {
                h.ShowHelp(HelpContextID);
            }
        }
        public void Mnu_Count_Click(System.Object eventSender, System.EventArgs eventArgs)
        {
            using (var connection = DataAccess.DatabaseConnection.singleton.Database.CreateConnection())
            {
                int recCnt = 0;
                recCnt = Data.DBFunctions.Dbs_Rcd_Cnt(connection, ThsFle);
                Messaging.MBMessageBox.mbMsgBox(recCnt + " records found.");
            }
        }
        public void Mnu_Delete_Click(System.Object eventSender, System.EventArgs eventArgs)
        {
            int recordNumber = 0;
            string sql = string.Empty;
            string recnum = string.Empty;
            string del_err = string.Empty;

            if (ZalriRix.MasterBuilder.UserMessages.MessageStrings.Displayed_No_Delete_Right_Message(GlobalConstants.CurUsr, mblnHasFormDeleteRights)) { return; }

            del_err = UIManagement.FormManager.Frm_Cpy_Txt(this);
            recnum = MBString.Str_Num_Val(Text1[0].Text).ToString();

            if (Data.DBFunctions.Dbs_Cnf_Del())
            {
                using (var connection = DataAccess.DatabaseConnection.singleton.Database.CreateConnection())
                {
                    try
                    {
                        using (var transaction = connection.BeginTransaction())
                        {
                            sql = "Select recnum from unprln Where recnum = " + recnum;
                            MiddleMan.DeleteRecords(transaction, sql);

                            _dropMan.UpdateParentOwner(MBString.Str_Num_Val(Text1[0].Text), MBString.Str_Num_Val(Text1[0].Text), Text1[0].Text);
                            _dropMan.DeleteAttachments(transaction);

                            if (Data.DBFunctions.Dbs_Del_Rcd(transaction, ThsFle, recnum, "recnum", recordNumber))
                            {
                                transaction.Commit();
                                Mnu_New_Click(Mnu_New, eventArgs);
                            }
                        }
                    }
                    catch (RENBEREN.SQL.Exceptions.SQLException e)
                    {
                        Log.Exception(e, "", "");
                        ZalriRix.MasterBuilder.UserMessages.MessageStrings.ShowSQLErrorMessage(e.Message);
                    }
                }
            }

        }
        public void Mnu_Exit_Click(System.Object eventSender, System.EventArgs eventArgs)
        {
            switch (UIManagement.FormManager.Frm_Ext_Msg(IsRecordChanged()))
            {
                case 2:
                    return;
                case 6:
                    Mnu_Save_Click(Mnu_Save, eventArgs);
                    if (IsRecordChanged() != 0)
                    {
                        return;
                    }
                    break;
            }
            this.Close();
        }
        public void Mnu_ExportGrid_Click(System.Object eventSender, System.EventArgs eventArgs)
        {
            if (((ToolStripMenuItem)eventSender).Tag != null && UIManagement.FormManager.FormActionRestrictedSecurity(((ToolStripMenuItem)eventSender).Tag.ToString()))
            {
                return;
            }

            try
            {
                string afile = IO.FileIO.Fil_Fle_Nme_SaveFileDialog("*.Unit_Proposal_Grid", " Unitary Proposal Grid (*.Unit_Proposal_Grid)|*.Unit_Proposal_Grid", ZalriRix.PathUtilities.PathHelper.CompanyDataFolderUNC, "Export Template Unitary Proposal Grid File  ", "*.Unit_Proposal_Grid");
                System.Windows.Forms.Application.DoEvents();
                if (afile.Length > 0)
                {
                    System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;
                    int descColumn = UIManagement.GridManager.GetColumnNumberOfField(Grid1, "unprln.ntetxt");

                    using (IO.GenWriter fh = new IO.GenWriter(afile))
                    {
                        Grid1.Redraw = false;
                        Grid1.Col = 1;
                        string textLine = string.Empty;
                        for (int row = 1; row <= Grid1.Rows - 1; row++)
                        {
                            textLine = UIManagement.GridManager.Grd_Get(Grid1, row, row, 1, descColumn);
                            if (textLine.EndsWith("\r"))
                            {
                                textLine = textLine.Substring(0, textLine.Length - 1);
                            }

                            fh.WriteLine(textLine);
                        }
                    }

                    Grid1.Row = 1;
                    Grid1.ColSel = 1;
                    Grid1.Redraw = true;
                    System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
                    Messaging.MBMessageBox.mbMsgBox("Grid template export complete!");
                }
            }
            catch (Exception e)
            {
                Log.Exception(e, "", "");
                System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
                Messaging.MBMessageBox.mbMsgBox("Unable to export grid template. Error information: " + e.Message);
            }
        }
    }
}
