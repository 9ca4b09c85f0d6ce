using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using NorveTor.SQL;
using ZalriRix.BusinessLogic;
using ZalriRix.DataAccess;
using ZalriRix.DateUtilities;
using ZalriRix.MasterBuilder.CodePort.Controls;
using ZalriRix.MasterBuilder.UIManagement;
using ZalriRix.Messaging;
using ZalriRix.StringUtilities;
using LedgerProps = ZalriRix.BusinessLogic.LedgerProps;
using LedgerProcessor = ZalriRix.MasterBuilder.Posting.LedgerProcessor;

namespace ZalriRix.MasterBuilder.Forms.GL
{
	internal partial class Frm1_3 : VbxForm
	{
		private void Text1_DoubleClick(object eventSender, EventArgs eventArgs)
		{
			var Index = 0;

			// A posted record opens for editing only when the feature is on, no void is in
			// progress, a record number is loaded and IsEditingVoidableRecord agrees.
			if (GlobalConstants.EditingPostedTransactionsEnabled && _transactionToVoid == null && Text1[0].Text.Length > 0 &&
			LedgerProcessor.IsEditingVoidableRecord(eventSender, true, Index, 0, string.Empty, _userCanEditPostedRecord))
			{
				using (Connection localConnection = ZalriRix.DataAccess.DatabaseConnection.singleton.Database.CreateConnection())
				{
					MessagedAndUnlockedForEdit(localConnection);

					{
						var withBlock = Text1;
						// Focus goes back to the box that was double-clicked, found by its
						// position in the Text1 array.
						FormManager.Frm_Set_Fcs(withBlock[System.Array.IndexOf(withBlock, eventSender)]);
					}
				}
			}
		}

		/// <summary>
		/// Remove the contents of the guids from the lines of a record that are being copied or used as the basis for a new record.
		/// </summary>
		private void ClearLineGuids()
		{
			// The last column holds each line's guid; clearing rows 1 to the last used row stops
			// the copy from carrying the source lines' identities.
			for (int i = 1; i <= GridManager.Fnd_Lst(Grid1); i++)
			{
				Grid1.set_TextMatrix(i, Grid1.Cols-1, string.Empty);
			}
		}

		/// <summary>
		/// Shows the complete history of the transaction and its lines.
		/// </summary>
		private void Mnu_ViewRecordHistory_Click(object sender, EventArgs e)
		{
			decimal tableRecordNumber = MBString.Str_Num_Val(Text1[0].Text);
			List<AuditRecord> history = RecordHistory.GetCompleteHistoryForRecord("lgrtrn", tableRecordNumber);

			// Histories of the child tables share the transaction's record number and are merged
			// into one list before display.
			foreach (string childTableName in DataDefs.GetChildTables("lgrtrn"))
			{
				history.AddRange(RecordHistory.GetCompleteHistoryForRecord(childTableName, tableRecordNumber));
			}

			RecordHistory.DisplayRecordHistory(new SortableBindingList<AuditRecord>(history), "History for Transaction " + Text1[0].Text, this);
		}

