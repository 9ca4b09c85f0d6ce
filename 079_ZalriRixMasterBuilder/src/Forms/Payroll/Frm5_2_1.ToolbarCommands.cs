/*
 * Validates and edits an employee record's setup screen: it checks up to four direct-deposit
 * accounts before a save, reacts to the rate-type and account-type combo boxes, and routes toolbar
 * clicks to the form's menu handlers. Vfy_Act_Amt_Canada walks the four account rows on tab index
 * 3 and clears every row whose status is zero. It then enforces totals across the active rows,
 * returning false after showing a message and focusing the offending control. ConfigureToolBar
 * sends data-control buttons to Btn_Dta_Click, which settles pending changes before moving to
 * another record, and sends command buttons to Btn_Cmd_Click. The combo handlers share the Changes
 * field, and the key handlers share the IsShowingFieldHistory and IsShowingSecurity modes, which
 * swallow most keys.
 */
using System;
using System.Data.Common;
using System.Windows.Forms;
using ZalriRix.MasterBuilder.AppInit;
using ZalriRix.MasterBuilder.CodePort.Controls;
using ZalriRix.MasterBuilder.CodePort.SearchClasses;
using ZalriRix.MasterBuilder.Data;
using ZalriRix.MasterBuilder.UIManagement;
using ZalriRix.StringUtilities;
using ZalriRix.Messaging;
using ZalriRix.DataAccess;
using ZalriRix.BusinessLogic;
using NorveTor.SQL;

namespace ZalriRix.MasterBuilder.Forms.Payroll
{
    // Employee setup
    internal partial class Frm5_2_1 : VbxForm
    {

        //Number values for the RteTyp ComboBoxes
        //0 = Not Used
        //1 = Dollar Amt
        //2 = Percent
        //3 = Remainder

