/*
 * Runs the recurring credit card charge screen: it loads, edits, saves, deletes and posts rows of
 * the rcccrd table, with the Text1 boxes and two combo boxes bound to its columns. Menu items and
 * toolbar buttons all lead into the same handlers. An action that would drop the current record
 * first asks through Frm_Ext_Msg, and when that save leaves Changes non-zero the action stops.
 * Dsp_Rcd fills the form for a record number and New_Rcd clears it; posting builds a header string
 * and a detail-line string, writes both to the ledger in one transaction and moves the record's
 * next date on by its cycle. Canadian tax amounts use rates cached when the tax code box is left,
 * and the field-history and security view modes block normal entry until they are switched off.
 */
using System;

namespace ZalriRix.MasterBuilder.Forms.AP
{
	#region File Specifications

	//++
	// 4-7-4 - Recurring Credit Card Charges
	//
	//
	// --

	#endregion

	partial class Frm4_7_4
		: ZalriRix.MasterBuilder.CodePort.Controls.VbxForm
	{
		/// <summary>
		/// Set to -1 while the pointer is over a toolbar command, shortcut or lookup button, and
		/// back to 0 when it leaves or a field gets focus or a key. Text1_Leave returns early on
		/// -1, so clicking one of those buttons does not run the leave checks of the field being
		/// left.
		/// </summary>
		int LstFcs = 0;
		/// <summary>
		/// Dirty flag shared by every handler: 0 means no unsaved edits, and handlers set -1 on a
		/// change. Callers of Mnu_Save_Click read it afterwards; a value still non-zero means the
		/// save did not happen, so they stop.
		/// </summary>
		int Changes = 0;
		/// <summary>
		/// Passed by reference to Dbs_Dsp_Rcd, together with LstRcd and Changes, on each record
		/// display.
		/// </summary>
		decimal PrvRcd = 0;

		#region Upgrade Support
		/// <summary>
		/// Save permission copied from PmSave at load; Sec_Msg checks it before a save or a post.
		/// </summary>
		int FrmSave;
		/// <summary>
		/// Period permission copied from PmPrd at load; Mnu_Period_Click writes it back to the
		/// global before the period dialog opens.
		/// </summary>
		int FrmPrd;
		/// <summary>
		/// Delete right captured at load and handed to the no-delete-rights check in
		/// Mnu_Delete_Click.
		/// </summary>
		bool mblnHasFormDeleteRights;
        /// <summary>
        /// Credit card record number taken by Copy and reselected by Paste, because the combo box
        /// is handled apart from the text that Frm_Cpy_Txt puts in CpyTxt.
        /// </summary>
        decimal copiedCreditCard = 0;

        /// <summary>
        /// Set in ProcessCmdKey on every key. When it is true, hiding the notes panel moves focus
        /// on to the next tab stop.
        /// </summary>
        private bool focusOnImportantNotes = false;
        /// <summary>
        /// Tax settings for the entered tax code. Text1_Leave loads them from
        /// GetCanadaSalesTaxRatesForTaxCode, and New_Rcd, ValidTaxCode and a blank code reset them
        /// to zero. Text1_Enter uses them to prefill the tax boxes. The rates are percentages,
        /// since the code divides them by 100, so 5 means 5%.
        /// </summary>
        private bool isPstCompounded;
        decimal pstRate = 0.0m;
        decimal gstRate = 0.0m;
        decimal hstRate = 0.0m;
        /// <summary>
        /// Chosen at the Multiple Charges prompt: true when the user answered No and wants the
        /// company default period. It stays set after the run, and Dsp_Rcd also reads it when it
        /// picks the period shown for a record.
        /// </summary>
        private bool postMultipleToCurrentPeriod;
        /// <summary>
        /// Passed by reference to DataControlHotKeyProcessor in the form's KeyDown handler; the
        /// form itself does not read it.
        /// </summary>
        private bool isDisplayingRecord;
		#endregion

		#region Form Constructor/Destructor

		//++ Void
		// New Record
		private void New_Rcd(NorveTor.SQL.Connection connection)
		{
			// Frm_Ext_Msg is asked about pending changes. Answer 2 cancels the request; 6 saves
			// first and stops if Changes is still set, meaning the save failed or was refused. Any
			// other answer falls through, and the edits are dropped by the clear below.
			switch (ZalriRix.MasterBuilder.UIManagement.FormManager.Frm_Ext_Msg(Changes)) {
				case 2 : 
					//Cancel
					// This indicates that the user canceled the operation
					// so just return from this function.
					return;
				case 6 : 
					// Save Current Record
					Mnu_Save_Click( Mnu_Save, new System.EventArgs());
					if (Changes != 0) {
						return;
					} 
					break;
			}


			// Clears the bound controls and the change count, then hides the notes panel and drops
			// any staged attachments, so nothing from the previous record carries over.
			ZalriRix.MasterBuilder.UIManagement.FormManager.Frm_Clr_Frm(this, ref Changes);
            ImportantNotes.Visible = false;

			_dropMan.ClearAll();

			// Toolbar and menu states for a blank form: delete and post this charge need a shown
			// record, and paste is allowed only here, into a new one.
			mbToolBar1.SetCommandButtonEnablement("btnCut", false);
			mbToolBar1.SetCommandButtonEnablement("btnPaste", true);
			Mnu_Paste.Enabled = true;
			Mnu_Delete.Enabled = false;
			Mnu_PostThisCharge.Enabled = false;
            // Only the Canadian edition has a tax code, so only it relabels the PST box, here for
            // tax code 0, that is, no code selected.
            if (ZalriRix.MasterBuilder.AppInit.GateKeeper.GetProductEdition() == ZalriRix.BusinessLogic.ProductEdition.Canada)
            {
                SetPSTLabelForQuebec(connection, 0);
            }

            // If the Next Date box still holds text after the clear, the posting period follows
            // that date; otherwise the company default period is set.
            if (Text1[2].Text.Length>0)
                SetPeriodFromDate(connection);
            else
                SetPeriodToCompanyDefault(connection);

            // A fresh history list and the view-mode flags are reset, so F12 on a blank record
            // finds no field changes and both history menu items stay off until a record is shown.
            headerHistories = new System.Collections.Generic.List<ZalriRix.MasterBuilder.UIManagement.FieldChange>();
            Mnu_ViewFieldHistory.Checked = false;
            Mnu_ViewRecordHistory.Enabled = false;
            Mnu_ViewFieldHistory.Enabled = false;
            IsShowingFieldHistory = false;

			// Clear the Change Flag
			Changes = 0;
			// EntDta is shared by reference with Frm_Pst_Txt in Mnu_Paste_Click; it is emptied
			// here with the rest of the per-record state.
			EntDta = "";

            // Cached tax rates are cleared so the next new record does not prefill taxes from an
            // earlier tax code.
            isPstCompounded = false;
            pstRate = 0.0m;
            gstRate = 0.0m;
            hstRate = 0.0m;

		}
		//--

		//++ Void
		// Free Format Screen Controls
		private void Dsp_Rcd(NorveTor.SQL.Connection connection, decimal RcdNum)
		{
			int LckFlg = 0;
			String Chg = String.Empty;
			string zoom = String.Empty;
			// Dbs_Dsp_Rcd loads record RcdNum of ThsFle into the bound controls and updates
			// PrvRcd, LstRcd and Changes. Its result picks the branch below: -1 means a record was
			// shown, 0 means the number names no record and is treated as new, and anything else
			// is an error that clears the form.
			int Ptr = ZalriRix.MasterBuilder.Data.DBFunctions.Dbs_Dsp_Rcd(connection, ref PrvRcd, ref LstRcd, ref Changes, -1, ThsFle, RcdNum, this, Chg, ref LckFlg);


			if (Ptr == -1) {
                //Write segmented formatted strings
                decimal ctractVal = 0;
                decimal subVal = 0;
                // Account and subaccount are read as numbers before the subaccount box is
                // rewritten for display.
                ctractVal = ZalriRix.StringUtilities.MBString.Str_Num_Val(Text1[6].Text); //Account
                subVal = ZalriRix.StringUtilities.MBString.Str_Num_Val(Text1[8].Text); //SubAccount
                // Only when both numbers are positive is the subaccount box replaced by the number
                // plus the lgrsub short name, matched on recnum and ctract. For subaccount 12
                // under account 5100 it shows "12 - " followed by that name.
                if (ctractVal > 0 && subVal > 0)
                {
                    string segString = ZalriRix.StringUtilities.MBString.Str_Pad_Str(ctractVal.ToString(), " ", 10) + ZalriRix.StringUtilities.MBString.Str_Pad_Str(subVal.ToString(), " ", 10);
                    System.Collections.Generic.Dictionary<string, string> whereListDictionary;
                    whereListDictionary = new System.Collections.Generic.Dictionary<string, string>();
                    whereListDictionary.Add("recnum", subVal.ToString());
                    whereListDictionary.Add("ctract", ctractVal.ToString());
                    Text1[8].Text = subVal.ToString() + " - " + ZalriRix.DataAccess.MiddleMan.GetField(connection, "lgrsub", "shtnme", whereListDictionary);

                }

                // The credit card combo is set from the stored crdcrd column read straight from
                // rcccrd, then Lst_Dft_Cmb selects the item for that number.
                decimal creditCard = ZalriRix.StringUtilities.MBString.Str_Num_Val(ZalriRix.DataAccess.MiddleMan.GetField(connection, "rcccrd", "crdcrd", RcdNum.ToString(), "recnum"));
				ZalriRix.MasterBuilder.UIManagement.ListBoxManager.Lst_Dft_Cmb(1, cmbCreditCard,creditCard.ToString());
                // The notes panel follows the loaded notes, and the PST box label follows the
                // record's tax code.
                DisplayImportantNote();
                SetPSTLabelForQuebec(connection, (int)ZalriRix.StringUtilities.MBString.Str_Num_Val(Text1[34].Text));

				// When the company derives periods from dates, the record's period comes from its
				// Next Date. The company default is shown instead when the last batch post chose
				// the current period, or when the date gives no usable period.
				if (ZalriRix.MasterBuilder.GlobalConstants.UsePeriodSetFromDate) {
                    if (postMultipleToCurrentPeriod)
                        SetPeriodToCompanyDefault(connection);

                    else
                    {
                        int month;
                        int year;
                        bool showAdvisoryMessage = true;

                        if (ZalriRix.MasterBuilder.UIManagement.FormManager.CanSetPostingPeriodFromDate(connection, mbToolBar1, Text1[2].Text, out month, out year, showAdvisoryMessage)) {
                            mbToolBar1.SetPostingPeriodOnButton(month, year);
                        }
                        else
                            SetPeriodToCompanyDefault(connection);
                    }

				}

				// Selecting the credit card above raises cmbCreditCard_SelectedIndexChanged, which
				// sets Changes to -1. Clearing the flag after all display work marks the freshly
				// shown record as clean.
				Changes = 0;

				// Attachments are reset and pointed at this record number and payee, so the
				// attachment manager works on the shown record.
				_dropMan.ClearAll();
				_dropMan.UpdateParentOwner(ZalriRix.StringUtilities.MBString.Str_Num_Val(Text1[0].Text), ZalriRix.StringUtilities.MBString.Str_Num_Val(Text1[0].Text), Text1[1].Text.Trim());
				// A shown record can be deleted and posted, but not pasted over.
				mbToolBar1.SetCommandButtonEnablement("btnCut", true);
				mbToolBar1.SetCommandButtonEnablement("btnPaste", false);
				Mnu_Paste.Enabled = false;
				Mnu_Delete.Enabled = true;
				Mnu_PostThisCharge.Enabled = true;

                // If field-history view is on, its indicators are rebuilt for the newly shown
                // record.
                if (IsShowingFieldHistory)
                    SetFieldHistoryIndicators();

                Mnu_ViewRecordHistory.Enabled = true;
                Mnu_ViewFieldHistory.Enabled = true;
			}

			else if (Ptr == 0) {
				//If it's a new record

                headerHistories = new System.Collections.Generic.List<ZalriRix.MasterBuilder.UIManagement.FieldChange>();

                // For a number with no record, the history list is emptied, the notes panel hidden
                // and the default period set.
                ImportantNotes.Visible = false;

                SetPeriodToCompanyDefault(connection);
	
			} else {
				//Error
				//If Rcd_Dsp encounters an error, then clear the form.
                
				Changes = 0;
				// Any other result clears the form. Changes is zeroed first, so New_Rcd hands 0 to
				// Frm_Ext_Msg rather than the flag left from the failed display.
				New_Rcd(connection);
			}

			// Lets pending paint and input messages run, so the loaded values are drawn before the
			// caller continues.
			System.Windows.Forms.Application.DoEvents();
		}
		//--
		#endregion

		#region Subroutines

		#region Event Handling

		private void ConfigureToolBar()
		{
			// The Record# box takes the first tab position and is placed in the toolbar's data
			// control strip.
			Text1[0].TabIndex = 0;
			mbToolBar1.ShowDataControl(Text1[0]);
			// Adds the Period command to the toolbar, placed before the Attachments button.
			mbToolBar1.AddCommandButton(ZalriRix.MasterBuilder.CodePort.Controls.MBToolBar.CommandButton.Period, "btnAttachments", ZalriRix.MasterBuilder.CodePort.Controls.MBToolBar.InsertRelation.InsertBefore, true);

			// Every navigation button in the data strip shares Btn_Dta_Click, and every command
			// button shares Btn_Cmd_Click; both dispatch on the button's Name. The hover handlers
			// set LstFcs, so leaving a field to click the toolbar skips the leave checks.
			foreach (System.Windows.Forms.ToolStripItem item in mbToolBar1.toolStrip_DataControl.Items) {
				if (item is System.Windows.Forms.ToolStripButton) {
					item.Click += new System.EventHandler(this.Btn_Dta_Click);
				}
			}

			foreach (System.Windows.Forms.ToolStripItem item in mbToolBar1.toolStrip_CommandButtons.Items) {
				if (item is System.Windows.Forms.ToolStripButton) {
					item.Click += new System.EventHandler(this.Btn_Cmd_Click);
					item.MouseEnter += new System.EventHandler(this.Btn_Cmd_MouseEnter);
					item.MouseLeave += new System.EventHandler(this.Btn_Cmd_MouseLeave);
				}
			}

            // The posting period button starts on the company default period in the current fiscal
            // year.
            using (NorveTor.SQL.Connection connection = ZalriRix.DataAccess.DatabaseConnection.singleton.Database.CreateConnection())
            {
                mbToolBar1.SetPostingPeriodOnButton(ZalriRix.BusinessLogic.LedgerProps.DefaultPeriod, ZalriRix.BusinessLogic.PeriodHelper.GetCurrentFiscalYear(connection));
            }

		}

		/// <summary>
		/// Routes a toolbar command to its menu handler by button name; a name not listed does
		/// nothing, though the connection is still opened and focus still moved.
		/// </summary>
		private void Btn_Cmd_Click(System.Object eventSender, System.EventArgs eventArgs)
		{
			using (NorveTor.SQL.Connection connection = ZalriRix.DataAccess.DatabaseConnection.singleton.Database.CreateConnection()) {
				ZalriRix.MasterBuilder.UIManagement.FormManager.Frm_Nxt_Tab(this);

				switch (((System.Windows.Forms.ToolStripButton)eventSender).Name) {
					case "btnSave" : 
						Mnu_Save_Click(Mnu_Save, eventArgs);
						break;
					// btnNew is the one command that goes straight to New_Rcd. Mnu_New_Click
					// clicks this button in turn, so both paths end here.
					case "btnNew" : 
						New_Rcd(connection);
						break;
					case "btnRecall" : 
						Mnu_Recall_Click(Mnu_Recall, eventArgs);
						break;
					case "btnFind" : 
						Mnu_Find_Click(Mnu_Find, eventArgs);
						break;
					case "btnAttachments" : 
						Mnu_Attachments_Click(Mnu_Attachments, eventArgs);
						break;
					case "btnCut" : 
						Mnu_Delete_Click(Mnu_Delete, eventArgs);
						break;
					case "btnCopy" : 
						Mnu_Copy_Click(Mnu_Copy, eventArgs);
						break;
					case "btnPaste" : 
						Mnu_Paste_Click(Mnu_Paste, eventArgs);
						break;
					case "btnPeriod" : 
						Mnu_Period_Click(Mnu_Period, eventArgs);
						break;
					case "btnNotes" : 
						Mnu_Notes_Click(Mnu_Notes, eventArgs);
						break;
					case "btnPrint" : 
						Mnu_Print_Click(Mnu_Print, eventArgs);
						break;
				}
			}
		}

		/// <summary>
		/// Same hover protocol as the shortcut and lookup buttons: -1 on enter, 0 on leave.
		/// </summary>
		private void Btn_Cmd_MouseEnter(System.Object eventSender, System.EventArgs eventArgs)
		{
			LstFcs = -1;
		}

		private void Btn_Cmd_MouseLeave(System.Object eventSender, System.EventArgs eventArgs)
		{
			LstFcs = 0;
		}

		private void Btn_Dta_Click(System.Object eventSender, System.EventArgs eventArgs)
		{
			using (NorveTor.SQL.Connection connection = ZalriRix.DataAccess.DatabaseConnection.singleton.Database.CreateConnection()) {
				decimal RcdNum = 0;

				// Same unsaved-changes prompt as New_Rcd, plus answer 7 (No), which drops the
				// edits by zeroing Changes and clearing the form through the New command.
				switch (ZalriRix.MasterBuilder.UIManagement.FormManager.Frm_Ext_Msg(Changes)) {
					case 2 : 
						//Cancel
						// This indicates that the user canceled the operation
						// so just return from this function.
						return;
					case 6 : 
						// Save Current Record
						Mnu_Save_Click(Mnu_Save, eventArgs);
						if (Changes != 0) {
							return;
						} 
						break;
					case 7 : 
						//No
						//Clear the form without saving changes
						Changes = 0;
						Mnu_New_Click(Mnu_New, eventArgs);
						break;
				}

				// The data strip is disabled during the fetch and display, and enabled again
				// afterwards.
				ControlEnabled(mbToolBar1.toolStrip_DataControl, false);


				// Each button asks DBFunctions for a record number: either end of ThsFle, the
				// neighbour of LstRcd, or a choice made in a lookup window opened from the Record#
				// box.
				switch (((System.Windows.Forms.ToolStripButton)eventSender).Name) {
					case "btnFirst" : 
						RcdNum = ZalriRix.MasterBuilder.Data.DBFunctions.Dbs_Fst_Rcd(connection, ThsFle);
						break;
					case "btnPrevious" : 
						RcdNum = ZalriRix.MasterBuilder.Data.DBFunctions.Dbs_Prv_Rcd(connection, ThsFle, LstRcd);
						break;
					case "btnLookup" : 
						RcdNum = ZalriRix.MasterBuilder.Data.DBFunctions.Dbs_Wnd_Rcd(Text1[0], ThsFle);
						break;
					case "btnNext" : 
						RcdNum = ZalriRix.MasterBuilder.Data.DBFunctions.Dbs_Nxt_Rcd(connection, ThsFle, LstRcd);
						break;
					case "btnLast" : 
						RcdNum = ZalriRix.MasterBuilder.Data.DBFunctions.Dbs_Lst_Rcd(connection, ThsFle);
						break;
				}

				// A result of 0 means no record was found, and the form is left as it is.
				// Field-history mode is switched off before the display, so the new record does
				// not show the old record's markers.
				if (RcdNum > 0) {
                    Mnu_ViewFieldHistory.Checked = false;                    
                    IsShowingFieldHistory = false;
					Dsp_Rcd(connection, RcdNum);
				}

				ControlEnabled(mbToolBar1.toolStrip_DataControl, true);

                // Focus moves on only while the notes panel is hidden, so it stays on the panel
                // when a note is shown.
                if (!ImportantNotes.Visible)
			    	ZalriRix.MasterBuilder.UIManagement.FormManager.Frm_Nxt_Tab(this);
			}
		}


		private void Btn_Sht_Click(System.Object eventSender, System.EventArgs eventArgs)
		{
			// Finds which shortcut button was clicked and acts on the Text1 box with the same
			// index, so Btn_Sht[0] serves Text1[0].
			ZalriRix.MasterBuilder.UIManagement.FormManager.Frm_Sht_Clk(Text1[System.Array.IndexOf(Btn_Sht, eventSender)], ref Changes);
		}

		private void Btn_Sht_MouseEnter(System.Object eventSender, System.EventArgs eventArgs)
		{
			LstFcs = -1;
		}

		private void Btn_Sht_MouseLeave(System.Object eventSender, System.EventArgs eventArgs)
		{
			LstFcs = 0;
		}


		private void Btn_Wnd_Click(System.Object eventSender, System.EventArgs eventArgs)
		{
			// Opens a lookup for the Text1 box with the button's index. When that index is 8, the
			// subaccount box, and the Account box is empty, a message asks for an account and
			// focus goes to the Account box instead.
			if (System.Array.IndexOf(Btn_Wnd, eventSender) == 8 && Text1[6].Text == "") {
				ZalriRix.Messaging.MBMessageBox.mbMsgBox("Before accessing the subaccount list, you need to first select an account.");
				ZalriRix.MasterBuilder.UIManagement.FormManager.Frm_Set_Fcs(Text1[6]);
			} else {
				ZalriRix.MasterBuilder.UIManagement.FormManager.Frm_Wnd_Clk(Text1[System.Array.IndexOf(Btn_Wnd, eventSender)], ref Changes);
			}
		}

		private void Btn_Wnd_MouseEnter(System.Object eventSender, System.EventArgs eventArgs)
		{
			LstFcs = -1;
		}

		private void Btn_Wnd_MouseLeave(System.Object eventSender, System.EventArgs eventArgs)
		{
			LstFcs = 0;
		}


		private void Frm4_7_4_Load(System.Object eventSender, System.EventArgs eventArgs)
		{
            String zoom = String.Empty;
            String baseCaption = String.Empty;
            String modeCaption = String.Empty;

            // Edition-specific layout. The US edition shortens the form to 376 pixels and moves
            // the GST, PST and HST boxes 100 pixels lower; GST, for example, goes from 252 to 352.
            if (ZalriRix.MasterBuilder.AppInit.GateKeeper.GetProductEdition() == ZalriRix.BusinessLogic.ProductEdition.UnitedStates) {
                this.Height = 376;
                Text1[35].Top = Text1[35].Top + 100;
                Text1[36].Top = Text1[36].Top + 100;
                Text1[37].Top = Text1[37].Top + 100;
            }
            else if (ZalriRix.MasterBuilder.AppInit.GateKeeper.GetProductEdition() == ZalriRix.BusinessLogic.ProductEdition.Canada) {
                // Canada: the tax code box takes Amount's spot (145, 252), and Amount moves to x
                // 145 at the HST row's top, 306.
                Text1[34].Location = Text1[9].Location;
                Text1[9].Location = new System.Drawing.Point(Text1[34].Left, Text1[37].Top);
            }

            // ThsFle names the table for every DBFunctions call on this form and is set before
            // Frm_Frm_Lod receives it. The designer caption is kept so Shown can build the window
            // title from it.
            ThsFle = "rcccrd";
            formBasicCaption = this.Text;
            
			ConfigureToolBar();
			ZalriRix.MasterBuilder.UIManagement.FormManager.Frm_Frm_Lod(ref Changes, ThsFle, this);
            ImportantNotes.SetFonts();

			// Permissions are copied from globals at load, and the later checks read these copies.
			FrmSave = ZalriRix.MasterBuilder.GlobalConstants.PmSave;
			mblnHasFormDeleteRights = ZalriRix.MasterBuilder.GlobalConstants.gblnHasDeleteRights;
			FrmPrd = ZalriRix.MasterBuilder.GlobalConstants.PmPrd;


			// Delete starts disabled and is enabled once Dsp_Rcd shows a record.
			mbToolBar1.SetCommandButtonEnablement("btnCut", false);
			Mnu_Delete.Enabled = false;

            // Supervisors keep the View menu, with both history items off until a record is shown;
            // for other users the whole menu is removed.
            if (ZalriRix.BusinessLogic.Security.IsUserSupervisor(ZalriRix.MasterBuilder.GlobalConstants.CurUsr)) {
                Mnu_ViewRecordHistory.Enabled = false;
                Mnu_ViewFieldHistory.Enabled = false;
            }
            else {
                MainMenu1.Items.RemoveByKey("Mnu_View");
            }

            // Hooks F7 handling onto the drop-downs that hold tagged menu items; the Closed
            // handler removes these hooks.
            foreach (System.Windows.Forms.ToolStripMenuItem item in MainMenu1.Items)
            {
                AddMenuItemHandlers(item);
            }

            // Initial posting period taken from the Next Date box.
            using (NorveTor.SQL.Connection connection = ZalriRix.DataAccess.DatabaseConnection.singleton.Database.CreateConnection()) {
                SetPeriodFromDate(connection);
            }
			
			// Frm_Frm_Lod gets Changes by reference; zeroing it at the end lets the form open with
			// no pending edits.
			Changes=0;
			this.WindowState = ZalriRix.MasterBuilder.UIManagement.FormManager.GetDefaultWindowState(this);
		}
		

		private void Frm4_7_4_FormClosing(System.Object eventSender, System.Windows.Forms.FormClosingEventArgs eventArgs)
		{
			System.Windows.Forms.CloseReason Cancel = eventArgs.CloseReason;

            // Only closes started by the user, by Windows shutdown or by Task Manager ask about
            // unsaved edits; closes for any other reason go through without the prompt.
            if (Cancel == System.Windows.Forms.CloseReason.WindowsShutDown || Cancel == System.Windows.Forms.CloseReason.UserClosing || Cancel == System.Windows.Forms.CloseReason.TaskManagerClosing)
            {//Unload
				// Cancel (2), or a save that leaves Changes set, keeps the form open by setting
				// eventArgs.Cancel.
				switch (ZalriRix.MasterBuilder.UIManagement.FormManager.Frm_Ext_Msg(Changes)) {
					case 2 : 
						//Cancel
						// This indicates that the user canceled the unload 
						// operation so the form should stay visible.
                        eventArgs.Cancel = true;
						return;
					case 6 : 
						// Save Current Record
						Mnu_Save_Click(Mnu_Save, eventArgs);
						if (Changes != 0) {
							// This indicates that the user canceled the unload 
							// operation so the form should stay visible.
							eventArgs.Cancel = true;
							return;
						} 
						break;
				}
			}
		}

		private void Frm4_7_4_Closed(System.Object eventSender, System.EventArgs eventArgs)
		{
            // Undoes AddMenuItemHandlers, releases this form's global state, empties the
            // lookup-window SQL and source globals, and disposes the attachment manager.
            foreach (System.Windows.Forms.ToolStripMenuItem item in MainMenu1.Items)
            {
                RemoveMenuItemHandlers(item);
            }

			ZalriRix.MasterBuilder.UIManagement.FormManager.Frm_Unl_Glb(this);
			ZalriRix.MasterBuilder.GlobalConstants.WndSql = "";
			ZalriRix.MasterBuilder.GlobalConstants.WndSrc = 0;
			_dropMan.Dispose();
		}

		public void mnu_Context_Click(System.Object eventSender, System.EventArgs eventArgs)
		{
			// Opens the help topic for HelpContextID, 18004 in the designer; the using block
			// disposes the manager afterwards.
			using (ZalriRix.HelpViewer.HelpManager helpManager = new ZalriRix.HelpViewer.HelpManager(ZalriRix.HelpViewer.HelpSystem.RalviZo, ZalriRix.MasterBuilder.AppInit.GateKeeper.GetProductEdition())) {
				helpManager.ShowHelp(this.HelpContextID);
			}
		}


		public void Mnu_Undo_Click(System.Object eventSender, System.EventArgs eventArgs)
		{
			// Sends Ctrl+Z as a keystroke to whichever control has focus, so the undo is that
			// control's own.
			System.Windows.Forms.SendKeys.Send("^Z");
		}

		public void Mnu_Copy_Click(System.Object eventSender, System.EventArgs eventArgs)
		{
			// Frm_Cpy_Txt captures the bound fields as text for Paste; the credit card number is
			// stored separately in copiedCreditCard.
			CpyTxt = ZalriRix.MasterBuilder.UIManagement.FormManager.Frm_Cpy_Txt(this);
            copiedCreditCard = ZalriRix.StringUtilities.MBString.Str_Num_Val(cmbCreditCard.Text);
		}

		public void Mnu_Count_Click(System.Object eventSender, System.EventArgs eventArgs)
		{
			using (NorveTor.SQL.Connection connection = ZalriRix.DataAccess.DatabaseConnection.singleton.Database.CreateConnection()) {
				int Recs = 0;
				// Counts all rows in ThsFle and shows the number, for example "57 records found."
				Recs = ZalriRix.MasterBuilder.Data.DBFunctions.Dbs_Rcd_Cnt(connection, ThsFle);
				ZalriRix.Messaging.MBMessageBox.mbMsgBox(Recs.ToString() + " records found.");
			}
		}


		public void Mnu_Delete_Click(System.Object eventSender, System.EventArgs eventArgs)
		{
			int Ptr = 0;
			string FilNum = String.Empty;
			string Curnum = String.Empty;

			// Returns at once when the current user lacks delete rights; the check shows its own
			// message.
			if (ZalriRix.MasterBuilder.UserMessages.MessageStrings.Displayed_No_Delete_Right_Message(ZalriRix.MasterBuilder.GlobalConstants.CurUsr, mblnHasFormDeleteRights))
			{
				return;
			}


			// A Record# of 0 or blank means no record is loaded.
			if (ZalriRix.StringUtilities.MBString.Str_Num_Val(Text1[0].Text) == 0) {
				ZalriRix.Messaging.MBMessageBox.mbMsgBox("You need to first select a record to delete.");
				return;
			}

            // The form's text is also copied to CpyTxt before the delete, replacing any earlier
            // copy, so a later Paste uses this record's values.
            CpyTxt = ZalriRix.MasterBuilder.UIManagement.FormManager.Frm_Cpy_Txt(this);
            Curnum = ZalriRix.StringUtilities.MBString.Str_Num_Val(Text1[0].Text).ToString();


			// Nothing is deleted unless Dbs_Cnf_Del reports that the user confirmed.
			if (ZalriRix.MasterBuilder.Data.DBFunctions.Dbs_Cnf_Del()) {
                using (NorveTor.SQL.Connection connection = ZalriRix.DataAccess.DatabaseConnection.singleton.Database.CreateConnection()) {

                    try
                    {
				        // Attachments and the row are removed in one transaction. It is committed
				        // only if Dbs_Del_Rcd reports success; otherwise the using block ends
				        // without a commit.
				        using (NorveTor.SQL.Transaction transaction = connection.BeginTransaction()) { 
				            _dropMan.DeleteAttachments(transaction);
                            System.Collections.Generic.Dictionary<string, string> whereListDictionary;
                            whereListDictionary = new System.Collections.Generic.Dictionary<string, string>();
                            whereListDictionary.Add("recnum", Curnum);
                            if (ZalriRix.MasterBuilder.Data.DBFunctions.Dbs_Del_Rcd(transaction, ThsFle, whereListDictionary, Ptr))
                            {
                                Changes = 0;
                                transaction.Commit();
                                // Clear all Text Controls
                                Mnu_New_Click(Mnu_New, eventArgs);
                            }
                        }
            
                    }
                    catch (NorveTor.SQL.Exceptions.SQLException ex)
                    {
                        // An SQL failure is logged and shown, and the form keeps the record.
                        Sage.Diagnostics.Log.Exception(ex, "", "");
                        ZalriRix.MasterBuilder.UserMessages.MessageStrings.ShowSQLErrorMessage(ex.Message);
                        return;
                    }
                }
			}
		}


		public void Mnu_Exit_Click(System.Object eventSender, System.EventArgs eventArgs)
		{
			// Same unsaved-changes prompt as New_Rcd; the form closes only after a successful save
			// or when the edits are dropped.
			switch (ZalriRix.MasterBuilder.UIManagement.FormManager.Frm_Ext_Msg(Changes)) {
				case 2 : 
					//Cancel
					// This indicates that the user canceled the operation
					// so just return from this function.
					return;
				case 6 : 
					// Save Current Record
					Mnu_Save_Click(Mnu_Save, eventArgs);
					if (Changes != 0) {
						return;
					} 
					break;
			}

			this.Close();
		}


		public void Mnu_Find_Click(System.Object eventSender, System.EventArgs eventArgs)
		{
			// FndQry -1 marks a find in progress while the modal Queries form reads DlgTxt (this
			// table) and QGrdDrill; the flag is reset to 0 once the dialog closes.
			ZalriRix.MasterBuilder.GlobalConstants.FndQry = -1;
			ZalriRix.MasterBuilder.GlobalConstants.DlgTxt = ThsFle;
			ZalriRix.MasterBuilder.GlobalConstants.QGrdDrill = 1;
			ZalriRix.MasterBuilder.UIManagement.FormManager.Frm_Shw_Frm(ZalriRix.MasterBuilder.Forms.Common.Queries.DefInstance, ZalriRix.MasterBuilder.Enums._MBModalConstants.vbModal);
			ZalriRix.MasterBuilder.GlobalConstants.FndQry = 0;
		}


		/// <summary>
		/// Clicks the toolbar's btnNew, so menu, shortcut and internal calls all reach New_Rcd
		/// through Btn_Cmd_Click.
		/// </summary>
		public void Mnu_New_Click(System.Object eventSender, System.EventArgs eventArgs)
		{
			// New
			mbToolBar1.toolStrip_CommandButtons.Items["btnNew"].PerformClick();
		}

        public void Mnu_Notes_Click(System.Object eventSender, System.EventArgs eventArgs)
        {
            // The notes as they were before editing are kept and passed to DisplayImportantNote,
            // which receives them beside the edited text; a company setting can hide the panel
            // instead.
            var existingImportantNotes = Text1[33].Text;
            ZalriRix.MasterBuilder.UIManagement.FormManager.Frm_Edt_Nte(Text1[33], ref Changes);
            
            if (!ZalriRix.MasterBuilder.GlobalConstants.HideImportantNotesPopUpOnSave)
                DisplayImportantNote(existingImportantNotes);
            else
                ImportantNotes.Visible = false;
        }


        public void Mnu_Paste_Click(System.Object eventSender, System.EventArgs eventArgs)
        {
            using (NorveTor.SQL.Connection connection = ZalriRix.DataAccess.DatabaseConnection.singleton.Database.CreateConnection())
            {
                // Frm_Pst_Txt writes CpyTxt into the form. Then Last Posted is blanked for the new
                // copy and the copied credit card is reselected.
                ZalriRix.MasterBuilder.UIManagement.FormManager.Frm_Pst_Txt(ThsFle, ref Changes, this, CpyTxt, ref EntDta);

                Text1[11].Text = "";
                ZalriRix.MasterBuilder.UIManagement.ListBoxManager.Lst_Dft_Cmb(1, cmbCreditCard, copiedCreditCard.ToString());
                if (ZalriRix.MasterBuilder.AppInit.GateKeeper.GetProductEdition() == ZalriRix.BusinessLogic.ProductEdition.Canada)
                {
                    SetPSTLabelForQuebec(connection, (int)ZalriRix.StringUtilities.MBString.Str_Num_Val(Text1[34].Text));
                }
                // Frm_Pst_Txt and the combo selection can both set Changes; it is zeroed
                // afterwards, so the paste does not count as an edit.
                Changes = 0;
                SetPeriodFromDate(connection);
                // Attachments are pointed at the record number and payee now on the form.
                _dropMan.UpdateParentOwner(ZalriRix.StringUtilities.MBString.Str_Num_Val(Text1[0].Text), ZalriRix.StringUtilities.MBString.Str_Num_Val(Text1[0].Text), Text1[1].Text.Trim());

            }
        }


		public void Mnu_Print_Click(System.Object eventSender, System.EventArgs eventArgs)
		{
			switch (ZalriRix.MasterBuilder.UIManagement.FormManager.Frm_Ext_Msg(Changes)) {
				case 2 : 
					//Cancel
					// This indicates that the user canceled the operation
					// so just return from this function.
					return;
				case 6 : 
					// Save Current Record
					Mnu_Save_Click(Mnu_Save, eventArgs);
					if (Changes != 0) {
						return;
					} 
					break;
			}

			// PrtRecNum gives the key column and the current record as "rcccrd.recnum,<Record#>".
			// RptMn1 to RptMn3 are 4, 7, 4, the same digits as the form's 4-7-4 caption. The
			// report form opens modal only if this form is modal.
			ZalriRix.MasterBuilder.GlobalConstants.PrtRecNum = "rcccrd.recnum," + Text1[0].Text;
			ZalriRix.MasterBuilder.GlobalConstants.RptMn1 = 4;
			ZalriRix.MasterBuilder.GlobalConstants.RptMn2 = 7;
			ZalriRix.MasterBuilder.GlobalConstants.RptMn3 = 4;

			ZalriRix.MasterBuilder.UIManagement.FormManager.Frm_Shw_Frm(ZalriRix.MasterBuilder.Forms.Common.ReportPrinting.DefInstance, (ZalriRix.MasterBuilder.Enums._MBModalConstants)(System.Convert.ToInt32(this.Modal)));
		}


        /// <summary>
        /// Recall repeats the unsaved-changes prompt, then shows the record Frm_Lst_Rcd picks from
        /// LstRcd.
        /// </summary>
        public void Mnu_Recall_Click(System.Object eventSender, System.EventArgs eventArgs)
        {

            using (NorveTor.SQL.Connection connection = ZalriRix.DataAccess.DatabaseConnection.singleton.Database.CreateConnection()) {
                switch (ZalriRix.MasterBuilder.UIManagement.FormManager.Frm_Ext_Msg(Changes))
                {
                    case 2:
                        //Cancel
                        // This indicates that the user canceled the operation
                        // so just return from this function.
                        return;
                    case 6:
                        // Save Current Record
                        Mnu_Save_Click(Mnu_Save, eventArgs);
                        if (Changes != 0)
                        {
                            return;
                        }
                        break;
                }


                //Recall Records
                Dsp_Rcd(connection, ZalriRix.MasterBuilder.UIManagement.FormManager.Frm_Lst_Rcd(ref LstRcd, this));
                // After the recalled record is shown, focus moves to the next tab stop.
                ZalriRix.MasterBuilder.UIManagement.FormManager.Frm_Nxt_Tab(this);
            }
		}


        public void Mnu_Save_Click(System.Object eventSender, System.EventArgs eventArgs)
        {
            using (NorveTor.SQL.Connection connection = ZalriRix.DataAccess.DatabaseConnection.singleton.Database.CreateConnection())
            {
                //65530 Mouse Hour Glass
                System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;
                String SetSta = String.Empty;
                String ResultIds = String.Empty;
                decimal RcdNum = 0;
                String CdName = String.Empty;
                String TstLnk = String.Empty;

                // Sec_Msg returning true means the user may not save; the whole body is then
                // skipped and only the cursor is reset.
                if (!ZalriRix.MasterBuilder.UserMessages.MessageStrings.Sec_Msg(ZalriRix.MasterBuilder.GlobalConstants.CurUsr, FrmSave))
                {
                    // Post to Audit Trail

                    Text1[30].Text = ZalriRix.MasterBuilder.GlobalConstants.CurUsr;
                    // Audit columns get the current user and today's date before verification, so
                    // they appear on the form even if the save then stops.
                    Text1[28].Text = ZalriRix.DateUtilities.MBDate.CurDte();
                    RcdNum = ZalriRix.StringUtilities.MBString.Str_Num_Val(Text1[0].Text);

                    // CtlAct is set to the account number before Frm_Vfy_Txt runs, as the
                    // subaccount key and leave handlers also do.
                    ZalriRix.MasterBuilder.GlobalConstants.CtlAct = ZalriRix.StringUtilities.MBString.Str_Num_Val(Text1[6].Text).ToString();

                    //Verify Values
                    if (ZalriRix.MasterBuilder.UIManagement.FormManager.Frm_Vfy_Txt(this, RcdNum) != 0)
                    {

                        // A non-zero Frm_Vfy_Txt result means the fields passed. The account's
                        // acttyp is then read, and types 3, 13 and 14 are refused with the message
                        // that names those ranges.
                        decimal acnum = ZalriRix.StringUtilities.MBString.Str_Num_Val(Text1[6].Text);
                        int acttyp = (int)ZalriRix.StringUtilities.MBString.Str_Num_Val(ZalriRix.DataAccess.MiddleMan.GetField(connection, "lgract", "acttyp", acnum.ToString(), "recnum"));

                        if (acttyp == 3 || acttyp == 13 || acttyp == 14)
                        {
                            ZalriRix.Messaging.MBMessageBox.mbMsgBox("The Account cannot be in the Direct Expense, Equipment Expense, or WIP Posting account range.");
                            ZalriRix.MasterBuilder.UIManagement.FormManager.Frm_Set_Fcs(Text1[6]);
                        }
                        else
                        {
                            // An account whose SubAct is positive needs a subaccount; an empty
                            // subaccount box stops the save with focus on it.
                            int hassubact = (int)ZalriRix.StringUtilities.MBString.Str_Num_Val(ZalriRix.DataAccess.MiddleMan.GetField(connection, "LgrAct", "SubAct", acnum.ToString(), "recnum"));

                            if (hassubact > 0 && Text1[8].Text == "")
                            {
                                ZalriRix.Messaging.MBMessageBox.mbMsgBox("Unable to save. Designated Account requires a Subaccount.");
                                ZalriRix.MasterBuilder.UIManagement.FormManager.Frm_Set_Fcs(Text1[8]);
                            }
                            else
                            {
                                // The Canadian total is recomputed, so the saved ttlamt agrees
                                // with the amount and the three taxes.
                                CalculateTotalCharge();

                                bool saved = false;

                                // Save Form to Database

                                try
                                {
                                    // Dbs_Sav_Frm writes the form and returns its record number.
                                    // Attachments are tied to that number and saved in the same
                                    // transaction before the commit.
                                    using (NorveTor.SQL.Transaction transaction = connection.BeginTransaction())
                                    {
                                        String jobNum = String.Empty;

                                        RcdNum = ZalriRix.MasterBuilder.Data.DBFunctions.Dbs_Sav_Frm(transaction, ref LstRcd, ThsFle, this,  ResultIds, out jobNum);

                                        SetSta = RcdNum.ToString();

                                        _dropMan.UpdateAttachments(RcdNum, RcdNum);
                                        _dropMan.Save(transaction);
                                        transaction.Commit();
                                    }
                                    // saved turns true only after a commit that raised no SQL
                                    // exception. On any failure or early stop Changes stays
                                    // non-zero, which tells callers the save did not happen.
                                    saved = true;
                                }
                                catch (NorveTor.SQL.Exceptions.SQLException ex)
                                {
                                    Sage.Diagnostics.Log.Exception(ex, "", "");
                                    ZalriRix.MasterBuilder.UserMessages.MessageStrings.ShowSQLErrorMessage(ex.Message);
                                }

                                if (saved)
                                {
                                    //Reset Change Flag
                                    Changes = 0;
                                    //65530 Mouse Default
                                    System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;

                                    // Clear the Form to Pripare for next entry
                                    Mnu_New_Click(Mnu_New, new System.EventArgs());
                                }
                            }
                        }
                    }
                }

                //65530 Mouse Default
                System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
            }
        }

        /// <summary>
        /// Posts the record shown on the form to the general ledger, using the values on screen
        /// rather than rereading the stored row.
        /// </summary>
        private void PostThisRecord()
        {
            // Only a record with a number is posted, in the period and year shown on the toolbar
            // button.
            decimal rcdNum = ZalriRix.StringUtilities.MBString.Str_Num_Val(Text1[0].Text);

            if (rcdNum > 0)
            {
                int pst = 0;
                int postingYear = 0;
                decimal resultNum = 0;

                mbToolBar1.GetPeriodAndYearFromButton(out pst, out postingYear);

                // The fields must pass verification again before posting.
                if (ZalriRix.MasterBuilder.UIManagement.FormManager.Frm_Vfy_Txt(this, rcdNum) == 0)
                    return;

                bool postSuccessful = false;

                using (NorveTor.SQL.Connection connection = ZalriRix.DataAccess.DatabaseConnection.singleton.Database.CreateConnection())
                {
                    // Four inactive checks run in order: card issuer account, credit card
                    // subaccount under that issuer, expense account, and its subaccount. The first
                    // one found inactive shows a message, focuses its control and stops the post.
                    if (ZalriRix.DataAccess.MiddleMan.RecordIsInactive(connection, "lgract", ZalriRix.StringUtilities.MBString.Str_Num_Val(cmbCardIssuer.Text).ToString(), "recnum"))
                    {
                        ZalriRix.Messaging.MBMessageBox.mbMsgBox("Unable to post. The selected Card Issuer Account is inactive.");
                        ZalriRix.MasterBuilder.UIManagement.FormManager.Frm_Set_Fcs(cmbCardIssuer);
                        return;
                    }

                    System.Collections.Generic.Dictionary<string, string> whereListDictionary;
                    whereListDictionary = new System.Collections.Generic.Dictionary<string, string>();
                    whereListDictionary.Add("recnum", ZalriRix.StringUtilities.MBString.Str_Num_Val(cmbCreditCard.Text).ToString());
                    whereListDictionary.Add("ctract", ZalriRix.StringUtilities.MBString.Str_Num_Val(cmbCardIssuer.Text).ToString());

                    if (ZalriRix.DataAccess.MiddleMan.RecordIsInactive(connection, "lgrsub", whereListDictionary))
                    {
                        ZalriRix.Messaging.MBMessageBox.mbMsgBox("Unable to post. The selected Credit Card is inactive.");
                        ZalriRix.MasterBuilder.UIManagement.FormManager.Frm_Set_Fcs(cmbCreditCard);
                        return;
                    }

                    if (ZalriRix.DataAccess.MiddleMan.RecordIsInactive(connection, "lgract", ZalriRix.StringUtilities.MBString.Str_Num_Val(Text1[6].Text).ToString(), "recnum"))
                    {
                        ZalriRix.Messaging.MBMessageBox.mbMsgBox("Unable to post. The Account is inactive.");
                        ZalriRix.MasterBuilder.UIManagement.FormManager.Frm_Set_Fcs(Text1[6]);
                        return;
                    }

                    whereListDictionary.Clear();
                    whereListDictionary.Add("recnum", ZalriRix.StringUtilities.MBString.Str_Num_Val(Text1[8].Text).ToString());
                    whereListDictionary.Add("ctract", ZalriRix.StringUtilities.MBString.Str_Num_Val(Text1[6].Text).ToString());

                    if (ZalriRix.DataAccess.MiddleMan.RecordIsInactive(connection, "lgrsub", whereListDictionary))
                    {
                        ZalriRix.Messaging.MBMessageBox.mbMsgBox("Unable to post. The Subaccount is inactive.");
                        ZalriRix.MasterBuilder.UIManagement.FormManager.Frm_Set_Fcs(Text1[8]);
                        return;
                    }

                    // Dte_Vfy_Pst compares the Next Date with the chosen period and can refuse the
                    // post.
                    if (ZalriRix.MasterBuilder.Utilities.DateFunctions.Dte_Vfy_Pst(connection, pst, postingYear, Text1[2].Text) == ZalriRix.MasterBuilder.Utilities.VerifyPost.DoNotPost)
                        return;

                    // sRecord1 is the journal header as tab-separated name and value pairs. trnnum
                    // is "RCC-" plus the record number, so record 42 gives RCC-42. status is 1,
                    // srcnum is 27 (the alert below marks 27 as Recurring Credit Card), and entdte
                    // is today.
                    string sRecord1 = "trnnum" + "\t" + "RCC-" + rcdNum.ToString() + "\t";
                    sRecord1 = sRecord1 + "trndte" + "\t" + Text1[2].Text + "\t";
                    sRecord1 = sRecord1 + "dscrpt" + "\t" + Text1[7].Text + "\t";
                    sRecord1 += "status" + "\t" + "1" + "\t";
                    sRecord1 += "srcnum" + "\t" + "27" + "\t";
                    sRecord1 = sRecord1 + "actprd" + "\t" + pst.ToString() + "\t";
                    sRecord1 = sRecord1 + "postyr" + "\t" + postingYear.ToString() + "\t";
                    sRecord1 = sRecord1 + "entdte" + "\t" + ZalriRix.DateUtilities.MBDate.CurDte() + "\t";
                    sRecord1 = sRecord1 + "payee1" + "\t" + Text1[1].Text + "\t";
                    sRecord1 = sRecord1 + "usrnme" + "\t" + ZalriRix.MasterBuilder.GlobalConstants.CurUsr + "\t";
                    sRecord1 = sRecord1 + "usrdf1" + "\t" + Text1[17].Text + "\t";
                    sRecord1 = sRecord1 + "usrdf2" + "\t" + Text1[18].Text + "\t";
                    sRecord1 = sRecord1 + "ntetxt" + "\t" + Text1[33].Text + "\t";

                    // sRecord2 holds the detail lines, each ending in \r, with tab-separated
                    // description, account, subaccount and two amount columns.
                    string sRecord2 = string.Empty;
                    decimal ttalChrg = ZalriRix.StringUtilities.MBString.Str_Num_Val(Text1[9].Text);

                    if (ZalriRix.MasterBuilder.AppInit.GateKeeper.GetProductEdition() == ZalriRix.BusinessLogic.ProductEdition.UnitedStates)
                    {
                        // US edition: Amount goes in the fourth column against the expense account
                        // and subaccount, and in the fifth against the card issuer account and
                        // credit card, so the two lines carry the same figure; the tax boxes are
                        // not used.
                        sRecord2 = "Credit Card" + "\t" + ZalriRix.StringUtilities.MBString.Str_Num_Val(Text1[6].Text).ToString() + "\t" + ZalriRix.StringUtilities.MBString.Str_Num_Val(Text1[8].Text).ToString() + "\t" + ttalChrg.ToString() + "\t" + "0" + "\r";
                        sRecord2 = sRecord2 + "Credit Card" + "\t" + ZalriRix.StringUtilities.MBString.Str_Num_Val(cmbCardIssuer.Text).ToString() + "\t" + ZalriRix.StringUtilities.MBString.Str_Num_Val(cmbCreditCard.Text).ToString() + "\t" + "0" + "\t" + ttalChrg.ToString() + "\r";
                    }
                    else if (ZalriRix.MasterBuilder.AppInit.GateKeeper.GetProductEdition() == ZalriRix.BusinessLogic.ProductEdition.Canada)
                    {
                        // Canada: the tax code supplies the GST/HST and QST/PST posting accounts,
                        // read in that order from one tab-separated result. GST and HST are added
                        // together into one line.
                        int taxcode = (int)ZalriRix.StringUtilities.MBString.Str_Num_Val(Text1[34].Text);

                        // get tax posting accounts
                        string taxField = ZalriRix.DataAccess.MiddleMan.GetField(connection, "ca_tax", "gtpdac,qtpdac", taxcode.ToString(), "recnum");
                        decimal gstAcct = ZalriRix.StringUtilities.MBString.Str_Num_Val(ZalriRix.StringUtilities.MBString.Str_Nxt_Stx(ref taxField, "\t"));
                        decimal pstAcct = ZalriRix.StringUtilities.MBString.Str_Num_Val(ZalriRix.StringUtilities.MBString.Str_Nxt_Stx(ref taxField, "\t"));
                        decimal GSTQSTAmount = ZalriRix.StringUtilities.MBString.Str_Num_Val(Text1[35].Text) + ZalriRix.StringUtilities.MBString.Str_Num_Val(Text1[37].Text);
                        decimal PSTAmount = ZalriRix.StringUtilities.MBString.Str_Num_Val(Text1[36].Text);

                        // Example with amount 100, GST 5, PST 7 and total 112. With pstAcct 0 the
                        // lines are expense 107, GST/HST 5 and card 112. With a PST account the
                        // expense stays 100 and a separate QST line carries the 7.
                        if (pstAcct == 0)
                        {
                            //Add the PST to the Credit Card Amount when the PST Account is equal to zero, so the PST isn't applied twice in the detail line.
                            ttalChrg = ttalChrg + ZalriRix.StringUtilities.MBString.Str_Num_Val(Text1[36].Text);
                        }

                        sRecord2 = "Credit Card" + "\t" + ZalriRix.StringUtilities.MBString.Str_Num_Val(Text1[6].Text).ToString() + "\t" + ZalriRix.StringUtilities.MBString.Str_Num_Val(Text1[8].Text).ToString() + "\t" + ttalChrg.ToString() + "\t" + "0" + "\r";

                        // Tax lines are checked only when some tax is non-zero. An RITC tax code,
                        // or a posting account that fails verification, ends the post.
                        if (GSTQSTAmount != 0 || PSTAmount != 0)
                        {
                            if (!ValidTaxCode(connection, taxcode))
                                return;
                            if (GSTQSTAmount != 0)
                            {
                                if (!ZalriRix.BusinessLogic.GL.VerifyCanadaSalesTaxPostingAccount(connection, string.Empty, gstAcct, ZalriRix.BusinessLogic.GL.CanadaSalesTaxPostingAccountType.GSTHSTPosting, false, taxcode))
                                {
                                    return;
                                }
                                sRecord2 = sRecord2 + "GST/HST Paid" + "\t" + gstAcct.ToString() + "\t\t" + GSTQSTAmount.ToString() + "\t" + "\r";
                            }
                            if (PSTAmount != 0 && pstAcct > 0)
                            {
                                if (!ZalriRix.BusinessLogic.GL.VerifyCanadaSalesTaxPostingAccount(connection, string.Empty, pstAcct, ZalriRix.BusinessLogic.GL.CanadaSalesTaxPostingAccountType.QSTPSTPosting, false, taxcode))
                                {
                                    return;
                                }
                                sRecord2 = sRecord2 + "QST Paid" + "\t" + pstAcct.ToString() + "\t\t" + PSTAmount.ToString() + "\t" + "\r";
                            }
                        }
                        // The card line takes Total Charge, which CalculateTotalCharge keeps equal
                        // to the amount plus the three taxes.
                        sRecord2 = sRecord2 + "Credit Card" + "\t" + ZalriRix.StringUtilities.MBString.Str_Num_Val(cmbCardIssuer.Text).ToString() + "\t" + ZalriRix.StringUtilities.MBString.Str_Num_Val(cmbCreditCard.Text).ToString() + "\t" + "0" + "\t" + ZalriRix.StringUtilities.MBString.Str_Num_Val(Text1[40].Text).ToString() + "\r";
                    }

                    try
                    {
                        // The header, the detail lines, the record's date update and any
                        // date-mismatch alert are written in one transaction.
                        using (NorveTor.SQL.Transaction transaction = connection.BeginTransaction())
                        {
                            string ResultIds = string.Empty;

                            // Dbs_Lgr_Rcd writes the header and returns the journal number, which
                            // the detail lines and the alert then use.
                            decimal JrnNum = ZalriRix.BusinessLogic.GL.Dbs_Lgr_Rcd(transaction, sRecord1, ref resultNum, out ResultIds);
                            ZalriRix.BusinessLogic.GL.Dbs_Lgr_Grd(transaction, ResultIds, sRecord2, JrnNum, pst, postingYear, ZalriRix.BusinessLogic.LedgerProps.LgrDed);

                            // The record moves on one cycle: Dte_New_Trm advances Next Date by the
                            // Cycle box, and lstpst becomes today.
                            String NxtDte = ZalriRix.DateUtilities.MBDate.Dte_New_Trm(Text1[2].Text, Text1[10].Text);
                            String Flds = NxtDte + "\t" + ZalriRix.DateUtilities.MBDate.CurDte();
                            String Vars = "nxtdte" + "\t" + "lstpst";

                            ZalriRix.DataAccess.MiddleMan.IsUpdatedField(transaction, "rcccrd", Vars, Flds, rcdNum.ToString(), "recnum", false);

                            // When the date and the posting period disagree, an alert pointing at
                            // this journal in lgrtrn is sent.
                            bool alertForDateMismatch = ZalriRix.MasterBuilder.Utilities.DateFunctions.AlertPostDateMismatch(transaction, pst, postingYear, Text1[2].Text);

                            if (alertForDateMismatch)
                            {
                                var alert = ZalriRix.ReportManager.ProgramAlertManager.InitializeAlert();
                                alert.RecordNumber = JrnNum;
                                alert.DrillTable = "lgrtrn";
                                alert.TransactionSource = 27; //Recurring Credit Card
                                alert.TransactionEnteredBy = ZalriRix.MasterBuilder.GlobalConstants.CurUsr;
                                alert.PostDateMismatch = true;
                                alert.PostingYear = postingYear;
                                alert.Period = pst;
                                alert.TransactionDate = Text1[2].Text;
                                ZalriRix.ReportManager.ProgramAlertManager.SendProgamAlerts(transaction, alert);
                            }

                            // postSuccessful is set only after the commit; any messages gathered
                            // by the transaction are then shown.
                            transaction.Commit();

                            postSuccessful = true;

                            if (transaction.HasMessages())
                            {
                                using (ZalriRix.Messaging.ScrollableMessage scrollableMessage = new ZalriRix.Messaging.ScrollableMessage(ZalriRix.MasterBuilder.AppInit.GateKeeper.FullProdName, ZalriRix.DataAccess.DatabaseConnection.singleton.Database, ZalriRix.MasterBuilder.GlobalConstants.dpiFactor))
                                {
                                    scrollableMessage.Show(transaction.CreateConcatenatedMessage(), ZalriRix.Messaging.ScrollableMessage.MsgBoxIcon.Information, ZalriRix.Messaging.ScrollableMessage.MsgBoxButtons.OK, ZalriRix.Messaging.ScrollableMessage.MsgBoxDefaultButton.Button1);
                                }
                            }
                        }
                    }
                    catch (NorveTor.SQL.Exceptions.SQLException ex)
                    {
                        Sage.Diagnostics.Log.Exception(ex, "", "");
                        ZalriRix.MasterBuilder.UserMessages.MessageStrings.ShowSQLErrorMessage(ex.Message);
                    }
                }
                // After a successful post the form is cleared, with Changes zeroed first.
                if (postSuccessful)
                {
                    ZalriRix.Messaging.MBMessageBox.mbMsgBox("Recurring credit card transaction posted.");
                    Changes = 0;

                    // Clear the Form to Prepare the next entry
                    Mnu_New_Click(Mnu_New, new System.EventArgs());
                }
            }
        }
        //++ Void
        // Text1 Controls Events
        private void Text1_Enter(System.Object eventSender, System.EventArgs eventArgs)
        {
            // Entering a field clears LstFcs, so its later Leave is processed.
            LstFcs = 0;

            //Calculate the default tax amounts when a rebill is going to be entered.
            if (Text1[0].Text.Length == 0)
            {
                // Only on a record without a number, that is a new one, an empty GST, PST or HST
                // box is prefilled from Amount and the cached rate, rounded to cents with halves
                // away from zero. A non-zero result marks the form changed.
                decimal amount = ZalriRix.StringUtilities.MBString.Str_Num_Val(Text1[9].Text);

                if (System.Array.IndexOf(Text1, eventSender) == 35 && Text1[35].Text == "")
                {
                    // Example: amount 100.00 at 5% gives 5.00.
                    decimal gstClaim = System.Math.Round(amount * gstRate / 100, 2, System.MidpointRounding.AwayFromZero);
                    Text1[35].Text = ZalriRix.StringUtilities.MBString.Str_Fmt_Cur(gstClaim);
                    if (gstClaim != 0)
                    {
                        Changes = -1;
                    }
                }

                if (System.Array.IndexOf(Text1, eventSender) == 36 && Text1[36].Text == "")
                {
                    decimal pstClaim;
                    // Compounded PST is charged on amount plus GST: 100 with GST 5.00 at 9.975%
                    // gives 105 × 9.975 / 100 = 10.47375, rounded to 10.47. Not compounded, it is
                    // 9.975, rounded up to 9.98.
                    if (isPstCompounded)
                        pstClaim = System.Math.Round((amount + ZalriRix.StringUtilities.MBString.Str_Num_Val(Text1[35].Text)) * pstRate / 100, 2, System.MidpointRounding.AwayFromZero);
                    else
                        pstClaim = System.Math.Round(amount * pstRate / 100, 2, System.MidpointRounding.AwayFromZero);

                    Text1[36].Text = ZalriRix.StringUtilities.MBString.Str_Fmt_Cur(pstClaim);
                    if (pstClaim != 0)
                    {
                        Changes = -1;
                    }
                }

                if (System.Array.IndexOf(Text1, eventSender) == 37 && Text1[37].Text == "")
                {
                    // Example: HST at 13% on 100 gives 13.00.
                    decimal hstClaim = System.Math.Round(amount * hstRate / 100, 2, System.MidpointRounding.AwayFromZero);
                    Text1[37].Text = ZalriRix.StringUtilities.MBString.Str_Fmt_Cur(hstClaim);
                    if (hstClaim != 0)
                    {
                        Changes = -1;
                    }
                }
            }
            // Frm_Txt_Gfc gets the focused box and the flag by reference for its focus handling.
            ZalriRix.MasterBuilder.UIManagement.FormManager.Frm_Txt_Gfc(ref Changes, Text1[System.Array.IndexOf(Text1, eventSender)]);
        }


        /// <summary>
        /// Key handling for every Text1 box; the view modes run first and can consume the key
        /// before normal entry sees it.
        /// </summary>
        private void Text1_KeyDown(System.Object eventSender, System.Windows.Forms.KeyEventArgs eventArgs)
        {
            int KeyCode = (int)eventArgs.KeyCode;
            // Modifier bits sit at 0x10000 and above in KeyData, so the division gives a mask of
            // Shift 1, Control 2 and Alt 4. Ctrl+Shift+A has KeyData 0x30041, which gives 3.
            int Shift = (int)eventArgs.KeyData / 0x10000;

            // In field-history mode every key is consumed; F12 on a box with change history opens
            // that field's history from headerHistories.
            if (IsShowingFieldHistory)
            {
                ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox ctl = ((ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox)eventSender);
                if (ctl.HasChangeHistory)
                {
                    if (eventArgs.KeyCode == System.Windows.Forms.Keys.F12)
                    {
                        ZalriRix.MasterBuilder.UIManagement.RecordHistory.ShowFieldHistory(headerHistories, ctl.DataField, "Recurring Charge", Text1[0].Text, this);
                    }
                }
                eventArgs.Handled = true;
                return;
            }
            // Before the subaccount box handles a key, CtlAct is set to the account number.
            if (System.Array.IndexOf(Text1, eventSender) == 8)
                ZalriRix.MasterBuilder.GlobalConstants.CtlAct = ZalriRix.StringUtilities.MBString.Str_Num_Val(Text1[6].Text).ToString();

            // In security view only F7 reaches Frm_Key_Dwn, and the security marker is refreshed
            // afterwards.
            if (IsShowingSecurity && eventArgs.KeyCode != System.Windows.Forms.Keys.F7)
            {
                eventArgs.Handled = true;
                return;
            }

            LstFcs = 0;
            ZalriRix.MasterBuilder.UIManagement.FormManager.Frm_Key_Dwn(Text1[System.Array.IndexOf(Text1, eventSender)], KeyCode, Shift, ref Changes);

            if (IsShowingSecurity)
                ZalriRix.MasterBuilder.UIManagement.FormManager.UpdateSecurityIndicator(Text1[System.Array.IndexOf(Text1, eventSender)]);
        }
        /// <summary>
        /// Runs the field's leave processing and the follow-up for certain boxes: load a record,
        /// reset the period, check the tax code or recompute the total.
        /// </summary>
        private void Text1_Leave(System.Object eventSender, System.EventArgs eventArgs)
        {

            decimal Rcd = 0;
            int Vfy = 0;

            // A leave caused by clicking a toolbar or lookup button skips all checks and resets
            // the flag.
            if (LstFcs == -1)
            {
                LstFcs = 0;
                return;
            }
            if (LstFcs == 0)
            {
                using (NorveTor.SQL.Connection connection = ZalriRix.DataAccess.DatabaseConnection.singleton.Database.CreateConnection())
                {
                    // The follow-up steps run only while this form is the active one; matching
                    // captions stand in for comparing the forms themselves.
                    if (System.Windows.Forms.Form.ActiveForm != null)
                    {
                        if (System.Array.IndexOf(Text1, eventSender) == 8 && Text1[8].FindForm().Text == System.Windows.Forms.Form.ActiveForm.Text)
                            ZalriRix.MasterBuilder.GlobalConstants.CtlAct = ZalriRix.StringUtilities.MBString.Str_Num_Val(Text1[6].Text).ToString();
                    }
                    // Frm_Txt_Lfc does the shared leave handling for the box being left.
                    Vfy = ZalriRix.MasterBuilder.UIManagement.FormManager.Frm_Txt_Lfc(Text1[System.Array.IndexOf(Text1, eventSender)]);

                    if (System.Windows.Forms.Form.ActiveForm != null && Text1[System.Array.IndexOf(Text1, eventSender)].FindForm().Text == System.Windows.Forms.Form.ActiveForm.Text)
                    {
                        // Leaving the tax code on a new record in the Canadian edition checks it
                        // against RITC and loads its rates; a rejected code is blanked, and focus
                        // goes back to it. A zero code, or an existing record, resets the rates to
                        // zero. Unless the code is rejected, the PST label then follows it.
                        if (System.Array.IndexOf(Text1, eventSender) == 34)
                        {
                            if (ZalriRix.MasterBuilder.AppInit.GateKeeper.GetProductEdition() == ZalriRix.BusinessLogic.ProductEdition.Canada)
                            {
                                int taxcode = (int)ZalriRix.StringUtilities.MBString.Str_Num_Val(Text1[34].Text);
                                if (taxcode > 0 && Text1[0].Text.Length == 0)
                                {
                                    if (!ValidTaxCode(connection, taxcode))
                                    {
                                        Text1[34].Text = string.Empty;
                                        ZalriRix.MasterBuilder.UIManagement.FormManager.Frm_Set_Fcs(Text1[34]);
                                        return;
                                    }
                                    ZalriRix.BusinessLogic.CanadaSalesTax.GetCanadaSalesTaxRatesForTaxCode(connection, (int)ZalriRix.StringUtilities.MBString.Str_Num_Val(Text1[34].Text), out gstRate, out pstRate, out hstRate, out isPstCompounded);
                                }
                                else
                                {
                                    isPstCompounded = false;
                                    pstRate = 0.0m;
                                    gstRate = 0.0m;
                                    hstRate = 0.0m;
                                }
                                SetPSTLabelForQuebec(connection, taxcode);
                            }
                        }



                        // A number typed into Record# loads that record.
                        if (System.Array.IndexOf(Text1, eventSender) == 0 && Text1[0].Text != "")
                        {
                            Rcd = ZalriRix.StringUtilities.MBString.Str_Num_Val(Text1[0].Text);
                            Dsp_Rcd(connection, Rcd);


                        }
                        else if (System.Array.IndexOf(Text1, eventSender) == 2)
                        {
                            // A changed Next Date resets the posting period.
                            SetPeriodFromDate(connection);
                        }
                        // If changing the amount or a tax amount, calculate the total charge.
                        else if (System.Array.IndexOf(Text1, eventSender) == 9 || System.Array.IndexOf(Text1, eventSender) == 35 || System.Array.IndexOf(Text1, eventSender) == 36 || System.Array.IndexOf(Text1, eventSender) == 37)
                        {
                            // A change to the amount or to a tax box recomputes the Canadian Total
                            // Charge.
                            CalculateTotalCharge();
                        }

                    }
                }
            }
        }
        private void Text1_KeyPress(System.Object eventSender, System.Windows.Forms.KeyPressEventArgs eventArgs)
        {
            int KeyAscii = eventArgs.KeyChar;
            // Frm_Txt_Lng can change or zero the character; zero marks the key handled, so nothing
            // is typed.
            ZalriRix.MasterBuilder.UIManagement.FormManager.Frm_Txt_Lng(ref Changes, ref KeyAscii, Text1[System.Array.IndexOf(Text1, eventSender)]);
            if (KeyAscii == 0)
                eventArgs.Handled = true;
            eventArgs.KeyChar = System.Convert.ToChar(KeyAscii);
        }

        #endregion

        /// <summary>
        /// Finishes setup once the form is on screen: title, combo contents and defaults, an
        /// optional drill-in record, then attachments.
        /// </summary>
        private void Frm4_7_4_Shown(object sender, EventArgs e)
        {
            // The title is built from the stored caption once the form's width, font and buttons
            // are known.
            this.Text = ZalriRix.MasterBuilder.UIManagement.FormManager.GetDynamicWindowTitle(formBasicCaption, Width, Font, ControlBox, MinimizeBox, MaximizeBox);

            // Selecting the default issuer raises cmbCardIssuer_SelectedIndexChanged, which fills
            // the card list; SetDefaultCreditCard then picks the card default from that list, so
            // the order of these calls matters.
            ZalriRix.MasterBuilder.UIManagement.FormManager.PopulateCardIssuerCombo(cmbCardIssuer);

            SetDefaultCardIssuer();
            SetDefaultCreditCard();

            // A drill-in record number left in DlgDrl by another screen is shown once, and the
            // global is then emptied so it is not used again.
            if (ZalriRix.StringUtilities.MBString.Str_Num_Val(ZalriRix.MasterBuilder.GlobalConstants.DlgDrl) > 0)
            {
                using (NorveTor.SQL.Connection connection = ZalriRix.DataAccess.DatabaseConnection.singleton.Database.CreateConnection())
                {
                    Dsp_Rcd(connection, ZalriRix.StringUtilities.MBString.Str_Num_Val(ZalriRix.MasterBuilder.GlobalConstants.DlgDrl));
                }
                ZalriRix.MasterBuilder.GlobalConstants.DlgDrl = "";
            }

            // Attachments are loaded for the current record number, 0 on a blank form, and Changes
            // is cleared because the default selections above set it.
            _dropMan.Populate("rcccrd", ZalriRix.StringUtilities.MBString.Str_Num_Val(Text1[0].Text), ThsFle, ZalriRix.StringUtilities.MBString.Str_Num_Val(Text1[0].Text), Text1[1].Text, "");
            Changes = 0;
        }

        private void Frm4_7_4_DragEnter(object sender, System.Windows.Forms.DragEventArgs e)
        {
            // The attachment manager decides which drop effect is allowed.
            _dropMan.SetEffect(ref e);
        }

        private void Frm4_7_4_DragDrop(object sender, System.Windows.Forms.DragEventArgs e)
        {
            // Files accepted by StoreFiles turn on the attachment button and mark the record
            // changed, so they are saved with it.
            if (_dropMan.StoreFiles(e))
            {
                ZalriRix.MasterBuilder.UIManagement.FormManager.Frm_Load_Attachment_Button(true, this);
                Changes = -1;
            }
        }

        private void Mnu_Attachments_Click(object sender, System.EventArgs e)
        {
            bool bShowIcon = false;
            // The owner is set to the current record before the modal Attachments window gets the
            // shared manager. Afterwards, the manager's change flag sets the form's flag, and the
            // remaining items decide the button icon.
            _dropMan.UpdateParentOwner(ZalriRix.StringUtilities.MBString.Str_Num_Val(Text1[0].Text), ZalriRix.StringUtilities.MBString.Str_Num_Val(Text1[0].Text), Text1[1].Text.Trim());

            ZalriRix.MasterBuilder.Forms.Common.Attachments.DefInstance.SetDropManager(_dropMan);
            ZalriRix.MasterBuilder.UIManagement.FormManager.Frm_Shw_Frm(ZalriRix.MasterBuilder.Forms.Common.Attachments.DefInstance, ZalriRix.MasterBuilder.Enums._MBModalConstants.vbModal);

            if ( _dropMan.Changes )
                Changes = -1;

            if (_dropMan.HasUndeletedItems())
                bShowIcon = true;

            ZalriRix.MasterBuilder.UIManagement.FormManager.Frm_Load_Attachment_Button(bShowIcon, this);
        }

        #endregion

        private void btnCreditCardShortcut_Click(object sender, EventArgs e)
        {
            // A card issuer must be selected first, because the credit cards are listed per
            // issuer.
            if (ZalriRix.StringUtilities.MBString.Str_Num_Val(cmbCardIssuer.Text) > 0)
            {
                using (NorveTor.SQL.Connection connection = ZalriRix.DataAccess.DatabaseConnection.singleton.Database.CreateConnection())
                {
                    Frm4_7_2 viewRecords = null;

                    // Opens the credit card setup screen modally when Dbs_Vfy_Grp allows group
                    // 4-7-2; the using block disposes it.
                    if (ZalriRix.MasterBuilder.Data.DBFunctions.Dbs_Vfy_Grp(connection, 4, 7, 2) != 0)
                    {
                        using (viewRecords = new Frm4_7_2())
                        {
                            ZalriRix.MasterBuilder.UIManagement.FormManager.Frm_Shw_Frm(viewRecords, (ZalriRix.MasterBuilder.Enums._MBModalConstants)System.Convert.ToInt32(ZalriRix.MasterBuilder.Enums._MBModalConstants.vbModal));
                        }
                    }

                    // The card list is refilled for the issuer, since cards may have been added,
                    // and the earlier card is reselected if there was one.
                    decimal creditCardRecnum = ZalriRix.StringUtilities.MBString.Str_Num_Val(cmbCreditCard.Text);
                    ZalriRix.MasterBuilder.UIManagement.FormManager.PopulateCreditCardCombo(cmbCreditCard, ZalriRix.StringUtilities.MBString.Str_Num_Val(cmbCardIssuer.Text));

                    if (creditCardRecnum > 0)
                        ZalriRix.MasterBuilder.UIManagement.ListBoxManager.Lst_Dft_Cmb(1, cmbCreditCard, creditCardRecnum.ToString());
                }
            }
            else
            {
                ZalriRix.Messaging.MBMessageBox.mbMsgBox("You need to first select a Card Issuer.");
                ZalriRix.MasterBuilder.UIManagement.FormManager.Frm_Set_Fcs(cmbCardIssuer);
            }
        }

        /// <summary>
        /// Does for the credit card combo what Text1_KeyDown does for the text boxes, with
        /// Frm_Cmb_Dwn doing the normal key handling.
        /// </summary>
        private void cmbCreditCard_KeyDown(object sender, System.Windows.Forms.KeyEventArgs eventArgs)
        {
            int KeyCode = (int)eventArgs.KeyCode;

            if (IsShowingFieldHistory)
            {
                ZalriRix.MasterBuilder.CodePort.Controls.VbxComboBox ctl = ((ZalriRix.MasterBuilder.CodePort.Controls.VbxComboBox)sender);
                if (ctl.HasChangeHistory)
                {
                    if (eventArgs.KeyCode == System.Windows.Forms.Keys.F12)
                    {
                        ZalriRix.MasterBuilder.UIManagement.RecordHistory.ShowFieldHistory(headerHistories, ctl.DataField, "Recurring Charge", Text1[0].Text, this);
                    }
                }
                eventArgs.Handled = true;
                return;
            }

            if (IsShowingSecurity && eventArgs.KeyCode != System.Windows.Forms.Keys.F7)
            {
                eventArgs.Handled = true;
                return;
            }

            ZalriRix.MasterBuilder.UIManagement.FormManager.Frm_Cmb_Dwn(cmbCreditCard, ref KeyCode);

            if (IsShowingSecurity)
                ZalriRix.MasterBuilder.UIManagement.FormManager.UpdateSecurityIndicator(cmbCreditCard);
        }

        private void cmbCreditCard_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs eventArgs)
        {
            int keyAscii = eventArgs.KeyChar;
            // Frm_Cmb_Prs can zero the key, which then counts as handled.
            ZalriRix.MasterBuilder.UIManagement.FormManager.Frm_Cmb_Prs(ref keyAscii);
            if (keyAscii == 0)
                eventArgs.Handled = true;
            eventArgs.KeyChar = System.Convert.ToChar(keyAscii);
        }

