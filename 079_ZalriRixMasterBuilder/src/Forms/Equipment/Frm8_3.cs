/*
 * Handles the menu, keyboard, drag-and-drop and display events of an equipment entry form whose
 * record lives in the eqpmnt table and is linked to eqpcst, eqprvw, lgtnln and employ rows,
 * attachments and user defined fields. Save runs its checks on one connection and writes the
 * record, attachments and user defined fields in one transaction on a second connection; Delete
 * checks and deletes on a single connection. Shared form state ties the handlers together: Changes
 * marks unsaved edits, which New, Exit, Print and Recall offer to save through Frm_Ext_Msg, and
 * CpyTxt and _copyUDMan carry a copied record from Copy to Paste. The _dropMan and _udfMan
 * managers are re-pointed at the current key before they save or display, and GlobalConstants
 * fields pass parameters to and from the Find, Print and drill-down forms.
 */
using NorveTor.Database;
using NorveTor.SQL;
using NorveTor.SQL.Exceptions;
using ZalriRix.BusinessLogic;
using ZalriRix.DataAccess;
using ZalriRix.DateUtilities;
using ZalriRix.MasterBuilder.CodePort.Controls;
using ZalriRix.MasterBuilder.Data;
using ZalriRix.MasterBuilder.Forms.Common;
using ZalriRix.MasterBuilder.UIManagement;
using ZalriRix.MasterBuilder.UserMessages;
using ZalriRix.Messaging;
using ZalriRix.StringUtilities;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
namespace ZalriRix.MasterBuilder.Forms.Equipment
{
    internal partial class Frm8_3 : VbxForm
    {
        #region Form Event methods

        private void LoanType_KeyPress(System.Object eventSender, KeyPressEventArgs eventArgs)
        {
            // The key is widened to an int so Frm_Cmb_Prs can rewrite it by reference; a result of
            // 0 marks the event handled, and the last line writes the possibly changed value back,
            // so a 0 becomes the '\0' character.
            int KeyAscii = eventArgs.KeyChar;
            ZalriRix.MasterBuilder.UIManagement.FormManager.Frm_Cmb_Prs(ref KeyAscii);
            if (KeyAscii == 0)
            {
                eventArgs.Handled = true;
            }
            eventArgs.KeyChar = Convert.ToChar(KeyAscii);
        }
        public void Mnu_Copy_Click(System.Object eventSender, System.EventArgs eventArgs)
        {
            // Copy snapshots the form text into CpyTxt, which Paste and the post-delete re-entry
            // both depend on.
            CpyTxt = ZalriRix.MasterBuilder.UIManagement.FormManager.Frm_Cpy_Txt(this);

            // Setup/Populate the copy composite.
            _copyUDMan = new UDFManager();

            // Builds a separate list of new UDFObject instances, so a later ClearData or value
            // edit on _udfMan for another record does not change what Paste will apply.
            foreach (UDFObject origUdfColumn in _udfMan.UDFData)
            {
                UDFObject udfCopy = new UDFObject(origUdfColumn.TableDotField, origUdfColumn.DisplayOrder, origUdfColumn.Value, origUdfColumn.IsCheckbox);
                _copyUDMan.UDFData.Add(udfCopy);
            }
        }

        public void Mnu_Count_Click(System.Object eventSender, System.EventArgs eventArgs)
        {
            using (Connection connection = DatabaseConnection.singleton.Database.CreateConnection())
            {
                int Rcd_Cnt = default(int);

                // Counts the rows of the table named by ThsFle; the count covers the whole table,
                // not just the displayed record.
                Rcd_Cnt = ZalriRix.MasterBuilder.Data.DBFunctions.Dbs_Rcd_Cnt(connection, ThsFle);
                ZalriRix.Messaging.MBMessageBox.mbMsgBox(Rcd_Cnt.ToString() + " records found.");
            }
        }

