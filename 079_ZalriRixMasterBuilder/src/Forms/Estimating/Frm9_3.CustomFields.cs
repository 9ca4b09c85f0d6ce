/*
 * Runs an assembly entry form whose header record is stored in the assemb table and whose part
 * lines are stored in asmprt. It limits which Grid2 cells can be edited, loads a requested record
 * or an invalid assembly when the form is first shown, and runs menu actions that reprice parts,
 * toggle the inactive flag, and open attachments, custom fields, and record or field history. The
 * Changes field and _udfMan.Changes together mark unsaved edits; IsRecordChanged reads them before
 * actions that save or redisplay the record. To redisplay, Dsp_Rcd is called with a new connection
 * and the number in Text1[0]. While IsShowingFieldHistory is set, key entry outside Text1[0] is
 * swallowed, and while a bolted custom-fields window is visible, WndProc replays clicks on this
 * form's toolbar and menu.
 */
using ZalriRix.BusinessLogic;
using ZalriRix.DataAccess;
using ZalriRix.MasterBuilder.CodePort.Controls;
using ZalriRix.MasterBuilder.Data;
using ZalriRix.MasterBuilder.Forms.Common;
using ZalriRix.MasterBuilder.UIManagement;
using ZalriRix.MasterBuilder.UserMessages;
using ZalriRix.Messaging;
using ZalriRix.StringUtilities;
using NorveTor.SQL;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Text;
using System.Windows.Forms;

namespace ZalriRix.MasterBuilder.Forms.Estimating
{
    internal partial class Frm9_3 : VbxForm
    {

        /// <summary>
        /// Disables the current Grid2 cell when it lies outside the area each column allows: column
        /// 1 rows 10 to 12, column 2 rows 10 to 14, columns 3 and 4 rows up to 14. For example,
        /// column 2 row 15 is disabled, while column 2 row 12 is left alone. Other columns are
        /// never touched, and no cell is ever re-enabled here.
        /// </summary>
        private void Set_Color()
        {
            int col = @Grid2.Col;
            if (col == 1)
            {
                int row = @Grid2.Row;
                // Column 1 leaves only rows 10, 11 and 12 editable. Returning early skips the
                // later branches, which cannot match anyway.
                if (row < 10 || row > 12)
                {
                    Grid2.CurrentCellEnabled = false;
                    return;
                }
            }
            else if (col == 2)
            {
                int row = @Grid2.Row;
                if (row < 10 || row > 14)
                {
                    Grid2.CurrentCellEnabled = false;
                    return;
                }
            }
            else if (col == 3 || col == 4)
            {
                // Columns 3 and 4 have no lower row limit, so rows 1 to 14 stay as they are.
                if (@Grid2.Row > 14)
                {
                    Grid2.CurrentCellEnabled = false;
                }
            }
        }

        /// <summary>
        /// Restores cell appearance after a selection. A single-cell selection in the disallowed
        /// area gets the grid's own back colour. A multi-cell selection goes through Grd_Lvc, and
        /// column 1 cells are marked unused again.
        /// </summary>
        private void Reset_Color()
        {
            if (@Grid2.Col == @Grid2.ColSel && @Grid2.Row == @Grid2.RowSel)
            {
                int col = @Grid2.Col;
                // Single cells in columns 1 to 4 below row 14 are outside every editable range set
                // by Set_Color.
                bool clearCell = col <= 4 && col >= 1 && @Grid2.Row > 14;
                if (clearCell)
                {
                    Grid2.CellBackColor = Grid2.BackColor;
                }

                // Column 2 above row 10 is also outside the range Set_Color allows for that
                // column. This check can run after the previous one, but both cannot match the
                // same cell.
                bool clearUpperCell = @Grid2.Col == 2 && @Grid2.Row < 10;
                if (clearUpperCell)
                {
                    Grid2.CellBackColor = Grid2.BackColor;
                    return;
                }
            }
            else
            {
                GridManager.Grd_Lvc(Grid2);
                // Either end of the selection lying in column 1 is enough to reapply the unused
                // markings to that column.
                bool firstColumnSelected = @Grid2.Col == 1 || Grid2.ColSel == 1;
                if (firstColumnSelected)
                {
                    // GridReset is true only while Row is moved through the loop below, and it is
                    // cleared afterwards.
                    GridReset = true;
                    Grid2.Col = 1;
                    // SetCellUnused receives a zero-based row, one less than Grid2.Row. For
                    // example, row 1 is passed as 0 and row 9 as 8.
                    for (int i = 1; i <= 9; i++)
                    {
                        Grid2.Row = i;
                        Grid2.SetCellUnused(0, i - 1, true);
                    }
                    // Rows 10 to 12 are skipped, matching the only column 1 rows that Set_Color
                    // leaves editable.
                    Grid2.Row = 13;
                    Grid2.SetCellUnused(0, 12, true);
                    Grid2.Row = 14;
                    Grid2.SetCellUnused(0, 13, true);
                    GridReset = false;
                }
            }
        }

