/*
 * Saves a credit card reconciliation from the grid, and handles the entry, grid, menu and
 * bank-feed events around it. Mnu_Save_Click gets a description and statement date from a dialog,
 * then reads GlobalConstants.ReconStatus. A temporary save only flags each ledger or prior-year
 * row as cleared or not. A final save writes a crdrec header with one crdlin line per row, flags
 * the rows, and deletes the matching bnktrn rows, all in one transaction. It then reloads the
 * grid. RefreshGrid keeps the user's Clear/Match marks across a reload by keying them on the
 * grid's record column.
 */
using Sage.Diagnostics;
using NorveTor.SQL;
using NorveTor.SQL.Exceptions;
using ZalriRix.DataAccess;
using ZalriRix.DateUtilities;
using ZalriRix.Messaging;
using ZalriRix.MasterBuilder.CodePort;
using ZalriRix.MasterBuilder.CodePort.Controls;
using ZalriRix.MasterBuilder.Data;
using ZalriRix.MasterBuilder.UserMessages;
using ZalriRix.NumberUtilities;
using ZalriRix.MasterBuilder.Forms;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using ZalriRix.MasterBuilder.Properties;
using ZalriRix.StringUtilities;
using ZalriRix.MasterBuilder.UIManagement;
using ZalriRix.MasterBuilder;
using ZalriRix.BusinessObjects.GL;
using ZalriRix.MasterBuilder.Forms.GL;
using ZalriRix.MasterBuilder.Forms.Common;
using ZalriRix.MasterBuilder.SageBankFeeds;
using static ZalriRix.StringUtilities.MBString;