        public void Mnu_Delete_Click(System.Object eventSender, System.EventArgs eventArgs)
        {
            int hldCur = 0;
            string Qry = string.Empty;
            string Fld_Nme = string.Empty;
            string holdqry = string.Empty;
            string eqpnum = string.Empty;
            // Returns at once when the user lacks delete rights; the helper itself shows the
            // message when it returns true.
            if (ZalriRix.MasterBuilder.UserMessages.MessageStrings.Displayed_No_Delete_Right_Message(GlobalConstants.CurUsr, mblnHasFormDeleteRights))
                return;

            if (ZalriRix.MasterBuilder.Data.DBFunctions.Dbs_Cnf_Del())
            {
                using (Connection delconn = DatabaseConnection.singleton.Database.CreateConnection())
                {
                    // Check if this Equipment is being used in LGTNLN
                    eqpnum = MBString.Str_Num_Val(Text1[0].Text).ToString();
                    // Ledger lines block the delete when their account equals any of LgrDed[4],
                    // [5] or [7] and their sub-account equals this equipment number. The checks
                    // run in order (ledger, eqpcst, eqprvw, generic references) and each stops at
                    // the first hit with its own message.
                    holdqry = "Select recnum from lgtnln where (lgtnln.lgract = " + LedgerProps.LgrDed[4].ToString() + " Or lgtnln.lgract = " + LedgerProps.LgrDed[5].ToString() + " Or lgtnln.lgract = " + LedgerProps.LgrDed[7].ToString() + ") And lgtnln.subact = " + eqpnum;
                    if (MiddleMan.Dbs_Qry_Cnt(delconn, holdqry) > 0)
                    {
                        ZalriRix.Messaging.MBMessageBox.mbMsgBox("Unable to delete. Equipment#" + eqpnum + " has ledger activity.");
                        return;
                    }

                    // Check if this Equipment is being used in EqpCst
                    Qry = "Select recnum from eqpcst where actprd > 0 and eqpcst.eqpnum = " + eqpnum;
                    if (MiddleMan.Dbs_Qry_Cnt(delconn, Qry) > 0)
                    {
                        ZalriRix.Messaging.MBMessageBox.mbMsgBox("Unable to delete. Equipment#" + eqpnum + " has cost or revenue records in the current year.");
                        return;
                    }

                    // Check if this Equipment is being used in EqpRvw
                    Qry = "Select recnum from eqprvw where actprd > 0 and eqprvw.eqpnum = " + eqpnum;
                    if (MiddleMan.Dbs_Qry_Cnt(delconn, Qry) > 0)
                    {
                        ZalriRix.Messaging.MBMessageBox.mbMsgBox("Unable to delete. Equipment#" + eqpnum + " has cost or revenue records in the current year.");
                        return;
                    }

                    // Check if this Equipment is being used
                    if (ZalriRix.MasterBuilder.Data.DBFunctions.HasDeleteReferences(delconn, MBString.Str_Num_Val(Text1[0].Text).ToString(), "recnum", ThsFle))
                    {
                        return;
                    }

                    // Captures the form text before the record is removed, so the deleted
                    // equipment can still be pasted into a new record afterwards.
                    CpyTxt = ZalriRix.MasterBuilder.UIManagement.FormManager.Frm_Cpy_Txt(this);

                    try
                    {
                        using (Transaction sqlTransaction = delconn.BeginTransaction())
                        {
                            // clears out the canceled records
                            Qry = "Select recnum from eqpcst where eqpnum = " + eqpnum;
                            // All remaining eqpcst and eqprvw rows for the number are deleted
                            // inside the same transaction as the main record, so they go or stay
                            // together.
                            MiddleMan.DeleteRecords(sqlTransaction, Qry);
                            Qry = "Select recnum from eqprvw where eqpnum = " + eqpnum;
                            MiddleMan.DeleteRecords(sqlTransaction, Qry);
                            _dropMan.DeleteAttachments(sqlTransaction);

                            string snapShotField = "eqpnum";
                            string zeroEnabled = "0";
                            List<Param> whereParamValue = new List<Param>();
                            whereParamValue.Add(new Param(1, eqpnum.ToString(), false, false, false));
                            // Runs the snapshot update on employ rows whose eqpnum matches this
                            // equipment, passing field eqpnum and value "0"; the number goes in as
                            // @Param1 rather than being concatenated.
                            MiddleMan.Dbs_Upd_Qry_ForSnapShot(sqlTransaction, "employ", "WHERE (eqpnum = @Param1)", whereParamValue, snapShotField, zeroEnabled, 0);

                            // Commit is issued only when Dbs_Del_Rcd reports success; otherwise
                            // the using block ends without a Commit call. On success, New clears
                            // the form so the deleted record is no longer shown.
                            if (ZalriRix.MasterBuilder.Data.DBFunctions.Dbs_Del_Rcd(sqlTransaction, ThsFle, eqpnum, "recnum", hldCur))
                            {
                                sqlTransaction.Commit();
                                Mnu_New_Click(this.Mnu_New, eventArgs);
                            }
                        }
                    }
                    catch (SQLException e)
                    {
                        ZalriRix.MasterBuilder.UserMessages.MessageStrings.ShowSQLErrorMessage(e.Message);
                    }
                }
            }
        }

