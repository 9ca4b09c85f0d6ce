/*
 * Drives the record lifecycle of an application screen: starting a blank record, saving, printing,
 * recalling, closing one application into the next, and reacting to focus and keystrokes in the
 * header boxes. Most menu actions first ask about unsaved work through FormManager.Frm_Ext_Msg,
 * save through Mnu_Save_Click when the user answers Yes, and then check IsRecordChanged again to
 * learn whether that save went through. Mnu_Save_Click checks its inputs in a fixed order and then
 * writes the header, grid lines, attachments and custom fields in one transaction. Shared fields
 * connect the handlers: Changes (-1 when edited), the grid snapshots GrdCmp and GrdCmp2, the
 * recalculation flag LstClc, LstRcd, and lastNewRecordNumber, which a caller reads after saving a
 * new record.
 */
using Microsoft.VisualBasic;
namespace ZalriRix.MasterBuilder.Forms.AR
{
    using ZalriRix.MasterBuilder;
    using ZalriRix.MasterBuilder.CodePort.Controls;
    using ZalriRix.MasterBuilder.Data;
    using ZalriRix.MasterBuilder.UIManagement;
    using ZalriRix.MasterBuilder.UserMessages;
    using ZalriRix.DataAccess;
    using ZalriRix.Messaging;
    using ZalriRix.StringUtilities;
    using System;
    using System.Collections.Generic;
    using System.Drawing;
    using System.Reflection;
    using System.Windows.Forms;
    using NorveTor.SQL.Exceptions;

    internal partial class Frm3_8 : VbxForm
    {
        /// <summary>
        /// Resets the screen to an empty record in the Open state, after letting the user save,
        /// discard or cancel any pending edits.
        /// </summary>
        private void New_Rcd()
        {

            // Cancel leaves the current record alone. Yes saves first, and any other answer drops
            // through and discards the edits.
            switch (FormManager.Frm_Ext_Msg(IsRecordChanged()))
            {
                case (int)MsgBoxResult.Cancel:
                    return;
                case (int)MsgBoxResult.Yes:
                    Mnu_Save_Click(Mnu_Save, new EventArgs());
                    // Mnu_Save_Click returns early when a check fails and leaves the record marked
                    // as changed, so a non-zero value here means the save did not happen and the
                    // clear must not run.
                    if (IsRecordChanged() != 0)
                    {
                        return;
                    }
                    break;
            }

            // Repainting is turned off while the form and grid are cleared, then turned back on.
            Grid1.Redraw = false;
            FormManager.Frm_Clr_Frm(this, ref Changes);
            _dropMan.ClearAll();

            GridManager.Grd_Clr_New(Btn_Gtx[1], Grid1);
            Grid1.Redraw = true;

            Text1[8].Text = "1 - Open";

            ImportantNotes.Visible = false;

            Btn_View[1].Enabled = false;
            Btn_View[2].Enabled = false;

            // A new record can be saved and calculated but not submitted, rolled into a next
            // request, or voided, because none of those apply until a saved record exists.
            mbToolBar1.SetCommandButtonEnablement("btnSave", true);
            mbToolBar1.SetCommandButtonEnablement("btnCut", false);
            mbToolBar1.SetCommandButtonEnablement("btnCalculate", true);

            Mnu_Save.Enabled = true;
            Mnu_Calculate.Enabled = true;
            Mnu_UpdChngOrd.Enabled = true;
            Mnu_UpdCst.Enabled = true;
            Mnu_UpdTtl.Enabled = true;
            Mnu_Round.Enabled = true;
            Mnu_Submit.Enabled = false;
            Mnu_UpdNxtReq.Enabled = false;
            Mnu_Void.Enabled = false;
            Mnu_Budget.Enabled = true;
            Mnu_Proposal.Enabled = true;
            Mnu_Template.Enabled = true;

            // Empty snapshots and LstClc = 0 mean no calculation has been recorded for this
            // record, so the save-time recalculation check compares the grid against an empty
            // baseline.
            GrdCmp = "";
            GrdCmp2 = "";
            LstClc = 0;
            headerHistories = new List<FieldChange>();
            Mnu_ViewFieldHistory.Checked = false;
            Mnu_ViewRecordHistory.Enabled = false;
            Mnu_ViewFieldHistory.Enabled = false;
            sortedEditableGridWithLineNum = false;
            IsShowingFieldHistory = false;

            // Custom-field data is cleared and defaults reapplied. When the custom fields are part
            // of the entry screen, that panel is opened straight away.
            _udfMan.ClearData();
            RefreshCustomFields();
            FormManager.SetUDFDefaults(_udfMan);
            if (_udfMan.IsBoltedEntryScreen)
            {
                ShowCustomFieldsScreen(true, true);
            }


            // Only these grid columns accept edits on a new record.
            GridManager.Grd_Set_Edt(this.Grid1, "lonlin.cstcde,lonlin.cdenme,lonlin.vndnum,lonlin.schamt,lonlin.chgord,lonlin.curbll,lonlin.pctcmp,lonlin.usrdf1,lonlin.ntetxt");
            // When the Frm6_12 form is open, its job number is carried into this record's job box.
            if (FormManager.Frm_Is_Opn("Frm6_12"))
            {
                Text1[1].Text = ZalriRix.MasterBuilder.Forms.ProjectManagement.Frm6_12.DefInstance.Text1[1].Text;
            }

            // Reset last so the defaults written above are not counted as user edits.
            Changes = 0;
            _udfMan.Changes = false;

        }