namespace ZalriRix.MasterBuilder.Forms.AP
{
	internal partial class Frm4_7_5 : VbxForm
	{
		/// <summary>
		/// Runs the whole save: security check, dialog, optional PDF, one transaction of row
		/// updates, then a grid reload and an optional payment prompt. The grid columns it reads
		/// are 1 (record key, "P" prefix for prior year), 2 (Clear/Match mark), 3 to 7 (number,
		/// date, payee, the two amounts) and 8 (transaction hash).
		/// </summary>
		public void Mnu_Save_Click(System.Object eventSender, System.EventArgs eventArgs)
		{
			string BankTranInsert = string.Empty;
			string BankTranFields = string.Empty;
			string BankTranValues = string.Empty;
			string BankTranCleared = string.Empty;
			int rtn = 0;
			int reconciledNbrLin = 0;
			string g_RET_TXT = string.Empty;
			//Check Security
			if (MessageStrings.Sec_Msg(GlobalConstants.CurUsr, FrmSave))
			{
				// When Sec_Msg reports true for the current user and FrmSave, the save ends before
				// the dialog opens or anything is written.
				return;
			}
            // DlgRtn is the channel the dialog's result comes back through, so it is emptied
            // first; an old value would otherwise be parsed as this save's answer.
            GlobalConstants.DlgRtn = string.Empty;
            string DlgRts = string.Empty;

            using (SaveBankReconciliation dialog = new SaveBankReconciliation())
            {
                dialog.StatementCutOffDate = Text1[2].Text;
                // The dialog is shown modally and disposed before DlgRtn is read below.
                dialog.IsCreditCardReconciliation = true;
                dialog.ShowDialog();
            }

            DlgRts = GlobalConstants.DlgRtn;
			// DlgRtn is tab-separated: the first field is the description and the second the
			// statement date. Str_Nxt_Stx takes each field off the front of DlgRts in turn.
			string dscrpt = MBString.Str_Nxt_Stx(ref DlgRts, ("\t"));
			string stmdte = MBString.Str_Nxt_Stx(ref DlgRts, ("\t"));
            // Cleared after parsing, so a later read of DlgRtn does not see this save's answer.
            GlobalConstants.DlgRtn = string.Empty;

			// ReconStatus is read after the dialog closes. T takes the temporary path, F and FP
			// take the final path, and FP also makes the PDF. Any other value leaves at the final
			// else with nothing written.
			if (GlobalConstants.ReconStatus == "T")
			{
				reconciledNbrLin = 1;//T=Temporary then Reconciled Nbr line = on
			}
            else if (GlobalConstants.ReconStatus == "F" || GlobalConstants.ReconStatus == "FP")
			{
				reconciledNbrLin = 0;//F=Final then Nbr line=off
				if (GlobalConstants.ReconStatus == "FP")
				{
					// PrintPDF builds a ReportPrinting instance of its own, so an open Report
					// Printing window must close first. Answering No ends the save before any data
					// changes.
					if (FormManager.Frm_Is_Opn("ReportPrinting"))
					{
						g_RET_TXT = "The PDF report file cannot be created because the Report Printing window is open.\n\n";
						g_RET_TXT = g_RET_TXT + "To close the Report Printing window and create the PDF report file, click Yes.\n\n";
						g_RET_TXT = g_RET_TXT + "To quit the final credit card reconciliation process and cancel the PDF report file creation, click No.";
						if (MBMessageBox.mbMsgBox(g_RET_TXT, 4) == MBMessageBox.mbYes)
						{//4 = Yes/No buttons, 6 = Yes
							FormManager.Form_Unload_Form("ReportPrinting");
							// DoEvents lets the window's unload finish before PrintPDF runs.
							System.Windows.Forms.Application.DoEvents();
						}
						else
						{
                            return;
						}
					}
					// The PDF is made before the transaction starts, so it is created even if the
					// save later fails with a SQL error.
					PrintPDF();
				}
			}
			else
			{
				// Any status other than T, F or FP ends the save here, with nothing written.
				return;
			}
			// The grid is focused, moved to row 1 and frozen from redrawing while the rows are
			// read and the form is reloaded. Redraw is turned back on only at the end of a
			// successful save.
			System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;
			FormManager.Frm_Set_Fcs(Grid1);
			Grid1.Row = 1;
			Grid1.Redraw = false;
			// LstRow is the last filled grid row; both loops run from row 1 to it.
			int LstRow = GridManager.Fnd_Lst(Grid1);

            // One connection serves both the transaction and the reload that follows it.
            using (Connection connection = ZalriRix.DataAccess.DatabaseConnection.singleton.Database.CreateConnection())
			{
				try
				{
					// write csh and crd records
                    using (Transaction transaction = connection.BeginTransaction())
					{
						Grid1.Redraw = false;
						// Temporary save: only the existing ledger and prior-year records are
						// updated, and no crdrec header or lines are created.
						if (reconciledNbrLin == 1)
						{
							for (int i = 1; i <= LstRow; i++)
							{

						        // Rows for which IsCreditCardRow is true are skipped in both the
						        // temporary and the final pass.
						        if (!IsCreditCardRow(i))
						        {
						            // Column 8 holds the transaction hash. It is written back as
						            // trnhsh on a temporary save, and on a final save it selects
						            // the bnktrn rows to delete.
						            string triHashValue = Grid1.get_TextMatrix(i, 8);
                                    //*check for prior year checks or ledger records
						            if (Grid1.get_TextMatrix(i, 1).Trim().Substring(0, Math.Min(Grid1.get_TextMatrix(i, 1).Trim().Length, 1)) == "P")
						            {
						                // Trim plus Substring with Math.Min yields the first
						                // character, or an empty string for a blank cell, without
						                // throwing. For example "Clear" gives "C", "Match" gives
						                // "M", and "" gives "", which falls to the not-cleared
						                // default.
						                switch (Grid1.get_TextMatrix(i, 2).Trim().Substring(0, Math.Min(Grid1.get_TextMatrix(i, 2).Trim().Length, 1)))
						                {
						                    case "C": //*had this as "T" before, which is Cleared Pending Reconciliation, and caused problems when updating carried fwd checks, so I changed it to "C"
						                    case "M":
						                        // Both Clear (C) and Match (M) count as cleared and
						                        // store "1"; any other mark stores "0".
						                        BankTranCleared = "1";
						                        break;
						                    default:
						                        BankTranCleared = "0";
						                        break;
						                }

						                // Prior-year rows set pricrd.active, while ledger rows
						                // below set lgrtrn.ccract. The tab-separated field list
						                // pairs position by position with the value list.
						                BankTranFields = "active" + "\t" + "trnhsh";
						                BankTranValues = BankTranCleared + "\t" + triHashValue;
                                        // The record key drops the leading "P", so "P123" updates
                                        // the pricrd row whose recnum is 123.
                                        MiddleMan.IsUpdatedField(transaction, "pricrd", BankTranFields, BankTranValues,
                                            MBString.Str_Num_Val(Grid1.get_TextMatrix(i, 1).Substring(1)).ToString(),
                                            "recnum", false);
						            }
						            else
						            {
						                switch (Grid1.get_TextMatrix(i, 2).Trim().Substring(0, Math.Min(Grid1.get_TextMatrix(i, 2).Trim().Length, 1)))
						                {
						                    case "C":
						                    case "M":
						                        BankTranCleared = "1";
						                        break;
						                    default:
						                        BankTranCleared = "0";
						                        break;
						                }

						                BankTranFields = "ccract" + "\t" + "trnhsh";
						                BankTranValues = BankTranCleared + "\t" + triHashValue;
                                        // Ledger rows carry no prefix, so column 1 is converted to
                                        // a number as it stands.
                                        MiddleMan.IsUpdatedField(transaction, "lgrtrn", BankTranFields, BankTranValues,
                                            MBString.Str_Num_Val(Grid1.get_TextMatrix(i, 1)).ToString(), "recnum", false);
						            }
						        }
                            }
						}
						else if (reconciledNbrLin == 0)
						{
                            // Header values come from the issuer combo, the dialog fields, today's
                            // date, the cutoff date, the current balance box and the two statement
                            // boxes. Each text is converted with Str_Num_Val where a number is
                            // stored.
                            var rowData = new List<RecordDataInfo> {
						        new RecordDataInfo("lgract", Str_Num_Val(cmbCardIssuer.Text).ToString()),
						        new RecordDataInfo("dscrpt", dscrpt),
						        new RecordDataInfo("svedte", MBDate.CurDte()),
						        new RecordDataInfo("stmdte", stmdte),
						        new RecordDataInfo("cutdte", Text1[2].Text),
						        new RecordDataInfo("curbal", Str_Num_Val(Text1[4].Text).ToString()),
						        new RecordDataInfo("stmbeg", Str_Num_Val(Text11.Text).ToString()),
						        new RecordDataInfo("stmend", Str_Num_Val(Text12.Text).ToString())   
                            };
							string inParentGuid = string.Empty;
							// AddNewParentRecord returns the header's record number and gives its
							// GUID through inParentGuid. Every crdlin child needs both values to
							// link back to this header.
							decimal headerRecord = MiddleMan.AddNewParentRecord(transaction, "crdrec", rowData, out inParentGuid);

						    // Hashes are collected first and deleted only after all rows are
						    // processed. The Contains checks keep each hash once, so two rows with
						    // the same hash cause one delete.
						    List<String> bankTransactionsToDelete = new List<String>();
						    int rowSubaccountNumber = 0;

							// Final save: each row is flagged as reconciled (ccrclr) and
							// deactivated. Rows with a valid record and a rowSubaccount entry also
							// get a crdlin line.
							for (int i = 1; i <= LstRow; i++)
							{
								if (!IsCreditCardRow(i))
								{
                                    var triHashValue = Grid1.get_TextMatrix(i, 8);
                                    switch (Grid1.get_TextMatrix(i, 1).Trim().Substring(0, Math.Min(Grid1.get_TextMatrix(i, 1).Trim().Length, 1)))
									{ //*check for prior year checks or ledger records
										case "P":
											switch (Grid1.get_TextMatrix(i, 2).Trim().Substring(0, Math.Min(Grid1.get_TextMatrix(i, 2).Trim().Length, 1)))
											{
											    case "C": //*had this as "T" before, which is Cleared Pending Reconciliation, and caused problems when updating carried fwd checks, so I changed it to "C"
											    case "M":
											        BankTranCleared = "1";
											        break;
											    default:
											        BankTranCleared = "0";
											        break;
											}

											// Sets ccrclr to the cleared flag and active to 0. The
											// trailing tab is carried by both the field list and
											// the value list, so they stay aligned.
											BankTranFields = "ccrclr" + "\t" + "active" + "\t";
											BankTranValues = BankTranCleared + "\t0" + "\t";
											// The key without its "P" prefix; it is used both for
											// the pricrd update and as the line's lgrrcd.
											decimal dRecordNumber = Str_Num_Val(Grid1.get_TextMatrix(i, 1).Substring(1));
                                            MiddleMan.IsUpdatedField(transaction, "pricrd", BankTranFields, BankTranValues, dRecordNumber.ToString(), "recnum", false);
                                            // For prior-year rows the hash is queued for deletion
                                            // whether or not the row was cleared; a blank hash is
                                            // never queued.
                                            if (triHashValue.Length>0 && !bankTransactionsToDelete.Contains(triHashValue))
                                            {
                                                bankTransactionsToDelete.Add(triHashValue);
                                            }
                                            // A record number of 0, which Str_Num_Val returns for
                                            // a blank or non-numeric key, gets no crdlin line.
                                            if (dRecordNumber > 0)
											{//*cannot reconcile to a 0 check; it will freeze Sage
                                                rowSubaccountNumber = 0;
                                                decimal subAccount = 0;
                                                // A line is written only for rows that rowSubaccount
                                                // has an entry for. lintyp becomes 1 when that
                                                // subaccount is above 0, else 0. For example an
                                                // entry of 12 gives lintyp 1 and subact 12, and an
                                                // entry of 0 gives lintyp 0.
                                                if (rowSubaccount.TryGetValue(i, out subAccount))
                                                {
                                                    if (subAccount > 0)
                                                    {
                                                        rowSubaccountNumber = 1;
                                                    }
                                                    // isPriorYear is true here, so the line gets ispryr
                                                    // = 1; cleared adds status = 1.
                                                    AddLineData(transaction, inParentGuid, headerRecord, i, rowSubaccountNumber, subAccount, dRecordNumber, BankTranCleared == "1", true, string.Empty);
                                                }
                                            }
											break;
										default:
											switch (Grid1.get_TextMatrix(i, 2).Trim().Substring(0, Math.Min(Grid1.get_TextMatrix(i, 2).Trim().Length, 1)))
											{ //*had this as "T" before, which is Cleared Pending Reconciliation, and caused problems when updating carried fwd checks, so I changed it to "C"
											    case "C":
											    case "M":
											        BankTranCleared = "1";
											        break;
											    default:
											        BankTranCleared = "0";
											        break;
											}

											// Ledger keys are converted as they stand; a blank key
											// gives 0, which skips the line but still reaches the
											// status check below.
											decimal dLedgerRecNum = Str_Num_Val(Grid1.get_TextMatrix(i, 1));
											if (dLedgerRecNum > 0)
											{
                                                rowSubaccountNumber = 0;
                                                decimal subAccount = 0;
                                                if (rowSubaccount.TryGetValue(i, out subAccount))
												{
                                                    if (subAccount > 0)
                                                    {
                                                        rowSubaccountNumber = 1;
                                                    }
                                                    // The line is written before the ledger's status is
                                                    // checked, so a row whose ledger status turns out to
                                                    // be 3 or more still gets its crdlin line.
                                                    AddLineData(transaction, inParentGuid, headerRecord, i, rowSubaccountNumber, subAccount, dLedgerRecNum, BankTranCleared == "1", false, string.Empty);
                                                }
                                            } 
											BankTranFields = "ccrclr" + "\t" + "ccract" + "\t";
											BankTranValues = BankTranCleared + "\t0" + "\t";
											// The ledger row is re-read inside the transaction.
											// Only rows with a status below 3 are flagged and have
											// their hash queued; the others are left unchanged and
											// reported through a transaction message.
											if (Str_Num_Val(MiddleMan.GetField(transaction, "lgrtrn", "status", dLedgerRecNum.ToString(), "recnum")) < 3)
											{
                                                MiddleMan.IsUpdatedField(transaction, "lgrtrn", BankTranFields, BankTranValues,dLedgerRecNum.ToString(), "recnum", false);
											    if (triHashValue.Length>0 && !bankTransactionsToDelete.Contains(triHashValue))
											    {
											        bankTransactionsToDelete.Add(triHashValue);
											    }
											}
											else
											{
											    // The message key is a fixed GUID joined to the
											    // record number, so each skipped ledger record gets
											    // its own entry. These messages are shown in the
											    // popup after Commit.
											    transaction.AddMessage("F4E95FFC-846E-4E48-9129-D1479187BAD7¦" + dLedgerRecNum, "Note: Ledger record# " + dLedgerRecNum + " was voided by another user. Your reconciliation balances might be affected.");
											}
											break;
									}
							    }
							}
                            // Deletes every bnktrn row carrying a queued hash, inside the same
                            // transaction as the updates.
                            foreach (var bankTransactionToDelete in bankTransactionsToDelete) {
					            var whereFields = new Dictionary<string, string> { { "trnhsh", bankTransactionToDelete } };
					            ZalriRix.MasterBuilder.Data.DBFunctions.Dbs_Del_Rcd(transaction, "bnktrn", whereFields, -1);

					            // The in-memory bankFeedsTransactions list is pruned to match; it
					            // is skipped when the list was never loaded.
					            if (bankFeedsTransactions != null)
					            {
					                BankFeedsTransaction bankFeedsTransaction = bankFeedsTransactions.Find(delegate(BankFeedsTransaction x)
					                {
					                    return x.TransactionHash == bankTransactionToDelete;

					                });
					                if (bankFeedsTransaction != null)
					                {
					                    bankFeedsTransactions.Remove(bankFeedsTransaction);
					                }

					            }
					        }                            

						}
					    // Both save paths reach Commit. A SQLException anywhere above jumps to the
					    // catch, so Commit is not reached.
					    transaction.Commit();
                        //*It's possible that the Commit will return "completed with errors".  Basically,
                        //*It couldn't reconcile the last statement month with its beginning/ending balances.
                        //*So check the messages and show them in a popup window.
						if (transaction.HasMessages())
						{
							// Messages gathered during the transaction, such as the voided-ledger
							// notes, are joined into one scrollable information box with an OK
							// button.
							using(ScrollableMessage ScrollableMessage = new ScrollableMessage(ZalriRix.MasterBuilder.AppInit.GateKeeper.FullProdName, ZalriRix.DataAccess.DatabaseConnection.singleton.Database, ZalriRix.MasterBuilder.GlobalConstants.dpiFactor))
							ScrollableMessage.Show(
                                transaction.CreateConcatenatedMessage(),
								ScrollableMessage.MsgBoxIcon.mbInformation, ScrollableMessage.MsgBoxButtons.MBOKOnly, ScrollableMessage.MsgBoxDefaultButton.BTN1);
						}
					}

                }
                catch (SQLException ex)
                {
                    // On a SQL error the cursor is reset, the message is shown and the method
                    // returns before the grid is cleared or reloaded.
                    Log.Exception(ex, "", "");
                    System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;

					MessageStrings.ShowSQLErrorMessage(ex.Message);
				    return;
				}

				// ClearGrid resets the change counters as well as the grid, and Dsp_Rcd then
				// reloads the rows from the database through the same connection.
				ClearGrid();

				Dsp_Rcd(connection);

				decimal difference = 0;
				// The issuer is read before DisplayEndingBalance and New_Rcd run, so the payment
				// form receives the account that was just reconciled.
				decimal selectedAccount = Str_Num_Val(cmbCardIssuer.Text);
				// Only a final save refreshes the ending balance and starts a new record.
				// difference is the refreshed balance text converted to a number, and it stays 0
				// on a temporary save.
				if (reconciledNbrLin != 1)
				{
					DisplayEndingBalance(connection);
					difference = Str_Num_Val(Text1[4].Text);
					Changes = 0;
					New_Rcd();
				}
                
				// The payment offer appears only after a final save that leaves a balance above 0.
				// For example a balance of 125.00 prompts, while 0 or a credit balance does not.
				if (reconciledNbrLin != 1 && difference > 0 && MBMessageBox.mbMsgBox("Do you want to make a payment on your credit card?", 36, "") == MBMessageBox.mbYes)
				{//36 = Yes/No buttons with question icon, 6 = Yes
					Frm4_7_6.DefInstance._AddTranIssuerAccount = selectedAccount;
					FormManager.Frm_Shw_Frm(Frm4_7_6.DefInstance, QuickTransactionFormModality.Modal);
				}

                System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
				Grid1.Redraw = true;

				// Reset after everything else has run, so nothing done during the reload or the
				// payment form leaves the form marked as changed.
				Changes = 0;
			}
		}