		private void Mnu_ViewFieldHistory_Click(object sender, EventArgs e)
		{
			//First check to see if they clicked the button to open mode.
			if (Mnu_ViewFieldHistory.Checked)
			{
				//If the security button is checked we need to uncheck it first.
				if (IsShowingSecurity)
				{
					// Security and field history modes are exclusive; clicking the other menu item
					// turns it off through its own handler.
					Mnu_ViewSecurity.PerformClick();
				}

				//Check to see if they have unsaved changes.
				if (Changes != 0)
				{
					//They do, so let's check with them before continuing.
					DialogResult choice = (DialogResult)MBMessageBox.mbMsgBox(RecordHistory.UnsavedChangesMessageText, 3);
					if (choice == System.Windows.Forms.DialogResult.Yes)
					{
						//They said don't lose their work.
						decimal tableRecordNumber = MBString.Str_Num_Val(Text1[0].Text);

						//Save the changes.
						Mnu_Save.PerformClick();

						//if they didn't save the changes, uncheck the button and exit.
						if (Changes != 0)
						{
							Mnu_ViewFieldHistory.Checked = false;
							return;
						}

						// Checked is set again after the save so the mode still turns on below.
						Mnu_ViewFieldHistory.Checked = true;
						using (Connection localConnection = ZalriRix.DataAccess.DatabaseConnection.singleton.Database.CreateConnection())
						{
							Dsp_Rcd(localConnection, tableRecordNumber);
						}
					}
					else if (choice == System.Windows.Forms.DialogResult.No)
					{
						//They don't want to keep their changes.
						using (Connection localConnection = ZalriRix.DataAccess.DatabaseConnection.singleton.Database.CreateConnection())
						{
							Dsp_Rcd(localConnection, MBString.Str_Num_Val(Text1[0].Text));
						}
					}
					else //They pushed Cancel.
					{
						//So normal entry mode!
						Mnu_ViewFieldHistory.Checked = false;
						return;
					}
				}

				// The flag is set only after the unsaved-changes choice, so Cancel leaves normal
				// entry untouched.
				IsShowingFieldHistory = true;

				SetFieldHistoryIndicators();
			}
			else //They turned it off, so go back to normal entry.
			{
				IsShowingFieldHistory = false;

				using (Connection localConnection = ZalriRix.DataAccess.DatabaseConnection.singleton.Database.CreateConnection())
				{
					Dsp_Rcd(localConnection, MBString.Str_Num_Val(Text1[0].Text));
				}
			}

		}

		/// <summary>
		/// This method asks the database about the last time users changed a field in the header and lines
		/// that they're looking at right now. It then displays the name of the user and the date the field was changed.
		/// </summary>
		private void SetFieldHistoryIndicators()
		{
			decimal tableRecordNumber = MBString.Str_Num_Val(Text1[0].Text);
			DateTime headerDate = new DateTime();
			// The header date from this call is passed to the line query.
			headerHistories = RecordHistory.GetFieldChangesForRecord("lgrtrn", tableRecordNumber, out headerDate);
			gridHistories = RecordHistory.GetFieldChangesForChildRecords("lgtnln", tableRecordNumber, headerDate);

			FormManager.SetHistoryFlagForControls(this, headerHistories, Grid1, gridHistories, null);
		}

		private void Frm1_3_KeyPress(object sender, KeyPressEventArgs eventArgs)
		{
			eventArgs.Handled = BlockKeyEntry(sender, (int)Keys.None, true);//the last parameter tells the method to display a dialog box letting them know what's happening and asking if they would like to leave the current mode before we can proceed.
		}

		/// <summary>
		/// This method is for blocking any key entry in the f1_3 form while a user is in some sort of display mode for either field history or security review mode.
		/// </summary>
		private bool BlockKeyEntry(object sender, int KeyAscii, bool showMessage)//the last parameter tells the method to display a dialog box letting them know what's happening and asking if they would like to leave the current mode before we can proceed.
		{
			//Allow exiting only for the record selector button
			if (IsShowingFieldHistory && ActiveControl != Text1[0] && KeyAscii != '{')
			{
				// The key is swallowed whichever answer is given; Yes only leaves the mode.
				if (showMessage && (DialogResult)MBMessageBox.mbMsgBox(RecordHistory.InViewHistoryModeReminderMessageText, 4) == DialogResult.Yes)
				{
					Mnu_ViewFieldHistory.PerformClick();
				}

				return true;
			}

			//Allow exiting only for the record selector button
			const int SELECTOR_KEYPRESS = 118; // F7

			// In security mode only keys in the record number box or key code 118 get through.
			if (IsShowingSecurity && ActiveControl != Text1[0] && KeyAscii != SELECTOR_KEYPRESS)
			{
				if (showMessage && (DialogResult)MBMessageBox.mbMsgBox("Reminder: Entry cannot be done while viewing security.\n\nDo you want to exit this mode and return to normal entry mode?", 4) == DialogResult.Yes)
				{
					Mnu_ViewSecurity.PerformClick();
				}

				return true;
			}

			return false;
		}