        bool Vfy_Act_Amt_Canada()
        {
            // Returns true when the deposit rows may be saved. Rows are indexed 1 to 4 into
            // parallel control arrays: EFTStatus[I], RteTypEFT[I], and Text1[65+I] for
            // institution, Text1[69+I] for routing, Text1[73+I] for account and Text1[77+I] for
            // amount or rate. DepAmt sums the dollar amounts of rows whose status is 1 and DepPct
            // sums their percents. DepCnt counts their remainder rows and DepTot counts all
            // status-1 rows.
            Decimal DepAmt;
            Decimal DepPct;
            int DepCnt;
            int DepTot = 0;
            int RowCtr = 0;

            DepTot = 0;
            DepCnt = 0;
            DepPct = 0;
            DepAmt = 0;

            for (int I = 1; I <= 4; I++)
            {
                // Any non-zero status gets the field checks below, but only status 1 adds to the
                // totals. A row with another non-zero status must therefore be complete, yet it is
                // not counted as active.
                if (EFTStatus[I].Text.Str_Num_Val() > 0)
                {
                    // Each failed check shows its message, switches to tab index 3, focuses the
                    // empty or malformed field and stops at the first problem, so later rows are
                    // not examined.
                    if (Text1[65+I].Text.Trim().Length == 0)
                    {
                        MBMessageBox.mbMsgBox("Unable to save. Missing Institution ID#.");
                        SSTab1.SelectedIndex = 3;
                        FormManager.Frm_Set_Fcs(Text1[65+I]);
                        return false;
                    }

                    // The institution value must be exactly 3 characters and the routing value
                    // exactly 5; only the length is tested, not which characters are used.
                    if (Text1[65 + I].Text.Length != 3)
                    {
                        MBMessageBox.mbMsgBox("Unable to save. Institution ID# needs to be 3 digits long.");
                        SSTab1.SelectedIndex = 3;
                        FormManager.Frm_Set_Fcs(Text1[65 + I]);
                        return false;
                    }

                    if (Text1[69+I].Text.Trim().Length == 0)
                    {
                        MBMessageBox.mbMsgBox("Unable to save. Missing Routing#.");
                        SSTab1.SelectedIndex = 3;
                        FormManager.Frm_Set_Fcs(Text1[69 + I]);
                        return false;
                    }

                    if (Text1[69 + I].Text.Length != 5)
                    {
                        MBMessageBox.mbMsgBox("Unable to save. Routing# needs to be 5 digits long.");
                        SSTab1.SelectedIndex = 3;
                        FormManager.Frm_Set_Fcs(Text1[69 + I]);
                        return false;
                    }

                    if (Text1[73+I].Text.Trim().Length == 0)
                    {
                        MBMessageBox.mbMsgBox("Unable to save. Missing Account#.");
                        SSTab1.SelectedIndex = 3;
                        FormManager.Frm_Set_Fcs(Text1[73+I]);
                        return false;
                    }

                    // Rate type 0 is rejected, types 1 and 2 need an amount or rate, and type 3
                    // has any typed amount cleared so the row carries none.
                    switch ((int)RteTypEFT[I].Text.Str_Num_Val())
                    {
                        case 0:
                            MBMessageBox.mbMsgBox("Unable to save. Missing Rate Type.");
                            SSTab1.SelectedIndex = 3;
                            FormManager.Frm_Set_Fcs(RteTypEFT[I]);
                            return false;
                        case 1:
                        case 2:
                            if (Text1[77+I].Text.Trim().Length == 0)
                            {
                                MBMessageBox.mbMsgBox("Unable to save. Missing Amount/Rate.");
                                SSTab1.SelectedIndex = 3;
                                FormManager.Frm_Set_Fcs(Text1[77 + I]);
                                return false;
                            }
                            break;
                        case 3:
                            if (Text1[77 + I].Text.Trim().Length > 0)
                            {
                                Text1[77+I].Text = "";
                            }
                            break;
                    }

                    // Only status-1 rows are totalled. For example, rows of 30 % and 70 % plus one
                    // of $50 give DepPct 100 and DepAmt 50, which later fails the
                    // dollar-with-percent rule.
                    if (EFTStatus[I].Text.Str_Num_Val() == 1)
                    {
                        DepTot = DepTot+1;

                        switch ((int)RteTypEFT[I].Text.Str_Num_Val())
                        {
                            case 1: DepAmt += Text1[77+I].Text.Str_Num_Val(); break;
                            case 2: DepPct += Text1[77+I].Text.Str_Num_Val(); break;
                            case 3: DepCnt = DepCnt+1; break;
                        }
                    }
                }
                else
                {
                    //Clear ACH info for inactive accounts
                    Text1[65+I].Text = "";
                    Text1[69+I].Text = "";
                    Text1[73+I].Text = "";
                    RteTypEFT[I].SelectedIndex = 0;
                    Text1[77+I].Text = "";
                }
            }

            // The totals rules apply only when at least one row has status 1; they are tried in
            // order and only the first failing rule is reported.
            if (DepTot > 0)
            {
                // Rows of 60 % and 50 % give DepPct 110 and fail here. Focus goes to the last
                // active percent row, because the search loop has no break.
                if (DepPct > 100)
                {
                    MBMessageBox.mbMsgBox("Unable to save. The total of all rates for 'Percent of net pay' Rate Types cannot exceed 100.");
                    SSTab1.SelectedIndex = 3;
                    RowCtr = 0;
                    for (int I = 1; I <= 4; I++)
                    {
                        if (EFTStatus[I].Text.Str_Num_Val() == 1 && RteTypEFT[I].Text.Str_Num_Val() == 2)
                        {
                            RowCtr = I;
                        }
                    }
                    if (RowCtr != 0)
                    {
                        FormManager.Frm_Set_Fcs(Text1[77 + RowCtr]);
                    }
                    return false;
                }
                else if (DepCnt > 1)
                {
                    MBMessageBox.mbMsgBox("Unable to save. There can only be one Rate Type selected as 'Remainder of cheque'.");
                    SSTab1.SelectedIndex = 3;
                    // Two or more active remainder rows fail; focus moves to the status combo of
                    // the last such row.
                    RowCtr = 0;
                    for (int I = 1; I <= 4; I++)
                    {
                        if (EFTStatus[I].Text.Str_Num_Val() == 1 && RteTypEFT[I].Text.Str_Num_Val() == 3)
                        {
                            RowCtr = I;
                        }
                    }
                    if (RowCtr != 0)
                    {
                        FormManager.Frm_Set_Fcs(EFTStatus[RowCtr]);
                    }
                    return false;
                }
                else if (DepCnt == 0 && DepPct != 100)
                {
                    // Without a remainder row the percents must total exactly 100. So 60 % plus a
                    // $200 row fails here with DepPct 60, and dollar rows alone fail too, since
                    // DepPct is then 0.
                    MBMessageBox.mbMsgBox("Unable to save. One Rate Type needs to be set to 'Remainder of cheque' or the Rate percentages need to equal 100.");
                    SSTab1.SelectedIndex = 3;
                    // Focus is chosen in three steps. It goes to the first row with status 2 and
                    // rate type 3, otherwise to the first row with status 0. Otherwise it goes to
                    // the rate combo of the first status-2 row, falling back to row 4 when no row
                    // has status 2.
                    RowCtr = 0;
                    for (int I = 1; I <= 4; I++)
                    {
                        if (EFTStatus[I].Text.Str_Num_Val() == 2 && RteTypEFT[I].Text.Str_Num_Val() == 3)
                        {
                            RowCtr = I;
                            break;
                        }
                    }
                    if (RowCtr != 0)
                    {
                        FormManager.Frm_Set_Fcs(EFTStatus[RowCtr]);
                        return false;
                    }
                    for (int I = 1; I <= 4; I++)
                    {
                        if (EFTStatus[I].Text.Str_Num_Val() == 0)
                        {
                            RowCtr = I;
                            break;
                        }
                    }
                    if (RowCtr != 0)
                    {
                        FormManager.Frm_Set_Fcs(EFTStatus[RowCtr]);
                        return false;
                    }
                    RowCtr = 4;
                    for (int I = 1; I <= 4; I++)
                    {
                        if (EFTStatus[I].Text.Str_Num_Val() == 2)
                        {
                            RowCtr = I;
                            break;
                        }
                    }
                    FormManager.Frm_Set_Fcs(RteTypEFT[RowCtr]);
                    return false;
                }
                else if (DepPct == 100 && DepAmt != 0)
                {
                    // Reached only when DepPct is exactly 100 with a remainder count of at most
                    // one; any active dollar row then fails, and the status combo of the first
                    // such row takes focus.
                    MBMessageBox.mbMsgBox("Unable to save. Rate Type of 'Dollar amount' is not allowed when Rate Type of 'Percent of net pay' is used.");
                    SSTab1.SelectedIndex = 3;
                    RowCtr = 0;
                    for (int I = 1; I <= 4; I++)
                    {
                        if (EFTStatus[I].Text.Str_Num_Val() == 1 && RteTypEFT[I].Text.Str_Num_Val() == 1)
                        {
                            RowCtr = I;
                            break;
                        }
                    }
                    if (RowCtr != 0)
                    {
                        FormManager.Frm_Set_Fcs(EFTStatus[RowCtr]);
                    }
                    return false;
                }
            }
            else
            {
                // When no row has status 1, the user can keep editing, where No returns false. Or
                // the user can save with the direct-deposit box unchecked, where Yes lets the
                // method return true.
                DialogResult result;
                using (var sm = new ScrollableMessage(AppInit.GateKeeper.FullProdName, DatabaseConnection.singleton.Database, GlobalConstants.dpiFactor))
                {
                    result = sm.Show("Unable to save. If you select '" + this.DirDepos.Text + ",' you need to set up an active deposit account for the employee." + 
                        GlobalConstants.CrtLnf + GlobalConstants.CrtLnf + "Do you want to save the record with '" + this.DirDepos.Text + "' cleared, so that payroll records for this employee will produce printed cheques by default?",
                        ScrollableMessage.MsgBoxIcon.Exclamation, ScrollableMessage.MsgBoxButtons.YesNo);
                }
                if (result == DialogResult.Yes)
                {
                    // Unchecking DirDepos is what allows a save with no active account.
                    DirDepos.Checked = false;
                }
                else
                {
                    return false;
                }
            }
            // True only after every check has passed or the user has agreed to clear direct
            // deposit.
            return true;
        }