        /// <summary>
        /// Opens the note editor on the notes box. The note text from before the edit is passed to
        /// DisplayImportantNote unless a global setting hides that popup, and in that case the
        /// notes panel is hidden instead.
        /// </summary>
        public void Mnu_Notes_Click(Object eventSender, EventArgs eventArgs)
        {
            {
                string CurNte = Text1[33].Text;

                FormManager.Frm_Edt_Nte(Text1[33], ref Changes);

                if (!GlobalConstants.HideImportantNotesPopUpOnSave)
                    DisplayImportantNote(CurNte);
                else
                    ImportantNotes.Visible = false;
            }
        }

        /// <summary>
        /// Prints the current record through the shared report form, saving first if the user
        /// chooses to.
        /// </summary>
        public void Mnu_Print_Click(Object eventSender, EventArgs eventArgs)
        {
            // The record number is read before any save, because Mnu_Save_Click ends by calling
            // Mnu_New_Click.
            string recText = Text1[0].Text;

            switch (FormManager.Frm_Ext_Msg(IsRecordChanged()))
            {
                case (int)MsgBoxResult.Cancel:
                    return;
                case (int)MsgBoxResult.Yes:
                    Mnu_Save_Click(Mnu_Save, eventArgs);
                    if (IsRecordChanged() != 0)
                    {
                        return;
                    }
                    // A new record has no number on screen (value 0), so the number assigned by
                    // the save, kept in lastNewRecordNumber, is used instead.
                    if (MBString.Str_Num_Val(recText) == 0) { recText = lastNewRecordNumber.ToString(); }
                    break;
            }

            // The report form reads the record selector as table.field, a comma, and the value,
            // for example "lonfrm.recnum,57".
            GlobalConstants.PrtRecNum = "lonfrm.recnum," + recText;

            GlobalConstants.RptMn1 = 3;
            GlobalConstants.RptMn2 = 8;
            GlobalConstants.RptMn3 = 0;
            FormManager.Frm_Shw_Frm(ZalriRix.MasterBuilder.Forms.Common.ReportPrinting.DefInstance, Convert.ToInt32(Modal));

        }

        /// <summary>
        /// Reloads the record identified by LstRcd, after the same save/discard/cancel prompt, and
        /// moves focus to the next tab stop.
        /// </summary>
        public void Mnu_Recall_Click(Object eventSender, EventArgs eventArgs)
        {

            using (var conn = ZalriRix.DataAccess.DatabaseConnection.singleton.Database.CreateConnection())
            {
                switch (FormManager.Frm_Ext_Msg(IsRecordChanged()))
                {
                    case (int)MsgBoxResult.Cancel:
                        return;
                    case (int)MsgBoxResult.Yes:
                        Mnu_Save_Click(Mnu_Save, eventArgs);
                        if (IsRecordChanged() != 0)
                        {
                            return;
                        }
                        break;
                }

                // Frm_Lst_Rcd receives LstRcd by reference and supplies the record number that
                // Dsp_Rcd loads on the open connection.
                Dsp_Rcd(conn, FormManager.Frm_Lst_Rcd(ref LstRcd, this));
                FormManager.Frm_Nxt_Tab(this);
            }

        }

