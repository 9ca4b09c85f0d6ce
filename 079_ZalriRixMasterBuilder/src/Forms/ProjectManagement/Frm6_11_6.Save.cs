/*
 * Handles saving, printing and templates for a form with a header in the Text1 box array and four
 * tab pages of grids. It also handles the keyboard, focus and mouse events that move edits between
 * the floating text boxes Text2 to Text5 and Grid1 to Grid4. A save runs a chain of checks, then
 * writes the header, the four grids, three string-held grids, attachments and custom fields on one
 * transaction, and finally resets the form. State is shared through instance fields such as
 * Changes, LstFcs and lastNewRecordNumber, and through GlobalConstants values set here for other
 * forms. Mnu_SavePrint_Click relies on the save leaving the record number in lastNewRecordNumber,
 * and Pick_List relies on the selected tab to choose its lookup table.
 */
namespace ZalriRix.MasterBuilder.Forms.ProjectManagement {
	using System;
	using System.Collections.Generic;
	using System.Windows.Forms;
	using ZalriRix.MasterBuilder.CodePort;
	
	internal partial class Frm6_11_6 : ZalriRix.MasterBuilder.CodePort.Controls.VbxForm
	{

         /// <summary>
         /// Saves the header record and all four grids in one database transaction, but only after
         /// a chain of gates, each of which can end the handler early: the security check, the
         /// change check, the edit lock, header and grid validation, and the custom field checks.
         /// On success it clears the change flags, invokes the New handler and leaves the saved
         /// record number in lastNewRecordNumber for Mnu_SavePrint_Click to read.
         /// </summary>
         public void Mnu_Save_Click(System.Object eventSender, System.EventArgs eventArgs)
         {
            string io_drspw = string.Empty;
            string lrp_drtot = string.Empty;
            string ol_lstrc = string.Empty;
			// Left unassigned here and set inside the transaction, then read after it; the
			// compiler accepts this because the catch block returns.
			decimal lintRecordId;
            string ls_tmtnme = string.Empty;
            decimal ol_lstrcL = 0;
            // Cleared first, so the field only carries a record number when this call reaches the
            // post-save block.
            lastNewRecordNumber = 0;

            //***************************************************************
            //*  Security and Lock Checks                                   *
            //***************************************************************
			if (ZalriRix.MasterBuilder.UserMessages.MessageStrings.Sec_Msg(GlobalConstants.CurUsr, this.FrmSave))
			{
				// A true result from Sec_Msg ends the save before anything is validated or
				// written.
				return;
			}
			// Only -1 counts as changed here, and any other return leaves the handler doing
			// nothing, whereas Mnu_SavePrint_Click treats any nonzero value as changed.
			if (IsRecordChanged() == - 1)
			{
				// Text1[0] holds the record number; 0 means the form holds a new record, which
				// decides both the lock check below and the focus step after the save.
				ol_lstrcL = ZalriRix.StringUtilities.MBString.Str_Num_Val( Text1[0].Text);
				// JobAct is set from Text1[3] before any check runs, so it is updated even when
				// the save later stops.
				GlobalConstants.JobAct = ZalriRix.StringUtilities.MBString.Str_Num_Val( Text1[3].Text).ToString();
				// An existing record (number above 0) with Check1[2] checked and LckEdt at 1 is
				// refused with standard message 32; new records pass whatever the check box holds.
				if (ol_lstrcL > 0 && Check1[2].CheckState == System.Windows.Forms.CheckState.Checked && LckEdt == 1)
				{
					int lintResult = 0;
					ZalriRix.MasterBuilder.UserMessages.MessageStrings.Std_Msg(32, ref lintResult, string.Empty);
					return;
				}
				// Frm_Vfy_Txt gets the record number as well as the form; a return of 0 stops the
				// save.
				if (ZalriRix.MasterBuilder.UIManagement.FormManager.Frm_Vfy_Txt(this, ol_lstrcL) == 0)
				{
					return;
				}
				// The four grids are validated in order, and the first nonzero result stops the
				// save, so later grids are not checked once one fails.
				if (ZalriRix.MasterBuilder.Data.DBFunctions.Dbs_Grd_Vld(this.Grid1, 0, false) != 0)
				{
					return;
				}
				if (ZalriRix.MasterBuilder.Data.DBFunctions.Dbs_Grd_Vld(this.Grid2, 0, false) != 0)
				{
					return;
				}
				if (ZalriRix.MasterBuilder.Data.DBFunctions.Dbs_Grd_Vld(this.Grid3, 0, false) != 0)
				{
					return;
				}
                if (ZalriRix.MasterBuilder.Data.DBFunctions.Dbs_Grd_Vld(this.Grid4, 0, false) != 0)
                {
                    return;
                }

                // Since some screens do not allow access to the custom fields screen until the save button is hit, we need
                // and additional check for user created custom fields.
                io_drspw = string.Empty;
                // When no custom field data is loaded yet, it is populated now for this file and
                // record so the checks below have entries to test.
                if (_udfMan.UDFData.Count == 0)
                {
                    _udfMan.Populate(ThsFle, ZalriRix.StringUtilities.MBString.Str_Num_Val(Text1[0].Text));
                }

                if (_udfMan.UDFData.Count > 0)
                {
                    // If the custom fields form is open and visible, it is validated with the same
                    // Frm_Vfy_Txt call as the main form, and focus returns to this form only when
                    // that passes.
                    if (customFields != null && customFields.Visible)
                    {
                        customFields.Focus();
                        if (ZalriRix.MasterBuilder.UIManagement.FormManager.Frm_Vfy_Txt(customFields, ol_lstrcL) == 0)
                        {
                            return;
                        }
                        this.Focus();
                    }
                    else
                    {
                        //Validate the custom field entries before saving
                        if (!ZalriRix.MasterBuilder.UIManagement.FormManager.IsValidCustomFieldEntries(_udfMan))
                        {
                            // they contain an invalid field name in user defined list
                            ZalriRix.MasterBuilder.Forms.Common.UserDefinedFields.DefInstance.HasInvalidEntry = true;
                            // The shared UserDefinedFields instance is flagged before the screen
                            // is shown, and the save ends, so the user must save again after
                            // correcting the entries.
                            ShowCustomFieldsScreen(false, true);
                            return;
                        }
                    }
                }

                // we need to check the custom fields text boxes for required fields and save them as necessary
                if (ZalriRix.MasterBuilder.UIManagement.FormManager.HasUDFRequiredFields(_udfMan, ol_lstrcL, out io_drspw) == false)
                {
                    // An open bolted screen receives the name and moves focus to the missing field
                    // itself; otherwise the shared UserDefinedFields instance gets the name and
                    // the screen is opened.
                    if (_udfMan.IsBoltedEntryScreen == true && customFields != null && customFields.Visible)
                    {
                        customFields.MissingTableDotField = io_drspw;
                        customFields.Focus();
                        customFields.SetFocusToMissingRequiredField();
                    }
                    else
                    {
                        ZalriRix.MasterBuilder.Forms.Common.UserDefinedFields.DefInstance.MissingTableDotField = io_drspw;
                        ShowCustomFieldsScreen(false, true);
                    }
                    return;
                }



				//********************************************************
				//*  Enter DB Changes Here                               *
				//********************************************************
				using (NorveTor.SQL.Connection lcn_cnndtb = ZalriRix.DataAccess.DatabaseConnection.singleton.Database.CreateConnection())
				{
					try
					{
                        
                            // Everything from the header through the custom fields is written on
                            // this one transaction; the Commit at the end is its only commit, so
                            // an early return or an exception leaves it uncommitted.
                            using (NorveTor.SQL.Transaction transaction = lcn_cnndtb.BeginTransaction())
                            {
                                string sa_tmpl = string.Empty;
                                // Dbs_Sav_Frm writes the header, may update LstRcd by reference,
                                // and returns the record id plus sa_tmpl through out; an id of 0
                                // ends the save before any grid is written.
                                lintRecordId = ZalriRix.MasterBuilder.Data.DBFunctions.Dbs_Sav_Frm(transaction, ref LstRcd, ThsFle, this, lrp_drtot, out sa_tmpl);
                                if (lintRecordId == 0)
                                {
                                    return;
                                }
                                ol_lstrc = lintRecordId.ToString();
                                // Child rows are tied to the header by the _idref value from
                                // Dbs_Sav_Frm and by the record number; Grid1 to Grid3 share this
                                // one dictionary.
                                Dictionary<string, string> args = new Dictionary<string, string>();
                                args.Add("_idref", sa_tmpl);
                                args.Add("recnum", lintRecordId.ToString());
                                ZalriRix.MasterBuilder.Data.DBFunctions.SaveGrid(transaction, "fdrpln", Grid1, args);
                                ZalriRix.MasterBuilder.Data.DBFunctions.SaveGrid(transaction, "fdrpsb", Grid2, args);
                                ZalriRix.MasterBuilder.Data.DBFunctions.SaveGrid(transaction, "fdrpeq", Grid3, args);
                                // Daily Field Reports - visits/bids

                                Dictionary<string, string> bidargs = new Dictionary<string, string>();
                                bidargs.Add("_idref", sa_tmpl);
                                bidargs.Add("recnum", lintRecordId.ToString());
                                bidargs.Add("jobnum", ZalriRix.StringUtilities.MBString.Str_Num_Val(Text1[3].Text).ToString());
                                ZalriRix.MasterBuilder.Data.DBFunctions.SaveGrid(transaction, "fdrpun", Grid4, bidargs);

                                // A string-held grid is written when it has content or its change
                                // flag is -1, so a grid the user cleared to an empty string is
                                // still written while its flag is set.
                                if (IncGrd != "" || IncGrdChg == - 1)
                                {
                                    // Names the columns, in order, for the rows held in IncGrd;
                                    // the meeting and order grids below follow the same form with
                                    // their own tables.
                                    ls_tmtnme = "fdrpin.inctyp,fdrpin.dscrpt,fdrpin.inctim,fdrpin.ntetxt,fdrpin._idnum";
                                    ZalriRix.MasterBuilder.Data.DBFunctions.SaveGridFromString(transaction, "fdrpin", ls_tmtnme, IncGrd, args);
                                }
                                if (MtgGrd != "" || MtgGrdChg == - 1)
                                {
                                    ls_tmtnme = "fdrpmt.mettyp,fdrpmt.dscrpt,fdrpmt.presnt,fdrpmt.usrdf1,fdrpmt.ntetxt,fdrpmt._idnum";
                                    ZalriRix.MasterBuilder.Data.DBFunctions.SaveGridFromString(transaction, "fdrpmt", ls_tmtnme, MtgGrd, args);
                                }
                                if (OrdGrd != "" || OrdGrdChg == - 1)
                                {
                                    ls_tmtnme = "fdrpor.ordnum,fdrpor.ordtyp,fdrpor.dscrpt,fdrpor.usrdf1,fdrpor.ntetxt,fdrpor._idnum";
                                    ZalriRix.MasterBuilder.Data.DBFunctions.SaveGridFromString(transaction, "fdrpor", ls_tmtnme, OrdGrd, args);
                                }
                                // Attachments are assigned the job from Text1[3] and the new
                                // record id before they are saved, because a new record only has
                                // its id once Dbs_Sav_Frm returns.
                                _dropMan.UpdateAttachments(ZalriRix.StringUtilities.MBString.Str_Num_Val(Text1[3].Text), lintRecordId);
                                _dropMan.Save(transaction);
                                // The custom field manager likewise gets the record id before its
                                // save, together with the same _idref value the grids use.
                                _udfMan.UpdateParentRecord(lintRecordId);
                                _udfMan.Save(transaction, sa_tmpl);

                                transaction.Commit();
                        } 
                    }
					catch (NorveTor.SQL.Exceptions.SQLException sqlEx)
					{
						// Only SQL exceptions are caught: they are logged, shown to the user and
						// end the handler, so Changes stays set and the form keeps its data for
						// another attempt; other exception types propagate.
						Sage.Diagnostics.Log.Exception(sqlEx, "", "");
						ZalriRix.MasterBuilder.UserMessages.MessageStrings.ShowSQLErrorMessage(sqlEx.Message);
						return;
					}
				}

				//********************************************************
				//*  Standard Post-Save Activities                       *
				//********************************************************
				if (GlobalConstants.AssNew == - 1)
				{
					// With AssNew at -1, the new number is announced and kept for printing; the
					// else branch clears it.
					ZalriRix.MasterBuilder.Data.DBFunctions.Dbs_Sav_Frm_AssNewMsg(lintRecordId);
                    lastNewRecordNumber = lintRecordId;
				}
                else
                {
                    lastNewRecordNumber = 0; //this marks the save button as being used to track if a record is saved.
                }

				// Both flags are cleared before the New handler runs, so neither the form nor its
				// custom fields still count as changed.
				Changes = 0;
				_udfMan.Changes = false;
				Mnu_New_Click(this.Mnu_New, eventArgs);
				// For a record that was new when the save began, focus moves to Text1[1] and
				// lastNewRecordNumber is set to the new id whatever AssNew was. For example, a new
				// record saved as 120 leaves 120 here even when the else branch above had set 0.
				if (ol_lstrcL == 0)
				{
					ZalriRix.MasterBuilder.UIManagement.FormManager.Frm_Set_Fcs(Text1[1]);
                    lastNewRecordNumber = lintRecordId;                                                             
				}
			}
		}