        public void Mnu_Exit_Click(System.Object eventSender, System.EventArgs eventArgs)
        {
            // Frm_Ext_Msg turns the unsaved-change state into a response: 2 abandons the exit, 6
            // saves first and stays open if IsRecordChanged still reports a change (for example a
            // failed validation), and any other value closes without saving.
            switch (ZalriRix.MasterBuilder.UIManagement.FormManager.Frm_Ext_Msg(IsRecordChanged()))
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

            Close();
        }


        public void Mnu_Find_Click(System.Object eventSender, System.EventArgs eventArgs)
        {
            // FndQry is set to -1 only for the duration of the query form call and reset to 0 once
            // Frm_Shw_Frm returns; DlgTxt tells the query form which table to search.
            GlobalConstants.FndQry = -1;
            GlobalConstants.DlgTxt = ThsFle;
            GlobalConstants.QGrdDrill = 1;
            ZalriRix.MasterBuilder.UIManagement.FormManager.Frm_Shw_Frm(ZalriRix.MasterBuilder.Forms.Common.Queries.DefInstance, 1);
            GlobalConstants.FndQry = 0;

        }

        public void mnu_Help_Click(System.Object eventSender, System.EventArgs eventArgs)
        {
        }

        public void Mnu_New_Click(System.Object eventSender, System.EventArgs eventArgs)
        {
            // Same save prompt as Exit: 2 cancels clearing the form, and 6 saves and cancels if
            // changes remain.
            switch (ZalriRix.MasterBuilder.UIManagement.FormManager.Frm_Ext_Msg(IsRecordChanged()))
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

            // Releases the record reservation held for the previously displayed equipment before
            // the form is blanked; clearing lastReservation keeps a second New from releasing it
            // twice.
            if (lastReservation.Length > 0)
            {
                equipmentRecordReservation.Release(lastReservation);
                lastReservation = string.Empty;
            }

            ZalriRix.MasterBuilder.UIManagement.FormManager.Frm_Clr_Frm(this, ref Changes);
            _dropMan.ClearAll();
            ImportantNotes.Visible = false;
            // With no record loaded, Delete, Costs, Revenue and Maintenance are disabled, while
            // Paste and Template stay available for building a new record.
            mbToolBar1.SetCommandButtonEnablement("btnCut", false);
            mbToolBar1.SetCommandButtonEnablement("btnPaste", true);
            Btn_View[2].Enabled = false;
            Btn_View[3].Enabled = false;
            Mnu_Delete.Enabled = false;
            Mnu_Paste.Enabled = true;
            Mnu_Costs.Enabled = false;
            Mnu_Revenue.Enabled = false;
            Mnu_Maint.Enabled = false;
            Mnu_Template.Enabled = true;

            // These are for field security.
            headerHistories = new List<FieldChange>();
            // Field history only applies to a saved record, so the history state is emptied and
            // its menus disabled until a record is displayed again.
            Mnu_ViewFieldHistory.Checked = false;
            Mnu_ViewRecordHistory.Enabled = false;
            Mnu_ViewFieldHistory.Enabled = false;
            IsShowingFieldHistory = false;

            // User defined fields are cleared, redrawn and then given their defaults in that
            // order, so the defaults land on the freshly refreshed controls.
            _udfMan.ClearData();
            RefreshCustomFields();

            FormManager.SetUDFDefaults(_udfMan);

            if (_udfMan.IsBoltedEntryScreen)
            {
                ShowCustomFieldsScreen(true, true);
            }

            Mnu_Inactive.Enabled = false;
            Mnu_Inactive.Checked = false;
        }

        public void Mnu_Notes_Click(System.Object eventSender, System.EventArgs eventArgs)
        {
            // Keeps the note as it was before editing so DisplayImportantNote can tell whether it
            // changed.
            string priorNote = Text1[37].Text;
            ZalriRix.MasterBuilder.UIManagement.FormManager.Frm_Edt_Nte(Text1[37], ref Changes);

            if (!GlobalConstants.HideImportantNotesPopUpOnSave)
            {
                DisplayImportantNote(priorNote);
            }
            else
            {
                ImportantNotes.Visible = false;
            }
        }