        /// <summary>
        /// Checks and saves the current record. Each failed check shows a message and returns with
        /// the change flags left set. A successful save commits the header, lines, attachments and
        /// custom fields together, clears the flags, starts a new record, and records the new
        /// number when the record had none.
        /// </summary>
        public void Mnu_Save_Click(Object eventSender, EventArgs eventArgs)
        {

            decimal lLonApp = 0;
            decimal LonFrmrecnum = 0;
            string SbdLst = string.Empty;

            int NumRtn = 0;
            string Stmt = String.Empty;

            decimal LonFrm_recnum = 0;
            string GrdCmpCur = string.Empty;
            string GrdCmpNew = string.Empty;

            // Cleared on entry so a caller can only read a number that this call produced.
            lastNewRecordNumber = 0;

            // Stops here when the user lacks save rights for this screen.
            if (MessageStrings.Sec_Msg(GlobalConstants.CurUsr, FrmSave)) { return; }

            if (IsRecordChanged() != 0)
            {
                using (var conn = ZalriRix.DataAccess.DatabaseConnection.singleton.Database.CreateConnection())
                {
                    // Changed 7/3/2013 for DT258419 - recnum 0 on lonfrm - for new records
                    if (MBString.Str_Num_Val(MiddleMan.GetField(conn, "lonfrm", "status", MBString.Str_Num_Val(Text1[0].Text).ToString(), "recnum")) > 2)
                    {
                        // Any stored status above 2 (Submitted) blocks the save. The change flags
                        // are cleared so later prompts do not keep offering to save a record that
                        // cannot be saved. For a new record the lookup uses recnum 0.
                        MBMessageBox.mbMsgBox("Unable to save applications with Closed or Void status!");
                        Changes = 0;
                        _udfMan.Changes = false;
                        return;
                    }

                    // Prevent user from being able to create > 1 record for 1 job/phase
                    if (MBString.Str_Num_Val(Text1[0].Text) == 0)
                    {
                        // Counts records for the same job and phase that are not status 5 (Void).
                        // For example, job 1001 and phase 2 give "...where jobnum = 1001 and
                        // phsnum = 2 and status <> 5", and any hit blocks the insert.
                        Stmt = "Select recnum from lonfrm where jobnum = " + MBString.Str_Num_Val(Text1[1].Text) + " and phsnum = " + MBString.Str_Num_Val(Text1[30].Text) + " and status <> 5";
                        NumRtn = MiddleMan.Dbs_Qry_Cnt(conn, Stmt);
                        if (NumRtn > 0)
                        {
                            MBMessageBox.mbMsgBox("Unable to create new record. Records already exist for this job/phase.");
                            return;
                        }
                    }

                    // Publishes the job number globally before the field checks run.
                    GlobalConstants.JobAct = MBString.Str_Num_Val(Text1[1].Text).ToString();

                    lLonApp = MBString.Str_Num_Val(Text1[0].Text);

                    // A zero result from Frm_Vfy_Txt means a header field failed the check.
                    if (FormManager.Frm_Vfy_Txt(this, lLonApp) == 0)
                    {
                        return;
                    }

                    // The grid is captured before validation so it can be compared with GrdCmp in
                    // the submitted-record prompt further down.
                    GrdCmpNew = GridManager.Grd_Get(Grid1, 1, 0, 1, 0);

                    if (DBFunctions.Dbs_Grd_Vld(Grid1, 0) != 0)
                    {
                        return;
                    }

                    string missingUDF = string.Empty;

                    // Custom-field values are loaded on demand when none are in memory, so the
                    // required-field checks below test real data.
                    if (_udfMan.UDFData.Count == 0)
                    {
                        _udfMan.Populate(ThsFle, MBString.Str_Num_Val(Text1[0].Text));
                    }

                    if (_udfMan.UDFData.Count > 0)
                    {
                        // When the custom-field panel is showing, its boxes are checked like the
                        // header. Otherwise the stored values are checked, and an invalid entry
                        // opens the shared custom-field form flagged as invalid.
                        if (customFields != null && customFields.Visible)
                        {
                            customFields.Focus();
                            if (FormManager.Frm_Vfy_Txt(customFields, lLonApp) == 0)
                            {
                                return;
                            }
                            this.Focus();
                        }
                        else if (!FormManager.IsValidCustomFieldEntries(_udfMan))
                        {
                            ZalriRix.MasterBuilder.Forms.Common.UserDefinedFields.DefInstance.HasInvalidEntry = true;
                            ShowCustomFieldsScreen(false, true);
                            return;
                        }
                    }

                    // A missing required field is reported through the panel embedded in this
                    // screen when it is open, and through the shared form otherwise. missingUDF
                    // names the field that gets focus.
                    if (!FormManager.HasUDFRequiredFields(_udfMan, lLonApp, out missingUDF))
                    {
                        if (_udfMan.IsBoltedEntryScreen && customFields != null && customFields.Visible)
                        {
                            customFields.MissingTableDotField = missingUDF;
                            customFields.Focus();
                            customFields.SetFocusToMissingRequiredField();
                        }
                        else
                        {
                            ZalriRix.MasterBuilder.Forms.Common.UserDefinedFields.DefInstance.MissingTableDotField = missingUDF;
                            ShowCustomFieldsScreen(false, true);
                        }
                        return;
                    }


                    // LstClc of 0 means no recalculation has been recorded. The calculated columns
                    // must then still match the GrdCmp2 snapshot, or the user is sent back to
                    // recalculate.
                    if (LstClc == 0)
                    {
                        GrdCmpCur = GridManager.Grd_Get(Grid1, 1, 0, 3, 8);
                        if (GrdCmpCur != GrdCmp2)
                        {
                            MBMessageBox.mbMsgBox("Reminder: Changes have been made to the grid. You need to recalculate before saving!");
                            return;
                        }
                    }

                    // Don't allow saving of applications until after record has initially been saved
                    if (Text1[0].Text == "" && Text1[21].Text != "")
                    {
                        // Applies only to a record with no number yet, meaning an amount in the
                        // Previous box.
                        MBMessageBox.mbMsgBox("Unable to save a new application with amounts in the Previous column!");
                        return;
                    }

                    // Scheduled amounts are required before the first save, because after that
                    // they can no longer be entered.
                    if (Text1[0].Text == "" && Text1[6].Text == "")
                    {
                        MBMessageBox.mbMsgBox("Reminder: No amounts found in the Scheduled column. Scheduled amounts cannot be entered after this record is saved!");
                        return;
                    }

                    // Ensure grid total and heading total match
                    if (Vfy_Grd_Ttl(MBString.Str_Num_Val(Text1[24].Text), LstClc) != 0)
                    {
                        // Vfy_Grd_Ttl compares the header total with the grid and returns non-zero
                        // on a mismatch.
                        return;
                    }

                    // Asks for confirmation only for a Submitted record (status 2) whose grid
                    // differs from the GrdCmp snapshot. Any answer other than Yes cancels.
                    if (MBString.Str_Num_Val(MiddleMan.GetField(conn, "lonfrm", "status", MBString.Str_Num_Val(Text1[0].Text).ToString(), "recnum")) == 2 && GrdCmpNew != GrdCmp)
                    {
                        if (MBMessageBox.mbMsgBox("Reminder: This application has previously been submitted.\n\nDo you want to save changes?", MBMessageBox.MessageBoxIcons.Question | MBMessageBox.MessageBoxButtons.YesNo) != (int)MsgBoxResult.Yes)
                        {
                            return;
                        }
                    }

                    try
                    {

                        // The header, lines, attachments and custom fields share one transaction,
                        // so a header save that fails leaves nothing behind.
                        using (var transaction = conn.BeginTransaction())
                        {
                            {
                                string Idref;

                                LonFrmrecnum = DBFunctions.Dbs_Sav_Frm(transaction, ref LstRcd, ThsFle, this, SbdLst, out Idref);
                                // A header number of 0 signals failure, and the transaction is
                                // rolled back before anything else is written.
                                if (0 == LonFrmrecnum) { transaction.Rollback(); return; }
                                // The header's reference and record number are passed with the
                                // grid save so each line row is tied to this header.
                                var headerData = new Dictionary<string, string>();
                                headerData.Add("_idref", Idref);
                                headerData.Add("recnum", LonFrmrecnum.ToString());
                                DBFunctions.SaveGrid(transaction, "lonlin", Grid1, headerData);
                                // Attachments are re-pointed to the job and the saved record
                                // number before they are written.
                                _dropMan.UpdateAttachments(MBString.Str_Num_Val(Text1[1].Text), LonFrmrecnum);
                                _dropMan.Save(transaction);
                                _udfMan.UpdateParentRecord(LonFrmrecnum);
                                _udfMan.Save(transaction, Idref);
                                // Commit is reached only after every write above has succeeded.
                                transaction.Commit();
                            }
                        }

                    }
                    // end of using Transaction
                    catch (SQLException ex)
                    {
                        // A database error is logged and shown. The change flags stay set, so
                        // callers that check IsRecordChanged afterwards stop.
                        Sage.Diagnostics.Log.Exception(ex);
                        MessageStrings.ShowSQLErrorMessage(ex.Message);
                        return;
                    }

                    // Runs only when the global association setting is -1.
                    if (GlobalConstants.AssNew == -1)
                    {
                        // The saved record number is passed to the association message.
                        DBFunctions.Dbs_Sav_Frm_AssNewMsg(LonFrmrecnum);
                    }

                    // Cleared before Mnu_New_Click runs, since the record on screen has now been
                    // stored.
                    Changes = 0;
                    _udfMan.Changes = false;

                    //  new record for actual grid values
                    Mnu_New_Click(Mnu_New, eventArgs);

                    // Set only for a record that was new when the save began. Mnu_Print and
                    // Mnu_SavePrint read it once the save returns.
                    if (lLonApp == 0)
                    {
                        lastNewRecordNumber = LonFrmrecnum;
                    }
                }
            }
        }