		/// <summary>
		/// Saves first when the record has changes, then prints; with no changes it just clicks
		/// Print.
		/// </summary>
		private void Mnu_SavePrint_Click(System.Object sender, System.EventArgs e)
		{
            if (IsRecordChanged() != 0)
            {
                // we need to save the record first and then print it
                decimal oldRecordNum = ZalriRix.StringUtilities.MBString.Str_Num_Val( Text1[0].Text);
                // PerformClick runs Mnu_Save_Click before returning; its gates can end it without
                // saving, which the second IsRecordChanged call detects.
                Mnu_Save.PerformClick();

                //if the save did not happen we better quit
                if (IsRecordChanged() != 0)
                {
                    return;
                }
                // if all went well, we will print the current record
                decimal recordNumber = 0;
                // if there was an old record number then use it if not use the newly saved record number
                if (oldRecordNum > 0)
                {
                    recordNumber = oldRecordNum;
                }
                else
                {
                    recordNumber = lastNewRecordNumber;
                }
                
                //now we have a record let's print it for the user
                GlobalConstants.PrtRecNum = "fldrpt.recnum," + recordNumber.ToString();
               // Note: these are the security menu positions of this form
                GlobalConstants.RptMn1 = 6;
                GlobalConstants.RptMn2 = 11;
                GlobalConstants.RptMn3 = 6;
                ZalriRix.MasterBuilder.UIManagement.FormManager.Frm_Shw_Frm(ZalriRix.MasterBuilder.Forms.Common.ReportPrinting.DefInstance, System.Convert.ToInt32(Modal));
            }
            else
            {
                // we just need to print the current record
                Mnu_Print.PerformClick();
            }
		}
		/// <summary>
		/// Stores the form's current entries, with its custom fields, as a template under the
		/// "M6M11M6" key that the template menu and loader also use.
		/// </summary>
		public void Mnu_SaveTmpl_Click(System.Object eventSender, System.EventArgs eventArgs)
		{
			ZalriRix.MasterBuilder.UIManagement.FormManager.Frm_Sve_Tmp(this, "M6M11M6", _udfMan);
		}
		/// <summary>
		/// Opens the template picker for this form's key; a non-empty DlgTxt afterwards names the
		/// template, which is loaded into the form and its custom fields.
		/// </summary>
		public void Mnu_Template_Click(System.Object eventSender, System.EventArgs eventArgs)
		{
			GlobalConstants.TmpltFrm = "M6M11M6";
			ZalriRix.MasterBuilder.UIManagement.FormManager.Frm_Shw_Frm(ZalriRix.MasterBuilder.Forms.Common.Templates.DefInstance, 1);
			if (GlobalConstants.DlgTxt != "")
			{
				// Loading updates Changes by reference, so the loaded values count toward the
				// change state that the save checks.
				ZalriRix.MasterBuilder.UIManagement.FormManager.Frm_Lod_Tmp(this, "M6M11M6", GlobalConstants.DlgTxt, ref Changes, _udfMan);

                DisplayImportantNote("");

                if (_udfMan.IsBoltedEntryScreen && _udfMan.UDFData.Count > 0)
                {
                    // show the boltedd screen since all fields are hidden and are loaded from the template
                    // if the boltedscreen isn't shown, the user cant see the custom fields
                    ShowCustomFieldsScreen(true, false);
                }
                // BidItem is refreshed from Grid4, and the attachment owner is reset from the
                // loaded job, record number and Text1[1], since the template may have changed
                // them.
                BidItem = Grid4.CtlText;
                _dropMan.UpdateParentOwner(ZalriRix.StringUtilities.MBString.Str_Num_Val(Text1[3].Text), ZalriRix.StringUtilities.MBString.Str_Num_Val(Text1[0].Text), Text1[1].Text.Trim());
			}
			// Checked whether or not a template was loaded: the menu is disabled once NumTmpl is
			// 0.
			if (GlobalConstants.NumTmpl == 0)
			{
				Mnu_Template.Enabled = false;
			}
		}
		/// <summary>
		/// Undo inside a grid editor box goes to that box's grid through Grd_Ctl; anywhere else
		/// Ctrl+Z is sent to the focused control. The pairs are Text2 with Grid1, Text3 with Grid2,
		/// Text4 with Grid3 and Text5 with Grid4.
		/// </summary>
		public void Mnu_Undo_Click(System.Object eventSender, System.EventArgs eventArgs)
		{
			switch (ActiveControl.Name.ToUpper())
			{
				case "TEXT2" : 
					ZalriRix.MasterBuilder.UIManagement.GridManager.Grd_Ctl(Grid1, Text2, System.Convert.ToInt32(90), 2); 
					break;
				case "TEXT3" : 
					ZalriRix.MasterBuilder.UIManagement.GridManager.Grd_Ctl(Grid2, Text3, System.Convert.ToInt32(90), 2); 
					break;
				case "TEXT4" : 
					ZalriRix.MasterBuilder.UIManagement.GridManager.Grd_Ctl(Grid3, Text4, System.Convert.ToInt32(90), 2); 
					break;
				case "TEXT5" : 
					ZalriRix.MasterBuilder.UIManagement.GridManager.Grd_Ctl(Grid4, Text5, System.Convert.ToInt32(90), 2); 
					break;
				default: 
					System.Windows.Forms.SendKeys.Send("^Z"); 
					break;
			}
		}
		/// <summary>
		/// On a tab change while the form is visible, that tab's grid gets its Enter handler and
		/// focus; the index is stored in SSTab1PreviousTab in every case, visible or not.
		/// </summary>
		private void SSTab1_SelectedIndexChanged(System.Object eventSender, System.EventArgs eventArgs)
		{
            //Read-Only Check
            if (Grid1.FindForm().Visible)
            {
            // Tab pages 0 to 3 map to Grid1 to Grid4; any other page name does nothing.
            switch (SSTab1.SelectedTab.Name)
			{
				case "_SSTab1_TabPage0" : 
					
					Grid1_Enter(Grid1, eventArgs);
					ZalriRix.MasterBuilder.UIManagement.FormManager.Frm_Set_Fcs(Grid1);
					break;
				case "_SSTab1_TabPage1" : 
					
					Grid2_Enter(Grid2, eventArgs);
					ZalriRix.MasterBuilder.UIManagement.FormManager.Frm_Set_Fcs(Grid2);
					break;
				case "_SSTab1_TabPage2" : 
					
					Grid3_Enter(Grid3, eventArgs);
					ZalriRix.MasterBuilder.UIManagement.FormManager.Frm_Set_Fcs(Grid3);
					break;
				case "_SSTab1_TabPage3" : 
					
					Grid4_Enter(Grid4, eventArgs);
					ZalriRix.MasterBuilder.UIManagement.FormManager.Frm_Set_Fcs(Grid4);
					break;
			}
            }
            SSTab1PreviousTab = SSTab1.SelectedIndex;

        }
		/// <summary>
		/// Entering a header box resets LstFcs to 0 so the next Leave runs its full handling;
		/// Array.IndexOf finds which Text1 element raised the event.
		/// </summary>
		private void Text1_Enter(System.Object eventSender, System.EventArgs eventArgs)
		{
			LstFcs = 0;
			ZalriRix.MasterBuilder.UIManagement.FormManager.Frm_Txt_Gfc(ref Changes, Text1[Array.IndexOf(Text1, eventSender)]);
		}
		private void Text1_KeyDown(System.Object eventSender, System.Windows.Forms.KeyEventArgs eventArgs)
		{
			// Shift is the modifier part of KeyData shifted down: Keys.Shift 0x10000 gives 1,
			// Control 0x20000 gives 2 and Alt 0x40000 gives 4, and combinations add, so Ctrl+Shift
			// gives 3.
			Int32 KeyCode = (int) eventArgs.KeyCode;
			Int32 Shift = (int) eventArgs.KeyData / 0x10000;
            ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox keydown_Text1 = null;
            // In field-history mode every key is swallowed; F12 on a box that has change history
            // also opens that field's history.
            if (IsShowingFieldHistory)
            {
                if (((ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox)eventSender).HasChangeHistory
                    && eventArgs.KeyCode == System.Windows.Forms.Keys.F12)
                {
                    keydown_Text1 = ((ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox)eventSender);
                    ZalriRix.MasterBuilder.UIManagement.RecordHistory.ShowFieldHistory(
                        headerHistories, keydown_Text1.DataField, "Daily Field Report", Text1[0].Text, this);
                }
                eventArgs.Handled = true;
            }
            else if (IsShowingSecurity && eventArgs.KeyCode != Keys.F7)
            {
                // In security mode every key but F7 is swallowed, so the branch below runs in that
                // mode only for F7, and only then is the security indicator refreshed.
                eventArgs.Handled = true;
            }
            else {
                LstFcs = 0;
                // Ordinary key handling goes to Frm_Key_Dwn with the phase and job field names
                // built from ThsFle; it may update Changes by reference.
                ZalriRix.MasterBuilder.UIManagement.FormManager.Frm_Key_Dwn(Text1[Array.IndexOf(Text1, eventSender)], KeyCode, Shift, ref Changes, ThsFle + ".phsnum", ThsFle + ".jobnum", "job");
                if (IsShowingSecurity)
                {
                    ZalriRix.MasterBuilder.UIManagement.FormManager.UpdateSecurityIndicator(Text1[Array.IndexOf(Text1, eventSender)]);
                }
            }
		}
        private void Text1_KeyPress(System.Object eventSender, System.Windows.Forms.KeyPressEventArgs eventArgs)
        {
			// Frm_Txt_Lng may replace or clear KeyAscii; 0 means the key is rejected and the event
			// is marked handled.
			Int32 KeyAscii = eventArgs.KeyChar;
			ZalriRix.MasterBuilder.UIManagement.FormManager.Frm_Txt_Lng(ref Changes, ref KeyAscii, Text1[Array.IndexOf(Text1, eventSender)]);
			if (KeyAscii == 0)
			{
				eventArgs.Handled = true;
			}
			eventArgs.KeyChar = System.Convert.ToChar(KeyAscii);
		}
		/// <summary>
		/// An LstFcs of -1 skips this Leave once and resets the flag to 0; any value other than -1
		/// and 0 skips the handling without resetting it.
		/// </summary>
		private void Text1_Leave(System.Object eventSender, System.EventArgs eventArgs)
		{
			decimal iRecNum = 0;
			int lintResult = 0;
			if (LstFcs == - 1)
			{
				LstFcs = 0;
				return;
			}
			if (LstFcs == 0)
			{
				// Comparing window titles limits this work to when this form is the active one, so
				// focus moving to another form does not trigger it.
				if (System.Windows.Forms.Form.ActiveForm != null)
				{
					if (Text1[Array.IndexOf(Text1, eventSender)].FindForm().Text == System.Windows.Forms.Form.ActiveForm.Text)
					{
						// Leaving element 8 sets JobAct again from Text1[3].
						if (Array.IndexOf(Text1, eventSender) == 8)
						{
							GlobalConstants.JobAct = ZalriRix.StringUtilities.MBString.Str_Num_Val( Text1[3].Text).ToString();
						}
					}
				}
				lintResult = ZalriRix.MasterBuilder.UIManagement.FormManager.Frm_Txt_Lfc(Text1[Array.IndexOf(Text1, eventSender)]);
				if (System.Windows.Forms.Form.ActiveForm != null)
				{
					if (Text1[Array.IndexOf(Text1, eventSender)].FindForm().Text == System.Windows.Forms.Form.ActiveForm.Text)
					{
						switch (Array.IndexOf(Text1, eventSender))
						{
							case 0 : 
								// A non-empty record number in Text1[0] loads that record through
								// Dsp_Rcd on its own connection, which is disposed right after.
								if (Text1[0].Text != "")
								{
										iRecNum = ZalriRix.StringUtilities.MBString.Str_Num_Val(Text1[0].Text);
										using (NorveTor.SQL.Connection lcn_cnndtb = ZalriRix.DataAccess.DatabaseConnection.singleton.Database.CreateConnection())
										{
											Dsp_Rcd(lcn_cnndtb, iRecNum);
										}
								}
								break;
						}
					}
				}
			}
		}
		/// <summary>
		/// Text2 is the floating editor over Grid1; Grd_Tbc passes its text changes to the grid,
		/// and entering it hands the focus to Grd_Fcs.
		/// </summary>
		private void Text2_TextChanged(System.Object eventSender, System.EventArgs eventArgs)
		{
			ZalriRix.MasterBuilder.UIManagement.GridManager.Grd_Tbc(Grid1, Text2);
		}
		private void Text2_Enter(System.Object eventSender, System.EventArgs eventArgs)
		{
			ZalriRix.MasterBuilder.UIManagement.GridManager.Grd_Fcs(Grid1, Text2);
		}
		private void Text2_KeyDown(System.Object eventSender, System.Windows.Forms.KeyEventArgs eventArgs)
		{
			Int32 KeyCode = (int) eventArgs.KeyCode;
			Int32 Shift = (int) eventArgs.KeyData / 0x10000;
			// Key code 119 is F8; with a single-cell selection (column and row equal to their
			// selection ends), it opens the pick list for the current tab, and otherwise the key
			// goes to Grt_Dwn.
			if (KeyCode == 119 && Grid1.Col == Grid1.ColSel && Grid1.Row == Grid1.RowSel)
			{
				using (NorveTor.SQL.Connection lcn_cnndtb = ZalriRix.DataAccess.DatabaseConnection.singleton.Database.CreateConnection())
				{
					Pick_List(lcn_cnndtb);
				}
			}
			else
			{
				ZalriRix.MasterBuilder.UIManagement.GridManager.Grt_Dwn(Grid1, Text2, KeyCode, ref Changes);
			}
		}
		private void Text2_KeyPress(System.Object eventSender, System.Windows.Forms.KeyPressEventArgs eventArgs)
		{
			// A connection is opened for every key press because Grd_Prt takes one; a returned
			// KeyAscii of 0 marks the key handled.
			using (NorveTor.SQL.Connection lcn_cnndtb = ZalriRix.DataAccess.DatabaseConnection.singleton.Database.CreateConnection())
			{
				Int32 KeyAscii = eventArgs.KeyChar;
				ZalriRix.MasterBuilder.UIManagement.GridManager.Grd_Prt(lcn_cnndtb, Grid1, Text2, ref Changes, ref KeyAscii);
				if (KeyAscii == 0)
				{
					eventArgs.Handled = true;
				}
				eventArgs.KeyChar = System.Convert.ToChar(KeyAscii);
			}
		}
		private void Text2_Leave(System.Object eventSender, System.EventArgs eventArgs)
		{
			// The grid's LeaveCell runs only when this form is active; Grt_Lfc and hiding the
			// editor happen in every case, so the box never stays visible after losing focus.
			if (System.Windows.Forms.Form.ActiveForm != null && this.Text == System.Windows.Forms.Form.ActiveForm.Text)
			{
				Grid1_LeaveCell(Grid1, eventArgs);
			}
			ZalriRix.MasterBuilder.UIManagement.GridManager.Grt_Lfc(Text2, Grid1, Btn_Gtx[1]);
			Text2.Visible = false;
		}
		private void Text2_MouseDown(System.Object eventSender, System.Windows.Forms.MouseEventArgs eventArgs)
		{
			// Dividing MouseButtons by 0x100000 gives Left 1, Right 2 and Middle 4.
			Int32 Button = (int) eventArgs.Button / 0x100000;
			ZalriRix.MasterBuilder.UIManagement.GridManager.Grt_Mse_Dwn(Button, Mnu_PopUp, Text2, Grid1, this, "", ref TextPop);
		}
		/// <summary>
		/// The Text3, Text4 and Text5 handlers repeat the Text2 pattern for Grid2, Grid3 and Grid4,
		/// with Btn_Gtx indexes 2 to 4.
		/// </summary>
		private void Text3_TextChanged(System.Object eventSender, System.EventArgs eventArgs)
		{
			ZalriRix.MasterBuilder.UIManagement.GridManager.Grd_Tbc(Grid2, Text3);
		}
		private void Text3_Enter(System.Object eventSender, System.EventArgs eventArgs)
		{
			ZalriRix.MasterBuilder.UIManagement.GridManager.Grd_Fcs(Grid2, Text3);
		}
		private void Text3_KeyDown(System.Object eventSender, System.Windows.Forms.KeyEventArgs eventArgs)
		{
			Int32 KeyCode = (int) eventArgs.KeyCode;
			if (KeyCode == 119 && Grid2.Col == Grid2.ColSel && Grid2.Row == Grid2.RowSel)
			{
				using (NorveTor.SQL.Connection lcn_cnndtb = ZalriRix.DataAccess.DatabaseConnection.singleton.Database.CreateConnection())
				{
					Pick_List(lcn_cnndtb);
				}
			}
			else
			{
				ZalriRix.MasterBuilder.UIManagement.GridManager.Grt_Dwn(Grid2, Text3, KeyCode, ref Changes);
			}
		}
		private void Text3_KeyPress(System.Object eventSender, System.Windows.Forms.KeyPressEventArgs eventArgs)
		{
			using (NorveTor.SQL.Connection lcn_cnndtb = ZalriRix.DataAccess.DatabaseConnection.singleton.Database.CreateConnection())
			{
				Int32 KeyAscii = eventArgs.KeyChar;
				ZalriRix.MasterBuilder.UIManagement.GridManager.Grd_Prt(lcn_cnndtb, Grid2, Text3, ref Changes, ref KeyAscii);
				if (KeyAscii == 0)
				{
					eventArgs.Handled = true;
				}
				eventArgs.KeyChar = System.Convert.ToChar(KeyAscii);
			}
		}
		private void Text3_Leave(System.Object eventSender, System.EventArgs eventArgs)
		{
			if (System.Windows.Forms.Form.ActiveForm != null && this.Text == System.Windows.Forms.Form.ActiveForm.Text)
			{
				Grid2_LeaveCell(Grid2, eventArgs);
			}
			ZalriRix.MasterBuilder.UIManagement.GridManager.Grt_Lfc(Text3, Grid2, Btn_Gtx[2]);
			Text3.Visible = false;
		}
		private void Text3_MouseDown(System.Object eventSender, System.Windows.Forms.MouseEventArgs eventArgs)
		{
			Int32 Button = (int) eventArgs.Button / 0x100000;
			ZalriRix.MasterBuilder.UIManagement.GridManager.Grt_Mse_Dwn(Button, Mnu_PopUp, Text3, Grid2, this, "", ref TextPop);
		}
		private void Text4_TextChanged(System.Object eventSender, System.EventArgs eventArgs)
		{
			ZalriRix.MasterBuilder.UIManagement.GridManager.Grd_Tbc(Grid3, Text4);
		}
		private void Text4_Enter(System.Object eventSender, System.EventArgs eventArgs)
		{
			ZalriRix.MasterBuilder.UIManagement.GridManager.Grd_Fcs(Grid3, Text4);
		}
		private void Text4_KeyDown(System.Object eventSender, System.Windows.Forms.KeyEventArgs eventArgs)
		{
			Int32 KeyCode = (int) eventArgs.KeyCode;
			if (KeyCode == 119 && Grid3.Col == Grid3.ColSel && Grid3.Row == Grid3.RowSel)
			{
				using (NorveTor.SQL.Connection lcn_cnndtb = ZalriRix.DataAccess.DatabaseConnection.singleton.Database.CreateConnection())
				{
					Pick_List(lcn_cnndtb);
				}
			}
			else
			{
				ZalriRix.MasterBuilder.UIManagement.GridManager.Grt_Dwn(Grid3, Text4, KeyCode, ref Changes);
			}
		}
		private void Text4_KeyPress(System.Object eventSender, System.Windows.Forms.KeyPressEventArgs eventArgs)
		{
			using (NorveTor.SQL.Connection lcn_cnndtb = ZalriRix.DataAccess.DatabaseConnection.singleton.Database.CreateConnection())
			{
				Int32 KeyAscii = eventArgs.KeyChar;
				ZalriRix.MasterBuilder.UIManagement.GridManager.Grd_Prt(lcn_cnndtb, Grid3, Text4, ref Changes, ref KeyAscii);
				if (KeyAscii == 0)
				{
					eventArgs.Handled = true;
				}
				eventArgs.KeyChar = System.Convert.ToChar(KeyAscii);
			}
		}
		private void Text4_Leave(System.Object eventSender, System.EventArgs eventArgs)
		{
			if (System.Windows.Forms.Form.ActiveForm != null && this.Text == System.Windows.Forms.Form.ActiveForm.Text)
			{
				Grid3_LeaveCell(Grid3, eventArgs);
			}
			ZalriRix.MasterBuilder.UIManagement.GridManager.Grt_Lfc(Text4, Grid3, Btn_Gtx[3]);
			Text4.Visible = false;
		}
		private void Text4_MouseDown(System.Object eventSender, System.Windows.Forms.MouseEventArgs eventArgs)
		{
			Int32 Button = (int) eventArgs.Button / 0x100000;
			ZalriRix.MasterBuilder.UIManagement.GridManager.Grt_Mse_Dwn(Button, Mnu_PopUp, Text4, Grid3, this, "", ref TextPop);
		}