		/// <summary>
		/// Empties the grid and its change state, then clears bold and resets the alignment of
		/// every row's column-1 cell, with the same alignment value RefreshGrid uses.
		/// </summary>
		private void ClearGrid()
		{
			{
				Changes = 0;
				GrdChg = 0;
				GridManager.Clr_Grd(Grid1);
				Grid1.Col = 1;


				// Goes through every data row of the grid, filled or not, so formatting left from
				// the last load does not carry over.
				for (int i = 1; i <= Grid1.Rows - 1; i++)
				{
					Grid1.Row = i;
					Grid1.CellFontBold = false;
					Grid1.CellAlignment = 7;
				}
			}
		}
        
		/// <summary>
		/// On entering a text box, Frm_Txt_Gfc updates GrdChg by reference; a result of -1 also
		/// marks the form as changed.
		/// </summary>
		private void Text1_Enter(System.Object eventSender, System.EventArgs eventArgs)
		{
			LstFcs = 0;
            VbxTextBox[] arrayTextBoxLocal = Text1;
            // The sender is located in the Text1 control array by reference so that the matching
            // box is handed on.
            FormManager.Frm_Txt_Gfc(ref GrdChg, arrayTextBoxLocal[Array.IndexOf(Text1, eventSender)]);

			if (GrdChg == -1) Changes = -1;
		}