        public void Mnu_Paste_Click(System.Object eventSender, System.EventArgs eventArgs)
        {
            // Frm_Pst_Txt fills the controls from the CpyTxt snapshot. The fields blanked next are
            // left empty so those values are not carried over from the source record.
            ZalriRix.MasterBuilder.UIManagement.FormManager.Frm_Pst_Txt(ThsFle, ref Changes, this, CpyTxt);
            Text1[17].Text = "";
            Text1[18].Text = "";
            Text1[19].Text = "";
            Text1[21].Text = "";
            Text1[23].Text = "";
            Text1[25].Text = "";
            Text1[40].Text = "";

            // Drag and Drop
            _dropMan.UpdateParentOwner(MBString.Str_Num_Val(Text1[0].Text), MBString.Str_Num_Val(Text1[0].Text), Text1[0].Text);

            // User Defined Fields
            foreach (UDFObject udfColumn in _copyUDMan.UDFData)
            {
                // Values are matched by TableDotField; copied fields that the current manager
                // doesn't define are skipped, and fields missing from the copy keep their current
                // value.
                UDFObject udfObject = _udfMan.UDFData.Find(i => i.TableDotField == udfColumn.TableDotField);
                if (udfObject != null)
                {
                    udfObject.Value = udfColumn.Value;
                }
            }
            _udfMan.UpdateParentRecord(MBString.Str_Num_Val(Text1[0].Text));
            if (_udfMan.IsBoltedEntryScreen && _udfMan.UDFData.Count > 0)
            {
                ShowCustomFieldsScreen(true, false);
            }
        }

        public void Mnu_Print_Click(System.Object eventSender, System.EventArgs eventArgs)
        {
            // Same save prompt as Exit, so the printed report reflects saved data.
            switch (ZalriRix.MasterBuilder.UIManagement.FormManager.Frm_Ext_Msg(IsRecordChanged()))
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

            // A disabled key field means a record is displayed, so the report is limited to that
            // recnum, e.g. "eqpmnt.recnum,125"; otherwise PrtRecNum is left as it was.
            if (Text1[0].Enabled == false)
            {
                GlobalConstants.PrtRecNum = "eqpmnt.recnum," + Text1[0].Text;
            }
            // RptMn1, RptMn2 and RptMn3 select the report menu entry the printing form opens on.
            GlobalConstants.RptMn1 = 8;
            GlobalConstants.RptMn2 = 3;
            GlobalConstants.RptMn3 = 0;
            ZalriRix.MasterBuilder.UIManagement.FormManager.Frm_Shw_Frm(ZalriRix.MasterBuilder.Forms.Common.ReportPrinting.DefInstance, Convert.ToInt32(Modal));
        }

        public void Mnu_Recall_Click(System.Object eventSender, System.EventArgs eventArgs)
        {
            // Same save prompt as Exit before another record replaces the current one.
            int RspSts = ZalriRix.MasterBuilder.UIManagement.FormManager.Frm_Ext_Msg(IsRecordChanged());
            switch (RspSts)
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

            using (Connection connection = DatabaseConnection.singleton.Database.CreateConnection())
            {
                // Frm_Lst_Rcd works out which record to recall from LstRcd and passes its key to
                // Dsp_Rcd on this connection.
                Dsp_Rcd(connection, ZalriRix.MasterBuilder.UIManagement.FormManager.Frm_Lst_Rcd(ref LstRcd, this));
            }
            ZalriRix.MasterBuilder.UIManagement.FormManager.Frm_Nxt_Tab(this);
        }

