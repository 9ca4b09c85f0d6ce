/*
 * Menu command handlers for a subcontract entry form, covering delete, exit, find, new, notes,
 * paste, grid popup actions, print, retention recalculation, recall, save, save-and-print and
 * template save. Most handlers first call FormManager.Frm_Ext_Msg with IsRecordChanged(): a result
 * of 2 abandons the command, and 6 runs Mnu_Save_Click, after which IsRecordChanged() is checked
 * again to see whether the save succeeded. Mnu_Save_Click validates the header, custom fields,
 * contract number, job status and budget, then writes the header, grid lines, line references,
 * attachments, custom fields and any over-budget alert inside one transaction before resetting the
 * form through Mnu_New_Click. Shared state links the handlers: Changes and _udfMan.Changes track
 * edits, CpyTxt carries copied text from Delete to Paste, LstRcd feeds Recall, and
 * lastNewRecordNumber lets the print paths find a record that was just inserted.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using NorveTor.SQL;
using ZalriRix.BusinessLogic;
using ZalriRix.DataAccess;
using ZalriRix.Messaging;
using ZalriRix.StringUtilities;
using ZalriRix.MasterBuilder.AppInit;
using ZalriRix.MasterBuilder.Data;
using ZalriRix.MasterBuilder.UIManagement;
using ZalriRix.MasterBuilder.UserMessages;



namespace ZalriRix.MasterBuilder.Forms.ProjectManagement
{
    partial class Frm6_7_1
        : MasterBuilder.CodePort.Controls.VbxForm
    {
        /// <summary>
        /// Deletes the displayed subcontract after a rights check, refusal when lines are billed or
        /// changed, and a confirmation; the copy of the form text is taken before the confirmation,
        /// so it is kept even if the user declines.
        /// </summary>
        public void Mnu_Delete_Click(System.Object eventSender, System.EventArgs eventArgs)
        {
            int wrycnt_RelatedWOToDelete = 0;
            string SQLQuery = string.Empty;
            string DelSQLStr = string.Empty;
            string lngRecNum = string.Empty;
            
            // Returns without doing anything when the rights check displays its no-delete-rights
            // message.
            if (VELNENIX.MasterBuilder.UserMessages.MessageStrings.Displayed_No_Delete_Right_Message(GlobalConstants.CurUsr, mblnHasFormDeleteRights)) { return; };

            // Invoiced lines block deletion; the user must void the A/P invoices before this
            // handler will go further.
            if (HasLineBillingAmount())
            {
                MBMessageBox.mbMsgBox("Subcontracts that have been Invoiced cannot be deleted. You need to first void the A/P Invoice(s) on option 4-2.");
                return;
            }

            if (HasLineChangeAmount())
            {
                MBMessageBox.mbMsgBox("Subcontracts that have applied Change Orders cannot be deleted. You need to first remove the applied Change Order(s) on option 6-4-1.");
                return;
            }

            // A single connection serves both the record lookups and the delete transaction below.
            using (var connection = DatabaseConnection.singleton.Database.CreateConnection())
            {
                decimal _prv = 0;
                decimal currentRecNum = MBString.Str_Num_Val(Text1[0].Text);

                if (currentRecNum == MBString.Str_Num_Val(MiddleMan.GetField(connection, "dbprps", "ctcrec", "", "")))
                {
                    decimal _lst = DBFunctions.Dbs_Lst_Rcd(connection, ThsFle, true);

                    if (currentRecNum == _lst)
                    {
                        _prv = DBFunctions.Dbs_Prv_Rcd(connection, ThsFle, Text1[0].Text);
                    }
                }

                // The record number is normalised through Str_Num_Val before use in SQL, so text
                // such as "12" becomes 12 and non-numeric text becomes whatever Str_Num_Val
                // returns for it.
                lngRecNum = MBString.Str_Num_Val(Text1[0].Text).ToString();

                // Snapshots the form into CpyTxt before deleting, which lets Mnu_Paste_Click
                // restore the deleted values into a new record.
                CpyTxt = FormManager.Frm_Cpy_Txt(this);

                if (DBFunctions.Dbs_Cnf_Del())
                {
                    try
                    {
                        // Line rows, attachments and the header row are removed in one
                        // transaction; Commit runs only when Dbs_Del_Rcd returns true, otherwise
                        // the using block ends without a commit.
                        using (var transaction = connection.BeginTransaction())
                        {
                            SQLQuery = "Select recnum from sbcnln Where recnum = " + lngRecNum;
                            MiddleMan.DeleteRecords(transaction, SQLQuery);
                            _dropMan.DeleteAttachments(transaction);

                            if (DBFunctions.Dbs_Del_Rcd(transaction, ThsFle, lngRecNum, "recnum", wrycnt_RelatedWOToDelete))
                            {
                                transaction.Commit();
                                // After a committed delete the form is reset to a blank new entry
                                // and the handler returns.
                                Mnu_New_Click(Mnu_New, eventArgs);
                                return;
                            }
                        }
                    }
                    catch (NorveTor.SQL.Exceptions.SQLException ex)
                    {
                        // Only SQLException is caught here: it is logged and shown to the user,
                        // and the form stays on the record.
                        Sage.Diagnostics.Log.Exception(ex, "", "");
                        MessageStrings.ShowSQLErrorMessage(ex.Message);
                    }
                }
            }
        }

        /// <summary>
        /// Closes the form, offering to save first; a result of 2 cancels the exit, 6 saves and
        /// closes only if no changes remain pending, and any other result closes without saving.
        /// </summary>
        public void Mnu_Exit_Click(System.Object eventSender, System.EventArgs eventArgs)
        {
            int ret = FormManager.Frm_Ext_Msg(IsRecordChanged());

            if (ret == 2) { return; }
            if (ret == 6)
            {
                Mnu_Save_Click(Mnu_Save, eventArgs);

                if (IsRecordChanged() != 0) { return; }
            }

            Close();
        }

        public void Mnu_Find_Click(System.Object eventSender, System.EventArgs eventArgs)
        {
            // These globals configure the shared query form for a find on this form's file; FndQry
            // is set back to 0 once Frm_Shw_Frm returns.
            GlobalConstants.FndQry = -1;
            GlobalConstants.DlgTxt = ThsFle;
            GlobalConstants.QGrdDrill = 1;

            VELNENIX.MasterBuilder.UIManagement.FormManager.Frm_Shw_Frm(VELNENIX.MasterBuilder.Forms.Common.Queries.DefInstance, 1);
            GlobalConstants.FndQry = 0;
        }

        public void mnu_Help_Click(System.Object eventSender, System.EventArgs eventArgs)
        {
        }

        /// <summary>
        /// Reuses the handler of the first view button so the menu and the button open the same
        /// invoice view.
        /// </summary>
        public void Mnu_Invoices_Click(System.Object eventSender, System.EventArgs eventArgs)
        {
            Btn_View_Click(Btn_View[1], eventArgs);
        }

        /// <summary>
        /// Routes the New command through Btn_Cmd_Click with the toolbar's btnNew item, so the menu
        /// and the toolbar share one path; focus is moved to that button first.
        /// </summary>
        public void Mnu_New_Click(System.Object eventSender, System.EventArgs eventArgs)
        {
            FormManager.Frm_Set_Fcs((ToolStripButton)mbToolBar1.toolStrip_CommandButtons.Items["btnNew"]);
            Btn_Cmd_Click(mbToolBar1.toolStrip_CommandButtons.Items["btnNew"], eventArgs);
        }

        /// <summary>
        /// Clears the form for a new subcontract after the usual save prompt, then resets grids,
        /// attachments, custom fields, history views, menu enablement, tax rates and edit flags.
        /// </summary>
        private void New_Rcd(Connection connection)
        {
            var ret = FormManager.Frm_Ext_Msg(IsRecordChanged());

            if (ret == 2) { return; }

            if (ret == 6)
            {
                Mnu_Save_Click(Mnu_Save, new EventArgs());
                if (IsRecordChanged() != 0) { return; }
            }

            // Repainting is suspended while the grid is cleared and rebuilt, then turned back on.
            Grid1.Redraw = false;

            FormManager.Frm_Clr_Frm(this, ref Changes);
            _dropMan.ClearAll();

            // Runs after Frm_Clr_Frm so the grid is rebuilt for a new entry once the text fields
            // are empty.
            GridManager.Grd_Clr_New(Btn_Gtx[1], Grid1);
            Grid1.Redraw = true;
            headerHistories = new List<VELNENIX.MasterBuilder.UIManagement.FieldChange>();
            this.Mnu_ViewFieldHistory.Checked = false;
            this.Mnu_ViewRecordHistory.Enabled = false;
            this.Mnu_ViewFieldHistory.Enabled = false;
            this.IsShowingFieldHistory = false;
            this.sortedEditableGridWithLineNum = false;

            this.ImportantNotes.Visible = false;
            this._udfMan.ClearData();

            // Custom fields are refreshed and given their defaults; when they are configured as a
            // bolted entry screen, that screen is opened straight away.
            this.RefreshCustomFields();
            FormManager.SetUDFDefaults(this._udfMan);
            if (this._udfMan.IsBoltedEntryScreen)
                this.ShowCustomFieldsScreen(true, true);

            // Actions that need a saved record (view invoices and changes, cut, delete) are
            // disabled, while paste and template are enabled for the empty form.
            Btn_View[1].Enabled = false;
            Btn_View[2].Enabled = false;
            this.Mnu_Invoices.Enabled = false;
            this.Mnu_Changes.Enabled = false;

            this.mbToolBar1.SetCommandButtonEnablement("btnCut", false);
            Mnu_Delete.Enabled = false;

            this.mbToolBar1.SetCommandButtonEnablement("btnPaste", true);
            this.Mnu_Paste.Enabled = true;
            this.Mnu_Template.Enabled = true;

            ConfigureForm(true);

            // mblnDisplayedClosedJobReminder is reset here so the closed-job reminder in
            // Mnu_Save_Click can appear once for each new record.
            LckEdt = 0;
            EntDta = "";
            mblnDisplayedClosedJobReminder = false;

            // When form 6-12 is open, its job number is copied into this form's job field.
            if (FormManager.Frm_Is_Opn("Frm6_12"))
            {
                Text1[3].Text = VELNENIX.MasterBuilder.Forms.ProjectManagement.Frm6_12.DefInstance.Text1[1].Text; //Job
            }

            _subcontractDisplayed = null;

            // Tax rates start at zero until a job or vendor supplies them.
            gstRate = 0;
            pstRate = 0;
            hstRate = 0;
            isPstCompounded = false;

            // Quebec editions relabel the PST fields; the 0 is passed as the record context for a
            // blank form.
            if (GateKeeper.GetProductEdition() == ProductEdition.Quebec)
            {
                SetPSTLabelsForQuebec(connection, 0);
            }

            // Change flags are cleared last, after all the clearing and defaulting above has run.
            Changes = 0;
            _udfMan.Changes = false;
        }

        public void Mnu_Notes_Click(System.Object eventSender, System.EventArgs eventArgs)
        {
            // The previous note text is kept so DisplayImportantNote can work with the old value
            // once editing has finished.
            string oldImportantNote = Text1[33].Text;
            
            FormManager.Frm_Edt_Nte(Text1[33], ref Changes);
            // The important-note popup is shown unless a global setting hides it, in which case
            // the panel is hidden.
            if (!GlobalConstants.HideImportantNotesPopUpOnSave)
            {
                DisplayImportantNote(oldImportantNote);
            }
            else
            {
                this.ImportantNotes.Visible = false;
            }
        }

        /// <summary>
        /// Pastes the text held in CpyTxt into the form, then refreshes everything that depends on
        /// the pasted vendor, job and record number.
        /// </summary>
        public void Mnu_Paste_Click(System.Object eventSender, System.EventArgs eventArgs)
        {
            using (var connection = DatabaseConnection.singleton.Database.CreateConnection())
            {
                FormManager.Frm_Pst_Txt(ThsFle, ref Changes, this, CpyTxt);

                // Check1[3] is cleared on the pasted copy; with it checked and LckEdt at 1,
                // Mnu_Save_Click refuses to save an existing record.
                this.Check1[3].CheckState = CheckState.Unchecked;

                Get_Vnd_Dft(connection);

                Clc_Ttl();

                // Warns about expired vendor certificates for the pasted vendor (Text1[22]) and
                // job (Text1[3]); an empty result shows no message.
                var messageAlert = VendorCertificates.GetMessageForExpiredVendorCertificates(connection, MBString.Str_Num_Val(Text1[22].Text), MBString.Str_Num_Val(Text1[3].Text), false, true, false, GlobalConstants.FormFont);

                if (messageAlert.Length > 0)
                {
                    MBMessageBox.mbMsgBox(messageAlert);
                }
                // Attachments are re-pointed to the pasted job, record number and contract number.
                _dropMan.UpdateParentOwner(MBString.Str_Num_Val(Text1[3].Text), MBString.Str_Num_Val(Text1[0].Text), Text1[23].Text.Trim());

                // Copied custom-field values are matched to this form's fields by TableDotField;
                // copied values with no matching field are ignored.
                foreach (var udfColumn in this._copyUDMan.UDFData)
                {
                    var udfBoltedScreen = this._udfMan.UDFData.Find((i) =>
                    {
                        return i.TableDotField == udfColumn.TableDotField;
                    });
                    if (udfBoltedScreen != null)
                    {
                        udfBoltedScreen.Value = udfColumn.Value;
                    }

                }

                // The custom fields are tied to the current record number; the bolted screen is
                // shown only when there are fields to display.
                this._udfMan.UpdateParentRecord(MBString.Str_Num_Val(Text1[0].Text));
                if (this._udfMan.IsBoltedEntryScreen && this._udfMan.UDFData.Count > 0)
                {
                    this.ShowCustomFieldsScreen(true, false);
                }
            }
        }

        /// <summary>
        /// Runs grid popup menu actions, choosing the action by the sender's position in the
        /// Mnu_Pop array; a sender not in the array gives -1 and falls to the default branch.
        /// </summary>
        public void Mnu_Pop_Click(System.Object eventSender, System.EventArgs eventArgs)
        {
            Grid1.Refresh();
            // Items 4, 9 and 10 can alter billed or changed lines, so they first pass through
            // WarnedOnBilledOrChangedLines, with 9 and 10 treated as line-item actions; a warning
            // cancels the action.
            if (Array.IndexOf(Mnu_Pop, eventSender) == 4 || Array.IndexOf(Mnu_Pop, eventSender) == 9 || Array.IndexOf(Mnu_Pop, eventSender) == 10)
            {
                bool forLineItem = false;
                if (Array.IndexOf(Mnu_Pop, eventSender) == 9 || Array.IndexOf(Mnu_Pop, eventSender) == 10)
                {
                    forLineItem = true;
                }

                if (WarnedOnBilledOrChangedLines(forLineItem)) { return; }
            }

            switch (Array.IndexOf(Mnu_Pop, eventSender))
            {
                case 0:
                    GridManager.Grd_Wnd(Grid1, Text2, ref Changes);
                    break;
                // Item 1 sends an F6 keystroke to the form rather than calling a grid method.
                case 1:
                    System.Windows.Forms.SendKeys.Send("{F6}");
                    break;
                // These actions change line amounts, so totals are recalculated after the grid
                // operation.
                case 4:
                case 6:
                case 9:
                case 10:
                    GridManager.Grd_Btn(Grid1, Array.IndexOf(Mnu_Pop, eventSender), ref Changes, Text2, Btn_Gtx[1]);
                    EntDta = Grid1.CtlText;
                    Clc_Ttl();
                    break;
                // Other items use the overload that can update sortedEditableGridWithLineNum.
                default:
                    GridManager.Grd_Btn(Grid1, Array.IndexOf(Mnu_Pop, eventSender), ref Changes, Text2, Btn_Gtx[1], ref sortedEditableGridWithLineNum);
                    EntDta = Grid1.CtlText;
                    break;
            }

            // Focus is returned to the popup or grid editor after every action.
            GridManager.Grd_Pop_Fcs(TextPop, Text2, Grid1);
        }

        /// <summary>
        /// Prints the current subcontract with report menu 6-7-2, saving first if the user chooses
        /// to.
        /// </summary>
        public void Mnu_Print_Click(System.Object eventSender, System.EventArgs eventArgs)
        {
            string recText = Text1[0].Text;
            switch (FormManager.Frm_Ext_Msg(IsRecordChanged()))
            {
                case 2:
                    return;
                case 6:
                    Mnu_Save_Click(Mnu_Save, eventArgs);

                    if (IsRecordChanged() != 0) { return; }
                    // A new record has number 0 in Text1[0] when the save starts; Mnu_Save_Click
                    // then clears the form and stores the inserted number in lastNewRecordNumber,
                    // so that number is printed instead.
                    if (MBString.Str_Num_Val(recText) == 0) { recText = lastNewRecordNumber.ToString(); }
                    break;
            }

            // The record filter is passed as "table.field,value", for example "subcon.recnum,42".
            GlobalConstants.PrtRecNum = "subcon.recnum," + recText;
            GlobalConstants.RptMn1 = 6;
            GlobalConstants.RptMn2 = 7;
            GlobalConstants.RptMn3 = 2;
            FormManager.Frm_Shw_Frm(ZalriRix.MasterBuilder.Forms.Common.ReportPrinting.DefInstance, Convert.ToInt32(Modal));
        }

        /// <summary>
        /// Opens the retention recalculation form for the displayed subcontract, passing its
        /// contract number (Text1[23]) and retention rate (Text1[27]).
        /// </summary>
        public void Mnu_RecalcRet_Click(System.Object eventSender, System.EventArgs eventArgs)
        {
            // When the menu item carries a tag, that tag is used as a security action key, and a
            // restricted action stops here.
            if (eventSender is ToolStripItem && (eventSender as ToolStripItem).Tag != null)
            {
                if (FormManager.FormActionRestrictedSecurity(((ToolStripItem)eventSender).Tag.ToString()))
                {
                    return;
                }
            }

            string MsgStr = "";

            // Str_Num_Val giving 0 means no saved subcontract is loaded, so the command is
            // refused.
            if (MBString.Str_Num_Val(Text1[0].Text) == 0)
            {
                MsgStr = "No valid subcontract selected!";
                MBMessageBox.mbMsgBox(MsgStr, 64, "");
                return;
            }

            Forms.Common.RecalculateRetention.DefInstance.CallFrm = "6-7-1";
            Forms.Common.RecalculateRetention.DefInstance.mstrContractNum = Text1[23].Text;
            Forms.Common.RecalculateRetention.DefInstance.mcurRetentionRate = MBString.Str_Num_Val(Text1[27].Text);
            FormManager.Frm_Shw_Frm(Forms.Common.RecalculateRetention.DefInstance, 1);
        }

        /// <summary>
        /// Shows the last record tracked in LstRcd, which Dbs_Sav_Frm updates by reference during
        /// saves, after the usual save prompt, and then moves to the next tab.
        /// </summary>
        public void Mnu_Recall_Click(System.Object eventSender, System.EventArgs eventArgs)
        {
            var ret = FormManager.Frm_Ext_Msg(IsRecordChanged());

            if (ret == 2) { return; }
            if (ret == 6)
            {
                Mnu_Save_Click(Mnu_Save, eventArgs);

                if (IsRecordChanged() != 0) { return; }
            }

            using (var connection = DatabaseConnection.singleton.Database.CreateConnection())
            {
                Dsp_Rcd(connection, FormManager.Frm_Lst_Rcd(ref LstRcd, this));
            }

            FormManager.Frm_Nxt_Tab(this);
        }

        /// <summary>
        /// Saves the subcontract when IsRecordChanged() returns -1; it validates first, writes
        /// everything in one transaction, then resets the form, and any failed check returns with
        /// the edits left on screen.
        /// </summary>
        public void Mnu_Save_Click(System.Object eventSender, System.EventArgs eventArgs)
        {
            string strSQL = string.Empty;
            string lngConnectID = string.Empty;
            string strOutFld = string.Empty;
            decimal lngSavedRecNum = 0;
            decimal lngRecNum = 0;
            string lngParent = string.Empty;
            int intCount = 0;
            decimal lngField1 = 0;

            string strField1 = string.Empty;
            string strField2 = string.Empty;
            string strLookup = string.Empty;

            // lastNewRecordNumber is reset to 0 here and set again only after a successful insert,
            // so print paths never pick up a number from an earlier save.
            lastNewRecordNumber = lngSavedRecNum;

            if (IsRecordChanged() == -1)
            {
                using (var connection = DatabaseConnection.singleton.Database.CreateConnection())
                {

                    if (VELNENIX.MasterBuilder.UserMessages.MessageStrings.Sec_Msg(GlobalConstants.CurUsr, FrmSave)) { return; };

                    lngRecNum = MBString.Str_Num_Val(Text1[0].Text);
                    
                    GlobalConstants.JobAct = MBString.Str_Num_Val(Text1[3].Text).ToString();

                    // Field verification returning 0 aborts the save.
                    if (FormManager.Frm_Vfy_Txt(this, lngRecNum) == 0) { return; }

                    // An existing record that is locked (Check1[3] checked and LckEdt 1) cannot be
                    // saved; a new record is stamped with today's date and the current user in
                    // Text1[15] and Text1[16].
                    if (MiddleMan.RecordExists(connection, "subcon", Text1[0].Text.Trim(), "recnum"))
                    {

                        if (Check1[3].CheckState == CheckState.Checked && LckEdt == 1)
                        {

                            int ret = 0;
                            MessageStrings.Std_Msg(32, ref ret, string.Empty);
                            return;
                        }
                    }
                    else
                    {
                        Text1[15].Text = VELNENIX.DateUtilities.MBDate.CurDte();
                        Text1[16].Text = GlobalConstants.CurUsr;
                    }

                    // A nonzero result from grid validation aborts the save.
                    if (DBFunctions.Dbs_Grd_Vld(Grid1, 0, false) != 0) { return; }
                    
                    string customFieldValidationError = "";
                    
                    // Custom-field data is loaded if it is still empty, so the validation and
                    // required-field checks below see the record's fields.
                    if (_udfMan.UDFData.Count == 0)
                    {
                        _udfMan.Populate(ThsFle, lngRecNum);
                    }

                    if (_udfMan.UDFData.Count > 0)
                    {
                        // When the custom-field panel is open its entries are verified there;
                        // otherwise invalid entries open the custom-field screen and the save
                        // stops.
                        if (customFields != null && customFields.Visible)
                        {
                            customFields.Focus();
                            if (FormManager.Frm_Vfy_Txt(customFields, lngRecNum) == 0) { return; }
                            this.Focus();
                        }
                        else
                        {
                            if (!FormManager.IsValidCustomFieldEntries(_udfMan))
                            {
                                Forms.Common.UserDefinedFields.DefInstance.HasInvalidEntry = true;
                                this.ShowCustomFieldsScreen(false, true);
                                return;
                            }
                        }

                    }

                    // A missing required custom field stops the save, with focus placed on that
                    // field in the open panel or in the custom-field screen.
                    if (FormManager.HasUDFRequiredFields(_udfMan, lngRecNum, out customFieldValidationError) == false)
                    {
                        if (this._udfMan.IsBoltedEntryScreen && customFields != null && customFields.Visible)
                        {
                            customFields.MissingTableDotField = customFieldValidationError;
                            customFields.Focus();
                            customFields.SetFocusToMissingRequiredField();
                        }
                        else
                        {
                            Forms.Common.UserDefinedFields.DefInstance.MissingTableDotField = customFieldValidationError;
                            this.ShowCustomFieldsScreen(false, true);
                        }
                        return;
                    }

                    // Totals are recalculated just before saving so the stored amounts match the
                    // grid.
                    Clc_Ttl(true);

                    // A blank contract number is filled with the last subcon record's ctcnum plus
                    // one: a last ctcnum of "105" gives "106", and an empty table gives "1".
                    if (Text1[23].Text == "")
                    {
                        double intLstRec = DBFunctions.Dbs_Rcd_Cnt(connection, ThsFle);

                        if (intLstRec > 0)
                        {
                            lngField1 = DBFunctions.Dbs_Lst_Rcd(connection, "subcon");
                            strField1 = MiddleMan.GetField(connection, "Subcon", "ctcnum", lngField1.ToString(), "recnum");
                            lngField1 = MBString.Str_Num_Val(strField1);
                        }
                        Text1[23].Text = Convert.ToString(lngField1 + 1);
                    }
                    else if(MBString.Str_Num_Val(Text1[0].Text) == 0 && MiddleMan.RecordExists(connection, "subcon", MBString.Str_Pad_Wrd(Text1[23].Text.Trim(), 20, false).ToUpper(),  "ctcnum"))
                    {
                        MBMessageBox.mbMsgBox("Unable to save contract number already exists!");
                        FormManager.Frm_Set_Fcs(Text1[23]);
                        return;
                    }

                    // For a new record with a job, a job system status of 5 or 6 triggers a
                    // one-time reminder, and the answer 7 (No) aborts with focus on the job field.
                    if (MBString.Str_Num_Val(Text1[0].Text) == 0 && mblnDisplayedClosedJobReminder == false && Text1[3].Text.Trim().Length > 0)
                    {
                        int lngJobSystemStatus = JobWarnings.GetJobSystemStatus(connection, MBString.Str_Num_Val(Text1[3].Text));
                        if (lngJobSystemStatus == 5 || lngJobSystemStatus == 6)
                        {
                            mblnDisplayedClosedJobReminder = true;
                            int displayClosedJobMsgResponse = MBMessageBox.mbMsgBox("Reminder: The job has a completed or closed system status.\n\nDo you want to save this subcontract anyway?", 36);
                            if (displayClosedJobMsgResponse == 7) //No
                            {
                                FormManager.Frm_Set_Fcs(Text1[3]);
                                return;
                            }
                        }

                    }

                    // SubcontractOverBudget fills this dictionary with over-budget cost codes and
                    // returns true to abort; new records are always checked, while existing ones
                    // are checked only when _verifyOverBudget is set and
                    // CheckExitingRecordForSubcontractOverBudget returns true.
                    Dictionary<int, string> costCodesOverBudgetDictionary = new Dictionary<int, string>();

                    if (lngRecNum == 0)
                    {
                        if (SubcontractOverBudget(ref costCodesOverBudgetDictionary))
                        {
                            return;
                        }
                    } 
                    else 
                    {
                        if (_verifyOverBudget)
                        {
                            if (CheckExitingRecordForSubcontractOverBudget())
                            {
                                if (SubcontractOverBudget(ref costCodesOverBudgetDictionary))
                                {
                                    return;
                                }
                            }
                        }
                    }
                    
                    System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;

                    // A second connection carries the write transaction; line GUIDs are assigned
                    // on it before the transaction begins.
                    using (var innerConnection = DatabaseConnection.singleton.Database.CreateConnection())
                    {
                        Assign_LineGuids(innerConnection, lngRecNum);
                        try
                        {
                            using (var transaction = innerConnection.BeginTransaction())
                            {
                                string headerGUID = string.Empty;
                                // Dbs_Sav_Frm writes the header and returns its record number and
                                // GUID; a 0 result returns without committing.
                                lngSavedRecNum = DBFunctions.Dbs_Sav_Frm(transaction, ref LstRcd, ThsFle, this, lngParent, out headerGUID);

                                if (lngSavedRecNum == 0) { return; };
                                
                                strField1 = lngSavedRecNum.ToString();
                                
                                // Each saved grid line is linked to the header through _idref (the
                                // header GUID) and recnum.
                                var outfieldDic = new Dictionary<string, string>();
                                outfieldDic.Add("_idref", headerGUID);
                                outfieldDic.Add("recnum", lngSavedRecNum.ToString());

                                DBFunctions.SaveGrid(transaction, "sbcnln", Grid1, outfieldDic);

                                //update linref after save, because it need to be updated in the same transaction scope
                                int subscontactLineQty = ZalriRix.MasterBuilder.UIManagement.GridManager.Fnd_Lst(Grid1);
                                // Rows 1 to the last filled row are scanned; rows with a linref in
                                // column 14 update the sbcgln rows carrying that linref with the
                                // line's record number, cost code and cost type from columns 0, 2
                                // and 3, so a row 3/100/2 gives "3,100,2" for
                                // ctclin,cstcde,csttyp.
                                for (intCount = 1; intCount <= subscontactLineQty; intCount++)
                                {
                                    strField2 = Grid1.get_TextMatrix(intCount, 14); //14 is the linref position
                                    if (strField2.Length > 0)
                                    {
                                        int subcontractLineRecNum = (int)MBString.Str_Num_Val(Grid1.get_TextMatrix(intCount, 0));
                                        decimal retCode = MBString.Str_Num_Val(Grid1.get_TextMatrix(intCount, 2));
                                        int type = (int)MBString.Str_Num_Val(Grid1.get_TextMatrix(intCount, 3));

                                        strLookup = "ctclin,cstcde,csttyp";
                                        strOutFld = subcontractLineRecNum.ToString() + "," + retCode.ToString() + "," + type.ToString();
                                        // Single quotes in the linref are doubled so that the
                                        // value stays inside the SQL string literal.
                                        strSQL = "Select recnum from sbcgln where linref = '" + strField2.Replace("'", "''") + " '";

                                        VELNENIX.DataAccess.MiddleMan.Dbs_Upd_Qry(transaction, strSQL, strLookup, strOutFld);
                                    }
                                }
                                
                                // Attachments and custom fields are re-parented to the saved
                                // record number and written in the same transaction.
                                _dropMan.UpdateAttachments(MBString.Str_Num_Val(Text1[3].Text), lngSavedRecNum);
                                _dropMan.Save(transaction);

                                _udfMan.UpdateParentRecord(lngSavedRecNum);
                                _udfMan.Save(transaction, headerGUID);

                                // An alert with source 98 is sent only when cost codes went over
                                // budget and someone subscribes to that alert.
                                if (costCodesOverBudgetDictionary.Count > 0)
                                {
                                    if (VELNENIX.ReportManager.ProgramAlertManager.SubcontractOverBudgetSubscribersExist(transaction))
                                    {
                                        ZalriRix.ReportManager.ProgramAlertManager.ProgramAlert programAlert = VELNENIX.ReportManager.ProgramAlertManager.InitializeAlert();

                                        programAlert.RecordNumber = lngSavedRecNum;
                                        programAlert.TransactionSource = 98;
                                        programAlert.TransactionEnteredBy = GlobalConstants.CurUsr;
                                        programAlert.DrillTable = "subcon";

                                        programAlert.SubcontractOverBudget = true;

                                        programAlert.SubcontractOverBudgetList = costCodesOverBudgetDictionary;
                                        programAlert.SubcontractJob = MBString.Str_Num_Val(Text1[3].Text);

                                        VELNENIX.ReportManager.ProgramAlertManager.SendProgamAlerts(transaction, programAlert);
                                        
                                    }
                                }
                                

                                // Commit covers the header, lines, line references, attachments,
                                // custom fields and alert together.
                                transaction.Commit();
                            }
                        }
                        catch (NorveTor.SQL.Exceptions.SQLException ex)
                        {
                            // Only SQLException is handled; it is logged and shown, the cursor is
                            // restored, and the edits stay on the form.
                            Sage.Diagnostics.Log.Exception(ex, "", "");
                            MessageStrings.ShowSQLErrorMessage(ex.Message);
                            System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
                            return;

                        }

                        System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;

                        // Display message if record has been sucessfully added.
                        if (GlobalConstants.AssNew == -1)
                        {
                            DBFunctions.Dbs_Sav_Frm_AssNewMsg(lngSavedRecNum);
                        }

                        // Callers such as Mnu_Exit_Click and Mnu_Print_Click check IsRecordChanged
                        // after calling this method to learn whether the save went through, so the
                        // change flags are cleared only on this success path.
                        Changes = 0;
                        _udfMan.Changes = false;
                        Mnu_New_Click(Mnu_New, eventArgs);

                        // After an insert, focus goes to the job field and the new number is kept
                        // for printing.
                        if (lngRecNum == 0)
                        {
                            ZalriRix.MasterBuilder.UIManagement.FormManager.Frm_Set_Fcs(Text1[3]);
                            lastNewRecordNumber = lngSavedRecNum;
                        }

                        // When OnlFrm is nonzero, the saved record number is returned through
                        // DlgTxt and the form exits.
                        if (OnlFrm != 0)
                        {
                            GlobalConstants.DlgTxt = lngSavedRecNum.ToString();
                            Mnu_Exit_Click(Mnu_Exit, eventArgs);
                        }

                    }

                }
            }
        }

        /// <summary>
        /// Saves if there are pending changes and then prints the saved record; with no changes it
        /// simply runs Print.
        /// </summary>
        private void Mnu_SavePrint_Click(System.Object sender, System.EventArgs e)
        {
            if (IsRecordChanged() != 0)
            {
                decimal lngOriginalRecNum = MBString.Str_Num_Val(Text1[0].Text);

                // PerformClick runs the Save handler; changes that are still pending afterwards
                // mean the save failed, so nothing is printed.
                Mnu_Save.PerformClick();

                if (IsRecordChanged() != 0)
                {
                    return;
                }

                decimal lngRecNum = 0;

                // An existing record keeps its original number; a new one uses the number stored
                // by the save, since the form has already been cleared.
                if (lngOriginalRecNum > 0)
                {
                    lngRecNum = lngOriginalRecNum;
                }
                else
                {
                    lngRecNum = lastNewRecordNumber;
                }

                GlobalConstants.PrtRecNum = "subcon.recnum," + lngRecNum;
                GlobalConstants.RptMn1 = 6;
                GlobalConstants.RptMn2 = 7;
                GlobalConstants.RptMn3 = 2;
                FormManager.Frm_Shw_Frm(ZalriRix.MasterBuilder.Forms.Common.ReportPrinting.DefInstance, Convert.ToInt32(Modal));
            }
            else
            {
                Mnu_Print.PerformClick();
            }
        }

        /// <summary>
        /// Saves the form's current values and custom fields as a template under the key "M6M7M1".
        /// </summary>
        public void Mnu_SaveTmpl_Click(System.Object eventSender, System.EventArgs eventArgs)
        {
            FormManager.Frm_Sve_Tmp(this, "M6M7M1", this._udfMan);
        }
    }
}