        void ActTyp_Click(Object eventSender, EventArgs eventArgs)
        {
            // Any selection marks the record as changed by setting Changes to -1; Btn_Dta_Click
            // sets it back to 0 when changes are discarded.
            Changes = -1;
        }

        /// <summary>
        /// Mouse and keyboard selection both flow through ActTyp_Click, so either way the record
        /// counts as changed.
        /// </summary>
        private void ActTyp_SelectedIndexChanged(Object eventSender, EventArgs eventArgs)
        {
            ActTyp_Click(eventSender, eventArgs);
        }

        private void ActTyp_Enter(Object eventSender, EventArgs eventArgs)
        {
            // The sender's position in the ActTyp array identifies which combo gained focus.
            FormManager.Frm_Cmb_Gfc(ActTyp[Array.IndexOf(ActTyp, eventSender)]);
        }

        /// <summary>
        /// RteTyp[n] pairs with Text1[52+n]; for example, RteTyp[2] drives Text1[54].
        /// </summary>
        void RteTyp_Click(Object eventSender, EventArgs eventArgs)
        {
            Changes = -1;

            int Index;
            Index = (int)RteTyp[(Array.IndexOf(RteTyp, eventSender))].Text.Str_Num_Val();
            // Rate types 0 and 3 take no amount, so the paired box is emptied and painted with the
            // form's back colour. Types 1 and 2 restore the normal window colour.
            if (Index == 0 || Index == 3)
            {
                Text1[52 + Array.IndexOf(RteTyp, eventSender)].Text = "";
                Text1[52 + Array.IndexOf(RteTyp, eventSender)].BackColor = BackColor;
            }
            else
            {
                Text1[52+Array.IndexOf(RteTyp, eventSender)].BackColor = System.Drawing.SystemColors.Window;
            }
        }

