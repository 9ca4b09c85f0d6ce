/*
 * Validates and saves a vendor record, then handles the form's template, menu, tab, combo box and
 * text box events. The save handler checks the header fields, custom fields, direct deposit and
 * EFT settings, and the edition-specific tax ID formats. It then writes the record, reconciles the
 * stored e-mail and fax lists against the grid, and saves the contact grid, attachments and custom
 * fields in one transaction before committing. The other handlers pull fields from a template,
 * move to the tab that owns the control being entered, and pass keys through FormManager helpers.
 * Security mode and field-history mode can swallow keystrokes, and the search box does not change
 * the unsaved-changes flag.
 */
using ZalriRix.BusinessLogic;
using ZalriRix.DataAccess;
using ZalriRix.MasterBuilder.AppInit;
using ZalriRix.MasterBuilder.CodePort.Controls;
using ZalriRix.MasterBuilder.CodePort.DLLs;
using ZalriRix.MasterBuilder.CrossCutting.Helpers;
using ZalriRix.MasterBuilder.Data;
using ZalriRix.MasterBuilder.Forms.Common;
using ZalriRix.MasterBuilder.Forms.Estimating;
using ZalriRix.MasterBuilder.Forms.GridForms;
using ZalriRix.MasterBuilder.ModifiedCode;
using ZalriRix.MasterBuilder.UIManagement;
using ZalriRix.MasterBuilder.UserMessages;
using ZalriRix.Messaging;
using ZalriRix.StringUtilities;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Text.RegularExpressions;
using System.Windows.Forms;

namespace ZalriRix.MasterBuilder.Forms.AP
{
    partial class Frm4_4
    {
		#region event handlers