        private void cmbCreditCard_Enter(object sender, System.EventArgs e)
        {
            ZalriRix.MasterBuilder.UIManagement.FormManager.Frm_Cmb_Gfc(cmbCreditCard);
        }

        /// <summary>
        /// Any selection change, including one made by code, marks the form changed.
        /// </summary>
        private void cmbCreditCard_SelectedIndexChanged(object sender, EventArgs e)
        {
            Changes = -1;
        }

        private void cmbCardIssuer_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Choosing an issuer refills the card list, selects its first card and marks a change.
            // A non-numeric or zero issuer clears the card selection without marking a change.
            if (ZalriRix.StringUtilities.MBString.Str_Num_Val(cmbCardIssuer.Text) > 0)
            {
                ZalriRix.MasterBuilder.UIManagement.FormManager.PopulateCreditCardCombo(cmbCreditCard, ZalriRix.StringUtilities.MBString.Str_Num_Val(cmbCardIssuer.Text));
                if (cmbCreditCard.Items.Count > 0)
                    cmbCreditCard.SelectedIndex = 0;

                Changes = -1;
            }
            else
            {
                cmbCreditCard.SelectedIndex = -1;
            }
        }

        private void cmbCardIssuer_Enter(object sender, System.EventArgs eventArgs)
        {
            ZalriRix.MasterBuilder.UIManagement.FormManager.Frm_Cmb_Gfc(cmbCardIssuer);
        }

        private void cmbCardIssuer_KeyDown(object sender, System.Windows.Forms.KeyEventArgs eventArgs)
        {
            int KeyCode = (int)eventArgs.KeyCode;

            if (IsShowingFieldHistory)
            {
                ZalriRix.MasterBuilder.CodePort.Controls.VbxComboBox ctl = ((ZalriRix.MasterBuilder.CodePort.Controls.VbxComboBox)sender);
                //no action for combo box except F12, just prevent edit on combobox
                if (ctl.HasChangeHistory)
                {
                    if (eventArgs.KeyCode == System.Windows.Forms.Keys.F12)
                    {
                        ZalriRix.MasterBuilder.UIManagement.RecordHistory.ShowFieldHistory(headerHistories, ctl.DataField, "Recurring Charge", Text1[0].Text, this);
                    }
                }
                eventArgs.Handled = true;
                return;
            }

            if (IsShowingSecurity && eventArgs.KeyCode != System.Windows.Forms.Keys.F7)
            {
                eventArgs.Handled = true;
                return;
            }

            ZalriRix.MasterBuilder.UIManagement.FormManager.Frm_Cmb_Dwn(cmbCardIssuer, ref KeyCode);

            if (IsShowingSecurity)
                ZalriRix.MasterBuilder.UIManagement.FormManager.UpdateSecurityIndicator(cmbCardIssuer);
        }

        private void cmbCardIssuer_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs eventArgs)
        {
            int keyAscii = eventArgs.KeyChar;
            ZalriRix.MasterBuilder.UIManagement.FormManager.Frm_Cmb_Prs(ref keyAscii);
            if (keyAscii == 0)
                eventArgs.Handled = true;
            eventArgs.KeyChar = System.Convert.ToChar(keyAscii);
        }

        private void btnCardIssuerShortcut_Click(object sender, EventArgs e)
        {
            using (NorveTor.SQL.Connection connection = ZalriRix.DataAccess.DatabaseConnection.singleton.Database.CreateConnection())
            {
                Frm4_7_1 viewRecords = null;

                // Opens the card issuer setup screen, 4-7-1, when allowed; both combos are then
                // refilled and their earlier values restored. Restoring the issuer refills the
                // card list, which is why the card is reselected last.
                if (ZalriRix.MasterBuilder.Data.DBFunctions.Dbs_Vfy_Grp(connection, 4, 7, 1) != 0)
                {
                    using (viewRecords = new Frm4_7_1())
                    {
                        ZalriRix.MasterBuilder.UIManagement.FormManager.Frm_Shw_Frm(viewRecords, (ZalriRix.MasterBuilder.Enums._MBModalConstants)System.Convert.ToInt32(ZalriRix.MasterBuilder.Enums._MBModalConstants.vbModal));
                    }
                }

                decimal cardIssuerRecnum = ZalriRix.StringUtilities.MBString.Str_Num_Val(cmbCardIssuer.Text);
                decimal creditCardRecnum = ZalriRix.StringUtilities.MBString.Str_Num_Val(cmbCreditCard.Text);
                ZalriRix.MasterBuilder.UIManagement.FormManager.PopulateCardIssuerCombo(cmbCardIssuer);

                if (cardIssuerRecnum > 0)
                    ZalriRix.MasterBuilder.UIManagement.ListBoxManager.Lst_Dft_Cmb(1, cmbCardIssuer, cardIssuerRecnum.ToString());
                if (creditCardRecnum > 0)
                    ZalriRix.MasterBuilder.UIManagement.ListBoxManager.Lst_Dft_Cmb(1, cmbCreditCard, creditCardRecnum.ToString());
            }
        }

        /// <summary>
        /// Posts every recurring charge due by a cutoff date, each in its own transaction, and ends
        /// with a summary of what was posted and what failed.
        /// </summary>
        private void Mnu_PostAll_Click(object sender, EventArgs e)
        {
            // Both the save permission and the menu item's Tag restriction must allow the action.
            if (ZalriRix.MasterBuilder.UserMessages.MessageStrings.Sec_Msg(ZalriRix.MasterBuilder.GlobalConstants.CurUsr, FrmSave))
                return;

            if ((((System.Windows.Forms.ToolStripMenuItem)sender).Tag != null)
                && (ZalriRix.MasterBuilder.UIManagement.FormManager.FormActionRestrictedSecurity(((System.Windows.Forms.ToolStripMenuItem)sender).Tag.ToString())))
                return;

            using (NorveTor.SQL.Connection connection = ZalriRix.DataAccess.DatabaseConnection.singleton.Database.CreateConnection())
            {
                // TmpNte is emptied before the cutoff dialog, so only a date the dialog wrote
                // counts; anything that is not a date ends the command with no message.
                ZalriRix.MasterBuilder.GlobalConstants.TmpNte = "";
                ZalriRix.MasterBuilder.UIManagement.FormManager.Frm_Shw_Frm(ZalriRix.MasterBuilder.Forms.Common.PostingCutoffDate.DefInstance, ZalriRix.MasterBuilder.Enums._MBModalConstants.vbModal);

                if (ZalriRix.DateUtilities.MBDate.MbIsDate(ZalriRix.MasterBuilder.GlobalConstants.TmpNte))
                {
                    string sRecord2 = string.Empty;
                    decimal Jnr;
                    decimal ResultNum = 0;
                    // Columns fetched for each record. The code below indexes Vals from 1 in this
                    // order: [1] recnum, [2] crdcrd, [3] payee1, [4] nxtdte, [5] dscrpt, [6]
                    // usrdf1, [7] usrdf2, [8] actnum, [9] subact, [10] amount, [11] prddys, [12]
                    // ntetxt, [13] issuer, [14] taxcde, [15] gstamt, [16] pstamt, [17] hstamt,
                    // [18] ttlamt.
                    string Qry_RcC = "recnum,crdcrd,payee1,nxtdte,dscrpt,usrdf1,usrdf2,actnum,subact,amount,prddys,ntetxt,issuer,taxcde,gstamt,pstamt,hstamt,ttlamt";
                    // Every record whose next date is on or before the cutoff is due; the cutoff
                    // goes between # marks as a date literal.
                    string RcC_Sql = "Select " + Qry_RcC + " from rcccrd where rcccrd.nxtdte <= #" + ZalriRix.MasterBuilder.GlobalConstants.TmpNte + "#";
                    // ConvertToStringArray replaces Vals for each record.
                    string[] Vals = new string[19];
                    bool IsAccOK = false;
                    System.Collections.Generic.Dictionary<string, string> whereListDictionary;
                    whereListDictionary = new System.Collections.Generic.Dictionary<string, string>();
                    // Records with inactive accounts, keyed by record number; account problems and
                    // subaccount problems are kept in separate lists, and both are listed in the
                    // summary.
                    System.Collections.Generic.Dictionary<string, string> whereListDictionaryInactive;
                    whereListDictionaryInactive = new System.Collections.Generic.Dictionary<string, string>();
                    System.Collections.Generic.Dictionary<string, string> whereListDictionaryInactiveSubaccount;
                    whereListDictionaryInactiveSubaccount = new System.Collections.Generic.Dictionary<string, string>();
                    // invPstCounter counts records posted; invPstCounterWarnnings counts records
                    // that failed, or were skipped for an inactive issuer account, an account
                    // problem or a tax problem.
                    int invPstCounter = 0;
                    int invPstCounterWarnnings = 0;
                    // The loop stops when this turns false, which happens on a No at the continue
                    // question or on an SQL error.
                    bool sepcialIndicator = true;
                    bool GSTQSTAcctFlag = false;
                    int Pst = 0;
                    int postingYear = 0;

                    // The toolbar period is the starting point; the per-record logic can replace
                    // it.
                    mbToolBar1.GetPeriodAndYearFromButton(out Pst, out postingYear);

                    ZalriRix.DataAccess.RowData result = ZalriRix.DataAccess.MiddleMan_Extensions.ReadData(connection, RcC_Sql);
                    System.Collections.Generic.List<string> Rcc_Recurring = result.GetFieldData();
                    if (Rcc_Recurring.Count > 0)
                    {
                        string cql;
                        string part_cql;
                        part_cql = "Reminder: ";
                        string plural_p = " Recurring Credit Card transaction";
                        string common_x = ".";
                        // Wording for the count: one record reads "1 Recurring Credit Card
                        // transaction" and ends in "."; more records use the plural and "from each
                        // record."
                        if (Rcc_Recurring.Count > 1)
                        {
                            plural_p = " Recurring Credit Card transactions";
                            common_x = " from each record.";
                        }

						string CrLf = ZalriRix.MasterBuilder.GlobalConstants.CrtLnf + ZalriRix.MasterBuilder.GlobalConstants.CrtLnf;
						bool reminderFlag = false;

                        // When periods come from dates the prompt has three answers: Yes posts
                        // each record in its own date's period, No posts all of them to the
                        // default period, and Cancel stops. Otherwise it is a plain Yes/No.
                        if (ZalriRix.MasterBuilder.GlobalConstants.UsePeriodSetFromDate)
                        {
                            postMultipleToCurrentPeriod = false;
                            cql = part_cql + Rcc_Recurring.Count.ToString() + plural_p + " will be posted." + ZalriRix.MasterBuilder.GlobalConstants.CrtLnf;
                            cql = cql + "Due to your company settings, the program will set the posting period using the transaction date" + common_x + CrLf;
                            cql = cql + "Do you want to continue?" + CrLf;
                            cql = cql + "Click No to post to the current period, " + ZalriRix.BusinessLogic.LedgerProps.DefaultPeriod.ToString() + ".";
                            int msgBoxAnswer = ZalriRix.Messaging.MBMessageBox.mbMsgBox(cql, (int)ZalriRix.MasterBuilder.Enums._MbMsgBoxStyle2010.vbYesNoCancel);
                            if (msgBoxAnswer == (int)ZalriRix.MasterBuilder.Enums._MBMsgBoxResult.vbCancel)
                            {
                                System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
                                return;
                            }
                            else if (msgBoxAnswer == (int)ZalriRix.MasterBuilder.Enums._MBMsgBoxResult.vbNo)
                            {
                                postMultipleToCurrentPeriod = true;
                            }
                            reminderFlag = true;
                        }
                        else
                        {
                            string pre = "Reminder: ";
                            cql = pre + Rcc_Recurring.Count.ToString() + plural_p + " will be posted. Do you want to continue? ";
                            if (ZalriRix.Messaging.MBMessageBox.mbMsgBox(cql, (int)ZalriRix.MasterBuilder.Enums._MbMsgBoxStyle2010.vbYesNo) == (int)ZalriRix.MasterBuilder.Enums._MBMsgBoxResult.vbYes)
                            {
                                reminderFlag = true;
                            }
                        }

                        if (reminderFlag)
                        {
                            // When the toolbar period is 0 and Lgr_Archive_Warning returns true,
                            // nothing is posted.
                            if (mbToolBar1.GetPeriodNumberFromButton() == 0 && ZalriRix.MasterBuilder.Posting.LedgerProcessor.Lgr_Archive_Warning())
                            {
                                return;
                            }

                            for (int Count = 0; Count < Rcc_Recurring.Count && sepcialIndicator; Count++)
                            {
                                Vals = ZalriRix.StringUtilities.MBString.ConvertToStringArray(Rcc_Recurring[Count]);

                                // Each record takes the period chosen at the prompt: the company
                                // default period, or the one from its transaction date.
                                if (ZalriRix.MasterBuilder.GlobalConstants.UsePeriodSetFromDate)
                                {
                                    int recordMonth;
                                    int recordYear;
                                    // The period is reset from the toolbar for each record before
                                    // the choice, so one record's date-based period does not carry
                                    // into the next; when the date gives no period, the toolbar's
                                    // period stays.
                                    mbToolBar1.GetPeriodAndYearFromButton(out Pst, out postingYear);
                                    if (postMultipleToCurrentPeriod)
                                    {
                                        Pst = ZalriRix.BusinessLogic.LedgerProps.DefaultPeriod;
                                        postingYear = ZalriRix.BusinessLogic.PeriodHelper.GetCurrentFiscalYear(connection);
                                    }
                                    else if (ZalriRix.MasterBuilder.UIManagement.FormManager.CanSetPostingPeriodFromDate(connection, mbToolBar1, Vals[4], out recordMonth, out recordYear, false))
                                    {
                                        Pst = recordMonth;
                                        postingYear = recordYear;
                                    }
                                }

                                // Per-record flags start false.
                                IsAccOK = false;
                                GSTQSTAcctFlag = false;

                                // ctract is the record's card issuer account and crdcrd its card;
                                // they are the account and subaccount of the card line.
                                decimal ctract = ZalriRix.StringUtilities.MBString.Str_Num_Val(Vals[13]);
                                decimal crdcrd = ZalriRix.StringUtilities.MBString.Str_Num_Val(Vals[2]);
                                int taxcode = 0;
                                decimal gstAcct = 0;
                                decimal pstAcct = 0;
                                decimal gstqstAmount = 0;
                                decimal pstAmount = 0;


                                // Check the account while doing posting
                                if (ZalriRix.DataAccess.MiddleMan.RecordIsInactive(connection, "lgract", ctract.ToString(), "recnum"))
                                {
                                    // An inactive issuer account lists the record and counts it as
                                    // failed.
                                    whereListDictionaryInactive.Add(Vals[1], "Card Issuer Account " + ctract.ToString());
                                    invPstCounterWarnnings += 1;
                                }
                                else
                                {
                                    whereListDictionary.Clear();
                                    whereListDictionary.Add("recnum", crdcrd.ToString());
                                    whereListDictionary.Add("ctract", ctract.ToString());
                                    // The card must exist as an lgrsub row under the issuer; when
                                    // it does not, the record is neither posted nor counted.
                                    if (ZalriRix.DataAccess.MiddleMan.RecordExists(connection, "lgrsub", whereListDictionary))
                                    {
                                        // Next the card subaccount, the expense account and its
                                        // subaccount are checked. IsAccOK becomes true only if all
                                        // of them are found and active; an expense account missing
                                        // from lgract, or a subaccount number with no row, leaves
                                        // it false.
                                        if (ZalriRix.DataAccess.MiddleMan.RecordIsInactive(connection, "lgrsub", whereListDictionary))
                                        {
                                            whereListDictionaryInactiveSubaccount.Add(Vals[1], "Card Issuer Account " + ctract.ToString() + ", Credit Card " + crdcrd.ToString());
                                        }
                                        else if (ZalriRix.DataAccess.MiddleMan.RecordExists(connection, "lgract", Vals[8], "recnum"))
                                        {
                                            if (ZalriRix.DataAccess.MiddleMan.RecordIsInactive(connection, "lgract", Vals[8], "recnum"))
                                            {
                                                whereListDictionaryInactive.Add(Vals[1], "Account " + Vals[8]);
                                            }
                                            else
                                            {
                                                decimal subact = ZalriRix.StringUtilities.MBString.Str_Num_Val(Vals[9]);
                                                if (subact > 0)
                                                {
                                                    whereListDictionary.Clear();
                                                    whereListDictionary.Add("recnum", Vals[9]);
                                                    whereListDictionary.Add("ctract", Vals[8]);
                                                    if (ZalriRix.DataAccess.MiddleMan.RecordExists(connection, "lgrsub", whereListDictionary))
                                                    {
                                                        if (ZalriRix.DataAccess.MiddleMan.RecordIsInactive(connection, "lgrsub", whereListDictionary))
                                                        {
                                                            whereListDictionaryInactiveSubaccount.Add(Vals[1], "Account " + Vals[8] + ", Subaccount " + Vals[9]);
                                                        }
                                                        else
                                                        {
                                                            IsAccOK = true;
                                                        }
                                                    }
                                                }
                                                else
                                                {
                                                    IsAccOK = true;
                                                }
                                            }
                                        }

                                        // Tax check: the US edition always passes. Canada passes
                                        // when there is no tax; with tax, the code must be
                                        // positive and free of RITC rates, and each posting
                                        // account that has an amount must verify. Here the account
                                        // verification is called with true, where PostThisRecord
                                        // passes false.
                                        if (ZalriRix.MasterBuilder.AppInit.GateKeeper.GetProductEdition() == ZalriRix.BusinessLogic.ProductEdition.UnitedStates)
                                        {
                                            GSTQSTAcctFlag = true;
                                        }
                                        else if (ZalriRix.MasterBuilder.AppInit.GateKeeper.GetProductEdition() == ZalriRix.BusinessLogic.ProductEdition.Canada)
                                        {
                                            gstqstAmount = ZalriRix.StringUtilities.MBString.Str_Num_Val(Vals[15]) + ZalriRix.StringUtilities.MBString.Str_Num_Val(Vals[17]);
                                            pstAmount = ZalriRix.StringUtilities.MBString.Str_Num_Val(Vals[16]);
                                            if (gstqstAmount != 0 || pstAmount != 0)
                                            {
                                                taxcode = (int)ZalriRix.StringUtilities.MBString.Str_Num_Val(Vals[14]);
                                                if (taxcode > 0 && ValidTaxCode(connection, taxcode))
                                                {
                                                    string taxField = ZalriRix.DataAccess.MiddleMan.GetField(connection, "ca_tax", "gtpdac,qtpdac", taxcode.ToString(), "recnum");
                                                    gstAcct = ZalriRix.StringUtilities.MBString.Str_Num_Val(ZalriRix.StringUtilities.MBString.Str_Nxt_Stx(ref taxField, "\t"));
                                                    pstAcct = ZalriRix.StringUtilities.MBString.Str_Num_Val(ZalriRix.StringUtilities.MBString.Str_Nxt_Stx(ref taxField, "\t"));
                                                    GSTQSTAcctFlag = true;
                                                    if (gstqstAmount != 0)
                                                    {
                                                        if (!ZalriRix.BusinessLogic.GL.VerifyCanadaSalesTaxPostingAccount(connection, string.Empty, gstAcct, ZalriRix.BusinessLogic.GL.CanadaSalesTaxPostingAccountType.GSTHSTPosting, true, taxcode))
                                                        {
                                                            GSTQSTAcctFlag = false;
                                                        }
                                                    }
                                                    if (pstAmount != 0 && pstAcct > 0)
                                                    {
                                                        if (!ZalriRix.BusinessLogic.GL.VerifyCanadaSalesTaxPostingAccount(connection, string.Empty, pstAcct, ZalriRix.BusinessLogic.GL.CanadaSalesTaxPostingAccountType.QSTPSTPosting, true, taxcode))
                                                            GSTQSTAcctFlag = false;
                                                    }
                                                }
                                            }
                                            else
                                            {
                                                GSTQSTAcctFlag = true;
                                            }
                                        }

                                        // Both checks must pass before a post is attempted;
                                        // otherwise the record counts as failed.
                                        if (IsAccOK & GSTQSTAcctFlag)
                                        {
                                            bool doNotPost = false;
                                            // Each record is checked against its own period,
                                            // set above. Answering No on the
                                            // follow-up question ends the whole run, not just this
                                            // record.
                                            if (VerifyPostingDate(connection, Pst, postingYear, Vals[4], Vals[1]) == ZalriRix.MasterBuilder.Utilities.VerifyPost.DoNotPost)
                                            {
                                                // A refused date skips this record without counting
                                                // it as posted or failed.
                                                doNotPost = true;
                                                if (System.Windows.Forms.MessageBox.Show("Do you want to continue posting other transactions?", System.Windows.Forms.Application.ProductName, System.Windows.Forms.MessageBoxButtons.YesNo) == System.Windows.Forms.DialogResult.No)
                                                    sepcialIndicator = false;
                                            }

                                            if (!doNotPost)
                                            {
                                                // Same header layout as PostThisRecord, with values
                                                // taken from the query row.
                                                string sRecord1 = "trnnum" + "\t" + "RCC-" + Vals[1] + "\t";
                                                sRecord1 = sRecord1 + "trndte" + "\t" + Vals[4] + "\t";
                                                sRecord1 = sRecord1 + "dscrpt" + "\t" + Vals[5] + "\t";
                                                sRecord1 += "status" + "\t" + "1" + "\t";
                                                sRecord1 += "srcnum" + "\t" + "27" + "\t";
                                                sRecord1 = sRecord1 + "actprd" + "\t" + Pst.ToString() + "\t";
                                                sRecord1 = sRecord1 + "postyr" + "\t" + postingYear.ToString() + "\t";
                                                sRecord1 = sRecord1 + "entdte" + "\t" + ZalriRix.DateUtilities.MBDate.CurDte() + "\t";
                                                sRecord1 = sRecord1 + "payee1" + "\t" + Vals[3] + "\t";
                                                sRecord1 = sRecord1 + "usrnme" + "\t" + ZalriRix.MasterBuilder.GlobalConstants.CurUsr + "\t";
                                                sRecord1 = sRecord1 + "usrdf1" + "\t" + Vals[6] + "\t";
                                                sRecord1 = sRecord1 + "usrdf2" + "\t" + Vals[7] + "\t";
                                                sRecord1 = sRecord1 + "ntetxt" + "\t" + Vals[12] + "\t";



                                                try
                                                {
                                                    // Each record has its own transaction, so records
                                                    // committed earlier stay posted if a later one
                                                    // fails.
                                                    using (NorveTor.SQL.Transaction transaction = connection.BeginTransaction())
                                                    {

                                                        //Note: Invoice and Recurring Charge - the 2nd line likes 3rd line, it has Subact
                                                        decimal ttalchrg = ZalriRix.StringUtilities.MBString.Str_Num_Val(Vals[10]);
                                                        // Amount (Vals[10]) is the expense figure; the
                                                        // detail lines follow PostThisRecord's layout, and
                                                        // in Canada the card line takes ttlamt (Vals[18]).
                                                        if (ZalriRix.MasterBuilder.AppInit.GateKeeper.GetProductEdition() == ZalriRix.BusinessLogic.ProductEdition.UnitedStates)
                                                        {
                                                            sRecord2 = "Credit Card" + "\t" + Vals[8] + "\t" + Vals[9] + "\t" + ttalchrg.ToString() + "\t" + "0" + "\r";
                                                            sRecord2 = sRecord2 + "Credit Card" + "\t" + ctract.ToString() + "\t" + crdcrd.ToString() + "\t" + "0" + "\t" + ttalchrg.ToString() + "\r";
                                                        }
                                                        else if (ZalriRix.MasterBuilder.AppInit.GateKeeper.GetProductEdition() == ZalriRix.BusinessLogic.ProductEdition.Canada)
                                                        {
                                                            // Same PST folding as in PostThisRecord: with no PST
                                                            // account, the PST joins the expense line.
                                                            if (pstAcct == 0)
                                                            {
                                                                //Add the PST to the Credit Card Amount when the PST Account is zero, so the PST isn't applied twice in the detail line.
                                                                ttalchrg = ttalchrg + ZalriRix.StringUtilities.MBString.Str_Num_Val(Vals[16]);
                                                            }

                                                            sRecord2 = "Credit Card" + "\t" + Vals[8] + "\t" + Vals[9] + "\t" + ttalchrg.ToString() + "\t" + "0" + "\r";
                                                            if (gstqstAmount != 0)
                                                            {
                                                                sRecord2 = sRecord2 + "GST/HST Paid" + "\t" + gstAcct.ToString() + "\t" + "\t" + gstqstAmount.ToString() + "\t" + "\r";
                                                            }
                                                            if (pstAmount != 0 && pstAcct > 0)
                                                            {
                                                                sRecord2 = sRecord2 + "QST Paid" + "\t" + pstAcct.ToString() + "\t" + "\t" + pstAmount.ToString() + "\t" + "\r";
                                                            }
                                                            sRecord2 = sRecord2 + "Credit Card" + "\t" + ctract.ToString() + "\t" + crdcrd.ToString() + "\t" + "0" + "\t" + ZalriRix.StringUtilities.MBString.Str_Num_Val(Vals[18]).ToString() + "\r";
                                                        }

                                                        string ResultIds = string.Empty;

                                                        Jnr = ZalriRix.BusinessLogic.GL.Dbs_Lgr_Rcd(transaction, sRecord1, ref ResultNum, out ResultIds);

                                                        ZalriRix.BusinessLogic.GL.Dbs_Lgr_Grd(transaction, ResultIds, sRecord2, Jnr, Pst, postingYear, ZalriRix.BusinessLogic.LedgerProps.LgrDed);
                                                        //Update next charge date and last posting field
                                                        string nxtdte = ZalriRix.DateUtilities.MBDate.Dte_New_Trm(Vals[4], Vals[11]);
                                                        // The next date moves one cycle from the record's
                                                        // current next date using prddys (Vals[11]), and
                                                        // lstpst becomes today.
                                                        string Flds = nxtdte + "\t" + ZalriRix.DateUtilities.MBDate.CurDte();
                                                        string Vars = "nxtdte" + "\t" + "lstpst";
                                                        ZalriRix.DataAccess.MiddleMan.IsUpdatedField(transaction, "rcccrd", Vars, Flds, Vals[1], "recnum", false);

                                                        bool alertForDateMismatch = ZalriRix.MasterBuilder.Utilities.DateFunctions.AlertPostDateMismatch(transaction, Pst, postingYear, Vals[4]);

                                                        if (alertForDateMismatch)
                                                        {
                                                            var alert = ZalriRix.ReportManager.ProgramAlertManager.InitializeAlert();
                                                            alert.RecordNumber = Jnr;
                                                            alert.DrillTable = "lgrtrn";
                                                            alert.TransactionSource = 27; //Recurring Credit Card
                                                            alert.TransactionEnteredBy = ZalriRix.MasterBuilder.GlobalConstants.CurUsr;
                                                            alert.PostDateMismatch = true;
                                                            alert.PostingYear = postingYear;
                                                            alert.Period = Pst;
                                                            alert.TransactionDate = Vals[4];
                                                            ZalriRix.ReportManager.ProgramAlertManager.SendProgamAlerts(transaction, alert);
                                                        }

                                                        transaction.Commit();
                                                        // A record is counted as posted only after its
                                                        // commit.
                                                        invPstCounter += 1;

                                                        if (transaction.HasMessages())
                                                        {
                                                            using (ZalriRix.Messaging.ScrollableMessage scrollableMessage = new ZalriRix.Messaging.ScrollableMessage(ZalriRix.MasterBuilder.AppInit.GateKeeper.FullProdName, ZalriRix.DataAccess.DatabaseConnection.singleton.Database, ZalriRix.MasterBuilder.GlobalConstants.dpiFactor))
                                                            {
                                                                scrollableMessage.Show(transaction.CreateConcatenatedMessage(), ZalriRix.Messaging.ScrollableMessage.MsgBoxIcon.Information, ZalriRix.Messaging.ScrollableMessage.MsgBoxButtons.OK, ZalriRix.Messaging.ScrollableMessage.MsgBoxDefaultButton.Button1);
                                                            }
                                                        }
                                                    }
                                                }
                                                catch (NorveTor.SQL.Exceptions.SQLException ex)
                                                {
                                                    Sage.Diagnostics.Log.Exception(ex, "", "");
                                                    ZalriRix.MasterBuilder.UserMessages.MessageStrings.ShowSQLErrorMessage(ex.Message);
                                                    // An SQL error counts the record as failed and ends
                                                    // the run.
                                                    invPstCounterWarnnings += 1;
                                                    sepcialIndicator = false;
                                                }
                                            }
                                        }
                                        else
                                        {
                                            invPstCounterWarnnings += 1;
                                        }
                                    }
                                }
                            }

                            string message = String.Empty;

                            // Summary: counts of posted and failed records, then the inactive
                            // accounts by record number. For 3 posted and 1 failed it shows two
                            // count lines; an empty message means nothing was posted or counted.
                            if (invPstCounter > 0)
                            {
                                message = invPstCounter.ToString() + " recurring credit card transaction(s) posted." + ZalriRix.MasterBuilder.GlobalConstants.CrtLnf;
                            }

                            if (invPstCounterWarnnings > 0)
                            {
                                message = message + invPstCounterWarnnings.ToString() + " recurring credit card transaction(s) failed to post.";
                            }

                            if (whereListDictionaryInactive.Count > 0 || whereListDictionaryInactiveSubaccount.Count > 0)
                            {
                                message = message + ZalriRix.MasterBuilder.GlobalConstants.CrtLnf + ZalriRix.MasterBuilder.GlobalConstants.CrtLnf + "The following record(s) have an inactive account:";
                                System.Collections.Generic.Dictionary<string, string>.Enumerator myEnumerator;
                                myEnumerator = whereListDictionaryInactive.GetEnumerator();
                                while (myEnumerator.MoveNext())
                                {
                                    message = message + ZalriRix.MasterBuilder.GlobalConstants.CrtLnf + "Record " + myEnumerator.Current.Key + ", " + myEnumerator.Current.Value;
                                }

                                myEnumerator = whereListDictionaryInactiveSubaccount.GetEnumerator();
                                while (myEnumerator.MoveNext())
                                {
                                    message = message + ZalriRix.MasterBuilder.GlobalConstants.CrtLnf + "Record " + myEnumerator.Current.Key + ", " + myEnumerator.Current.Value;
                                }
                            }

                            if (message.Length > 0)
                                ZalriRix.Messaging.MBMessageBox.mbMsgBox(message);
                            else
                                ZalriRix.Messaging.MBMessageBox.mbMsgBox("No recurring credit card transactions were posted.");
                        }
                    }
                    else
                        ZalriRix.Messaging.MBMessageBox.mbMsgBox("There are no pending recurring credit card transactions to post for the cutoff date.");
                }
            }
        }

        /// <summary>
        /// Wraps Dte_Vfy_Pst with a warning that names the record, so each record in the batch gets
        /// its own question.
        /// </summary>
        private ZalriRix.MasterBuilder.Utilities.VerifyPost VerifyPostingDate(NorveTor.SQL.Connection connection, int Pst, int postingYear, string NxtDte, string recurringRecord)
        {
            // For record 42 the message starts "The transaction date for record# 42 does not
            // correspond to the posting period."
            string warningMessage = "The transaction date for record# " + recurringRecord + " does not correspond to the posting period." + ZalriRix.MasterBuilder.GlobalConstants.CrtLnf + ZalriRix.MasterBuilder.GlobalConstants.CrtLnf + "Do you want to post this record anyway?";
            return (ZalriRix.MasterBuilder.Utilities.DateFunctions.Dte_Vfy_Pst(connection, Pst, postingYear, NxtDte, warningMessage));
        }

        public new void Mnu_Period_Click(System.Object eventSender, System.EventArgs eventArgs)
        {
            // The new modifier hides the base class method of the same name. The form's period
            // permission goes back into PmPrd before Frm_Act_Prd opens the period choice.
            ZalriRix.MasterBuilder.GlobalConstants.PmPrd = FrmPrd;
            ZalriRix.MasterBuilder.UIManagement.FormManager.Frm_Act_Prd(this);
        }

        private void Mnu_PostThisCharge_Click(object sender, EventArgs e)
        {
            // The Tag names the security option for this action; when it is restricted, the action
            // stops.
            if ((((System.Windows.Forms.ToolStripMenuItem)sender).Tag != null)
                && (ZalriRix.MasterBuilder.UIManagement.FormManager.FormActionRestrictedSecurity(((System.Windows.Forms.ToolStripMenuItem)sender).Tag.ToString())))
                return;

            // Posting reads the values on screen while the stored row keeps the old ones, so with
            // unsaved edits the user is asked first, and No cancels.
            if (Changes == -1 && ZalriRix.Messaging.MBMessageBox.mbMsgBox("Your changes have not been saved." + ZalriRix.MasterBuilder.GlobalConstants.CrtLnf + ZalriRix.MasterBuilder.GlobalConstants.CrtLnf + "Do you want to post anyway?", (int)ZalriRix.MasterBuilder.Enums._MbMsgBoxStyle2010.vbYesNo) == (int)ZalriRix.MasterBuilder.Enums._MBMsgBoxResult.vbNo)
                return;

            if (ZalriRix.MasterBuilder.UserMessages.MessageStrings.Sec_Msg(ZalriRix.MasterBuilder.GlobalConstants.CurUsr, FrmSave))
                return;

            // When the toolbar period is 0 and Lgr_Archive_Warning returns true, nothing is
            // posted.
            if (mbToolBar1.GetPeriodNumberFromButton() == 0 && ZalriRix.MasterBuilder.Posting.LedgerProcessor.Lgr_Archive_Warning())
            {
                return;
            }

            using (NorveTor.SQL.Connection connection = ZalriRix.DataAccess.DatabaseConnection.singleton.Database.CreateConnection())
            {
                // With the company setting on, the period is taken from Next Date; if it cannot
                // be, the toolbar's period stays and no advisory message is shown.
                if (ZalriRix.MasterBuilder.GlobalConstants.UsePeriodSetFromDate)
                {
                    int setMonth;
                    int setPostingYear;
                    bool showAdvisoryMessage = false;

                    if (ZalriRix.MasterBuilder.UIManagement.FormManager.CanSetPostingPeriodFromDate(connection, mbToolBar1, Text1[2].Text, out setMonth, out setPostingYear, showAdvisoryMessage))
                    {
                        mbToolBar1.SetPostingPeriodOnButton(setMonth, setPostingYear);
                    }
                }
            }

            PostThisRecord();
        }

        private void CalculateTotalCharge()
        {
            // Canada only: Total = Amount + GST + PST + HST, for example 100 + 5.00 + 9.98 + 0 =
            // 114.98, formatted as currency. In the US edition the total box is not touched.
            if (ZalriRix.MasterBuilder.AppInit.GateKeeper.GetProductEdition() == ZalriRix.BusinessLogic.ProductEdition.Canada)
            {
                Text1[40].Text = ZalriRix.StringUtilities.MBString.Str_Fmt_Cur(ZalriRix.StringUtilities.MBString.Str_Num_Val(Text1[9].Text) + ZalriRix.StringUtilities.MBString.Str_Num_Val(Text1[35].Text)
                                                                                + ZalriRix.StringUtilities.MBString.Str_Num_Val(Text1[36].Text) + ZalriRix.StringUtilities.MBString.Str_Num_Val(Text1[37].Text));
            }
        }

        private void SetDefaultCardIssuer()
        {
            // With items present, selects the column's default from the field properties; when no
            // item matches it, the first item is selected.
            if (cmbCardIssuer.Items.Count > 0)
            {
                ZalriRix.DataAccess.MiddleMan.FldPrp upDateField = ZalriRix.DataAccess.MiddleMan.Dbs_Get_Prp_New(cmbCardIssuer.DataField);

                ZalriRix.MasterBuilder.UIManagement.ListBoxManager.Lst_Dft_Cmb(1, this.cmbCardIssuer, upDateField.Defalt);

                if (cmbCardIssuer.SelectedIndex == -1)
                    cmbCardIssuer.SelectedIndex = 0;
            }
        }

        private void SetDefaultCreditCard()
        {
            // Same as the issuer default: the field default if it matches an item, otherwise the
            // first card.
            if (cmbCreditCard.Items.Count > 0)
            {
                ZalriRix.DataAccess.MiddleMan.FldPrp upDateField = ZalriRix.DataAccess.MiddleMan.Dbs_Get_Prp_New(cmbCreditCard.DataField);

                ZalriRix.MasterBuilder.UIManagement.ListBoxManager.Lst_Dft_Cmb(1, this.cmbCreditCard, upDateField.Defalt);

                if (cmbCreditCard.SelectedIndex == -1)
                    cmbCreditCard.SelectedIndex = 0;
            }
        }

        private bool ValidTaxCode(NorveTor.SQL.Connection connection, int taxCode)
        {
            bool ValidTaxCode = true;

            // A code with RITC rates is refused with a message. As a side effect the cached rates
            // and the compounding flag are cleared, so later prefills give 0.
            if (ZalriRix.BusinessLogic.CanadaSalesTax.DoesTaxCodeHaveRITC(connection, taxCode))
            {
                isPstCompounded = false;
                pstRate = 0.0m;
                gstRate = 0.0m;
                hstRate = 0.0m;
                ValidTaxCode = false;
                ZalriRix.Messaging.MBMessageBox.mbMsgBox("Tax Code is not valid. Recurring credit card processing doesn't allow tax codes with RITC rates.");
            }
            return ValidTaxCode;
        }

        private void SetPSTLabelForQuebec(NorveTor.SQL.Connection connection, int taxCode)
        {
            // Quebec tax codes relabel the PST box QST, and others PST, keeping the box's text
            // colour.
            if (ZalriRix.BusinessLogic.CanadaSalesTax.IsTaxCodeForQuebec(connection, taxCode))
                Text1[36].UpdateDynamicLabel("QST", Text1[36].ForeColor);
            else
                Text1[36].UpdateDynamicLabel("PST", Text1[36].ForeColor);
        }

        private void Frm4_7_4_KeyDown(object sender, System.Windows.Forms.KeyEventArgs eventArgs)
        {
            // Space goes through BlockKeyEntry with its key code, 32, and no message. Other keys,
            // and Space when it is not blocked, go to the data-control hot-key handler.
            if (eventArgs.KeyCode == System.Windows.Forms.Keys.Space)
                eventArgs.Handled = BlockKeyEntry(sender, (ushort)eventArgs.KeyCode, false);

            if (!eventArgs.Handled)
            {
                ZalriRix.MasterBuilder.UIManagement.FormManager.DataControlHotKeyProcessor(this, mbToolBar1, eventArgs, ref isDisplayingRecord);
            }
        }

        private void Mnu_ViewRecordHistory_Click(System.Object sender, System.EventArgs e)
        {
            // Loads the full audit history of this rcccrd record and shows it in a sortable list
            // titled with the record number.
            decimal currentRecordNumber = ZalriRix.StringUtilities.MBString.Str_Num_Val(Text1[0].Text);
            var historiesList = ZalriRix.MasterBuilder.UIManagement.RecordHistory.GetCompleteHistoryForRecord("rcccrd", currentRecordNumber);
            ZalriRix.MasterBuilder.UIManagement.RecordHistory.DisplayRecordHistory(new SortableBindingList<ZalriRix.MasterBuilder.UIManagement.AuditRecord>(historiesList), "History for Recurring Charge " + Text1[0].Text, this);
        }

        private void Mnu_ViewFieldHistory_Click(System.Object sender, System.EventArgs e)
        {
            // CheckOnClick has already flipped Checked when this runs. Turning on leaves security
            // view first, then settles unsaved edits: Yes saves and redisplays the record, No
            // reloads it and drops the edits, Cancel unchecks and stops.
            if (Mnu_ViewFieldHistory.Checked)//toggled on
            {
                if (IsShowingSecurity)
                {
                    Mnu_ViewSecurity.PerformClick();
                }
                //If there are unsaved changes prompt to save before displaying.
                if (Changes != 0)
                {
                    var result = (System.Windows.Forms.DialogResult)ZalriRix.Messaging.MBMessageBox.mbMsgBox(ZalriRix.MasterBuilder.UIManagement.RecordHistory.UnsavedChangesMessageText, (int)ZalriRix.MasterBuilder.Enums._MbMsgBoxStyle2010.vbYesNoCancel);
                    if (result == System.Windows.Forms.DialogResult.Yes)
                    {
                        decimal currentRecordNumber = ZalriRix.StringUtilities.MBString.Str_Num_Val(Text1[0].Text);
                        // The record number is read before the save, because a successful save
                        // clears the form through Mnu_New_Click.
                        Mnu_Save.PerformClick();
                        // The save failed or was refused, so the mode stays off.
                        if (Changes != 0)
                        {
                            Mnu_ViewFieldHistory.Checked = false;
                            return;
                        }
                        Mnu_ViewFieldHistory.Checked = true;
                        using (NorveTor.SQL.Connection connection = ZalriRix.DataAccess.DatabaseConnection.singleton.Database.CreateConnection())
                        {
                            Dsp_Rcd(connection, currentRecordNumber);
                        }
                    }
                    else if (result == System.Windows.Forms.DialogResult.No)
                    {
                        using (NorveTor.SQL.Connection connection = ZalriRix.DataAccess.DatabaseConnection.singleton.Database.CreateConnection())
                        {
                            Dsp_Rcd(connection, ZalriRix.StringUtilities.MBString.Str_Num_Val(Text1[0].Text));
                        }
                    }
                    else
                    {
                        Mnu_ViewFieldHistory.Checked = false;
                        return;
                    }
                }

                // Mode on and markers drawn; from here the key handlers consume ordinary input.
                IsShowingFieldHistory = true;
                SetFieldHistoryIndicators();
            }
            else//toggled off
            {
                // Turning off reloads the record, which clears the markers.
                IsShowingFieldHistory = false;
                using (NorveTor.SQL.Connection connection = ZalriRix.DataAccess.DatabaseConnection.singleton.Database.CreateConnection())
                {
                    Dsp_Rcd(connection, ZalriRix.StringUtilities.MBString.Str_Num_Val(Text1[0].Text));
                }
            }
        }

        private void SetFieldHistoryIndicators()
        {
            //entering view field history mode
            decimal currentRecordNumber = ZalriRix.StringUtilities.MBString.Str_Num_Val(Text1[0].Text);
            System.DateTime lastModifiedDate;
            // Field changes for this record go into headerHistories, the list the F12 handlers
            // read, and SetHistoryFlagForControls marks the controls that have changes.
            headerHistories = ZalriRix.MasterBuilder.UIManagement.RecordHistory.GetFieldChangesForRecord("rcccrd", currentRecordNumber, out lastModifiedDate);
            ZalriRix.MasterBuilder.UIManagement.FormManager.SetHistoryFlagForControls(this, headerHistories);
        }

        private void Frm4_7_4_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs eventArgs)
        {
            // Every character that reaches the form is checked, with the message shown; the value
            // passed is Keys.None (0), not the typed character.
            eventArgs.Handled = BlockKeyEntry(sender, (int)System.Windows.Forms.Keys.None, true);
        }

        private bool BlockKeyEntry(object sender, int KeyAscii, bool showMessage)
        {
            // Blocks input during either view mode, except in the Record# box. With showMessage
            // the user may leave the mode, but the key stays blocked either way. The "{" and "v"
            // comparisons are against character codes 123 and 118.
            if (IsShowingFieldHistory && this.ActiveControl != Text1[0] && KeyAscii != Convert.ToChar("{"))

            {
                if (showMessage && ZalriRix.Messaging.MBMessageBox.mbMsgBox(ZalriRix.MasterBuilder.UIManagement.RecordHistory.InViewHistoryModeReminderMessageText, (int)ZalriRix.MasterBuilder.Enums._MbMsgBoxStyle2010.vbYesNo) == (int)ZalriRix.MasterBuilder.Enums._MBMsgBoxResult.vbYes)
                {
                    Mnu_ViewFieldHistory.PerformClick();
                }
                return true;
            }
            else if (IsShowingSecurity && this.ActiveControl != Text1[0] && KeyAscii != Convert.ToChar("v"))
            {
                if (showMessage && ZalriRix.Messaging.MBMessageBox.mbMsgBox("Reminder: Entry cannot be done while viewing security.\n\nDo you want to exit this mode and return to normal entry mode?", (int)ZalriRix.MasterBuilder.Enums._MbMsgBoxStyle2010.vbYesNo) == (int)ZalriRix.MasterBuilder.Enums._MBMsgBoxResult.vbYes)
                {
                    Mnu_ViewSecurity.PerformClick();
                }
                return true;
            }

            return false;
        }

        private void AddMenuItemHandlers(System.Windows.Forms.ToolStripMenuItem menuItem)
        {
            // Walks the drop-down items recursively and skips separators; only a tagged item with
            // no submenu leads to a handler on its parent's drop-down.
            for (int i = 0; i < menuItem.DropDownItems.Count; i++)
            {
                if (!(menuItem.DropDownItems[i] is System.Windows.Forms.ToolStripSeparator) && menuItem.DropDownItems[i] is System.Windows.Forms.ToolStripMenuItem)
                {
                    //go one more level down
                    if (((System.Windows.Forms.ToolStripMenuItem)menuItem.DropDownItems[i]).DropDownItems.Count > 0)
                    {
                        AddMenuItemHandlers((System.Windows.Forms.ToolStripMenuItem)menuItem.DropDownItems[i]);
                    }
                    else
                    {
                        // The handler is attached to the parent drop-down once, however many
                        // tagged leaf items it holds. RemoveMenuItemHandlers walks the same way
                        // to remove it.
                        if (menuItem.DropDownItems[i].Tag != null)
                        {
                            menuItem.DropDown.KeyDown -= new System.Windows.Forms.KeyEventHandler(this.DropDownItem_KeyDown);
                            menuItem.DropDown.KeyDown += new System.Windows.Forms.KeyEventHandler(this.DropDownItem_KeyDown);
                        }
                    }
                }
            }
        }

        private void RemoveMenuItemHandlers(System.Windows.Forms.ToolStripMenuItem menuItem)
        {
            // Walks the same path as AddMenuItemHandlers and removes the same handler.
            for (int i = 0; i < menuItem.DropDownItems.Count; i++)
            {
                if (!(menuItem.DropDownItems[i] is System.Windows.Forms.ToolStripSeparator) && menuItem.DropDownItems[i] is System.Windows.Forms.ToolStripMenuItem)
                {
                    //go one more level down
                    if (((System.Windows.Forms.ToolStripMenuItem)menuItem.DropDownItems[i]).DropDownItems.Count > 0)
                    {
                        RemoveMenuItemHandlers((System.Windows.Forms.ToolStripMenuItem)menuItem.DropDownItems[i]);
                    }
                    else
                    {
                        if (menuItem.DropDownItems[i].Tag != null)
                            menuItem.DropDown.KeyDown -= new System.Windows.Forms.KeyEventHandler(this.DropDownItem_KeyDown);
                    }
                }
            }
        }

        private void DropDownItem_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            // F7 on an open drop-down sets option security for it, and in security view its marker
            // is refreshed.
            if (e.KeyCode == System.Windows.Forms.Keys.F7)
            {
                var selectedMenuItem = (System.Windows.Forms.ToolStripDropDownMenu)sender;
                ZalriRix.MasterBuilder.UIManagement.FormManager.SetOptionSecurity(selectedMenuItem);
                if (IsShowingSecurity)
                    ZalriRix.MasterBuilder.UIManagement.FormManager.UpdateSecurityIndicatorForMenuItem(this, selectedMenuItem);
            }
        }

        private void Mnu_ViewSecurity_Click(System.Object sender, System.EventArgs eventArgs)
        {
            // Works like field history: that view is left first, then unsaved edits are settled
            // with the same three answers. On No, a record that no longer exists in the table
            // clears the form rather than being reloaded.
            if (Mnu_ViewSecurity.Checked)//toggled on
            {
                if (IsShowingFieldHistory)
                {
                    Mnu_ViewFieldHistory.PerformClick();
                }

                if (Changes != 0)
                {
                    decimal currentRecordNumber = ZalriRix.StringUtilities.MBString.Str_Num_Val(Text1[0].Text);
                    char bullet = Convert.ToChar(8226);
                    string msg = "This record contains unsaved changes. Do you want to save these changes before viewing security?\n\n   " + bullet + " Click Yes to save your changes.\n   " + bullet + " Click No to discard your changes.\n   " + bullet + " Click Cancel to return to the record without viewing security.";
                    var result = (System.Windows.Forms.DialogResult)ZalriRix.Messaging.MBMessageBox.mbMsgBox(msg, (int)ZalriRix.MasterBuilder.Enums._MbMsgBoxStyle2010.vbYesNoCancel);
                    if (result == System.Windows.Forms.DialogResult.Yes)
                    {
                        Mnu_Save.PerformClick();
                        if (Changes != 0)
                        {
                            Mnu_ViewSecurity.Checked = false;
                            return;
                        }
                        else
                        {
                            using (NorveTor.SQL.Connection connection = ZalriRix.DataAccess.DatabaseConnection.singleton.Database.CreateConnection())
                            {
                                Dsp_Rcd(connection, currentRecordNumber);
                            }
                        }
                    }
                    else if (result == System.Windows.Forms.DialogResult.No)
                    {
                        using (NorveTor.SQL.Connection connection = ZalriRix.DataAccess.DatabaseConnection.singleton.Database.CreateConnection())
                        {
                            if (ZalriRix.DataAccess.MiddleMan.RecordExists(connection, ThsFle, currentRecordNumber.ToString(), "recnum"))
                            {
                                Dsp_Rcd(connection, currentRecordNumber);
                            }
                            else
                            {
                                Changes = 0;
                                Mnu_New.PerformClick();
                            }
                        }
                    }
                    else
                    {
                        Mnu_ViewSecurity.Checked = false;
                        return;
                    }
                }

                // Security markers are drawn on the controls and on the menu.
                IsShowingSecurity = true;
                ZalriRix.MasterBuilder.UIManagement.FormManager.SetSecurityIndicators(this, MainMenu1);
            }
            else //toggled off
            {
                // Turning off clears the markers; if the Record# box is enabled the form is
                // cleared through New, and otherwise the current record is reloaded.
                IsShowingSecurity = false;
                ZalriRix.MasterBuilder.UIManagement.FormManager.ClearSecurityIndicators(this, MainMenu1);

                if (Text1[0].Enabled == true)
                {
                    Mnu_New.PerformClick();
                }
                else
                {
                    using (NorveTor.SQL.Connection connection = ZalriRix.DataAccess.DatabaseConnection.singleton.Database.CreateConnection())
                    {
                        Dsp_Rcd(connection, ZalriRix.StringUtilities.MBString.Str_Num_Val(Text1[0].Text));
                    }
                }

            }
        }

        private void SetPeriodFromDate(NorveTor.SQL.Connection connection)
        {
            // Sets the toolbar period from the Next Date box through FormManager.
            ZalriRix.MasterBuilder.UIManagement.FormManager.SetPostingPeriodFromDate(connection, mbToolBar1, Text1[2].Text);
        }

        private void SetPeriodToCompanyDefault(NorveTor.SQL.Connection connection)
        {          
            // Does nothing unless periods come from dates; then it shows the default period in the
            // current fiscal year.
            if (ZalriRix.MasterBuilder.GlobalConstants.UsePeriodSetFromDate)
            {
                mbToolBar1.SetPostingPeriodOnButton(ZalriRix.BusinessLogic.LedgerProps.DefaultPeriod, ZalriRix.BusinessLogic.PeriodHelper.GetCurrentFiscalYear(connection));
            }            
        }

        private void DisplayImportantNote(string existingNotes = "")
        {
            // Empty notes hide the panel. Otherwise GetImportantNotes builds the text from the
            // current and earlier notes, and an empty result also hides the panel.
            if (String.IsNullOrEmpty(Text1[33].Text))
            {
                ImportantNotes.Visible = false;
                return;
            }
            var stringToSet = ZalriRix.StringUtilities.MBString.GetImportantNotes(Text1[33].Text, existingNotes);

            if (!string.IsNullOrEmpty(stringToSet))
            {
                ImportantNotes.SetText(stringToSet);
            }
            else
            {
                ImportantNotes.Visible = false;
            }

        }

        protected override bool ProcessCmdKey(ref System.Windows.Forms.Message msg, System.Windows.Forms.Keys keyData)
        {          
            // Runs before the controls see the key. It records whether the panel has focus; while
            // the panel is visible, Enter or Escape hides it and is consumed, so the key goes no
            // further.
            focusOnImportantNotes = this.ActiveControl == ImportantNotes;

            if (ImportantNotes.Visible)
            {
                if (keyData == System.Windows.Forms.Keys.Enter || keyData == System.Windows.Forms.Keys.Escape)
                {
                    ImportantNotes.Visible = false;                   
                    return (true);
                }
            }

            return base.ProcessCmdKey(ref msg,keyData);
        }

        private void ImportantNotes_VisibleChanged(object sender, EventArgs e)
        {
            // When the panel hides while it had focus, focus moves to the next tab stop instead of
            // staying on a hidden control.
            if (!ImportantNotes.Visible && focusOnImportantNotes)
                ZalriRix.MasterBuilder.UIManagement.FormManager.Frm_Nxt_Tab(this);
        }
    }
}