		/// <summary>
		/// Text5 edits the bid grid Grid4, whose pick list also requires a job in Text1[3].
		/// </summary>
		private void Text5_TextChanged(System.Object eventSender, System.EventArgs eventArgs)
		{
			ZalriRix.MasterBuilder.UIManagement.GridManager.Grd_Tbc(Grid4, Text5);
		}
		private void Text5_Enter(System.Object eventSender, System.EventArgs eventArgs)
		{
			ZalriRix.MasterBuilder.UIManagement.GridManager.Grd_Fcs(Grid4, Text5);
		}
		private void Text5_KeyDown(System.Object eventSender, System.Windows.Forms.KeyEventArgs eventArgs)
		{
			Int32 KeyCode = (int) eventArgs.KeyCode;
            Int32 Shift = (int)eventArgs.KeyData / 0x10000;
			if (KeyCode == 119 && Grid4.Col == Grid4.ColSel && Grid4.Row == Grid4.RowSel)
			{
				using (NorveTor.SQL.Connection lcn_cnndtb = ZalriRix.DataAccess.DatabaseConnection.singleton.Database.CreateConnection())
				{
					Pick_List(lcn_cnndtb);
				}
			}
			else
			{
				ZalriRix.MasterBuilder.UIManagement.GridManager.Grt_Dwn(Grid4, Text5, KeyCode, ref Changes);
			}
		}
		private void Text5_KeyPress(System.Object eventSender, System.Windows.Forms.KeyPressEventArgs eventArgs)
		{
			using (NorveTor.SQL.Connection lcn_cnndtb = ZalriRix.DataAccess.DatabaseConnection.singleton.Database.CreateConnection())
			{
				Int32 KeyAscii = eventArgs.KeyChar;
				ZalriRix.MasterBuilder.UIManagement.GridManager.Grd_Prt(lcn_cnndtb, Grid4, Text5, ref Changes, ref KeyAscii);
				if (KeyAscii == 0)
				{
					eventArgs.Handled = true;
				}
				eventArgs.KeyChar = System.Convert.ToChar(KeyAscii);
			}
		}
		private void Text5_Leave(System.Object eventSender, System.EventArgs eventArgs)
		{
			if (System.Windows.Forms.Form.ActiveForm != null && this.Text == System.Windows.Forms.Form.ActiveForm.Text)
			{
				Grid4_LeaveCell(Grid4, eventArgs);
			}
			ZalriRix.MasterBuilder.UIManagement.GridManager.Grt_Lfc(Text5, Grid4, Btn_Gtx[4]);
			Text5.Visible = false;
		}
		private void Text5_MouseDown(System.Object eventSender, System.Windows.Forms.MouseEventArgs eventArgs)
		{
			int button = (int) eventArgs.Button / 0x100000;
			ZalriRix.MasterBuilder.UIManagement.GridManager.Grt_Mse_Dwn(button, Mnu_PopUp, Text5, Grid4, this, "", ref TextPop);
		}