		private void Text1_KeyDown(System.Object eventSender, System.Windows.Forms.KeyEventArgs eventArgs)
		{
			int KeyCode = (int)eventArgs.KeyCode;
			// In the WinForms Keys value the modifier flags sit above the low 16 bits, so dividing
			// by 0x10000 leaves only the Shift/Control/Alt bits for Frm_Key_Dwn.
			int Shift = ((int)eventArgs.KeyData / 0x10000);
			// In security view every key but F7 is marked handled and dropped. F7 passes through
			// to Frm_Key_Dwn, and the box's security indicator is then refreshed.
			if (this.IsShowingSecurity && eventArgs.KeyCode != System.Windows.Forms.Keys.F7)
            {
                eventArgs.Handled = true;
                return;
            }
			
            LstFcs = 0;
            VbxTextBox[] arrayTextBoxLocal = Text1;
            FormManager.Frm_Key_Dwn(arrayTextBoxLocal[Array.IndexOf(Text1, eventSender)], KeyCode, Shift, ref Changes);

		    if (this.IsShowingSecurity)
		    {
                int index = Array.IndexOf(Text1, eventSender);
                VbxTextBox[] textBoxes = Text1;
                FormManager.UpdateSecurityIndicator(textBoxes[index]);
		    }
        }


		/// <summary>
		/// Frm_Txt_Lng may replace the character or set it to 0. A 0 marks the key as handled, and
		/// whatever value results is written back to KeyChar.
		/// </summary>
		private void Text1_KeyPress(System.Object eventSender, System.Windows.Forms.KeyPressEventArgs eventArgs)
		{
			int KeyAscii = eventArgs.KeyChar;
            VbxTextBox[] arrayTextBoxLocal = Text1;
            FormManager.Frm_Txt_Lng(ref Changes, ref KeyAscii, arrayTextBoxLocal[Array.IndexOf(Text1, eventSender)]);

			if (KeyAscii == 0)
			{
				eventArgs.Handled = true;
			}
			eventArgs.KeyChar = Convert.ToChar(KeyAscii);
		}

		/// <summary>
		/// Runs Frm_Txt_Lfc on the box being left, except when LstFcs is -1.
		/// </summary>
		private void Text1_Leave(System.Object eventSender, System.EventArgs eventArgs)
		{
			int Cancel = 0;

			// LstFcs is -1 only while the mouse is over the calendar button. Leaving a box to
			// click that button therefore skips the leave check once and resets the flag.
			if (LstFcs == -1)
			{
				LstFcs = 0;
				return;
			}

		    if (LstFcs == 0)
		    {
		        VbxTextBox[] arrayTextBoxLocal = Text1;
		        Cancel = FormManager.Frm_Txt_Lfc(arrayTextBoxLocal[Array.IndexOf(Text1, eventSender)]);
		    }
		}


		// Event logic required for
		// cmbCardIssuer DropDown Combo
		private void CardIDCombo_Click(System.Object sender, System.EventArgs eventArgs)
		{
			// Any click on the issuer combo marks the form as changed.
			Changes = -1;
		}
        
        /// <summary>
        /// Shows a check icon for "Clear", a double check for "Match", and no picture otherwise in
        /// column Col for rows firstRow to lastRow. The scroll position and selection are restored
        /// afterwards.
        /// </summary>
        private void SetGridCheckMark(int Col, int firstRow, int lastRow)
        {
            string fieldValue = string.Empty;
            int row;
            int ColSel;
            int RowSel;
            int TopRow;

            try
            {
                TopRow = Grid1.TopRow;
                RowSel = Grid1.RowSel;
                ColSel = Grid1.ColSel;
                Grid1.Redraw = false;

                // A visible column narrower than 17 is widened to 17 so the icon fits; a
                // zero-width, hidden column stays hidden.
                if (Grid1.get_ColWidth(Col) > 0 && Grid1.get_ColWidth(Col) < 17)
                {
                    Grid1.set_ColWidth(Col, 17);
                }

                for (row = firstRow; row <= lastRow; ++row)
                {
                    Grid1.ColSel = Grid1.Cols - 1;
                    fieldValue = Grid1.get_TextMatrix(row, Col);

                    // The text must match exactly, so "clear" or a padded value gets no picture.
                    if (Grid1.get_TextMatrix(row, Col) == "Clear")
                    {
                        Grid1.SetCellPicture(Resources.GridCheck, row, Col, true);

                    }
                    else if (Grid1.get_TextMatrix(row, Col) == "Match")
                    {
                        Grid1.SetCellPicture(Resources.GridDoubleCheck, row, Col, true);

                    }
                    else
                    {
                        Grid1.SetCellPicture(null, row, Col);
                    }

                }

                // The selection is put back from the values saved before the loop; Row is set from
                // the saved RowSel.
                Grid1.RowSel = RowSel;
                Grid1.Row = RowSel;
                Grid1.ColSel = ColSel;
                Grid1.TopRow = TopRow;
                Grid1.Redraw = true;

            }
            catch (Exception ex)
            {
                Log.Exception(ex, "", "");
            }

        }

