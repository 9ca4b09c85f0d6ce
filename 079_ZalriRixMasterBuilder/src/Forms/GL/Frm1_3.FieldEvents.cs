/*
 * Handles input on a ledger transaction entry form: the header text box array Text1, the floating
 * grid editor Text2 over Grid1, the card check boxes, attachments and the related-records view.
 * When an edit key is pressed on a displayed posted record, Text1_KeyDown calls
 * MessagedAndUnlockedForEdit. That method either sends the user to the source or the void command,
 * or calls UnlockPostedTransaction. UnlockPostedTransaction copies the header and grid lines into
 * _transactionToVoid and then turns the form into a new unsaved entry. IsVoidableRecord and
 * VoidedOriginalRecord then check that snapshot and void the original inside a database
 * transaction. Shared state includes Changes, which is set to -1 to mark the record dirty, and
 * LstFcs, which controls whether Text1_Leave runs its lookups.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using NorveTor.SQL;
using ZalriRix.BusinessLogic;
using ZalriRix.BusinessObjects.GL;
using ZalriRix.DataAccess;
using ZalriRix.DateUtilities;
using ZalriRix.MasterBuilder.AppInit;
using ZalriRix.MasterBuilder.CodePort;
using ZalriRix.MasterBuilder.CodePort.Controls;
using ZalriRix.MasterBuilder.Posting;
using ZalriRix.MasterBuilder.UIManagement;
using ZalriRix.MasterBuilder.UserMessages;
using ZalriRix.Messaging;
using ZalriRix.StringUtilities;
using GeneralLedger = ZalriRix.BusinessLogic.GL;

namespace ZalriRix.MasterBuilder.Forms.GL
{
	internal partial class Frm1_3 : ZalriRix.MasterBuilder.CodePort.Controls.VbxForm
	{
		private void Text1_KeyDown(object eventSender, System.Windows.Forms.KeyEventArgs eventArgs)
		{
			int KeyCode = (int) eventArgs.KeyCode;
			// KeyData keeps the modifier flags in its high bits (Shift 0x10000, Control 0x20000,
			// Alt 0x40000), so dividing by 65536 gives the flag values 1, 2 and 4; for example,
			// Ctrl+X gives 2.
			int Shift = (int) eventArgs.KeyData / 65536;
			VbxTextBox EventSender = (VbxTextBox) eventSender;
			// In field-history mode every key is swallowed; only F12 on a field that has change
			// history opens that field's history for the displayed record.
			if (IsShowingFieldHistory)
			{
				if (EventSender.HasChangeHistory && eventArgs.KeyCode == Keys.F12)
				{
					VbxTextBox txtBx = (VbxTextBox) eventSender;
					RecordHistory.ShowFieldHistory(this.headerHistories, txtBx.DataField, "Transaction", Text1[0].Text, this);
				}
				eventArgs.Handled = true;
			}
			else
			{
				// The unlock prompt is offered only when posted editing is enabled, no void is
				// already pending, a record number is displayed and the key counts as an edit of a
				// voidable record. Focus then goes back to the same box whatever the user
				// answered.
				if (GlobalConstants.EditingPostedTransactionsEnabled && _transactionToVoid == null && 
					Text1[0].Text.Length > 0 && LedgerProcessor.IsEditingVoidableRecord(eventSender,
					false, KeyCode, Shift, string.Empty, _userCanEditPostedRecord))
				{
					using (NorveTor.SQL.Connection connection = ZalriRix.DataAccess.DatabaseConnection.singleton.Database.CreateConnection())
					{
						MessagedAndUnlockedForEdit(connection);
						FormManager.Frm_Set_Fcs(Text1[Array.IndexOf(Text1, eventSender)]);
					}
				}

				// In security mode only F7 reaches the normal key processing; every other key is
				// consumed.
				if (IsShowingSecurity && eventArgs.KeyCode != Keys.F7)
				{
					eventArgs.Handled = true;
				}
				else
				{
					// Resetting LstFcs to 0 lets the next Text1_Leave run its lookups.
					LstFcs = 0;
					FormManager.Frm_Key_Dwn(Text1[Array.IndexOf(Text1, eventSender)], KeyCode, Shift, ref Changes);
					// F7 on box 12 works out again whether a zip code is required and resizes the
					// label that goes with box 13 and box 12.
					if (eventArgs.KeyCode == Keys.F7 && Array.IndexOf(Text1, eventSender) == 12)
					{
						isZipCodeRequired = FormManager.IsZipCodeRequired(Text1[12]);
						FormManager.ResizeLabelForZipCodeTextBoxForCanada(Text1[13], Text1[12], isZipCodeRequired);
					}

					if (IsShowingSecurity)
					{
						FormManager.UpdateSecurityIndicator(Text1[Array.IndexOf(Text1, eventSender)]);
					}
				}
			}
		}

		private void Text1_KeyPress(System.Object eventSender, System.Windows.Forms.KeyPressEventArgs eventArgs)
		{
			int KeyAscii = eventArgs.KeyChar;
			// Frm_Txt_Lng can change or reject the character through KeyAscii; a value of 0 means
			// the keystroke is suppressed.
			FormManager.Frm_Txt_Lng(ref Changes, ref KeyAscii, Text1[Array.IndexOf(Text1, eventSender)]);
			if (KeyAscii == 0)
			{
				eventArgs.Handled = true;
			}
			eventArgs.KeyChar = Convert.ToChar(KeyAscii);
		}



		private void Text1_Leave(System.Object eventSender, System.EventArgs eventArgs)
		{
			using(NorveTor.SQL.Connection connection = ZalriRix.DataAccess.DatabaseConnection.singleton.Database.CreateConnection())
			{
				string Ret_Val = string.Empty;
				string Vnd = string.Empty;
	
				decimal Tre = 0;
				decimal Trn = 0;
				int Get = 0;
	
				// A value of -1 skips the lookups for exactly one leave and then re-arms them; any
				// value other than -1 or 0 skips them with no reset.
				if (LstFcs == -1)
				{
					LstFcs = 0;
				}
				else
				{
					if (LstFcs == 0)
					{
						Get = FormManager.Frm_Txt_Lfc(Text1[Array.IndexOf(Text1, eventSender)]);
	
						// Lookups run only when this box's form is the active window, compared by
						// caption, so moving focus to another window fires no database reads.
						if (System.Windows.Forms.Form.ActiveForm != null)
						{
							if (Text1[Array.IndexOf(Text1, eventSender)].FindForm().Text == System.Windows.Forms.Form.ActiveForm.Text)
							{
								switch(Array.IndexOf(Text1, eventSender))
								{
									// Leaving the record-number box with text in it loads that
									// transaction.
									case 0 :
										if (Text1[0].Text.Length > 0)
										{
											Trn = MBString.Str_Num_Val(Text1[0].Text);
											Dsp_Rcd(connection, Trn);
										}
										break;
									case 2 :
										// The period is derived from the entered date only while
										// no record number is present, that is, for a new entry.
										if (MBString.Str_Num_Val(Text1[0].Text) == 0)
										{
											SetPeriodFromDate(connection);
										}
										break;
									case 8 :
										if (Text1[8].Text.Length > 0)
										{
											Tre = MBString.Str_Num_Val(Text1[8].Text);
											Vnd = Tre.ToString();
											// GetField returns the six vendor columns as one
											// tab-separated string in the order requested. Each
											// Str_Nxt_Str call removes the next value, so name
											// goes to 3, the two address lines to 5 and 6, city to
											// 10, state to 13 and zip to 12.
											Ret_Val = MiddleMan.GetField(connection, "actpay", 
												"vndnme,addrs1,addrs2,ctynme,state_,zipcde", Vnd, "Recnum");
	
											if (Ret_Val.Length > 0)
											{
												Text1[3].Text = MBString.Str_Nxt_Str(1, ref Ret_Val, "\t");
												Text1[5].Text = MBString.Str_Nxt_Str(1, ref Ret_Val, "\t");
												Text1[6].Text = MBString.Str_Nxt_Str(1, ref Ret_Val, "\t");
												Text1[10].Text = MBString.Str_Nxt_Str(1, ref Ret_Val, "\t");
												Text1[13].Text = MBString.Str_Nxt_Str(1, ref Ret_Val, "\t");
												Text1[12].Text = MBString.Str_Nxt_Str(1, ref Ret_Val, "\t");
												// The vendor box is rewritten as "number - name",
												// for example "105 - " followed by the fetched name;
												// this happens only when the vendor row was found.
												Text1[8].Text = Vnd.Trim() + " - " + Text1[3].Text;
											}
										}
										break;
								}
							}
						}
					}
				}
			}
		}


		private void Text2_TextChanged(System.Object eventSender, System.EventArgs eventArgs)
		{
			// If the grid selection spans more than one column, the old cell gets the normal
			// colours back and the selection collapses to the current column, painted as selected,
			// before the edit text is copied into the cell.
			if (Grid1.ColSel != Grid1.Col)
			{
				Grid1.CellBackColor = Grid1.CtlBackColor;
				Grid1.CellForeColor = Grid1.CtlForeColor;
				Grid1.ColSel = Grid1.Col;
				Grid1.CellBackColor = Grid1.BackColorSel;
				Grid1.CellForeColor = Grid1.ForeColorSel;
			}
			Grid1.CtlText = Text2.Text;
			// Update the body section of the grid.
		}



		private void Text2_Enter(System.Object eventSender, System.EventArgs eventArgs)
		{
			GridManager.Grd_Fcs(Grid1, Text2);
		}


		private void Text2_KeyDown(System.Object eventSender, System.Windows.Forms.KeyEventArgs eventArgs)
		{
			int KeyCode = (int) eventArgs.KeyCode;
			GridManager.Grt_Dwn(Grid1, Text2, KeyCode, ref Changes);
		}


		private void Text2_KeyPress(System.Object eventSender, System.Windows.Forms.KeyPressEventArgs eventArgs)
		{
			using(NorveTor.SQL.Connection connection = ZalriRix.DataAccess.DatabaseConnection.singleton.Database.CreateConnection())
			{		
		
				int KeyAscii = eventArgs.KeyChar;
				int KeyAscii1 = 0;
		
				// The original key is kept because Grd_Prt may change or zero KeyAscii. Enter (13)
				// always refreshes the totals through Dsp_Ttl, even when the grid consumed it.
				KeyAscii1 = KeyAscii;
				GridManager.Grd_Prt(connection, Grid1, Text2, ref Changes, ref KeyAscii);
				if (KeyAscii1 == 13)
				{
					Dsp_Ttl();
				}

				if (KeyAscii == 0)
				{
					eventArgs.Handled = true;
				}
				eventArgs.KeyChar = Convert.ToChar(KeyAscii);
			}
		}		


		private void Text2_Leave(System.Object eventSender, System.EventArgs eventArgs)
		{
			// The grid's leave-cell processing runs only when this form is active; the editor is
			// still handed back to the grid and hidden in every case.
			if (System.Windows.Forms.Form.ActiveForm != null && this.Text == System.Windows.Forms.Form.ActiveForm.Text)
			{
				Grid1_LeaveCell(Grid1, eventArgs);
			}

			GridManager.Grt_Lfc(Text2, Grid1, Btn_Gtx[1]);
			Text2.Visible = false;
		}



		private void Text2_MouseDown(System.Object eventSender, System.Windows.Forms.MouseEventArgs eventArgs)
		{
			// MouseButtons.Left, Right and Middle are 0x100000, 0x200000 and 0x400000, so dividing
			// by 1048576 gives 1, 2 and 4.
			int Button = (int) eventArgs.Button / 1048576;
			GridManager.Grt_Mse_Dwn(Button, Mnu_PopUp, Text2, Grid1, this, string.Empty, ref TextPop);
		}		


		private void Frm1_3_Shown(System.Object eventSender, System.EventArgs eventArgs)
		{
			// The form is compressed first because the window title is computed from the resulting
			// width.
			CompressTheForm();
			
			this.Text = FormManager.GetDynamicWindowTitle(formBasicCaption, this.Width, this.Font, ControlBox, MinimizeBox, MaximizeBox);

			FormManager.Frm_Tmp_Mnu(this, "M1M3");

			FormManager.Frm_Set_Fcs(Text1[0]);
			// DlgDrl carries a record number to show on opening. It is cleared after display so it
			// is not shown again.
			if (MBString.Str_Num_Val(GlobalConstants.DlgDrl) > 0)
			{
				using (NorveTor.SQL.Connection connection = ZalriRix.DataAccess.DatabaseConnection.singleton.Database.CreateConnection())
				{
					Dsp_Rcd(connection, MBString.Str_Num_Val(GlobalConstants.DlgDrl));
				}
				GlobalConstants.DlgDrl = "";

			}

			// The attachment manager is populated after any drill-down record has loaded, so it
			// uses whatever record number is now displayed.
			_dropMan.Populate("lgrtrn", MBString.Str_Num_Val(Text1[0].Text), ThsFle, MBString.Str_Num_Val(Text1[0].Text),
							  Text1[1].Text.Trim(), "");

		}

		private void Frm1_3_DragEnter(Object sender, System.Windows.Forms.DragEventArgs e)
		{
			_dropMan.SetEffect(ref e);
		}
		
		private void Frm1_3_DragDrop(Object sender, System.Windows.Forms.DragEventArgs e)
		{
			// When dropped files are stored, the attachment button is reloaded and the record is
			// marked dirty.
			if (_dropMan.StoreFiles(e))
			{
				FormManager.Frm_Load_Attachment_Button(true, this);
				// this needs to be called to update the attachment button
				Changes = - 1; //dirty record
			}
		}
		
		
		private void Mnu_Attachments_Click(System.Object sender, System.EventArgs e)
		{
			bool k = false;
			// The attachment manager is re-pointed at the current record before the shared
			// attachments form is given it.
			_dropMan.UpdateParentOwner(MBString.Str_Num_Val(Text1[0].Text), MBString.Str_Num_Val(Text1[0].Text), Text1[1].Text);
			ZalriRix.MasterBuilder.Forms.Common.Attachments.DefInstance.SetDropManager(_dropMan);
			FormManager.Frm_Shw_Frm(ZalriRix.MasterBuilder.Forms.Common.Attachments.DefInstance, 1);
			// refresh list

			if (_dropMan.Changes)
			{
				Changes = - 1; //dirty
			}
			// The attachment button is loaded as having attachments only while undeleted items
			// remain.
			if (_dropMan.HasUndeletedItems())
			{
				k = true;
			}
			FormManager.Frm_Load_Attachment_Button(k, this);

		}

		private void chkCardActive_Click(object sender, System.EventArgs e)
		{
			// Changes = -1 marks the record dirty. The CheckStateChanged handler below forwards
			// here, so both mouse and keyboard changes count.
			Changes = - 1;
		}

		private void chkCardActive_CheckStateChanged(System.Object eventSender, System.EventArgs eventArgs)
		{
			this.chkCardActive_Click(eventSender, eventArgs);
		}

		private void chkCardActive_KeyPress(Object sender, System.Windows.Forms.KeyPressEventArgs eventArgs)
		{
			int KeyAscii = eventArgs.KeyChar;
			// Enter acts like Tab and moves focus to the next control.
			if (KeyAscii == 13)
			{
				SendKeys.Send("{TAB}");
			}
			if (KeyAscii == 0)
			{
				eventArgs.Handled = true;
			}
			eventArgs.KeyChar = Convert.ToChar(KeyAscii);
		}

		private void chkCardCleared_Click(object sender, System.EventArgs e)
		{
			Changes = - 1;
		}

		private void chkCardCleared_CheckStateChanged(System.Object eventSender, System.EventArgs eventArgs)
		{
			this.chkCardCleared_Click(eventSender, eventArgs);
		}

		private void chkCardCleared_KeyPress(Object sender, System.Windows.Forms.KeyPressEventArgs eventArgs)
		{
			int KeyAscii = eventArgs.KeyChar;
			if (KeyAscii == 13)
			{
				SendKeys.Send("{TAB}");
			}
			if (KeyAscii == 0)
			{
				eventArgs.Handled = true;
			}
			eventArgs.KeyChar = Convert.ToChar(KeyAscii);
		}

		private void chkCardActive_Enter(object sender, System.EventArgs e)
		{
			FormManager.Frm_Cmb_Gfc(chkCardActive);
		}

		private void chkCardCleared_Enter(object sender, System.EventArgs e)
		{
			FormManager.Frm_Cmb_Gfc(chkCardCleared);
		}

		/// <summary>
		/// Returns true when the user is not under job-level security, when the table has no
		/// job-related field, or when the job stored on that record (looked up by recnum) is
		/// accessible. Otherwise it shows a message and returns false.
		/// </summary>
		private bool VerifiedJobSecurityAccesOnSource(string tableName, decimal sourceRecord)
		{
			if (GlobalConstants.UserSubjectToJobLevelSecurity)
			{
				string jobFieldName = JobSecurity.GetFieldRelatedToJob(tableName);
				if (jobFieldName.Length > 0)
				{
					using (NorveTor.SQL.Connection connection = ZalriRix.DataAccess.DatabaseConnection.singleton.Database.CreateConnection())
					{
						decimal jobNumber = MBString.Str_Num_Val(MiddleMan.GetField(connection, tableName, jobFieldName, sourceRecord.ToString(), "recnum"));
						if (!JobSecurity.HasAccessToJobRecord(jobNumber))
						{
							MBMessageBox.mbMsgBox("Unable to Go To Source. This transaction has a job reference that you don't have security access to.");
							return false;
						}
					}
				}
			}
			return true;
		}

		private static void AddSavedRecordToLastRecordList(decimal savedRecord, ref string LstRcd)
		{
			// LstRcd is a tab-separated list with the newest number first. Adding a tab to both
			// sides makes only a whole first entry match: with "12\t7", saving 1 gives "1\t12\t7",
			// while saving 12 leaves it unchanged. Only the first entry is compared.
			if (!(LstRcd + "\t").StartsWith(savedRecord.ToString() + "\t", StringComparison.Ordinal))
			{
				//it's not. add it to the list
				LstRcd = savedRecord.ToString() + "\t" + LstRcd;
			}
		}

		private void Frm1_3_KeyDown(object sender, System.Windows.Forms.KeyEventArgs eventArgs)
		{
			if (eventArgs.KeyCode == Keys.Space)
			{
				// Space goes through BlockKeyEntry first; if that marks it handled, hot-key
				// processing is skipped.
				eventArgs.Handled = this.BlockKeyEntry(sender, (ushort)eventArgs.KeyCode, false);
			}

			if (!eventArgs.Handled)
			{
				FormManager.DataControlHotKeyProcessor(this, mbToolBar1, eventArgs, ref isDisplayingRecord);
			}
		}

		private void Mnu_ViewCreditCardReceipt_Click(object sender, EventArgs e)
		{
			// Menu items whose Tag names a restricted action do nothing.
			if (((ToolStripMenuItem)sender).Tag != null && FormManager.FormActionRestrictedSecurity(((ToolStripMenuItem)sender).Tag.ToString()))
			{
				return;
			}
			// Text1[31] holds the ledger reference that the receipt form looks up.
			ElectronicReceipt.DefInstance._ledgerReference = MBString.Str_Num_Val(Text1[31].Text);
			FormManager.Frm_Shw_Frm(ElectronicReceipt.DefInstance, 1);
		}

		private bool IsZeroDollarCheckRecord()
		{
			// True only for an accounts payable check or payroll check whose total debits
			// (Label2[0]) and total credits (Label2[1]) are both zero.
			bool zeroDollarCheck = false;
			int moneyTypeId = (int)MBString.Str_Num_Val(Text1[9].Text);
			decimal totalDebitAmount = MBString.Str_Num_Val(Label2[0].Text);
			decimal totalCreditAmount = MBString.Str_Num_Val(Label2[1].Text);

			if ((moneyTypeId == (int)LedgerProps.MoneyTypeIDs.AccountsPayableCheck ||
				moneyTypeId == (int)LedgerProps.MoneyTypeIDs.PayrollCheck) && 
				totalDebitAmount == 0 && totalCreditAmount == 0)
			{
				zeroDollarCheck = true;
			}

			return zeroDollarCheck;
		}

		private bool MessagedAndUnlockedForEdit(NorveTor.SQL.Connection connection)
		{
			// The flag stays true while prompts are showing and is reset on every return path
			// below.
			_isMessagingToUnlock = true;

			// When a source record can be opened, editing is refused and the user can jump to the
			// source instead.
			if (Mnu_Source.Enabled)
			{
				//you should be using the get to source instead of edit, they say
				if (MBMessageBox.mbMsgBox("You are attempting to edit a posted transaction that can't be voided here.\n\nDo you want to go to the transaction's source now?", (int)MessageBoxButtons.YesNo) == (int)DialogResult.Yes)
				{
					Mnu_Source.PerformClick();
				}
				_isMessagingToUnlock = false;
				return false;
			}

			// These money types can only be voided, not edited. The one exception is a manual
			// check with no vendor whose stored flags match the pattern checked below.
			switch ((int)MBString.Str_Num_Val(Text1[9].Text))
			{
				case (int)LedgerProps.MoneyTypeIDs.Conceptual:
				case (int)LedgerProps.MoneyTypeIDs.PostDated:
				case (int)LedgerProps.MoneyTypeIDs.AccountsPayableCheck:
				case (int)LedgerProps.MoneyTypeIDs.PayrollCheck:
				case (int)LedgerProps.MoneyTypeIDs.Statement:
				case (int)LedgerProps.MoneyTypeIDs.Contract:
				case (int)LedgerProps.MoneyTypeIDs.ManualCheck:
					Boolean InSourceMode = true;
					if ((int)LedgerProps.MoneyTypeIDs.ManualCheck == (int)MBString.Str_Num_Val(Text1[9].Text)
						&& MBString.Str_Num_Val(Text1[8].Text) == 0)
					{
						string sourceData = MiddleMan.GetField(connection, "lgrtrn", 
								"active,status,ccract,ccrclr", Text1[0].Text, "recnum");

						int active = (int)MBString.Str_Num_Val(MBString.Str_Nxt_Stx(ref sourceData, "\t"));
						int status = (int)MBString.Str_Num_Val(MBString.Str_Nxt_Stx(ref sourceData, "\t"));
						int ccract = (int)MBString.Str_Num_Val(MBString.Str_Nxt_Stx(ref sourceData, "\t"));
						int ccrclr = (int)MBString.Str_Num_Val(MBString.Str_Nxt_Stx(ref sourceData, "\t"));

						//these are the special values that we use for detecting a ledger entry import transaction
						if (active == 0 && status == 1 && ccract == 0 && ccrclr == 0)
						{
							InSourceMode = false;
						}
					}

					// When the transaction stays in source mode, editing is refused and the user
					// may choose the void command instead.
					if (InSourceMode)
					{
						if (MBMessageBox.mbMsgBox("You are attempting to edit a posted transaction that can only be voided.\n\nDo you want to void the transaction now?", (int)MessageBoxButtons.YesNo) == (int)DialogResult.Yes)
						{
							Mnu_Delete.PerformClick();
						}
						_isMessagingToUnlock = false;
						return false;
					}
					break;
				default:
					break;
			}

			// The lock check uses the period and year of the loaded transaction object rather than
			// the text boxes.
			if (ZalriRix.BusinessLogic.PeriodHelper.Is_Period_Locked(connection, _transactionDisplayed.Period, 
				_transactionDisplayed.PostingYear))
			{
				MBMessageBox.mbMsgBox("You are attempting to edit a posted transaction, but the accounting period has been closed for the transaction.");
				_isMessagingToUnlock = false;
				return false;
			}

			int functionsMessageResult = 0;
			MessageStrings.Std_Msg((int)MessageStrings.StdMsgDefs.Unlock, ref functionsMessageResult, "");
			// The transaction is unlocked and true is returned only after a Yes to the standard
			// unlock message.
			if (functionsMessageResult == (int)DialogResult.Yes)
			{
				UnlockPostedTransaction(connection, false, false);
				_isMessagingToUnlock = false;
				return true;
			}
			_isMessagingToUnlock = false;
			return false;
		}

		public void UnlockPostedTransaction(NorveTor.SQL.Connection connection, bool fromJobCost, bool fromEquipmentCost)
		{
			// Source navigation, void and cut are turned off, and period and paste are turned on,
			// because the form now acts as a new entry.
			Mnu_Source.Enabled = false;
			Mnu_EqpRev.Enabled = false;
			Btn_View[1].Enabled = false;
			mbToolBar1.SetCommandButtonEnablement("btnCut", false);
			Mnu_Delete.Enabled = false;

			Mnu_Period.Enabled = true;
			mbToolBar1.SetCommandButtonEnablement("btnPeriod", true);
			Mnu_Paste.Enabled = true;
			mbToolBar1.SetCommandButtonEnablement("btnPaste", true);
			
			EntDta = ""; // Reset Ent_Dta

			modblnPostingDateWarningDisplayed = false;

			// These values must be read before Text1[0] and Text1[31] are cleared below.
			decimal recordNumber = MBString.Str_Num_Val(Text1[0].Text);
			decimal ledgerReferenceToVoid = MBString.Str_Num_Val(Text1[31].Text);
            
            // Change From Read Only to Editing Transaction
            Text1[0].ReadOnly = false;
            Text1[0].Text = string.Empty;
            ClearLineGuids();

            System.Collections.Generic.List<System.Windows.Forms.Control> children = new System.Collections.Generic.List<System.Windows.Forms.Control>();
            ControlArrays.GetNestedChildControls(this, children);
            // Every nested control is unlocked, not just the direct children of the form.
            foreach (var control in children)
            {
                FormManager.UnlockHeaderField(control);
            }

			// The snapshot is used later by IsVoidableRecord and VoidedOriginalRecord. Because it
			// is no longer null, Text1_KeyDown will not offer to unlock again.
			_transactionToVoid = new LedgerTransaction();
            _transactionToVoid.RecordNumber = recordNumber;
            _transactionToVoid.LedgerReference = ledgerReferenceToVoid;
            // Save Period and Posting Year
            _transactionToVoid.Period = (int)MBString.Str_Num_Val(Text1[29].Text);
            _transactionToVoid.PostingYear = (int)MBString.Str_Num_Val(Text1[27].Text);
            // Save Source
            _transactionToVoid.Source = (int)MBString.Str_Num_Val(Text1[9].Text);
			//Save vendor/customer number
			_transactionToVoid.Vendor = MBString.Str_Num_Val(Text1[8].Text);
			//If this is a Accounts Payable or General Journal, we need to save the credit amount as well
			//as the Amount 1099 field.
			_transactionToVoid.TotalCredits = MBString.Str_Num_Val(Label2[1].Text);
			_transactionToVoid.Amount1099 = 0;
			// The stored 1099 amount is copied only for accounts payable or general ledger sources
			// that have a vendor; every other case keeps 0.
			if (_transactionToVoid.Vendor > 0 && (_transactionToVoid.Source == (int)LedgerProps.MoneyTypeIDs.AccountsPayable || _transactionToVoid.Source == (int)LedgerProps.MoneyTypeIDs.GeneralLedger))
			{
				_transactionToVoid.Amount1099 = MBString.Str_Num_Val(MiddleMan.GetField(DatabaseConnection.singleton.Database.CreateConnection(), "lgrtrn", 
					"amt199", recordNumber.ToString(), "recnum"));
			}

			_transactionToVoid.TransactionLines = new List<LedgerTransaction.TransactionLine>();
            // Read the grid to get the journals
            for (int grdCurrentRow = 1; grdCurrentRow <= GridManager.Fnd_Lst(Grid1); grdCurrentRow++)
			{
                LedgerTransaction.TransactionLine transactionLine = new LedgerTransaction.TransactionLine();
                transactionLine.RecordNumber = _transactionToVoid.RecordNumber;
                transactionLine.LineNumber = grdCurrentRow;
                transactionLine.Description = GridManager.GetGridFieldValueOnRow("lgtnln.dscrpt", grdCurrentRow, Grid1);
                transactionLine.Account = MBString.Str_Num_Val(GridManager.GetGridFieldValueOnRow("lgtnln.lgract", grdCurrentRow, Grid1));
                transactionLine.Subaccount = MBString.Str_Num_Val(GridManager.GetGridFieldValueOnRow("lgtnln.subact", grdCurrentRow, Grid1));
                transactionLine.DebitAmount = MBString.Str_Num_Val(GridManager.GetGridFieldValueOnRow("lgtnln.dbtamt", grdCurrentRow, Grid1));
                transactionLine.CreditAmount = MBString.Str_Num_Val(GridManager.GetGridFieldValueOnRow("lgtnln.crdamt", grdCurrentRow, Grid1));
                transactionLine.UserDefined1 = GridManager.GetGridFieldValueOnRow("lgtnln.usrdf1", grdCurrentRow, Grid1);
				_transactionToVoid.TransactionLines.Add(transactionLine);
			}

            //Prep the grid for editing the transaction.
            Grid1.set_TextMatrix(0, 0, "Row");
            // Reset Grid Text Box
            GridManager.Grd_Prop_Reset(Grid1, Text2, Btn_Gtx[1]);
            // Disable Cell Click
            Grid1.CellBackColor = Grid1.BackColor;
            Grid1.CellForeColor = Grid1.ForeColor;
            // Unlock Memo Area
            Text2.Enabled = true;
            Changes = -1;
            // The costing grids are filled from the original ledger reference and may update
            // Changes and the posting-date warning flag by reference.
            LedgerProcessor.PopulateCostingGrids(LgrCst, LgrEqp, _transactionToVoid.LedgerReference, fromJobCost, fromEquipmentCost, ref Changes, ref modblnPostingDateWarningDisplayed, false);


            //Save the job cost details to a vbxgrid so we can save it off.
            _transactionToVoid.JobCostGrid = GridManager.Grd_Get(FormManager.GetMBGridFromForm(LgrCst), 1, 0, 1, 0);
			
            // Unlock Audit Trail Details
            Text1[31].Text = string.Empty;
            // The audit fields are reset to today and the current user, and the link field is
            // cleared.
            Text1[28].Text = MBDate.CurDte();
            Text1[30].Text = GlobalConstants.CurUsr;
            // Store the record we are editing in this field so when we save, it will also void this record.
            Text1[34].Text = _transactionToVoid.RecordNumber.ToString();
            // Default Entry Mode. The Important Thing Here Is That We Are Not In Source Mode, As Allowing
            // Regular Edits On AP Checks For Example Will Just Leave The Check Void At The End
            Text1[9].Text = "3";

			//Reset the button bar to now be displaying the the current module period, from the
			//ledger transaction we are about to edit.
			mbToolBar1.GetPeriodAndYearFromButton(out _lastPeriodSet, out _lastPostingYearSet);
			mbToolBar1.SetPostingPeriodOnButton(_transactionToVoid.Period, _transactionToVoid.PostingYear);

            if (_transactionToVoid.Source == 26)
            {
                // For source 26 this reads whether an acpinv row is linked to the ledger reference
                // through lgrrec.
                decimal accsPayReference = MBString.Str_Num_Val( MiddleMan.GetField(connection, "acpinv", "recnum",
                                                                                    _transactionToVoid.LedgerReference.ToString(), "lgrrec"));
                // When there is neither a vendor nor a linked acpinv row, boxes 8, 3 and 4 get the
                // security background colour if they have security, and otherwise their normal
                // colour.
                if (_transactionToVoid.Vendor == 0 && accsPayReference == 0)
                {
                    Text1[8].BackColor = Text1[8].HasSecurity ? GlobalConstants.BackColorForControlsWithSecurity : this.BackColor;
                    Text1[3].BackColor = Text1[3].HasSecurity ? GlobalConstants.BackColorForControlsWithSecurity : System.Drawing.SystemColors.Window;
                    Text1[4].BackColor = Text1[4].HasSecurity ? GlobalConstants.BackColorForControlsWithSecurity : System.Drawing.SystemColors.Window;
                }
            }

		}

		public void GoToTransactionSource()
		{
			Mnu_Source.PerformClick();
		}

		private bool IsVoidableRecord(NorveTor.SQL.Connection connection)
		{
			//Verify the record status hasn't changed. Another user may have beaten us to the punch.
			int recordStatus = (int)MBString.Str_Num_Val(MiddleMan.GetField(connection, "lgrtrn", 
				"status", _transactionToVoid.RecordNumber.ToString(), "recnum"));
			
            // Status 1 is the only state accepted as still voidable; any other value stops the
            // edit.
            if (recordStatus != 1)
			{
				MBMessageBox.mbMsgBox("Unable to edit transaction. A void is required for the edit, but another user has already changed the status of the transaction.", (int)MessageBoxIcon.Information, "");
				return false;
			}

            //verify we have a unique ledger reference
            if (LedgerProcessor.HasDuplicateLedgerRef(connection, _transactionToVoid.LedgerReference, true))
            {
                MBMessageBox.mbMsgBox("Unable to edit transaction. A void is required for the edit, but the record to void has a Link# field that is duplicated in the database.\n\nContact Technical Support to fix this error.", (int)MessageBoxButtons.OK);
                return false;
            }
            //Don't allow edits to locked periods, or if job cost is in progress
            if (ZalriRix.BusinessLogic.PeriodHelper.Is_Period_Locked(connection, _transactionToVoid.Period, _transactionToVoid.PostingYear))
            {
                MBMessageBox.mbMsgBox("Unable to edit transaction. The accounting period has been closed for the transaction.");
                return false;
            }
            // A nonzero result from the cost-void check stops the edit with no message shown here.
            if (GeneralLedger.Vfy_Cst_Vod(connection, _transactionToVoid.LedgerReference) != 0)
            {
                return false;
            }

			return true;
		}
        /// <summary>
        /// Voids the original record inside the caller's transaction. If Lgr_Vod_Rcd returns 0, it
        /// returns false before touching job cost; otherwise it also voids the job cost entries,
        /// and that call's result is not checked.
        /// </summary>
        private bool VoidedOriginalRecord(Transaction transaction)
        {
            //set the ledger reference
            if (GeneralLedger.Lgr_Vod_Rcd(transaction, LedgerProps.LgrDed, _transactionToVoid.RecordNumber, _transactionToVoid.LedgerReference,
                                          _transactionToVoid.Period, _transactionToVoid.PostingYear, GateKeeper.GetProductEdition()) == 0)
            {
                return false;
            }
            //mark the job cost items as voids if there are any
            GeneralLedger.Lgr_Vod_Jbc(transaction, 1, _transactionToVoid.LedgerReference);
            return true;
        }

		private void Mnu_ViewRelatedRecords_Click(System.Object sender, System.EventArgs e)
		{
			if ((((ToolStripMenuItem) sender).Tag != null) && FormManager.FormActionRestrictedSecurity(((ToolStripMenuItem) sender).Tag.ToString()))
			{
				return;
			}

			//Build the dialog data string for this voided record
			//Find the children of this record. First, we get the record number that voided this one
			decimal currentRecordNumber = MBString.Str_Num_Val(Text1[34].Text);
			System.Text.StringBuilder lngDte = new System.Text.StringBuilder();

			using (NorveTor.SQL.Connection connection = ZalriRix.DataAccess.DatabaseConnection.singleton.Database.CreateConnection())
			{
				// The loop follows each record's vodrec until it reaches 0. For example, if box 34
				// holds 50, record 50's vodrec is 61 and record 61's vodrec is 0, the list has
				// rows for 50 and 61.
				while (currentRecordNumber > 0)
				{
					//we add the data in reverse order, the form GlobalConstants.DlgDta is loaded into expects it that way.
					string recordValue = MiddleMan.GetField(connection, "lgrtrn", 
						"trnnum,dscrpt,trndte", currentRecordNumber.ToString(), "recnum");

					// Each row is "recnum\ttrnnum\tdscrpt\ttrndte\r", in the same column order as
					// DlgTag below.
					lngDte.Append(currentRecordNumber.ToString() + "\t" + MBString.Str_Nxt_Stx(ref recordValue, "\t") + 
						"\t" + MBString.Str_Nxt_Stx(ref recordValue, "\t") + "\t" + 
						MBString.Str_Nxt_Stx(ref recordValue, "\t") + "\r");

					currentRecordNumber = MBString.Str_Num_Val(MiddleMan.GetField(connection, 
						"lgrtrn", "vodrec", 
						currentRecordNumber.ToString(), "recnum"));
				}
			}
			
			GlobalConstants.DlgDta = lngDte.ToString();

			GlobalConstants.DlgTag = "lgrtrn.recnum,lgrtrn.trnnum,lgrtrn.dscrpt,lgrtrn.trndte";
			GlobalConstants.DlgTxt = "";
			GlobalConstants.DlgTtl = "Related Edited Records";
			// DlgEdt 0 and QGrdDrill 1 are passed to the grid dialog together with the rows built
			// above.
			GlobalConstants.DlgEdt = 0;
			GlobalConstants.DlgFmt = "Row   |>Related Transaction Record# |<Transaction#     |<Description                    |<Transaction Date ";	
			GlobalConstants.QGrdDrill = 1;
			FormManager.Frm_Shw_Frm(null, 1, "GridForm");
		}

	}
}