        /// <summary>
        /// Saves the state of two menu check marks into the MscTbl row whose dtanme equals the
        /// padded name built below, so the same key identifies both the value written and the row
        /// matched.
        /// </summary>
        private void Upd_Mnu_Dft()
        {
            // The name is padded to 150 characters so it matches the stored key exactly.
            string recordName = MBString.Str_Pad_Wrd("M9M3MNUDEF", 150, false);

            List<RecordDataInfo> fieldUpdateData = new List<RecordDataInfo>();
            fieldUpdateData.Add(new RecordDataInfo("dtanme", recordName));
            // Both Checked values are written as their Boolean text, joined by the CHR165
            // separator, with mnu_IncFormula first.
            fieldUpdateData.Add(new RecordDataInfo("dtalin", mnu_IncFormula.Checked.ToString() + MBString.CHR165 + Mnu_Prt_Nte.Checked.ToString()));

            Dictionary<string, string> updateKeyData = new Dictionary<string, string>();
            updateKeyData.Add("dtanme", recordName);

            // Commit is reached only when IsUpdatedRecord does not throw. A SQL error shows its
            // message and leaves the transaction uncommitted.
            using (Connection con = DatabaseConnection.singleton.Database.CreateConnection())
            {
                try
                {
                    using (Transaction tran = con.BeginTransaction())
                    {
                        MiddleMan.IsUpdatedRecord(tran, "MscTbl", fieldUpdateData, updateKeyData);
                        tran.Commit();
                    }
                }
                catch (NorveTor.SQL.Exceptions.SQLException ex)
                {           
                    MessageStrings.ShowSQLErrorMessage(ex.Message);
                    return;
                }
            }
        }

        /// <summary>
        /// Prepares the form when it first appears, in a fixed order. Layout and title come first,
        /// then the bolted custom-fields window, then the template menu. Next, any record handed
        /// over through GlobalConstants.DlgDrl is shown, and finally the attachment dropdown is
        /// populated for whatever record number Text1[0] then holds.
        /// </summary>
        private void Frm9_3_Shown(object sender, EventArgs e)
        {
            // Compress the form
            CompressTheForm();

            // Set Title while maintaining title bar length
            this.Text = FormManager.GetDynamicWindowTitle(formBasicCaption, this.Width, this.Font, this.ControlBox, this.MinimizeBox, this.MaximizeBox);

            // IsParentMaximized is taken from the window state at the moment the form is shown.
            // The bolted window only opens when custom-field data is already loaded.
            _udfMan.IsParentMaximized = (this.WindowState == FormWindowState.Maximized);
            if (_udfMan.IsBoltedEntryScreen && _udfMan.UDFData.Count > 0)
                ShowCustomFieldsScreen(true, true);

            FormManager.Frm_Tmp_Mnu(this, "M9M3");

            // DlgDrl holds text. A positive numeric value is a record number to display. The
            // string cases below are only tested when that value is not positive.
            decimal recordNumber = MBString.Str_Num_Val(GlobalConstants.DlgDrl);

            // After displaying the record, the focus moves on, DlgDrl is emptied, and OnlFrm is
            // set to -1.
            if (recordNumber > 0)
            {
                using (Connection con = DatabaseConnection.singleton.Database.CreateConnection())
                    Dsp_Rcd(con, recordNumber);
                FormManager.Frm_Nxt_Tab(this);
                GlobalConstants.DlgDrl = "";   // This needs to be cleared to prevent problems on two-window installs
                OnlFrm = -1;
            }
            else if (GlobalConstants.DlgDrl == "-2")
                OnlFrm = -1;
            else if (GlobalConstants.DlgDrl == "-9.5")
            {
                OnlFrm = -1;   // Assembly is not BuildByKit
                DisplayInvalidAssembly();
                GlobalConstants.DlgDrl = "";
            }

            // Populate dropdowns
            _dropMan.Populate("assemb", MBString.Str_Num_Val(Text1[0].Text), ThsFle, MBString.Str_Num_Val(Text1[0].Text), Text1[0].Text, "Assembly");
        }

        /// <summary>
        /// Fills the header boxes and Grid1 from invalidData instead of from a stored record. Each
        /// old part row is added through ConvertToAssemblyRow. The record is then flagged as
        /// changed, so IsRecordChanged reports unsaved edits for it.
        /// </summary>
        private void DisplayInvalidAssembly()
        {
            // Header info
            Text1[0].Text = invalidData.Record;
            Text1[1].Text = invalidData.Description;
            Text1[2].Text = invalidData.Unit;
            Text1[3].Text = invalidData.Formula;

            // Output assemblies
            List<String> rows = invalidData.GetOldParts();
            // Rows are added at positions 1, 2, 3 and so on, in the order GetOldParts returns
            // them.
            int i = 1;
            // One connection serves every description lookup made while converting the rows.
            using (Connection connection = DatabaseConnection.singleton.Database.CreateConnection())
            {
                foreach (String row in rows)
                    Grid1.AddItem(ConvertToAssemblyRow(connection, row), i++);
            }
            // Row headers are renumbered starting from 1 after all rows are added.
            Grid1.RenumberRowHeaders(1);
            GridManager.Grd_Arw(Grid1, 1, false, false);

            Changes = -1;
        }