        /// <summary>
        /// Makes the credit card reconciliation PDF without showing a report window.
        /// </summary>
        private void PrintPDF()
        {
            // The three report menu globals are set to 4, 7 and 5, the same digits as this form's
            // name, before the silent run.
            GlobalConstants.RptMn1 = 4;
            GlobalConstants.RptMn2 = 7;
            GlobalConstants.RptMn3 = 5;

            ReportPrinting rptPrinting = new ReportPrinting();
            rptPrinting.RunSilentPDFGeneration("04070521.rpf", "21- Credit Card Reconciliation", true);            
            // The report instance is closed as soon as the PDF run returns.
            rptPrinting.Close();
        }

        /// <summary>
        /// Opens the add-transaction form for the selected issuer, then reloads the grid while
        /// keeping the user's marks.
        /// </summary>
        private void Mnu_AddTrans_Click(object sender, EventArgs e)
        {
            // Check user permissions, show only when authorized
            if ((sender as ToolStripMenuItem).Tag != null)
            {
                // Items with a Tag go through FormActionRestrictedSecurity first, and a true
                // result stops the command. Untagged items skip the check.
                if (FormManager.FormActionRestrictedSecurity((sender as ToolStripMenuItem).Tag.ToString()))
                    return;
            }

            int LstRow = GridManager.Fnd_Lst(Grid1);
            List<string> verifiedLedgerRecords = new List<string>();
            // The marks are captured before the modal form opens, because RefreshGrid clears and
            // reloads every row.
            this.BuildVerifiedLedgerRecordList(LstRow, verifiedLedgerRecords);
            Frm4_7_3.DefInstance._AddTranIssuerAccount = Str_Num_Val(cmbCardIssuer.Text);
            FormManager.Frm_Shw_Frm(Frm4_7_3.DefInstance, QuickTransactionFormModality.Modal);
            // Runs after the modal form closes, so a transaction added there shows in the reloaded
            // grid with the old marks reapplied.
            RefreshGrid(verifiedLedgerRecords);

        }

        /// <summary>
        /// Collects the column-1 key of every row whose mark starts with C or M. For example rows
        /// "P17"/"Clear" and "204"/"Match" add "P17" and "204" to the list.
        /// </summary>
        private void BuildVerifiedLedgerRecordList(int LstRow, List<string> verifiedLedgerRecords)
        {
            for (int i = 1; i <= LstRow; i++)
            {
                string hasCheckMark = Grid1.get_TextMatrix(i, 2).Trim().Substring(0, Math.Min(Grid1.get_TextMatrix(i, 2).Trim().Length, 1));
                if (hasCheckMark == "C" || hasCheckMark == "M")
                {
                    verifiedLedgerRecords.Add(Grid1.get_TextMatrix(i, 1));
                }
            }
        }

        /// <summary>
        /// Reloads the grid for the current cutoff date and then puts back the saved Clear/Match
        /// marks. It also restores the chosen card account and recomputes the totals.
        /// </summary>
        private void RefreshGrid(List<string> verifiedLedgerRecords)
        {
            using (var connection = ZalriRix.DataAccess.DatabaseConnection.singleton.Database.CreateConnection())
            {
                Grid1.Redraw = false;

                GridManager.Clr_Grd(Grid1); //* = LoadGrid()
                Grid1.Col = 1;
                for (int i = 1; i <= Grid1.Rows - 1; i++)
                {
                    Grid1.Row = i;
                    Grid1.CellFontBold = false;
                    Grid1.CellAlignment = 7; // center 
                }

                DisplayEndingBalance(connection);

                if (Text1[2].Text.Length > 0)
                {
                    AdjTtlRec = -1;//* Basically, if a 'Cutoff Date' is entered, it's a fast refresh, and no need to recalc totals.
                }

                // Dsp_Rcd can change the card-account combo, so its selection is saved here and
                // set back after the marks are restored.
                int chartIndex = cmbCardAccounts.SelectedIndex;
              
              
                Dsp_Rcd(connection);

                int totalNbrOfRows = GridManager.Fnd_Lst(Grid1);

              
                // Each saved key is looked up by exact column-1 text. For example, a saved "P17"
                // marks the reloaded row whose key is "P17". A key whose row is gone after the
                // reload is silently dropped.
                foreach (var ledgerRecord in verifiedLedgerRecords)
                {
                    for (int nRow = 1; nRow <= totalNbrOfRows; nRow++)
                    {
                        if (Grid1.get_TextMatrix(nRow, 1) == ledgerRecord)
                        {
                            // A reloaded row with a transaction hash in column 8 is marked Match,
                            // and one without is marked Clear, whichever mark it had before.
                            if (Grid1.get_TextMatrix(nRow, 8).Length > 0)
                            {
                                Grid1.set_TextMatrix(nRow, 2, "Match");
                            }
                            else
                            {
                                Grid1.set_TextMatrix(nRow, 2, "Clear");
                            }
                            // Stops at the first matching row, so if a key appears twice only the
                            // first row gets the mark.
                            break;
                        }
                    }
                }

                // Column 2 is the mark column; its text is turned into icons for all filled rows.
                SetGridCheckMark(2, 1, totalNbrOfRows);
                // Setting the index may raise the combo's change event, which recomputes totals;
                // Dsp_Ttl below runs in any case.
                cmbCardAccounts.SelectedIndex = chartIndex;
                Dsp_Ttl(connection, false);
                Grid1.Redraw = true;
            }

        }


        /// <summary>
        /// Reloads the grid with the current marks kept, the same way Mnu_AddTrans_Click does after
        /// its form closes.
        /// </summary>
        private void Mnu_RefreshGrid_Click(object sender, EventArgs e)
        {
            int LstRow = GridManager.Fnd_Lst(Grid1);
            List<string> verifiedLedgerRecords = new List<string>();
            this.BuildVerifiedLedgerRecordList(LstRow, verifiedLedgerRecords);
            this.RefreshGrid(verifiedLedgerRecords);
        }

        #region Sage Bank Feed