		/// <summary>
		/// Adds the drop down item key down event handler to all drop down menu items.
		/// </summary>
		/// <param name="menuItem"></param>
		private void AddMenuItemHandlers(ToolStripMenuItem menuItem)
		{
			for (int i = 0; i < menuItem.DropDownItems.Count; i++)
			{
				if (!(menuItem.DropDownItems[i] is ToolStripSeparator) &&
					menuItem.DropDownItems[i] is ToolStripMenuItem)
				{
					if (((ToolStripDropDownItem)menuItem.DropDownItems[i]).DropDownItems.Count > 0)
					{
						AddMenuItemHandlers((ToolStripMenuItem)menuItem.DropDownItems[i]);
					}
					else if (menuItem.DropDownItems[i].Tag != null)
					{
						// The handler goes on the parent drop-down once, however many tagged leaf items
						// it holds, and RemoveMenuItemHandlers walks the same items to undo it.
						menuItem.DropDown.KeyDown -= new KeyEventHandler(DropDownItem_KeyDown);
						menuItem.DropDown.KeyDown += new KeyEventHandler(DropDownItem_KeyDown);
					}
				}
			}
		}

		/// <summary>
		/// Removes the KeyDown handler for the drop down item.
		/// </summary>
		/// <param name="menuItem">The menu item.</param>
		private void RemoveMenuItemHandlers(ToolStripMenuItem menuItem)
		{
			for (int i = 0; i < menuItem.DropDownItems.Count; i++)
			{
				if (!(menuItem.DropDownItems[i] is ToolStripSeparator) &&
					menuItem.DropDownItems[i] is ToolStripMenuItem)
				{
					if (((ToolStripDropDownItem)menuItem.DropDownItems[i]).DropDownItems.Count > 0)
					{
						RemoveMenuItemHandlers((ToolStripMenuItem)menuItem.DropDownItems[i]);
					}
					else if (menuItem.DropDownItems[i].Tag != null)
					{
						menuItem.DropDown.KeyDown -= new KeyEventHandler(DropDownItem_KeyDown);
					}
				}
			}
		}

		/// <summary>
		/// For the drop-down menu, sets the option security when F7 is pressed.
		/// </summary>
		private void DropDownItem_KeyDown(object sender, KeyEventArgs e)
		{
			if (e.KeyCode != Keys.F7)
			{
				return;
			}

			// The sender is the drop-down itself, because the handler is attached to DropDown
			// rather than to an item.
			ToolStripDropDownMenu menu = (ToolStripDropDownMenu)sender;

			FormManager.SetOptionSecurity(menu);

			if (IsShowingSecurity)
			{
				FormManager.UpdateSecurityIndicatorForMenuItem(this, menu);
			}
		}