        /// <summary>
        /// Turns one tab-separated part line into a 15-cell Grid1 row. The source line needs at
        /// least 26 fields, because indexes up to 25 are read. Fields 0 to 3, 11 and 13 to 22 are
        /// not carried over.
        /// </summary>
        private String ConvertToAssemblyRow(Connection connection, String row)
        {
            // The split keeps empty fields, so field positions stay fixed even when values are
            // blank.
            string[] fields = row.Split(char.Parse("\t"));

            StringBuilder convert = new StringBuilder();

            // Fields 23 to 25 hold record numbers that are looked up in the cstcde, csttyp and
            // schtsk tables. Each is replaced by "number - description", or by an empty string
            // when no description is found.
            fields[23] = GetDescription(connection, fields[23], "cstcde");
            fields[24] = GetDescription(connection, fields[24], "csttyp");
            fields[25] = GetDescription(connection, fields[25], "schtsk");

            // Each value is followed by a tab, so the row ends with a trailing tab after its last
            // cell.
            convert.Append(fields[4]).Append("\t");     // Part
            convert.Append(fields[5]).Append("\t");     // Description
            convert.Append(fields[6]).Append("\t");      // Unit
            convert.Append(fields[7]).Append("\t");     // Formula
            convert.Append(fields[8]).Append("\t");     // Quantity
            convert.Append(fields[9]).Append("\t");     // Cost
            convert.Append(fields[10]).Append("\t");     // Price
            // The eighth grid cell, between Price and Unit For % Complete, is left empty.
            convert.Append("\t");
            convert.Append(fields[12]).Append("\t");     // Unit For % Complete
            convert.Append(fields[23]).Append("\t");     // Cost Code
            convert.Append(fields[24]).Append("\t");     // Cost Type
            convert.Append(fields[25]).Append("\t");     // Schedule Task
            // The last three cells are written empty.
            convert.Append("\t");
            convert.Append("\t");
            convert.Append("\t");

            return convert.ToString();
        }

        /// <summary>
        /// Reads the description for recnum from the named table. For example, recnum "100" with
        /// description "Labor" gives "100 - Labor". An empty or null description gives an empty
        /// string, which drops the number as well.
        /// </summary>
        private String GetDescription(Connection connection, String recnum, string table)
        {
            string desc = DBFunctions.Dbs_Red_Dsc(connection, table, recnum);
            return string.IsNullOrEmpty(desc) ? string.Empty : recnum + " - " + desc;
        }

        private void Frm9_3_DragEnter(object sender, DragEventArgs e)
        {
            // Set the drag effect for dropped files
            _dropMan.SetEffect(ref e);
        }

        private void Frm9_3_DragDrop(object sender, DragEventArgs e)
        {
            // Store drag and drop files
            // Signal a change so that the record prompting for save will be triggered
            if (_dropMan.StoreFiles(e))
            {
                // Storing dropped files refreshes the attachment button and flags the record as
                // changed.
                FormManager.Frm_Load_Attachment_Button(true, this);
                Changes = -1;
            }
        }

        /// <summary>
        /// Points the drop manager at the current record before opening the Attachments form.
        /// Afterwards, the drop manager's state decides the record's Changes flag and the
        /// attachment button state.
        /// </summary>
        private void Mnu_Attachments_Click(object sender, EventArgs e)
        {
            bool ignoreAttachmentsButtonSelection = false;
            // Text1[0] supplies both numeric identifiers, read through Str_Num_Val, and the text
            // form of the owner.
            _dropMan.UpdateParentOwner(MBString.Str_Num_Val(Text1[0].Text), MBString.Str_Num_Val(Text1[0].Text), Text1[0].Text);

            Attachments.DefInstance.SetDropManager(_dropMan);
            FormManager.Frm_Shw_Frm(Attachments.DefInstance, 1); 

            if (_dropMan.Changes) 
                Changes = -1;       // Let the user know that they've made changes to the record even though they haven't touched the entry grid.

            if (_dropMan.HasUndeletedItems()) 
                ignoreAttachmentsButtonSelection = true;   // Update the Paperclip

            FormManager.Frm_Load_Attachment_Button(ignoreAttachmentsButtonSelection, this);
        }

        /// <summary>
        /// Opens the flat-rate update form, after saving pending edits with the user's consent.
        /// Afterwards the current record is redisplayed, or the focus returns to the record-number
        /// box when none is loaded.
        /// </summary>
        private void mnu_UpdateFlatRatePrices_Click(object sender, EventArgs e)
        {
            // A menu item with no Tag skips the security check. A restricted Tag ends the action.
            if (((ToolStripMenuItem)sender).Tag != null && FormManager.FormActionRestrictedSecurity(((ToolStripMenuItem)sender).Tag.ToString()))
                return;

            // Answering No abandons the whole action, including the update form.
            if (IsRecordChanged() == -1)
            {
                if (MBMessageBox.mbMsgBox("Your screen changes will be saved before continuing.\n\nDo you want to save your changes and update assemblies?", (int)MessageBoxButtons.YesNo) == (int)DialogResult.No)
                    return;

                // An empty record number means nothing is saved. The flow still continues to the
                // update form with the edits left on screen.
                if (Text1[0].Text.Length > 0)
                {
                    // Aply is -1 only for the duration of this save call and is reset to 0
                    // afterwards.
                    Aply = -1;
                    Mnu_Save_Click(Mnu_Save, e);
                    Aply = 0;
                }
            }

            FormManager.Frm_Shw_Frm(UpdateFlatRates.DefInstance, 1);

            if (Text1[0].Text.Length > 0)
            {
                // MarkingUp is true only while the record is redisplayed after the update form.
                MarkingUp = true;
                using (Connection con = DatabaseConnection.singleton.Database.CreateConnection())
                    Dsp_Rcd(con, MBString.Str_Num_Val(Text1[0].Text));
                FormManager.Frm_Nxt_Tab(this);
                MarkingUp = false;
            }
            else
                FormManager.Frm_Set_Fcs(Text1[0]);
        }