        /// <summary>
        /// Saves pending edits and prints the saved record. When nothing changed, it hands off to
        /// Mnu_Print.
        /// </summary>
        private void Mnu_SavePrint_Click(object sender, EventArgs e)
        {

            if (IsRecordChanged() != 0)
            {
                // Taken before the save, for the same reason as in Mnu_Print: the save ends on a
                // fresh record.
                var recNum = ZalriRix.StringUtilities.MBString.Str_Num_Val(Text1[0].Text);
                Mnu_Save.PerformClick();
                if (IsRecordChanged() != 0)
                {
                    return;
                }

                decimal RecNum = 0;
                // An existing record keeps its number. A new one uses the number the save just
                // assigned.
                if (recNum > 0)
                {
                    RecNum = recNum;
                }
                else
                {
                    RecNum = lastNewRecordNumber;
                }

                GlobalConstants.PrtRecNum = "lonfrm.recnum," + RecNum.ToString();

                GlobalConstants.RptMn1 = 3;
                GlobalConstants.RptMn2 = 8;
                GlobalConstants.RptMn3 = 0;
                FormManager.Frm_Shw_Frm(ZalriRix.MasterBuilder.Forms.Common.ReportPrinting.DefInstance, Convert.ToInt32(Modal));
            }
            else
            {
                Mnu_Print.PerformClick();
            }

        }