		/// <summary>
		/// Fills the current tab's grid from a lookup table through Imp_Lst, then moves the editor
		/// box and its button into place; nothing happens when that grid's Picklist is off.
		/// </summary>
		private void Pick_List(NorveTor.SQL.Connection connection)
		{
			decimal iRecNum = 0;
			// WndSql is cleared first, so the filter set for the bid list does not carry over to
			// the other lists.
			GlobalConstants.WndSql = "";
            switch (SSTab1.SelectedTab.Name)
			{
				case "_SSTab1_TabPage0" : 
					
					if (Grid1.Picklist)
					{
						GlobalConstants.WndTbl = "employ";
						// iRecNum stays 0 for the first three lists; only the bid list passes a
						// real number, the job.
						ZalriRix.MasterBuilder.UIManagement.GridManager.Imp_Lst(connection, Grid1, GlobalConstants.WndTbl, ref Changes, "1,1,1", "employ.recnum,employ.fstnme,employ.lstnme", 0, 2, iRecNum);
						ZalriRix.MasterBuilder.UIManagement.GridManager.Grt_Mve_Pos(Btn_Gtx[1], Grid1, Text2);
					}
					break;
				case "_SSTab1_TabPage1" : 
					
					if (Grid2.Picklist)
					{
						GlobalConstants.WndTbl = "actpay";
						ZalriRix.MasterBuilder.UIManagement.GridManager.Imp_Lst(connection, Grid2, GlobalConstants.WndTbl, ref Changes, "1,1", "actpay.recnum,actpay.shtnme", 0, 2, iRecNum);
						ZalriRix.MasterBuilder.UIManagement.GridManager.Grt_Mve_Pos(Btn_Gtx[2], Grid2, Text3);
					}
					break;
				case "_SSTab1_TabPage2" : 
					
					if (Grid3.Picklist)
					{
						GlobalConstants.WndTbl = "eqpmnt";
						ZalriRix.MasterBuilder.UIManagement.GridManager.Imp_Lst(connection, Grid3, GlobalConstants.WndTbl, ref Changes, "1,1", "eqpmnt.recnum,eqpmnt.eqpnme", 0, 2, iRecNum);
						ZalriRix.MasterBuilder.UIManagement.GridManager.Grt_Mve_Pos(Btn_Gtx[3], Grid3, Text4);
					}
					break;
				case "_SSTab1_TabPage3" : 
					
					if (Grid4.Picklist)
					{
						// Bid items need a job, so an empty Text1[3] stops with a message;
						// otherwise the job number sets JobAct, the WndSql filter and the last
						// Imp_Lst argument. For example, job text "42" gives WndSql "recnum = 42".
						if (Text1[3].Text == "")
						{
							ZalriRix.Messaging.MBMessageBox.mbMsgBox("A job has not been selected!");
							return;
						}
						else
						{
							GlobalConstants.JobAct = ZalriRix.StringUtilities.MBString.Str_Num_Val( Text1[3].Text).ToString();
							GlobalConstants.WndSql = "recnum = " + ZalriRix.StringUtilities.MBString.Str_Num_Val( Text1[3].Text).ToString();
							GlobalConstants.WndTbl = "biditm";
							GlobalConstants.WndSrc = 1;
							ZalriRix.MasterBuilder.UIManagement.GridManager.Imp_Lst(connection, Grid4, GlobalConstants.WndTbl, ref Changes, "1,1,2,3", "biditm.itmnum,biditm.itmnme,biditm.itmcde,biditm.untdsc", 0, 4, ZalriRix.StringUtilities.MBString.Str_Num_Val( Text1[3].Text));
							ZalriRix.MasterBuilder.UIManagement.GridManager.Grt_Mve_Pos(Btn_Gtx[4], Grid4, Text5);
						}
					}
					break;
			}
		}