        /// <summary>
        /// Reprices all assembly parts inside one transaction, in two passes. The first pass copies
        /// each part's tkfprt.prtcst into the matching asmprt.prtbil. The second pass recomputes
        /// every assemb.ttlcst from those billing values. The second pass must follow the first,
        /// because it reads the prtbil values written earlier in the same transaction.
        /// </summary>
        private void updateAllAssemblyPartCostsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (((ToolStripMenuItem)sender).Tag != null && FormManager.FormActionRestrictedSecurity(((ToolStripMenuItem)sender).Tag.ToString()))
                return;

            using (Connection con = DatabaseConnection.singleton.Database.CreateConnection())
            {
                string sqlCommand = string.Empty;
                string fldName = string.Empty;
                string[] asmLineArray = new string[4];

                string partNumber = string.Empty;
                string[] fldData = new string[3];
                int[] vFldLen = new int[3];
                string[] vFldTpe = new string[3];
                decimal assyTotalCost = 0.0M;
                string strFldList = string.Empty;
                string strWhere = string.Empty;
                List<string> assyRecNumList = new List<string>();
                decimal totalItemBillingCost = 0.00M;
                decimal qty = 0.00M;
                decimal billingCost = 0.00M;

                strWhere = "select recnum from asmprt";
                // recCount is the count returned for the asmprt query. It decides the long-running
                // warning and forms part of the progress total.
                int recCount = MiddleMan.Dbs_Qry_Cnt(con, strWhere);

                // Get all the Assemblies(recnums)
                strFldList = "recnum";
                strWhere = "select " + strFldList + " from assemb";
                RowData rowData = MiddleMan_Extensions.ReadData(con, strWhere);
                List<string> fieldData = rowData.GetFieldData();
                // ConvertToStringArray puts the first selected column at index 1, so fldData[1]
                // holds each assembly's recnum.
                foreach (string row in fieldData)
                {
                    fldData = MBString.ConvertToStringArray(row);
                    assyRecNumList.Add(fldData[1]);
                }

                // Warn In Case of Large Datasets
                string message = "You have selected to update all of your assemblies with the current part costs. ";

                // If a customer has more than 1000 items in the Assembly parts table (asmprt)
                if (recCount > 1000)
                {
                    message += "The process can take serveral minutes to complete.";
                }

                // Any answer other than Yes returns before the wait cursor and the progress window
                // are set up.
                if (MBMessageBox.mbMsgBox(message + "\r\n\r\nDo you want to continue?", (int)MessageBoxButtons.YesNo, "") != (int)DialogResult.Yes)
                    return;

                this.Cursor = Cursors.WaitCursor;

                int i = 0;
                ProgressIndicator listWindow = new ProgressIndicator(GlobalConstants.dpiFactor);
                listWindow.ProgressTitle = "Updating Assemblies";
                // The progress total allows one step for each part row in the first pass and one
                // for each assembly in the second.
                listWindow.TotalRecordCount = recCount + assyRecNumList.Count;
                listWindow.CancelVisible = false;
                listWindow.Show();

                try
                {
                    using (Transaction tran = con.BeginTransaction())
                    {
                        // Loop through the all the part for the current assembly
                        foreach (string recNum in assyRecNumList)
                        {
                            // Rows are read by assembly number, with index 1 holding _idnum and
                            // index 2 holding prtnum.
                            fldName = "_idnum,prtnum";
                            strWhere = "select " + fldName + " from asmprt where recnum = " + recNum;
                            RowData rowParts = MiddleMan.ReadData(tran, strWhere);

                            List<string> recNumsPrtNumsList = rowParts.GetFieldData();
                            if(recNumsPrtNumsList.Count > 0)
                            {
                                // Loop through part row of the current assembley
                                foreach (string row in recNumsPrtNumsList)
                                {
                                    asmLineArray = MBString.ConvertToStringArray(row);
                                    // The part cost is read from the tkfprt row whose recnum
                                    // equals the part number. The part number is normalised
                                    // through Str_Num_Val first.
                                    decimal partCost = MBString.Str_Num_Val(MiddleMan.GetField(tran, "tkfprt", "prtcst", MBString.Str_Num_Val(asmLineArray[2]).ToString(), "recnum"));
                                    //Update the asmprt file Field key "_idnum
                                    List<RecordDataInfo> fieldUpdateData = new List<RecordDataInfo>();
                                    fieldUpdateData.Add(new RecordDataInfo("prtbil", partCost.ToString()));
                                    // The update is matched on _idnum, so only this one asmprt
                                    // line changes, even when an assembly lists the same part
                                    // twice.
                                    MiddleMan.IsUpdatedRecord(tran, "asmprt", fieldUpdateData, (asmLineArray[1].ToString()), "_idnum");
                                    listWindow.RefreshProgress(i++, "");
                                }
                            }
                        }

                        asmLineArray = new string[3];

                        foreach (string recNum in assyRecNumList) 
                        {
                            // The total is reset for each assembly, so an assembly with no part
                            // rows is written with ttlcst 0.
                            assyTotalCost = 0.0M;

                            // Get all the parts for the current assembly(billing cost)
                            fldName = "prtqty,prtbil";
                            strWhere = "select " + fldName + " from asmprt where recnum = " + recNum;
                            RowData rowData1 = MiddleMan.ReadData(tran, strWhere);
                            List<string> list1 = rowData1.GetFieldData();
                        
                            foreach (string row2 in list1)
                            {
                                asmLineArray = MBString.ConvertToStringArray(row2);
                                // Index 1 holds prtqty and index 2 holds prtbil. For example,
                                // lines with quantity 2 at 5.00 and quantity 3 at 1.50 sum to
                                // 10.00 plus 4.50, which is 14.50.
                                qty = MBString.Str_Num_Val(asmLineArray[1]);
                                billingCost = MBString.Str_Num_Val(asmLineArray[2]);

                                // Calculate the total cost for the assembly
                                // TotalCost = Quantity Required * Billing Cost.
                                totalItemBillingCost = qty * billingCost;

                                // get the sum of all items
                                assyTotalCost += totalItemBillingCost;
                            }

                            List<RecordDataInfo> fieldUpdateData2 = new List<RecordDataInfo>();
                            fieldUpdateData2.Add(new RecordDataInfo("ttlcst", assyTotalCost.ToString()));
                            MiddleMan.IsUpdatedRecord(tran, "assemb", fieldUpdateData2, recNum, "recnum");
                            listWindow.RefreshProgress(i++, "");
                        }

                        // Commit is reached only when both passes finish without a SQL error. On
                        // an error, the message is shown and nothing is committed.
                        tran.Commit();
                    }
                }
                catch (NorveTor.SQL.Exceptions.SQLException ex)
                {                    
                    MessageStrings.ShowSQLErrorMessage(ex.Message);
                }
             
                // After a SQL error, the progress window is still disposed and the cursor is still
                // restored, because the catch does not return.
                listWindow.Dispose();
                this.Cursor = Cursors.Default;
            }
        }