        public void Mnu_Save_Click(System.Object eventSender, System.EventArgs eventArgs)
        {
            using (Connection connection = DatabaseConnection.singleton.Database.CreateConnection())
            {
                decimal RcdCnt = 0;
                string whereClause = String.Empty;

                decimal KeyNum = 0;

                // Sec_Msg returns true when the user may not save this form, and the save stops.
                if (ZalriRix.MasterBuilder.UserMessages.MessageStrings.Sec_Msg(GlobalConstants.CurUsr, FrmSave))
                {
                    return;
                }

                KeyNum = MBString.Str_Num_Val(Text1[0].Text);

                // Frm_Vfy_Txt validates the main controls for this key and returns 0 on failure.
                if (ZalriRix.MasterBuilder.UIManagement.FormManager.Frm_Vfy_Txt(this, KeyNum) == 0)
                {
                    return;
                }

                string udfFieldMissingRequired = string.Empty;

                // Fill updated user defined fields object
                if (_udfMan.UDFData.Count == 0)
                {
                    _udfMan.Populate(ThsFle, MBString.Str_Num_Val(Text1[0].Text));
                }

                if (_udfMan.UDFData.Count > 0)
                {
                    // When the custom fields screen is open its controls are validated directly
                    // and focus returns to this form; otherwise the values held in _udfMan are
                    // checked and the custom fields screen is opened to correct them.
                    if (customFields != null && customFields.Visible)
                    {
                        customFields.Focus();
                        if (FormManager.Frm_Vfy_Txt(customFields, KeyNum) == 0)
                        {
                            return;
                        }
                        this.Focus();
                    }
                    else if (!FormManager.IsValidCustomFieldEntries(_udfMan))
                    {
                        UserDefinedFields.DefInstance.HasInvalidEntry = true;
                        ShowCustomFieldsScreen(false, true);
                        return;
                    }
                }

                // Check to make sure we have all of the required fields for the User Defined Fields
                if (!FormManager.HasUDFRequiredFields(_udfMan, KeyNum, out udfFieldMissingRequired))
                {
                    if (_udfMan.IsBoltedEntryScreen && customFields != null && customFields.Visible)
                    {
                        customFields.MissingTableDotField = udfFieldMissingRequired;
                        customFields.Focus();
                        customFields.SetFocusToMissingRequiredField();
                    }
                    else
                    {
                        UserDefinedFields.DefInstance.MissingTableDotField = udfFieldMissingRequired;
                        ShowCustomFieldsScreen(false, true);
                    }
                    return;
                }

                // The account checks run in order on the values in Text1[38] and Text1[39], then
                // the depreciation account, and each stops the save on its first failure.
                if (!VerifiedNoSubaccountForPostingAccount(connection, 38))
                {
                    return;
                }
                if (!VerifiedNoSubaccountForPostingAccount(connection, 39))
                {
                    return;
                }
                if (IsInvalidDepreciationAccount(connection))
                {
                    return;
                }

                // Department rules apply only when Text1[14] holds no department (numeric value
                // 0): if either account requires a department, the save stops and focus moves to
                // Text1[14].
                if (MBString.Str_Num_Val(Text1[14].Text) == 0m)
                {
                    if (AccountRequiresDepartment(connection, MBString.Str_Num_Val(Text1[38].Text)))
                    {
                        MBMessageBox.mbMsgBox("Unable to save. Posting account " + Text1[38].Text + " requires Department entry.");
                        FormManager.Frm_Set_Fcs(Text1[14]);
                        return;
                    }
                    if (AccountRequiresDepartment(connection, MBString.Str_Num_Val(Text1[39].Text)))
                    {
                        MBMessageBox.mbMsgBox("Unable to save. Posting account " + Text1[39].Text + " requires Department entry.");
                        FormManager.Frm_Set_Fcs(Text1[14]);
                        return;
                    }
                }

                // Set the Modified Date and User
                Text1[33].Text = MBDate.CurDte();
                Text1[24].Text = GlobalConstants.CurUsr;

                using (Connection delconn = DatabaseConnection.singleton.Database.CreateConnection())
                {
                    try
                    {
                        using (Transaction sqlTransaction = delconn.BeginTransaction())
                        {
                            string snapShotQuery = string.Empty;
                            // Dbs_Sav_Frm returns the saved record's key, or 0 on failure, in
                            // which case the method returns before Commit. It also returns the
                            // snapshot query that the user defined field save reuses.
                            KeyNum = ZalriRix.MasterBuilder.Data.DBFunctions.Dbs_Sav_Frm(sqlTransaction, ref LstRcd, ThsFle, this, whereClause, out snapShotQuery);
                            if (KeyNum == 0m)
                            {
                                return;
                            }

                            // The attachments and user defined fields are re-parented to the
                            // returned key, which matters for a new record whose key is only known
                            // after the save; they are written in the same transaction so they
                            // commit together with the record.
                            _dropMan.UpdateAttachments(KeyNum, KeyNum);
                            _dropMan.Save(sqlTransaction);

                            _udfMan.UpdateParentRecord(KeyNum);
                            _udfMan.Save(sqlTransaction, snapShotQuery);

                            sqlTransaction.Commit();
                        }
                    }
                    catch (SQLException e)
                    {
                        // On an SQL error the method returns before Changes is reset, so the form
                        // still counts as changed.
                        ZalriRix.MasterBuilder.UserMessages.MessageStrings.ShowSQLErrorMessage(e.Message);
                        return;
                    }
                }

                if (GlobalConstants.AssNew == -1)
                {
                    ZalriRix.MasterBuilder.Data.DBFunctions.Dbs_Sav_Frm_AssNewMsg(KeyNum);
                }
                // Clearing Changes here lets the following New run without prompting to save
                // again.
                Changes = 0;
                // When SavBtn is nonzero the save was started by the caller's own save flow, so
                // the form stays on the record and only signals success through SavSuc. Otherwise
                // the form is cleared, and when it was opened as a drill-down (OnlFrm set) it
                // returns the new key in DlgTxt and closes.
                if (SavBtn != 0)
                {
                    SavSuc = -1;
                }
                else
                {
                    Mnu_New_Click(Mnu_New, eventArgs);
                    if (OnlFrm != 0)
                    {
                        GlobalConstants.DlgTxt = KeyNum.ToString();
                        Mnu_Exit_Click(Mnu_Exit, eventArgs);
                    }
                }
            }
        }