        /// <summary>
        /// When a card issuer is chosen, sets the bank-feed menus from the account's connection
        /// state and shows its ending balance.
        /// </summary>
        private void cmbCardIssuer_SelectedIndexChanged(object sender, EventArgs e)
        {
           
            decimal selectedGuid = Str_Num_Val(cmbCardIssuer.Text);
            // A blank or non-numeric issuer converts to 0, and then nothing on the form changes.
            if (selectedGuid > 0)
            {
                using (var connection = ZalriRix.DataAccess.DatabaseConnection.singleton.Database.CreateConnection())
                {
                    // The issuer's lgract.bnk_id shows whether it was ever linked to bank feeds.
                    string guidReference = ZalriRix.DataAccess.MiddleMan.GetField(connection, "lgract", "bnk_id", selectedGuid.ToString(), "Recnum");
                    
                    // The defaults are Connect on and Disconnect off. These stand when the account
                    // has no bnk_id.
                    Mnu_ConnectToBankFeeds.Enabled = true;
                    Mnu_DisconnectBankFeeds.Enabled = false;

                    if (guidReference.Length > 0)
                    {

                        BankingCloudManager bankCloudManager = new BankingCloudManager();

                        string bankStatus = bankCloudManager.GetBankAccountStatus(selectedGuid.ToString());

                        // The status is compared without regard to case; only ACTIVE turns
                        // Disconnect on and Connect off.
                        Mnu_ConnectToBankFeeds.Enabled = (bankStatus.ToUpper() != "ACTIVE");
                        Mnu_DisconnectBankFeeds.Enabled = !Mnu_ConnectToBankFeeds.Enabled;

                       
                        bankCloudManager = null;
                    }


                    DisplayEndingBalance(connection);

                    Changes = -1;
                }
            }
        }

        /// <summary>
        /// Shows in Text1[4] the sum of endbal over every lgrsub row whose ctract is the selected
        /// issuer, formatted as currency, and makes the box and its label visible. With no rows it
        /// shows a zero balance.
        /// </summary>
        private void DisplayEndingBalance(Connection connection)
        {
            string selectSQL = string.Empty;
            decimal cardIssuerId = Str_Num_Val(cmbCardIssuer.Text);
            decimal endingBalance = 0;
            
            // The issuer id is a number converted by Str_Num_Val, so the query holds only digits
            // at that point.
            selectSQL = "Select lgrsub.endbal from lgrsub where lgrsub.ctract = " + cardIssuerId.ToString();
           
            string[] issuerChartKey = new string[2];
            RowData readFieldData = MiddleMan_Extensions.ReadData(connection,selectSQL);

            List<String> fieldData = readFieldData.GetFieldData();

            // Each returned row is split into an array, and its element at index 1 is added to the
            // total.
            foreach ( string fields in fieldData)
            {
                issuerChartKey = MBString.ConvertToStringArray(fields);
                endingBalance = endingBalance + Str_Num_Val(issuerChartKey[1]);
            }

            Text1[4].Text = MBString.Str_Fmt_Cur(endingBalance);

            Text1[4].Visible = true;
            Label6.Visible = true;

        }

        /// <summary>
        /// Adds one crdlin child row under the header given by parentGUID and headerRecord. The
        /// grid row number becomes linnum, and columns 3 to 7 supply the transaction details.
        /// </summary>
        private void AddLineData(Transaction transaction, string parentGUID, decimal headerRecord, int row, int lineType, decimal subaccount, decimal ledgerRecord, bool cleared, bool isPriorYear, string bankTranHash)
        {

            var rowData = new List<RecordDataInfo> {
                                                       new RecordDataInfo("_idref", parentGUID),
                                                       new RecordDataInfo("recnum", headerRecord.ToString()),
                                                       new RecordDataInfo("linnum", row.ToString()),
                                                       new RecordDataInfo("lintyp", lineType.ToString()),
                                                       new RecordDataInfo("subact", subaccount.ToString()), 
                                                       new RecordDataInfo("lgrrcd", ledgerRecord.ToString())
                                                   };
            // ispryr and status are added only when true, so a line that is not prior-year or not
            // cleared leaves those fields to whatever AddNewChildRecord stores by default.
            if (isPriorYear)
            {
                rowData.Add(new RecordDataInfo("ispryr", "1"));
            }
            if (cleared)
            {
                rowData.Add(new RecordDataInfo("status", "1"));
            }

            // Number, date and payee are stored as the grid text; the two amounts go through
            // Str_Num_Val.
            rowData.Add(new RecordDataInfo("trnnum", Grid1.get_TextMatrix(row, 3)));
            rowData.Add(new RecordDataInfo("trndte", Grid1.get_TextMatrix(row, 4)));
            rowData.Add(new RecordDataInfo("payee_", Grid1.get_TextMatrix(row, 5)));
            rowData.Add(new RecordDataInfo("crdamt", Str_Num_Val(Grid1.get_TextMatrix(row, 6)).ToString()));
            rowData.Add(new RecordDataInfo("chgamt", Str_Num_Val(Grid1.get_TextMatrix(row, 7)).ToString()));
            // Both calls in Mnu_Save_Click pass an empty string here.
            rowData.Add(new RecordDataInfo("trnhsh", bankTranHash));

            MiddleMan.AddNewChildRecord(transaction, "crdlin", rowData);


        }
        #endregion
        #region Window button, combos and form events

        // The one window button is the calendar of the cutoff date, Text1[2].
        private void Btn_Wnd_Click(Object eventSender, EventArgs eventArgs)
        {
            // Frm_Wnd_Clk works on the cutoff-date box and may mark the form as changed through
            // Changes.
            FormManager.Frm_Wnd_Clk(Text1[2], ref Changes);
        }

        private void Btn_Wnd_MouseEnter(Object eventSender, EventArgs eventArgs)
        {
            // Tells Text1_Leave to skip its leave check while the pointer is on this button.
            LstFcs = -1;
        }

        private void Btn_Wnd_MouseLeave(Object eventSender, EventArgs eventArgs)
        {
            // Restores the normal leave check once the pointer leaves the button without a click.
            LstFcs = 0;
        }

        private void cmbCardIssuer_Enter(Object sender, EventArgs e)
        {
            // Frm_Cmb_Gfc prepares the issuer combo as it takes the focus.
            FormManager.Frm_Cmb_Gfc(cmbCardIssuer);
        }

        private void cmbCardIssuer_KeyDown(Object sender, KeyEventArgs eventArgs)
        {
            // Both combos share the same key handling, which respects security view.
            ComboKeyDown(cmbCardIssuer, eventArgs);
        }

        private void cmbCardIssuer_KeyPress(Object sender, KeyPressEventArgs eventArgs)
        {
            ComboKeyPress(eventArgs);
        }

        private void cmbCardAccounts_Enter(Object sender, EventArgs e)
        {
            FormManager.Frm_Cmb_Gfc(cmbCardAccounts);
        }