        /// <summary>
        /// Only the Space key is checked against history mode here, and it is blocked without a
        /// prompt. Keys that are not blocked go on to the data-control hotkey handling.
        /// </summary>
        private void Frm9_3_KeyDown(object sender, KeyEventArgs eventArgs)
        {
            if (eventArgs.KeyCode == Keys.Space)
                eventArgs.Handled = BlockKeyEntry(sender, (ushort)eventArgs.KeyCode, false);

            // isDisplayingRecord is passed by reference, so the hotkey processor can change it.
            if (!eventArgs.Handled)
                FormManager.DataControlHotKeyProcessor(this, mbToolBar1, eventArgs, ref isDisplayingRecord);
        }

        private void Mnu_UserDefinedFields_Click(object sender, EventArgs e)
        {
            ShowCustomFieldsScreen(false, true);
        }

        private void Mnu_Inactive_Click(object sender, EventArgs e)
        {
            // The check mark is flipped before the database write, and the write stores the new
            // state.
            Mnu_Inactive.Checked = !Mnu_Inactive.Checked;

            using (Connection con = DatabaseConnection.singleton.Database.CreateConnection())
            {
                try
                {
                    using (Transaction tran = con.BeginTransaction())
                    {
                        // inactv is stored as 1 when the record is checked as inactive and 0
                        // otherwise.
                        int isInactive = 0;
                        if (Mnu_Inactive.Checked)
                            isInactive = 1;

                        // The assemb row is matched on recnum, using the text in Text1[0].
                        MiddleMan.IsUpdatedField(tran, "assemb", "inactv", isInactive.ToString(), Text1[0].Text, "recnum", false);

                        tran.Commit();

                        // The panel and the status text change only after the commit succeeds.
                        if (Mnu_Inactive.Checked)
                        {
                            pnlInactive.Visible = true;
                            Text1[40].Text = "Inactive";
                        }
                        else
                        {
                            pnlInactive.Visible = false;
                            Text1[40].Text = string.Empty;
                        }

                        // With the inactive panel showing, the status panel stretches to the
                        // inactive panel's left edge. Otherwise it takes pnlStatusInactive's
                        // width.
                        pnlStatus.Width = pnlInactive.Visible ? pnlInactive.Left : pnlStatusInactive.Width;
                    }
                }
                catch (NorveTor.SQL.Exceptions.SQLException ex)
                {
                    MessageStrings.ShowSQLErrorMessage(ex.Message);
                    return;
                }
            }
        }