        private void RteTyp_SelectedIndexChanged(Object eventSender, EventArgs eventArgs)
        {
            RteTyp_Click(eventSender, eventArgs);
            // Only the Canadian edition keeps the direct-deposit rate fields in step with this
            // combo; other editions skip that sync.
            if (AppInit.GateKeeper.GetProductEdition() == ProductEdition.Canada)
            {
                SyncDirectDepositRateTypeFields(eventSender);
            }
        }

        private void RteTyp_Enter(Object eventSender, EventArgs eventArgs)
        {
            FormManager.Frm_Cmb_Gfc(RteTyp[Array.IndexOf(RteTyp, eventSender)]);
        }

        private void RteTyp_KeyDown(Object eventSender, KeyEventArgs eventArgs)
        {
            // Number=keycode 

            int Number = (int)eventArgs.KeyCode;
            
            // While field history is shown, every key is swallowed. Only F12 on a combo with
            // recorded changes opens that field's history for the employee keyed by Text1[0].
            if(IsShowingFieldHistory)
            {
                if(((VbxComboBox)eventSender).HasChangeHistory && eventArgs.KeyCode == Keys.F12)
                {
                    var eSender = (VbxComboBox)eventSender;
                    RecordHistory.ShowFieldHistory(headerHistories, eSender.DataField, "Employee", Text1[0].Text, this);
                }

                eventArgs.Handled = true;
                return;
            }
            // In security mode only F7 reaches the normal handling, after which the combo's
            // security indicator is refreshed.
            if(IsShowingSecurity && eventArgs.KeyCode != Keys.F7)
            {
                eventArgs.Handled = true;
                return;
            }

            // Frm_Cmb_Dwn receives the key code by reference as Number.
            FormManager.Frm_Cmb_Dwn(RteTyp[Array.IndexOf(RteTyp, eventSender)], ref Number);
            if (IsShowingSecurity) { FormManager.UpdateSecurityIndicator(RteTyp[Array.IndexOf(RteTyp, eventSender)]); }
        }

        private void RteTyp_KeyPress(Object eventSender, KeyPressEventArgs eventArgs)
        {
            int KeyAscii = eventArgs.KeyChar;
            // Frm_Cmb_Prs may replace the character. A result of 0 marks the key as handled, and
            // the value is then written back as the typed character.
            FormManager.Frm_Cmb_Prs(ref KeyAscii);
            if (KeyAscii == 0)
            {
                eventArgs.Handled = true;
            }
            eventArgs.KeyChar = Convert.ToChar(KeyAscii);
        }

        /// <summary>
        /// Same mode handling as RteTyp_KeyDown, applied to the ActTyp array.
        /// </summary>
        private void ActTyp_KeyDown(Object eventSender, KeyEventArgs eventArgs)
        {
            // Number=keycode 

            int Number = (int)eventArgs.KeyCode;
            
            if(IsShowingFieldHistory)
            {
                if(((VbxComboBox)eventSender).HasChangeHistory && eventArgs.KeyCode == Keys.F12)
                {
                    var eSender = (VbxComboBox)eventSender;
                    RecordHistory.ShowFieldHistory(headerHistories, eSender.DataField, "Employee", Text1[0].Text, this);
                }

                eventArgs.Handled = true;
                return;
            }
            if (IsShowingSecurity && eventArgs.KeyCode != Keys.F7)
            {
                eventArgs.Handled = true;
                return;
            }

            FormManager.Frm_Cmb_Dwn(ActTyp[Array.IndexOf(ActTyp, eventSender)], ref Number);
            if (IsShowingSecurity) { FormManager.UpdateSecurityIndicator(ActTyp[Array.IndexOf(ActTyp, eventSender)]); }
        }