        private void cmbCardAccounts_KeyDown(Object sender, KeyEventArgs eventArgs)
        {
            ComboKeyDown(cmbCardAccounts, eventArgs);
        }

        private void cmbCardAccounts_KeyPress(Object sender, KeyPressEventArgs eventArgs)
        {
            ComboKeyPress(eventArgs);
        }

        // The totals at the bottom are those of the selected card account (see Dsp_Ttl).
        private void cmbCardAccounts_SelectedIndexChanged(Object sender, EventArgs e)
        {
            using (var connection = DatabaseConnection.singleton.Database.CreateConnection())
            {
                // Passes whether a saved reconciliation is on display, so Dsp_Ttl can total it
                // that way.
                Dsp_Ttl(connection, existingDisplayedReconciliationRecord > 0);
            }
        }

        // While security indicators are shown, every key except F7 is swallowed.
        private void ComboKeyDown(VbxComboBox combo, KeyEventArgs eventArgs)
        {
            int keyCode = (int)eventArgs.KeyCode;
            if (IsShowingSecurity && eventArgs.KeyCode != Keys.F7)
            {
                eventArgs.Handled = true;
                return;
            }
            // Frm_Cmb_Dwn gets the key code by reference; after an F7 the combo's security
            // indicator is refreshed.
            FormManager.Frm_Cmb_Dwn(combo, ref keyCode);
            if (IsShowingSecurity)
            {
                FormManager.UpdateSecurityIndicator(combo);
            }
        }

        /// <summary>
        /// Frm_Cmb_Prs may change the character or set it to 0; a 0 marks the key as handled, and
        /// the result is written back to KeyChar.
        /// </summary>
        private void ComboKeyPress(KeyPressEventArgs eventArgs)
        {
            int keyAscii = eventArgs.KeyChar;
            FormManager.Frm_Cmb_Prs(ref keyAscii);
            if (keyAscii == 0)
            {
                eventArgs.Handled = true;
            }
            eventArgs.KeyChar = Convert.ToChar(keyAscii);
        }

        /// <summary>
        /// The title is rebuilt from formBasicCaption to fit the new width.
        /// </summary>
        private void Frm4_7_5_Resize(object sender, EventArgs e)
        {
            this.Text = FormManager.GetDynamicWindowTitle(formBasicCaption, this.Width, this.Font, ControlBox, MinimizeBox, MaximizeBox);
        }

        private void Frm4_7_5_Shown(object sender, EventArgs e)
        {
            // The title is also built once the form is first shown, so it fits before any resize.
            this.Text = FormManager.GetDynamicWindowTitle(formBasicCaption, this.Width, this.Font, ControlBox, MinimizeBox, MaximizeBox);
        }

        // No entry while security is shown; the user may leave that mode instead.
        private void Frm4_7_5_KeyPress(object sender, KeyPressEventArgs eventArgs)
        {
            // Every key press but the one value excluded here is blocked while security is shown,
            // and the user is asked whether to leave that mode.
            if (IsShowingSecurity && eventArgs.KeyChar != 118)
            {
                if (MBMessageBox.mbMsgBox("Reminder: Entry cannot be done while viewing security.\n\n" +
                                          "Do you want to exit this mode and return to normal entry mode?",
                                          (int)MessageBoxButtons.YesNo) == (int)DialogResult.Yes)
                {
                    // PerformClick unchecks the menu item, and its handler then takes the branch
                    // that hides the security indicators.
                    Mnu_ViewSecurity.PerformClick();
                }
                eventArgs.Handled = true;
            }
        }

        // The item is checked on click, so Checked tells which way the user is going.
        private void Mnu_ViewSecurity_Click(object sender, EventArgs eventArgs)
        {
            if (Mnu_ViewSecurity.Checked)
            {
                if (Changes != 0)
                {
                    char bullet = Convert.ToChar(8226);
                    int answer = MBMessageBox.mbMsgBox("This record contains unsaved changes. Do you want to save these changes before viewing security?" +
                        "\n\n   " + bullet + " Click Yes to save your changes." +
                        "\n   " + bullet + " Click No to discard your changes." +
                        "\n   " + bullet + " Click Cancel to return to the record without viewing security.", (int)MessageBoxButtons.YesNoCancel);
                    if (answer == (int)DialogResult.Yes)
                    {
                        // The save runs through the Save menu. If Changes is still non-zero
                        // afterwards, the save did not finish, so the item is unchecked and
                        // security is not shown.
                        Mnu_Save.PerformClick();
                        if (Changes != 0)
                        {
                            Mnu_ViewSecurity.Checked = false;
                            return;
                        }
                    }
                    else if (answer == (int)DialogResult.No)
                    {
                        // Discards the edits by clearing Changes and starting a new record.
                        Changes = 0;
                        Mnu_New.PerformClick();
                    }
                    else
                    {
                        Mnu_ViewSecurity.Checked = false;
                        return;
                    }
                }
                IsShowingSecurity = true;
                // The indicators are set only once no unsaved changes remain.
                FormManager.SetSecurityIndicators(this, MainMenu1);
            }
            else
            {
                IsShowingSecurity = false;
                FormManager.ClearSecurityIndicators(this, MainMenu1);
            }
        }

        // The card issuer's account is connected through the bank-feeds setup; the menus follow
        // the status the service reports afterwards.
        private void Mnu_ConnectToBankFeeds_Click(object sender, EventArgs e)
        {
            // An already-active account is caught first, so setup is not offered twice.
            decimal issuerId = MBString.Str_Num_Val(cmbCardIssuer.Text);
            var bankingCloudManager = new SageBankFeeds.BankingCloudManager();
            string currentBankStatus = bankingCloudManager.GetBankAccountStatus(issuerId.ToString());
            if (!string.IsNullOrEmpty(currentBankStatus) && currentBankStatus.ToUpper() == "ACTIVE")
            {
                Mnu_ConnectToBankFeeds.Enabled = false;
                Mnu_DisconnectBankFeeds.Enabled = true;
                MBMessageBox.mbMsgBox("This account is already connected.");
                return;
            }

            string companyName = string.Empty;
            string zipCode = string.Empty;
            using (Connection connection = DatabaseConnection.singleton.Database.CreateConnection())
            {
                // The company name and zip code come back as one tab-separated string, which is
                // read field by field.
                string temp = MiddleMan.GetField(connection, "cmpany", "cmpnme,zipcde", "", "");
                companyName = MBString.Str_Nxt_Str(1, ref temp, "\t").Trim();
                zipCode = MBString.Str_Nxt_Str(1, ref temp, "\t").Trim();
            }
            // Both values are required before setup. For example, with both blank the message asks
            // for "company name and zip code", or "postal code" in the Canada edition.
            if (companyName.Length == 0 || zipCode.Length == 0)
            {
                string missingdetails = string.Empty;
                if (companyName.Length == 0)
                {
                    missingdetails = "company name";
                    if (zipCode.Length == 0)
                        missingdetails += " and ";
                }
                if (zipCode.Length == 0)
                {
                    missingdetails += AppInit.GateKeeper.GetProductEdition() == BusinessLogic.ProductEdition.Canada ? "postal code" : "zip code";
                }
                MBMessageBox.mbMsgBox("This company is missing information required to connect to bank feeds. Enter " + missingdetails + " in the 7-1 Company Information window.");
                return;
            }

            // After the setup window closes, the status is asked again. An empty status leaves
            // both menus as they were.
            SageBankFeeds.BankingCloudManager.ShowSetupBankAccount(issuerId.ToString());
            currentBankStatus = new SageBankFeeds.BankingCloudManager().GetBankAccountStatus(issuerId.ToString());
            if (!string.IsNullOrEmpty(currentBankStatus))
            {
                Mnu_ConnectToBankFeeds.Enabled = currentBankStatus.ToUpper() != "ACTIVE";
                Mnu_DisconnectBankFeeds.Enabled = !Mnu_ConnectToBankFeeds.Enabled;
            }
        }