        /// <summary>
        /// Shows the custom fields for the current record, loading them on first use.
        /// skipCustomFieldsEntryFocus is handed to _udfMan. forceRedisplay makes a visible bolted
        /// window get rebuilt instead of refreshed.
        /// </summary>
        private void ShowCustomFieldsScreen(bool skipCustomFieldsEntryFocus, bool forceRedisplay)
        {
            _udfMan.SkipSettingFocusToFirstControl = skipCustomFieldsEntryFocus;
            if (_udfMan.UDFData.Count == 0)
                _udfMan.Populate(ThsFle, MBString.Str_Num_Val(Text1[0].Text));

            // When the record still has no custom fields after loading, supervisors are taken to
            // define a new field and other users get a blocked message.
            if (_udfMan.UDFData.Count == 0)
            {
                if (Security.IsCurrentUserSupervisor)
                {
                    UserDefinedFieldProperties.DefInstance.IsNewUDF = true;
                    UserDefinedFieldProperties.DefInstance.SetUDFManager(_udfMan, string.Empty);
                    FormManager.Frm_Shw_Frm(UserDefinedFieldProperties.DefInstance, 1);
                    // Changes is cleared after the properties form, so defining a field does not
                    // mark the record as edited.
                    _udfMan.Changes = false;
                }
                else
                    MBMessageBox.mbMsgBox(_udfMan.GetBlockedSecurityMessage());
            }
            else
            {
                // The bolted window and the shared form both receive the current history mode and
                // modal state before they are shown.
                _udfMan.IsShowingFieldHistory = IsShowingFieldHistory;
                _udfMan.IsParentModal = Modal;
                if (_udfMan.IsBoltedEntryScreen)
                {
                    // A visible bolted window is refreshed in place unless a redisplay is forced.
                    if (customFields != null && customFields.Visible && !forceRedisplay)
                    {
                        customFields.PopulateEntries();
                    }
                    else
                    {
                        if (customFields != null)
                            customFields.Close();  // for completeness
                        customFields = null;

                        // The new bolted window is shown modeless, with this form as its owner.
                        customFields = new UserDefinedFields();
                        customFields.SetUDFManager(_udfMan);
                        customFields.Show(this);
                    }
                    // The focus returns to this form after the bolted window is shown or
                    // refreshed.
                    this.Focus();
                }
                else
                {
                    // Non-bolted fields use the shared DefInstance form, shown through
                    // Frm_Shw_Frm.
                    UserDefinedFields.DefInstance.SetUDFManager(_udfMan);
                    FormManager.Frm_Shw_Frm(UserDefinedFields.DefInstance, 1);
                }
            }
        }

        /// <summary>
        /// When the notes box hides while it had the focus at the last command key, the focus moves
        /// on to the next control. focusOnImportantNotes is set in ProcessCmdKey.
        /// </summary>
        private void ImportantNotes_VisibleChanged(object sender, EventArgs e)
        {
            if (!ImportantNotes.Visible && focusOnImportantNotes)
                FormManager.Frm_Nxt_Tab(this);
        }

        /// <summary>
        /// Builds the notes tooltip text from the important-note box, Text1[33], together with
        /// existingNotes, and hides the tooltip when there is nothing to show.
        /// </summary>
        private void DisplayImportantNote(string existingNotes = "")
        {
            // Don't allow the MBTooltip to open if there is nothing in 
            // the "Important Note" field, or if it is Empty, blank or null.
            if (string.IsNullOrEmpty(Text1[33].Text))
            {
                ImportantNotes.Visible = false;
                return;
            }

            // GetImportantNotes can still return an empty result for non-empty input, in which
            // case the tooltip is hidden.
            string note = MBString.GetImportantNotes(Text1[33].Text, existingNotes);

            if (!string.IsNullOrEmpty(note))
                ImportantNotes.SetText(note);
            else
                ImportantNotes.Visible = false;
        }

        /// <summary>
        /// Collects the audit history of the assembly row and of every child table that has rows
        /// for the same record number, then shows it as one sortable list.
        /// </summary>
        private void Mnu_ViewRecordHistory_Click(object sender, EventArgs e)
        {
            decimal recnum = MBString.Str_Num_Val(Text1[0].Text);
            List<AuditRecord> history = RecordHistory.GetCompleteHistoryForRecord("assemb", recnum);
            foreach (string childTableName in DataDefs.GetChildTables("assemb"))
                history.AddRange(RecordHistory.GetCompleteHistoryForRecord(childTableName, recnum));

            RecordHistory.DisplayRecordHistory(new SortableBindingList<AuditRecord>(history), "History for Assembly " + Text1[0].Text, this);
        }

        /// <summary>
        /// Enters field-history mode when the menu item is checked and leaves it when unchecked.
        /// Unsaved edits must first be saved or discarded, because both paths redisplay the record
        /// from its number.
        /// </summary>
        private void Mnu_ViewFieldHistory_Click(object sender, EventArgs e)
        {
            if (Mnu_ViewFieldHistory.Checked)
            {
                // Edits pending on the form or in the custom fields trigger a prompt with three
                // choices: Yes saves, No discards, Cancel keeps the edits and stays out of history
                // mode.
                if (IsRecordChanged() != 0)
                {
                    DialogResult saveResponse = (DialogResult)MBMessageBox.mbMsgBox(RecordHistory.UnsavedChangesMessageText, (int)MessageBoxButtons.YesNoCancel);

                    if (saveResponse == DialogResult.Yes)
                    {
                        // The record number is captured before saving, and that number is the one
                        // redisplayed afterwards.
                        decimal savedDocumentNumber = MBString.Str_Num_Val(Text1[0].Text);
                        Mnu_Save.PerformClick();
                        // When edits remain after the save, history mode is not entered.
                        if (IsRecordChanged() != 0)
                        {
                            Mnu_ViewFieldHistory.Checked = false;
                            return;
                        }

                        Mnu_ViewFieldHistory.Checked = true;  // This is necessary because we're doing some shenanigans on the save so that we don't leave the screen.

                        using (Connection con = DatabaseConnection.singleton.Database.CreateConnection())
                           Dsp_Rcd(con, savedDocumentNumber);
                    }
                    else if (saveResponse == DialogResult.No)
                    {
                        // Redisplaying the record on No discards the on-screen edits.
                        using (Connection con = DatabaseConnection.singleton.Database.CreateConnection())
                            Dsp_Rcd(con, MBString.Str_Num_Val(Text1[0].Text));
                    }
                    else
                    {
                        Mnu_ViewFieldHistory.Checked = false;
                        return;
                    }
                }

                // Header and grid markers are set first. Markers in the bolted custom-fields
                // window are set only when that window is visible.
                IsShowingFieldHistory = true;
                SetFieldHistoryIndicators();
                if (_udfMan.IsBoltedEntryScreen && customFields != null && customFields.Visible)
                {
                    _udfMan.IsShowingFieldHistory = true;
                    customFields.SetFieldHistoryIndicators();
                }
            }
            else
            {
                // Leaving history mode clears both flags and redisplays the record.
                IsShowingFieldHistory = false;
                _udfMan.IsShowingFieldHistory = false;
                using (Connection con = DatabaseConnection.singleton.Database.CreateConnection())
                    Dsp_Rcd(con, MBString.Str_Num_Val(Text1[0].Text));
            }
        }