        /// <summary>
        /// Same character filtering as RteTyp_KeyPress, applied to the ActTyp combos.
        /// </summary>
        private void ActTyp_KeyPress(Object eventSender, KeyPressEventArgs eventArgs)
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
        /// Places the record key box Text1[0] first in tab order and shows it in the data control.
        /// Inserts the user-defined-fields button before the attachments button. Hooks each
        /// ToolStripButton on both strips to this file's click and mouse handlers.
        /// </summary>
        private void ConfigureToolBar()
        {
            Text1[0].TabIndex = 0;
            this.mbToolBar1.ShowDataControl(this.Text1[0]);
            this.mbToolBar1.AddCommandButton(MBToolBar.CommandButton.UserDefinedFields, "btnAttachments", MBToolBar.InsertRelation.InsertBefore, false);

            // Only ToolStripButton items get handlers; other item types on the strips are left
            // unwired.
            foreach (var item in this.mbToolBar1.toolStrip_DataControl.Items)
            {
                if (item is ToolStripButton)
                    ((ToolStripButton)item).Click += Btn_Dta_Click;
            }

            foreach (var item in this.mbToolBar1.toolStrip_CommandButtons.Items)
            {
                if (item is ToolStripButton)
                {
                    ((ToolStripButton)item).Click += Btn_Cmd_Click;
                    ((ToolStripButton)item).MouseEnter += Btn_Cmd_MouseEnter;
                    ((ToolStripButton)item).MouseLeave += Btn_Cmd_MouseLeave;
                }
            }
        }

        /// <summary>
        /// Frm_Nxt_Tab runs on every click. The button Name then selects the matching menu handler,
        /// and an unknown name falls through with no action.
        /// </summary>
        private void Btn_Cmd_Click(Object eventSender, EventArgs eventArgs)
        {
            FormManager.Frm_Nxt_Tab(this);
            if (!skipBtnCmd)
            {
                switch (((ToolStripButton)eventSender).Name)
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

                // On a bolted entry screen, skipBtnCmd is set after the first dispatched command.
                // Later clicks then only run Frm_Nxt_Tab until the flag is cleared.
                if (_udfMan.IsBoltedEntryScreen)
                    skipBtnCmd = true;
            }
        }

        /// <summary>
        /// Moves to another record after settling pending changes. No leaves the current record in
        /// place, and Yes saves but stops if the record still reports changes. Cancel discards
        /// changes and starts a new record before navigating.
        /// </summary>
        void Btn_Dta_Click(Object eventSender, EventArgs eventArgs)
        {
            // One connection serves both the navigation query and Dsp_Rcd, and is disposed when
            // the block ends.
            using (var connection = DatabaseConnection.singleton.Database.CreateConnection())
            {
                Decimal Number = default(Decimal);

                switch (FormManager.Frm_Ext_Msg(IsRecordChanged()))
                {
                    case FormManager.eErrorType.No:
                        return;
                    case FormManager.eErrorType.Yes:
                        Mnu_Save_Click(Mnu_Save, eventArgs);
                        if (IsRecordChanged() != 0)
                        {
                            return;
                        }
                        break;
                    case FormManager.eErrorType.Cancel:
                        Changes = 0;
                        _udfMan.Changes = false;

                        Mnu_New_Click(Mnu_New, eventArgs);
                        break;
                }

                // The data buttons stay disabled while a record is fetched and are re-enabled
                // after the connection closes. The early returns above happen before this, so they
                // leave the buttons enabled.
                ControlEnabled(mbToolBar1.toolStrip_DataControl, false);

                // Previous and Next step from LstRcd, while First and Last ignore it; Lookup
                // passes Text1[0] instead of the connection.
                switch (((ToolStripButton)eventSender).Name)
                {
                    case "btnFirst":
                        Number = DBFunctions.Dbs_Fst_Rcd(connection, ThsFle);
                        break;
                    case "btnPrevious":
                        Number = DBFunctions.Dbs_Prv_Rcd(connection, ThsFle, LstRcd);
                        break;
                    case "btnLookup":
                        Number = DBFunctions.Dbs_Wnd_Rcd(Text1[0], ThsFle);
                        break;
                    case "btnNext":
                        Number = DBFunctions.Dbs_Nxt_Rcd(connection, ThsFle, LstRcd);
                        break;
                    case "btnLast":
                        Number = DBFunctions.Dbs_Lst_Rcd(connection, ThsFle);
                        break;
                }

                // Only a positive record number is displayed. Field history mode, both the menu
                // check and the flag, is switched off before Dsp_Rcd loads the record.
                if (Number > 0)
                {
                    Mnu_ViewFieldHistory.Checked = false;
                    IsShowingFieldHistory = false;
                    Dsp_Rcd(connection, Number);
                }
            }
            ControlEnabled(mbToolBar1.toolStrip_DataControl, true);
            if (!ImportantNotes.Visible)
            {
                FormManager.Frm_Nxt_Tab(this);
            }
        }