        private void Text1_Enter(System.Object eventSender, System.EventArgs eventArgs)
        {
            // The control's position in the Text1 array selects the tab that holds it, e.g.
            // entering Text1[38] switches SSTab1 to page 1, so a field reached by tabbing or by
            // code is always visible.
            int Index = System.Array.IndexOf(Text1, eventSender);

            switch (Index)
            {
                case 2:
                case 3:
                case 4:
                case 8:
                case 15:
                case 16:
                case 26:
                case 27:
                case 28:
                case 32:
                case 36:
                    if (SSTab1.SelectedIndex != 0)
                    {
                        SSTab1.SelectedIndex = 0;
                    }
                    break;

                case 5:
                case 6:
                case 11:
                case 12:
                case 13:
                case 14:
                case 17:
                case 18:
                case 19:
                case 21:
                case 23:
                case 25:
                case 35:
                case 38:
                case 39:
                case 40:
                    if (SSTab1.SelectedIndex != 1)
                    {
                        SSTab1.SelectedIndex = 1;
                    }
                    break;

                case 51:
                case 52:
                case 53:
                case 54:
                case 55:
                case 56:
                case 57:
                case 58:
                case 59:
                case 60:
                case 61:
                case 62:
                case 64:
                case 65:
                case 66:
                case 67:
                case 68:
                case 71:
                case 72:
                case 74:
                    if (SSTab1.SelectedIndex != 2)
                    {
                        SSTab1.SelectedIndex = 2;
                    }
                    break;

                case 9:
                case 10:
                case 20:
                case 22:
                case 29:
                case 30:
                case 31:
                case 42:
                case 43:
                case 44:
                case 45:
                case 46:
                case 47:
                case 48:
                case 49:
                case 50:
                    if (SSTab1.SelectedIndex != 3)
                    {
                        SSTab1.SelectedIndex = 3;
                    }
                    break;
            }

            // Defaults are filled only for an editable field (window background) when
            // Frm_Lst_Rcd_Ext on the key field returns false.
            if (Text1[Index].BackColor == SystemColors.Window && !ZalriRix.MasterBuilder.UIManagement.FormManager.Frm_Lst_Rcd_Ext(Text1[0]))
            {
                switch (System.Array.IndexOf(Text1, eventSender))
                {
                    case 32:
                        // An empty Text1[32] is copied from Text1[16] and Text1[26] from
                        // Text1[36]; Text1[29], [30] and [31] take the operated, standby and idle
                        // label values. Changes is set only when the copied text is not blank.
                        if (Text1[32].Text == "")
                        {
                            Text1[32].Text = Text1[16].Text;
                            if (Text1[32].Text.Trim() != "")
                            {
                                Changes = -1;
                            }
                        }
                        break;
                    case 26:
                        if (Text1[26].Text == "")
                        {
                            Text1[26].Text = Text1[36].Text;
                            if (Text1[26].Text.Trim() != "")
                            {
                                Changes = -1;
                            }
                        }
                        break;
                    case 29:
                        if (Text1[29].Text == "" && lbl_Oper.Text != "")
                        {
                            Text1[29].Text = lbl_Oper.Text;
                            if (Text1[29].Text.Trim() != "")
                            {
                                Changes = -1;
                            }
                        }
                        break;
                    case 30:
                        if (Text1[30].Text == "" && lbl_Stdby.Text != "")
                        {
                            Text1[30].Text = lbl_Stdby.Text;
                            if (Text1[30].Text.Trim() != "")
                            {
                                Changes = -1;
                            }
                        }
                        break;
                    case 31:
                        if (Text1[31].Text == "" && lbl_Idle.Text != "")
                        {
                            Text1[31].Text = lbl_Idle.Text;
                            if (Text1[31].Text.Trim() != "")
                            {
                                Changes = -1;
                            }
                        }
                        break;
                }
            }
            // Frm_Txt_Gfc then runs its own focus handling for the field and can update Changes.
            LstFcs = 0;
            ZalriRix.MasterBuilder.UIManagement.FormManager.Frm_Txt_Gfc(ref Changes, Text1[System.Array.IndexOf(Text1, eventSender)]);

        }
        private void Text1_KeyDown(System.Object eventSender, KeyEventArgs eventArgs)
        {
            int KeyCode = (int)eventArgs.KeyCode;
            // Modifier keys sit in the upper 16 bits of KeyData, so dividing by 0x10000 yields
            // them as a small number; e.g. Ctrl+Shift+A is 0x30041, giving 3.
            int Shift = (int)eventArgs.KeyData / 0x10000;

            VbxTextBox textbox;
            // In field history mode every key is swallowed so no edit can happen; only F12 on a
            // field with history opens that field's change list.
            if (IsShowingFieldHistory)
            {
                // Show the field history when F12 is pressed on a field that has history.
                if (((VbxTextBox)eventSender).HasChangeHistory && eventArgs.KeyCode == Keys.F12)
                {
                    textbox = (VbxTextBox)eventSender;
                    ZalriRix.MasterBuilder.UIManagement.RecordHistory.ShowFieldHistory(headerHistories, textbox.DataField, "Equipment", Text1[0].Text, this);
                }
                eventArgs.Handled = true;
                return;
            }

            // In security mode every key except F7 is swallowed before normal key processing.
            if (IsShowingSecurity)
                if (eventArgs.KeyCode != Keys.F7)
                {
                    eventArgs.Handled = true;
                    return;
                }

            LstFcs = 0;
            ZalriRix.MasterBuilder.UIManagement.FormManager.Frm_Key_Dwn(Text1[System.Array.IndexOf(Text1, eventSender)], KeyCode, Shift, ref Changes);

            // After Frm_Key_Dwn, the field's security indicator is refreshed so it reflects the
            // key just handled.
            if (IsShowingSecurity)
                ZalriRix.MasterBuilder.UIManagement.FormManager.UpdateSecurityIndicator(Text1[System.Array.IndexOf(Text1, eventSender)]);

            // Enter (key code 13) on Text1[13] lets pending messages run, then switches tabs and
            // moves focus to Text1[51].
            if (KeyCode == 13)
            {
                if (System.Array.IndexOf(Text1, eventSender) == 13)
                {
                    Application.DoEvents();
                    SSTab1.SelectedIndex = 1;
                    ZalriRix.MasterBuilder.UIManagement.FormManager.Frm_Set_Fcs(Text1[51]);
                }
            }


        }
        private void Text1_KeyPress(System.Object eventSender, KeyPressEventArgs eventArgs)
        {
            int KeyAscii = eventArgs.KeyChar;

            // Frm_Txt_Lng may rewrite or cancel the character and update Changes; a 0 result marks
            // the event handled, as in LoanType_KeyPress.
            ZalriRix.MasterBuilder.UIManagement.FormManager.Frm_Txt_Lng(ref Changes, ref KeyAscii, Text1[System.Array.IndexOf(Text1, eventSender)]);
            if (KeyAscii == 0)
            {
                eventArgs.Handled = true;
            }
            eventArgs.KeyChar = Convert.ToChar(KeyAscii);
        }