        /// <summary>
        /// Loads or clears the history markers on the form's controls, with Grid1 redraw turned off
        /// during the work. gridHistories is set to an empty list, never null, when markers are
        /// cleared.
        /// </summary>
        private void SetFieldHistoryIndicators()
        {
            Grid1.Redraw = false;

            if (IsShowingFieldHistory)
            {
                decimal recnum = MBString.Str_Num_Val(Text1[0].Text);

                DateTime creationTime;
                // The record's creation time comes back from the header history and is passed on
                // to the custom-field manager.
                headerHistories = RecordHistory.GetFieldChangesForRecord("assemb", recnum, out creationTime);
                _udfMan.ParentRecordCreationTime = creationTime;

                string arrayBoundFieldName = "prtnum";
                var keyFields = new Dictionary<string, string>();
                keyFields.Add("recnum", recnum.ToString());
                // Child asmprt rows are matched on recnum and tied to grid rows through prtnum.
                // The time given is one minute after the record's creation time.
                gridHistories = RecordHistory.GetGridChangesForChildRecordsByKey("asmprt", keyFields, arrayBoundFieldName, creationTime.AddMinutes(1));

                FormManager.SetHistoryFlagForControls(this, headerHistories, Grid1, gridHistories, "asmprt.prtnum");
            }
            else
            {
                gridHistories = new List<ZalriRix.MasterBuilder.UIManagement.FieldChange>();
                FormManager.ClearHistoryIndicatorsForControls(this);
            }

            Grid1.Redraw = true;
        }

        /// <summary>
        /// Every character key press goes through BlockKeyEntry with a prompt. Keys.None is never
        /// F12, so in history mode any keystroke outside Text1[0] is swallowed.
        /// </summary>
        private void Frm9_3_KeyPress(object sender, KeyPressEventArgs eventArgs)
        {
            eventArgs.Handled = BlockKeyEntry(sender, (int)Keys.None, true);
        }

        /// <summary>
        /// Returns true, swallowing the key, only in history mode when the record-number box does
        /// not have the focus and the key is not F12.
        /// </summary>
        private bool BlockKeyEntry(object sender, int KeyAscii, bool showMessage)
        {
            if (IsShowingFieldHistory && this.ActiveControl != Text1[0] && KeyAscii != (UInt16)Keys.F12)
            {
                // Answering Yes clicks the field-history menu item.
                if (showMessage && MBMessageBox.mbMsgBox(RecordHistory.InViewHistoryModeReminderMessageText, (int)MessageBoxButtons.YesNo) == (int)DialogResult.Yes)
                    Mnu_ViewFieldHistory.PerformClick();

                // The key is blocked whatever answer the prompt gets.
                return true;
            }

            return false;
        }

        /// <summary>
        /// Loads custom-field data for the current record when none is held. When fields exist,
        /// they are tied to the record number in Text1[0].
        /// </summary>
        private void RefreshCustomFields()
        {
            if (_udfMan.UDFData.Count == 0)
                _udfMan.Populate(ThsFle, MBString.Str_Num_Val(Text1[0].Text));

            if (_udfMan.UDFData.Count > 0)
                _udfMan.UpdateParentRecord(MBString.Str_Num_Val(Text1[0].Text));
        }

        /// <summary>
        /// Returns -1 when either the form or the custom fields hold unsaved changes, and 0
        /// otherwise. Callers compare against these two values.
        /// </summary>
        private int IsRecordChanged()
        {
            if (Changes != 0 || _udfMan.Changes)
                return -1;

            return 0;
        }

        /// <summary>
        /// Enter or Escape while the notes tooltip is visible only closes it and is consumed, so
        /// the form does not act on the key.
        /// </summary>
        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            // The focus state is recorded before the tooltip is hidden, so the VisibleChanged
            // handler can read it.
            focusOnImportantNotes = (this.ActiveControl == ImportantNotes);

            if (ImportantNotes.Visible)
            {
                if (keyData == Keys.Enter || keyData == Keys.Escape)
                {
                    ImportantNotes.Visible = false;
                    return true;
                }
            }