        void Btn_Gtx_Click(Object eventSender, EventArgs eventArgs)
        {
            // The button's index in Btn_Gtx picks the grid. Index 1 works on Grid1 with Text2, and
            // index 2 on Grid2 with Text3, except that column 5 calls Grd_LaunchOutlook on that
            // column instead. Other indexes do nothing.
            switch (Array.IndexOf(Btn_Gtx, eventSender))
            {
                case 1:
                    GridManager.Grd_Wnd(Grid1, Text2, ref Changes);
                    return;
                case 2:
                    if (Grid2.Col == 5)
                    {
                        GridManager.Grd_LaunchOutlook(Grid2, 5);
                    }
                    else
                    {
                        GridManager.Grd_Wnd(Grid2, Text3, ref Changes);
                    }
                    return;
            }
        }

        /// <summary>
        /// Acts only when Grid1 is in picklist mode. It imports payded rows into Grid1 and writes
        /// "Yes" into column 2 of as many rows as were added, starting at the row selected before
        /// the import, then restores the cursor.
        /// </summary>
        void Pck_Lst(Connection connection)
        {
            int RowCtr = 0;

            int EndRow = 0;
            int LstCol = 0;
            int LstRow = 0;

            int CurrRow = 0;
            Decimal CurrPos = default(Decimal);

            int StrRow = 0;

            if (Grid1.Picklist)
            {
                GlobalConstants.WndTbl = "payded";
                StrRow = Grid1.Row;
                // CurrRow and EndRow are the last row index before and after the import, so their
                // difference is the number of rows added.
                CurrRow = Grid1.Rows - 1;
                bool includeDepAct = true;
                GridManager.Imp_Lst(connection, Grid1, GlobalConstants.WndTbl, ref Changes, "1,1,3,4", "payded.recnum,payded.clcnme,payded.dftrte,payded.dftmax", 0, 2, CurrPos, includeDepAct);
                LstRow = Grid1.Row;
                LstCol = Grid1.Col;
                EndRow = Grid1.Rows - 1;
                if (EndRow > CurrRow)
                {
                    Grid1.Redraw = false;
                    // Example: StrRow 3, CurrRow 5 and EndRow 7 mean two rows were added. The loop
                    // runs RowCtr from 3 to 7-5+3-1 = 4, marking rows 3 and 4. Redraw is off
                    // during the loop so the grid repaints once.
                    for (RowCtr = StrRow; RowCtr <= EndRow - CurrRow + StrRow - 1; RowCtr++)
                    {
                        Grid1.set_TextMatrix(RowCtr, 2, "Yes");
                    }
                    Grid1.Redraw = true;
                }
                // The row and column captured right after the import are put back before
                // Grt_Mve_Pos is called with Btn_Gtx[1] and Text2.
                Grid1.Row = LstRow;
                Grid1.Col = (short)LstCol;
                GridManager.Grt_Mve_Pos(Btn_Gtx[1], Grid1, Text2);
            }
        }

        void Btn_Sht_Click(Object eventSender, EventArgs eventArgs)
        {
            // Each Btn_Sht button acts on the Text1 box at the same array index, and Changes is
            // passed by reference.
            FormManager.Frm_Sht_Clk(Text1[Array.IndexOf(Btn_Sht, eventSender)], ref Changes);
        }
        /// <summary>
        /// LstFcs is -1 while the pointer is over a command button and 0 after it leaves.
        /// </summary>
        void Btn_Cmd_MouseEnter(Object eventSender, EventArgs eventArgs)
        {
            LstFcs =  -1;
        }
        void Btn_Cmd_MouseLeave(Object eventSender, EventArgs eventArgs)
        {
            LstFcs = 0;
        }
    }
}