        /// <summary>
        /// Submitting is delegated to the first view button's click handler.
        /// </summary>
        public void Mnu_Submit_Click(Object eventSender, EventArgs eventArgs)
        {
            Btn_View[1].PerformClick();
        }

        public void Mnu_Undo_Click(Object eventSender, EventArgs eventArgs)
        {

            // Text2 is the grid's edit box, so undo is routed to the grid. 90 and 2 match Keys.Z
            // and the Control modifier in the KeyData / 0x10000 form used by Text1_KeyDown.
            if (this.ActiveControl.Name.ToUpper() == "TEXT2")
            {
                GridManager.Grd_Ctl(Grid1, Text2, 90, 2);
            }
            else
            {
                // Any other control gets a Ctrl+Z keystroke through SendKeys.
                SendKeys.Send("^Z");
            }

        }

        /// <summary>
        /// Refreshes grid cost figures for the record's job, then recalculates lines and totals and
        /// marks the record changed.
        /// </summary>
        public void Mnu_UpdCst_Click(Object eventSender, EventArgs eventArgs)
        {

            {

                string LonUpd = string.Empty;

                int LonCnd = 0;
                int LonNte = 0;
                int LonTtl = 0;

                decimal LonJb = 0;
                decimal LonPhs = 0;


                LonJb = MBString.Str_Num_Val(Text1[1].Text);

                // When Check1[1] is checked, -1 is passed in place of a phase number. Otherwise
                // the phase comes from the phase box.
                if (Convert.ToInt32(Check1[1].CheckState) == 0)
                    LonPhs = MBString.Str_Num_Val(Text1[30].Text);
                else
                    LonPhs = -1;


                LonTtl = 1;
                LonNte = 9;
                LonCnd = 1;

                if (LonJb > 0)
                {
                    // Recalculation happens only when the update reports success. Setting LstClc
                    // to 1 also turns off the save-time recalculation reminder.
                    if (GridManager.Grd_Billing_CostUpd(Grid1, LonJb, LonPhs, LonTtl, LonNte, LonCnd))
                    {
                        Clc_Lin(1);
                        LstClc = 1;
                        Clc_Ttl();
                        Changes = -1;
                    }

                }
                else
                {
                    // A job number of 0 or less, including an empty box, gets an information
                    // message and no update.
                    LonUpd = "No valid job number found!";
                    MBMessageBox.mbMsgBox(LonUpd, 64, "");
                }
            }

        }

