/*
 * Handles the menu commands of a payroll deduction-calculation entry form: delete, exit, find,
 * new, notes, paste, print and recall. Exit, New, Print and Recall first ask
 * FormManager.Frm_Ext_Msg about unsaved changes. A Cancel answer stops the command; a Yes answer
 * runs Mnu_Save_Click and stops if IsRecordChanged still reports changes. Delete checks rights,
 * references and current-year activity, then removes the empqtd rows, the attachments and the
 * payded record in one transaction, and calls Mnu_New_Click to reset the form. Delete keeps the
 * form text in CpyTxt, which Paste later writes back along with custom field values from
 * _copyUDMan.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using NorveTor.SQL;
using NorveTor.SQL.Exceptions;
using ZalriRix.DataAccess;
using ZalriRix.MasterBuilder.CodePort.Controls;
using ZalriRix.MasterBuilder.Data;
using ZalriRix.MasterBuilder.UIManagement;
using ZalriRix.MasterBuilder.UIManagement.SecurityManagement;
using ZalriRix.MasterBuilder.UserMessages;
using ZalriRix.Messaging;
using ZalriRix.StringUtilities;
using ZalriRix.MasterBuilder.Forms.Common;
using Diagnostics = Sage.Diagnostics;

namespace ZalriRix.MasterBuilder.Forms.Payroll
{
	partial class Frm5_3_1 : VbxForm
	{
        public void Mnu_Delete_Click(Object eventSender, EventArgs eventArgs)
        {


            // One connection serves every check and the transaction below, and it is disposed when
            // the handler returns on any path.
            using (var conn = DatabaseConnection.singleton.Database.CreateConnection())
            {

                int Idx = 0;
                int I;
                string Qry;

                // A true result ends the handler before any database work is done.
                if (ZalriRix.MasterBuilder.UserMessages.MessageStrings.Displayed_No_Delete_Right_Message(GlobalConstants.CurUsr, mblnHasFormDeleteRights))
                {
                    return;
                }

                // Only a calculation number that reads as greater than zero goes on; a blank or
                // zero value reaches the message in the else branch.
                if (MBString.Str_Num_Val(Text1[0].Text) > 0)
                {
                    // A calculation whose Combo1[1] value reads as 14 is refused, as its message
                    // states.
                    if (MBString.Str_Num_Val(Combo1[1].Text) == 14.0M)
                    {
                        MBMessageBox.mbMsgBox("Unable to delete calculation with Advance Deduction Tax Type!");
                        return;
                    }

                    // A true result from the reference check in payded stops the delete with no
                    // further prompt here.
                    if (DBFunctions.HasDeleteReferences(conn, MBString.Str_Num_Val(Text1[0].Text).ToString(), "recnum", "payded"))
                    {
                        return;
                    }

                    if (MBMessageBox.mbMsgBox("Reminder: You are about to delete this record." + GlobalConstants.CrtLnf
                     + GlobalConstants.CrtLnf + "Do you want to continue?", MBConstants.vbYesNo + MBConstants.vbQuestion) == MBValueConstants.vbYes)
                    {
                        // Counts this calculation's records whose payrec status is 2, 3 or 4,
                        // because the test is strictly between 1 and 5; a count of 1 or more
                        // blocks the delete.
                        Qry = "Select recnum From tmcddd,payrec,tmcddd Inner Join payrec On tmcddd.recnum = payrec.recnum Where tmcddd.clcnum = " + MBString.Str_Num_Val(Text1[0].Text).ToString() + " And payrec.status > 1 and payrec.status < 5";
                        I = MiddleMan.Dbs_Qry_Cnt(conn, Qry);
                        if (I > 0)
                        {
                            MBMessageBox.mbMsgBox("Unable to delete calculations with activity in the current year!");
                            return;
                        }

                        // The form text is captured before the record is removed, so Paste can
                        // later put it into a new record.
                        CpyTxt = FormManager.Frm_Cpy_Txt(this);

                        try
                        {
                            // All three delete steps share this transaction, so an SQLException in
                            // any of them skips the Commit.
                            using (Transaction trans = conn.BeginTransaction())
                            {
                                // The empqtd rows carrying this clcnum are deleted before the
                                // payded row they point to.
                                Qry = "Select recnum from empqtd where clcnum = " + MBString.Str_Num_Val(Text1[0].Text).ToString();
                                MiddleMan.DeleteRecords(trans, Qry);
                                _dropMan.DeleteAttachments(trans);

                                // Delete this record from the files 
                                Dictionary<string, string> valueQueryInfo = new Dictionary<string, string>();

                                valueQueryInfo.Add("recnum", Text1[0].Text);
                                // Commit is issued only when Dbs_Del_Rcd returns true; otherwise
                                // none of the three steps is committed.
                                if (DBFunctions.Dbs_Del_Rcd(trans, "payded", valueQueryInfo, Idx))
                                    trans.Commit();
                            }
                        }
                        catch (SQLException sqlException)
                        {
                            Diagnostics.Log.Exception(sqlException);
                            ZalriRix.MasterBuilder.UserMessages.MessageStrings.ShowSQLErrorMessage(sqlException.Message);
                            // Returning here skips the reset below, so the record stays on screen
                            // after the error message.
                            return;
                        }

                        // The form is cleared through the New command, which also runs whenever
                        // Dbs_Del_Rcd returned false.
                        Mnu_New_Click(Mnu_New, eventArgs);
                    }
                }
                else
                {
                    MBMessageBox.mbMsgBox("Calculation# needs to be entered first.");
                }
            }
        }


        public void Mnu_Exit_Click(System.Object eventSender, System.EventArgs eventArgs)
        {

            switch (FormManager.Frm_Ext_Msg(IsRecordChanged()))
            {
                case MBValueConstants.vbCancel:
                    return;
                case MBValueConstants.vbYes:
                    Mnu_Save_Click(Mnu_Save, eventArgs);
                    // The form stays open if saving left changes pending, for example when the
                    // save did not complete.
                    if (IsRecordChanged() != 0)
                        return;
                    break;
            }

            // A No answer reaches this line without saving, so unsaved edits are discarded.
            Close();
        }


        public void Mnu_Find_Click(System.Object eventSender, System.EventArgs eventArgs)
        {

            // These globals are set before the Queries form is shown, and FndQry is set back to
            // vbFalse once Frm_Shw_Frm returns.
            GlobalConstants.FndQry = -1;
            GlobalConstants.DlgTxt = "PayDed";
            GlobalConstants.QGrdDrill = 1;
            FormManager.Frm_Shw_Frm(Common.Queries.DefInstance, 1);
            GlobalConstants.FndQry = MBValueConstants.vbFalse;
        }


        public void mnu_Help_Click(System.Object eventSender, System.EventArgs eventArgs)
        {
        }


        public void Mnu_New_Click(System.Object eventSender, System.EventArgs eventArgs)
        {
            int flag = FormManager.Frm_Ext_Msg(IsRecordChanged());

            switch (flag)
            {
                case MBValueConstants.vbCancel:
                    return;
                case MBValueConstants.vbYes:
                    Mnu_Save_Click(Mnu_Save, eventArgs);
                    if (IsRecordChanged() != 0)
                        return;
                    break;
            }

            // Clears the form's controls and its Changes tracking before the enable states are
            // rebuilt below.
            FormManager.Frm_Clr_Frm(this, ref Changes);
            _dropMan.ClearAll();

            // Text1 0 to 11, Check1 0 to 14, Combo1 1 to 5 and Combo1 8 are enabled first; the
            // lines after then switch some back off, so Combo1[2] and Combo1[4] end disabled.
            for (int i = 0; i <= 11; i++)
                Text1[i].Enabled = true;
            for (int i = 0; i <= 14; i++)
                Check1[i].Enabled = true;
            for (int i = 1; i <= 5; i++)
                Combo1[i].Enabled = true;

            Combo1[8].Enabled = true;

            ShowAccountsPanel();

            Combo1[2].Enabled = false;
            Combo1[4].Enabled = false;
            Text1[16].BackColor = (Text1[16].HasSecurity) ? GlobalConstants.BackColorForControlsWithSecurity : this.BackColor;
            Check1[16].Enabled = false;
            Combo1[7].Enabled = false;
            Check1[15].Enabled = false;
            ImportantNotes.Visible = false;
            Label1[3].Enabled = false;
            // No saved record is shown after a reset, so Delete and Cut are turned off while Paste
            // stays available for CpyTxt.
            Mnu_Delete.Enabled = false;
            mbToolBar1.SetCommandButtonEnablement("btnCut", false);
            Mnu_Paste.Enabled = true;
            mbToolBar1.SetCommandButtonEnablement("btnPaste", true);

            //History fields
            headerHistories = new List<FieldChange>();

            Mnu_ViewFieldHistory.Checked = false;
            Mnu_ViewRecordHistory.Enabled = false;
            Mnu_ViewFieldHistory.Enabled = false;
            IsShowingFieldHistory = false;

            // Custom field data is cleared, redrawn and given its defaults, in that order.
            _udfMan.ClearData();
            RefreshCustomFields();
            FormManager.SetUDFDefaults(_udfMan);

            if (_udfMan.IsBoltedEntryScreen)
            {
                ShowCustomFieldsScreen(true, true);
            }

            // reset the field so that the message will be shown if needed
            hasShownSpecialAlabamaSITMessage = false;

            // ExRte and ExMax return to their defaults so no value from the previous record
            // carries over.
            ExRte = default;
            ExMax = default;
            Text1[7].BackColor = (Text1[7].HasSecurity) ? GlobalConstants.BackColorForControlsWithSecurity : this.BackColor;
            Text1[14].BackColor = (Text1[14].HasSecurity) ? GlobalConstants.BackColorForControlsWithSecurity : this.BackColor;
        }

        public void Mnu_Notes_Click(Object eventSender, EventArgs eventArgs)
        {
            // The note text before editing is kept so that DisplayImportantNote can compare it
            // with the edited text.
            string beforeChangeValue = Text1[32].Text;
            FormManager.Frm_Edt_Nte(Text1[32], ref Changes);
            if (!GlobalConstants.HideImportantNotesPopUpOnSave)
                DisplayImportantNote(beforeChangeValue);
            else
                ImportantNotes.Visible = false;
        }


        public void Mnu_Paste_Click(Object eventSender, EventArgs eventArgs)
        {

            // Writes the text saved by Delete or a copy command back into the form and marks it in
            // Changes.
            FormManager.Frm_Pst_Txt(ThsFle, ref Changes, this, CpyTxt);
            // Running the combo leave handlers refreshes whatever depends on them after the paste;
            // Combo1[2] is handled only when it is enabled.
            Combo1_Leave(Combo1[1], eventArgs);
            if (Combo1[2].Enabled)
            {
                Combo1_Leave(Combo1[2], eventArgs);
            }

            // Moves the attachments to the calculation number now shown in Text1[0].
            _dropMan.UpdateParentOwner(MBString.Str_Num_Val(Text1[0].Text), MBString.Str_Num_Val(Text1[0].Text), Text1[0].Text);

            foreach (var inputColumn in _copyUDMan.UDFData)
            {
                // Copied custom field values are matched by TableDotField, and a copied column
                // with no match on this form is skipped.
                UDFObject foundColumn = _udfMan.UDFData.Find(i => i.TableDotField == inputColumn.TableDotField);
                if (foundColumn != null)
                {
                    foundColumn.Value = inputColumn.Value;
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
            switch (FormManager.Frm_Ext_Msg(IsRecordChanged()))
            {
                case MBValueConstants.vbCancel:
                    return;
                case MBValueConstants.vbYes:
                    Mnu_Save_Click(Mnu_Save, eventArgs);
                    if (IsRecordChanged() != 0)
                        return;
                    break;
            }

            // The report menu position is passed through RptMn1 to RptMn3 before ReportPrinting is
            // shown, using this form's Modal value.
            GlobalConstants.RptMn1 = 5;
            GlobalConstants.RptMn2 = 3;
            GlobalConstants.RptMn3 = 1;
            FormManager.Frm_Shw_Frm(ReportPrinting.DefInstance, Convert.ToInt32(Modal));
        }


        public void Mnu_Recall_Click(System.Object eventSender, System.EventArgs eventArgs)
        {
            int flag = FormManager.Frm_Ext_Msg(IsRecordChanged());

            switch (flag)
            {
                case MBValueConstants.vbCancel:
                    return;
                case MBValueConstants.vbYes:
                    Mnu_Save_Click(Mnu_Save, eventArgs);
                    if (IsRecordChanged() != 0)
                        return;
                    break;
            }

            using (var conn = DatabaseConnection.singleton.Database.CreateConnection())
            {
                // Frm_Lst_Rcd updates LstRcd and supplies the record that Dsp_Rcd loads on its own
                // short-lived connection, which is closed before focus moves to the next tab.
                Dsp_Rcd(conn, FormManager.Frm_Lst_Rcd(ref LstRcd, this));
            }

            FormManager.Frm_Nxt_Tab(this);

        }
    }
}