        private void Mnu_DisconnectBankFeeds_Click(object sender, EventArgs e)
        {
            // The icon and button values are added to form one set of message box flags.
            if (MBMessageBox.mbMsgBox("Do you want to disconnect this bank account from Bank Feeds?", (int)MessageBoxIcon.Question + (int)MessageBoxButtons.YesNo, "") == (int)DialogResult.Yes)
            {
                decimal issuerId = MBString.Str_Num_Val(cmbCardIssuer.Text);
                // The menus change only when the service confirms the disconnect.
                if (new SageBankFeeds.BankingCloudManager().DisconnectBankAccount(issuerId.ToString()))
                {
                    Mnu_DisconnectBankFeeds.Enabled = false;
                    Mnu_ConnectToBankFeeds.Enabled = true;
                }
            }
        }

        // Each menu's drop-down handles F7 (option security) for its tagged items.
        private void AddMenuItemHandlers(ToolStripMenuItem menuItem)
        {
            // Walks the menu tree recursively. Items that have their own drop-downs are descended
            // into, and leaf items with a Tag cause the handler to be hooked on their parent's
            // drop-down.
            for (int i = 0; i < menuItem.DropDownItems.Count; ++i)
            {
                if (menuItem.DropDownItems[i] is ToolStripMenuItem)
                {
                    if (((ToolStripMenuItem)menuItem.DropDownItems[i]).DropDownItems.Count > 0)
                    {
                        AddMenuItemHandlers((ToolStripMenuItem)menuItem.DropDownItems[i]);
                    }
                    else if (menuItem.DropDownItems[i].Tag != null)
                    {
                        // Removing before adding keeps exactly one subscription per drop-down,
                        // even with several tagged leaves or repeated calls.
                        menuItem.DropDown.KeyDown -= new KeyEventHandler(DropDownItem_KeyDown);
                        menuItem.DropDown.KeyDown += new KeyEventHandler(DropDownItem_KeyDown);
                    }
                }
            }
        }

        /// <summary>
        /// Mirrors AddMenuItemHandlers, unhooking the handler from every drop-down that holds a
        /// tagged leaf.
        /// </summary>
        private void RemoveMenuItemHandlers(ToolStripMenuItem menuItem)
        {
            for (int i = 0; i < menuItem.DropDownItems.Count; ++i)
            {
                if (menuItem.DropDownItems[i] is ToolStripMenuItem)
                {
                    if (((ToolStripMenuItem)menuItem.DropDownItems[i]).DropDownItems.Count > 0)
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

        private void DropDownItem_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode != Keys.F7) return;
            // The sender is the drop-down that AddMenuItemHandlers hooked, so the cast to
            // ToolStripDropDownMenu matches it.
            ToolStripDropDownMenu menu = (ToolStripDropDownMenu)sender;
            FormManager.SetOptionSecurity(menu);
            if (IsShowingSecurity)
            {
                FormManager.UpdateSecurityIndicatorForMenuItem(this, menu);
            }
        }

        /// <summary>
        /// On a saved reconciliation, marks the clear column of the rows whose cleared state the
        /// user changed (existingClearedCardRecChangedRecords); every other row shows normally.
        /// With clearGrid, all rows of the grid are reset, not only the filled ones.
        /// </summary>
        private void DisplayGridCellOverride(bool clearGrid)
        {
            int savedRow = Grid1.Row;
            int savedCol = Grid1.Col;
            Grid1.Redraw = false;
            // For example, with 40 grid rows of which 12 are filled, clearGrid covers rows 1 to
            // 39, and otherwise rows 1 to 12.
            int lastGridRow = clearGrid ? Grid1.Rows - 1 : GridManager.Fnd_Lst(Grid1);
            for (int row = 1; row <= lastGridRow; row++)
            {
                Grid1.Row = row;
                Grid1.Col = (int)MBGrid.ColumnSettings.flxClr;
                Grid1.CurrentCellOverridden = existingClearedCardRecChangedRecords.ContainsKey(row);
            }
            // The current cell is put back, since the loop moved it to the clear column of each
            // row.
            Grid1.Row = savedRow;
            Grid1.Col = savedCol;
            Grid1.Redraw = true;
        }

        /// <summary>
        /// A saved reconciliation is shown read-only: its dates are locked and the commands that
        /// change the grid or save are off, while Undo Final is offered.
        /// </summary>
        private void ConfigureFormForExistingRecord(bool isExisting)
        {
            Text1[2].ReadOnly = isExisting;
            Text1[4].ReadOnly = isExisting;
            // The back colour depends only on whether the box has security, not on isExisting, so
            // a read-only box keeps the form's colour.
            Text1[2].BackColor = Text1[2].HasSecurity ? GlobalConstants.BackColorForControlsWithSecurity : this.BackColor;
            Text1[4].BackColor = Text1[4].HasSecurity ? GlobalConstants.BackColorForControlsWithSecurity : this.BackColor;
            toolStripSeparator3.Visible = isExisting;
            Mnu_UndoFinal.Visible = isExisting;
            Frame_GridBtn.Visible = !isExisting;
            Btn_View[2].Visible = !isExisting;
            Mnu_AddTrans.Enabled = !isExisting;
            Mnu_RefreshGrid.Enabled = !isExisting;
            Mnu_Save.Enabled = !isExisting;
            Mnu_BankFeeds.Enabled = !isExisting;
            mbToolBar1.SetCommandButtonEnablement("btnRefreshGrid", !isExisting);
            mbToolBar1.SetCommandButtonEnablement("btnSave", !isExisting);
        }

        #endregion
    }
}