        /// <summary>
        /// Closes the current Submitted application and creates the next one from it in a single
        /// transaction. The new record gets the header and custom-field values, the next
        /// application number, and each line's combined amount from two grid columns. The recalled
        /// record is then shown.
        /// </summary>
        public void Mnu_UpdNxtReq_Click(Object eventSender, EventArgs eventArgs)
        {

            // A Tag on the menu item names a security action. When that action is restricted, the
            // handler stops before doing anything.
            if (((System.Windows.Forms.ToolStripMenuItem)eventSender).Tag != null &&
                 FormManager.FormActionRestrictedSecurity(((System.Windows.Forms.ToolStripMenuItem)eventSender).Tag.ToString()))
            {
                return;
            }

            string LonUpd = string.Empty;

            int LonLin = 0;

            String CheckGrd;

            decimal LonFrmrecnum = 0;

            String CurNte = string.Empty;
            decimal lLonApp;

            String[] GrdDta = null;

            // Snapshot taken first so it can be compared with GrdCmp. Any difference since the
            // last snapshot blocks the rollover.
            CheckGrd = GridManager.Grd_Get(Grid1, 1, 0, 1, 0);

            if (MessageStrings.Sec_Msg(GlobalConstants.CurUsr, FrmSave)) { return; }

            // The status box holds text such as "2 - Submitted". Str_Num_Val yields its number,
            // and only 2 passes.
            if (MBString.Str_Num_Val(Text1[8].Text) != 2)
            {
                MBMessageBox.mbMsgBox("Unable to create next application. Status needs to be Submitted!");
                return;
            }

            if (Text1[22].Text == "")
            {
                MBMessageBox.mbMsgBox("Unable to create next application. No Current amount found!");
                return;
            }

            if (CheckGrd != GrdCmp)
            {
                MBMessageBox.mbMsgBox("Unable to create next application. Changes have been made to the grid!");
                return;
            }

            if (MBMessageBox.mbMsgBox("Reminder: A new record will be created and this one will become Closed.\n\nDo you want to continue?", MBMessageBox.MessageBoxIcons.Question | MBMessageBox.MessageBoxButtons.YesNo) == (int)MsgBoxResult.Yes)
            {
                {
                    // Header texts and custom-field values are copied now, because Mnu_New_Click
                    // later clears the form and its custom-field data.
                    CpyTxt = FormManager.Frm_Cpy_Txt(this);
                    _copyUDMan = new UDFManager();

                    foreach (var udf in _udfMan.UDFData)
                    {
                        var copy = new UDFObject(udf.TableDotField, udf.DisplayOrder, udf.Value, udf.IsCheckbox);
                        _copyUDMan.UDFData.Add(copy);
                    }

                    lLonApp = MBString.Str_Num_Val(Text1[0].Text);

                    if (FormManager.Frm_Vfy_Txt(this, lLonApp) == 0)
                    {
                        return;
                    }

                    if (DBFunctions.Dbs_Grd_Vld(Grid1, 0) != 0)
                    {
                        return;
                    }

                    string missingUDF = string.Empty;

                    if (_udfMan.UDFData.Count == 0)
                    {
                        _udfMan.Populate(ThsFle, MBString.Str_Num_Val(Text1[0].Text));
                    }

                    if (_udfMan.UDFData.Count > 0)
                    {
                        if (customFields != null && customFields.Visible)
                        {
                            customFields.Focus();
                            if (FormManager.Frm_Vfy_Txt(customFields, lLonApp) == 0)
                            {
                                return;
                            }
                            this.Focus();
                        }
                        else if (!FormManager.IsValidCustomFieldEntries(_udfMan))
                        {
                            ZalriRix.MasterBuilder.Forms.Common.UserDefinedFields.DefInstance.HasInvalidEntry = true;
                            ShowCustomFieldsScreen(false, true);
                            return;
                        }
                    }

                    if (!FormManager.HasUDFRequiredFields(_udfMan, lLonApp, out missingUDF))
                    {
                        if (_udfMan.IsBoltedEntryScreen && customFields != null && customFields.Visible)
                        {
                            customFields.MissingTableDotField = missingUDF;
                            customFields.Focus();
                            customFields.SetFocusToMissingRequiredField();
                        }
                        else
                        {
                            ZalriRix.MasterBuilder.Forms.Common.UserDefinedFields.DefInstance.MissingTableDotField = missingUDF;
                            ShowCustomFieldsScreen(false, true);
                        }
                        return;
                    }

                    // Status 4 (Closed) is written before the first save so the current record is
                    // stored as closed.
                    Text1[8].Text = "4";

                    using (var conn = ZalriRix.DataAccess.DatabaseConnection.singleton.Database.CreateConnection())
                    {
                        try
                        {

                            using (var transaction = conn.BeginTransaction())

                            {
                                {
                                    string Idref;
                                    // First save within the transaction: the current record, now
                                    // closed.
                                    LonFrmrecnum = DBFunctions.Dbs_Sav_Frm(transaction, ref LstRcd, ThsFle, this, CurNte, out Idref);
                                    if (LonFrmrecnum == 0) { return; }

                                    // LstRcd now names the closed record. Both Dbs_Sav_Frm calls
                                    // receive it by reference.
                                    LstRcd = Convert.ToString(LonFrmrecnum);
                                    var headerData = new Dictionary<string, string>();
                                    headerData.Add("_idref", Idref);
                                    headerData.Add("recnum", LonFrmrecnum.ToString());
                                    DBFunctions.SaveGrid(transaction, "lonlin", Grid1, headerData);
                                    Changes = 0;
                                    _udfMan.Changes = false;

                                    // The form is cleared for the new application, and the header
                                    // and custom-field copies are then pasted back.
                                    Mnu_New_Click(Mnu_New, eventArgs);

                                    // Past in Header Values
                                    FormManager.Frm_Pst_Txt(ThsFle, ref Changes, this, CpyTxt);

                                    foreach (UDFObject udfColumn in _copyUDMan.UDFData)
                                    {
                                        // Values are matched by TableDotField, and fields with no
                                        // match on the cleared form are skipped.
                                        var matchingUs = _udfMan.UDFData.Find(i => i.TableDotField == udfColumn.TableDotField);
                                        if (matchingUs != null)
                                        {
                                            matchingUs.Value = udfColumn.Value;
                                        }
                                    }

                                    _udfMan.UpdateParentRecord(MBString.Str_Num_Val(Text1[0].Text));

                                    // renv next app # on new record
                                    Text1[8].Text = "1";
                                    // The application number goes up by one, for example 3 to 4.
                                    // The status returns to Open, and the two boxes at indexes 9
                                    // and 10 are emptied.
                                    Text1[4].Text = (MBString.Str_Num_Val(Text1[4].Text) + 1).ToString();
                                    Text1[9].Text = "";
                                    Text1[10].Text = "";

                                    // Past in Grid values
                                    Cursor.Current = Cursors.WaitCursor;

                                    // Reads columns 7 to 8 of every line as one text block.
                                    // Grd_Lin splits it one line at a time, and the loop repeats
                                    // while Str_Not_Ins finds GlobalConstants.GrdStp in the
                                    // remaining text.
                                    CheckGrd = GridManager.Grd_Get(Grid1, 1, 0, 7, 8);

                                    while (MBString.Str_Not_Ins(0, CheckGrd, GlobalConstants.GrdStp))
                                    {
                                        {
                                            GrdDta = new string[Grid1.Cols];

                                            GridManager.Grd_Lin(ref LonLin, ref CheckGrd, GrdDta);

                                            // The two amounts of each line are added, for example
                                            // 1200.5 + 300 giving "1,500.50" followed by tab and
                                            // carriage return. A zero total still adds a bare
                                            // "\r", so rows stay aligned when the block is put
                                            // back into the grid.
                                            if (Math.Abs(MBString.Str_Num_Val(GrdDta[1]) + MBString.Str_Num_Val(GrdDta[2])) > 0)
                                            {
                                                LonUpd = LonUpd + (MBString.Str_Num_Val(GrdDta[1]) + MBString.Str_Num_Val(GrdDta[2])).ToString("###,###,##0.00") + "\t\r";
                                            }
                                            else
                                            {
                                                LonUpd += "\r";
                                            }
                                        }
                                    }

                                    Cursor.Current = Cursors.Default;

                                    // Past in Grid values # 2
                                    GridManager.Grd_Put(Grid1, 1, 0, 7, 8, LonUpd);

                                    // Totals are recalculated after the combined amounts are
                                    // written back, and then the new record is saved.
                                    Clc_Ttl();

                                    lLonApp = MBString.Str_Num_Val(Text1[0].Text);

                                    // Record the remainder of the form
                                    LonFrmrecnum = DBFunctions.Dbs_Sav_Frm(transaction, ref LstRcd, ThsFle, this, CurNte, out Idref);
                                    // Second save within the same transaction: the new record and
                                    // its lines, linked through the new header reference.
                                    headerData = new Dictionary<string, string>();
                                    headerData.Add("_idref", Idref);
                                    headerData.Add("recnum", LonFrmrecnum.ToString());
                                    DBFunctions.SaveGrid(transaction, "lonlin", Grid1, headerData);
                                    _udfMan.UpdateParentRecord(LonFrmrecnum);
                                    // Forced true so the copied custom-field values are written
                                    // for the new record even without edits.
                                    _udfMan.Changes = true;
                                    _udfMan.Save(transaction, Idref);

                                    // Both records are committed together, so the close and the
                                    // new record succeed or fail as a pair.
                                    transaction.Commit();
                                }
                            }


                        }
                        // end of using Transaction

                        catch (SQLException ex)
                        {
                            Sage.Diagnostics.Log.Exception(ex);
                            MessageStrings.ShowSQLErrorMessage(ex.Message);
                            return;
                        }
                    }

                    if (GlobalConstants.AssNew == -1)
                    {
                        DBFunctions.Dbs_Sav_Frm_AssNewMsg(LonFrmrecnum);
                    }


                    Changes = 0;
                    _udfMan.Changes = false;

                    // Reloads the record named by LstRcd, after the change flags are cleared so no
                    // save prompt appears.
                    Mnu_Recall_Click(Mnu_Recall, eventArgs);
                }
            }
        }