            return base.ProcessCmdKey(ref msg, keyData);
        }

        protected override void WndProc(ref Message m)
        {
            // Click replay happens only while a bolted custom-fields window is visible. Every
            // other message goes straight to the base handling.
            if (_udfMan.IsBoltedEntryScreen && customFields != null && customFields.Visible)
            {
                if (m.Msg == WM_PARENTNOTIFY)
                {
                    if (m.WParam.ToInt32() == WM_LBUTTONDOWN)  // Something in the UDF dialog was clicked on, so return focus to UDF dialog, but we want to prevent the dialog from losing focus
                    {
                        // Only a click that did not activate this form is replayed here. A
                        // replayed click returns without calling base.WndProc and without clearing
                        // skipBtnCmd.
                        if (Form.ActiveForm != this)   // The click did not actually activate this form.
                        {
                            // The cursor position is converted to this form's client coordinates
                            // to find the child control that was clicked.
                            var p = Cursor.Position;
                            var localPoint = this.PointToClient(p);
                            Control c = this.GetChildAtPoint(localPoint);

                            if (c is MBToolBar)
                            {
                                MBToolBar mbTopBar = c as MBToolBar;
                                localPoint = mbTopBar.PointToClient(p);
                                foreach (var itemO in mbTopBar.toolStrip_CommandButtons.Items)
                                {
                                    if (itemO is ToolStripButton)
                                    {
                                        var item = itemO as ToolStripButton;
                                        // Command-button bounds are shifted by the strip's Left,
                                        // so they can be compared with a point relative to the
                                        // toolbar.
                                        Rectangle bounds = new Rectangle(item.Bounds.X + mbTopBar.toolStrip_CommandButtons.Left, item.Bounds.Y, item.Bounds.Width, item.Bounds.Height);
                                        if (item != null && bounds.Contains(localPoint))
                                        {
                                            mouse_event(6u, (uint)localPoint.X, (uint)localPoint.Y, 0, 0);   // left button down and up
                                            return;
                                        }
                                    }
                                }

                                // Data-control buttons are compared without any offset.
                                foreach (var itemO in mbTopBar.toolStrip_DataControl.Items)
                                {
                                    if (itemO is ToolStripButton)
                                    {
                                        var item = itemO as ToolStripButton;
                                        if (item.Bounds.Contains(localPoint))
                                        {
                                            mouse_event(6u, (uint)localPoint.X, (uint)localPoint.Y, 0, 0);   // left button down and up
                                            return;
                                        }
                                    }
                                }
                            }
                            else if (c is MenuStrip)
                            {
                                // For a top-level menu item, its drop-down is opened when it has
                                // sub-items, otherwise the item is clicked.
                                MenuStrip mbMenu = c as MenuStrip;
                                localPoint = mbMenu.PointToClient(p);
                                foreach (var itemO in mbMenu.Items)
                                {
                                    if (itemO is ToolStripMenuItem)
                                    {
                                        var item = itemO as ToolStripMenuItem;
                                        if (item.Bounds.Contains(localPoint))
                                        {
                                            if (item.HasDropDownItems)
                                                item.ShowDropDown();
                                            else
                                                item.PerformClick();
                                            return;
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }

            // skipBtnCmd is cleared after every message that reaches the base handling.
            base.WndProc(ref m);
            skipBtnCmd = false;
        }

        /// <summary>
        /// Walks a menu tree depth-first, skipping separators. It recurses into items that have
        /// their own drop-downs, and subscribes DropDownItem_KeyDown on the drop-down that holds
        /// each tagged leaf item.
        /// </summary>
        private void AddMenuItemHandlers(ToolStripMenuItem menuItem)
        {
            // A KeyDown handler is attached once to each drop-down that holds tagged leaf items,
            // however many it holds.
            for (int i = 0; i < menuItem.DropDownItems.Count; i++)
            {
                if ((menuItem.DropDownItems[i] as ToolStripSeparator) == null)
                {
                    if ((menuItem.DropDownItems[i] as ToolStripMenuItem) != null)
                    {
                        if (((ToolStripDropDownItem)menuItem.DropDownItems[i]).DropDownItems.Count > 0)
                            AddMenuItemHandlers((ToolStripMenuItem)menuItem.DropDownItems[i]);
                        else if (menuItem.DropDownItems[i].Tag != null)
                        {
                            // Removing before adding leaves exactly one subscription, even when
                            // the method runs again on the same menu, because removing a handler
                            // that is not subscribed has no effect.
                            menuItem.DropDown.KeyDown -= new KeyEventHandler(DropDownItem_KeyDown);
                            menuItem.DropDown.KeyDown += new KeyEventHandler(DropDownItem_KeyDown);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Mirrors AddMenuItemHandlers, unsubscribing from each drop-down that holds tagged leaf
        /// items. Repeated removals on the same drop-down have no effect.
        /// </summary>
        private void RemoveMenuItemHandlers(ToolStripMenuItem menuItem)
        {
            for (int i = 0; i < menuItem.DropDownItems.Count; i++)
            {
                if (!(menuItem.DropDownItems[i] is ToolStripSeparator))
                {
                    if ((menuItem.DropDownItems[i] as ToolStripMenuItem) != null)
                    {
                        // Items with their own drop-downs are handled by recursion rather than by
                        // their parent drop-down.
                        if (((ToolStripDropDownItem)menuItem.DropDownItems[i]).DropDownItems.Count > 0)
                            RemoveMenuItemHandlers((ToolStripMenuItem)menuItem.DropDownItems[i]);
                        else if (menuItem.DropDownItems[i].Tag != null)
                            menuItem.DropDown.KeyDown -= new KeyEventHandler(DropDownItem_KeyDown);
                    }
                }
            }
        }
    }
}