        #endregion
        private void Frm8_3_Shown(object sender, EventArgs e)
        {
            // Since this code is in the Shown event, the ControlBox, MinimizeBox, and MaximizeBox properties will be set at this time.
            // Due to this reason, all of the dynamic controls adjustment are also included.
            this.Text = ZalriRix.MasterBuilder.UIManagement.FormManager.GetDynamicWindowTitle(formBasicCaption, this.Width, this.Font, this.ControlBox, this.MinimizeBox, this.MaximizeBox);

            // The custom fields screen needs to know whether this form is maximized before it is
            // shown.
            _udfMan.IsParentMaximized = (WindowState == FormWindowState.Maximized);

            if (_udfMan.IsBoltedEntryScreen && _udfMan.UDFData.Count > 0)
            {
                ShowCustomFieldsScreen(true, true);
            }

            // Sets up the template menu for this form under the "M8M3" key.
            FormManager.Frm_Tmp_Mnu(this, "M8M3");

            ZalriRix.MasterBuilder.UIManagement.FormManager.Frm_Set_Fcs(Text1[0]);

            // A positive DlgDrl is a record key passed by a calling form: it is displayed, DlgDrl
            // is cleared so it isn't reused, and OnlFrm is set so Save closes the form. "-2" sets
            // the same mode without loading a record.
            if (MBString.Str_Num_Val(GlobalConstants.DlgDrl) > 0m)
            {
                using (Connection connection = DatabaseConnection.singleton.Database.CreateConnection())
                {
                    Dsp_Rcd(connection, MBString.Str_Num_Val(GlobalConstants.DlgDrl));
                }
                GlobalConstants.DlgDrl = "";
                OnlFrm = -1;
            }
            else if (GlobalConstants.DlgDrl == "-2")
            {
                OnlFrm = -1;
            }

            // Populate runs after any drill-down record is displayed, so attachments load for the
            // key now in Text1[0].
            _dropMan.Populate("eqpmnt", MBString.Str_Num_Val(Text1[0].Text), ThsFle, MBString.Str_Num_Val(Text1[0].Text), Text1[0].Text, "");
        }