		/// <summary>
		/// On first display, the form is compacted and titled, shows any bolted custom fields, gets
		/// its template menu and focus, loads any record passed in DlgDrl, and then populates
		/// attachments.
		/// </summary>
		private void Frm6_11_6_Shown(System.Object sender, System.EventArgs e)
		{
            CompressTheForm();

            // Runs after CompressTheForm, so the title is fitted to the width that call leaves,
            // along with the font and caption buttons.
            this.Text = ZalriRix.MasterBuilder.UIManagement.FormManager.GetDynamicWindowTitle(formBasicCaption, this.Width, this.Font, this.ControlBox, this.MinimizeBox, this.MaximizeBox);

			if (_udfMan.IsBoltedEntryScreen && _udfMan.UDFData.Count > 0)
			{
				// show the boltedd screen since all fields are hidden and are loaded from the template
				// if the boltedscreen isn't shown, the user cant see the custom fields
                ShowCustomFieldsScreen(true, true);
            }

			ZalriRix.MasterBuilder.UIManagement.FormManager.Frm_Tmp_Mnu(this, "M6M11M6");

			// Focus goes to Grid1 and then Text1[0], so the record number box ends up focused.
			ZalriRix.MasterBuilder.UIManagement.FormManager.Frm_Set_Fcs(this.Grid1);
			ZalriRix.MasterBuilder.UIManagement.FormManager.Frm_Set_Fcs(this.Text1[0]);

			// A record number left in DlgDrl is loaded and then cleared, so it is used once only.
			if (ZalriRix.StringUtilities.MBString.Str_Num_Val( GlobalConstants.DlgDrl) > 0)
			{
				using (NorveTor.SQL.Connection lcn_cnndtb = ZalriRix.DataAccess.DatabaseConnection.singleton.Database.CreateConnection())
				{
					Dsp_Rcd(lcn_cnndtb, ZalriRix.StringUtilities.MBString.Str_Num_Val( GlobalConstants.DlgDrl));
				}
				GlobalConstants.DlgDrl = "";
			}
            // Attachments are populated last, from the Text1 values after any Dsp_Rcd, so they
            // follow the record that was loaded.
            _dropMan.Populate("actrec", ZalriRix.StringUtilities.MBString.Str_Num_Val(this.Text1[3].Text), ThsFle, ZalriRix.StringUtilities.MBString.Str_Num_Val(this.Text1[0].Text), this.Text1[1].Text.Trim(),"");

		}
	}
}