		/// <summary>
		/// Turns the security review mode of this screen on or off.
		/// </summary>
		private void Mnu_ViewSecurity_Click(object sender, EventArgs eventArgs)
		{
			//First check to see if they clicked the button to open mode.
			if (Mnu_ViewSecurity.Checked)
			{
				//Check to see if the field history button is checked we need to uncheck it first.
				if (IsShowingFieldHistory)
				{
					Mnu_ViewFieldHistory.PerformClick();
				}						

				//Check to see if they have unsaved changes.
				if (Changes != 0)
				{
					decimal tableRecordNumber = MBString.Str_Num_Val(Text1[0].Text);

					//They do, so let's check with them before continuing.
					char bullet = Convert.ToChar(0x2022);//bullet character.
					string message = "This record contains unsaved changes. Do you want to save these changes before viewing security?\n\n" +
						"   " + bullet + " Click Yes to save your changes.\n   " +
						bullet + " Click No to discard your changes.\n   " +
						bullet + " Click Cancel to return to the record without viewing security.";

					DialogResult choice = (DialogResult)MBMessageBox.mbMsgBox(message, 3);
					if (choice == System.Windows.Forms.DialogResult.Yes)
					{
						//They said don't lose their work.

						//Save the changes.
						Mnu_Save.PerformClick();

						//if they didn't save the changes, uncheck the button and exit.
						if (Changes != 0)
						{
							Mnu_ViewSecurity.Checked = false;
							return;
						}

						using (Connection localConnection = ZalriRix.DataAccess.DatabaseConnection.singleton.Database.CreateConnection())
						{
							Dsp_Rcd(localConnection, tableRecordNumber);
						}
					}
					else if(choice == System.Windows.Forms.DialogResult.No)
					{
						//They don't want to keep their changes.
						using (Connection localConnection = ZalriRix.DataAccess.DatabaseConnection.singleton.Database.CreateConnection())
						{
                            // A record still being created is not yet stored, so discarding its
                            // changes starts a new blank record instead.
                            if (MiddleMan.RecordExists(localConnection, ThsFle, tableRecordNumber.ToString(), "recnum"))
                            {
                                Dsp_Rcd(localConnection, tableRecordNumber);
                            }
                            else
                            {
                                // Changes is cleared first so the discarded edits count as gone
                                // when Mnu_New runs.
                                Changes = 0;
                                Mnu_New.PerformClick();
                            }
						}
					}
					else //They pushed Cancel.
					{
						//So normal entry mode!
						Mnu_ViewSecurity.Checked = false;
						return;
					}
				}
		
				IsShowingSecurity = true;

				FormManager.SetSecurityIndicators(this, MainMenu1);
			}
			else //They turned it off, so go back to normal entry.
			{
				IsShowingSecurity = false;
		
				FormManager.ClearSecurityIndicators(this, MainMenu1);

				if (Text1[0].Enabled)//if they're in the middle of creating a new record, it will show as empty, instead of with the record number loaded.
				{
					Mnu_New_Click((Mnu_New), eventArgs);
					return;
				}

				using (Connection localConnection = ZalriRix.DataAccess.DatabaseConnection.singleton.Database.CreateConnection())
				{
					Dsp_Rcd(localConnection, MBString.Str_Num_Val(Text1[0].Text));
				}
			}

		}