		/// <summary>
		/// Any failed check returns early with a message shown or focus moved, so nothing is
		/// written until every validation step passes. Num is the numeric value of the record
		/// number box Text1[0]; tMPnum keeps its string form for matching against invalidData after
		/// the commit.
		/// </summary>
		public void Mnu_Save_Click(Object eventSender, EventArgs eventArgs)
        {
            // RecNum receives the saved record's number from Dbs_Sav_Frm and is reused for the
            // grid, attachments and custom fields. It stays 0 when that save is refused.
            decimal RecNum = 0;
            string drpWhr = string.Empty;
            string tMPnum = string.Empty;
            decimal Num = 0;

            // Security Dialogue
            if (UserMessages.MessageStrings.Sec_Msg(GlobalConstants.CurUsr, FrmSave)) { return; }

            // Validate
            Num = MBString.Str_Num_Val(Text1[0].Text);
            tMPnum = Num.ToString();
            // Frm_Vfy_Txt returning 0 means a header field failed verification, and the save
            // stops.
            if (FormManager.Frm_Vfy_Txt(this, Num) == 0) { return; }
            // On a bad ACH e-mail address, focus goes to a different box depending on the edition:
            // Text1[52] under pe500, otherwise Text1[47]. Text1_Enter places both on tab 4.
            if (IsInvalidACHEmailAddress())
            {
                if (GateKeeper.GetProductEdition() == ProductEdition.pe500)
                {
                    FormManager.Frm_Set_Fcs(Text1[52]);
                    return;
                }
                FormManager.Frm_Set_Fcs(Text1[47]);
                return;
            }
            // A nonzero result from the Grid1 check stops the save.
            if (DBFunctions.Dbs_Grd_Vld(Grid1, 0) != 0) { return; }           

            //user defined fields validation and maintenance
            string tableDotFieldName = string.Empty;

            // Custom field data is loaded for the current record number only when nothing has been
            // populated yet, so the checks below have entries to inspect.
            if (_udfMan.UDFData.Count == 0)
            {
                _udfMan.Populate(ThsFle, MBString.Str_Num_Val(Text1[0].Text));
            }

            if (_udfMan.UDFData.Count > 0)
            {
                #region Bolted On / Custom Field Procedures On Save
                // When the embedded custom field panel is visible, its own text verification runs
                // while it has focus, and focus returns to the form afterwards. Otherwise the
                // entries are checked through FormManager, and a failure opens the custom fields
                // screen marked as invalid.
                if (customFields != null && customFields.Visible == true)
                {
                    customFields.Focus();

                    if (FormManager.Frm_Vfy_Txt(customFields, Num) == 0) { return; }
                    this.Focus();
                }
                else if (!FormManager.IsValidCustomFieldEntries(_udfMan))
                {
                    UserDefinedFields.DefInstance.HasInvalidEntry = true;
                    ShowCustomFieldsScreen(false, true);
                    return;
                }
                #endregion
            }

            // Required custom fields are checked even when no custom field data exists. The name
            // of the first missing field comes back in tableDotFieldName and is handed to
            // whichever screen is shown so it can focus that field.
            if (FormManager.HasUDFRequiredFields(_udfMan, Num, out tableDotFieldName) == false)
            {
                // The conditional operator binds loosest, so this reads as (IsBoltedEntryScreen &&
                // customFields != null) ? customFields.Visible : false. Visible is therefore never
                // read on a null panel.
                if (_udfMan.IsBoltedEntryScreen == true && customFields != null ? customFields.Visible == true : false)
                {
                    customFields.MissingTableDotField = tableDotFieldName;
                    customFields.Focus();
                    customFields.SetFocusToMissingRequiredField();
                    return;
                }
                else
                {
                    UserDefinedFields.DefInstance.MissingTableDotField = tableDotFieldName;
                    ShowCustomFieldsScreen(false, true);
                    return;
                }
            }
            //end user defined fields validation and maintenance

            if (Check1[2].CheckState == CheckState.Checked &&
                !ValidDirectDeposit())
            {
                return;
            }

            if (Check1[3].CheckState == CheckState.Checked &&
                !ValidEFT())
            {
                return;
            }
           
            // The tax form type is the index selected in Combo1[2]; which indexes are checked
            // depends on the edition tested below.
            int taxFormValueType = Combo1[2].SelectedIndex;

            #region taxType validation

            // For pe100, an owner name in Text1[15] is required when three things hold: the type
            // index is 1 through 6, Text1[8] is not empty, and its ID has the exact shape three
            // digits, dash, two digits, dash, four digits. For example, "123-45-6789" with no
            // owner blocks the save, while "12-3456789" passes.
            if (GateKeeper.GetProductEdition() == ProductEdition.pe100)
            {
                int taxFormType = taxFormValueType;

                if (((0 < taxFormType) && (taxFormType < 7)) &&
                     (Text1[8].Text.Length > 0) &&
                     (Text1[15].Text.Length == 0))
                {
                    if (Regex.IsMatch(Text1[8].Text, "^\\d\\d\\d\\-\\d\\d\\-\\d\\d\\d\\d$"))
                    {

                        string errMsg = "Unable to save. Owner name is required for 1099 processing if the vendor's Federal ID# is a social security number.";
                        errMsg += "\n";
                        errMsg += "\nSocial security numbers (SSN) are formatted as 'XXX-XX-XXXX' and employer identification numbers (EIN) are formatted as 'XX-XXXXXXX.'";

                        MBMessageBox.mbMsgBox(errMsg);
                        FormManager.Frm_Set_Fcs(Text1[15]);
                        return;
                    }
                }
            }
            else if (GateKeeper.GetProductEdition() == ProductEdition.pe500)
            {
                // For pe500, only type indexes 1 and 2 get ID checks; any other index, including
                // 0, skips straight to saving.
                int taxFormType = taxFormValueType;
                string headerId = Text1[8].Text;
                bool hasOwnerName = (Text1[15].Text.Length > 0);

                // Type 1 accepts nine digits, either plain or grouped 3-3-3 with dashes:
                // "123456789" and "123-456-789" pass, "12345678" fails. Once the ID passes, an
                // owner name is also required.
                if (taxFormType == 1) // T5
                {                    
                    bool idIsSin = (Regex.IsMatch(headerId, "^\\d\\d\\d\\-\\d\\d\\d\\-\\d\\d\\d$") ||
                                    Regex.IsMatch(headerId, "^\\d\\d\\d\\d\\d\\d\\d\\d\\d$"));

                    if (!idIsSin)
                    {
                        var errMsg = "Unable to save. The T5018 ID# you entered is not valid. ";
                        errMsg += "The vendor's T5018 ID# needs to be a social insurance number if the vendor's T5018 Type is set to '" + Combo1[2].Text + ".'";
                        errMsg += "\n\nSocial insurance numbers (SIN) are 9 digits that can be entered with or without dashes, as 'XXX-XXX-XXX' or 'XXXXXXXXX.'";

                        MBMessageBox.mbMsgBox(errMsg);
                        FormManager.Frm_Set_Fcs(Text1[8]);
                        return;
                    }
                    else
                    {
                        if (!hasOwnerName)
                        {
                            MBMessageBox.mbMsgBox("Unable to save. The Owner field is required for T5018 processing if the vendor's T5018 Type is set to " + Combo1[2].Text + ".");
                            FormManager.Frm_Set_Fcs(Text1[15]);
                            return;
                        }
                    }
                }

                // Type 2 accepts the same two nine-digit forms, or fifteen characters made of nine
                // digits, two letters and four digits, such as "123456789AB0001". No owner name is
                // required for this type.
                if (taxFormType == 2) // T4A(P)
                {
                    bool idIsAccountNum = (Regex.IsMatch(headerId, "^\\d\\d\\d\\d\\d\\d\\d\\d\\d[a-zA-Z][a-zA-Z]\\d\\d\\d\\d$") ||
                                            Regex.IsMatch(headerId, "^\\d\\d\\d\\-\\d\\d\\d\\-\\d\\d\\d$") ||
                                            Regex.IsMatch(headerId, "^\\d\\d\\d\\d\\d\\d\\d\\d\\d$"));

                    if (!idIsAccountNum)
                    {
                        // format not valid
                        var errMsg = "Unable to save. The T5018 ID# you entered is not valid. ";
                        errMsg += "The vendor's T5018 ID# needs to be a 15-character account number or a nine-digit business number when the vendor's T5018 Type is set to '" + Combo1[2].Text + ".'";
                        errMsg += "\n\nAccount numbers consist of the nine-digit business number, a two-letter program identifier, and a four-digit reference number; business numbers are nine digits that can be entered with or without dashes, as 'XXX-XXX-XXX' or 'XXXXXXXXX.'";

                        MBMessageBox.mbMsgBox(errMsg);
                        FormManager.Frm_Set_Fcs(Text1[8]);
                        return;
                    }
                }
            }

            #endregion

            // UpdSuc becomes true only after the commit, so the post-save steps run only when the
            // whole transaction went through. A caught SQL exception leaves it false.
            bool UpdSuc = false;

            // The connection and transaction are disposed by their using blocks on every path out,
            // including the early return and the catch.
            using (var cn = DatabaseConnection.singleton.Database.CreateConnection())
            {
                try
                {
                    using (var trn = cn.BeginTransaction())
                    {
                        string newGuid = string.Empty;

                        // LstRcd is passed by reference, and newGuid comes back as the saved
                        // record's identifier. It is later written as _idref on the grid lines and
                        // passed to the custom field save.
                        RecNum = DBFunctions.Dbs_Sav_Frm(trn, ref LstRcd, ThsFle, this, drpWhr, out newGuid);

                        // A zero RecNum means the record was not saved. The handler returns before
                        // Commit, and UpdSuc stays false.
                        if (RecNum == 0)
                        {
                            return;
                        }


                        // The vendor's stored addresses arrive as one tab-separated string. Each
                        // pass takes the next entry off loc_Lst through the ref argument, and the
                        // loop ends when the string is empty.
                        string loc_Lst = DBFunctions.Dbs_Read_Distribution_List(trn, "emllst",
                                                        "e_mail", Text1[0].Text, "V");
                        while (loc_Lst.Length > 0)
                        {
                            // The query doubles any single quote in the address so it stays inside
                            // the SQL literal. It matches the value with a trailing space, as it
                            // does for the 'V ' entity type.
                            string editedEmail = MBString.Str_Nxt_Stx(ref loc_Lst, "\t");
                            // Update Query
                            string upd_Qry = "SELECT e_mail FROM emllst" +
                                            " WHERE ent_id = " + Num.ToString() + " And enttyp = 'V ' And e_mail = '" + editedEmail.Replace("'", "''") + " '";
                            // FindLineRefForEmail finds the grid row this stored address was
                            // loaded into; an empty result means no row references it.
                            string email_lineRef = FindLineRefForEmail(editedEmail);
                            bool editedEmailValid = false;

                            if (email_lineRef.Length > 0)//if value from db was edited on the grid, user didn't delete it
                            {
                                // Column 5 holds the address. A changed, non-empty value
                                // overwrites the stored one through the query's match. An empty
                                // value leaves editedEmailValid false, so the stored row is
                                // deleted below.
                                string value = GetCellTextByLineRef(email_lineRef, 5);
                                if (value.Length > 0) //if the length is 0, the distribution list line for that row was deleted, otherwise the list row was edited
                                {
                                    editedEmailValid = true;
                                    if (value != editedEmail)
                                    {
                                        DataAccess.MiddleMan.Dbs_Upd_Qry(trn, upd_Qry, "e_mail", value);
                                    }
                                }
                            }
                            else //if no line ref, then the email is new, and added to the grid, user didn't delete it
                            {
                                // With no line reference, the stored address survives only if
                                // ScheduleEmailOrFaxExistsInGrid still finds it in column 5.
                                editedEmailValid = ScheduleEmailOrFaxExistsInGrid(editedEmail, 5);
                            }
                            if (!editedEmailValid) // delete db valus only if the amil was blanked out, or deleted
                            {
                                DataAccess.MiddleMan.DeleteRecords(trn, upd_Qry);
                            }
                        }

                        // The fax list is reconciled the same way: faxnum values from faxlst are
                        // compared against grid column 7.
                        string loc_List = DBFunctions.Dbs_Read_Distribution_List(trn, "faxlst",
                                                            "faxnum", Text1[0].Text, "V");
                        while (loc_List.Length > 0)
                        {
                            string editedFax = MBString.Str_Nxt_Stx(ref loc_List, "\t");
                            // Update Query
                            string upd_Qry = "SELECT faxnum FROM faxlst" +
                                            " WHERE ent_id = " + Num.ToString() + " And enttyp = 'V ' And faxnum = '" + editedFax.Replace("'", "''") + " '";
                            string fax_lineRef = FindLineRefForFax(editedFax);
                            bool editedFaxValid = false;

                            if (fax_lineRef.Length > 0)//if value from db was edited on the grid, user didn't delete it
                            {
                                string value = GetCellTextByLineRef(fax_lineRef, 7);
                                if (value.Length > 0) //if the length is 0, the distribution list line for that row was deleted, otherwise the list row was edited
                                {
                                    editedFaxValid = true;
                                    if (value != editedFax)
                                    {
                                        DataAccess.MiddleMan.Dbs_Upd_Qry(trn, upd_Qry, "faxnum", value);
                                    }
                                }
                            }
                            else //if no line ref, then the fax is new, and added to the grid, user didn't delete it
                            {
                                editedFaxValid = ScheduleEmailOrFaxExistsInGrid(editedFax, 7);
                            }
                            if (!editedFaxValid) // delete db valus only if the fax was blanked out, or deleted
                            {
                                DataAccess.MiddleMan.DeleteRecords(trn, upd_Qry);
                            }
                        }

                        // Line identifiers are assigned before SaveGrid writes Grid1 into vndcnt.
                        // That write overrides _idref and recnum with the new record's GUID and
                        // number, which ties each contact line to this vendor.
                        Assign_LineGuids();

                        var strWhrOvr = new System.Collections.Generic.Dictionary<string, string>
                        {
                            {"_idref", newGuid},
                            {"recnum", RecNum.ToString()}
                        };

                        DBFunctions.SaveGrid(trn, "vndcnt", Grid1, strWhrOvr);

                        // Attachments are pointed at RecNum, passed as both arguments, and saved
                        // in the same transaction. Custom fields are then re-parented and saved
                        // the same way.
                        _dropMan.UpdateAttachments(RecNum, RecNum);
                        _dropMan.Save(trn);

                        _udfMan.UpdateParentRecord(RecNum);
                        _udfMan.Save(trn, newGuid);

                        // Commit is reached only after every write above has run. An SQL exception
                        // at any step goes to the catch, which logs it and shows the message.
                        trn.Commit();

                        // If this record number is the one held in invalidData, that entry's
                        // resolution becomes Replace, but only once the commit has succeeded.
                        if (invalidData != null && invalidData.Record == tMPnum)
                        {
                            invalidData.Resolution = InvDataResoltuion.Replace;
                        }

                        UpdSuc = true;
                    }
                }
                catch (NorveTor.SQL.Exceptions.SQLException e)
                {
                    Sage.Diagnostics.Log.Exception(e);
                    MessageStrings.ShowSQLErrorMessage(e.Message);
                }
            }

            if (UpdSuc == true)
            {
                // When AssNew is -1, an extra message is shown for the saved record number.
                if (GlobalConstants.AssNew == -1)
                {
                    DBFunctions.Dbs_Sav_Frm_AssNewMsg(RecNum);
                }

                // Clearing Changes on both the form and the custom field manager marks the record
                // as saved. LstRcd takes the numeric form of the record number box.
                Changes = 0;
                _udfMan.Changes = false;
                LstRcd = (MBString.Str_Num_Val(Text1[0].Text).ToString());
                // When SavBtn is nonzero, the handler sets SavSuc to -1 and returns, leaving the
                // saved record on screen. Otherwise the form is reset through Mnu_New_Click.
                if (SavBtn != 0)
                {
                    SavSuc = -1;
                    return;
                }
                Mnu_New_Click(Mnu_New, eventArgs);
                // When OnlFrm is nonzero, the saved record number is passed back in DlgTxt and the
                // form exits.
                if (OnlFrm != 0)
                {
                    GlobalConstants.DlgTxt = RecNum.ToString();
                    Mnu_Exit_Click(Mnu_Exit, eventArgs);
                }
                GlobalConstants.DlgCnl = 0;
            }
        }
		/// <summary>
		/// Stores the form's current values, including custom fields, as a template under the
		/// "M4M4" key.
		/// </summary>
		public void Mnu_SaveTmpl_Click(Object eventSender, EventArgs eventArgs)
		{
			FormManager.Frm_Sve_Tmp(this, "M4M4", _udfMan);
		}
		/// <summary>
		/// Opens the template picker; a non-empty DlgTxt afterwards means a template was chosen and
		/// gets loaded. The Template menu is disabled when NumTmpl is 0.
		/// </summary>
		public void Mnu_Template_Click(Object eventSender, EventArgs eventArgs)
		{
			GlobalConstants.TmpltFrm = "M4M4";
			FormManager.Frm_Shw_Frm(Forms.Common.Templates.DefInstance, 1);
			if (GlobalConstants.DlgTxt != "")
			{
				FormManager.Frm_Lod_Tmp(this, "M4M4", GlobalConstants.DlgTxt, ref Changes, _udfMan);
                // take out the important note field on load of the template
                DisplayImportantNote("");

                // The embedded custom field panel is shown only when the screen uses it and the
                // template supplied custom field data.
                if (_udfMan.IsBoltedEntryScreen && _udfMan.UDFData.Count > 0)
                {
                    ShowCustomFieldsScreen(true, false);
                }

                // After loading, the blocks below blank fields so template values never reach
                // them: Text1[33] and Text1[34], the grid line references, the direct deposit
                // check box with Text1[45] and Text1[46], Combo1[7] (reset to its first item), and
                // the EFT check box with Text1[48] through Text1[50].
                Text1[33].Text = "";
                Text1[34].Text = "";
                ClearLineRef();

                Check1[2].CheckState = CheckState.Unchecked;

                for (int i = 45; i <= 46; i++)
                {
                    Text1[i].Text = "";
                }
                Combo1[7].SelectedIndex = 0;

                Check1[3].CheckState = CheckState.Unchecked;

                for (int i = 48; i <= 50; i++)
                {
                    Text1[i].Text = "";
                }

                // Attachments are re-owned by whatever record number is now in Text1[0], in both
                // numeric and text form.
                _dropMan.UpdateParentOwner(MBString.Str_Num_Val(Text1[0].Text), MBString.Str_Num_Val(Text1[0].Text), Text1[0].Text);
            }
			if (GlobalConstants.NumTmpl == 0)
			{
				Mnu_Template.Enabled = false;
			}
		}
		/// <summary>
		/// When the grid edit box Text2 has focus, the undo goes through the grid control helper.
		/// Any other control receives a Ctrl+Z keystroke.
		/// </summary>
		public void Mnu_Undo_Click(Object eventSender, EventArgs eventArgs)
		{
			if ((ActiveControl.Name).ToUpper() == "TEXT2")
			{
				GridManager.Grd_Ctl(Grid1, Text2, 90, 2);
				return;
			}
			SendKeys.Send("^Z");
		}
		/// <summary>
		/// A restricted menu tag blocks the action. Otherwise this builds a query listing the
		/// vndrmt remit rows by recnum and opens the generic grid form with DlgEdt set to -1.
		/// </summary>
		public void Mnu_VendorRemit_Click(Object eventSender, EventArgs eventArgs)
		{
			if (((ToolStripMenuItem)eventSender).Tag != null && FormManager.FormActionRestrictedSecurity(((ToolStripMenuItem)eventSender).Tag.ToString())) return;

            GlobalConstants.DlgEdt = -1;
			GlobalConstants.DlgTxt = "Select vndrmt.recnum, vndrmt.rmtnme, vndrmt.rmtad1, vndrmt.rmtad2, vndrmt.rmtcty, vndrmt.rmtzip, vndrmt.ntetxt From vndrmt Order By vndrmt.recnum";
			GlobalConstants.DlgTtl = "Vendor Remit Information";
			FormManager.Frm_Shw_Frm(null, 1, "GridForm");
		}
                /// <summary>
                /// Clicking a combo box or changing its selection sets Changes to -1, which marks
                /// the form as edited.
                /// </summary>
                private void PchComb_Click(Object eventSender, EventArgs eventArgs)
		{
			Changes = -1;
		}
		private void PchComb_SelectedIndexChanged(Object eventSender, EventArgs eventArgs)
		{
			PchComb_Click(eventSender, eventArgs);
		}
        /// <summary>
        /// Entering any of these combo boxes switches to tab 3 first, so the control is visible.
        /// </summary>
        private void PchComb_Enter(System.Object eventSender, System.EventArgs eventArgs)
        {
            if (SSTab1.SelectedIndex != 3)
            {
                SSTab1.SelectedIndex = 3;
            }
            FormManager.Frm_Cmb_Gfc(PchComb);
        }
        /// <summary>
        /// While security mode is on, only F7 gets through, and every other key is swallowed. After
        /// processing, the control's security indicator is refreshed.
        /// </summary>
        private void PchComb_KeyDown(Object eventSender, KeyEventArgs eventArgs)
        {
            if (IsShowingSecurity && eventArgs.KeyCode != Keys.F7)
            {
                eventArgs.Handled = true;
                return;
            }
            int KeyCode = (int)eventArgs.KeyCode;
            FormManager.Frm_Cmb_Dwn(PchComb, ref KeyCode);
            if (IsShowingSecurity)
            {
                FormManager.UpdateSecurityIndicator(PchComb);
            }
        }
		/// <summary>
		/// Frm_Cmb_Prs may change the key or set it to 0. A 0 marks the event handled, and the
		/// possibly altered character is written back.
		/// </summary>
		private void PchComb_KeyPress(Object eventSender, KeyPressEventArgs eventArgs)
		{
			int KeyAscii = eventArgs.KeyChar;
			FormManager.Frm_Cmb_Prs(ref KeyAscii);
			if (KeyAscii == 0)
			{
				eventArgs.Handled = true;
			}
			eventArgs.KeyChar = Convert.ToChar(KeyAscii);
		}
		private void RFPCombo_Click(Object eventSender, EventArgs eventArgs)
		{
			Changes = -1;
		}
		private void RFPCombo_SelectedIndexChanged(Object eventSender, EventArgs eventArgs)
		{
			RFPCombo_Click(eventSender, eventArgs);
		}
		private void RFPCombo_Enter(System.Object eventSender, System.EventArgs eventArgs)
		{
			if (SSTab1.SelectedIndex != 3)
			{
				SSTab1.SelectedIndex = 3;
			}
			FormManager.Frm_Cmb_Gfc(RFPCombo);
		}
		private void RFPCombo_KeyDown(Object eventSender, KeyEventArgs eventArgs)
		{
            if (IsShowingSecurity && eventArgs.KeyCode != Keys.F7)
            {
                eventArgs.Handled = true;
                return;
            }
			int KeyCode = (int)eventArgs.KeyCode;
			FormManager.Frm_Cmb_Dwn(RFPCombo, ref KeyCode);
            if (IsShowingSecurity)
            {
                FormManager.UpdateSecurityIndicator(RFPCombo);
            }
		}
		private void RFPCombo_KeyPress(Object eventSender, KeyPressEventArgs eventArgs)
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
		/// Each tab change moves focus to that tab's first field. Tab 4 focuses the EFT box
		/// Check1[3] under pe500 and the direct deposit box Check1[2] otherwise. The new index is
		/// then recorded in SSTab1PreviousTab.
		/// </summary>
		private void SSTab1_SelectedIndexChanged(Object eventSender, EventArgs eventArgs)
		{
			switch(SSTab1.SelectedIndex) {
				case 0 : 
					FormManager.Frm_Set_Fcs(Text1[15]); 
					break;
				case 1 : 
					FormManager.Frm_Set_Fcs(Text1[8]); 
					break;
				case 2 : 
					FormManager.Frm_Set_Fcs(Text1[28]); 
					break;
				case 3 : 
					FormManager.Frm_Set_Fcs(RFPCombo); 
					break;
				case 4 : 
                    if (GateKeeper.GetProductEdition() == ProductEdition.pe500)
                    {
                        FormManager.Frm_Set_Fcs(Check1[3]);
                        
                    }
                    else
                    {
                        FormManager.Frm_Set_Fcs(Check1[2]);
                    }
                    break;
			}
			SSTab1PreviousTab = SSTab1.SelectedIndex;
		}
		private void SubComb_Click(Object eventSender, EventArgs eventArgs)
		{
			Changes = -1;
		}
		private void SubComb_SelectedIndexChanged(Object eventSender, EventArgs eventArgs)
		{
			SubComb_Click(eventSender, eventArgs);
		}
        private void SubComb_Enter(System.Object eventSender, System.EventArgs eventArgs)
        {
            if (SSTab1.SelectedIndex != 3)
            {
                SSTab1.SelectedIndex = 3;
            }
            FormManager.Frm_Cmb_Gfc(SubComb);
        }
        private void SubComb_KeyDown(Object eventSender, KeyEventArgs eventArgs)
        {
            if (IsShowingSecurity && eventArgs.KeyCode != Keys.F7)
            {
                eventArgs.Handled = true;
                return;
            }

            int KeyCode = (int)eventArgs.KeyCode;
            FormManager.Frm_Cmb_Dwn(SubComb, ref KeyCode);
            if (IsShowingSecurity)
            {
                FormManager.UpdateSecurityIndicator(SubComb);
            }
        }
		private void SubComb_KeyPress(Object eventSender, KeyPressEventArgs eventArgs)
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
	         /// Maps the entered box's index in Text1 to the tab that holds it and switches to that
	         /// tab when it isn't showing. Indexes 0, 1, 2 and 39 never change the tab.
	         /// </summary>
	         private void Text1_Enter(System.Object eventSender, System.EventArgs eventArgs)
        {
            LstFcs = 0;
            switch(Array.IndexOf(this.Text1, eventSender))
            {
                case 4 : 
                case 5 : 
                case 6 : 
                case 7 : 
                case 15 : 
                case 18 : 
                case 19 : 
                case 25 : 
                case 36 : 
                    if (SSTab1.SelectedIndex != 0)
                    { 
                        SSTab1.SelectedIndex = 0;
                    } 
                    break;
                case 8 : 
                case 9 : 
                case 10 : 
                case 11 : 
                case 26 : 
                case 30 : 
                case 31 : 
                case 32 : 
                case 33 : 
                case 34 : 
                    if (SSTab1.SelectedIndex != 1)
                    { 
                        SSTab1.SelectedIndex = 1;
                    } 
                    break;
                case 20 : 
                case 23 : 
                case 24 : 
                case 27 : 
                case 28 : 
                case 29 : 
                case 37 : 
                case 53 : 
                    if (SSTab1.SelectedIndex != 2)
                    { 
                        SSTab1.SelectedIndex = 2;
                    } 
                    break;
                case 21 : 
                case 22 : 
                case 38 : 
                    if (SSTab1.SelectedIndex != 3)
                    { 
                        SSTab1.SelectedIndex = 3;
                    } 
                    break;
                case 45 : 
                case 46 : 
                case 47 : 
                case 48 : 
                case 49 : 
                case 50 : 
                case 51 : 
                case 52 : 
                    if (SSTab1.SelectedIndex != 4)
                    { 
                        SSTab1.SelectedIndex = 4;
                    } 
                    break;
                case 0 : 
                    break;
                case 1 : 
                    break;
                case 2 : 
                    break;
                case 39 : 
                    break;
                default : 
                    // For any unlisted index, switching to tab 0 fires
                    // SSTab1_SelectedIndexChanged, which focuses Text1[15]. The entered box is
                    // therefore focused again afterwards.
                    if (SSTab1.SelectedIndex != 0)
                    { 
                        SSTab1.SelectedIndex = 0;
                        FormManager.Frm_Set_Fcs(Text1[Array.IndexOf(this.Text1, eventSender)]);
                    } 
                    break;
            }
            // On entering the search box Text1[39], the "phone# search" prompt text is cleared
            // (matched in any case), and its font is set back to regular.
            if (Array.IndexOf(this.Text1, eventSender) == 39 && Text1[39].Text.ToLower() == "phone# search")
            {
                Text1[39].Text = "";
                Text1[39].Font = new System.Drawing.Font(Text1[39].Font.Name, Text1[39].Font.Size, System.Drawing.FontStyle.Regular);
            }
            FormManager.Frm_Txt_Gfc(ref Changes, Text1[Array.IndexOf(this.Text1, eventSender)]);
        }
        private void Text1_KeyDown(Object eventSender, System.Windows.Forms.KeyEventArgs eventArgs)
        {
            // In field-history mode, F12 on a box with recorded changes opens that field's history
            // for this vendor. Every key is swallowed while the mode is on.
            if (IsShowingFieldHistory)
            {
                var control = (VbxTextBox)eventSender;
                if (control.HasChangeHistory && eventArgs.KeyCode == Keys.F12)
                {
                    var ctl = (VbxTextBox)eventSender;
                    RecordHistory.ShowFieldHistory(headerHistories, ctl.DataField, "Vendor", Text1[0].Text, this);
                }
                eventArgs.Handled = true;
                return;
            }
            if (IsShowingSecurity && eventArgs.KeyCode != Keys.F7)
            {   // Cannot enter form while security has been requested for another field.
                eventArgs.Handled = true;
                return;
            }
            int KeyCode = (int)eventArgs.KeyCode;
            // Modifier flags sit above the key code in KeyData, so dividing by 0x10000 leaves only
            // them. For example, Ctrl+Shift+A is 0x30041 and gives 3, while Shift alone gives 1,
            // Ctrl 2 and Alt 4.
            int Shift = (int)eventArgs.KeyData / 0x10000;
            int PrvChg;

            // Changes is saved so that typing in the search box Text1[39] can be undone from the
            // change flag after the key helper runs.
            PrvChg = Changes;
            if (Array.IndexOf(this.Text1, eventSender) == 39)
            {
                Text1[39].ForeColor = System.Drawing.Color.FromKnownColor(System.Drawing.KnownColor.WindowText);
            }
            LstFcs = 0;
            FormManager.Frm_Key_Dwn(Text1[Array.IndexOf(this.Text1, eventSender)], KeyCode, Shift, ref Changes);
            if (IsShowingSecurity)
            {
                FormManager.UpdateSecurityIndicator(Text1[Array.IndexOf(this.Text1, eventSender)]);
            }
            if (Array.IndexOf(this.Text1, eventSender) == 39)
            {
                Changes = PrvChg;
            }
            // Enter (13) in Text1[32] lets pending messages run, switches to tab 1 and focuses
            // Text1[28]. Enter in Text1[37] switches to tab 2.
            if (KeyCode == 13)
            {
                if (Array.IndexOf(this.Text1, eventSender) == 32)
                {
                    System.Windows.Forms.Application.DoEvents();
                    SSTab1.SelectedIndex = 1;
                    FormManager.Frm_Set_Fcs(Text1[28]);
                }
            }
            if (KeyCode == 13)
            {
                if (Array.IndexOf(this.Text1, eventSender) == 37)
                {
                    System.Windows.Forms.Application.DoEvents();
                    SSTab1.SelectedIndex = 2;
                }
            }
        }
        /// <summary>
        /// Frm_Txt_Lng may adjust or cancel the character and update Changes. For the search box,
        /// the earlier Changes value is restored, and a cancelled character (0) is marked handled.
        /// </summary>
        private void Text1_KeyPress(Object eventSender, System.Windows.Forms.KeyPressEventArgs eventArgs)
        {
            int KeyAscii = eventArgs.KeyChar;
            int PrvChg;

            PrvChg = Changes;
            FormManager.Frm_Txt_Lng(ref Changes, ref KeyAscii, Text1[Array.IndexOf(this.Text1, eventSender)]);
            if (Array.IndexOf(this.Text1, eventSender) == 39)
            {
                Changes = PrvChg;
            }
            if (KeyAscii == 0)
            {
                eventArgs.Handled = true;
            }
            eventArgs.KeyChar = Convert.ToChar(KeyAscii);
        }
		#endregion
	}
}