        // Drag & Drop=========================
        private void Frm8_3_DragDrop(object sender, System.Windows.Forms.DragEventArgs e)
        {
            // Only a successful store shows the attachment button and marks the record changed, so
            // the new files are offered for saving.
            if (_dropMan.StoreFiles(e))
            {
                FormManager.Frm_Load_Attachment_Button(true, this);
                Changes = -1;
            }
        }

        private void Frm8_3_DragEnter(object sender, System.Windows.Forms.DragEventArgs e)
        {
            _dropMan.SetEffect(ref e);
        }


        private void Mnu_Attachments_Click(object sender, EventArgs e)
        {
            bool hasAttachmentsLeft = false;

            // The drop manager is re-pointed at the current key before the dialog opens, since a
            // new record's key can differ from the one it was populated with.
            _dropMan.UpdateParentOwner(MBString.Str_Num_Val(Text1[0].Text), MBString.Str_Num_Val(Text1[0].Text), Text1[0].Text);
            Attachments.DefInstance.SetDropManager(_dropMan);
            FormManager.Frm_Shw_Frm(Attachments.DefInstance, 1);
            // Changes made in the attachments dialog mark the record changed; the button stays
            // shown only while undeleted attachments remain.
            if (_dropMan.Changes) { Changes = -1; }
            if (_dropMan.HasUndeletedItems())
            {
                hasAttachmentsLeft = true;
            }

            FormManager.Frm_Load_Attachment_Button(hasAttachmentsLeft, this);
        }

        private void Frm8_3_KeyDown(object sender, KeyEventArgs eventArgs)
        {
            // Space is offered to BlockKeyEntry first; other keys, and Space when it isn't
            // blocked, go to the toolbar hot key processor.
            if (eventArgs.KeyCode == Keys.Space)
                eventArgs.Handled = BlockKeyEntry(sender, (ushort)eventArgs.KeyCode, false);

            if (!eventArgs.Handled)
                FormManager.DataControlHotKeyProcessor(this, mbToolBar1, eventArgs, ref isDisplayingRecord);
        }

        private void Mnu_UserDefinedFields_Click(object sender, EventArgs e)
        {
            ShowCustomFieldsScreen(false, true);
        }

        private void Mnu_Inactive_Click(object sender, EventArgs e)
        {
            // The check mark is flipped first and then written as 1 or 0 to eqpmnt.inactv for the
            // displayed recnum in its own transaction, outside the normal save.
            Mnu_Inactive.Checked = !Mnu_Inactive.Checked;
            using (Connection connection = DatabaseConnection.singleton.Database.CreateConnection())
            {
                try
                {
                    using (Transaction sqlTransaction = connection.BeginTransaction())
                    {
                        int inactv = 0;
                        if (Mnu_Inactive.Checked)
                        {
                            inactv = 1;
                        }
                        MiddleMan.IsUpdatedField(sqlTransaction, "eqpmnt", "inactv", inactv.ToString(), Text1[0].Text, "recnum", false);
                        sqlTransaction.Commit();
                        // The status text in Text1[75] changes only after Commit has returned.
                        if (Mnu_Inactive.Checked)
                        {
                            Text1[75].Text = "Inactive";
                        }
                        else
                        {
                            Text1[75].Text = string.Empty;
                        }
                    }
                }
                catch (SQLException ex)
                {
                    ZalriRix.MasterBuilder.UserMessages.MessageStrings.ShowSQLErrorMessage(ex.Message);
                }
            }
        }
    }
}