		private void ReverseAPPayment(Transaction transaction, decimal invoiceRecord, decimal amount, decimal discount, decimal appliedCredit, string strSecondPayee)
		{
			decimal newBalance, newCurrentBalance, newCalculatedBalance;
			newBalance = newCurrentBalance = newCalculatedBalance = decimal.Zero;
            string[] arrayHldStr;
			string strPayee, strFlds, strWhere;
			strPayee = strFlds = strWhere = string.Empty;
			decimal linenum, sndAmount, sndBalance;
			linenum = sndAmount = sndBalance = 0;

			if (MiddleMan.RecordExists(transaction, "acpinv", invoiceRecord.ToString(), "recnum"))
			{
				// The five tab-separated values come back in the order of this field list, and
				// each Str_Nxt_Str call below takes the next one, so adding or reordering a field
				// name means reordering those reads to match.
				string data = MiddleMan.GetField(transaction, "acpinv", "amtpad,ttlpad,dsctkn,invttl,retain", invoiceRecord.ToString(), "recnum");//recnum is the key field.
				decimal existingAmt = MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref data, "\t"));
				decimal existingTotal = MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref data, "\t"));
				decimal existingDiscTaken = MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref data, "\t"));
				decimal existingInvoiceTotal = MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref data, "\t"));
				decimal existingRetainage = MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref data, "\t"));
				// Example: amtpad 1000, ttlpad 1020, dsctkn 20, invttl 1500 and retain 100,
				// reversing amount 400 and discount 20 with no applied credit, give amtpad 600,
				// ttlpad 600, dsctkn 0, invbal 1500 - 600 = 900 and invnet 800.
				decimal newAmt = existingAmt - amount;
				decimal newTotal = existingTotal - amount - discount - appliedCredit;
				decimal newDiscTaken = existingDiscTaken - discount - appliedCredit;

				newCalculatedBalance = newAmt + newDiscTaken;
				newBalance = existingInvoiceTotal - newCalculatedBalance;
				newCurrentBalance = newBalance - existingRetainage;

				List<RecordDataInfo> recordData = new List<RecordDataInfo>();
				// Status 4 is written only when the new balance is exactly zero; every other
				// result, positive or negative, writes status 1.
				if (newBalance == decimal.Zero)
				{
					recordData.Add(new RecordDataInfo("status", "4"));
				}
				else
				{
					recordData.Add(new RecordDataInfo("status", "1"));
				}
				recordData.Add(new RecordDataInfo("amtpad", newAmt.ToString()));
				recordData.Add(new RecordDataInfo("ttlpad", newTotal.ToString()));
				recordData.Add(new RecordDataInfo("dscavl", discount.ToString()));
				recordData.Add(new RecordDataInfo("dsctkn", newDiscTaken.ToString()));
				recordData.Add(new RecordDataInfo("invbal", newBalance.ToString()));
				recordData.Add(new RecordDataInfo("invnet", newCurrentBalance.ToString()));

				Dictionary<string, string> keys = new Dictionary<string, string>();
				keys.Add("recnum", invoiceRecord.ToString());
				// The update is keyed on recnum alone and runs inside the caller's transaction, so
				// commit or rollback is left to the caller.
				MiddleMan.IsUpdatedField(transaction, "acpinv", recordData, keys, false);
			}

			// This step runs whether or not the invoice record was found above.
			if (strSecondPayee.Length > 0)
			{
				strPayee = MBString.Str_Pad_Wrd(strSecondPayee, 50, false);
				strFlds = "linnum,amount,amtpad";
				// The payee is padded to 50 characters and its apostrophes are doubled so a name
				// containing one stays inside the quoted literal.
				strWhere = "Select " + strFlds + " From scdpay Where recnum  = " + invoiceRecord.ToString() + " And UCase$(paynme) = '" + strPayee.Replace("'", "''") + " '";
				RowData result = MiddleMan.ReadData(transaction, strWhere);
				List<string> resultFields = result.GetFieldData();

				// Only the first matching row is read and updated.
				if (resultFields.Count > 0)
				{
                    // Field values start at index 1, so 1 is linnum, 2 is amount and 3 is amtpad,
                    // as in strFlds. Example: amount 500 and amtpad 300, reversing 100, give
                    // amtpad 200 and balnce 300.
                    arrayHldStr = MBString.ConvertToStringArray(resultFields[0]);
                    linenum = MBString.Str_Num_Val(arrayHldStr[1]);
                    sndAmount = MBString.Str_Num_Val(arrayHldStr[3]) - amount;
                    sndBalance = MBString.Str_Num_Val(arrayHldStr[2]) - sndAmount;
                    List<RecordDataInfo> recordData = new List<RecordDataInfo>();
                    recordData.Add(new RecordDataInfo("amtpad", sndAmount.ToString()));
                    recordData.Add(new RecordDataInfo("balnce", sndBalance.ToString()));

					Dictionary<string, string> keys = new Dictionary<string, string>();
					keys.Add("recnum", invoiceRecord.ToString());
					keys.Add("linnum", linenum.ToString());
					MiddleMan.IsUpdatedField(transaction, "scdpay", recordData, keys, false);
                }
			}
		}

		/// <summary>
		/// Sets the posting period from date and updates the period information fields.
		/// </summary>
		/// <param name="connection">The connection.</param>
		private void SetPeriodFromDate(Connection connection)
		{
			// The period info fields are updated only when a period matches the date in Text1[2].
			bool periodFound = FormManager.SetPostingPeriodFromDate(connection, this.mbToolBar1, this.Text1[2].Text);

			if (periodFound)
			{
				FormManager.UpdatePeriodInfoFields(connection, this.mbToolBar1, this.Text1[29], this.Text1[27], this.Text1[25]);
			}
		}

		/// <summary>
		/// Sets the posting period and updates the period information fields.
		/// </summary>
		/// <param name="connection">The connection.</param>
		private void SetPeriodToCompanyDefault(Connection connection)
		{
			// With UsePeriodSetFromDate off, the toolbar period is left unchanged.
			if (GlobalConstants.UsePeriodSetFromDate)
			{
				mbToolBar1.SetPostingPeriodOnButton(ZalriRix.BusinessLogic.LedgerProps.DefaultPeriod, PeriodHelper.GetCurrentFiscalYear(connection));

				FormManager.UpdatePeriodInfoFields(connection, this.mbToolBar1, this.Text1[29], this.Text1[27], this.Text1[25]);
			}
		}
		private void Mnu_ViewSummaryPayrollPostingLog_Click(object sender, EventArgs e)
		{
			// The lookup key is the numeric value of Text1[31] after the prefix, padded to 150
			// characters and upper-cased before matching dtanme.
			string dtaLnfName = "SummaryPayrollPosting-" + MBString.Str_Num_Val(Text1[31].Text).ToString();
			dtaLnfName = MBString.Str_Pad_Wrd(dtaLnfName, 150, false).ToUpper();
			using (Connection localConnection = ZalriRix.DataAccess.DatabaseConnection.singleton.Database.CreateConnection())
			{
				string summaryPostLogMessage = MiddleMan.GetField(localConnection, "MscDta", "DtaLin", dtaLnfName, "dtanme");
				if (summaryPostLogMessage.Length > 0)
				{
					// The admin check applies only when a payroll admin exists; with none set up,
					// any user can view the log.
					if (PayrollSecurity.PayrollAdminExists && !PayrollSecurity.UserHasPayrollAdminRights)
					{
						MBMessageBox.mbMsgBox("You need Payroll Admin access to view this summary payroll posting log.");
						return;
					}

					//check date, if newer than remediation release date, offer/look for repair
					if (MBDate.GetDateTime(this.Text1[2].Text) > MBDate.CreateNewDateTime(2024, 10, 1))
					{
						// The log's prefix records its repair state: "OK" or "FIXED" is stripped
						// before display, and any other text starts a repair attempt.
						if (summaryPostLogMessage.StartsWith("OK"))
						{
							summaryPostLogMessage = summaryPostLogMessage.Substring(2);
						}
						else if (summaryPostLogMessage.StartsWith("FIXED"))
						{
							summaryPostLogMessage = summaryPostLogMessage.Substring(5);
						}
						else
						{
							decimal correctingTransactionRecordNumber;
							// The form jumps to the correcting entry only when the repair
							// succeeds, returns a positive record number and the user answers Yes;
							// otherwise the log is shown below.
							if (RepairSummaryPostingTransaction(localConnection, summaryPostLogMessage, dtaLnfName, out correctingTransactionRecordNumber))
							{
								if (correctingTransactionRecordNumber > decimal.Zero && (DialogResult)MBMessageBox.mbMsgBox(AppInit.GateKeeper.FullProdName + " created the correcting entry. Do you want to see it now?", 4) == DialogResult.Yes)
								{
									New_Rcd();

									Dsp_Rcd(localConnection, correctingTransactionRecordNumber);
									
									return;
								}
							}
						}
					}

					using (ScrollableMessage msgViewer = new ScrollableMessage(AppInit.GateKeeper.FullProdName, DatabaseConnection.singleton.Database, GlobalConstants.dpiFactor))
					{
						System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;
						msgViewer.UseColumnarFormat = true;
						// The leading line break puts the title added next on its own line, and
						// each "|" in the stored log becomes a line break.
						summaryPostLogMessage = GlobalConstants.CrtLnf + summaryPostLogMessage;
						summaryPostLogMessage = "Summary Payroll Posting for Record# " + Text1[0].Text + summaryPostLogMessage.Replace("|", GlobalConstants.CrtLnf);
						msgViewer.Show(summaryPostLogMessage, true);
						System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
					}
				}
				else
				{
					MBMessageBox.mbMsgBox("A Summary Payroll Posting Log does not exist for this transaction.");
				}
			}

		}

		private void SetIs1099AmountEditable()
		{
			bool isCreditCardPayment;
			// The editable color needs Text1[8] filled, a Combo1 value below 3 and a possible
			// vendor payment source; the security color always takes precedence and follows
			// Text1[3], not Text1[22].
			if (Text1[8].Text.Length > 0 && MBString.Str_Num_Val(Combo1.Text) < 3 &&
			IsTransactionSourcePossibleVendorPayment(out isCreditCardPayment))
			{
				Text1[22].BackColor = (Text1[3].HasSecurity ? GlobalConstants.BackColorForControlsWithSecurity : SystemColors.Window);
			}
			else
			{
				Text1[22].BackColor = (Text1[3].HasSecurity ? GlobalConstants.BackColorForControlsWithSecurity : this.BackColor);
			}
		}
		
		/// <summary>
		/// Determines whether or not the source of this transaction is a possible vendor payment,
		/// and returns in isCreditCardPayment whether it is a credit card payment.
		/// </summary>
		private bool IsTransactionSourcePossibleVendorPayment(out bool isCreditCardPayment)
		{
			int source = (int)MBString.Str_Num_Val(Text1[9].Text);
			// Set before the switch so the out value is assigned on every path.
			isCreditCardPayment = (source == 25 || source == 26);

			switch (source)
			{
				case 1:
				case 4:
				case 14:
				case 15:
				case 25:
				case 26:
				case 29:
					return true;

				// Source 3 counts only when Text1[34] has text; unlisted sources, including 0,
				// give false.
				case 3:
					return Text1[34].Text.Length > 0;
			}

			return false;

		}

		/// <summary>
		/// Calculate what the 1099 amount should be by totaling the differences of the line amounts for the first account in the grid.
		/// </summary>
		private decimal Expected1099Amount()
		{
			int records = GridManager.Fnd_Lst(Grid1);
			decimal lastAcctNumber = 0;
			decimal calculatedAmount = 0;

			// Two used rows mean a single entry, so the total in Label2[1] is used instead of
			// walking the grid.
			if (records == 2)//two lines means a single entry
			{
				calculatedAmount = MBString.Str_Num_Val(Label2[1].Text);
			}
			else
			{
				// Rows are added only while their account matches the first account used. Example:
				// account 1000 with column 5 at 300, account 1000 with column 4 at 50, then
				// account 2000, gives 250. Blank rows read as 0 and are added while no account has
				// been chosen yet.
				for (int i = 1; i <= records; i++)
				{
					decimal thisAcctNumber = MBString.Str_Num_Val(Grid1.get_TextMatrix(i, 2));//get the account number, not the name

					//make sure the row contains a real account number.
					if (thisAcctNumber <= LedgerProps.LgrHgh[1])
					{

						//if this row is the next account in the calculation, add it.
						if (thisAcctNumber == lastAcctNumber || lastAcctNumber == 0)
						{
							calculatedAmount = calculatedAmount + (MBString.Str_Num_Val(Grid1.get_TextMatrix(i, 5))) - (MBString.Str_Num_Val(Grid1.get_TextMatrix(i, 4)));
							lastAcctNumber = thisAcctNumber;
						}
					}

				}
			}
			return calculatedAmount;
		}


		private void ImportantNotes_VisibleChanged(object sender, EventArgs e)
		{
			// Focus moves on only when the notes had focus as they were hidden.
			if (!ImportantNotes.Visible && focusOnImportantNotes)
			{
				FormManager.Frm_Nxt_Tab(this);
			}
		}

		private void DisplayImportantNote(string existingNotes = "")
		{
			// An empty Text1[33] hides the notes without looking them up.
			if (string.IsNullOrEmpty(Text1[33].Text))
			{
				ImportantNotes.Visible = false;
				return;
			}

			string notes = MBString.GetImportantNotes(Text1[33].Text, existingNotes);
			if (!string.IsNullOrEmpty(notes))
			{
				ImportantNotes.SetText(notes);
			}
			else
			{
				ImportantNotes.Visible = false;
			}
		}

		protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
		{
			// Recorded on every command key, before Return or Escape hides the notes, so
			// ImportantNotes_VisibleChanged can tell whether the notes had focus.
			focusOnImportantNotes = (this.ActiveControl == ImportantNotes);
			if (ImportantNotes.Visible)
			{
				// Return and Escape close the notes and are consumed; other keys go on to the base
				// handler.
				if (keyData == Keys.Return ||
					keyData == Keys.Escape)
				{
					ImportantNotes.Visible = false;
					return true;
				}
			}

			return base.ProcessCmdKey(ref msg, keyData);
		}
	}

}