        /// <summary>
        /// Rewrites the status box from its leading number into a "number - label" form. For
        /// example "2" becomes "2 - Submitted". Values outside 1 to 5 are left as typed.
        /// </summary>
        private void Text1_TextChanged(System.Object eventSender, System.EventArgs eventArgs)
        {
            var LonTxt = 0;

            int Index = Array.IndexOf(Text1, eventSender);
            switch (Index)
            {
                case 8:
                    // Str_Num_Val reads the leading number, so the rewritten text maps back to the
                    // same case and the nested event changes nothing.
                    LonTxt = (int)MBString.Str_Num_Val(Text1[8].Text);
                    switch (LonTxt)
                    {
                        case 1:
                            Text1[8].Text = "1 - Open";
                            break;
                        case 2:
                            Text1[8].Text = "2 - Submitted";
                            break;
                        case 3:
                            Text1[8].Text = "3 - Posted";
                            break;
                        case 4:
                            Text1[8].Text = "4 - Closed";
                            break;
                        case 5:
                            Text1[8].Text = "5 - Void";
                            break;
                    }
                    break;
            }
        }

        /// <summary>
        /// On entry to a header box, fills defaults for a new record and then runs the shared
        /// focus-in handling.
        /// </summary>
        private void Text1_Enter(Object eventSender, EventArgs eventArgs)
        {

            string LonTxt = string.Empty;
            decimal LonNum = 0;

            int Index = Array.IndexOf(Text1, eventSender);

            // Defaults are filled only in boxes drawn with the window background colour, and only
            // while the record has no number.
            if (Text1[Index].BackColor.Equals(SystemColors.Window))
            {
                {
                    if (Text1[0].Text.Trim() == "")
                    {
                        switch (Array.IndexOf(Text1, eventSender))
                        {
                            case 4:
                                // The application number of a new record starts at 1.
                                Text1[4].Text = "1";
                                Changes = -1;
                                break;
                            case 5:
                                if (Text1[5].Text == "")
                                {
                                    using (var conn = ZalriRix.DataAccess.DatabaseConnection.singleton.Database.CreateConnection())
                                    {
                                        // The job's lender number is looked up, then that vendor's
                                        // name. For example lender 42 becomes "42 - " followed by
                                        // the vendor name. No lender, or a result of 0, leaves the
                                        // box empty.
                                        LonNum = MBString.Str_Num_Val(MiddleMan.GetField(conn, "actrec", "lender", MBString.Str_Num_Val(Text1[1].Text).ToString(),
                                        "recnum"));
                                        if (LonNum > 0)
                                        {
                                            LonTxt = MiddleMan.GetField(conn, "actpay", "vndnme", LonNum.ToString(), "recnum");
                                            Text1[5].Text = LonNum.ToString().Trim() + " - " + LonTxt;
                                            Changes = -1;
                                        }
                                    }
                                }
                                break;
                        }
                    }

                    LstFcs = 0;
                    FormManager.Frm_Txt_Gfc(ref Changes, Text1[Array.IndexOf(Text1, eventSender)]);
                }
            }
            else
            {
                LstFcs = 0;
                FormManager.Frm_Txt_Gfc(ref Changes, Text1[Array.IndexOf(Text1, eventSender)]);
            }
        }

        private void Text1_KeyDown(Object eventSender, KeyEventArgs eventArgs)
        {
            int KeyAscii = (int)eventArgs.KeyCode;
            // The upper bits of KeyData carry the modifier keys, so this gives 1 for Shift, 2 for
            // Control and 4 for Alt, and their sums when combined.
            int Index = (int)eventArgs.KeyData / 0x10000;

            // In field-history mode every key is swallowed. F12 on a box that has change history
            // opens that history.
            if (IsShowingFieldHistory)
            {
                if (((VbxTextBox)eventSender).HasChangeHistory && eventArgs.KeyCode == Keys.F12)
                {
                    VbxTextBox box = (VbxTextBox)eventSender;
                    RecordHistory.ShowFieldHistory(headerHistories, box.DataField, "Loan Draw Request", Text1[0].Text, this);
                }
                eventArgs.Handled = true;
                return;
            }

            // In security mode only F7 gets through to the shared key handling.
            if (IsShowingSecurity && eventArgs.KeyCode != Keys.F7)
            {
                eventArgs.Handled = true;
                return;
            }

            LstFcs = 0;
            // The shared handler receives this table's phase and job field names for lookups on
            // this box.
            FormManager.Frm_Key_Dwn(Text1[Array.IndexOf(Text1, eventSender)], KeyAscii, Index, ref Changes, (ThsFle + ".phsnum"), (ThsFle + ".jobnum"), "job");

            if (IsShowingSecurity)
            {
                FormManager.UpdateSecurityIndicator(Text1[Array.IndexOf(Text1, eventSender)]);
            }
        }

        private void Text1_KeyPress(Object eventSender, KeyPressEventArgs eventArgs)
        {

            int KeyAscii = eventArgs.KeyChar;

            // Frm_Txt_Lng may change the key code or set it to 0 to reject the key.
            FormManager.Frm_Txt_Lng(ref Changes, ref KeyAscii, Text1[Array.IndexOf(Text1, eventSender)]);

            if (KeyAscii == 0)
            {
                eventArgs.Handled = true;
            }

            // The resulting code is written back, so a replacement character is what reaches the
            // box.
            eventArgs.KeyChar = Convert.ToChar(KeyAscii);

        }

        /// <summary>
        /// On leaving a header box, runs the shared focus-out handling. Leaving the record-number
        /// box with a value in it loads that record.
        /// </summary>
        private void Text1_Leave(Object eventSender, EventArgs eventArgs)
        {

            decimal LonNum = 0;
            int LonClc = 0;

            // LstFcs of -1 skips the handling once and resets it to 0.
            if (LstFcs == -1)
            {
                LstFcs = 0;
            }
            else if (LstFcs == 0)
            {
                // Get active job number for the job chooser
                if (Form.ActiveForm != null && Text1[Array.IndexOf(Text1, eventSender)].FindForm().Text == Form.ActiveForm.Text && Array.IndexOf(Text1, eventSender) == 30)
                {
                    // Leaving the phase box while this form is active publishes the job number for
                    // the job chooser.
                    GlobalConstants.JobAct = MBString.Str_Num_Val(Text1[1].Text).ToString();
                }

                LonClc = FormManager.Frm_Txt_Lfc(Text1[Array.IndexOf(Text1, eventSender)]);

                if (Form.ActiveForm != null && Text1[Array.IndexOf(Text1, eventSender)].FindForm().Text == Form.ActiveForm.Text)
                {
                    switch (Array.IndexOf(Text1, eventSender))
                    {
                        case 0:
                            // The record is loaded only while this form is the active one, so
                            // leaving the box by switching forms does not reload it.
                            if (Text1[0].Text != "")
                            {
                                LonNum = MBString.Str_Num_Val(Text1[0].Text);
                                using (var conn = ZalriRix.DataAccess.DatabaseConnection.singleton.Database.CreateConnection())
                                {
                                    Dsp_Rcd(conn, LonNum);
                                }
                            }
                            break;
                    }
                }

            }
        }

    }

}
